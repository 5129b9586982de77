using System.Net.Http.Json;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

// GameManager started as the example starts it, on config objects stored on the Parse server that
// server/start runs. The scene and GameConfig are static, as in Unity, so the tests run one at a time.
public class GameManagerTests {
	/// <summary>
	/// The path climbs four directories from the build output to reach server/, and the trailing
	/// slash matters because file names are appended by plain string concatenation.
	/// </summary>
	private static readonly string server = Path.Combine(AppContext.BaseDirectory, "../../../../server/");
	private readonly StringWriter output = new StringWriter();

	// Each test begins as a fresh app does: nothing read from a config, no push handler.
	public GameManagerTests() {
		Console.SetOut(output);
		// These fields are static and outlive a test, so a flag read from an earlier test's config
		// would otherwise stay set.
		GameConfig.UseAds = GameConfig.UseMoreApp = GameConfig.UseChartboost = GameConfig.UsePushNotification = 0;
		// A null delegate clears the handler, and Receive uses ?.Invoke, so a notification does
		// nothing until something calls Init again.
		OneSignal.Init(null, null, null);
	}

	// Stores server/AppConfig.json with those columns changed and returns the new objectId.
	private static string Store(params (string column, int value)[] changes) {
		JsonObject config = JsonNode.Parse(File.ReadAllText(server + "AppConfig.json")).AsObject();
		// Each pair overwrites or adds that column as an integer; for example, ("useads", 2) posts
		// the copy with useads set to 2.
		foreach ((string column, int value) in changes) config[column] = value;
		using HttpClient http = new HttpClient();
		http.DefaultRequestHeaders.Add("X-Parse-Application-Id", "program");
		// The master key comes from the server's own config.json.
		http.DefaultRequestHeaders.Add("X-Parse-Master-Key", (string)JsonNode.Parse(File.ReadAllText(server + "config.json"))["masterKey"]);
		HttpResponseMessage response = http.PostAsJsonAsync("http://127.0.0.1:1337/parse/classes/AppConfig", config).Result;
		return (string)response.EnsureSuccessStatusCode().Content.ReadFromJsonAsync<JsonObject>().Result["objectId"];
	}

	// What was printed since the last call.
	private string[] Printed() {
		// RemoveEmptyEntries drops the empty piece after the final newline, so when nothing was
		// printed the result is an empty array.
		string[] lines = output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
		// Clearing the buffer makes the next call return only lines printed after this one.
		output.GetStringBuilder().Clear();
		return lines;
	}

	// Shown is visible and taking taps; hidden is neither.
	private static void AssertPanels(bool list, bool article1, bool article2) {
		foreach ((string name, bool shown) in new[] { ("PanelListMain", list), ("Article1", article1), ("Article2", article2) }) {
			CanvasGroup panel = GameObject.Find(name).GetComponent<CanvasGroup>();
			// All three properties are compared as one tuple; for example, hidden must be (0,
			// false, false).
			Assert.Equal((shown ? 1f : 0f, shown, shown), (panel.alpha, panel.interactable, panel.blocksRaycasts));
		}
	}

	[Fact]
	public void StartShowsOnlyTheListAndNoMoreAppsWithoutConfig() {
		// No stored object has this id.
		Example.Start("missing");
		AssertPanels(true, false, false);
		Assert.Null(GameObject.Find("btnMoreApp"));
	}

	[Fact]
	public void ArticleOpensByNameAndBackShowsTheList() {
		Example.Start("missing");
		Example.Tap("GoToArticlePanel Article2");
		AssertPanels(false, false, true);
		Example.Tap("BackToMainPanel");
		AssertPanels(true, false, false);
	}

	[Fact]
	public void UnknownArticleHidesTheListAndShowsNothing() {
		Example.Start("missing");
		Example.Tap("GoToArticlePanel Article3");
		AssertPanels(false, false, false);
	}

	[Fact]
	public void ConfigShowsMoreAppsAndAMissingOneSetsUpNothing() {
		Example.Start("missing");
		Example.Tap("BackToMainPanel");
		Example.Tap("OpenMoreApp");
		Example.Tap("notify Hello");
		// This also drains output, so the later Start calls print into an empty buffer.
		Assert.Empty(Printed());
		Assert.Equal((0, 0, 0), (GameConfig.UseAds, GameConfig.UseChartboost, GameConfig.UsePushNotification));

		Example.Start(Store(("UseMoreApp", 1)));
		Assert.NotNull(GameObject.Find("btnMoreApp"));
		Example.Start(Store(("UseMoreApp", 0)));
		Assert.Null(GameObject.Find("btnMoreApp"));
	}

	[Fact]
	public void BackToMainPanelShowsTheConfiguredInterstitialEachTime() {
		string admob = "Shows AdMob interstitial admob-interstitial-1";
		string appNext = "Shows AppNext interstitial appnext-placement-1";
		string appNextVideo = "Shows AppNext fullscreen video appnext-placement-1";
		string appLovin = "Shows AppLovin interstitial applovin-key-1";
		string adColony = "Shows AdColony video adcolony-zone-1";
		// Each row gives useads, appnext_ads_mode and the lines expected after Start and two taps;
		// (1, 0) expects one banner load, then two interstitials.
		foreach ((int useads, int mode, string[] printed) in new[] {
			(1, 0, new[] { "Loads AdMob SmartBanner banner admob-banner-1 at Bottom", admob, admob }),
			(2, 0, new[] { appNext, appNext }),
			(2, 1, new[] { appNextVideo, appNextVideo }),
			(3, 0, new[] { appLovin, appLovin }),
			(4, 0, new[] { adColony, adColony }),
			(2, 2, new string[0]),
			(0, 0, new string[0]) }) {
			// Each row starts a new scene from a newly stored object, and Printed on 563 empties
			// output for the next row.
			Example.Start(Store(("useads", useads), ("appnext_ads_mode", mode)));
			Example.Tap("BackToMainPanel");
			Example.Tap("BackToMainPanel");
			Assert.Equal(printed, Printed());
		}
	}

	[Fact]
	public void ChartboostShowsAtStartAndMoreAppsOpensTheConfiguredPage() {
		string interstitial = "Shows Chartboost interstitial chartboost-app-1 at Default";
		string moreApps = "Shows Chartboost more apps chartboost-app-1 at Default";
		Example.Start(Store(("useads", 0), ("UseChartboost", 1), ("ChartboostMode", 1)));
		Assert.Equal(new[] { interstitial }, Printed());

		Example.Start(Store(("useads", 0), ("UseChartboost", 1), ("ChartboostMode", 2), ("UseMoreApp", 2)));
		Example.Tap("OpenMoreApp");
		Assert.Equal(new[] { moreApps, moreApps }, Printed());

		Example.Start(Store(("useads", 0), ("UseMoreApp", 1)));
		Example.Tap("OpenMoreApp");
		Assert.Equal(new[] { "OpenURL https://example.com/more-apps" }, Printed());
	}

	[Fact]
	public void PushOpensMoreAppsOnlyWhileTheAppIsActive() {
		Example.Start(Store(("useads", 0), ("UsePushNotification", 1), ("UseMoreApp", 1)));
		Example.Tap("notify Hello");
		// With isActive false, the expected output has this message line but no second OpenURL.
		OneSignal.Receive("Later", false);
		Assert.Equal(new[] {
			"GameControllerExample:HandleNotification:messageHello",
			"OpenURL https://example.com/more-apps",
			"GameControllerExample:HandleNotification:messageLater" }, Printed());
	}
}
