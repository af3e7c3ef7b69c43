// Stand-in for the Facebook Android plug-in's FacebookManager: the events its native side raises, and a method raising each.
using System;

public static class FacebookManager
{
	public static event Action loginSucceededEvent;
	public static event Action<string> loginFailedEvent;
	public static event Action dialogCompletedEvent;
	public static event Action<string> dialogFailedEvent;

	public static void loginSucceeded()
	{
		if (loginSucceededEvent != null)
			loginSucceededEvent();
	}

	public static void loginFailed(string error)
	{
		if (loginFailedEvent != null)
			loginFailedEvent(error);
	}

	public static void dialogCompleted()
	{
		if (dialogCompletedEvent != null)
			dialogCompletedEvent();
	}

	public static void dialogFailed(string error)
	{
		if (dialogFailedEvent != null)
			dialogFailedEvent(error);
	}
}
