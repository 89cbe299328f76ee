/*
 * Holds two money balances, zeroed by Init and replaced by Load; the setters store any value,
 * negatives included.
 */
using UnityEngine;

public class MoneyData : ScriptableObject
{
	int mi_brainMoney;
	int mi_fuelMoney;

    public int BrainMoney
    {
        get
        {
            return mi_brainMoney;
        }
        set
        {
            mi_brainMoney = value;
        }
    }

    public int FuelMoney
    {
        get
        {
            return mi_fuelMoney;
        }
        set
        {
            mi_fuelMoney = value;
        }
    }

	// Use this for initialization
	public void Init ( )
	{
	    mi_brainMoney = 0;
        mi_fuelMoney = 0;
	}

	public void Load(int ii_brainMoney , int ii_fuelMoney)
	{
	    mi_brainMoney = ii_brainMoney;
        mi_fuelMoney = ii_fuelMoney;
	}
}
