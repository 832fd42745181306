// Replacement for the UnionAssets Android plugin (see README): the button a dialog was answered with.
namespace UnionAssets.FLE {
	public enum AndroidDialogResult {
		YES,
		NO
	}
}
