/*
 * Builds and sends an information request mail to the address held in LevelModel.mailTo.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class GUIMail : MonoBehaviour
{
    public UIButton submitButton;
    public UITextField mail;
    public UITextField mailerName;

    public UITextField message;

    public void Update()
    {
        // The button is enabled only with a non-empty name and an email passing IsValidEmail; the
        // message may be empty.
        bool controlIsEnabled = mailerName.Text.Length > 0 && mail.Text.IsValidEmail();

        if(submitButton != null)
        submitButton.controlIsEnabled = controlIsEnabled;
    }

    public void SubmitMail()
    {
        string mailMessage = string.Empty;

        // Body format: name line, mail line, a blank line, then the free text.
        mailMessage += "Name: " + mailerName.Text + "\n";
        mailMessage += "Mail: " + mail.Text + "\n\n";
        mailMessage += message.Text;

        FacebookWeb.SendMail(LevelModel.Instance.mailTo, "Please send information about selrozo trucks", mailMessage);
    }
}
