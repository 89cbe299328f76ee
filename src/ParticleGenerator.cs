/*
 * Names three effects by string keys. getBlood, getDissassemble and getSelected hand out these
 * keys, and callers such as JointDetector pass one back to setParticle, together with a target
 * object, a velocity and a height offset.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleGenerator : MonoBehaviour {
	private const string FX_BLOOD = "blood";
	private const string FX_DISSASSEMBLE = "dismember";
	private const string FX_SELECTED = "selected";
	
	public GameObject FX_BloodSplat;
	public GameObject FX_Disassemble;
	public GameObject FX_Selected;
		
	private ParticleEmitter oTempEmiter;
	private static Dictionary<string, int> fxIndexMap;
	
	/// <summary>
	/// A key that is not one of the three constants matches no case and does nothing.
	/// </summary>
	public void setParticle (string sFX, GameObject mRef, Vector3 vWorldVelocity, float nAjustHeight){
		switch(sFX){
			case FX_BLOOD:{
			}break;
			case FX_DISSASSEMBLE:{
			}break;
			case FX_SELECTED:{
			}break;
		}
	}
	
	public string getBlood (){
		return FX_BLOOD;
	}
	
	public string getDissassemble (){
		return FX_DISSASSEMBLE;
	}
	
	public string getSelected (){
		return FX_SELECTED;
	}
	
}
