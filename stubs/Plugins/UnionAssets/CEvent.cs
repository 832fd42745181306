// Replacement for the UnionAssets event plugin (see README): the event a listener receives.
namespace UnionAssets.FLE {
	public class CEvent {
		public readonly EventDispatcher dispatcher;
		public readonly object data;

		public CEvent(EventDispatcher dispatcher, object data) {
			this.dispatcher = dispatcher;
			this.data = data;
		}
	}
}
