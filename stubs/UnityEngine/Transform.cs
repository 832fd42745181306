// Stand-in for the Unity engine (see README): position, rotation and scale composed through parents.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set { SetParent (value, true); }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index) {
			// A bad index throws the list's ArgumentOutOfRangeException. Unity throws its own
			// exception saying the child is out of bounds.
			return children [index];
		}

		public void SetParent (Transform newParent, bool worldPositionStays) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if (parentTransform != null) {
				parentTransform.children.Remove (this);
			}
			parentTransform = newParent;
			if (newParent != null) {
				newParent.children.Add (this);
			}
			if (worldPositionStays) {
				Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
				localScale = new Vector3 (scale.x / parentScale.x, scale.y / parentScale.y, scale.z / parentScale.z);
				position = pos;
				rotation = rot;
			}
			EngineHost.Refresh (gameObject);
		}

		public void SetAsFirstSibling () {
			// A root transform keeps its place here. Unity would move it among the scene's root
			// objects.
			if (parentTransform != null) {
				parentTransform.children.Remove (this);
				parentTransform.children.Insert (0, this);
			}
		}

		public void SetAsLastSibling () {
			if (parentTransform != null) {
				parentTransform.children.Remove (this);
				parentTransform.children.Add (this);
			}
		}

		public Vector3 TransformPoint (Vector3 point) {
			Vector3 p = localPosition + localRotation * Vector3.Scale (localScale, point);
			return parentTransform == null ? p : parentTransform.TransformPoint (p);
		}

		public Vector3 InverseTransformPoint (Vector3 point) {
			Vector3 p = parentTransform == null ? point : parentTransform.InverseTransformPoint (point);
			p = Quaternion.Inverse (localRotation) * (p - localPosition);
			return new Vector3 (p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint (localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale {
			get { return parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale); }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value); }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler (value); }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		public Vector3 right {
			get { return rotation * Vector3.right; }
		}

		public void LookAt (Transform target) {
			rotation = Quaternion.LookRotation (target.position - position, Vector3.up);
		}
	}
}
