// Stand-in for the Unity engine, which is not rebuilt here: only what the scripts, the example and
// the tests call, under Unity's names. Engine is the host's side (the scene list, the scene
// builder, one frame a call), which Unity keeps to itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public string name;

		// A destroyed object is false and equals null, as in Unity.
		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var prefab = (GameObject)original;
			var copy = new GameObject(prefab.name + "(Clone)");
			copy.SetActive(prefab.activeSelf);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in prefab.components)
				if (!(c is Transform))
					copy.Add((Component)c.MemberwiseClone());
			return copy;
		}

		public static void Destroy(Object o)
		{
			o.destroyed = true;
			if (o is GameObject go) {
				Engine.objects.Remove(go);
				go.components.ForEach(c => c.destroyed = true);
			} else
				((Component)o).gameObject.components.Remove((Component)o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			(o is Component c ? c.gameObject : (GameObject)o).keep = true;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keep;
		bool active = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new() { return (T)Add(new T()); }

		internal Component Add(Component c)
		{
			c.gameObject = this;
			c.started = false;
			if (c is ParticleSystem ps)
				ps.startTime = Time.time;
			components.Add(c);
			Engine.Call(c, "Awake", null);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.active && o.name == name); }

		// Messages reach the behaviours of an active object only.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (active)
				foreach (var c in components.ToArray())
					Engine.Call(c, methodName, value);
		}
	}

	public class Component : Object
	{
		internal bool started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }
	}

	public class Transform : Component { public Vector3 position; public Quaternion rotation; }
	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour { }
	public class Collider2D : Behaviour { }
	public class GUIText : Behaviour { public string text; }
	public class Camera : Behaviour { public static Camera main { get; } = new Camera(); }

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public bool HitTest(Vector3 screenPosition, Camera camera) { return pixelInset.Contains(screenPosition); }
	}

	// A speaker: it only records that it played.
	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class ParticleSystem : Component
	{
		public float duration = 5;
		internal float startTime;
		public bool IsAlive() { return Time.time < startTime + duration; }
	}

	// A renderer: it only records the lines.
	public class Gizmos
	{
		public static List<(Vector3 from, Vector3 to)> lines = new List<(Vector3, Vector3)>();
		public static void DrawLine(Vector3 from, Vector3 to) { lines.Add((from, to)); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector3 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
	}

	public struct Quaternion { }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var d = target - current;
			var distance = (float)Math.Sqrt(d.sqrMagnitude);
			if (distance <= maxDistanceDelta)
				return target;
			var k = maxDistanceDelta / distance;
			return new Vector3(current.x + d.x * k, current.y + d.y * k, current.z + d.z * k);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public TouchPhase phase; public Vector2 position; }

	public static class Input
	{
		public static int touchCount { get { return Engine.touches.Length; } }
		public static Touch GetTouch(int index) { return Engine.touches[index]; }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time { get; internal set; }
		public static float deltaTime { get { return Engine.frameSeconds * timeScale; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// Kept by key; Save writes them to a file in the working folder, which the next run reads back.
	public static class PlayerPrefs
	{
		const string file = "playerprefs.txt";
		static Dictionary<string, int> prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) { int value; return prefs.TryGetValue(key, out value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
		public static void Save() { File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value)); }
	}

	public static class Application
	{
		public static int loadedLevel { get; private set; }

		public static void LoadLevel(string name) { LoadLevel(Array.IndexOf(Engine.scenes, name)); }

		public static void LoadLevel(int index)
		{
			foreach (var o in Engine.objects.ToArray())
				if (!o.keep)
					Object.Destroy(o);
			loadedLevel = index;
			Engine.build(index);
		}
	}

	/// <summary>
	/// The host's side: the scene list of the build settings, the builder of a scene by its index,
	/// and one frame a call (Start, then the physics' messages, then Update).
	/// </summary>
	public static class Engine
	{
		public const float frameSeconds = 0.02f;
		public static string[] scenes;
		public static Action<int> build;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static Touch[] touches = new Touch[0];

		public static void Frame(Action physics = null, params Touch[] touch)
		{
			touches = touch;
			// Start goes to each behaviour once, before its first Update.
			foreach (var c in Live())
				if (!c.started) {
					c.started = true;
					Call(c, "Start", null);
				}
			if (physics != null)
				physics();
			foreach (var c in Live())
				if (c.started)
					Call(c, "Update", null);
			Time.time += Time.deltaTime;
		}

		// The components of this frame's objects, each checked as it is reached, since a message
		// may destroy or hide the ones after it.
		static IEnumerable<Component> Live()
		{
			foreach (var o in objects.ToArray())
				foreach (var c in o.components.ToArray())
					if (c && o.activeSelf)
						yield return c;
		}

		internal static void Call(Component c, string message, object value)
		{
			var m = c is MonoBehaviour && c ? c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
			if (m != null)
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		// Tests start from an empty scene and an empty store.
		public static void Reset()
		{
			foreach (var o in objects.ToArray())
				Object.Destroy(o);
			PlayerPrefs.DeleteAll();
			Time.timeScale = 1;
		}
	}
}

// EndMenu only names this namespace.
namespace UnityEngine.Advertisements
{
	public class Advertisement { }
}
