// Replacement for the Google Mobile Ads plugin (see README): banner sizes.
namespace GoogleMobileAds.Api {
	public enum AdSize {
		SmartBanner
	}
}
