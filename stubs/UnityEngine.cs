// Stand-in for the Unity engine (Unity 4 API): plain values, game objects and components, and the
// frame loop that the host drives. Only what the menu's scripts call, written from those calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
	}

	public struct Vector3
	{
		public float x, y, z;
	}

	public struct Quaternion
	{
		public float x, y, z, w;
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
		public override string ToString() { return string.Format("({0:0},{1:0} {2:0}x{3:0})", x, y, width, height); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Sign(float f) { return f >= 0 ? 1 : -1; }
		public static float Lerp(float a, float b, float t) { t = t < 0 ? 0 : t > 1 ? 1 : t; return a + (b - a) * t; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Debug
	{
		/// <summary>
		/// Fixed at false here, whereas Unity reports true in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild = false;
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
	}

	public static class Screen
	{
		public static int width, height;
		public static float dpi;
	}

	public static class SystemInfo
	{
		public static int processorCount = Environment.ProcessorCount;
	}

	public static class QualitySettings
	{
		public static readonly string[] names = { "Super simple", "Simple", "Good" };
		/// <summary>
		/// The names and starting level are fixed here, not taken from the project, and setting a
		/// level only stores the index.
		/// </summary>
		static int level = names.Length - 1;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public enum RuntimePlatform { Android }
	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	/// <summary>The host sets the touches and keys of each frame; the frame clears them at its end.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static List<KeyCode> keysUp = new List<KeyCode>();
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		/// <summary>
		/// Only records the name; EngineLoop.Frame then ends the scene, and no scene is loaded.
		/// </summary>
		public static void LoadLevel(string name) { EngineLoop.loadedLevel = name; }
		public static void Quit() { EngineLoop.hasQuit = true; }
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Only a GameObject can be copied here, and its components become shallow member-wise
		/// copies.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component component in source.components) {
				Component clone = (Component)component.MemberwiseClone();
				copy.Add(clone);
			}
			return copy;
		}
	}

	public class Transform
	{
		public Vector3 position;
		public Quaternion rotation;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform = new Transform();

		public GameObject(string name) { this.name = name; }

		public T AddComponent<T>() where T : Component, new() { return (T)Add(new T()); }

		internal Component Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour == null) return component;
			behaviour.awoken = behaviour.started = false;
			// Awake and OnEnable wait for the next EngineLoop.Frame here, whereas Unity runs them
			// inside AddComponent on an active object.
			EngineLoop.behaviours.Add(behaviour);
			return component;
		}

		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	}

	public class AudioSource : Component
	{
		float level = 1;
		public bool mute;
		public float volume { get { return level; } set { level = value < 0 ? 0 : value > 1 ? 1 : value; } }
		public void Play() { } // no sound device
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		/// <summary>
		/// Only queues the routine, so its first step runs in the next frame; Unity runs it at
		/// once, up to its first yield.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { EngineLoop.coroutines.Add(new EngineLoop.Coroutine { routine = routine }); }

		internal void Send(string message)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method != null) method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	/// <summary>
	/// The engine's main loop, driven by the host one frame at a time: Awake and OnEnable for new
	/// behaviours, Start, Update, the coroutines, OnGUI, and at the end a level load or quit ends the scene.
	/// </summary>
	public static class EngineLoop
	{
		internal class Coroutine { public IEnumerator routine; public float resumeAt; }

		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static List<Action> nextFrame = new List<Action>();
		public static string loadedLevel;
		public static bool hasQuit;

		/// <summary>Runs an answer of the device at the start of the next frame, never inside the call.</summary>
		public static void Later(Action action) { nextFrame.Add(action); }

		public static void Reset()
		{
			behaviours.Clear();
			coroutines.Clear();
			nextFrame.Clear();
			loadedLevel = null;
			hasQuit = false;
			Time.time = 0;
			GUI.color = new Color(1, 1, 1, 1);
		}

		public static void Frame(float deltaTime)
		{
			// Time.timeScale is ignored: both values advance by the full step, whereas Unity
			// scales them.
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<Action> due = nextFrame;
			nextFrame = new List<Action>();
			foreach (Action action in due) action();

			for (int i = 0; i < behaviours.Count; i++) {
				if (behaviours[i].awoken) continue;
				behaviours[i].awoken = true;
				behaviours[i].Send("Awake");
				behaviours[i].Send("OnEnable");
			}
			ForEach(b => { if (!b.started) { b.started = true; b.Send("Start"); } });
			ForEach(b => b.Send("Update"));
			foreach (Coroutine coroutine in coroutines.ToArray()) {
				if (Time.time < coroutine.resumeAt) continue;
				if (!coroutine.routine.MoveNext()) coroutines.Remove(coroutine);
				else if (coroutine.routine.Current is WaitForSeconds)
					coroutine.resumeAt = Time.time + ((WaitForSeconds)coroutine.routine.Current).seconds;
			}
			GUI.drawn.Clear();
			// OnGUI runs once a frame here, whereas Unity calls it once per GUI event, such as
			// layout and repaint.
			ForEach(b => b.Send("OnGUI"));

			Input.touches = new Touch[0];
			Input.keysUp.Clear();
			if (hasQuit) ForEach(b => b.Send("OnApplicationQuit"));
			if (hasQuit || loadedLevel != null) {
				ForEach(b => b.Send("OnDisable"));
				ForEach(b => b.Send("OnDestroy"));
				behaviours.Clear();
				coroutines.Clear();
			}
		}

		static void ForEach(Action<MonoBehaviour> send)
		{
			foreach (MonoBehaviour behaviour in behaviours.ToArray()) send(behaviour);
		}
	}
}
