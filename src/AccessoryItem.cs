/*
 * Plain data record for a shop entry: it has the same fields as Accessory plus a bought flag, a
 * shirt sleeve size and a shop category.
 */
using UnityEngine;

public class AccessoryItem
{
    public enum mSHIRT_SIZE
    {
        NO_ARM,
        SMALL_ARM,
        LONG_ARM
    };

    public enum mSHOP_CATEGORY
    {
        SHIRT, 
        ACCESSORY
    };

   	public string mName;
	public int mMoneyCost;
	public AccessoryManager.mTYPE mType;
    public bool mBought;
	public Texture mAccessoryTexture;
    public mSHIRT_SIZE mShirtSize;
    public mSHOP_CATEGORY mShopCategory;
}
