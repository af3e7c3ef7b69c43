// Stand-in for the Facebook Android plug-in's FacebookAndroid: a sign-in that always succeeds and a post dialog that only prints; nothing is sent.
using UnityEngine;

public static class FacebookAndroid
{
	static bool session;

	public static void init(string appId)
	{
		Debug.Log("Facebook: init " + appId);
	}

	public static bool isSessionValid()
	{
		return session;
	}

	public static void loginWithRequestedPermissions(string[] permissions)
	{
		Debug.Log("Facebook: login (" + string.Join(", ", permissions) + ")");
		session = true;
		FacebookManager.loginSucceeded();
	}

	public static void showPostMessageDialogWithOptions(string link, string name, string picture, string message)
	{
		Debug.Log("Facebook post: " + message + " / " + name + " / " + link + " / " + picture);
		FacebookManager.dialogCompleted();
	}

	public static void logout()
	{
		Debug.Log("Facebook: logout");
		session = false;
	}
}
