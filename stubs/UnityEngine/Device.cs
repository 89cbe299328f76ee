// Stand-in for Unity's engine: the clock, input, screen, application, debug output and resources.
// Device values are what the host or a test sets.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return Engine.time; } }
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float realtimeSinceStartup { get { return Engine.realtime; } }
		public static float fixedDeltaTime = 0.02f;

		// 0 stops scaled time (Time.time, deltaTime, Invoke, WaitForSeconds, animation), not real time.
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		static readonly bool[] wanted = new bool[3], held = new bool[3], down = new bool[3], up = new bool[3];
		static Vector3 lastPosition;
		static Touch[] touches = new Touch[0];

		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }

		// Host side: the button state from the next frame on; button 0 is also touch 0, as on a device.
		public static void SetMouseButton(int button, bool pressed) { wanted[button] = pressed; }

		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		internal static void BeginFrame()
		{
			for (int b = 0; b < 3; b++)
			{
				down[b] = wanted[b] && !held[b];
				up[b] = !wanted[b] && held[b];
				held[b] = wanted[b];
			}
			if (held[0] || up[0])
			{
				Touch t = new Touch();
				t.position = mousePosition;
				t.deltaPosition = down[0] ? Vector2.zero : (Vector2)(mousePosition - lastPosition);
				t.phase = down[0] ? TouchPhase.Began : up[0] ? TouchPhase.Ended : mousePosition != lastPosition ? TouchPhase.Moved : TouchPhase.Stationary;
				touches = new Touch[] { t };
			}
			else touches = new Touch[0];
			lastPosition = mousePosition;
		}

		internal static void Reset()
		{
			for (int b = 0; b < 3; b++) wanted[b] = held[b] = down[b] = up[b] = false;
			touches = new Touch[0];
			mousePosition = lastPosition = acceleration = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
	}

	public static class SystemInfo
	{
		public static string deviceModel = "Headless";
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public static class Application
	{
		internal static string m_LoadedLevelName = "";
		internal static int m_LoadedLevel = -1;

		public static bool isEditor { get { return false; } }
		/// <summary>
		/// Always Android here, whatever the host runs on, unlike Unity, which reports the platform
		/// it is running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "persistent");
		public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
		public static string loadedLevelName { get { return m_LoadedLevelName; } }

		// The level loads at the end of the frame.
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void LoadLevel(int index) { Engine.pendingLevel = Host.SceneName(index) ?? index.ToString(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// The context object is ignored; only the message goes to the console.
		/// </summary>
		public static void Log(object message, Object context) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		/// <summary>
		/// An empty body: nothing is drawn, while Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}

	public static class Resources
	{
		static readonly Dictionary<string, TextAsset> files = new Dictionary<string, TextAsset>();

		// A prefab the host registered, else a file under the game's Resources folder, else null.
		public static Object Load(string path)
		{
			GameObject prefab = Host.LoadPrefab(path);
			if (prefab != null) return prefab;
			TextAsset asset;
			if (files.TryGetValue(path, out asset)) return asset;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string file = null;
			if (Directory.Exists(dir))
				foreach (string f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
				{
					file = f;
					break;
				}
			if (file == null) return null;
			asset = new TextAsset(File.ReadAllText(file));
			asset.name = Path.GetFileName(path);
			files[path] = asset;
			return asset;
		}

		/// <summary>
		/// Frees nothing; the AsyncOperation only stands for the call.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		internal static void Reset() { files.Clear(); }
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string>(new string[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "" });

		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { LayerMask m = new LayerMask(); m.value = value; return m; }

		// Layers past Unity's built-in ones are given the next free number the first time they are named.
		public static int NameToLayer(string layerName)
		{
			// Unity returns -1 for any name not set up as a layer in the project; this stub hands
			// out a new number instead, and only returns -1 once all 32 slots are taken.
			int i = names.IndexOf(layerName);
			if (i >= 0) return i;
			if (names.Count >= 32) return -1;
			names.Add(layerName);
			return names.Count - 1;
		}
	}
}
