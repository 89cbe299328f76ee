using UnityEngine;

public class OpenFeintController : MonoBehaviour
{
    private const string appName = "Zombro";
    private const string key = "YOUR_OPENFEINT_KEY";
    private const string secret = "YOUR_OPENFEINT_SECRET";
    private const string id = "YOUR_OPENFEINT_APP_ID";
    
    // Facade to Android OpenFeint
    private static OpenFeintFacade openFeint;

    // Singleton to use OpenFeint alone
    private static OpenFeintController instance;

    #region Methods

    /// <summary>
    /// Unity script behavior
    /// </summary>
    void Awake()
    {
        // The first controller survives scene loads and later copies destroy themselves. The
        // openFeint facade is static and is created in Start.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Unity script behavior
    /// </summary>
    void Start()
    {
        // Outside the editor, every static method dereferences openFeint, so calls made before
        // this Start runs meet a null facade.
        openFeint = new OpenFeintFacade();
        Init();
    }

    /// <summary>
    /// Initialize account Openfeint.
    /// </summary>
    public static void Init()
    {
        // If first launch then start account openfeint
        if (!Application.isEditor && !openFeint.isUserLoggedIn() && !openFeint.isInitialized())        
            openFeint.Init(appName, key, secret, id, 1);
    }

    /// <summary>
    /// Report achievement to the Openfeint server
    /// </summary>
    /// <param name="lID">Id of the achievement</param>
    public static void ReportAchievement(int lID)
    {
        // Unlocks are dropped, not queued, in the editor or when no user is logged in.
        if (!Application.isEditor && openFeint.isUserLoggedIn())
            openFeint.UnlockAchievement(lID);
    }   
    
    /// <summary>
    /// Reports the score to the Openfeint server.
    /// </summary>
    /// <param name="score">The score</param>
    /// <param name="leaderboard">The leaderboard's id.</param>
    public static void ReportScore(int score,string leaderboard)
    {

        if (!Application.isEditor && openFeint.isUserLoggedIn())
        {
            openFeint.SubmitHighScore(score, string.Empty, leaderboard, true);
        }
        
        
    }  

    /// <summary>
    /// Views the dashboard.
    /// </summary>
    public static void ViewDashboard()
    {
        // When logged out, this re-runs the OpenFeint initialisation instead of opening the
        // dashboard.
        if (!Application.isEditor)
        {
            // If User login
            if (openFeint.isUserLoggedIn())
                openFeint.OpenDashboard();
            else // If not user login
                openFeint.Init(appName, key, secret, id, 1);            
        }
    }

    /// <summary>
    /// View the leaderboard
    /// </summary>
   
    public static void ViewLeaderboard()
    {
        // Opens the general dashboard; no leaderboard id is passed.
        if (!Application.isEditor && openFeint.isUserLoggedIn())
            openFeint.OpenDashboard();
    }

    public static bool IsAchievementUnlock(int lID)
    {
        // Stays false in the editor or when logged out, whatever the server holds. The id is sent
        // as a string.
        bool tbUnlock = false;

        if (!Application.isEditor && openFeint.isUserLoggedIn())
            tbUnlock = openFeint.IsAchievementUnlocked(lID.ToString());

        return tbUnlock;
    }   

    #endregion
}
