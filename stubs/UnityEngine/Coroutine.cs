// Stand-in for the Unity engine (see README): a running coroutine and the waits it yields.
using System.Collections;

namespace UnityEngine {
	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wakeTime;
		internal bool stopped;
	}
}
