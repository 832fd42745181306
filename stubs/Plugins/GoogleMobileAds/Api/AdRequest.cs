// Stand-in for the Google Mobile Ads service (see README): an ad request and its builder.
namespace GoogleMobileAds.Api {
	public class AdRequest {
		public const string TestDeviceSimulator = "SIMULATOR";

		// The stand-in ad service serves every request alike, so the targeting is not kept.
		public class Builder {
			public Builder AddTestDevice(string deviceId) {
				return this;
			}

			public Builder AddKeyword(string keyword) {
				return this;
			}

			public Builder SetGender(Gender gender) {
				return this;
			}

			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) {
				return this;
			}

			public Builder AddExtra(string key, string value) {
				return this;
			}

			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}
}
