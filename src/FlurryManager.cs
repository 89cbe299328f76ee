/*
 * Starts an analytics session with the Android key when the component starts and ends it on
 * destroy; only that key is passed.
 */
using UnityEngine;


public class FlurryManager : MonoBehaviour {

	public string mANDROID_API_KEY = "YOUR_FLURRY_ANDROID_API_KEY";
	public string mIOS_API_KEY = "YOUR_FLURRY_IOS_API_KEY";

	void Start () {
		FlurryAgent.Instance.onStartSession(mANDROID_API_KEY);
	}

	void OnDestroy(){
		FlurryAgent.Instance.onEndSession();
	}
}
