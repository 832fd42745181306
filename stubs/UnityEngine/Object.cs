// Stand-in for the Unity engine (see README): the base of every engine object.
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		string objectName = "";
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public static bool operator == (Object a, Object b) {
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool (Object o) {
			return !(o is null) && !o.destroyed;
		}

		public override bool Equals (object other) {
			return ReferenceEquals (this, other);
		}

		public override int GetHashCode () {
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode (this);
		}

		/// <summary>
		/// This gives the bare name. Unity's text also adds the type name in parentheses.
		/// </summary>
		public override string ToString () {
			return name;
		}

		public static void Destroy (Object obj) {
			EngineHost.QueueDestroy (obj);
		}

		/// <summary>
		/// There is no root check here. Unity keeps only root objects and warns for one that has a
		/// parent.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) {
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			go.dontDestroyOnLoad = true;
		}

		public static T FindObjectOfType<T> () where T : Object {
			foreach (GameObject go in EngineHost.objects) {
				if (go.activeInHierarchy) {
					T found = go.GetComponent<T> ();
					if (found != null) {
						return found;
					}
				}
			}
			return null;
		}

		public static T Instantiate<T> (T original) where T : Object {
			return EngineHost.Clone (original);
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			T clone = EngineHost.Clone (original);
			Transform t = clone is GameObject go ? go.transform : (clone as Component).transform;
			t.position = position;
			t.rotation = rotation;
			return clone;
		}
	}
}
