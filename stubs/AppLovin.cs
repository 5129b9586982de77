// Stand-in for the AppLovin plug-in, which is not rebuilt: interstitials load at once in this
// process, and its events are sent by the listener's method name to the scene's objects.
using UnityEngine;

public static class AppLovin {
	private static string sdkKey;
	private static string listener;
	private static bool preloaded;

	public static void SetSdkKey(string key) {
		sdkKey = key;
	}

	public static void InitializeSdk() {
	}

	public static void SetUnityAdListener(string methodName) {
		listener = methodName;
	}

	public static void PreloadInterstitial() {
		preloaded = true;
		Send("LOADEDINTER");
	}

	public static bool HasPreloadedInterstitial() {
		return preloaded;
	}

	public static void ShowInterstitial() {
		Console.WriteLine("Shows AppLovin interstitial " + sdkKey);
		preloaded = false;
		Send("DISPLAYEDINTER");
		Send("HIDDENINTER");
	}

	private static void Send(string ev) {
		if (listener == null) return;
		foreach (GameObject gameObject in GameObject.scene.ToArray()) gameObject.SendMessage(listener, ev);
	}
}
