// Stands in for TapjoyManagerStart, the Tapjoy ads singleton: it shows no ad; each banner or promo it
// is asked for is only logged.
using UnityEngine;

public class TapjoyManagerStart : MonoBehaviour
{
	private static TapjoyManagerStart instance;
	public static TapjoyManagerStart Instance { get { return instance; } }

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
		Debug.Log("Tapjoy: ShowBanner");
	}

	public void HideBanner()
	{
		Debug.Log("Tapjoy: HideBanner");
	}

	public void ShowPromo()
	{
		Debug.Log("Tapjoy: ShowPromo");
	}
}
