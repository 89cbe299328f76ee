/*
 * Declares a public Direction vector and a private Transform field, with no methods.
 */
using UnityEngine;

public class ObjectTranslate : MonoBehaviour {
	public Vector3 Direction;

	private Transform mRefTR;
}
