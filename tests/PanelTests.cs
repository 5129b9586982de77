using UnityEngine;
using Xunit;

// The scene and GameConfig are static, as in Unity, so these tests run one at a time.
[Collection("scene")]
public class PanelTests {
	// Shown is visible and taking taps; hidden is neither.
	private static void AssertPanels(bool list, bool article1, bool article2) {
		foreach ((string name, bool shown) in new[] { ("PanelListMain", list), ("Article1", article1), ("Article2", article2) }) {
			CanvasGroup panel = GameObject.Find(name).GetComponent<CanvasGroup>();
			Assert.Equal((shown ? 1f : 0f, shown, shown), (panel.alpha, panel.interactable, panel.blocksRaycasts));
		}
	}

	[Fact]
	public void StartShowsOnlyTheListAndNoMoreAppsWithoutConfig() {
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
}
