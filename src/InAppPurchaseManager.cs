using UnityEngine;

/// <summary>
/// The game's side of the store: Purchase takes a store item ("200", "600", "950", "1500",
/// "Desert", "Bayou"), asks the billing plug-in for its product, and answers the page that asked
/// (StoreScene or LevelSelectorScreen) through its purchase callbacks. Only a successful purchase
/// unlocks a world or credits brains, and the pages do that themselves.
/// </summary>
public class InAppPurchaseManager : MonoBehaviour
{
	private static InAppPurchaseManager instance;
	public static InAppPurchaseManager Instance { get { return instance; } }

	// The page waiting behind its loading screen for the answer.
	private MonoBehaviour oAskingPage;

	public bool GotInternet
	{
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}

	public bool ShopAvailable
	{
		get { return Billing.BillingSupported; }
	}

	void Awake()
	{
		instance = this;
		Billing.purchaseSucceededEvent += purchaseSucceeded;
		Billing.purchaseFailedEvent += purchaseFailed;
		Billing.purchaseCancelledEvent += purchaseCancelled;
	}

	void OnDestroy()
	{
		Billing.purchaseSucceededEvent -= purchaseSucceeded;
		Billing.purchaseFailedEvent -= purchaseFailed;
		Billing.purchaseCancelledEvent -= purchaseCancelled;
		oAskingPage = null;
		instance = null;
	}

	/// <summary>
	/// Only the store and the world map sell, so the open page tells which one asked.
	/// </summary>
	public void Purchase(string item)
	{
		if (ScreenManager.Instance.ActiveScreen == ScreenManager.Screens.Store.ToString() + "Scene")
			oAskingPage = StoreScene.Instance;
		else
			oAskingPage = LevelSelectorScreen.Instance;

		Billing.purchaseProduct(GetProductID(item));
	}

	/// <summary>
	/// The Android product ids, as the pages' purchase callbacks test them.
	/// </summary>
	private string GetProductID(string item)
	{
		switch (item)
		{
			case "200":		return "com.lanritra.zombro200";
			case "600":		return "com.lanritra.zombro600";
			case "950":		return "com.lanritra.zombro950";
			case "1500":	return "com.lanritra.brains1500";
			case "Desert":	return "com.lanritra.zombro.desert";
			case "Bayou":	return "com.lanritra.zombro.bayou";
		}
		return item;
	}

	void purchaseSucceeded(string productID)
	{
		oAskingPage.SendMessage("purchaseSuccessfulANDROID", productID);
	}

	void purchaseFailed(string message)
	{
		oAskingPage.SendMessage("purchaseFailed", message);
	}

	void purchaseCancelled(string message)
	{
		oAskingPage.SendMessage("purchaseCancelled", message);
	}
}
