/*
 * Loads a phrase table from a per-language XML resource and serves lookups from it through one
 * persistent instance. Awake keeps the first instance and destroys later copies.
 * GetLocalizedPhrase loads the saved default language on first use. LoadLanguage refills the
 * dictionary and then raises OnLocalized so subscribers refresh their text.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class Localization : MonoBehaviour 
{
	public delegate void Localized();
	public Localized OnLocalized;
	
	private bool isInitialized;
	
	// Please try to keep this and the files in the same order. 
	public static string[] Languages =  new string[]
	{
		"EN", "DK", "FR", "DE", "IT", "NL", "NO", "PT", "ES", "SE"
	}; 

	private Dictionary<string, string> _dictionary = new Dictionary<string, string>(20);
	
	/// <summary>
	/// PlayerPrefs key under which the chosen language code is saved; GetDefaultLanguage returns EN
	/// when nothing is stored.
	/// </summary>
	static string defaultLanguageKey = "SELROZO_DEFAULT_LANGUAGE";
	
	public static void SetDefaultLanguage(string defaultLanguage)
	{
		PlayerPrefs.SetString(defaultLanguageKey, defaultLanguage);
	}
	
	public static string GetDefaultLanguage()
	{
		return PlayerPrefs.GetString(defaultLanguageKey, "EN");
	}
	
	static Localization _localization = null;
	
	void Awake()
	{ 
		// Any later copy destroys its own object, so Instance keeps pointing at the first one.
		if(_localization)
		{
	        Destroy(gameObject);
			return;
   		}
		
		_localization = this;
        DontDestroyOnLoad(gameObject);
	}
	
    public static Localization Instance 
	{
        get { return _localization; }
    }
	
	public string GetLocalizedPhrase(string key)
	{
		// Probably not a good default language fallback
		if(!isInitialized)
		{
			LoadLanguage(GetDefaultLanguage());
		}
		
		if(_dictionary.ContainsKey(key)) 
		{
			return _dictionary[key];
		}
		else 
		{
			Debug.LogError("MISSING_LOCALIZED_STRING: " + key);
			
			// A missing key returns the key itself, so the UI shows the key instead of blank text.
			return key;
		}
	}
	
	public void LoadLanguage(string file)
	{
		LevelModel.Instance.language = file;
		
		Debug.Log("Loading language " + file);
		
		_dictionary.Clear();
		
		string xmlContent = string.Empty;
		
		// If the asset is missing, xmlContent stays empty and ReadStartElement throws. The catch
		// only logs this, leaving the dictionary empty.
		TextAsset textAsset = Resources.Load("Locale/" + file) as TextAsset;
		
		if(textAsset != null)
		{
			xmlContent = textAsset.text;
		}
		
		try 
		{
			using(StringReader textReader = new StringReader(xmlContent))
			{
				using(XmlTextReader reader = new XmlTextReader(textReader))
				{
					if(reader == null)
					{
						Debug.LogError("Loader : The file requested does not exist");
					}            
					
					reader.XmlResolver = null;
					
					reader.ReadStartElement("phrases");
					            
					// The first test covers a reader already on a phrase start tag; otherwise
					// ReadToFollowing moves to the next phrase, and the loop ends when none is
					// left.
					while(reader.IsStartElement("phrase") || reader.ReadToFollowing("phrase"))
					{                
						string key = string.Empty;
						if(reader.HasAttributes) 
						{
							key = ExtractAttribute(reader, "key");
						}
						                   
						string value = reader.ReadString();
						
						if(_dictionary.ContainsKey(key))
						{
							// A duplicate ends the load through the catch below. Phrases read
							// before it stay loaded, and every later one is skipped.
							throw new UnityException("Duplicate localization key found: " + key);
						}
						
						_dictionary.Add(key, value);
					}
				}
			}
		}
		catch (System.Exception exc)
		{
			Debug.Log(exc.Message);
		}
		
		// This is set even after a failed load, so GetLocalizedPhrase does not retry the load on
		// every call.
		isInitialized = true;
		
		
		// Notify subscribers
		if(OnLocalized != null)
		{
			OnLocalized.Invoke();
		}
	}
	string ExtractAttribute(XmlTextReader reader, string attribute)
	{
		string val = reader.GetAttribute(attribute);
		if(val == null)
		{
			Debug.Log("Could not find attribute: " + attribute);
			return string.Empty;
		}
		return val;
	}
}
