// Replacement for the Google Mobile Ads plugin (see README): banner positions.
namespace GoogleMobileAds.Api {
	public enum AdPosition {
		Top
	}
}
