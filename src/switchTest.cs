/*
 * Keeps a running count of activated switches from string-parsed deltas, raising the object 100
 * units when the count reaches two and lowering it once the count drops below two.
 */
using UnityEngine;

public class SwitchTest : MonoBehaviour {
	 int   numberSwitchActivated ;
	bool isActivate = false;
	int qteNeedToActivate = 2;

	public void TranslationX(string inpulse)
	{
		transform.Translate(int.Parse(inpulse),0,0);
		
	}
	public void CheckNumberSwitch(string qte)
	{
		numberSwitchActivated += int.Parse(qte);
		if(numberSwitchActivated <=0)
		{
			numberSwitchActivated = 0;
		}
		if(isActivate == false)
		{
			// Activation needs an exact match, so a jump from 1 to 3 skips it.
			if(numberSwitchActivated == qteNeedToActivate)
			{
				isActivate = true;
				transform.Translate(0,100,0);
			}
		}
		else
		{
			if(numberSwitchActivated < qteNeedToActivate)
			{
				isActivate = false;
				transform.Translate(0,-100,0);
			}
		}
	}
}
