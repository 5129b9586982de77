// Stand-in for the AppNext plug-in, which is not rebuilt: ads load at once in this process, and
// the callbacks are sent by method name to the GameObject named for them.
using UnityEngine;

namespace appnext {
	public class Ad {
		private string placementID;
		private string kind;
		private bool loaded;
		private string loadedObject, loadedMethod, closedObject, closedMethod;

		protected Ad(string placementID, string kind) {
			this.placementID = placementID;
			this.kind = kind;
		}

		public void setOnAdLoadedCallback(string objectName, string methodName) {
			loadedObject = objectName;
			loadedMethod = methodName;
		}

		public void setOnAdClosedCallback(string objectName, string methodName) {
			closedObject = objectName;
			closedMethod = methodName;
		}

		public void loadAd() {
			loaded = true;
			GameObject.Find(loadedObject)?.SendMessage(loadedMethod);
		}

		public bool isAdLoaded() {
			return loaded;
		}

		public void showAd() {
			Console.WriteLine("Shows AppNext " + kind + " " + placementID);
			loaded = false;
			GameObject.Find(closedObject)?.SendMessage(closedMethod);
		}
	}

	public class Interstitial : Ad {
		public Interstitial(string placementID) : base(placementID, "interstitial") {
		}
	}

	public class FullscreenVideo : Ad {
		public FullscreenVideo(string placementID) : base(placementID, "fullscreen video") {
		}
	}
}
