// Stand-in for the Unity engine (see README): loads sprites (.png) and text (.xml) from Resources/.
using System;
using System.IO;

namespace UnityEngine {
	public static class Resources {
		public static T Load<T> (string path) where T : Object {
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path);
			Object loaded = null;
			if (typeof (T) == typeof (Sprite) && File.Exists (file + ".png")) {
				loaded = new Sprite ();
			} else if (typeof (T) == typeof (TextAsset) && File.Exists (file + ".xml")) {
				loaded = new TextAsset (File.ReadAllText (file + ".xml"));
			}
			if (loaded != null) {
				loaded.name = Path.GetFileName (path);
			}
			return loaded as T;
		}
	}
}
