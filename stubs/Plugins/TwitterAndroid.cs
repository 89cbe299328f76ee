// Stands in for the Twitter Android plug-in (TwitterAndroid and TwitterAndroidManager): no one ever
// logs in, so its event is never raised; a login dialog or an update asked is only logged.
using UnityEngine;
using System;

public static class TwitterAndroid
{
	public static bool isLoggedIn()
	{
		return false;
	}

	public static void showLoginDialog()
	{
		Debug.Log("Twitter: login dialog asked (it never logs in)");
	}

	public static void postUpdate(string update)
	{
		Debug.Log("Twitter: update asked: " + update);
	}
}

public static class TwitterAndroidManager
{
	public static event Action<string> loginDidSucceedEvent;
}
