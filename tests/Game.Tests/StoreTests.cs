using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	static GameObject Card(string tab, int n)
	{
		return UiScene.Find("StoreScene/PanelManager/" + tab + "/Panel0" + n);
	}

	static int Brains
	{
		get { return ProgressionManager.Instance.MoneyDataInfo.BrainMoney; }
	}

	// With enough brains a shirt is bought (debited, equipped, saved), a tap unequips it and another equips it; too few brains are refused.
	[Fact]
	public void StoreSellsEquipsAndRefusesWhatIsTooDear()
	{
		Managers();
		ProgressionManager.Instance.MoneyDataInfo.BrainMoney = 60;
		UiScene.Open(ScreenManager.Screens.Store);
		WarningPopup popup = UiScene.store.popupBuy;
		Tap(UiScene.Find("StoreScene/Tabs/Onglet_shirt"), UiScene.cam);
		Tap(Card("PanelTShirt", 1), UiScene.cam);
		GameObject shirt = Card("panelTshirt_s", 1);
		Tap(shirt, UiScene.cam);
		Assert.Equal(WarningPopup.PopupType.BUY, popup.popupType);
		Tap(popup.btnYes, UiScene.cam);
		Host.RunSeconds(2f);
		AccessoryItem tee = AccessoryManager.Instance.GetAccessory("Tshirt_N");
		Assert.True(tee.mBought);
		Assert.Same(tee, AccessoryManager.Instance.ActiveShirt);
		Assert.Equal(10, Brains);
		Assert.Equal("x10", UiScene.store.brainNumber.Text);
		Tap(shirt, UiScene.cam);
		Assert.Null(AccessoryManager.Instance.ActiveShirt);
		Tap(shirt, UiScene.cam);
		Assert.Same(tee, AccessoryManager.Instance.ActiveShirt);

		Tap(UiScene.Find("StoreScene/Tabs/Onglet_umbrella"), UiScene.cam);
		Tap(Card("PanelAccessories", 1), UiScene.cam);
		Assert.Equal(WarningPopup.PopupType.GOBUYBRAIN, popup.popupType);
		Assert.Equal(0, ProgressionManager.Instance.GetPowerUpData(PowerUpData.Type.Mariachi).InStock);
		Assert.Equal(10, Brains);
		Host.Quit();

		Restart();
		Managers();
		Assert.True(AccessoryManager.Instance.GetAccessory("Tshirt_N").mBought);
		Assert.Equal("Tshirt_N", AccessoryManager.Instance.ActiveShirt.mName);
		Assert.Equal(10, Brains);
		Assert.Empty(Host.Exceptions);
	}

	// PanelManager: a press and a release on a shop with no cards yet do nothing.
	[Fact]
	public void AShopWithNoCardsTakesAPressAndARelease()
	{
		Managers();
		Host.Build(delegate { new GameObject("EmptyShop").AddComponent<Shop>(); });
		Input.SetMouseButton(0, true);
		Host.Frame();
		Input.SetMouseButton(0, false);
		Host.Frame();
		Assert.Empty(Host.Exceptions);
	}

	// A brain pack answered unpaid credits nothing; paid by the test's call it credits its brains and saves them.
	[Fact]
	public void BrainPackCreditsOnlyWhenPaid()
	{
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Managers();
		UiScene.Open(ScreenManager.Screens.Store);
		WarningPopup popup = UiScene.store.popupBuy;
		UiScene.Swipe(Card("PanelBrains", 1), -400, 0);
		Tap(Card("PanelBrains", 3), UiScene.cam);
		Host.RunSeconds(0.5f);
		Assert.Equal(Language.Get("STORE_FAILED"), popup.Definition.Text);
		Assert.Equal(0, Brains);
		Tap(popup.btnYes, UiScene.cam);

		Billing.AnswerPaidForTests(true);
		Tap(Card("PanelBrains", 3), UiScene.cam);
		Host.RunSeconds(0.5f);
		Assert.Equal(Language.Get("STORE_SUCCESS"), popup.Definition.Text);
		Assert.Equal(200, Brains);
		Assert.Equal(200, PreviewLabs.PlayerPrefs.GetInt("01335_0MB_"));
		Assert.Empty(Host.Exceptions);
	}

	// Store and AccessoryManager: a long-sleeve shirt costs 50 brains more, and it replaces the shirt worn while the hat stays on.
	[Fact]
	public void LongSleeveShirtCostsMoreAndReplacesTheShirtWorn()
	{
		Managers();
		AccessoryManager accessories = AccessoryManager.Instance;
		foreach (string item in new string[] { "Tshirt_N", "HatBomb" })
		{
			accessories.BuyAccessory(item);
			accessories.EquipAccessory(item);
		}
		ProgressionManager.Instance.MoneyDataInfo.BrainMoney = 120;
		UiScene.Open(ScreenManager.Screens.Store);
		Tap(UiScene.Find("StoreScene/Tabs/Onglet_shirt"), UiScene.cam);
		UiScene.Swipe(Card("PanelTShirt", 1), -400, 0);
		Tap(Card("PanelTShirt", 3), UiScene.cam);
		Tap(Card("panelTshirt_l", 1), UiScene.cam);
		Tap(UiScene.store.popupBuy.btnYes, UiScene.cam);
		Assert.Equal(20, Brains);
		Assert.Equal("Tshirt_L", accessories.ActiveShirt.mName);
		Assert.Equal("HatBomb", accessories.ActiveHat.mName);
		Assert.False(Card("panelTshirt_s", 1).GetComponent<PanelInfo>().isEquip);
	}

	// InAppPurchaseManager: Desert bought in the store and the 1500-brain pack ask for their own Android products, which the store honours.
	[Fact]
	public void StoreWorldAndLastPackMapToTheirProducts()
	{
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Billing.AnswerPaidForTests(true);
		Managers();
		UiScene.Open(ScreenManager.Screens.Store);
		Tap(Card("PanelBrains", 1), UiScene.cam);
		Host.RunSeconds(0.5f);
		Assert.True(ProgressionManager.Instance.DesertUnlock);
		Tap(UiScene.store.popupBuy.btnYes, UiScene.cam);
		UiScene.Swipe(Card("PanelBrains", 1), -3000, 0);
		Tap(Card("PanelBrains", 6), UiScene.cam);
		Host.RunSeconds(0.5f);
		Assert.Equal(1500, Brains);
	}
}
