// Stand-in for Unity's engine, not Unity: GUI, UI texts, level loading, and the frame loop with its physics step.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}

	public class Button : Component {
	}
}

namespace UnityEngine {
	public static class GUI {
		public delegate void WindowFunction(int id);
		internal static string clicked;

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) {
			Engine.drawn.Add("== " + text + " ==");
			func(id);
			return clientRect;
		}

		public static bool Button(Rect position, string text) {
			Engine.drawn.Add("[" + text + "]");
			return clicked == text;
		}

		public static void Label(Rect position, string text) { Engine.drawn.Add(text); }
	}

	public static class Application {
		public static bool isPlaying = true;
		public static string loadedLevelName;
		internal static string levelToLoad;

		public static void LoadLevel(string name) { levelToLoad = name; }
		public static void Quit() { isPlaying = false; }
	}

	// The engine's own part, which no script calls: the live objects, the scene builders that the host names,
	// and one frame of Unity's loop.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		// What GUI drew in the last frame: window titles "== Title ==", labels, buttons "[Text]".
		public static List<string> drawn = new List<string>();

		// Destroys every object not kept by DontDestroyOnLoad, on itself or a parent, and builds the scene.
		public static void Load(string name) {
			objects.RemoveAll(g => !Kept(g));
			Application.loadedLevelName = name;
			scenes[name]();
		}

		static bool Kept(GameObject g) {
			for (Transform t = g.transform; t != null; t = t.parent) {
				if (t.gameObject.kept) return true;
			}
			return false;
		}

		public static void Frame(float seconds, string button, string click) {
			Time.deltaTime = seconds * Time.timeScale;
			Input.pressed = button;
			GUI.clicked = click;
			drawn.Clear();
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject g in objects) {
				foreach (Component c in g.components) {
					if (c is MonoBehaviour m && m.enabled) scripts.Add(m);
				}
			}
			foreach (MonoBehaviour m in scripts) {
				if (!m.started) {
					m.started = true;
					Call(m, "Start");
				}
			}
			foreach (MonoBehaviour m in scripts) Call(m, "Update");
			Physics();
			// Called once a frame here. Unity calls OnGUI for each GUI event, usually more than
			// once a frame.
			foreach (MonoBehaviour m in scripts) Call(m, "OnGUI");
			string level = Application.levelToLoad;
			Application.levelToLoad = null;
			if (level != null) Load(level);
		}

		static void Call(MonoBehaviour m, string method) {
			MethodInfo f = m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null) f.Invoke(m, null);
		}

		// Pushes each awake, non-kinematic body out of the static boxes it overlaps, along the axis of least overlap.
		static void Physics() {
			foreach (GameObject g in objects) {
				Rigidbody2D body = g.GetComponent<Rigidbody2D>();
				BoxCollider2D box = g.GetComponent<BoxCollider2D>();
				// Unlike Unity's 2D physics, this step has no gravity and no contact between two
				// moving bodies.
				if (body == null || body.isKinematic || body.sleeping || box == null || !box.enabled) continue;
				foreach (GameObject h in objects) {
					Rigidbody2D other = h.GetComponent<Rigidbody2D>();
					BoxCollider2D wall = h.GetComponent<BoxCollider2D>();
					if (wall == null || !wall.enabled || (other != null && !other.isKinematic)) continue;
					Vector2 a = body.position, b = h.transform.position;
					a.x += box.offset.x; a.y += box.offset.y; b.x += wall.offset.x; b.y += wall.offset.y;
					float dx = (box.size.x + wall.size.x) / 2 - Math.Abs(a.x - b.x);
					float dy = (box.size.y + wall.size.y) / 2 - Math.Abs(a.y - b.y);
					if (dx <= 1e-4f || dy <= 1e-4f) continue;
					Vector2 p = body.position;
					if (dx < dy) p.x += a.x < b.x ? -dx : dx;
					else p.y += a.y < b.y ? -dy : dy;
					body.position = p;
				}
			}
		}
	}
}
