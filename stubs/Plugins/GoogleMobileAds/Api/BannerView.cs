// Stand-in for the Google Mobile Ads service (see README): a banner; loading always succeeds.
using System;

namespace GoogleMobileAds.Api {
	public class BannerView {
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) {
		}

		public void LoadAd(AdRequest request) {
			if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
		}
	}
}
