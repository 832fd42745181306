// Stand-in for the Unity engine (see README): plays clips; what it plays is kept for the screen print.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;

		public void Play () {
			EngineHost.events.Add ("music " + (clip == null ? "none" : clip.name) + " at volume " + volume);
		}

		public void PlayOneShot (AudioClip oneShot) {
			EngineHost.events.Add ("sound " + (oneShot == null ? "none" : oneShot.name) + " at volume " + volume);
		}
	}
}
