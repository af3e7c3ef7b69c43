/*
 * Posts a feed message through a Facebook dialog on Android, keeping the post fields in static
 * state between steps. PostFBFeed stores the fields, and PostToFacebook then either starts a login
 * or goes straight to the dialog. Each step subscribes only the handlers it needs.
 * cleanFacebookEvents removes every handler before each step and after the dialog finishes, so
 * handlers never pile up across posts.
 */
using UnityEngine;

public class FacebookGlobal 
{
	static string _message = string.Empty;
	static string _link = string.Empty;
	static string _picture = string.Empty;
	static string _name = string.Empty;
	static string _caption = string.Empty;
	
	public static void PostFBFeed(string message, string link, string picture, string name, string caption)
	{
		// The fields must be stored first, because OnFacebookLoginSuccess reads them later,
		// possibly from a login event that fires after this call returns.
		_message = message;
		_link = link;
		_picture = picture;
		_name = name;
		_caption = caption;
		
		PostToFacebook();
	}
		
	public static void PostToFacebook()
	{
		Debug.Log("Posting on facebook");
		
		// Unsubscribing first keeps repeated calls from adding the same handler twice, which would
		// open the dialog more than once after a single login.
		cleanFacebookEvents();
		
		if(!FacebookAndroid.isSessionValid())
		{
			FacebookAndroid.init("YOUR_FACEBOOK_APP_ID");
			FacebookManager.loginSucceededEvent += OnFacebookLoginSuccess;
			FacebookManager.loginFailedEvent += OnFacebookLoginFailed;
			
			
			FacebookAndroid.loginWithRequestedPermissions(new string[]{"publish_stream"});
		}
		else 
		{
			// With a valid session, the login step is skipped and the dialog opens directly.
			OnFacebookLoginSuccess(); 
		}
	}
	
	static void OnFacebookLoginSuccess()
	{
		// Drops the login handlers so that a later login event cannot reopen this dialog.
		cleanFacebookEvents();
		FacebookManager.dialogCompletedEvent += OnFacebookPostAndroidSuccess;
		FacebookManager.dialogFailedEvent += OnFacebookPostFailed;
		
		
		Debug.Log("Posting message to facebook: " + _message);
		FacebookAndroid.showPostMessageDialogWithOptions(_link, _name, _picture, _message);
	}
	
	static void OnFacebookPostFailed(string error)
	{
		Debug.Log("Post failed: " + error);
		
		cleanFacebookEvents();
	}
	
	static void OnFacebookPostAndroidSuccess()
	{
		Debug.Log("Dialog done: ");
		
		cleanFacebookEvents();
	}
	
	static void OnDialogCancelled()
	{
		Debug.Log("Dialog was cancelled");
		
		cleanFacebookEvents();
	}
	
	static void cleanFacebookEvents()
	{
		FacebookManager.loginSucceededEvent -= OnFacebookLoginSuccess;
		FacebookManager.loginFailedEvent -= OnFacebookLoginFailed;
		FacebookManager.dialogCompletedEvent -= OnFacebookPostAndroidSuccess;
		FacebookManager.dialogFailedEvent -= OnFacebookPostFailed;
	}
	
	static void OnFacebookLoginFailed(string str)
	{
		OnFacebookError();
	}
	
	static void OnFacebookError()
	{
		Debug.Log("OnFacebookError");
		// A failed login ends the session.
		FacebookAndroid.logout();

	}
}
