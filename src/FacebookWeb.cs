using UnityEngine;

/// <summary>
/// The web player's side: mail goes through a mailto: link.
/// </summary>
public class FacebookWeb
{
	public static void SendMail(string to, string subject, string body)
	{
		Application.OpenURL("mailto:" + to + "?subject=" + System.Uri.EscapeDataString(subject) + "&body=" + System.Uri.EscapeDataString(body));
	}
}
