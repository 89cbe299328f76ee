/*
 * Tweens the object to scaleToValue while it is pressed and back to its Awake scale on release,
 * with iTween ignoring the time scale. In the editor, a press is a mouse-down ray that hits this
 * collider. Elsewhere, it is a touch in its Began phase. isPress holds the press until the button
 * is up or the first touch ends. IsBlock stops all detection, and OnEnable snaps back to the
 * original scale.
 */
using UnityEngine;
using System.Collections;

public class ScaleOnPress : MonoBehaviour
{
	
	public Vector3 scaleToValue;
	public float scaleSpeedValue;
	public iTween.EaseType scaleEaseType;
	public Camera oCamera;
	public bool isHud;
	
	private bool isBlock;
	private Vector3 scaleFromValue;
	private RaycastHit hit;
	private Hashtable itweenEffect = new Hashtable();
	private bool isPress;
	
	void Awake()
	{
		// Recorded once, so later scale changes are not used as the release target.
		scaleFromValue = transform.localScale;
	}
	
	void Start()
	{
		// When isHud is set, the HUD camera replaces any camera assigned in the inspector.
		if(isHud) {
			oCamera = HudManager.Instance.hudCamera;
		} else if(oCamera == null) {
			oCamera = Camera.main;
		}
	}
	
	void OnEnable()
	{
		QuickRelease();
	}
	
	void Update()
	{
		if (!isBlock)
		{
			if(SystemInfo.deviceModel == "UnityEditor") {
				if(!isPress)
				{
					// collider.Raycast tests only this collider, up to 1000 units.
					if(Input.GetMouseButton(0) && collider.Raycast(oCamera.ScreenPointToRay(Input.mousePosition),out hit,1000))
					{
						if(hit.collider == collider || hit.transform.IsChildOf(transform))
						{				
							isPress							= true;
							OnPressAnime();
						}
					}
				}
				else if(!Input.GetMouseButton(0))
				{
					isPress							= false;
					OnReleaseAnime();
				}
			} else {
				if(!isPress)
				{
					if(Input.touchCount > 0)
					{
						if(Input.GetTouch(0).phase == TouchPhase.Began && collider.Raycast(oCamera.ScreenPointToRay(Input.mousePosition),out hit,1000))
						{
							if(hit.collider == collider || hit.transform.IsChildOf(transform))
							{				
								isPress							= true;
								OnPressAnime();
							}
						}
					}
				}
				else if(Input.touchCount > 0)
				{
					// Release needs the first touch to report Ended.
					if(Input.GetTouch(0).phase == TouchPhase.Ended)
					{
						isPress							= false;
						OnReleaseAnime();
					}
				}
			}
		}
	}

	public void OnPressAnime()
	{
		// Stopping the running tween first keeps a press and release tween from acting at the same
		// time.
		itweenEffect.Clear();
		iTween.Stop(gameObject);
		itweenEffect.Add("time", scaleSpeedValue);
		itweenEffect.Add("scale", scaleToValue);
		itweenEffect.Add("easetype", scaleEaseType);
		itweenEffect.Add("ignoretimescale", true);
		iTween.ScaleTo(gameObject, itweenEffect);
	}
		
	public void OnReleaseAnime()
	{
		itweenEffect.Clear();
		iTween.Stop(gameObject);
		itweenEffect.Add("time", scaleSpeedValue);
		itweenEffect.Add("scale", scaleFromValue);
		itweenEffect.Add("easetype", scaleEaseType);
		itweenEffect.Add("ignoretimescale", true);
		iTween.ScaleTo(gameObject, itweenEffect);
	}
	
	private void QuickRelease() {
		// Cancels any press or release tween still running before the scale snaps back.
		iTween.Stop(gameObject);
 		// Resets the scale to the one recorded in Awake, which runs before this first OnEnable.
 		gameObject.transform.localScale = scaleFromValue;
	}
	
	
	
	public bool IsBlock
	{
		get
		{
			return isBlock;
		}
		
		set
		{
			isBlock = value;
		}
	}
}
