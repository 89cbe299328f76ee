/*
 * A panel carousel of store items: ForceStart(false) finds Panel01 onward, and AddItems fills
 * parallel name and cost lists in slot order. A release opens the item only when no buy popup is
 * shown, the release did not end a drag, and the panel is the centered one.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shop : PanelManager {
	
	private List<string> aShopItems = new List<string>();
	private List<int> aShopCost = new List<int>();
	public bool isActivate = false;
	
	private void Start() {
		ForceStart(false);
	}

	public override void PanelSelect(int nShop) {
		
		// nShop is the 1-based panel number, as is CurrentIndex, so aPanel[nShop-1] is its slot.
		if(!StoreScene.Instance.popupBuy.isShow && !bHaveScroll() && nShop == CurrentIndex) {
			ShowItem(nShop,aPanel[nShop-1].transform);
		}
	}
	
	private void ShowItem(int nShop, Transform tPanel) {
		StoreScene.Instance.ShowItem(aShopItems[nShop-1],aShopCost[nShop-1]);
 	}
	
	public void AddItems(string oToAdd, int ii_cost) {
		aShopItems.Add(oToAdd);
		aShopCost.Add(ii_cost);
	}
	
	public void resetPanel() {
		SetEvent();
	}
	
	public override void CurrentFocus(int _newIndex) {
		if(isActivate) {
			// _newIndex is a 0-based slot here.
			AccessoryLinkerShop.Instance.SetActiveParts(aShopItems[_newIndex]);
		}
	}
	
	public void ForceInitialize() {
		Initialize();
	}
	
	public override void IsActivate(bool _IsActivate) {
		isActivate = _IsActivate;
	}
	
	/// <summary>
	/// Mutes the carousel while the buy popup is shown.
	/// </summary>
	public override void PlaySound() {
		if(!StoreScene.Instance.popupBuy.isShow) {
			base.PlaySound();
		}
	}
}
