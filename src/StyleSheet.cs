using UnityEngine;

/// <summary>
/// Layout values of a UI object, set by the screens per item and per screen size (the "HACK
/// RESOLUTION" blocks): margins, the screen height the layout was made for, the camera that
/// shows the object and its depth order (the selected store tab gets -1, the others 1).
/// </summary>
public class StyleSheet : MonoBehaviour
{
	public Camera oCamera;
	public float CompareHeightValue;
	public float margin_top;
	public float margin_bottom;
	public float margin_left;
	public int zIndex;
	public float ObjectHeight;
}
