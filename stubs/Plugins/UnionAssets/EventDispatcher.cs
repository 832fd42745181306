// Replacement for the UnionAssets event plugin (see README): the component that keeps listeners by event name.
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE {
	public class EventDispatcher : MonoBehaviour {
		// Delegates are immutable, so a listener removed during a dispatch does not disturb it.
		Dictionary<string, DataEventHandlerFunction> listeners = new Dictionary<string, DataEventHandlerFunction>();

		public void addEventListener(string eventName, DataEventHandlerFunction handler) {
			DataEventHandlerFunction current;
			listeners.TryGetValue(eventName, out current);
			listeners[eventName] = current + handler;
		}

		public void removeEventListener(string eventName, DataEventHandlerFunction handler) {
			DataEventHandlerFunction current;
			if (listeners.TryGetValue(eventName, out current)) {
				listeners[eventName] = current - handler;
			}
		}

		protected void dispatch(string eventName, object data) {
			DataEventHandlerFunction current;
			if (listeners.TryGetValue(eventName, out current) && current != null) {
				current(new CEvent(this, data));
			}
		}
	}
}
