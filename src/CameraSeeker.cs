/*
 * Slides the camera sideways to follow where a target appears on screen, and adds a decaying
 * vertical shake on request. Each Update maps the target's screen x to a goal x between
 * minRotationValue and maxRotationValue. It steps a stored position toward that goal by at most
 * cameraSpeed, then eases toward the step with Lerp. The shake offset is added to the transform
 * only after that, so it never enters the stored position and cannot build up across frames.
 */
using UnityEngine;
using System.Collections;

public class CameraSeeker : MonoBehaviour {
	
	private static CameraSeeker instance;  
	public GameObject target;
	public float minRotationValue = -.3f, maxRotationValue = .3f;
	public float cameraSpeed = .1f;
	private Vector3 targetPosition;
	private float screenWidth;
	private float rotationPercentage;
	private Camera oCamera;
    private Vector3 positionTo = new Vector3(0, 0, 0);
    private Vector3 currentPosition = new Vector3(0, 0, 0);
	private Hashtable iTweenEffect = new Hashtable();
    private bool mShakeIsActive;
    private bool mShakeIsUp;
    private float mCurrentShake;
	
	// Getter and setter
    public static CameraSeeker Instance
	{
		get
		{
			return instance;
		}
	}
	public GameObject Target
    {
		set {
			target = value;
		}
		get {
			return target;
		}
	}
	
	void Awake()
	{
		instance = this; 
		screenWidth = Screen.width;
		oCamera = gameObject.GetComponent<Camera>(); 
        mTransform = transform;
        mMyPosition = mTransform.position;
	}
	
    private Vector3 mMyPosition = Vector3.zero;
    void Update()
    {
        //position camera
        positionTo = CheckAngle();
        currentPosition = mMyPosition; 
        // The step starts from the stored x and snaps to the goal if it would pass it. For
        // example, stored 0, goal 0.05 and speed 0.1 give 0.05, not 0.1.
        if (positionTo.x > currentPosition.x){
            currentPosition.x += cameraSpeed;
            if(positionTo.x <= currentPosition.x){
                currentPosition.x = positionTo.x;
            }
        } else if (positionTo.x < currentPosition.x){
            currentPosition.x -= cameraSpeed;
            if(positionTo.x >= currentPosition.x){
                currentPosition.x = positionTo.x;
            } 
        } 

        // Covers the fraction 5 × deltaTime of the remaining gap each frame, about 8% at 60 fps,
        // so motion eases out as it nears the goal.
        mMyPosition = Vector3.Lerp(mMyPosition, currentPosition, 5 * Time.deltaTime); 
        mTransform.position  = mMyPosition; 

        //shake camera
        if (mShakeIsActive)
        {
            // Alternates the sign every frame. The first frame after a start offsets by
            // +amplitude, the next by −amplitude, and the amplitude then shrinks by
            // mShakeIncrement. When it reaches zero, the offset is zeroed and the shake ends.
            if (mShakeIsUp)
            {
                mShakeEffect.y = -mCurrentShake;
                mCurrentShake -= mShakeIncrement;
                mShakeIsUp = false;
            }
            else
            {
                mShakeEffect.y = mCurrentShake;
                mShakeIsUp = true;
            }
            if (mCurrentShake <= 0.0f)
            {
                mShakeIsActive = false;
                mShakeEffect.y = 0.0f;
            }
            mTransform.position += mShakeEffect;
        }
    }
    private float mShakeIncrement = 0.005f;
    private Vector3 mShakeEffect = Vector3.zero;
    /// <summary>
    /// A call during a running shake restarts it at the new amplitude.
    /// </summary>
    public void StartCameraShake(float mMagnitude)
    {
        mShakeIsActive = true;
        mShakeIsUp = false;
        // A magnitude of 1 gives an amplitude of 0.02, which loses 0.005 every second frame.
        mCurrentShake = mMagnitude/50.0f;
    }
	
	void OnDestroy()
	{ 
		iTween.Stop (gameObject);
    	iTweenEffect.Clear ();
		// Destroys the followed target object along with this camera.
		Destroy(target); 
    	instance = null; 
		target = null; 
		oCamera = null;
		iTweenEffect = null;
		minRotationValue = 0.0f;
		maxRotationValue = 0.0f;
		cameraSpeed = 0.0f;
		screenWidth = 0.0f;
		rotationPercentage = 0.0f;
		targetPosition = Vector3.zero;
		positionTo = Vector3.zero;
		currentPosition = Vector3.zero;
	}
	
    private Transform mTransform;
    Vector3 CheckAngle()
    {
        if (Target != null)
        {
            targetPosition = oCamera.WorldToScreenPoint(Target.transform.position);
            // screenWidth is read once in Awake. For example, with a width of 800 and the target
            // at screen x 200, the percentage is 0.25, giving a goal of −0.3 + 0.6 × 0.25 = −0.15.
            rotationPercentage = targetPosition.x / screenWidth;
            targetPosition.x = minRotationValue + (maxRotationValue - minRotationValue) * rotationPercentage;
            targetPosition.z = mTransform.position.z;
            targetPosition.y = mTransform.position.y;
            return targetPosition;
        }

        // Only the x of the result is used, so without a target the camera eases back to x 0.
        return Vector3.zero;

    }
	
}
