/*
 * Runs one black full-screen fade on this object's GUITexture with iTween. FadeOut starts fully
 * transparent and tweens alpha up to 1, while FadeIn starts opaque and tweens it down to 0. Both
 * then call the given method on the given object and pass this overlay object as the parameter.
 * The tweens ignore time scale and also reset Time.timeScale to 1, so a paused game cannot stall a
 * fade. The static instance and isEnable flag follow the latest overlay and are cleared when it is
 * stopped or destroyed.
 */
using UnityEngine;
using System.Collections;

public class CameraFadeOutside : MonoBehaviour
{

    private Hashtable iTweenEffect = new Hashtable();
	private static CameraFadeOutside instance;
    private Color invisible = new Color(0, 0, 0, 0);
    private Color visible = new Color(0, 0, 0, 1);
    
    // Getter
    public static CameraFadeOutside Instance
	{
		get
		{
			return instance;
		}
	}
	public static bool isEnable = false;

    void Start()
    {
        isEnable = true;
        instance = this;
        // For a GUITexture, x and y are viewport coordinates, so 0.5, 0.5 centres it. A z of 50
        // layers it above GUI elements with lower z.
        transform.localPosition = new Vector3(0.5f, 0.5f, 50);
    }
    
    void OnDestroy() {
		iTween.Stop(gameObject);
		iTweenEffect.Clear ();
		isEnable = false;
		iTweenEffect = null;
    	instance = null; 
    }

    public void Enable(bool _enable)
    {
        gameObject.active = _enable;
    }

    public void FadeOut(GameObject _go, string _methodToCall, float time)
    {
        Time.timeScale = 1.0f;
        // Any running tween is stopped and the parameters cleared first, so a second call replaces
        // the fade instead of running alongside it.
        iTween.Stop(gameObject);
        guiTexture.color = invisible;
        iTweenEffect.Clear();
        iTweenEffect.Add("time", time);
        iTweenEffect.Add("alpha", 1f);
        iTweenEffect.Add("oncompletetarget", _go);
        iTweenEffect.Add("oncompleteparams", this.gameObject);
        iTweenEffect.Add("oncomplete", _methodToCall);
        iTweenEffect.Add("ignoretimescale", true);
        iTween.FadeTo(gameObject, iTweenEffect);  
    }

    public void FadeIn(GameObject _go, string _methodToCall, float time)
    { 
        Time.timeScale = 1.0f;
        iTween.Stop(gameObject);
        guiTexture.color = visible;
        iTweenEffect.Clear();
        iTweenEffect.Add("time", time);
        iTweenEffect.Add("alpha", 0f);
        iTweenEffect.Add("oncompletetarget", _go);
        iTweenEffect.Add("oncompleteparams", this.gameObject);
        iTweenEffect.Add("oncomplete", _methodToCall);
        iTweenEffect.Add("ignoretimescale", true);
        iTween.FadeTo(gameObject, iTweenEffect); 
		
    }

    public void DestroyFade()
    {
        isEnable = false;
		iTween.Stop (gameObject);
        // Keeps the object for another half second before removal, whereas StopTween destroys it
        // at once.
        Destroy(gameObject, .5f);
    }

    public void StopTween()
    {
        isEnable = false;
		iTween.Stop (gameObject);
        Destroy(gameObject);
    }
}
