using System.Collections.Generic;
using UnityEngine;
using System.Timers;
using System.IO;
using System.Xml;

public class ContactInfo
{
	public string Market = System.String.Empty;
	public string Info_header = System.String.Empty;
	public string Info_body = System.String.Empty;
	public string Phone_prefix = System.String.Empty;
	public string Phone_number = System.String.Empty;
	public string Web = System.String.Empty;
	public string Email = System.String.Empty;

	public override string ToString()
	{
		return Market;
	}
}

public class ContactParser
{
	public List<ContactInfo> ContactInfoList = new List<ContactInfo>();

	public void ParseFile(string file)
	{
		// Cleared first, so each parse replaces the previous list.
		ContactInfoList.Clear();

		string fileContents = string.Empty;

		TextAsset o = Resources.Load("Contact/" + file) as TextAsset;
		if (o != null)
		{
			fileContents = o.text;
		}

		try
		{
			using (StringReader s = new StringReader(fileContents))
			{
				using (XmlTextReader reader = new XmlTextReader(s))
				{
					if (reader == null)
					{
						Debug.LogError("Loader : The file requested does not exist");
					}

					// With no resolver, external entities and DTDs are not fetched.
					reader.XmlResolver = null;

					reader.ReadStartElement("contacts");
					// The loop ends at the first element that is not a contact.
					while (reader.IsStartElement("contact"))
					{
						reader.ReadStartElement("contact");

						ContactInfo newContact = new ContactInfo();
						newContact.Market = ExtractValue(reader, "market");
						newContact.Info_header = ExtractValue(reader, "info_header");
						newContact.Info_body = ExtractValue(reader, "info_body");
						newContact.Phone_prefix = ExtractValue(reader, "phone_prefix");
						newContact.Phone_number = ExtractValue(reader, "phone_number");
						newContact.Web = ExtractValue(reader, "web");
						newContact.Email = ExtractValue(reader, "email");

						ContactInfoList.Add(newContact);

						reader.ReadEndElement();
					}
					reader.ReadEndElement();
				}
			}
		}
		catch (System.Exception e)
		{
			Debug.Log(e.Message);
		}

	}

	string ExtractValue(XmlTextReader reader, string name)
	{
		// A missing or misnamed child throws, and the parse ends in the catch.
		reader.ReadStartElement(name);
		string retVal = reader.ReadString();
		reader.ReadEndElement();
		return retVal;
	}

	string ExtractAttribute(XmlTextReader reader, string attribute)
	{
		string value = reader.GetAttribute(attribute);
		if (value == null)
		{
			Debug.Log("Could not find attribute: " + attribute);
			return string.Empty;
		}
		return value;
	}
}
