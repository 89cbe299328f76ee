using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Playing levels to their end: the profile's past levels, a win with fuel cans, the results
/// popup's buttons, the HUD popup's answers, and what the game logs to the outside services.
/// </summary>
public abstract class LevelPlayTest : GameTest
{
	/// <summary>
	/// A level of the profile played before: complete, with that many of its cans taken.
	/// </summary>
	protected static void Done(int level, int cans)
	{
		ProgressionManager.Instance.GetLevel(level).mbComplete = true;
		for (int i = 0; i < 3; i++) ProgressionManager.Instance.GetLevel(level - 1).collectableList[i] = i < cans;
	}

	/// <summary>
	/// A level with three fuel cans on the way to the exit.
	/// </summary>
	protected static void Register(string world, int level)
	{
		LevelScene.Register(LevelScene.Name(world, level), delegate { for (int i = 1; i <= 3; i++) LevelScene.Can(i, 2 + 2 * i); });
	}

	/// <summary>
	/// Plays the level: the zombie takes that many cans and, after that many seconds, walks into
	/// the exit; returns the results popup.
	/// </summary>
	protected static WinPopup Win(string world, int level, int cans, float seconds = 0f)
	{
		Register(world, level);
		// Played again: back to the menus first, so that the level's scene is built anew.
		if (Application.loadedLevelName == LevelScene.Name(world, level))
		{
			Application.LoadLevel("UIScreen");
			Host.Frame();
		}
		LevelScene.Play(world, level);
		Collider zombie = CharacterSwitcher.Instance.ZombieFull_scriptRef.collider;
		for (int i = 1; i <= cans; i++) GameObject.Find("Can" + i).SendMessage("OnTriggerEnter", zombie);
		Host.RunSeconds(seconds);
		LevelScene.ReachExit();
		RunUntil(delegate { return WinPopup.Instance != null; }, 5f, "the results popup");
		return WinPopup.Instance;
	}

	/// <summary>
	/// Taps the popup's background, which skips the count-up to the totals and the buttons.
	/// </summary>
	protected static void Skip(WinPopup win)
	{
		RunUntil(delegate { return win.mCollectablePts.gameObject.active; }, 5f, "the count-up");
		Tap(win.btnBG, HudManager.Instance.hudCamera);
		Assert.True(win.btnNext.active);
	}

	protected static void TapHud(GameObject button)
	{
		Tap(button, HudManager.Instance.hudCamera);
	}

	/// <summary>
	/// The HUD's popup, shown with that type; answered yes or no by a tap on its button.
	/// </summary>
	protected static void Answer(WarningPopup.PopupType type, bool yes)
	{
		WarningPopup popup = HudManager.Instance.popupBrain;
		RunUntil(delegate { return popup.isShow && popup.popupType == type; }, 5f, "the " + type + " popup");
		Tap(yes ? popup.btnYes : popup.btnNo, popup.oCamera);
	}

	protected static void Arrive(string scene)
	{
		RunUntil(delegate { return Application.loadedLevelName == scene; }, 10f, scene);
	}

	/// <summary>
	/// What the game and the service stand-ins log while the action runs.
	/// </summary>
	protected static string Logged(Action run)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { run(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}
}
