// Stand-in for the Unity engine: only what src/ and the example call. It renders nothing: each
// change a player would see or hear is written as one console line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Vector3 = System.Numerics.Vector3;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool gone, kept;

		// Says what changed, unless a scene is being built.
		internal void Show<T>(ref T field, T value, string line) {
			if (!Equals(field, value) && !SceneManagement.SceneManager.loading) Console.WriteLine(name + line);
			field = value;
		}

		/// <summary>
		/// Unlike Unity, which destroys at the end of the frame, this stub destroys at once, so ==
		/// null holds right after the call.
		/// </summary>
		public static void Destroy(Object o) {
			if (o is GameObject g) {
				GameObject.all.Remove(g);
				g.components.ForEach(Destroy);
			}
			if (o is not null) o.gone = true;
		}

		public static void DontDestroyOnLoad(Object o) { o.kept = true; }

		public static bool operator ==(Object a, Object b) {
			return (a is null || a.gone) ? (b is null || b.gone) : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
	}

	public class GameObject : Object {
		internal static readonly List<GameObject> all = new();
		internal readonly List<Component> components = new();
		bool active = true;
		public string tag;
		public bool activeSelf { get { return active; } }
		public Transform transform { get { return GetComponent<Transform>(); } }

		public GameObject(string name) {
			this.name = name;
			all.Add(this);
			AddComponent<Transform>();
		}

		public void SetActive(bool value) { Show(ref active, value, value ? " shown" : " hidden"); }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { name = name, gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject Find(string name) { return all.FirstOrDefault(g => g.active && g.name == name); }

		public void SendMessage(string method, string argument) {
			components.OfType<MonoBehaviour>().ToList().ForEach(s => s.Call(method, argument));
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled { get { return on; } set { Show(ref on, value, value ? " on" : " off"); } }
	}

	public class MonoBehaviour : Behaviour {
		static readonly List<(MonoBehaviour owner, IEnumerator steps, double at)> routines = new();
		bool awoken, started;

		/// <summary>
		/// Writes nothing, unlike Unity's print, which logs the message.
		/// </summary>
		public static void print(object message) { }

		public void StartCoroutine(IEnumerator steps) {
			if (steps.MoveNext()) routines.Add((this, steps, Time.now + ((steps.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		public void StartCoroutine(string method) { StartCoroutine((IEnumerator)Call(method)); }

		// An argument that names an object passes its component of the parameter's type.
		internal object Call(string method, string argument = null) {
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m?.Invoke(this, m.GetParameters().Select(p => GameObject.Find(argument)?.components.First(p.ParameterType.IsInstanceOfType)
				?? Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
		}

		// The host's frame, in scaled time.
		public static void Frame(float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Time.now += Time.deltaTime;
			var scripts = GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var s in scripts.Where(s => !s.awoken)) { s.awoken = true; s.Call("Awake"); }
			foreach (var s in scripts.Where(s => !s.started)) { s.started = true; s.Call("Start"); }
			// Unlike Unity, Update reaches every script that isn't destroyed, even a disabled one
			// or one on a hidden object.
			foreach (var s in scripts) if (s != null) s.Call("Update");
			foreach (var r in routines.ToList()) {
				if (r.owner == null || r.at <= Time.now) routines.Remove(r);
				if (r.owner != null && r.at <= Time.now) r.owner.StartCoroutine(r.steps);
			}
		}
	}

	public class Transform : Component {
		Vector3 at;
		public Vector3 position { get { return at; } set { Show(ref at, value, " at " + value); } }
		public Vector3 rotation;
		/// <summary>
		/// Angles are added to a Vector3 of degrees; Unity keeps a Quaternion, and Rotate composes
		/// rotations.
		/// </summary>
		public void Rotate(float x, float y, float z) { rotation += new Vector3(x, y, z); }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float timeScale = 1, deltaTime;
		internal static double now;
	}

	public static class Mathf {
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new();
		/// <summary>
		/// Values live only in memory for this run, unlike Unity, which keeps them between
		/// sessions.
		/// </summary>
		public static int GetInt(string key) { return ints.GetValueOrDefault(key); }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Application {
		public static int loadedLevel { get { return SceneManagement.SceneManager.current; } }
		public static void OpenURL(string url) { Console.WriteLine("open " + url); }
		public static void Quit() { Console.WriteLine("quit"); }
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) { }
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class Collider : Component { }
	public class Canvas : Behaviour { }

	public class AudioSource : Component {
		float level = 1;
		public float volume { get { return level; } set { Show(ref level, value, " volume " + value); } }
	}

	public class Animator : Component {
		string state;
		public void Play(string stateName) { Show(ref state, stateName, " plays " + stateName); }
	}

	namespace AI {
		// No navigation mesh here: the agent arrives at once.
		public class NavMeshAgent : Component {
			public void SetDestination(Vector3 target) { transform.position = target; }
			public void ResetPath() { }
		}
	}

	namespace UI {
		public class Text : Component {
			string shown;
			public string text { get { return shown; } set { Show(ref shown, value, ": " + value); } }
		}

		public class Image : Component {
			Sprite shown;
			public Sprite sprite { get { return shown; } set { Show(ref shown, value, " shows " + value.name); } }
		}

		public class Button : Component {
			public Image image { get { return GetComponent<Image>(); } }
		}
	}

	namespace Events {
		public class UnityEvent {
			Action calls = delegate { };
			public void AddListener(Action call) { calls += call; }
			public void Invoke() { calls(); }
		}
	}

	namespace SceneManagement {
		public static class SceneManager {
			static readonly List<(string name, Action create)> scenes = new();
			internal static int current;
			internal static bool loading;

			// In build order, each with what its scene file would create.
			public static void AddScene(string name, Action create) { scenes.Add((name, create)); }

			public static void LoadScene(string name) { LoadScene(scenes.FindIndex(s => s.name == name)); }

			public static void LoadScene(int index) {
				GameObject.all.Where(g => !g.kept).ToList().ForEach(Object.Destroy);
				current = index;
				// The scene loads at once, unlike Unity's LoadScene, which finishes in the next
				// frame.
				Console.WriteLine("scene " + scenes[index].name);
				loading = true;
				scenes[index].create();
				loading = false;
			}
		}
	}
}
