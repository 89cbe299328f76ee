/*
 * Keeps one static instance that posts a fixed status through TwitterAndroid, or opens the login
 * dialog instead when not logged in. A successful login sets a flag, and Update then posts once on
 * the next frame and clears the flag.
 */
using UnityEngine;

public class TwitterManager : MonoBehaviour
{
    private static TwitterManager mInstance;
    private bool bHaveToPost = false;
	public static TwitterManager Instance
    {
        get
        {
            return mInstance;
        }
    }
	void Awake()
    {
        if (mInstance == null)
        {
            mInstance = this;
        }
        else
        {
            // The extra instance is only logged; it keeps running but never replaces mInstance.
            Debug.LogError("More than one instance of a singleton created.");
            return;
        }
    }
    void OnDestroy()
    {
        if (mInstance == this)
            mInstance = null;
    }
    void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{
        if (bHaveToPost)
        {
            bHaveToPost = false;
            postUpdate();
        }
	}
	
	protected void OnEnable()
	{
		// Paired with the unsubscribe in OnDisable, so a disabled manager receives no login
		// events.
		TwitterAndroidManager.loginDidSucceedEvent += loginDidSucceedEvent;
	}
	
	
	protected void OnDisable()
	{
		TwitterAndroidManager.loginDidSucceedEvent -= loginDidSucceedEvent;	
	}
	
	public void postUpdate()
	{
		if( TwitterAndroid.isLoggedIn() )
		{
			string twitText = "I Text some crap from ANDROID";
			TwitterAndroid.postUpdate(twitText);
		}
		else
		{
			TwitterAndroid.showLoginDialog();
		}
	}
	
	void loginDidSucceedEvent( string username )
	{
		Debug.Log("Successfully logged in to Twitter");
		bHaveToPost = true;
	}
}
