// Stands in for FlurryAgent, the Flurry analytics agent: it sends nothing; it logs the session it is
// told to start and end, and sessionKey keeps the key of the open session (null when none is open).
using UnityEngine;

public class FlurryAgent
{
	private static FlurryAgent instance = new FlurryAgent();
	public static FlurryAgent Instance { get { return instance; } }

	public string sessionKey;

	public void onStartSession(string apiKey)
	{
		sessionKey = apiKey;
		Debug.Log("Flurry: session started with key " + apiKey);
	}

	public void onEndSession()
	{
		sessionKey = null;
		Debug.Log("Flurry: session ended");
	}
}
