/*
 * Helpers that build scene objects: Make creates a named GameObject under a parent at a local
 * position and adds components. Add, Panel, Label and Picture build on it for components and UI
 * pieces, and Sprite and Box add a renderer or collider to an existing object. Every parent is set
 * with worldPositionStays false, so the given coordinates are local, and a null parent makes the
 * object a scene root.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Player {
	/// <summary>
	/// Makes scene objects the way a scene file describes them: a name, a parent, a place, components.
	/// </summary>
	public static class Kit {
		public static GameObject Make (string name, Transform parent, float x = 0, float y = 0, params Type[] components) {
			GameObject go = new GameObject (name);
			// Passing false keeps the local coordinates as given instead of preserving a world
			// position.
			go.transform.SetParent (parent, false);
			go.transform.localPosition = new Vector3 (x, y, 0);
			foreach (Type type in components) {
				go.AddComponent (type);
			}
			return go;
		}

		public static T Add<T> (string name, Transform parent, float x = 0, float y = 0) where T : Component {
			return Make (name, parent, x, y).AddComponent<T> ();
		}

		public static GameObject Panel (string name, Transform parent, bool active = true) {
			// The RectTransform is given at construction, so the UI components added later sit on
			// a rect.
			GameObject go = new GameObject (name, typeof (RectTransform));
			go.transform.SetParent (parent, false);
			// Passing false builds the panel hidden; the game's hidden panels and menus are made
			// this way.
			go.SetActive (active);
			return go;
		}

		public static Text Label (string name, Transform parent, string text = "") {
			Text label = Panel (name, parent).AddComponent<Text> ();
			label.text = text;
			return label;
		}

		public static Image Picture (string name, Transform parent, float fill = 1) {
			Image image = Panel (name, parent).AddComponent<Image> ();
			// The fill defaults to full (1); bars that start empty pass 0.
			image.fillAmount = fill;
			return image;
		}

		public static SpriteRenderer Sprite (GameObject go, float width, float height) {
			SpriteRenderer renderer = go.AddComponent<SpriteRenderer> ();
			renderer.size = new Vector2 (width, height);
			return renderer;
		}

		public static BoxCollider2D Box (GameObject go, float width, float height, float offsetY = 0, bool trigger = false) {
			BoxCollider2D box = go.AddComponent<BoxCollider2D> ();
			box.size = new Vector2 (width, height);
			box.offset = new Vector2 (0, offsetY);
			box.isTrigger = trigger;
			return box;
		}

		public static AudioClip Clip (string name) {
			// The clip carries only its name.
			return new AudioClip { name = name };
		}

		/// <summary>An inactive holder: what lies under it is a prefab and never runs.</summary>
		public static Transform Prefabs (Transform parent = null) {
			GameObject holder = new GameObject ("Prefabs");
			holder.transform.SetParent (parent, false);
			holder.SetActive (false);
			return holder.transform;
		}

		public static Camera MainCamera (float x, float y) {
			Camera camera = Add<Camera> ("Main Camera", null, x, y);
			camera.tag = "MainCamera";
			// This overwrites the (x, y, 0) set by Add and moves the camera to z -10, in front of
			// objects at z 0.
			camera.transform.position = new Vector3 (x, y, -10);
			return camera;
		}
	}
}
