/*
 * Shows contact details for one market, parsed from the "contact" file, and lets the player pick
 * another market from a scroll list. Start parses the file, and Start and every OnEnable pick the
 * entry whose Market equals the name quaretraLookupTable gives for the current language code. If
 * no entry is selected after that, the first parsed entry is used. Assigning CurrentInfo pushes
 * that entry into the text fields and into LevelModel.mailTo, which ButtonMail and GUIMail read.
 * ToggleSelection opens or closes the drop-down, ListItemSelected feeds the chosen item back into
 * CurrentInfo, and the call, web and mail buttons log a page view and hand the current entry's
 * data to the platform.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using System.Xml.Serialization;

public class GUIContactScreen : MonoBehaviour {
    /// <summary>
    /// Maps the language codes set by GUILanguageScreen to the Market names of parsed entries; a
    /// code missing here skips the match and leaves any earlier selection or the first entry.
    /// </summary>
    private Dictionary<string, string> quaretraLookupTable = new Dictionary<string, string>() {
        { "DK", "Denmark" }, 
        { "EN", "United Kingdom" },
        { "FR", "France" },
        { "DE", "Germany" },
        { "IT", "Italy" },
        { "NL", "Netherlands" },
        { "NO", "Norway" },
        { "PT", "Portugal" },
        { "ES", "Spain" },
        { "SE", "Sweden" }
    };

    public UIPanelManager manager;
    public SpriteText selectedDropdownText;
    public bool drawNative = true;
    public GUIStyle style = new GUIStyle();
    public GameObject listItemPrefab;
    public EZScreenPlacement textBoxPlacement;
    public SpriteText headerText, callText, wwwText, mailText, snailMailText;
    public GameObject dropDownList;
    private UIScrollList list;
    private GameObject listObject;
    public UIButton callButton;
    private ContactParser contactParser = new ContactParser();
    private ContactInfo _currentInfo;
    private ContactInfo CurrentInfo
    {
        get { return _currentInfo; }

        set
        {
            // A null value skips the label updates but is still stored, so the labels keep showing
            // the previous entry.
            if (value != null)
            {
                headerText.Text = value.Info_header;
                callText.Text = value.Phone_number;
                wwwText.Text = value.Web;
                mailText.Text = value.Email;
                snailMailText.Text = value.Info_body;
                LevelModel.Instance.mailTo = value.Email;
                selectedDropdownText.Text = value.Market;
            }
            _currentInfo = value;
        }
    }

    void Awake()
    {
        if (callButton != null && Application.isWebPlayer)
        {
            callButton.controlIsEnabled = false;
        }
    }

	// Use this for initialization
	void Start () {
        contactParser.ParseFile("contact");
        SelectActiveContact();
	}

    private void SelectActiveContact()
    {
        // With no parsed entries nothing changes and CurrentInfo keeps its old value.
        if (contactParser.ContactInfoList.Count > 0)
        {
            if (quaretraLookupTable.ContainsKey(LevelModel.Instance.language))
            {
                ContactInfo ci = contactParser.ContactInfoList.Find(delegate(ContactInfo info)
                {
                    return info.Market == quaretraLookupTable[LevelModel.Instance.language];
                });

                if (ci != null)
                {
                    CurrentInfo = ci;
                }
            }

            // Also reached when the language matched no entry: an earlier selection survives,
            // otherwise the first entry becomes current.
            if (CurrentInfo == null)
            {
                CurrentInfo = contactParser.ContactInfoList[0];
            }
        }
    }

    void OnEnable()
    {
        SelectActiveContact();
    }

    void OnDisable()
    {
        // Closes any open drop-down, so a later ToggleSelection starts from a closed list.
        RemoveList();
    }

    void CreateList()
    {
        // The drop-down is a fresh copy of the template each time; RemoveList destroys it, so a
        // null listObject means the list is closed.
        listObject = Instantiate(dropDownList) as GameObject;
        list = listObject.GetComponentInChildren<UIScrollList>();
        listObject.transform.parent = transform;
        list.scriptWithMethodToInvoke = this;
        list.touchScroll = true;

        if (contactParser.ContactInfoList.Count > 0)
        {
            foreach (ContactInfo info in contactParser.ContactInfoList)
            {
                // Each item is labelled with its Market name and carries the ContactInfo itself as
                // data, which ListItemSelected casts back.
                UIListItem item = (UIListItem)list.CreateItem(listItemPrefab, info.Market);
                item.data = info;
            }

            if (CurrentInfo == null)
            {
                CurrentInfo = contactParser.ContactInfoList[0];
            }
            else
            {
                // Finds the current market's row by Market name; i is also the row index because
                // items were created in list order.
                for (int i = 0; i < contactParser.ContactInfoList.Count; i++)
                {   
                   if(contactParser.ContactInfoList[i].Market == CurrentInfo.Market)
                   {
                       list.ScrollToItem(i, 0.2f);
                       break;
                   }
                }   
            }
        }
        else
        {
            // An empty contact list is treated as a parse failure.
            throw new UnityException("Could not parse contacts file");
        }
    }

    void RemoveList()
    {
        // Does nothing when no list is open.
        if (listObject != null)
        {
            Destroy(listObject);
            list = null;
        }
    }

    public void ListItemSelected()
    {
        Debug.Log("Selected: " + ((ContactInfo)list.SelectedItem.Data).Market);
        // Assigning the chosen entry refreshes every label and mailTo before the list closes.
        CurrentInfo = (ContactInfo)list.SelectedItem.Data;
        RemoveList();
    }

    public void ToggleSelection()
    {
        if (listObject == null)
        {
            CreateList();

        }
        else
        {
            RemoveList();
        }
    }

    public void ButtonWWW()
    {
        Google.analytics.logPageView(Application.platform + "/" + LevelModel.Instance.language + "/GUI/" + "Contact" + "/" + "link");
        Debug.Log("Open browser button pressed");
        Application.OpenURL(CurrentInfo.Web);
    }

    public void ButtonMail()
    {
        // Returns before logging when no address is set, for example when the selected entry has
        // an empty Email.
        if(string.IsNullOrEmpty(LevelModel.Instance.mailTo))
        {
            return;
        }
        Google.analytics.logPageView(Application.platform + "/" + LevelModel.Instance.language + "/GUI/" + "Contact" + "/" + "email");
        // Editors and both web players send through FacebookWeb.SendMail; every other platform
        // opens the Android email composer.
        if(Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) 
        {
            Debug.Log("web");
            FacebookWeb.SendMail(LevelModel.Instance.mailTo," "," ");
        }else {
            Debug.Log("android");
            EtceteraAndroid.showEmailComposer(LevelModel.Instance.mailTo, string.Empty, string.Empty, true);
        }
    }

    public void ButtonCall()
    {
        Debug.Log("Call button pressed");
        Google.analytics.logPageView(Application.platform + "/" + LevelModel.Instance.language + "/GUI/" + "Contact" + "/" + "call");
        // Normalizes the number for a tel: link. Example: "+45 (0) 12 34" loses "(0)" to give "+45
        // 12 34", the plus becomes "00" giving "0045  12 34", and removing spaces leaves
        // "00451234". The bracket pattern is greedy, so it removes everything from the first "("
        // to the last ")".
        string num = CurrentInfo.Phone_number.Trim();
        var reg = new Regex(@"(\(.+)\)");
        num = reg.Replace(num, string.Empty);
        reg = new Regex(@"\+");
        num = reg.Replace(num, "00");
        reg = new Regex(" ");
        num = reg.Replace(num, string.Empty);

        string url = "tel:" + num;
        Debug.Log("Opening URL: " + url);
        Application.OpenURL(url);
	}
}
