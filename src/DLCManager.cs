/*
 * Holds a static reference to the last awakened instance, which is cleared whenever any instance
 * is destroyed.
 */
using UnityEngine;

public class DLCManager : MonoBehaviour {
	static DLCManager instance;
	void Start()
	{
	}
	void Awake ( ) {
        instance = this;
    }

    public static DLCManager Instance {
		get {
            return instance;
        }
    }

	
	public void OnDestroy () {
        instance = null;
    }
}
