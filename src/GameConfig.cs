/// <summary>
/// The app's settings. ParseObjectID comes from the scene; the rest is stored by GameManager from
/// the remote config.
/// </summary>
public static class GameConfig {
	public static string ParseObjectID;
	public static string ParseClassName = "AppConfig";

	public static int UseMoreApp;
	public static string MoreAppURL;

	public static string AppID;
	public static int UseAds;

	public static string ADMOB_BANNER_ANDROID;
	public static string ADMOB_INTERSTITIAL_ANDROID;
	// 0 selects a smart banner.
	public static int ScreenSize;

	public static string AppNext_placement_id;
	public static int AppNext_ads_mode;
	public static string AppLovinSdkKey;

	public static string AdcolonyAppVersion;
	public static string AdcolonyAppId;
	public static string AdcolonyZoneId;

	public static int UseChartboost;
	public static int ChartboostMode;
	public static string ChartboostAppId;
	public static string ChartboostAppSignature;

	public static int UsePushNotification;
	public static string OneSignalAppId;
	public static string GoogleProjectNumber;
}
