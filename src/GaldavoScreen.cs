/*
 * Shows a splash screen that leaves after five seconds of being active or on a click, then loads
 * the main menu UI scene if the intro has played, or the Beach00 scene if not.
 */
using UnityEngine;

public class GaldavoScreen : MonoBehaviour
{
	private float currentTime;
	private bool isActivate;
	private bool isClickable;
	
	// Use this for initialization
	void Start () 
	{
		Deactivate();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (isActivate)
		{
			CheckInput();
			currentTime += Time.deltaTime;
			
			if (currentTime >= 5.0f)
				Skip();
		}
	}
	
	public void Activate(bool _isClickable)
	{
		isClickable = _isClickable;
		isActivate = true;
		this.gameObject.SetActiveRecursively(true);
	}
	public void Deactivate()
	{
		isActivate = false;
		this.gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// When Activate passed false, a click only skips after the button has been seen released once,
	/// so a press still held from the previous screen doesn't skip at once.
	/// </summary>
	private void CheckInput()
	{
		if (Input.GetMouseButton(0))
		{
			if (isClickable)
				Skip();
		}
		else isClickable = true;
	}
	
	private void Skip()
	{
		// Cleared first so Update stops calling Skip and the scene load is requested once.
		isActivate = false;
		if (ProgressionManager.Instance.IsIntroPlayed)
		{
			ProgressionManager.Instance.ScreenToLoad = ScreenManager.Screens.MainMenu;
			ApplicationManager.Instance.LoadScene(Scenes.Scene.UIScreen.ToString(), 0.5f);
		}
		else ApplicationManager.Instance.LoadScene("Beach00", 0.5f);
	}
}
