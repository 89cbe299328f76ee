/*
 * Drives a drag-to-throw aim. SetInitialPosition records the start point and the callback object,
 * and places the target marker. DetectClick begins aiming when input lands within touchRadius of
 * that start. Aim is then called repeatedly: while input is present, it turns the marker toward
 * the drag, sets fBlend from the drag length and updates the jump blend and the trajectory
 * preview. When the input reads as Vector3.zero, Aim hides the marker and sends the impulse to the
 * callback.
 */
using UnityEngine;
using System;



public class AimingCtrl : MonoBehaviour
{
	public float touchRadius = 50;

	float maxDist = 150f;

	Rect _touchZone;

	public Transform targetRef = null;

	public float MinAngle = 225;
	public float MaxAngle = 315;

	int _fingerId;

	public float throwImpulse = 30f;

	Vector3 initialPosition;
	Vector3 touchingPosition;
	Vector3 lastTouchingPosition;
	Vector3 touchPosition;

	public float nAddedImpulse = 1;

	public GameObject trajectoryRef;

	float minDist;

	public float fBlend = 0;

	public Vector3 impulseVector;

	public Vector3 throwVector;

	public Vector3 targetPosition;

	ZombieCtrlBase oRefCallback;

	Transform oObjRef;

	public float nBulletTimerTodo = 20f;

	float nAddedY = 0;

	private Trajectory oTrajectoryRef = null;

	void OnDestroy()
	{
		targetRef = null;
	}

	void Awake()
	{
		oTrajectoryRef = gameObject.GetComponent<Trajectory>();
	}

	float rotationAngle;

	/// <summary>
	/// Must run before Aim or Throw, which use the callback and the transform stored here; z is
	/// zeroed so the start point lies in the z=0 plane.
	/// </summary>
	public void SetInitialPosition(Vector3 _position, Vector3 _Targetposition, ZombieCtrlBase _Callback)
	{
		initialPosition = _position;
		
		initialPosition.z = 0;

		targetPosition = _Targetposition;
		targetPosition.y += nAddedY;
		targetRef.position = targetPosition;
		
		oRefCallback = _Callback;

		oObjRef = oRefCallback.gameObject.transform;
	}

	public void Aim()
	{
		CharacterSwitcher.Instance.ZombieLegs_scriptRef.PrepareToJump();
		touchingPosition = GetTouchingPosition();
		// Vector3.zero stands for no input, so a zero reading ends the aim and triggers the throw.
		if (!touchingPosition.Equals(Vector3.zero))
		{	
			lastTouchingPosition = touchingPosition;

			targetPosition = oObjRef.position;
			targetPosition.y += nAddedY;
			
			targetRef.position = targetPosition;
			
			SetAngle();
		}
		else
		{
			showTarget(false);
			Throw();
		}
	}

	void Throw()
	{
		// The marker's local up points along the drag, so this gives the throw direction;
		// throwImpulse 30 with fBlend 0.5 and nAddedImpulse 1 gives a magnitude of 30*1.5=45.
		throwVector = targetRef.rotation * Vector3.up;
		throwVector.Normalize();
		impulseVector = throwVector*(throwImpulse*(fBlend + nAddedImpulse));
		oRefCallback.Throw(impulseVector);
	}

	public bool DetectClick()
	{
		touchPosition = GetTouchedPosition();
		if (!touchPosition.Equals(Vector3.zero) && Vector3.Distance(touchPosition,initialPosition)<=touchRadius)
		{
			showTarget (true);
			return true;
		}
		else
		{
			return false;
		}
	}

	private Vector3 GetTouchedPosition()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(Input.touchCount > 0 || DynamicTutorialManager.Instance.canJumpAutoPilot())
				return DynamicTutorialManager.Instance.oTargetReference();
			
				return Vector3.zero;
		}
		else
		{
			if(Input.GetMouseButton(0)|| DynamicTutorialManager.Instance.canJumpAutoPilot())
				return DynamicTutorialManager.Instance.oTargetReference();
			
				return Vector3.zero;
		}
	}
	
	private Vector3 GetTouchingPosition()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(Input.touchCount > 0 || DynamicTutorialManager.Instance.canJumpAutoPilot())
				return DynamicTutorialManager.Instance.oTargetReference();
			
				return Vector3.zero;
		}
		else
		{
			if(Input.GetMouseButton(0)|| DynamicTutorialManager.Instance.canJumpAutoPilot())
				return DynamicTutorialManager.Instance.oTargetReference();
			
				return Vector3.zero;
		}
	}

	void SetAngle()
	{
		float x = lastTouchingPosition.x - initialPosition.x;
		float y = lastTouchingPosition.y - initialPosition.y;

		float r = Mathf.Atan2(y, x);
		float limitedAngle = r * Mathf.Rad2Deg;

		// Atan2 yields -180 to 180 degrees, and negative values are shifted into 0 to 360, so a
		// straight-down drag of -90 becomes 270.
		rotationAngle = limitedAngle < 0? 360f + (limitedAngle % 360f) : limitedAngle % 360f;

		targetRef.rotation = Quaternion.identity;
		// Subtracting 90 aligns local up with the drag, because 0 degrees points along x; 270
		// rotates the marker 180 so up points down.
		targetRef.Rotate(Vector3.forward, rotationAngle - 90);

		SetDistance(Vector3.Distance(lastTouchingPosition, initialPosition));	

		SetBullets();
	}

	void SetBullets()
	{
		oTrajectoryRef.setTrajectory(oRefCallback.mRefTr, rotationAngle, throwImpulse*(fBlend + nAddedImpulse));
	}

	void SetDistance(float currentDistance)
	{
		// A linear ramp clamped to 0..1: with minDist 0 and maxDist 150, a 75-unit drag gives 0.5.
		if(currentDistance <= minDist)
		{
			fBlend = 0;
		}
		else if(currentDistance >= maxDist)
		{
			fBlend = 1.0f;
		}
		else
		{
			fBlend = 1.0f*(currentDistance - minDist)/(maxDist - minDist);
		}
		CharacterSwitcher.Instance.ZombieLegs_scriptRef.BlendJump(fBlend);
	}


	public void showTarget(bool show)
	{
		oTrajectoryRef.showTarget(show);
	}

}
