// Replacement for the Messenger event plugin (see README): how a broadcast treats a missing listener.
public enum MessengerMode {
	DONT_REQUIRE_LISTENER
}
