// Stands in for the Facebook Android plug-in (FacebookAndroid and FacebookAndroidManager): no session
// ever becomes valid, so its events are never raised; a login dialog or a post asked is only logged.
using UnityEngine;
using System;

public static class FacebookAndroid
{
	public static bool isSessionValid()
	{
		return false;
	}

	public static void showLoginDialog()
	{
		Debug.Log("Facebook: login dialog asked (it never logs in)");
	}

	public static void showPostMessageDialogWithOptions(string link, string linkName, string linkToImage, string caption)
	{
		Debug.Log("Facebook: post asked: " + caption);
	}
}

public static class FacebookAndroidManager
{
	public static event Action authDidSucceedEvent;
	public static event Action<string> dialogDidSucceedEvent;
}
