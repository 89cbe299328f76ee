using UnityEngine;

// this script is to control camera related effect
public class CameraEffect : MonoBehaviour
{
	private static CameraEffect instance;
	public GameObject refBloodHurt;
	private GameObject oBloodHurt;
	 
	// Use this for initialization
	void Start ()
	{
		instance = this;
	}
	
	void OnDestroy(){ 
  		instance = null;
		oBloodHurt = null; 
		refBloodHurt = null;
	}
	
	public void BloodHurt () 
	{
		if(oBloodHurt) return;
		oBloodHurt = Instantiate(refBloodHurt, Vector3.zero, Quaternion.identity) as GameObject;
		oBloodHurt.transform.parent = transform; 
		oBloodHurt.transform.localPosition = Vector3.zero; 
		// The blood overlay stays for 2.5 seconds before the level ends as failed; a call while it
		// shows adds neither a second overlay nor a second end.
		Invoke("EndLevel", 2.5f);
	}
	
	// Remove the blood effect and end the level as failed
	void EndLevel ()
	{ 
		Destroy(oBloodHurt); 
		LevelEngine.Instance.EndLevel(false);
	}
	
	public static CameraEffect Instance
	{
		get {
			return instance;
		}
	}
	
}
