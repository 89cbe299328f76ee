using UnityEngine;


/// <summary>
/// Moves a border sprite just outside a 4:3 play area centred on x = 0; its side follows the sign
/// of its starting x.
/// </summary>
public class BlackBorder : MonoBehaviour {
	
	private Camera hudCamera;
	private void Start() {		
		hudCamera = HudManager.Instance.hudCamera;
		
		// get the size of the level and move the border to the right place
		setBorder();
	}
	
	// Destroy all resources associated with this instance
	private void OnDestroy()
	{
		hudCamera = null;
	}
	
	private void setBorder() {
	    float worldScreenBottom = hudCamera.ScreenToWorldPoint(Vector3.zero).y;
		float worldScreenTop = hudCamera.ScreenToWorldPoint(new Vector3(0, hudCamera.pixelHeight, 0)).y;
	    float worldScreenHeight = worldScreenTop - worldScreenBottom;
	    // Example: a world height of 6 gives a width of 8, so a 2-wide border is centred at x =
	    // ±5.
	    float worldWidth = (worldScreenHeight / 3) * 4;
	    Vector3 borderPosition = transform.position;
	    float borderWidth = renderer.bounds.size.x;
	    if(transform.position.x < 0) {
	      borderPosition.x = -(worldWidth / 2) - (borderWidth / 2);
	    } else  {
	      borderPosition.x = (worldWidth / 2) + (borderWidth / 2);
	    }
	    transform.position = borderPosition;
  	}
}
