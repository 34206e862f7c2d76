// A stand-in for the Unity engine, written from this project's callers and not from the engine's
// source: the object hierarchy (objects, components, transforms), Instantiate and Destroy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		public string name;

		/* Copies the whole hierarchy of the original's object with its components. References
		 * inside the copy to objects of the original point at the copy's own objects. */
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component) original).gameObject;
			var copies = new Dictionary<object, object> ();
			GameObject copy = source.Copy (copies);
			foreach (Component component in copies.Values.OfType<Component> ().ToList ()) {
				component.Relink (copies);
			}
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Awaken ();
			return (Object) copies [original];
		}

		/* Takes the object out of its parent and out of the frame. */
		public static void Destroy (Object obj) {
			GameObject gameObject = (GameObject) obj;
			gameObject.transform.SetParent (null);
			gameObject.SetActive (false);
		}
	}

	public class GameObject : Object {

		internal readonly List<Component> components = new List<Component> ();

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			// Every object of this app is a UI object, so each has a RectTransform.
			transform = new RectTransform ();
			Attach (transform);
		}

		internal bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			Attach (component);
			// Each UI graphic needs a CanvasRenderer.
			if (component is UI.Graphic && !components.OfType<CanvasRenderer> ().Any ()) {
				Attach (new CanvasRenderer ());
			}
			Awaken ();
			return component;
		}

		public void SetActive (bool value) {
			activeSelf = value;
			Awaken ();
		}

		private void Attach (Component component) {
			component.gameObject = this;
			components.Add (component);
			if (component is MonoBehaviour behaviour) {
				MonoBehaviour.all.Add (behaviour);
			}
		}

		/* Calls Awake once on each behaviour that is now active in the hierarchy. */
		internal void Awaken () {
			if (!activeInHierarchy) {
				return;
			}
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ()) {
				if (!behaviour.awoken) {
					behaviour.awoken = true;
					behaviour.Call ("Awake");
				}
			}
			foreach (Transform child in transform) {
				child.gameObject.Awaken ();
			}
		}

		internal GameObject Copy (Dictionary<object, object> copies) {
			var copy = new GameObject (name) { activeSelf = activeSelf };
			copies [this] = copy;
			copies [transform] = copy.transform;
			foreach (Component component in components.Where (c => c != transform)) {
				Component clone = component.Clone ();
				copy.Attach (clone);
				copies [component] = clone;
			}
			foreach (Transform child in transform) {
				child.gameObject.Copy (copies).transform.SetParent (copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () {
			return gameObject.components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInChildren<T> () {
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		/* Depth first, through the objects that are active themselves. */
		public T[] GetComponentsInChildren<T> () {
			var found = new List<T> ();
			Collect (gameObject, found);
			return found.ToArray ();
		}

		private static void Collect<T> (GameObject gameObject, List<T> found) {
			if (!gameObject.activeSelf) {
				return;
			}
			found.AddRange (gameObject.components.OfType<T> ());
			foreach (Transform child in gameObject.transform) {
				Collect (child.gameObject, found);
			}
		}

		internal Component Clone () {
			var clone = (Component) MemberwiseClone ();
			if (clone is MonoBehaviour behaviour) {
				behaviour.awoken = false;
			}
			return clone;
		}

		/* Points the fields that hold an original object, alone or in an array, at its copy. */
		internal void Relink (Dictionary<object, object> copies) {
			for (System.Type type = GetType (); type != null; type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = field.GetValue (this);
					if (value != null && copies.TryGetValue (value, out object copy)) {
						field.SetValue (this, copy);
					} else if (value is Object[] array) {
						var relinked = (Object[]) array.Clone ();
						for (int i = 0; i < relinked.Length; i++) {
							if (relinked [i] != null && copies.TryGetValue (relinked [i], out copy)) {
								relinked [i] = (Object) copy;
							}
						}
						field.SetValue (this, relinked);
					}
				}
			}
		}
	}

	public class Transform : Component, IEnumerable {

		internal Transform parent;
		private readonly List<Transform> children = new List<Transform> ();

		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = Vector3.one;

		public void SetParent (Transform newParent) {
			parent?.children.Remove (this);
			parent = newParent;
			newParent?.children.Add (this);
		}

		/* The children in order, as they are now, so the loop may destroy them. */
		public IEnumerator GetEnumerator () {
			return children.ToArray ().GetEnumerator ();
		}
	}

	public class RectTransform : Transform {
	}
}
