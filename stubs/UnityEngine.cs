// Stand-in for the Unity 4 engine (UnityEngine.dll), written from what src/ and example/ call: one
// scene of game objects, their messages and coroutines, and a player loop at a fixed frame time.
// Nothing is drawn, no physics runs and no sound device plays: AudioSource.Play prints a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name { get; set; }

		/// <summary>
		/// The copy is always active, even when the original is inactive, unlike Unity, where a
		/// copy keeps the original's active state.
		/// </summary>
		public static Object Instantiate(Object original) {
			return ((GameObject)original).Clone(original.name + "(Clone)");
		}
		/// <summary>
		/// This removes the object and its children from the scene at once, unlike Unity, which
		/// destroys them only after the current frame's Update loop.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject gameObject = (GameObject)obj;
			gameObject.transform.parent = null;
			foreach (GameObject part in gameObject.Tree()) GameObject.scene.Remove(part);
		}
		public static Object[] FindObjectsOfType(Type type) {
			return GameObject.Live().SelectMany(go => go.components.Prepend<Object>(go)).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public sealed class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag;
		public Transform transform { get; private set; }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public GameObject(string name) {
			this.name = name;
			scene.Add(this);
			transform = AddComponent<Transform>();
		}
		internal static List<GameObject> Live() {
			return scene.FindAll(go => go.active);
		}
		internal IEnumerable<GameObject> Tree() {
			return transform.children.SelectMany(child => child.gameObject.Tree()).Prepend(this);
		}
		internal GameObject Clone(string cloneName) {
			GameObject copy = new GameObject(cloneName);
			copy.tag = tag;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			foreach (Component part in components) if (!(part is Transform)) copy.components.Add(part.CopyTo(copy));
			foreach (Transform child in transform.children) child.gameObject.Clone(child.gameObject.name).transform.parent = copy.transform;
			foreach (MonoBehaviour behaviour in copy.components.OfType<MonoBehaviour>()) behaviour.Call("Awake");
			return copy;
		}
		/// <summary>
		/// This only sets the flag, so activating an object never runs Awake here, unlike Unity,
		/// which calls Awake when an object first becomes active.
		/// </summary>
		public void SetActive(bool value) {
			active = value;
		}
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null && active) behaviour.Call("Awake");
			return component;
		}
		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}
		public T GetComponentInChildren<T>() where T : Component {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}
		public T[] GetComponentsInChildren<T>() where T : Component {
			return Tree().SelectMany(go => go.components.OfType<T>()).ToArray();
		}
		/// <summary>Calls the method of that name on each behaviour of this object, with the value where it takes one.</summary>
		public void SendMessage(string methodName, object value = null) {
			// A method name that no behaviour has is silently ignored here, unlike Unity, whose
			// default SendMessage logs an error when no component receives the message.
			if (!active) return;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) behaviour.Call(methodName, value);
		}
		public static GameObject Find(string name) {
			return Live().Find(go => go.name == name);
		}
		public static GameObject FindGameObjectWithTag(string tag) {
			return Live().Find(go => go.tag == tag);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Live().FindAll(go => go.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.audio; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
		internal Component CopyTo(GameObject owner) {
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(string methodName) {
			Call(methodName);
		}
		public void StopCoroutine(string methodName) {
			PlayerLoop.routines.RemoveAll(routine => routine.owner == this && routine.name == methodName);
		}
		/// <summary>Calls a method of this script, private too; an IEnumerator it gives runs as a coroutine.</summary>
		internal void Call(string methodName, object value = null) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return;
			try {
				IEnumerator body = method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
				if (body != null) PlayerLoop.Begin(this, methodName, body);
			} catch (TargetInvocationException e) {
				PlayerLoop.Report(e.InnerException);
			}
		}
	}

	/// <summary>
	/// The host's one entry, outside Unity's API: frames at a fixed time of 1/64 s, each moving
	/// Time.time on, starting new behaviours, calling Update on all, then the coroutines that are due.
	/// </summary>
	public static class PlayerLoop {
		const float frameTime = 1f / 64;
		internal class Routine {
			internal MonoBehaviour owner;
			internal string name;
			internal IEnumerator body;
			internal float due;
		}
		internal static List<Routine> routines = new List<Routine>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static int frames;

		/// <summary>Starts the behaviours not yet started, then runs frames for that many seconds.</summary>
		public static void Run(float seconds) {
			StartNew();
			for (int n = (int)Math.Round(seconds / frameTime); n > 0; n--) {
				Time.time = ++frames * frameTime;
				StartNew();
				foreach (MonoBehaviour behaviour in Behaviours()) behaviour.Call("Update");
				foreach (Routine routine in routines.ToArray())
					if (routines.Contains(routine) && routine.due <= Time.time) Step(routine);
			}
		}
		static MonoBehaviour[] Behaviours() {
			return GameObject.Live().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
		}
		static void StartNew() {
			foreach (MonoBehaviour behaviour in Behaviours()) if (started.Add(behaviour)) behaviour.Call("Start");
		}
		internal static void Begin(MonoBehaviour owner, string name, IEnumerator body) {
			Routine routine = new Routine { owner = owner, name = name, body = body };
			routines.Add(routine);
			Step(routine);
		}
		// Runs a coroutine up to its next yield; it ends with its object, or where it throws.
		static void Step(Routine routine) {
			try {
				GameObject owner = routine.owner.gameObject;
				if (owner.active && GameObject.scene.Contains(owner) && routine.body.MoveNext()) {
					WaitForSeconds wait = routine.body.Current as WaitForSeconds;
					routine.due = Time.time + Math.Max(wait == null ? 0 : wait.seconds, frameTime);
					return;
				}
			} catch (Exception e) {
				Report(e);
			}
			routines.Remove(routine);
		}
		internal static void Report(Exception e) {
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
		}
	}

	public static class Time {
		public static float time { get; internal set; }
	}

	public enum RuntimePlatform {
		Android,
		StandIn
	}

	public static class Application {
		/// <summary>The game's data folder, as the host gives it.</summary>
		public static string persistentDataPath { get; set; }
		/// <summary>
		/// This is always StandIn, a value not in Unity's enum, whereas Unity reports the platform
		/// it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.StandIn; } }
	}

	/// <summary>
	/// The size is fixed at 640 by 960, unlike Unity, which reports the current screen.
	/// </summary>
	public static class Screen {
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
	}

	public static class Mathf {
		public static float Min(float a, float b) {
			return Math.Min(a, b);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public static Color green { get { return new Color { g = 1, a = 1 }; } }
		public static Color white { get { return new Color { r = 1, g = 1, b = 1, a = 1 }; } }
		/// <summary>
		/// This prints each part in default float format, as in RGBA(1, 1, 1, 1), whereas Unity
		/// prints each with three decimals.
		/// </summary>
		public override string ToString() {
			return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position { get { return parent == null ? localPosition : parent.position + localPosition; } }
		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class Collider : Component {
	}

	/// <summary>A blank placeholder: a name and no samples.</summary>
	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1;

		public void Play() {
			Console.WriteLine(Time.time + " play " + clip.name + (pitch != 1 ? " pitch " + pitch : ""));
		}
	}
}
