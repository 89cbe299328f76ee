using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in is one engine per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh stand-in (no objects, the clock at 0, no input), with a save folder
/// of its own, the device offline, billing answering unpaid, the game's scene statics at their
/// start values, and the start's scenes and manager prefab registered.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Application.persistentDataPath);
		Application.internetReachability = NetworkReachability.NotReachable;
		SystemInfo.deviceModel = "Headless";
		Billing.AnswerPaidForTests(false);
		Restart();
	}

	public void Dispose()
	{
		Host.Reset();
		Billing.AnswerPaidForTests(false);
		Directory.Delete(Application.persistentDataPath, true);
	}

	/// <summary>
	/// A new process on a copy of the save: an empty stand-in, the game's statics back at their
	/// start values, and the save read again from its file.
	/// </summary>
	protected void Restart()
	{
		Host.Reset();
		string copy = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(copy);
		foreach (string file in Directory.GetFiles(Application.persistentDataPath))
			File.Copy(file, Path.Combine(copy, Path.GetFileName(file)));
		Directory.Delete(Application.persistentDataPath, true);
		Application.persistentDataPath = copy;
		Scenes.currentScene = Scenes.previousScene = Boot.ApplicationScreen;
		Scenes.currentWorld = "Beach";
		Scenes.currentLevel = 0;
		Scenes.mi_currentWorld = Scenes.mi_currentSection = Scenes.mi_currentLevel = 1;
		Boot.Register();
	}

	/// <summary>
	/// The persistent managers as the boot scene holds them, after the frame that loads the profile.
	/// </summary>
	protected static GameObject Managers()
	{
		GameObject managers = null;
		Host.Build(delegate { managers = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(Boot.ManagerPrefab)); });
		Host.Frame();
		return managers;
	}

	/// <summary>
	/// A press and a release through Input at the object's point on the screen of that camera.
	/// </summary>
	protected static void Tap(GameObject target, Camera cam)
	{
		Input.mousePosition = cam.WorldToScreenPoint(target.transform.position);
		Input.SetMouseButton(0, true);
		Host.Frame();
		Input.SetMouseButton(0, false);
		Host.Frame();
		Host.Frame();
	}

	/// <summary>
	/// A child object; with a size it carries a BoxCollider of that size, so taps reach it.
	/// </summary>
	protected static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = localPosition;
		return go;
	}

	protected static GameObject Button(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject go = Child(parent, name, localPosition);
		go.AddComponent<BoxCollider>();
		return go;
	}

	/// <summary>
	/// Runs frames until the condition holds, failing the test when it never does.
	/// </summary>
	protected static void RunUntil(Func<bool> done, float seconds, string what)
	{
		Assert.True(Host.RunUntil(done, (int)(seconds / Host.FrameTime)), "never came: " + what);
	}
}
