// Stand-in for the Unity engine (UnityEngine): a plain replacement with only the members that src/
// calls, plus Engine, through which the example host plays the engine's part: scenes, frames, keys
// and the console.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	public class Component
	{
		public GameObject gameObject;
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour { }
	public class Camera : Behaviour { }
	public class Canvas : Behaviour { }
	public class AudioSource : Behaviour { }
	public class MeshRenderer : Behaviour { }
	public class Collider : Component { }
	public class Collision { public GameObject gameObject; }

	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly List<Component> components = new List<Component> ();

		// A new object goes into the scene that is loaded.
		public GameObject (string name) { this.name = name; Engine.Objects.Add (this); }

		public void SetActive (bool value) { activeSelf = value; }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public Component AddComponent (Type type)
		{
			var component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.Objects.FirstOrDefault (o => o.activeSelf && o.tag == tag);
		}

		// Calls the method of that name, public or not, on every script of this object.
		public void SendMessage (string methodName, object value = null)
		{
			foreach (var script in components.OfType<MonoBehaviour> ().ToList ())
				for (var type = script.GetType (); type != typeof (MonoBehaviour); type = type.BaseType) {
					var method = type.GetMethod (methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
					if (method == null)
						continue;
					method.Invoke (script, method.GetParameters ().Length == 0 ? null : new[] { value });
					break;
				}
		}
	}

	public static class Engine
	{
		public static readonly List<GameObject> Objects = new List<GameObject> ();
		public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode> ();
		// The host builds the objects of a scene by build index and returns its name.
		public static Func<int, string> BuildScene;
		public static bool Quitting;
		internal static int pendingLevel = -1;
		static HashSet<string> lastFrame = new HashSet<string> (), thisFrame = new HashSet<string> ();
		static bool updating;

		// One frame: first the scene load asked for since the last one, then Update on every
		// active object.
		public static void Frame (float unscaledDeltaTime)
		{
			while (pendingLevel >= 0) {
				int index = pendingLevel;
				pendingLevel = -1;
				Objects.Clear ();
				Application.loadedLevelName = BuildScene (index);
				Application.loadedLevel = index;
				Send ("Awake");
				Send ("Start");
			}
			Time.unscaledDeltaTime = unscaledDeltaTime;
			updating = true;
			Send ("Update");
			updating = false;
			KeysDown.Clear ();
			lastFrame = thisFrame;
			thisFrame = new HashSet<string> ();
		}

		static void Send (string message)
		{
			foreach (var o in Objects.ToList ())
				if (o.activeSelf)
					o.SendMessage (message);
		}

		// The console collapses a line that an Update prints frame after frame.
		public static void Log (string line)
		{
			if (updating) {
				thisFrame.Add (line);
				if (lastFrame.Contains (line))
					return;
			}
			Console.WriteLine (line);
		}
	}

	public static class Debug
	{
		public static void Log (object message) { Engine.Log (message.ToString ()); }
	}

	public static class Mathf
	{
		public static float Floor (float f) { return (float)Math.Floor (f); }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float unscaledDeltaTime;
		public static float deltaTime { get { return unscaledDeltaTime * timeScale; } }
	}

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key) { return Engine.KeysDown.Contains (key); }
	}

	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName;

		// The scene is swapped when the next frame starts.
		public static void LoadLevel (int index) { Engine.pendingLevel = index; }
		public static void Quit () { Engine.Log ("Application quits"); Engine.Quitting = true; }
		public static void OpenURL (string url) { Engine.Log ("Opening " + url); }
	}

	public static class QualitySettings
	{
		public static readonly string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int level = 3;

		public static int GetQualityLevel () { return level; }
		public static void SetQualityLevel (int index) { level = Math.Clamp (index, 0, names.Length - 1); }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	// Kept in memory for the run; a missing key reads as the default.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static bool HasKey (string key) { return prefs.ContainsKey (key); }
		public static int GetInt (string key, int defaultValue = 0) { return prefs.TryGetValue (key, out var v) && v is int i ? i : defaultValue; }
		public static float GetFloat (string key, float defaultValue = 0f) { return prefs.TryGetValue (key, out var v) && v is float f ? f : defaultValue; }
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static void SetFloat (string key, float value) { prefs[key] = value; }
		public static void DeleteAll () { prefs.Clear (); }
	}
}
