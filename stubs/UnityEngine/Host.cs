// Stand-in for Unity's engine, the host's side (not Unity's API): runs frames on the stand-in clock,
// builds scenes and prefabs the host registers, quits and resets. The start and the tests use it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		public static float FrameTime = 1f / 30f;
		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static void Frame() { Engine.Frame(); }

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++) Engine.Frame();
		}

		public static void RunSeconds(float seconds)
		{
			float end = Engine.realtime + seconds;
			while (Engine.realtime < end - 1e-4f) Engine.Frame();
		}

		public static bool RunUntil(Func<bool> done, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (done()) return true;
				Engine.Frame();
			}
			return done();
		}

		// Objects made inside get Awake and OnEnable when build returns, like the objects of a scene.
		public static void Build(Action build)
		{
			Engine.BeginBuild();
			try { build(); }
			finally { Engine.EndBuild(); }
		}

		// An asset: not in the scene and given no messages; Instantiate clones it.
		public static GameObject Prefab(Func<GameObject> build)
		{
			Engine.BeginAsset();
			try { return build(); }
			finally { Engine.EndAsset(); }
		}

		public static void RegisterScene(string name, Action build)
		{
			if (!sceneNames.Contains(name)) sceneNames.Add(name);
			scenes[name] = build;
		}

		public static void RegisterPrefab(string path, Func<GameObject> build)
		{
			prefabBuilders[path] = build;
			prefabs.Remove(path);
		}

		internal static int SceneIndex(string name) { return sceneNames.IndexOf(name); }
		internal static string SceneName(int index) { return index >= 0 && index < sceneNames.Count ? sceneNames[index] : null; }

		internal static Action SceneBuilder(string name)
		{
			Action build;
			return scenes.TryGetValue(name, out build) ? build : null;
		}

		internal static GameObject LoadPrefab(string path)
		{
			GameObject prefab;
			if (prefabs.TryGetValue(path, out prefab)) return prefab;
			Func<GameObject> build;
			if (!prefabBuilders.TryGetValue(path, out build)) return null;
			prefab = Prefab(build);
			prefabs[path] = prefab;
			return prefab;
		}

		// Sends OnApplicationQuit to every script, as Unity does when the player quits.
		public static void Quit() { Engine.Quit(); }

		// Destroys every object and clears the registries, the clock and the input (between tests).
		public static void Reset()
		{
			Engine.Reset();
			sceneNames.Clear();
			scenes.Clear();
			prefabBuilders.Clear();
			prefabs.Clear();
			Exceptions.Clear();
			Input.Reset();
			Resources.Reset();
		}
	}
}
