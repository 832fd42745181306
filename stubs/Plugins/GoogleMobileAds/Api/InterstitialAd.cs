// Stand-in for the Google Mobile Ads service (see README): a full-screen ad; loading always succeeds and a shown ad closes after a second.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class InterstitialAd {
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		bool loaded;

		public InterstitialAd(string adUnitId) {
		}

		public void LoadAd(AdRequest request) {
			loaded = true;
			if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
		}

		public bool IsLoaded() {
			return loaded;
		}

		// A loaded ad is shown once; it must be loaded again before the next Show.
		public void Show() {
			if (!loaded) return;
			loaded = false;
			if (AdOpened != null) AdOpened(this, EventArgs.Empty);
			new GameObject("Interstitial Ad").AddComponent<InterstitialAdScreen>().Open(this);
		}

		internal void Close() {
			if (AdClosing != null) AdClosing(this, EventArgs.Empty);
			if (AdClosed != null) AdClosed(this, EventArgs.Empty);
		}
	}
}
