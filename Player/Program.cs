// The start: does Unity's part for the boot. It registers the scenes and the prefab the boot needs,
// loads scene 0 and runs frames on the stand-in clock until the first scene change after the
// splash screens has completed, then quits the way Unity does.
using System;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		Boot.Register();
		Application.LoadLevel(Boot.ApplicationScreen);
		Host.Frame();
		// At most a minute of the clock: the splash screens take ten seconds, the fades one.
		bool arrived = Host.RunUntil(delegate { return Application.loadedLevelName != Boot.ApplicationScreen && Application.loadedLevelName != Boot.LoadingScreen; }, 60 * 30);
		if (arrived) Host.RunSeconds(1f);
		Host.Quit();
		Console.WriteLine(arrived ? "[start] reached " + Application.loadedLevelName + "; quit" : "[start] no scene change after the splash screens");
		return arrived && Host.Exceptions.Count == 0 ? 0 : 1;
	}
}
