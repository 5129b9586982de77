// Stand-in for the Google Mobile Ads (AdMob) plug-in, which is not rebuilt: ads load at once in
// this process, and showing one prints it and closes it, as a person closing it would.
namespace GoogleMobileAds.Api {
	public class AdRequest {
		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public enum AdSize { SmartBanner, Banner }

	public enum AdPosition { Bottom }

	public class AdFailedToLoadEventArgs : EventArgs {
	}

	public class BannerView {
		private string adUnitId;
		private AdSize size;
		private AdPosition position;

		public event EventHandler<EventArgs> OnAdLoaded;

		public BannerView(string adUnitId, AdSize size, AdPosition position) {
			this.adUnitId = adUnitId;
			this.size = size;
			this.position = position;
		}

		public void LoadAd(AdRequest request) {
			Console.WriteLine("Loads AdMob " + size + " banner " + adUnitId + " at " + position);
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}
	}

	public class InterstitialAd {
		private string adUnitId;
		private bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) {
			loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void Show() {
			Console.WriteLine("Shows AdMob interstitial " + adUnitId);
			loaded = false;
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy() {
			loaded = false;
		}
	}
}
