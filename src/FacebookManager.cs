/*
 * A singleton that posts the current level and score through the Android Facebook plugin.
 * PostScoreUpMessage posts at once when a session is valid; otherwise it stores the score and
 * opens the login dialog. A successful login sets bHaveToPost, and Update then posts the stored
 * score with PostScoreUpMessageONLOG. The plugin events are attached in OnEnable and detached in
 * OnDisable.
 */
using UnityEngine;

public class FacebookManager : MonoBehaviour
{
    private static FacebookManager mInstance;

    public static FacebookManager Instance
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
            // A second instance only logs this error. It neither replaces the stored reference nor
            // destroys itself.
            Debug.LogError("More than one instance of a singleton created.");
        }
    }

    protected void OnEnable()
    {
        FacebookAndroidManager.authDidSucceedEvent += authDidSucceedEvent;
        FacebookAndroidManager.dialogDidSucceedEvent += dialogDidSucceedEvent;
    }
    protected void OnDisable()
    {
        FacebookAndroidManager.authDidSucceedEvent -= authDidSucceedEvent;
        FacebookAndroidManager.dialogDidSucceedEvent -= dialogDidSucceedEvent;
    }
    /*** Facebook callbacks ***/
    void authDidSucceedEvent()
    {
        Debug.Log("Successfully logged in to Facebook");
        bHaveToPost = true;
    }
    void dialogDidSucceedEvent(string dialog)
    {
        Debug.Log("Successfully posted a dialog");
    }
	private bool bHaveToPost =false;
	private int mSaveScore = 0;
    
    void OnDestroy()
    {
        mInstance = null;
    }

    void Update()
    {
		if(bHaveToPost==true)
		{
			// The flag is cleared before posting, so each login triggers at most one post, even if
			// the session then turns out to be invalid.
			bHaveToPost=false;
			PostScoreUpMessageONLOG(mSaveScore);
		}
    }

    public void PostScoreUpMessage(int mTotalScore)
    {
        if (FacebookAndroid.isSessionValid())
        {
			// The " 0" is always inserted. City "X" with level 3 gives "X 03", and level 12 gives
			// "X 012".
			string mLevelName = Scenes.GetCity() + " 0" + Scenes.mi_currentLevel.ToString();
			string mLevelUpMessage =Language.Get("FACEBOOK_POST_1")+ " "+mLevelName+" "+Language.Get("FACEBOOK_POST_2")+" "+mTotalScore+" "+Language.Get("FACEBOOK_POST_3");
			FacebookAndroid.showPostMessageDialogWithOptions(ResourceManager.Instance.mLink, "Zombro", ResourceManager.Instance.mImageLink, mLevelUpMessage);
			// The achievement is counted when the dialog is opened, not when dialogDidSucceedEvent
			// reports a completed post.
			AchievementManager.Instance.ValidateEvent (Achievement.Type.FACEBOOK_POST);
        }else
		{
			mSaveScore = mTotalScore;
			FacebookAndroid.showLoginDialog(); 			
		}
    }
    public void PostScoreUpMessageONLOG(int mTotalScore)
    {
		if (FacebookAndroid.isSessionValid())
		{
			string mLevelName = Scenes.GetCity() + " 0" + Scenes.mi_currentLevel.ToString();
			string mLevelUpMessage =Language.Get("FACEBOOK_POST_1")+ " "+mLevelName+" "+Language.Get("FACEBOOK_POST_2")+" "+mTotalScore+" "+Language.Get("FACEBOOK_LOG_INIT");
	       FacebookAndroid.showPostMessageDialogWithOptions(ResourceManager.Instance.mLink, "Zombro", ResourceManager.Instance.mImageLink, mLevelUpMessage);
			AchievementManager.Instance.ValidateEvent (Achievement.Type.FACEBOOK_POST);
		}
    }
}
