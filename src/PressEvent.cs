/*
 * Turns touches or mouse clicks on a target object into press, release and release-outside
 * callbacks, which are sent by name to registered MonoBehaviours. Start sets the camera and target
 * defaults and chooses the input path. CheckInput has to be called from elsewhere each frame,
 * since no Update is defined here. A press is recognised when a ray from the camera through the
 * pointer first hits the target or one of its children, and the isPress and isRelease flags then
 * decide which release callback may follow.
 */
using UnityEngine;

public class PressEvent : MonoBehaviour
{
	/// <summary>
	/// When true, the flags are not reset after a release, so the component fires a single press
	/// and release and then stays silent.
	/// </summary>
	public bool playOnce;
	public bool isLock;
	public bool isMultiTouch = true; 

	/// <summary>
	/// fingerId of the touch currently tracked on the target in multi-touch mode; -1 when none is
	/// tracked.
	/// </summary>
	private int IndexTouched = -1;
	private bool bIsIphone;
	private bool isPress;
	private bool isRelease; 
	private GameObject	oTarget;
	private Camera		oCamera;
	private RaycastHit	hit;
	private MonoBehaviour onPress_scriptWithMethodToInvoke;
	private MonoBehaviour onRelease_scriptWithMethodToInvoke;
	private MonoBehaviour onReleaseOutside_scriptWithMethodToInvoke;
	private string onPress_methodToInvoke;
	private string onRelease_methodToInvoke;
	private string onReleaseOutside_methodToInvoke;
	private object onRelease_arguments;
	private object onPress_arguments;
	private object onReleaseOutside_arguments;

	public void Start ()
	{
		CheckDevice();

		if (oCamera == null)
		{
			oCamera = Camera.main;
		}
		
		if (oTarget == null)
		{
			oTarget = gameObject;
		}
	}

	public void OnDestroy(){
		oTarget = null;
		oCamera = null;
		onPress_scriptWithMethodToInvoke = null;
		onRelease_scriptWithMethodToInvoke = null;
		onReleaseOutside_scriptWithMethodToInvoke = null;
		onPress_arguments = null;
		onRelease_arguments = null;
		onReleaseOutside_arguments = null;
		onRelease_methodToInvoke = string.Empty;
		onPress_methodToInvoke = string.Empty;
		onReleaseOutside_methodToInvoke = string.Empty;
	}
	/// <summary>
	/// Each of the three Register methods stores the receiver, method name and optional argument
	/// for one event; a null argument makes that event call Invoke with no delay instead of
	/// SendMessage.
	/// </summary>
	public void OnPress_RegisterInfo(MonoBehaviour _scriptWithMethodToInvoke,string _methodToInvoke, object _arguments)
	{
		onPress_scriptWithMethodToInvoke = _scriptWithMethodToInvoke;
		onPress_methodToInvoke = _methodToInvoke;
		onPress_arguments = _arguments;
	}

	public void OnRelease_RegisterInfo(MonoBehaviour _scriptWithMethodToInvoke,string _methodToInvoke, object _arguments)
	{
		onRelease_scriptWithMethodToInvoke = _scriptWithMethodToInvoke;
		onRelease_methodToInvoke = _methodToInvoke;
		onRelease_arguments = _arguments;
	}

	public void OnReleaseOutside_RegisterInfo(MonoBehaviour _scriptWithMethodToInvoke,string _methodToInvoke, object _arguments)
	{
		onReleaseOutside_scriptWithMethodToInvoke = _scriptWithMethodToInvoke;
		onReleaseOutside_methodToInvoke = _methodToInvoke;
		onReleaseOutside_arguments = _arguments;
	}

	/// <summary>
	/// Does nothing until a camera and target are set, or while IsLock is true.
	/// </summary>
	public void CheckInput ()
	{
		if(oTarget != null && oCamera != null && !IsLock)
		{	
			if (bIsIphone)
			{
				CheckInputIphone();
			}
			else
			{
				CheckInputEditor();
			}
		}
	}
	
	void CheckDevice()
	{		
		// Only the editor uses the mouse path; every other device model is treated as a touch
		// device.
		if(SystemInfo.deviceModel == "UnityEditor")bIsIphone = false;
		else bIsIphone = true;	
	}

