/*
 * Sets the game's language from ten country buttons, each passing a two-letter code to
 * StartLanguge.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class GUILanguageScreen : MonoBehaviour {
	public void Start () {
    }

    /// <summary>
    /// Stores the code, loads its localization, marks the application as started and logs the
    /// choice; GUIContactScreen maps these same codes to contact markets.
    /// </summary>
    private void StartLanguge(string code)
    {
            LevelModel.Instance.language = code;
            Localization.Instance.LoadLanguage(code);
            LevelModel.Instance.hasStartedApplication = true;
            Google.analytics.logPageView(Application.platform + "/Language/" + LevelModel.Instance.language);
    }
    
    public void SelectDenmark()
	{
        StartLanguge("DK");
    }

    public void SelectEngland()
    {
        // EN maps to United Kingdom in GUIContactScreen's table.
        StartLanguge("EN");
    }

    public void SelectFrance()
    {
        StartLanguge("FR");
    }

    public void SelectGermany()
    {
        StartLanguge("DE");
    }

    public void SelectItaly()
    {
        StartLanguge("IT");
    }

    public void SelectNetherlands()
    {
        StartLanguge("NL");
    }

    public void SelectNorway()
    {
        StartLanguge("NO");
    }

    public void SelectPortugal()
    {
        StartLanguge("PT");
    }

    public void SelectSpain()
    {
        StartLanguge("ES");
    }

    public void SelectSweden()
    {
        StartLanguge("SE");
    }
}
