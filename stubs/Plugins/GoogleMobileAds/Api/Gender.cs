// Stand-in for the Google Mobile Ads service (see README): the targeting gender.
namespace GoogleMobileAds.Api {
	public enum Gender {
		Male
	}
}
