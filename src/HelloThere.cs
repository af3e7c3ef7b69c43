using UnityEngine;
using System.Collections;

/// <summary>
/// Scene loading for the whole run: kept across scenes, made on first use when no scene holds one.
/// </summary>
public class HelloThere : MonoBehaviour
{
	// How long the victory popup shows before the menus come back.
	public float gameCompleteDelay = 3.0f;
	
	static HelloThere _instance;
	
	public static HelloThere Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(HelloThere)) as HelloThere;
			}
			if (_instance == null)
			{
				_instance = new GameObject("HelloThere").AddComponent<HelloThere>();
			}
			return _instance;
		}
	}
	
	void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}
	
	/// <summary>
	/// "Game" is the race of the chosen track: "Game_t1" or "Game_t2"; its figures start from zero.
	/// </summary>
	public void loadLevel(string name)
	{
		if (name == "Game")
		{
			LevelModel.Instance.ResetGame();
			name = LevelModel.Instance.trackType == LevelModel.TrackTypes.TRACK_2 ? "Game_t2" : "Game_t1";
		}
		Application.LoadLevel(name);
	}
	
	public void GameComplete()
	{
		StartCoroutine(LoadAfterGameComplete());
	}
	
	IEnumerator LoadAfterGameComplete()
	{
		yield return new WaitForSeconds(gameCompleteDelay);
		loadLevel("Application");
	}
}