	/// <summary>
	/// Scans all touches and records the fingerId of the last one whose ray hits the target or a
	/// child, so a later touch in the list overrides an earlier one.
	/// </summary>
	void CheckFingerID()
	{
		if (Input.touchCount > 0)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				if(Input.GetTouch(i).phase == TouchPhase.Began
					|| Input.GetTouch(i).phase == TouchPhase.Moved
					|| Input.GetTouch(i).phase == TouchPhase.Stationary
					|| Input.GetTouch(i).phase == TouchPhase.Ended)
				{
					if (Physics.Raycast(oCamera.ScreenPointToRay(Input.GetTouch(i).position), out hit, Mathf.Infinity))
					{
						if (hit.collider.gameObject == oTarget || hit.collider.transform.IsChildOf(oTarget.transform))
						{
							IndexTouched = Input.GetTouch(i).fingerId;
						}
					}
				}
			}
		}
	}

	void CheckInputIphone ()
	{
		if(isMultiTouch){
			CheckFingerID();

			if (Input.touchCount > 0)
			{
				for (int i = 0; i < Input.touchCount; i++)
				{
					if(Input.GetTouch(i).phase == TouchPhase.Began){
						// Only the tracked finger can start a press, and only while no press is
						// active.
						if(Input.GetTouch(i).fingerId == IndexTouched && !isPress){
							if (Physics.Raycast(oCamera.ScreenPointToRay(Input.GetTouch(i).position), out hit, Mathf.Infinity))
							{
								if (hit.collider.gameObject == oTarget || hit.collider.transform.IsChildOf(oTarget.transform))
								{
									OnPress();
								}
							}
						}
					}
					else if(Input.GetTouch(i).phase == TouchPhase.Ended)
					{
						// When the tracked finger ends, its position decides the outcome: over the
						// target gives OnRelease, while over something else or nothing gives
						// OnReleaseOutsite.
						if(Input.GetTouch(i).fingerId == IndexTouched && isPress){
							if (Physics.Raycast(oCamera.ScreenPointToRay(Input.GetTouch(i).position), out hit, Mathf.Infinity))
							{
								if (hit.collider.gameObject == oTarget || hit.collider.transform.IsChildOf(oTarget.transform))
								{
									if(!isRelease)
									{
										OnRelease();
									}
								}else{
									OnReleaseOutsite();
								}
							}
							else
							{
								OnReleaseOutsite();
							}
						}
					}
				}
			}
		}else{
			// Single-touch mode reads only the first touch and does no finger tracking.
			if (Input.touchCount > 0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					if(!isPress){
						if (Physics.Raycast(oCamera.ScreenPointToRay(Input.GetTouch(0).position), out hit, Mathf.Infinity))
						{
							if (hit.collider.gameObject == oTarget || hit.collider.transform.IsChildOf(oTarget.transform))
							{
								OnPress();
							}
						}	
					}
				}
				else if(Input.GetTouch(0).phase == TouchPhase.Ended)
				{
					if(isPress){
						if (Physics.Raycast(oCamera.ScreenPointToRay(Input.GetTouch(0).position), out hit, Mathf.Infinity))
						{
							if (hit.collider.gameObject == oTarget || hit.collider.transform.IsChildOf(oTarget.transform))
							{
								if(!isRelease)
								{
									OnRelease();
								}
							}else{
								OnReleaseOutsite();
							}			
						}
						else
						{
							OnReleaseOutsite();
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// The left mouse button stands in for a touch: the press fires on the first frame the button
	/// is down over the target, and the release is judged by where the pointer is on the first
	/// frame after the button is let go.
	/// </summary>
	void CheckInputEditor ()
	{
		if(Input.GetMouseButton(0))
		{
			if(!isPress){					
				if (Physics.Raycast(oCamera.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity))
				{
					if (hit.collider.gameObject == oTarget || hit.collider.transform.IsChildOf(oTarget.transform))
					{
						OnPress();
					}
				}	
			}
		}
		else 
		{
			if(isPress){
				if (Physics.Raycast(oCamera.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity))
				{
					if (hit.collider.gameObject == oTarget || hit.collider.transform.IsChildOf(oTarget.transform))
					{
						if(!isRelease)
						{
							OnRelease();
						}
					}else{
						OnReleaseOutsite();
					}
				}
				else
				{
					OnReleaseOutsite();
				}
			}
		}
	}

	/// <summary>
	/// Setting isPress makes later frames skip the press branch until a release clears it.
	/// </summary>
	void OnPress()
	{
		isPress = true;
		
			if (onPress_scriptWithMethodToInvoke != null && onPress_methodToInvoke != null)
			{
				if (onPress_arguments != null)
				{
				onPress_scriptWithMethodToInvoke.SendMessage(onPress_methodToInvoke, onPress_arguments, SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					onPress_scriptWithMethodToInvoke.Invoke (onPress_methodToInvoke, 0);
				}
			}
		
		// Clearing isRelease re-arms the inside release; with playOnce set, the flag keeps its
		// earlier value.
		if (!playOnce)
		{
			isRelease = false;
		}
	}

	void OnRelease()
	{
	// Drops the tracked finger, so CheckFingerID must find a touch on the target again before the
	// next press.
	IndexTouched = -1;
		isRelease = true;
		
			if (onRelease_scriptWithMethodToInvoke != null && onRelease_methodToInvoke != null)
			{
				if (onRelease_arguments != null)
				{
				onRelease_scriptWithMethodToInvoke.SendMessage(onRelease_methodToInvoke, onRelease_arguments, SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					onRelease_scriptWithMethodToInvoke.Invoke (onRelease_methodToInvoke, 0);
				}
			}
		
		
		// Resetting both flags lets the next press fire; with playOnce set, isPress stays true and
		// no further press or release is accepted.
		if (!playOnce)
		{
			isPress = false;
			isRelease = false;
		}
	}

	void OnReleaseOutsite()
	{
		isRelease = true;
		
	IndexTouched = -1;
			if (onReleaseOutside_scriptWithMethodToInvoke != null && onReleaseOutside_methodToInvoke != null)
			{
				if (onReleaseOutside_arguments != null)
				{
				// Unlike the other two events, this SendMessage uses the default options, so Unity
				// logs an error when the receiver has no matching method.
				onReleaseOutside_scriptWithMethodToInvoke.SendMessage(onReleaseOutside_methodToInvoke, onReleaseOutside_arguments);
				}
				else
				{
				onReleaseOutside_scriptWithMethodToInvoke.Invoke(onReleaseOutside_methodToInvoke, 0);
				}
			}
		
		
		if (!playOnce)
		{
			isPress = false;
			isRelease = false;
		}
	}


	/// <summary>
	/// Setting OCamera or Target before Start keeps Start from replacing them with Camera.main and
	/// this GameObject.
	/// </summary>
	public Camera OCamera
	{
		get
		{
			return oCamera;
		}
		set
		{
			oCamera = value;
		}
	}

	public GameObject Target
	{
		get
		{
			return oTarget;
		}
		set
		{
			oTarget = value;
		}
	}

	public MonoBehaviour OnPress_scriptWithMethodToInvoke
	{
		get
		{
			return onPress_scriptWithMethodToInvoke;
		}
		set
		{
			onPress_scriptWithMethodToInvoke = value;
		}
	}

	public string OnPress_methodToInvoke
	{
		get
		{
			return onPress_methodToInvoke;
		}
		set
		{
			onPress_methodToInvoke = value;
		}
	}

	public object OnPress_arguments
	{
		get
		{
			return onPress_arguments;
		}
		set
		{
			onPress_arguments = value;
		}
	}

	public MonoBehaviour OnRelease_scriptWithMethodToInvoke
	{
		get
		{
			return onRelease_scriptWithMethodToInvoke;
		}
		set
		{
			onRelease_scriptWithMethodToInvoke = value;
		}
	}

	public string OnRelease_methodToInvoke
	{
		get
		{
			return onRelease_methodToInvoke;
		}
		set
		{
			onRelease_methodToInvoke = value;
		}
	}
	
	public object OnRelease_arguments
	{
		get
		{
			return onRelease_arguments;
		}
		set
		{
			onRelease_arguments = value;
		}
	}
	
	public MonoBehaviour OnReleaseOutside_scriptWithMethodToInvoke
	{
		get
		{
			return onReleaseOutside_scriptWithMethodToInvoke;
		}
		set
		{
			onReleaseOutside_scriptWithMethodToInvoke = value;
		}
	}
	
	public string OnReleaseOutside_methodToInvoke
	{
		get
		{
			return onReleaseOutside_methodToInvoke;
		}
		set
		{
			onReleaseOutside_methodToInvoke = value;
		}
	}

	public object OnReleaseOutside_arguments
	{
		get
		{
			return onReleaseOutside_arguments;
		}
		set
		{
			onReleaseOutside_arguments = value;
		}
	}
	
	/// <summary>
	/// Locking stops CheckInput from reading input but leaves isPress and the tracked finger
	/// unchanged, so a press that is active when the lock is set is still pending when it is
	/// lifted.
	/// </summary>
	public bool IsLock
	{
		get
		{
			return isLock;
		}
		set
		{
			isLock = value;
		}
	}	
}
