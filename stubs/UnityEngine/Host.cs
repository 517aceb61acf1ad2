// Stand-in for the Unity engine (Unity 4 API): the host loop, its scenes and input, and the engine's services.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>The engine's host part: scenes registered by name, frames at a fixed time step, a press or a key for the next frame.</summary>
	public static class Host
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float at;
		}

		/// <summary>The objects of the current scene, in the order they were made.</summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static string levelToLoad;
		public static bool quit;

		public static void Register(string scene, Action build) { scenes[scene] = build; }

		/// <summary>Replaces the current scene with the one registered under that name.</summary>
		public static void Load(string scene)
		{
			foreach (GameObject g in objects.ToArray()) g.Remove();
			doomed.Clear();
			routines.Clear();
			Physics2D.Reset();
			scenes[scene]();
		}

		/// <summary>Keeps an object and its children out of the scene, as a prefab to instantiate.</summary>
		public static GameObject Prefab(GameObject prefab)
		{
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children) Prefab(child.gameObject);
			return prefab;
		}

		public static void Press(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.mouseDown = true;
		}

		public static void Key(KeyCode key) { Input.key = key; }

		/// <summary>One frame: Start then Update of the active behaviours, coroutines, physics, destroys, a scene load.</summary>
		public static void Step()
		{
			Time.frameCount++;
			List<MonoBehaviour> behaviours = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in behaviours.Where(b => !b.started && !b.destroyed))
			{
				b.started = true;
				b.Send("Start");
			}
			foreach (MonoBehaviour b in behaviours.Where(b => !b.destroyed)) b.Send("Update");
			foreach (Routine r in routines.ToArray())
				if (r.owner.destroyed) routines.Remove(r);
				else if (Time.frameCount > r.frame && Time.time >= r.at) Resume(r);
			Physics2D.Step();
			foreach (GameObject g in doomed.Where(g => !g.destroyed).ToArray()) g.Remove();
			doomed.Clear();
			Input.mouseUp = Input.mouseDown;
			Input.mouseDown = false;
			Input.key = KeyCode.None;
			if (levelToLoad != null)
			{
				string scene = levelToLoad;
				levelToLoad = null;
				Load(scene);
			}
		}

		internal static void Send(GameObject g, string message, object argument)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
				if (!b.destroyed) b.Send(message, argument);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Resume(r);
		}

		/// <summary>Runs a coroutine to its next yield: null and WaitForEndOfFrame wait for the next frame, WaitForSeconds for game time.</summary>
		static void Resume(Routine r)
		{
			if (!r.body.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			var wait = r.body.Current as WaitForSeconds;
			r.frame = Time.frameCount;
			r.at = wait == null ? 0 : Time.time + wait.seconds;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame
	{
	}

	public static class Time
	{
		public static float deltaTime = .02f;
		public static int frameCount;
		public static float time { get { return frameCount * deltaTime; } }
	}

	public static class Input
	{
		internal static bool mouseDown, mouseUp;
		internal static KeyCode key;
		public static Vector3 mousePosition;
		public static int touchCount { get { return 0; } }

		public static Touch GetTouch(int index) { return new Touch { position = mousePosition }; }
		public static bool GetMouseButtonDown(int button) { return mouseDown; }
		public static bool GetMouseButtonUp(int button) { return mouseUp; }
		public static bool GetKeyDown(KeyCode k) { return key == k; }
	}

	public static class Application
	{
		static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in");

		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		/// <summary>The data folder, created on use.</summary>
		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(dataPath).FullName; }
			set { dataPath = value; }
		}

		/// <summary>The scene loads at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.levelToLoad = name; }
		public static void OpenURL(string url) { Console.WriteLine("open url " + url); }

		public static void Quit()
		{
			Console.WriteLine("quit");
			Host.quit = true;
		}
	}

	/// <summary>Int values kept in a file of the data folder; a missing key reads 0.</summary>
	public static class PlayerPrefs
	{
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, int> Read()
		{
			return File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		public static int GetInt(string key)
		{
			int value;
			Read().TryGetValue(key, out value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Screen
	{
		public static int width = 480, height = 800;
	}

	/// <summary>Nothing renders here: the screen read by ReadPixels is blank.</summary>
	public class Texture2D : Object
	{
		readonly int width, height;
		readonly byte[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			var png = new MemoryStream();
			new StbImageWriteSharp.ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlue, png);
			return png.ToArray();
		}
	}
}
