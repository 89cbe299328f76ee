using UnityEngine;

/// <summary>
/// What a card of the level list or of the store shows and sells. levelTitle (Polaroid/LevelTitle)
/// and m_EquipLock (Polaroid/logoLvl) are wired in the card prefabs; the screens fill the rest.
/// </summary>
public class PanelInfo : MonoBehaviour
{
	public SpriteText levelTitle;
	public PackedSprite m_EquipLock;
	// Price tag of an item not bought yet; destroyed once it is.
	public GameObject bonusLogo;
	public GameObject bonusNumber;
	public bool isEquip;
	public bool isBuy;
	public AccessoryManager.mTYPE accessoryType;
	public string ms_name;
	public int cost;
}
