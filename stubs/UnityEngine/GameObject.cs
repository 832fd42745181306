// Stand-in for the Unity engine (see README): a scene object holding a transform and components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeFlag = true;
		internal bool dontDestroyOnLoad;
		public Transform transform;
		public string tag = "Untagged";
		public int layer;

		public GameObject (string name, params Type[] types) {
			this.name = name;
			transform = types.Length > 0 && types [0] == typeof (RectTransform) ? new RectTransform () : new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			EngineHost.objects.Add (this);
			for (int i = 0; i < types.Length; i++) {
				if (types [i] != typeof (RectTransform)) {
					AddComponent (types [i]);
				}
			}
		}

		public bool activeSelf {
			get { return activeFlag; }
		}

		public bool activeInHierarchy {
			get { return activeFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			if (activeFlag != value) {
				activeFlag = value;
				EngineHost.Refresh (this);
			}
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance (type, true);
			c.gameObject = this;
			components.Add (c);
			if (c is MonoBehaviour mb) {
				EngineHost.behaviours.Add (mb);
				foreach (RequireComponent req in type.GetCustomAttributes<RequireComponent> (true)) {
					if (GetComponent (req.type) == null) {
						AddComponent (req.type);
					}
				}
				EngineHost.UpdateState (mb);
			}
			return c;
		}

		public T GetComponent<T> () {
			foreach (Component c in components) {
				if (c is T found && !c.destroyed) {
					return found;
				}
			}
			return default (T);
		}

		public T[] GetComponents<T> () {
			List<T> found = new List<T> ();
			foreach (Component c in components) {
				if (c is T match && !c.destroyed) {
					found.Add (match);
				}
			}
			return found.ToArray ();
		}

		public Component GetComponent (Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType (c) && !c.destroyed) {
					return c;
				}
			}
			return null;
		}

		public void SendMessage (string methodName, SendMessageOptions options) {
			foreach (Component c in components.ToArray ()) {
				if (c is MonoBehaviour mb) {
					EngineHost.Call (mb, methodName);
				}
			}
		}

		/// <summary>
		/// Only a plain name matches here. Unity's Find also accepts a slash-separated path through
		/// the hierarchy.
		/// </summary>
		public static GameObject Find (string name) {
			foreach (GameObject go in EngineHost.objects) {
				if (go.name == name && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}
	}
}
