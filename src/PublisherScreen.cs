/*
 * Shows itself on Start and counts how long it stays active; after five seconds it calls
 * Activate(true) on the linked screen and hides, while a left click calls Activate(false) instead.
 */
using UnityEngine;
public class PublisherScreen : MonoBehaviour
{
	public GaldavoScreen GaldavoSplashScreen;
	private float currentTime;
	private bool isActivate;
	private bool isClickable=true;
	void Start()
	{
		Activate();
	}
	void Update()
	{
		if(isActivate)
		{	
			CheckInput();
			currentTime+=Time.deltaTime;
			// Elapsed time is never reset on Activate, so a reactivated screen resumes from its
			// earlier count.
			if(currentTime>=5)
			{
				GaldavoSplashScreen.Activate(true);
				Deactivate();	
			}
		}
	}
	void OnDestroy()
	{
		GaldavoSplashScreen = null;
	}
	public void Activate()
	{
		isActivate=true;
		this.gameObject.SetActiveRecursively(true);
	}
	
	public void Deactivate()
	{
		isActivate=false;
		this.gameObject.SetActiveRecursively(false);
	}
	
	void CheckInput()
	{
		// GetMouseButton is true on every frame the button is held, not only on the press.
		if(Input.GetMouseButton(0)&&isClickable)
		{		 
			 Skip();
		}
	}
	
	void Skip()
	{
			GaldavoSplashScreen.Activate(false);
			Deactivate();	
						
	}
}
