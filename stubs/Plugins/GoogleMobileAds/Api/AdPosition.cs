// Stand-in for the Google Mobile Ads service (see README): banner positions.
namespace GoogleMobileAds.Api {
	public enum AdPosition {
		Top
	}
}
