/*
 * Keeps at most one full-screen fade overlay alive for the scene. Each fade request first tears
 * down any existing overlay through Checkfade. It then asks ResourceManager for a new overlay and
 * starts a fade on its CameraFadeOutside component. Awake sets the static instance, so it is
 * already set when any script's Start runs. The automatic fade-in on Start names Checkfade as the
 * method to call on completion, so the finished overlay is then removed.
 */
using UnityEngine;

// this script is to control camera fade in and fade out
public class CameraFade : MonoBehaviour {
	
	private static CameraFade instance;
	private GameObject oFade;
	public bool fadeIntoScene = true;
	
	// Getter
	public static CameraFade Instance
	{
		get
		{
			return instance;
		}
	} 
	
	void OnDestroy(){ 
		instance = null;
		oFade = null;
	}
	
	void Awake()
	{
		instance = this;			 
	}
	
	void Start() 
	{
		if(fadeIntoScene)
		{
			FadeIn();
		} 
	} 

	public void FadeInWithCallback(GameObject go, string _methodToCall, float duration)
    {
		Checkfade();
		oFade = ResourceManager.Instance.AddCameraFade();
		oFade.GetComponent<CameraFadeOutside> ().FadeIn (go, _methodToCall, duration);
    }

    public void FadeOutWithCallback(GameObject go, string _methodToCall, float duration)
    {
		Checkfade();
		oFade = ResourceManager.Instance.AddCameraFade();
		oFade.GetComponent<CameraFadeOutside> ().FadeOut (go, _methodToCall, duration);
    }

    /// <summary>
    /// Stops the overlay's tween, destroys it and clears oFade so the next fade starts from
    /// nothing. Does nothing when no overlay exists.
    /// </summary>
    public void Checkfade()
    {
        if (oFade != null)
        {
			oFade.GetComponent<CameraFadeOutside>().StopTween();
			Destroy(oFade);
			oFade = null;
        } 
    }

    private void FadeIn()
    {
        Checkfade();
        oFade = ResourceManager.Instance.AddCameraFade();
		oFade.GetComponent<CameraFadeOutside>().FadeIn(gameObject, "Checkfade", .5f); 
    }

    private void FadeOut()
    {
        Checkfade();
        oFade = ResourceManager.Instance.AddCameraFade();
        oFade.GetComponent<CameraFadeOutside>().FadeOut(gameObject, "Checkfade", .5f);
    }

}
