// Stand-in for Unity's object model (UnityEngine 4.x): only the members that the game's scripts,
// the example and the tests call. Not the engine: no rendering, no physics motion.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// False for null and for what has left the scene.
		/// </summary>
		public static implicit operator bool(Object o){
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static void Destroy(Object obj, float t = 0){
			Engine.destroys.Add(new KeyValuePair<Object, double>(obj, Engine.now + t));
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			return ((GameObject)original).Copy(original.name + "(Clone)", position);
		}

		public static void DontDestroyOnLoad(Object obj){
			(obj as GameObject ?? ((Component)obj).gameObject).kept = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		public void SetActive(bool value){
			active = value;
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type){
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>
		/// Calls the public method on every MonoBehaviour of this object and its children.
		/// </summary>
		public void BroadcastMessage(string method, object arg = null){
			foreach (GameObject o in Tree().ToList()) o.SendMessage(method, arg);
		}

		internal void SendMessage(string method, object arg){
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Call(method, arg);
		}

		public static GameObject Find(string name){
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		internal IEnumerable<GameObject> Tree(){
			yield return this;
			foreach (Transform child in transform.children.ToList()) foreach (GameObject o in child.gameObject.Tree()) yield return o;
		}

		/// <summary>
		/// Copies this object, its children and their components into the scene.
		/// </summary>
		internal GameObject Copy(string copyName, Vector3 position){
			GameObject copy = new GameObject(copyName) { tag = tag, layer = layer, active = active };
			foreach (Component c in components.Where(c => !(c is Transform))) copy.components.Add(c.CopyTo(copy));
			foreach (Transform child in transform.children) child.gameObject.Copy(child.name, child.localPosition).transform.parent = copy.transform;
			copy.transform.position = position;
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awake, started;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type){
			return gameObject.GetComponent(type);
		}

		internal Component CopyTo(GameObject o){
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = o;
			copy.awake = copy.started = false;
			return copy;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke(string method, float time){
			InvokeRepeating(method, time, -1);
		}

		/// <summary>
		/// A negative repeatRate runs it once.
		/// </summary>
		public void InvokeRepeating(string method, float time, float repeatRate){
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = method, due = Engine.now + time, repeat = repeatRate });
		}

		public void CancelInvoke(string method){
			Engine.invokes.RemoveAll(i => i.owner == this && i.method == method);
		}

		/// <summary>
		/// Runs to the first yield at once; the frame loop resumes it.
		/// </summary>
		public void StartCoroutine(IEnumerator routine){
			Engine.Resume(new Engine.Routine { owner = this, steps = routine });
		}

		/// <summary>
		/// Calls a public method by name, as Unity sends its messages; an IEnumerator result runs as
		/// a coroutine, and an exception is printed, not thrown.
		/// </summary>
		internal void Call(string method, object arg = null){
			MethodInfo m = GetType().GetMethod(method);
			if (m == null) return;
			ParameterInfo[] p = m.GetParameters();
			try {
				object result = m.Invoke(this, p.Length == 0 ? null : new[] { arg is IConvertible ? Convert.ChangeType(arg, p[0].ParameterType) : arg });
				if (result is IEnumerator) StartCoroutine((IEnumerator)result);
			} catch (TargetInvocationException e) {
				Debug.Log("exception in " + GetType().Name + "." + method + ": " + e.InnerException);
			}
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		/// <summary>
		/// World position; a child keeps its offset from its parent.
		/// </summary>
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		public Transform Find(string name){
			return children.FirstOrDefault(c => c.name == name);
		}

		public void Translate(Vector3 translation){
			position = position + translation;
		}
	}
}
