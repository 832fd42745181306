// Stand-in for the Google Mobile Ads service (see README): banner sizes.
namespace GoogleMobileAds.Api {
	public enum AdSize {
		SmartBanner
	}
}
