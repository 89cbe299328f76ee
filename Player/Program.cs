// The start: does Unity's part for the boot. It registers the scenes and the prefab the boot needs,
// loads scene 0 and runs frames on the stand-in clock at 30 a second until the first scene change
// after the splash screens has completed, then quits the way Unity does. Besides the Debug output
// and the scene loads, it prints what the player would see: the profile, the splash screens and
// the fades.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	static bool publisherSeen, studioSeen;
	static float lastAlpha = -1f;
	static string fade = "";

	public static int Main()
	{
		bool saved = File.Exists(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"));
		Boot.Register();
		Application.LoadLevel(Boot.ApplicationScreen);
		Host.Frame();
		Host.Frame();
		Console.WriteLine("[start] profile " + (saved ? "loaded from " : "created in ") + Application.persistentDataPath
			+ (ProgressionManager.Instance.IsIntroPlayed ? " (intro played)" : " (intro not played yet)"));
		// At most a minute of the clock: the splash screens take ten seconds, the fades one.
		bool arrived = Host.RunUntil(Arrived, 60 * 30);
		if (arrived) Host.RunSeconds(1f);
		Host.Quit();
		Console.WriteLine(arrived ? "[start] reached " + Application.loadedLevelName + "; quit, profile saved" : "[start] no scene change after the splash screens");
		return arrived && Host.Exceptions.Count == 0 ? 0 : 1;
	}

	static bool Arrived()
	{
		Watch();
		return Application.loadedLevelName != Boot.ApplicationScreen && Application.loadedLevelName != Boot.LoadingScreen;
	}

	static void Watch()
	{
		if (!publisherSeen && GameObject.Find("PublisherScreen") != null)
		{
			publisherSeen = true;
			Console.WriteLine("[start] publisher splash screen");
		}
		if (!studioSeen && GameObject.Find("GaldavoScreen") != null && Time.time > 1f)
		{
			studioSeen = true;
			Console.WriteLine("[start] studio splash screen");
		}
		CameraFadeOutside overlay = (CameraFadeOutside)UnityEngine.Object.FindObjectOfType(typeof(CameraFadeOutside));
		float alpha = overlay != null ? overlay.guiTexture.color.a : -1f;
		string now = alpha < 0f || lastAlpha < 0f || alpha == lastAlpha ? "" : alpha > lastAlpha ? "out" : "in";
		if (now != "" && now != fade) Console.WriteLine("[start] fade " + now + " (" + Application.loadedLevelName + ")");
		if (now != "") fade = now;
		lastAlpha = alpha;
	}
}
