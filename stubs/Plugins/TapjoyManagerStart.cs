// Stands in for TapjoyManagerStart, the Tapjoy ads singleton: it shows no ad; each banner or promo it
// is asked for is logged, and bannerShown keeps whether the banner was last asked shown or hidden.
using UnityEngine;

public class TapjoyManagerStart : MonoBehaviour
{
	private static TapjoyManagerStart instance;
	public static TapjoyManagerStart Instance { get { return instance; } }

	public bool bannerShown;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		instance = null;
	}

	public void ShowBanner()
	{
		bannerShown = true;
		Debug.Log("Tapjoy: ShowBanner");
	}

	public void HideBanner()
	{
		bannerShown = false;
		Debug.Log("Tapjoy: HideBanner");
	}

	public void ShowPromo()
	{
		Debug.Log("Tapjoy: ShowPromo");
	}
}
