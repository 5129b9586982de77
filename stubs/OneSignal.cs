// Stand-in for the OneSignal push plug-in, which is not rebuilt: a notification reaches the
// registered handler only when the example or a test hands one to Receive.
namespace OneSignalPush.MiniJSON {
}

public static class OneSignal {
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	private static NotificationReceived notificationReceived;

	public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate) {
		notificationReceived = inNotificationDelegate;
	}

	public static void Receive(string message, bool isActive) {
		notificationReceived?.Invoke(message, new Dictionary<string, object>(), isActive);
	}
}
