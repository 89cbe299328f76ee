/*
 * Holds scene references to accessory, t-shirt, credits and world objects as a scene singleton.
 * Awake stores the latest instance in a static field that Instance returns, and OnDestroy clears
 * it and drops the references. GetObjectByName maps an item name string to one of the accessory or
 * t-shirt fields. Callers reaching Instance before Awake or after OnDestroy get null.
 */
using UnityEngine;

/// <summary>
/// logo, tshirt cue, name, credits
/// </summary>
public class RefAccessories : MonoBehaviour {

	/**
	 * Member
	 */
	
	// Instance
	private static RefAccessories instance;

	// Avar
	public GameObject defaultTshirtNoArm;
	public GameObject defaultTshirtNormal;
	public GameObject defaultTshirtLong;
	
	public GameObject bandana;
	public GameObject basketBall;
	public GameObject bomb;
	public GameObject bowlingBall;
	public GameObject boxing;
	public GameObject goggles;
	public GameObject Radish;
	public GameObject Backpack1;
	public GameObject brain;
	public GameObject jerrican;
	public GameObject mariachi;
	
	// Credits
	public GameObject	crewName;
	public GameObject	groupName;
	public GameObject	logoGaldavo;
	public GameObject	logoLanriTra;
	public GameObject	creditsEnd;
	
	public GameObject FreeBrain;
	
	public GameObject mo_worldDesert;
	public GameObject mo_worldBayou;
	
	/**
	 * Unity Method
	 */
	
	// Awake
	void Awake()
	{
		instance = this;
	}
	
	void OnDestroy()
	{
		instance = null;
		
		defaultTshirtNoArm = null;
		defaultTshirtNormal = null;
		defaultTshirtLong = null;
		
		bandana = null;
		basketBall = null;
		bomb = null;
		bowlingBall = null;
		boxing = null;
		goggles = null;
		Radish = null;
		Backpack1 = null;
		brain = null;
		jerrican = null;
		mariachi = null;
		
		crewName = null;
		groupName = null;
		logoGaldavo = null;
		logoLanriTra = null;
		creditsEnd = null;
		
		FreeBrain = null;
	}
	
	/**
	 * Public Method
	 */

	public static RefAccessories Instance{
		get {
			return instance;
		}
	}
		
	/// <summary>
	/// Matching is exact and case-sensitive. A name with no case, including null, returns null, and
	/// so does a matched field left unassigned in the inspector. Several fields, such as brain,
	/// jerrican, mariachi and FreeBrain, have no name mapped here.
	/// </summary>
	public GameObject GetObjectByName( string si_nameToCompare )
	{
		GameObject	oReturn = null;
		switch( si_nameToCompare )
		{
		case "Google":
			oReturn = goggles;
			break;
		case "HatBasket":
			oReturn = basketBall;
			break;
		case "HatBomb":
			oReturn = bomb;
			break;
		case "HatBownling":
			oReturn = bowlingBall;
			break;
		case "HatJapanBandana":
			oReturn = bandana;
			break;
		case "HatRadish":
			oReturn = Radish;
			break;
		case "PantBoxer":
			oReturn = boxing;
			break;
		case "NoArm":
			oReturn = defaultTshirtNoArm;
			break;
		case "Normal":
			oReturn = defaultTshirtNormal;
			break;
		case "Long":
			oReturn = defaultTshirtLong;
			break;
		case "Backpack1":
			oReturn = Backpack1;
			break;
		default:
			break;
		}
		return oReturn;
	}
}
