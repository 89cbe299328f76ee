using UnityEngine;

/// <summary>
/// Pages of the UIScreen scene. Each page is a child of this object named after its Screens value
/// plus "Scene" (e.g. "StoreScene"), with its AbstractScreen on itself or on a child. Only the open
/// page is active. It lives in the UIScreen scene alone and clears Instance when destroyed, which
/// is how ApplicationManager tells a level from the menus.
/// </summary>
public class ScreenManager : MonoBehaviour
{
	private static ScreenManager instance;
	public static ScreenManager Instance { get { return instance; } }

	public enum Screens
	{
		MainMenu,
		LevelSelector,
		LevelSelectorBeach,
		LevelSelectorDesert,
		LevelSelectorBayou,
		Store,
		HowTo,
		Credits
	}

	/// <summary>
	/// Seconds between a page's Init and its OnTransitionComplete, while IsTransit is true.
	/// </summary>
	public float transitionTime = 0.5f;

	private string activeScreen = string.Empty;
	// A page opened straight from another scene goes back to the main menu.
	private string previousScreen = Screens.MainMenu.ToString();
	private GameObject oActivePage;
	private AbstractScreen oActiveScreen;
	private bool isTransit = false;

	public bool IsTransit
	{
		get { return isTransit; }
	}

	public string ActiveScreen
	{
		get { return activeScreen + "Scene"; }
	}

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		oActivePage = null;
		oActiveScreen = null;
		instance = null;
	}

	/// <summary>
	/// Closes every page, then opens the one the scene that loaded UIScreen asked for.
	/// </summary>
	void Start()
	{
		foreach (string screen in System.Enum.GetNames(typeof(Screens)))
		{
			Transform page = transform.Find(screen + "Scene");
			if (page != null)
			{
				page.gameObject.SetActiveRecursively(false);
			}
		}

		Open(ProgressionManager.Instance.ScreenToLoad.ToString());
	}

	public void Activate(string screen)
	{
		previousScreen = activeScreen;
		Open(screen);
	}

	/// <summary>
	/// One step back: going back twice returns to the page left by the first step.
	/// </summary>
	public void PreviousPage()
	{
		Activate(previousScreen);
	}

	/// <summary>
	/// Leaves and opens the current page again, so it rebuilds from the saved state.
	/// </summary>
	public void ReloadScene()
	{
		Open(activeScreen);
	}

	/// <summary>
	/// The page left gets OnScreenLeave and is deactivated; the page opened is activated, gets
	/// Init, and OnTransitionComplete once the transition time has passed.
	/// </summary>
	private void Open(string screen)
	{
		if (oActivePage != null)
		{
			oActiveScreen.OnScreenLeave();
			oActivePage.SetActiveRecursively(false);
		}

		activeScreen = screen;
		oActivePage = transform.Find(screen + "Scene").gameObject;
		oActivePage.SetActiveRecursively(true);
		oActiveScreen = oActivePage.GetComponentInChildren<AbstractScreen>();

		isTransit = true;
		oActiveScreen.Init();

		CancelInvoke("TransitionComplete");
		Invoke("TransitionComplete", transitionTime);
	}

	private void TransitionComplete()
	{
		isTransit = false;
		oActiveScreen.OnTransitionComplete();
	}
}
