using UnityEngine;

public class ObjectRotate : MonoBehaviour {
	public Vector3 Direction;
	
	private Transform mTransform;
	
	void Awake () {
		//Setup Reference Variable
		mTransform = transform;
	}
	
	/// <summary>
	/// Direction is applied as degrees per frame, so the spin speed follows the frame rate.
	/// </summary>
	void Update () {
		//Rotate Object based on set Direction
		mTransform.Rotate(Direction);
	}
}
