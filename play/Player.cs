// The Unity player's input and screen for the console: typed commands between real-time frames.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Player
{
	/// <summary>
	/// A fresh start: PlayerPrefs read again, scene 0 loaded.
	/// </summary>
	public static void Start(bool debug)
	{
		Engine.Reset();
		Scenes.Register();
		Singleton<CardDebug>.Instance.isDebugOn = debug;
		Engine.LoadLevel(0);
		Engine.Frame();
	}

	/// <summary>
	/// show [path], click id|path, drag id|path dx dy, wait seconds, pause, resume, quit.
	/// </summary>
	public static void Execute(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject target = w.Length > 1 && w[0] != "wait" ? Find(w[1]) : null;
		if (w.Length == 0 || (w.Length > 1 && w[0] != "wait" && target == null))
			return;
		switch (w[0]) {
		case "show":
			foreach (GameObject go in target == null ? Engine.roots.ToArray() : new[] { target })
				Print(go, Path(go.transform.parent));
			break;
		case "click":
			target.SendMessage("OnPress", true);
			target.SendMessage("OnPress", false);
			target.SendMessage("OnClick");
			break;
		case "drag":
			target.SendMessage("OnPress", true);
			target.SendMessage("OnDragStart");
			Engine.Frame();
			target.SendMessage("OnDrag", new Vector2(Number(w[2]), Number(w[3])));
			Engine.Frame();
			target.SendMessage("OnDragEnd");
			target.SendMessage("OnPress", false);
			break;
		case "wait":
			Stopwatch clock = Stopwatch.StartNew();
			while (clock.Elapsed.TotalSeconds < Number(w[1])) {
				Thread.Sleep(15);
				Engine.Frame();
			}
			break;
		case "pause":
		case "resume":
			Broadcast("OnApplicationPause", w[0] == "pause");
			break;
		case "quit":
			Broadcast("OnApplicationQuit", null);
			break;
		default:
			Console.WriteLine("commands: show [path], click <id|path>, drag <id|path> <dx> <dy>, wait <seconds>, pause, resume, quit");
			break;
		}
		Engine.Frame();
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static void Broadcast(string message, object value)
	{
		foreach (GameObject go in All())
			go.SendMessage(message, value);
	}

	static List<GameObject> All()
	{
		List<GameObject> list = new List<GameObject>();
		Stack<GameObject> todo = new Stack<GameObject>(Engine.roots);
		while (todo.Count > 0) {
			GameObject go = todo.Pop();
			if (!go.activeSelf)
				continue;
			list.Add(go);
			for (int i = 0; i < go.transform.childCount; i++)
				todo.Push(go.transform.GetChild(i).gameObject);
		}
		return list;
	}

	static string Path(Transform t)
	{
		return t == null ? "" : Path(t.parent) + t.gameObject.name + "/";
	}

	/// <summary>
	/// The active object with that id, else the first whose path is or ends with the one given.
	/// </summary>
	public static GameObject Find(string idOrPath)
	{
		foreach (GameObject go in All()) {
			string path = Path(go.transform);
			if (go.GetInstanceID().ToString() == idOrPath || ("/" + path).EndsWith("/" + idOrPath + "/"))
				return go;
		}
		Console.WriteLine("no active object " + idOrPath);
		return null;
	}

	/// <summary>
	/// One line an active object that carries something: its id, path, position, depth and what its
	/// parts show. A card is one line.
	/// </summary>
	static void Print(GameObject go, string parent)
	{
		if (!go.activeSelf)
			return;
		string path = parent + go.name;
		List<string> shows = new List<string>();
		foreach (Component c in go.GetComponents<Component>()) {
			if (c is Transform)
				continue;
			string text = c.GetType().GetMethod("ToString", Type.EmptyTypes).DeclaringType == typeof(object) ? c.GetType().Name : c.ToString();
			if (c is UIPanel panel)
				text = "depth " + panel.depth;
			if (text.Length > 0)
				shows.Add(text);
		}
		if (shows.Count > 0)
			Console.WriteLine("#" + go.GetInstanceID() + " " + path + " " + go.transform.localPosition + " " + string.Join(", ", shows));
		if (go.GetComponent<CardBase>() != null)
			return;
		for (int i = 0; i < go.transform.childCount; i++)
			Print(go.transform.GetChild(i).gameObject, path + "/");
	}
}
