// Plain stand-in for the Unity engine's player loop (the host program, not rebuilt here): Awake, Start,
// FixedUpdate and Update as Unity calls them, coroutines, real-time frames and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
	internal class Routine
	{
		public IEnumerator body;
		public float until;
		public int frame;
	}

	/// <summary>
	/// What Unity's player does around the scripts; the start registers the scenes and prefabs and
	/// calls Frame in a loop.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> roots = new List<GameObject>();
		public static readonly List<Action> scenes = new List<Action>();
		public static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		internal static float time;
		static int frameCount;
		static int pendingLevel = -1;
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static double lastFrame;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>
		/// Destroys every object, kept ones included, and reads PlayerPrefs again: a fresh start.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in roots.ToArray())
				Destroy(go);
			scenes.Clear();
			prefabs.Clear();
			pendingLevel = -1;
			lastFrame = clock.Elapsed.TotalSeconds;
			PlayerPrefs.Load();
		}

		/// <summary>
		/// Like Unity, the level is loaded at the end of the frame: all but the kept objects go.
		/// </summary>
		public static void LoadLevel(int level)
		{
			pendingLevel = level;
		}

		public static void Frame()
		{
			double now = clock.Elapsed.TotalSeconds;
			Time.deltaTime = (float)Math.Min(now - lastFrame, 1.0 / 3);
			lastFrame = now;
			time += Time.deltaTime;
			frameCount++;

			List<Behaviour> list;
			bool started;
			do {
				started = false;
				list = Behaviours();
				foreach (Behaviour b in list) {
					MonoBehaviour mb = b as MonoBehaviour;
					if (mb == null || mb.started || !b.enabled || !b.gameObject.activeInHierarchy)
						continue;
					mb.started = started = true;
					if (Send(mb, "Start") is IEnumerator routine)
						mb.StartCoroutine(routine);
				}
			} while (started);

			// FixedUpdate runs exactly once per frame here, just before Update and with the same
			// variable deltaTime, whereas Unity runs it zero or more times per frame on its own
			// fixed timestep.
			Call(list, "FixedUpdate");
			Call(list, "Update");
			foreach (Behaviour b in list) {
				MonoBehaviour mb = b as MonoBehaviour;
				if (mb == null || !b.gameObject.activeInHierarchy)
					continue;
				foreach (Routine r in mb.routines.ToArray())
					if (frameCount > r.frame && time >= r.until)
						Step(mb, r);
			}

			if (pendingLevel >= 0) {
				int level = pendingLevel;
				pendingLevel = -1;
				foreach (GameObject go in roots.ToArray())
					if (!go.keep)
						Destroy(go);
				scenes[level]();
			}
		}

		static void Call(List<Behaviour> list, string message)
		{
			foreach (Behaviour b in list)
				if (b.enabled && b.gameObject.activeInHierarchy && (!(b is MonoBehaviour mb) || mb.started))
					Send(b, message);
		}

		static List<Behaviour> Behaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in roots.ToArray())
				Collect(go, list);
			return list;
		}

		static void Collect(GameObject go, List<Behaviour> list)
		{
			if (!go.activeSelf)
				return;
			foreach (Component c in go.components)
				if (c is Behaviour b)
					list.Add(b);
			foreach (Transform child in go.transform.children.ToArray())
				Collect(child.gameObject, list);
		}

		internal static void Step(MonoBehaviour mb, Routine r)
		{
			bool more;
			try {
				more = r.body.MoveNext();
			}
			catch (Exception e) {
				Console.Error.WriteLine(e);
				more = false;
			}
			mb.routines.Remove(r);
			if (!more || !mb.gameObject.activeInHierarchy)
				return;
			r.frame = frameCount;
			r.until = r.body.Current is WaitForSeconds wait ? time + wait.seconds : 0f;
			mb.routines.Add(r);
		}

		internal static void Awaken(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour mb && !mb.awoken) {
					mb.awoken = true;
					Send(mb, "Awake");
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				Awaken(child.gameObject);
		}

		internal static void StopRoutines(GameObject go)
		{
			foreach (Component c in go.components)
				if (c is MonoBehaviour mb)
					mb.routines.Clear();
			foreach (Transform child in go.transform.children)
				StopRoutines(child.gameObject);
		}

		internal static void Destroy(GameObject go)
		{
			if (go.destroyed)
				return;
			Transform parent = go.transform.parent;
			if (parent is null)
				roots.Remove(go);
			else
				parent.children.Remove(go.transform);
			DestroyTree(go);
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
				DestroyTree(child.gameObject);
			foreach (Component c in go.components) {
				if (c is MonoBehaviour mb && mb.awoken)
					Send(mb, "OnDestroy");
				c.destroyed = true;
			}
			go.destroyed = true;
		}

		/// <summary>
		/// Finds the method by name on the most derived class that declares it, private ones included,
		/// and calls it with the value when it takes one. An exception is printed, as Unity logs it.
		/// </summary>
		internal static object Send(Component c, string name, object value = null)
		{
			MethodInfo m = Find(c.GetType(), name);
			if (m == null)
				return null;
			try {
				return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
				return null;
			}
		}

		static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (methods.TryGetValue(key, out MethodInfo found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1)
						found = m;
			methods[key] = found;
			return found;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// Always 640 in this stub, whereas Unity gives the actual height in pixels of the screen
		/// or game window.
		/// </summary>
		public static int height { get { return 640; } }
	}

	public static class Application
	{
		/// <summary>
		/// Always true in this stub, whereas Unity gives false when scripts run in the editor
		/// outside Play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }

		public static void LoadLevel(int index)
		{
			Engine.LoadLevel(index);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
