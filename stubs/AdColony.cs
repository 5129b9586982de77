// Stand-in for the AdColony plug-in, which is not rebuilt: each zone it is configured with keeps a
// video ready in this process, and showing one prints it.
public static class AdColony {
	public delegate void VideoFinishedDelegate(bool ad_was_shown);

	public static VideoFinishedDelegate OnVideoFinished;

	private static string[] zoneIds = new string[0];

	public static void Configure(string appVersion, string appId, params string[] zoneIds) {
		AdColony.zoneIds = zoneIds;
	}

	public static bool IsVideoAvailable(string zoneId) {
		return zoneIds.Contains(zoneId);
	}

	public static void ShowVideoAd(string zoneId) {
		Console.WriteLine("Shows AdColony video " + zoneId);
		OnVideoFinished?.Invoke(true);
	}
}
