/*
 * Serializable data record holding an accessory's name, money cost, type and texture.
 */
using UnityEngine;

[System.Serializable]
public class Accessory
{
	public string mName;
	public int mMoneyCost;
	public AccessoryManager.mTYPE mType;
	public Texture mAccessoryTexture;
}
