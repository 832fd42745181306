// Replacement for the Messenger event plugin (see README): listeners and broadcasts with one argument.
using System;

/// <summary>
/// A listener of another signature is skipped silently here; the Messenger plugin throws instead.
/// </summary>
public static class Messenger<T> {
	public static void AddListener(string eventType, Action<T> handler) {
		Delegate listeners;
		Messenger.eventTable.TryGetValue(eventType, out listeners);
		Messenger.eventTable[eventType] = Delegate.Combine(listeners, handler);
	}

	public static void RemoveListener(string eventType, Action<T> handler) {
		Delegate listeners;
		if (Messenger.eventTable.TryGetValue(eventType, out listeners)) {
			listeners = Delegate.Remove(listeners, handler);
			if (listeners == null) Messenger.eventTable.Remove(eventType);
			else Messenger.eventTable[eventType] = listeners;
		}
	}

	public static void Broadcast(string eventType, T arg1, MessengerMode mode) {
		Delegate listeners;
		if (Messenger.eventTable.TryGetValue(eventType, out listeners)) {
			Action<T> callback = listeners as Action<T>;
			if (callback != null) callback(arg1);
		}
	}
}
