/*
 * Sets scale at Start to 0.9 times HUD orthographic size over 360; size 360 gives 0.9.
 */
using UnityEngine;

public class mariachiAdjustSize : MonoBehaviour {
	// Use this for initialization
	void Start () {
		this.gameObject.transform.localScale = new Vector3(.9f,.9f,.9f)/(360/HudManager.Instance.HudCamera.orthographicSize);
	}
	

}
