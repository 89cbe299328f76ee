using UnityEngine;

/// <summary>
/// Back button of a level list: a tap returns to the page open before, unless isLock is set (the
/// list sets it once a level is loading).
/// </summary>
public class BackBtn : MonoBehaviour
{
	public bool isLock;
	public Camera oCamera;

	void Start()
	{
		EventManager.Instance.AddEvent(gameObject, EventManager.InputType.ON_RELEASE, this, "Back", null, oCamera);
	}

	void OnDestroy()
	{
		oCamera = null;
	}

	void Back()
	{
		if (!isLock)
		{
			if (AudioManager.Instance)
			{
				AudioManager.Instance.PlaySFX(AudioManager.SoundID.SFX_ZOMB_DISMEMBER, Vector3.zero, AudioManager.SoundCategories.SFX_ZOMBIE_MOVEMENTS);
			}
			ScreenManager.Instance.PreviousPage();
		}
	}
}
