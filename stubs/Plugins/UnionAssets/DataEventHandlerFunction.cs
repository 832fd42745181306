// Replacement for the UnionAssets event plugin (see README): the listener signature.
namespace UnionAssets.FLE {
	public delegate void DataEventHandlerFunction(CEvent e);
}
