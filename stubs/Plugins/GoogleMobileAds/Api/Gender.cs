// Replacement for the Google Mobile Ads plugin (see README): the targeting gender.
namespace GoogleMobileAds.Api {
	public enum Gender {
		Male
	}
}
