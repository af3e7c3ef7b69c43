// Stand-in for the Etcetera Android plug-in's EtceteraAndroid: device dialogs, printed as the device would show them.
using UnityEngine;

public static class EtceteraAndroid
{
	// Stand-in only: the alert on screen as { title, message, button }, null when none.
	public static string[] shownAlert;

	// Stand-in only: the progress dialog's title, null when hidden.
	public static string shownProgress;

	public static void showProgressDialog(string title, string message)
	{
		shownProgress = title;
		Debug.Log("Progress: " + title + " / " + message);
	}

	public static void hideProgressDialog()
	{
		shownProgress = null;
		Debug.Log("Progress hidden");
	}

	public static void showAlert(string title, string message, string button)
	{
		shownAlert = new string[] { title, message, button };
		Debug.Log("Alert: " + title + " / " + message + " [" + button + "]");
	}

	public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
	{
		Debug.Log("Email: to " + toAddress + " / " + subject + " / " + text);
	}
}
