// Stand-in for Unity's engine, not Unity: its objects and the components that the game's scripts use.
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool kept;
		/// <summary>
		/// Marks only the object passed in, and Engine.Load checks the mark on each GameObject and
		/// its parents, so a component passed here is not kept, unlike Unity, which keeps the
		/// component's GameObject with its hierarchy.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { target.kept = true; }
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public static GameObject Find(string name) {
			foreach (GameObject g in Engine.objects) {
				if (g.name == name) return g;
			}
			return null;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T t) return t;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() {
			List<T> found = new List<T>();
			foreach (GameObject g in Engine.objects) {
				for (Transform t = g.transform; t != null; t = t.parent) {
					if (t == transform) {
						foreach (Component c in g.components) {
							if (c is T k) found.Add(k);
						}
						break;
					}
				}
			}
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class Transform : Component {
		public Vector3 localPosition;
		Transform parentTransform;

		// As in Unity, a new parent keeps the world position.
		public Transform parent {
			get { return parentTransform; }
			set { Vector3 p = position; parentTransform = value; position = p; }
		}

		/// <summary>
		/// Parent position plus localPosition, ignoring rotation and scale, unlike Unity.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public class Rigidbody2D : Component {
		public bool isKinematic;
		internal bool sleeping;

		public Vector2 position {
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		public void Sleep() { sleeping = true; }
	}

	public class BoxCollider2D : Behaviour {
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;
	}

	public class SpriteRenderer : Component {
		public bool enabled = true;
		public Color color = Color.white;
	}
}
