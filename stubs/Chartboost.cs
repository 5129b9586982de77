// Stand-in for the Chartboost plug-in, which is not rebuilt: showing prints what would be shown.
namespace ChartboostSDK {
	public enum CBLocation { Default }

	public static class Chartboost {
		private static string appId;

		public static void CreateWithAppId(string appId, string appSignature) {
			Chartboost.appId = appId;
		}

		public static void setAutoCacheAds(bool autoCacheAds) {
		}

		public static void showInterstitial(CBLocation location) {
			Console.WriteLine("Shows Chartboost interstitial " + appId + " at " + location);
		}

		public static void showMoreApps(CBLocation location) {
			Console.WriteLine("Shows Chartboost more apps " + appId + " at " + location);
		}
	}
}
