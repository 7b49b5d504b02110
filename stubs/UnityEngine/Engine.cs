// Stand-in for Unity's player loop (UnityEngine 4.x): the scene, the frame, the level and resource
// registries and the input that the host feeds. Engine is the host's side; the rest is Unity's API
// as far as the game's scripts call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// The host's side: the example and the tests register levels, feed input and run frames.
	/// </summary>
	public static class Engine {
		internal class Invocation { public MonoBehaviour owner; public string method; public double due; public float repeat; }
		internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public double due; public int frame; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();
		internal static double now;
		internal static string levelToLoad;
		static int frameCount;

		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static bool quit;

		/// <summary>
		/// Empties the scene and the in-memory state, as a new start of the game.
		/// </summary>
		public static void Reset(){
			objects.Clear(); invokes.Clear(); routines.Clear(); destroys.Clear(); touching.Clear(); levels.Clear();
			Resources.registry.Clear();
			PlayerPrefs.DeleteAll();
			Input.Clear();
			Time.timeScale = 1;
			now = 0;
			levelToLoad = null;
			quit = false;
		}

		/// <summary>
		/// Takes a template out of the scene: it never runs, and Instantiate copies it in.
		/// </summary>
		public static GameObject Prefab(GameObject template){
			foreach (GameObject o in template.Tree()) objects.Remove(o);
			return template;
		}

		/// <summary>
		/// Enabled components of active objects in the scene, in creation order.
		/// </summary>
		public static List<T> Live<T>() where T : Behaviour {
			return Active().SelectMany(o => o.components.OfType<T>()).Where(IsLive).ToList();
		}

		public static IEnumerable<GameObject> Active(){
			return objects.Where(o => o.activeInHierarchy).ToList();
		}

		static bool IsLive(Behaviour b){
			return b.enabled && b && b.gameObject.activeInHierarchy && objects.Contains(b.gameObject);
		}

		static void Each(string method){
			foreach (MonoBehaviour b in Live<MonoBehaviour>()) {
				if (!IsLive(b)) continue;
				if (method == "Awake") { if (b.awake) continue; b.awake = true; }
				if (method == "Start") { if (b.started) continue; b.started = true; }
				b.Call(method);
			}
		}

		public static void Run(float seconds){
			for (int i = 0; i < Math.Round(seconds / 0.02) && !quit; i++) Frame();
		}

		/// <summary>
		/// One frame of 0.02 s.
		/// </summary>
		public static void Frame(){
			frameCount++;
			now += Time.deltaTime;
			Each("Awake");
			Each("Start");
			if (Time.timeScale > 0) {
				Each("FixedUpdate");
				Triggers();
			}
			Each("Update");
			foreach (Invocation i in invokes.ToList()) {
				if (i.due > now + 1e-6 || !invokes.Contains(i)) continue;
				if (i.repeat < 0) invokes.Remove(i); else i.due += i.repeat;
				i.owner.Call(i.method);
			}
			foreach (Routine r in routines.ToList()) if (r.frame < frameCount && r.due <= now + 1e-6 && routines.Remove(r)) Resume(r);
			foreach (KeyValuePair<Object, double> d in destroys.ToList()) if (d.Value <= now + 1e-6 && destroys.Remove(d)) Remove(d.Key);
			if (levelToLoad != null) {
				foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Remove(o);
				string level = levelToLoad;
				levelToLoad = null;
				Application.loadedLevelName = level;
				Debug.Log("level: " + level);
				levels[level]();
				Each("Awake");
				Each("Start");
			}
			Input.Clear();
		}

		/// <summary>
		/// Runs a coroutine to its next yield and keeps it for when that is due.
		/// </summary>
		internal static void Resume(Routine r){
			if (!r.owner || !r.steps.MoveNext()) return;
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.frame = frameCount;
			r.due = now + (wait == null ? 0 : wait.seconds);
			routines.Add(r);
		}

		static void Remove(Object obj){
			GameObject o = obj as GameObject;
			if (o == null) {
				((Component)obj).gameObject.components.Remove((Component)obj);
				obj.destroyed = true;
			} else {
				if (o.transform.parent != null) o.transform.parent.children.Remove(o.transform);
				foreach (GameObject g in o.Tree()) {
					objects.Remove(g);
					g.destroyed = true;
					g.components.ForEach(c => c.destroyed = true);
				}
			}
			invokes.RemoveAll(i => !i.owner);
			routines.RemoveAll(r => !r.owner);
		}

		/// <summary>
		/// Sends OnTriggerEnter2D to both sides of each pair of colliders that began to overlap, at
		/// least one of them a trigger.
		/// </summary>
		static void Triggers(){
			List<Collider2D> colliders = Live<Collider2D>();
			HashSet<Tuple<Collider2D, Collider2D>> overlapping = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					if ((a.isTrigger || b.isTrigger) && Holds(a.transform, a.size + b.size, b.transform.position, 0)) overlapping.Add(Tuple.Create(a, b));
				}
			}
			List<Tuple<Collider2D, Collider2D>> began = overlapping.Where(p => !touching.Contains(p)).ToList();
			touching = overlapping;
			foreach (Tuple<Collider2D, Collider2D> p in began) {
				p.Item1.gameObject.SendMessage("OnTriggerEnter2D", p.Item2);
				p.Item2.gameObject.SendMessage("OnTriggerEnter2D", p.Item1);
			}
		}

		/// <summary>
		/// Whether a point lies within distance of a rectangle of that size centred on the transform.
		/// </summary>
		internal static bool Holds(Transform t, Vector2 size, Vector3 point, float distance){
			float dx = Math.Max(Math.Abs(point.x - t.position.x) - size.x / 2, 0);
			float dy = Math.Max(Math.Abs(point.y - t.position.y) - size.y / 2, 0);
			return dx * dx + dy * dy <= distance * distance;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float deltaTime { get { return 0.02f * timeScale; } }
		public static float time { get { return (float)Engine.now; } }
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// One frame's input, set by the host and cleared after that frame.
	/// </summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseButtonDown;
		public static KeyCode keyDown;
		public static List<Touch> touches = new List<Touch>();

		public static int touchCount { get { return touches.Count; } }

		public static bool GetMouseButtonDown(int button){ return button == 0 && mouseButtonDown; }
		public static bool GetKeyDown(KeyCode key){ return key != KeyCode.None && key == keyDown; }
		public static Touch GetTouch(int index){ return touches[index]; }

		/// <summary>
		/// A press at a screen point: mouse button 0 down and one Began touch there, as a phone gives.
		/// </summary>
		public static void Press(Vector3 screenPoint){
			mouseButtonDown = true;
			mousePosition = screenPoint;
			touches.Add(new Touch { position = screenPoint, phase = TouchPhase.Began });
		}

		internal static void Clear(){
			mouseButtonDown = false;
			keyDown = KeyCode.None;
			touches.Clear();
		}
	}

	public static class Application {
		public static string loadedLevelName;

		/// <summary>
		/// The level is built at the end of the frame, in place of every object not kept.
		/// </summary>
		public static void LoadLevel(string name){ Engine.levelToLoad = name; }
		public static void OpenURL(string url){ Debug.Log("open url: " + url); }

		public static void Quit(){
			Debug.Log("quit");
			Engine.quit = true;
		}
	}

	public static class Debug {
		public static void Log(object message){ Console.WriteLine(message); }
	}

	/// <summary>
	/// In memory only.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key){ return values.TryGetValue(key, out object v) ? (int)v : 0; }
		public static void SetInt(string key, int value){ values[key] = value; }
		public static string GetString(string key){ return values.TryGetValue(key, out object v) ? (string)v : ""; }
		public static void SetString(string key, string value){ values[key] = value; }
		public static void DeleteAll(){ values.Clear(); }
	}

	public static class Resources {
		internal static Dictionary<string, Object> registry = new Dictionary<string, Object>();

		public static Object Load(string path){ return registry.TryGetValue(path, out Object o) ? o : null; }

		/// <summary>
		/// The host registers a prefab under a path: a template outside the scene.
		/// </summary>
		public static void Register(string path, GameObject prefab){ registry[path] = Engine.Prefab(prefab); }
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds){ this.seconds = seconds; }
	}
}
