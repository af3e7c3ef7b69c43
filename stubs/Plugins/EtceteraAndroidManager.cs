// Stand-in for the Etcetera Android plug-in's EtceteraAndroidManager: the alert button event, raised when the host presses the button.
using System;

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;

	// The shown alert's button was pressed; the alert closes.
	public static void alertButtonClicked(string button)
	{
		EtceteraAndroid.shownAlert = null;
		if (alertButtonClickedEvent != null)
			alertButtonClickedEvent(button);
	}
}
