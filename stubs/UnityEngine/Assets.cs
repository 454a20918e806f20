// Plain stand-in for the Unity engine's assets and devices (the host program, not rebuilt here):
// Resources from the Resources folder beside the program, PlayerPrefs in a file, animation clips on a
// timer, sound and Android calls printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Material : Object
	{
		public int renderQueue;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
	}

	/// <summary>
	/// Loads Resources/&lt;path&gt;.* beside the program: pictures as Texture, sounds as AudioClip, other
	/// files as TextAsset, each named after its file; prefabs come from the builders in Engine.prefabs.
	/// </summary>
	public static class Resources
	{
		static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path)
		{
			if (Engine.prefabs.TryGetValue(path, out Func<GameObject> builder))
				return new GameObject(Path.GetFileName(path), false) { prefab = builder };
			string dir = Path.Combine(root, Path.GetDirectoryName(path));
			string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
			return files.Length > 0 ? Asset(files[0]) : null;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset = Load(path);
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		public static Object[] LoadAll(string path)
		{
			string dir = Path.Combine(root, path);
			string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0];
			Array.Sort(files, StringComparer.Ordinal);
			return Array.ConvertAll(files, Asset);
		}

		static Object Asset(string file)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			Object asset = ext == ".png" ? new Texture()
				: ext == ".wav" ? new AudioClip()
				: (Object)new TextAsset { text = File.ReadAllText(file) };
			asset.name = Path.GetFileNameWithoutExtension(file);
			return asset;
		}
	}

	/// <summary>
	/// Kept in the JSON file that the PLAYERPREFS environment variable names, else PlayerPrefs.json in
	/// the working folder; written at every change, read at the first use after a start.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string path;

		internal static void Load()
		{
			path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.json";
			values = File.Exists(path)
				? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
				: new Dictionary<string, string>();
		}

		static Dictionary<string, string> Values
		{
			get {
				if (values == null)
					Load();
				return values;
			}
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values.TryGetValue(key, out string s) && int.TryParse(s, out int value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			File.WriteAllText(path, JsonSerializer.Serialize(values));
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Values.TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}
	}

	/// <summary>
	/// Clips are named spans of time; a clip given an end event sends that message to its object when
	/// it ends, as an animation event would.
	/// </summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, float> lengths = new Dictionary<string, float>();
		readonly Dictionary<string, string> endEvents = new Dictionary<string, string>();
		string defaultClip;
		string playing;
		float elapsed;

		public bool isPlaying { get { return playing != null; } }

		public void AddClip(string clipName, float length, string endEvent = null)
		{
			lengths[clipName] = length;
			endEvents[clipName] = endEvent;
			defaultClip = defaultClip ?? clipName;
		}

		public bool Play()
		{
			return defaultClip != null && Play(defaultClip);
		}

		public bool Play(string animation)
		{
			if (!lengths.ContainsKey(animation))
				return false;
			playing = animation;
			elapsed = 0f;
			return true;
		}

		public void Stop()
		{
			playing = null;
		}

		public void Rewind()
		{
			elapsed = 0f;
		}

		void Update()
		{
			if (playing == null)
				return;
			elapsed += Time.deltaTime;
			string clip = playing;
			if (elapsed < lengths[clip])
				return;
			playing = null;
			if (endEvents[clip] != null)
				gameObject.SendMessage(endEvents[clip]);
		}

		public override string ToString()
		{
			return playing == null ? "" : "playing " + playing;
		}
	}

	/// <summary>
	/// A device stand-in: a one-shot prints the clip's name and is over at once.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public bool isPlaying { get { return false; } }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			Console.WriteLine("Sound: " + clip.name);
		}

		public void Stop()
		{
		}
	}

	/// <summary>
	/// A device stand-in: static calls print the class, the method and the arguments.
	/// </summary>
	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Console.WriteLine("AndroidJavaObject " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}
}
