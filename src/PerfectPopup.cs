using UnityEngine;
using System.Collections;

/// <summary>
/// Popup which fade in when complet the lvl perfectly
/// </summary>
public class PerfectPopup : MonoBehaviour {
	
	/**
	 * Member
	 */
	
	//FadeAlpha
	private float				currentTime;
	/// <summary>
	/// The fade and move tables are reused for every tween and cleared before refilling, so keys
	/// are never added twice.
	/// </summary>
	private Hashtable 			iTweenEffectFade = new Hashtable();
	private Hashtable 			iTweenEffectMove = new Hashtable();
	private bool 				isShow;
	private bool				isPerfect;
	private float 				timeToFade = 2f;
	
	private GameObject			oPopup;
	
	/**
	 * Unity Method
	 */
	
	// Initialize
	void Awake()
	{
		isPerfect = false;

		// A child named "Popup" must exist under this object, otherwise Find returns null and
		// .gameObject throws here.
		oPopup = transform.Find ("Popup").gameObject;
		
		Hide ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (isShow)
		{
			currentTime += Time.deltaTime;
			
			// The popup stays fully shown for timeToFade seconds (2 by default) after Show, then
			// fades out over 0.3 s.
			if (currentTime >= timeToFade) {
				SmoothHide();		
			}
		}
	}
	
	// Destroy 
	void OnDestroy()
	{
		iTweenEffectFade.Clear();
		iTweenEffectMove.Clear();
		iTweenEffectMove = null;
		iTweenEffectFade = null;
		
		// Clear resources
		oPopup = null;
	}
	
	/**
	 * Public Method
	 */
	
	/// <summary>
	/// Show the popup, fading in
	/// </summary>
	public void Show()
	{
		// The popup only appears the first time a level is finished perfectly; if progression
		// already records it as perfect, nothing happens and IsPerfect keeps its value.
		if( !ProgressionManager.Instance.GetLevel( Scenes.CurrentLevel ).mb_perfect )
		{
			isShow = true;
			isPerfect = true;
			currentTime = 0f;

			iTweenEffectFade.Clear();
			iTweenEffectMove.Clear();
			
			// Clean iTween
			iTween.Stop( oPopup );
			
			// Add the fade iTween effect
			iTweenEffectFade.Add("alpha", 1.0f);
			iTweenEffectFade.Add("time",  0.3f);
			iTweenEffectFade.Add("ignoretimescale", true);			
			iTweenEffectFade.Add("easetype", iTween.EaseType.linear);
			
			iTweenEffectMove.Add("position", Vector3.zero );
			iTweenEffectMove.Add("time",  0.3f);
			iTweenEffectMove.Add("islocal", true);
			iTweenEffectMove.Add("ignoretimescale", true);
			iTweenEffectMove.Add("easetype", iTween.EaseType.elastic);
			
			// The elastic ease can overshoot, so the popup is snapped to the local origin when the
			// 0.3 s move ends.
			Invoke ("Centerposition", 0.3f);
			
			// Launch the effect
			iTween.FadeTo( oPopup, iTweenEffectFade );	
			iTween.MoveTo( oPopup , iTweenEffectMove );
		}	
	}

	private void Centerposition()
	{
		oPopup.transform.localPosition = Vector3.zero;
	}
	
	/// <summary>
	/// Hide the popup, without fading out
	/// </summary>
	public void Hide()
	{
		isShow = false;
		
		iTweenEffectFade.Clear();
		
		// Clean iTween
		iTween.Stop( gameObject );
		
		// Stop the effect
		iTweenEffectFade.Add("alpha", 0f);
		iTweenEffectFade.Add("time",  0.01f);
		iTweenEffectFade.Add("ignoretimescale", true);			
		iTweenEffectFade.Add("easetype", iTween.EaseType.linear);
		
		// Launch the effect
		iTween.FadeTo( gameObject, iTweenEffectFade );
	}
	
	/// <summary>
	/// Hide the popup with fading out
	/// </summary>
	public void SmoothHide()
	{
		isShow = false;
		
		iTweenEffectFade.Clear();
		
		// Clean iTween
		iTween.Stop( oPopup );
		
		// Stop the effect
		iTweenEffectFade.Add("alpha", 0f);
		iTweenEffectFade.Add("time",  0.3f);
		iTweenEffectFade.Add("ignoretimescale", true);			
		iTweenEffectFade.Add("easetype", iTween.EaseType.linear);
		
		// Launch the effect
		iTween.FadeTo( oPopup, iTweenEffectFade );
	}
	
	/**
		Getter and Setter
	 **/
	public bool IsPerfect
	{
		get
		{
			return isPerfect;
		}
		set
		{
			isPerfect = value;
		}
	}
}
