using UnityEngine;

/// <summary>
/// Shared resources and flags of every scene; it sits on the persistent manager object, so
/// Reloadlevel set before a scene change is still there in the scene loaded.
/// </summary>
public class ResourceManager : MonoBehaviour
{
	private static ResourceManager instance;
	public static ResourceManager Instance { get { return instance; } }

	/// <summary>
	/// Link and picture of the Facebook post.
	/// </summary>
	public string mLink;
	public string mImageLink;

	/// <summary>
	/// Share of the camera's view left at the end of the end-level zoom.
	/// </summary>
	public float endLevelZoom = 0.7f;

	private bool reloadlevel = false;
	private Camera oZoomCamera;
	private float fZoomTo;

	/// <summary>
	/// True while a level is being played again: the HUD then lets the tutorial be skipped and the
	/// zombie skips its intro, which clears the flag.
	/// </summary>
	public bool Reloadlevel
	{
		get { return reloadlevel; }
		set { reloadlevel = value; }
	}

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		oZoomCamera = null;
		instance = null;
	}

	void Update()
	{
		// The zoom ends with the level, since its camera goes with the scene.
		if (oZoomCamera != null)
		{
			if (oZoomCamera.orthographic)
				oZoomCamera.orthographicSize = Mathf.Lerp(oZoomCamera.orthographicSize, fZoomTo, 2 * Time.deltaTime);
			else
				oZoomCamera.fieldOfView = Mathf.Lerp(oZoomCamera.fieldOfView, fZoomTo, 2 * Time.deltaTime);
		}
	}

	/// <summary>
	/// A new fade overlay; CameraFadeOutside places it over the screen and tweens the colour of its
	/// GUITexture. The caller destroys it.
	/// </summary>
	public GameObject AddCameraFade()
	{
		GameObject oFade = new GameObject("CameraFadeOutside");
		oFade.AddComponent<GUITexture>();
		oFade.AddComponent<CameraFadeOutside>();
		return oFade;
	}

	/// <summary>
	/// The pointer in screen pixels; on a device the first touch moves the mouse position.
	/// </summary>
	public Vector3 GetMousePosition()
	{
		return Input.mousePosition;
	}

	/// <summary>
	/// Closes the main camera in on the end of the level.
	/// </summary>
	public void AddEndLevelZoom()
	{
		oZoomCamera = Camera.main;
		if (oZoomCamera.orthographic)
			fZoomTo = oZoomCamera.orthographicSize * endLevelZoom;
		else
			fZoomTo = oZoomCamera.fieldOfView * endLevelZoom;
	}
}
