using UnityEngine;

/// <summary>
/// Time manager.
/// Manages the level timer, and records how long the level takes to complete.
/// </summary>
public class TimeManager : MonoBehaviour
{
    static TimeManager instance;
	
	private float currentTime = 0;						///< How long it's been since the last second
	private int sec = 0;								///< seconds
	private int min = 0;								///< minutes
	private int hrs = 0;								///< hours
	
	/// <summary>
	/// The timer starts paused; UnPause must be called before it counts.
	/// </summary>
	private bool isPause = true;						///< whether the timer is paused
    private string time = "00:00:00";					///< the time in hh:mm:ss format, it is returned by GetTime();

    void Awake ()
	{
		instance = this;
	}
	
	void OnDestroy()
	{
		instance = null;
		
		isPause = false;
		
		currentTime = 0;
		sec = 0;
		min = 0;
		hrs = 0;
		
		time = string.Empty;
	}

    void Update()
    {
        if (!isPause)
        {
            currentTime += Time.deltaTime;

            // The leftover fraction is kept toward the next second, so no frame time is lost.
            if (currentTime >= 1)
            {
                currentTime -= 1;

                sec++;
                if (sec >= 60)
                {
                    sec = 0;
                    min++;

                    if (min >= 60)
                    {
                        min = 0;
                        hrs++;
                    }
                }
            }
        }
    }

    public void Pause ()
	{
		isPause = true;
	}
	
	public void UnPause ()
	{
		isPause = false;
	}
	
	public int Sec
	{
		get
		{
			// Total whole seconds; 1 h 2 min 3 s gives 3723.
			return sec + min * 60 + hrs * 3600;
		}
	}
	
	public float Min
	{
		get
		{
			// Total minutes with a fraction; 1 h 2 min 30 s gives 62.5.
			return min + hrs * 60 + sec / 60f;
		}
	}
	
	public float Hrs
	{
		get
		{
			return hrs + min / 60f + sec / 3600f;
		}
	}
	
	public static TimeManager Instance
	{
		get
		{
			return instance;
		}
	}
	
	/// <summary>
	/// Gets time in (): hh:mm:ss format
	/// </summary>
	/// <returns>
	/// The time.
	/// </returns>
	public string GetTime()
	{
		// Each field is padded to two digits; 1 h 2 min 3 s gives "01:02:03".
		if(hrs < 10)
			time = "0" + hrs.ToString();
		else
			time = hrs.ToString();
		
		if(min < 10)
			time += ":0" + min.ToString();
		else
			time += ":" + min.ToString();
		
		if(sec < 10)
			time += ":0" + sec.ToString();
		else
			time += ":" + sec.ToString();
		
		return time;
	}
}
