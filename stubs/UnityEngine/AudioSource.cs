// Stand-in for the Unity engine (see README): plays clips; what it plays, and each volume change of
// the music, are kept for the screen print.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		public AudioClip clip;
		float level = 1;
		bool playsMusic;

		public float volume {
			get { return level; }
			set {
				bool changed = value != level;
				level = value;
				if (playsMusic && changed) {
					Tell ("music", clip);
				}
			}
		}

		public void Play () {
			playsMusic = true;
			Tell ("music", clip);
		}

		public void PlayOneShot (AudioClip oneShot) {
			Tell ("sound", oneShot);
		}

		void Tell (string kind, AudioClip played) {
			EngineHost.events.Add (kind + " " + (played == null ? "none" : played.name) + " at volume " + volume);
		}
	}
}
