// Stand-in for the Unity engine (see README): the base of the game's scripts; timers and coroutines.
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool awoken, onEnabled, started;

		public static void print (object message) {
			Debug.Log (message);
		}

		public void Invoke (string methodName, float time) {
			EngineHost.invokes.Add (new EngineHost.Invocation { target = this, method = methodName, due = Time.time + time, rate = -1 });
		}

		/// <summary>
		/// There is no check on repeatRate here. Unity rejects a rate that is not above a tiny
		/// positive limit.
		/// </summary>
		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			EngineHost.invokes.Add (new EngineHost.Invocation { target = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke () {
			EngineHost.invokes.RemoveAll (i => i.target == (object)this);
		}

		public void CancelInvoke (string methodName) {
			EngineHost.invokes.RemoveAll (i => i.target == (object)this && i.method == methodName);
		}

		public bool IsInvoking (string methodName) {
			return EngineHost.invokes.Exists (i => i.target == (object)this && i.method == methodName);
		}

		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine co = new Coroutine { owner = this, routine = routine };
			EngineHost.coroutines.Add (co);
			EngineHost.Resume (co);
			return co;
		}

		public void StopAllCoroutines () {
			foreach (Coroutine co in EngineHost.coroutines) {
				if (co.owner == (object)this) {
					co.stopped = true;
				}
			}
		}
	}
}
