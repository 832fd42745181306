// Stand-in for the Google Mobile Ads service (see README): the on-screen object of a shown interstitial ad.
using UnityEngine;

namespace GoogleMobileAds.Api {
	internal class InterstitialAdScreen : MonoBehaviour {
		const float showTime = 1f;

		InterstitialAd ad;

		public void Open(InterstitialAd ad) {
			this.ad = ad;
			DontDestroyOnLoad(gameObject);
			Invoke("Close", showTime);
		}

		void Close() {
			ad.Close();
			Destroy(gameObject);
		}
	}
}
