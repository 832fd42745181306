// Stand-in for the UnionAssets native Android dialog (see README): shows its texts on screen and is answered by a typed line.
using UnityEngine;
using UnityEngine.UI;

namespace UnionAssets.FLE {
	public class AndroidDialog : EventDispatcher {

		public static AndroidDialog Create(string title, string message, string yes, string no) {
			GameObject dialogObject = new GameObject("AndroidDialog");
			AddLabel(dialogObject, "Title", title);
			AddLabel(dialogObject, "Message", message);
			AddLabel(dialogObject, "Yes", yes);
			AddLabel(dialogObject, "No", no);
			return dialogObject.AddComponent<AndroidDialog>();
		}

		static void AddLabel(GameObject dialogObject, string labelName, string text) {
			GameObject labelObject = new GameObject(labelName);
			labelObject.transform.SetParent(dialogObject.transform, false);
			labelObject.AddComponent<Text>().text = text;
		}

		// Called by a typed line such as "AndroidDialog.Answer YES"; listeners get the answer as a boxed int.
		public void Answer(AndroidDialogResult result) {
			Destroy(gameObject);
			dispatch("complete", (int)result);
		}
	}
}
