// Plain stand-in for the Unity engine: the player loop, scenes, time, input, saved values and the log.
// Engine is the host's side (not engine API): it registers scenes, runs frames and sends clicks and keys.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> toDestroy = new List<GameObject>();
		static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
		internal static int? pendingLoad;
		internal static int frameCount;
		static bool clickPending;
		static KeyCode? keyPending;

		/// <summary>Sets the scene at a build index; build creates that scene's objects.</summary>
		public static void AddScene(int index, string name, Action build) { scenes[index] = (name, build); }

		internal static int? SceneIndex(string name)
		{
			foreach (var scene in scenes) if (scene.Value.name == name) return scene.Key;
			return null;
		}

		/// <summary>Puts the mouse at the point; button 0 goes down during the next frame.</summary>
		public static void Click(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			clickPending = true;
		}

		/// <summary>The key is released during the next frame.</summary>
		public static void KeyUp(KeyCode key) { keyPending = key; }

		/// <summary>
		/// One frame: pending Starts, then Updates, then coroutines whose wait is over, then destroys
		/// and a pending scene load.
		/// </summary>
		public static void Frame(float seconds)
		{
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Input.mouseDown = clickPending;
			Input.keyUp = keyPending;
			clickPending = false;
			keyPending = null;

			foreach (var b in Behaviours())
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					b.Call("Start");
				}
			foreach (var b in Behaviours())
				if (b.started && b.enabled && b.gameObject.activeInHierarchy) b.Call("Update");
			foreach (var b in Behaviours())
				foreach (var routine in b.routines.ToList())
				{
					if (!b.routines.Contains(routine) || routine.frame == frameCount) continue;
					routine.waited += Time.deltaTime;
					if (routine.waited >= routine.wait) b.Step(routine);
				}

			foreach (var g in toDestroy.ToList()) Remove(g);
			toDestroy.Clear();
			if (pendingLoad is int index)
			{
				pendingLoad = null;
				foreach (var g in objects.ToList()) Remove(g);
				Application.loadedLevel = index;
				if (scenes.TryGetValue(index, out var scene)) scene.build();
			}
			Input.mouseDown = false;
			Input.keyUp = null;
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Remove(GameObject g)
		{
			g.transform.parent?.gameObject.children.Remove(g.transform);
			foreach (var o in g.Subtree().ToList())
			{
				o.destroyed = true;
				foreach (var c in o.components)
				{
					c.destroyed = true;
					if (c is MonoBehaviour b) b.routines.Clear();
				}
				objects.Remove(o);
			}
		}

		/// <summary>Runs a script's code; an exception is logged and the frame goes on.</summary>
		internal static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				Debug.LogError((e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).ToString());
			}
		}
	}

	public enum RuntimePlatform { Android }

	public enum KeyCode { Escape }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>The game's target platform.</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// <summary>Carried out at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.pendingLoad = index; }

		public static void LoadLevel(string name)
		{
			int? index = Engine.SceneIndex(name);
			if (index == null) Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else Engine.pendingLoad = index;
		}

		public static void Quit() { Debug.Log("Application.Quit"); }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		/// <summary>The frame's seconds times timeScale, fixed at the frame's start.</summary>
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		internal static bool mouseDown;
		internal static KeyCode? keyUp;

		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKeyUp(KeyCode key) { return keyUp == key; }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		/// <summary>0 when the key was never set.</summary>
		public static int GetInt(string key) { return ints.TryGetValue(key, out int value) ? value : 0; }
		public static bool HasKey(string key) { return ints.ContainsKey(key); }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		/// <summary>Waits in scaled time, so it never ends while timeScale is 0.</summary>
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		/// <summary>Nothing is drawn: there is no renderer.</summary>
		public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { Console.WriteLine("Gizmos.DrawLine " + from + " " + to); }
	}
}
