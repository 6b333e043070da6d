// A plain stand-in for the Unity engine: only what the scripts use, nothing is drawn.
// Engine.Frame runs one frame in place of the engine's player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity => new Quaternion { w = 1 };
	}

	public struct Bounds {
		Vector3 min, max;
		public Bounds(Vector3 center, Vector3 size) {
			min = Each(center, size, (c, s) => c - s / 2);
			max = Each(center, size, (c, s) => c + s / 2);
		}
		public Vector3 extents => Each(max, min, (a, b) => (a - b) / 2);
		public void Encapsulate(Bounds bounds) {
			min = Each(min, bounds.min, Math.Min);
			max = Each(max, bounds.max, Math.Max);
		}
		static Vector3 Each(Vector3 a, Vector3 b, Func<float, float, float> f) => new Vector3(f(a.x, b.x), f(a.y, b.y), f(a.z, b.z));
	}

	public static class Mathf {
		/// <summary>
		/// An empty call throws here, where Unity's Mathf.Max returns 0.
		/// </summary>
		public static float Max(params float[] values) => values.Max();
	}

	public class Object {
		public static implicit operator bool(Object o) => o != null;
		public static T FindObjectOfType<T>() => SceneManager.objects.SelectMany(o => o.components).OfType<T>().FirstOrDefault();
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public GameObject() {
			SceneManager.objects.Add(this);
			transform = AddComponent<Transform>();
		}
		public void SetActive(bool value) => activeSelf = value;
		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		/// <summary>
		/// Inactive objects are included here, unlike Unity's default GetComponentsInChildren,
		/// which skips them.
		/// </summary>
		public T[] GetComponentsInChildren<T>() => SceneManager.objects.Where(o => Below(o.transform)).SelectMany(o => o.components).OfType<T>().ToArray();
		bool Below(Transform t) => t != null && (t == transform || Below(t.parent));
	}

	public class Transform : Component {
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;
	}

	public class MonoBehaviour : Component {
		internal bool started;
		internal List<IEnumerator> routines = new List<IEnumerator>();
		/// <summary>
		/// Yielded values are ignored: each routine advances one step per frame, where Unity
		/// honours waits such as WaitForSeconds.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext())
				routines.Add(routine);
		}
		/// <summary>
		/// Only non-public methods are found, so a public Awake, Start or Update is never called
		/// here, unlike Unity.
		/// </summary>
		internal void Send(string name) => GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
	}

	public class Renderer : Component {
		public Bounds bounds;
	}
	public class TrailRenderer : Renderer {}
	public class ParticleRenderer : Renderer {}
	public class ParticleSystemRenderer : Renderer {}

	public static class Time {
		internal static float seconds;
		public static float timeScale = 1;
		public static float deltaTime => seconds * timeScale;
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory, where Unity's PlayerPrefs keeps them between runs.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class AsyncOperation {
		public float progress;
		public bool isDone;
		public bool allowSceneActivation = true;
		internal int buildIndex;
	}

	public static class Engine {
		public static void Frame(float seconds) {
			Time.seconds = seconds;
			SceneManager.Step();
			List<MonoBehaviour> scripts = SceneManager.objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			List<MonoBehaviour> added = scripts.Where(s => !s.started).ToList();
			added.ForEach(s => s.Send("Awake"));
			added.ForEach(s => { s.Send("Start"); s.started = true; });
			// Update goes to every script, active or not, where Unity skips inactive objects.
			scripts.ForEach(s => s.Send("Update"));
			scripts.ForEach(s => s.routines.RemoveAll(r => !r.MoveNext()));
		}
	}

}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}

	public class Image : Component {
		public float fillAmount;
	}

}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public int buildIndex;
	}

	public static class SceneManager {
		static Scene active;
		static AsyncOperation loading;
		internal static List<GameObject> objects = new List<GameObject>();
		public static Scene GetActiveScene() => active;
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => loading = new AsyncOperation { buildIndex = sceneBuildIndex };
		internal static void Step() {
			if (loading == null)
				return;
			if (loading.progress < 0.9f) {
				loading.progress = 0.9f;
			} else if (loading.allowSceneActivation) {
				objects = new List<GameObject>();
				active.buildIndex = loading.buildIndex;
				loading.progress = 1;
				loading.isDone = true;
				loading = null;
			}
		}
	}

}
