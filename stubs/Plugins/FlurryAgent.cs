// Stands in for FlurryAgent, the Flurry analytics agent: it sends nothing and only logs the session it
// is told to start and end.
using UnityEngine;

public class FlurryAgent
{
	private static FlurryAgent instance = new FlurryAgent();
	public static FlurryAgent Instance { get { return instance; } }

	public void onStartSession(string apiKey)
	{
		Debug.Log("Flurry: session started with key " + apiKey);
	}

	public void onEndSession()
	{
		Debug.Log("Flurry: session ended");
	}
}
