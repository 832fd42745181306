// Replacement for the Messenger event plugin (see README): the listener table and broadcasts without an argument.
using System;
using System.Collections.Generic;

public static class Messenger {
	// Listeners by event name, shared with Messenger<T>.
	internal static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	public static void Broadcast(string eventType, MessengerMode mode) {
		Delegate listeners;
		if (eventTable.TryGetValue(eventType, out listeners)) {
			Action callback = listeners as Action;
			if (callback != null) callback();
		}
	}
}
