// Stand-in for the Unity engine (see README): the host's side. It keeps the objects, runs the
// scripts' lifecycle frame by frame, loads scenes through registered builders and takes input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	public static class EngineHost {
		internal class Invocation {
			public MonoBehaviour target;
			public string method;
			public float due, rate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static readonly List<string> events = new List<string> ();
		static readonly List<Object> destroyQueue = new List<Object> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		static int building;
		internal static string pendingLoad;
		internal static bool quitRequested;
		internal static string prefsFile = Path.Combine (AppContext.BaseDirectory, "player.prefs");

		/// <summary>Gives the builder of a scene by name, or null for a scene that does not exist.</summary>
		public static Func<string, Action> SceneBuilder;

		public static IReadOnlyList<GameObject> Objects { get { return objects; } }
		public static bool QuitRequested { get { return quitRequested; } }

		public static string PrefsFile {
			get { return prefsFile; }
			set { prefsFile = value; }
		}

		/// <summary>Sounds played and scenes loaded since the last call.</summary>
		public static List<string> TakeEvents () {
			List<string> taken = new List<string> (events);
			events.Clear ();
			return taken;
		}

		/// <summary>Clears everything, as at a fresh start of the program.</summary>
		public static void Reset () {
			foreach (GameObject go in objects.ToArray ()) {
				if (go.transform.parent == null) {
					DestroyNow (go);
				}
			}
			objects.Clear ();
			behaviours.Clear ();
			invokes.Clear ();
			coroutines.Clear ();
			events.Clear ();
			destroyQueue.Clear ();
			Input.held.Clear ();
			Input.released.Clear ();
			Input.touch = null;
			Time.frameCount = 0;
			pendingLoad = null;
			quitRequested = false;
			Application.loadedLevelName = null;
		}

		/// <summary>Builds objects as a scene file would: their scripts wake only after all are made.</summary>
		public static void Build (Action build) {
			int first = behaviours.Count;
			building++;
			try {
				build ();
			} finally {
				building--;
			}
			if (building == 0) {
				foreach (MonoBehaviour mb in behaviours.GetRange (first, behaviours.Count - first)) {
					UpdateState (mb);
				}
			}
		}

		public static void PressKey (KeyCode key) {
			Input.held.Add (key);
		}

		public static void SetTouch (TouchPhase phase, float x, float y) {
			Input.touch = new Touch { position = new Vector2 (x, y), phase = phase };
		}

		public static void LoadLevel (string name) {
			Application.LoadLevel (name);
			LoadPending ();
		}

		/// <summary>Runs frames for the given seconds of game time (at least one frame).</summary>
		public static void Run (float seconds) {
			int frames = Math.Max (1, (int)Math.Round (seconds / Time.deltaTime));
			for (int i = 0; i < frames && !quitRequested; i++) {
				Frame ();
			}
		}

		public static void Frame () {
			Time.frameCount++;
			StartPending ();
			// FixedUpdate runs exactly once each frame here, whereas Unity runs it zero or more
			// times per frame to keep its fixed timestep.
			foreach (MonoBehaviour mb in behaviours.ToArray ()) {
				if (Running (mb)) {
					Call (mb, "FixedUpdate");
				}
			}
			Physics2D.Step ();
			StartPending ();
			foreach (MonoBehaviour mb in behaviours.ToArray ()) {
				if (Running (mb)) {
					Call (mb, "Update");
				}
			}
			foreach (Invocation inv in invokes.ToArray ()) {
				if (invokes.Contains (inv) && Time.time >= inv.due - 0.0001f) {
					if (inv.rate > 0) {
						inv.due += inv.rate;
					} else {
						invokes.Remove (inv);
					}
					Call (inv.target, inv.method);
				}
			}
			foreach (Coroutine co in coroutines.ToArray ()) {
				if (!co.stopped && Time.time >= co.wakeTime - 0.0001f) {
					Resume (co);
				}
			}
			coroutines.RemoveAll (co => co.stopped);
			DestroyQueued ();
			Input.EndFrame ();
			LoadPending ();
		}

		static void DestroyQueued () {
			foreach (Object obj in destroyQueue.ToArray ()) {
				DestroyNow (obj);
			}
			destroyQueue.Clear ();
		}

		static bool Running (MonoBehaviour mb) {
			return mb.started && mb.onEnabled && !mb.destroyed;
		}

		static void StartPending () {
			foreach (MonoBehaviour mb in behaviours.ToArray ()) {
				if (!mb.started && mb.onEnabled && !mb.destroyed) {
					mb.started = true;
					Call (mb, "Start");
				}
			}
		}

		/// <summary>Loads the scene asked for: all but the kept objects go, then the builder runs.</summary>
		static void LoadPending () {
			string name = pendingLoad;
			pendingLoad = null;
			if (name == null) {
				return;
			}
			Action build = SceneBuilder == null ? null : SceneBuilder (name);
			if (build == null) {
				Debug.LogError ("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject go in objects.ToArray ()) {
				if (go.transform.parent == null && !go.dontDestroyOnLoad) {
					DestroyNow (go);
				}
			}
			Application.loadedLevelName = name;
			events.Add ("scene " + name + " loaded");
			Build (build);
			DestroyQueued ();
		}

		internal static void Resume (Coroutine co) {
			bool more;
			try {
				more = co.routine.MoveNext ();
			} catch (Exception e) {
				Debug.LogError (e);
				more = false;
			}
			if (!more || co.owner.destroyed) {
				co.stopped = true;
				return;
			}
			// Every yield other than WaitForSeconds, even a nested Coroutine or IEnumerator, waits
			// one frame here; Unity waits for a nested routine to finish.
			WaitForSeconds wait = co.routine.Current as WaitForSeconds;
			co.wakeTime = Time.time + (wait == null ? Time.deltaTime : wait.seconds);
		}

		/// <summary>Awake, OnEnable and OnDisable as the object's active state and enabled flag ask.</summary>
		internal static void UpdateState (MonoBehaviour mb) {
			if (building > 0 || mb.destroyed) {
				return;
			}
			bool active = mb.gameObject.activeInHierarchy;
			if (active && !mb.awoken) {
				mb.awoken = true;
				Call (mb, "Awake");
			}
			bool run = mb.gameObject.activeInHierarchy && mb.enabled && !mb.destroyed;
			if (run && !mb.onEnabled) {
				mb.onEnabled = true;
				Call (mb, "OnEnable");
			} else if (!run && mb.onEnabled) {
				mb.onEnabled = false;
				Call (mb, "OnDisable");
			}
			if (!mb.gameObject.activeInHierarchy) {
				foreach (Coroutine co in coroutines) {
					if (co.owner == (object)mb) {
						co.stopped = true;
					}
				}
			}
		}

		internal static void Refresh (GameObject go) {
			foreach (Component c in go.components.ToArray ()) {
				if (c is MonoBehaviour mb) {
					UpdateState (mb);
				}
			}
			foreach (Transform child in go.transform.children.ToArray ()) {
				Refresh (child.gameObject);
			}
		}

		static MethodInfo Find (Type type, string name, int args) {
			if (!methods.TryGetValue ((type, name), out MethodInfo found)) {
				for (Type t = type; found == null && t != typeof (MonoBehaviour); t = t.BaseType) {
					foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (m.Name == name && m.GetParameters ().Length == args) {
							found = m;
							break;
						}
					}
				}
				methods [(type, name)] = found;
			}
			return found;
		}

		internal static void Call (MonoBehaviour mb, string name, params object[] args) {
			MethodInfo m = Find (mb.GetType (), name, args.Length);
			if (m == null || mb.destroyed) {
				return;
			}
			try {
				m.Invoke (mb, args);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
		}

		internal static void SendTrigger (GameObject go, Collider2D other) {
			foreach (Component c in go.components.ToArray ()) {
				// Disabled scripts get no trigger message here, whereas Unity also sends trigger
				// messages to disabled MonoBehaviours.
				if (c is MonoBehaviour mb && Running (mb)) {
					Call (mb, "OnTriggerEnter2D", other);
				}
			}
		}

		internal static void QueueDestroy (Object obj) {
			if (obj != null && !destroyQueue.Contains (obj)) {
				destroyQueue.Add (obj);
			}
		}

		static void DestroyNow (Object obj) {
			if (obj is GameObject go) {
				if (go.destroyed) {
					return;
				}
				foreach (Transform child in go.transform.children.ToArray ()) {
					DestroyNow (child.gameObject);
				}
				foreach (Component c in go.components.ToArray ()) {
					DestroyNow (c);
				}
				go.destroyed = true;
				if (go.transform.parent != null) {
					go.transform.parent.children.Remove (go.transform);
				}
				objects.Remove (go);
			} else if (obj is MonoBehaviour mb) {
				if (mb.onEnabled) {
					mb.onEnabled = false;
					Call (mb, "OnDisable");
				}
				if (mb.awoken) {
					Call (mb, "OnDestroy");
				}
				mb.destroyed = true;
				mb.gameObject.components.Remove (mb);
				behaviours.Remove (mb);
				invokes.RemoveAll (i => i.target == (object)mb);
				coroutines.ForEach (co => co.stopped |= co.owner == (object)mb);
			} else if (obj is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove (c);
			} else if (obj != null) {
				obj.destroyed = true;
			}
		}

		/// <summary>Instantiate: copies the hierarchy, then points fields that referred into it at the copies.</summary>
		internal static T Clone<T> (T original) where T : Object {
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			building++;
			GameObject copy;
			try {
				copy = CloneTree (source, null, map);
				copy.name = source.name + "(Clone)";
				copy.transform.localPosition = source.transform.position;
				copy.transform.localRotation = source.transform.rotation;
				foreach (KeyValuePair<Object, Object> pair in map) {
					if (pair.Key is Component from && !(from is Transform)) {
						CopyFields (from, (Component)pair.Value, map);
					}
				}
			} finally {
				building--;
			}
			if (building == 0) {
				Refresh (copy);
			}
			return (T)map [original];
		}

		static GameObject CloneTree (GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject (source.name, source.transform is RectTransform ? new[] { typeof (RectTransform) } : new Type[0]);
			map [source] = copy;
			map [source.transform] = copy.transform;
			copy.activeFlag = source.activeFlag;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.transform.parentTransform = parent;
			if (parent != null) {
				parent.children.Add (copy.transform);
			}
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					Component added = (Component)Activator.CreateInstance (c.GetType (), true);
					added.gameObject = copy;
					copy.components.Add (added);
					if (added is MonoBehaviour mb) {
						behaviours.Add (mb);
					}
					map [c] = added;
				}
			}
			foreach (Transform child in source.transform.children) {
				CloneTree (child.gameObject, copy.transform, map);
			}
			return copy;
		}

		// As Unity serializes them: public fields (and the enabled flag), not private state.
		static void CopyFields (Component from, Component to, Dictionary<Object, Object> map) {
			if (from is Behaviour b) {
				((Behaviour)to).enabledFlag = b.enabledFlag;
			}
			// Private fields marked SerializeField are not copied here, though Unity's Instantiate
			// copies them.
			foreach (FieldInfo f in from.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
				if (!f.IsInitOnly) {
					f.SetValue (to, Remap (f.GetValue (from), map));
				}
			}
		}

		static object Remap (object value, Dictionary<Object, Object> map) {
			if (value is Object o) {
				return map.TryGetValue (o, out Object mapped) ? mapped : o;
			}
			if (value is Array array) {
				Array copy = (Array)array.Clone ();
				for (int i = 0; i < copy.Length; i++) {
					copy.SetValue (Remap (copy.GetValue (i), map), i);
				}
				return copy;
			}
			if (value is IList list && value.GetType ().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in list) {
					copy.Add (Remap (item, map));
				}
				return copy;
			}
			// Other reference values, such as instances of serializable classes, stay shared with
			// the original here; Unity's Instantiate gives the copy its own.
			return value;
		}
	}
}
