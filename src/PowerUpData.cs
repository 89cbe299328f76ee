/*
 * Keeps a power-up's type and count in stock: Init zeroes the stock and sets the type, Load
 * restores only the count, and the InStock setter logs every change.
 */
using UnityEngine;

public class PowerUpData : ScriptableObject {
	int mi_inStock;
	
	public enum Type {
        Mariachi = 0,
        Count
    }
    Type type;
	// Use this for initialization
	public void Init (Type ie_type) {
        mi_inStock = 0;
        PowerType = ie_type;
        
    }
	
	public void Load(int ii_inStock){
		mi_inStock = ii_inStock;
	}
	
	public int InStock {
        get {
            return mi_inStock;
        }
        set {
            mi_inStock = value;
			Debug.Log("mariachi : "+mi_inStock);
        }
    }
	
	public Type PowerType {
        get {
            return type;
        }
        set {
            type = value;
        }
    }
	
	/// <summary>
	/// Undefined ids fall back to Mariachi. Count is defined as 1, so GetType(1) returns Count.
	/// </summary>
	public static Type GetType ( int ii_typeID ){
	    Type il_type = Type.Mariachi;
	    if ( System.Enum.IsDefined( typeof( Type ), ii_typeID ) ) {
			il_type = ( Type )System.Enum.Parse( typeof( Type ), System.Enum.GetName( typeof( Type ), ii_typeID ) );
        }
        return il_type;
	}
}
