/*
 * Sets the text from the FREE_TITLE language key and places the object so its x matches the world
 * point 1/15 of the screen width in from targetCam's right edge, keeping y and z.
 */
using UnityEngine;

public class StartPosition : MonoBehaviour {
	public Camera targetCam;
	public SpriteText oText;
	
	private bool bSet = false;
	
	// Update is called once per frame
	void Update () {
		if(!bSet) {
			oText.Text = Language.Get("FREE_TITLE");
			setPos();
		}
	}
	
	private void setPos() {
		// Integer division: a 1500-pixel-wide screen gives screen x 1400.
		transform.position = new Vector3(targetCam.ScreenToWorldPoint(new Vector3(Screen.width-Screen.width/15, 0.0f, 0.0f)).x ,transform.position.y,transform.position.z);
	}
}
