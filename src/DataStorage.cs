using System.Collections;
using UnityEngine;

/// <summary>
/// Sends requests to the high-score server and waits for them; kept across scenes, made on first use.
/// </summary>
public class DataStorage : MonoBehaviour
{
	public string serverRoot = "http://localhost:8080/";
	// Seconds of unscaled time, so a paused game still times out.
	public float timeout = 10.0f;

	public const string CacheKey = "HIGHSCORE_CACHE";

	static DataStorage _instance = null;

	public static DataStorage Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new GameObject("DataStorage").AddComponent<DataStorage>();
			}
			return _instance;
		}
	}

	void Awake()
	{
		if(_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Request<T>(IGetRequest<T> request, TemplateDelegate<T> onSuccess, ErrorDelegate<T> onError)
	{
		StartCoroutine(WaitForRequest(request, onSuccess, onError));
	}

	private IEnumerator WaitForRequest<T>(IGetRequest<T> request, TemplateDelegate<T> onSuccess, ErrorDelegate<T> onError)
	{
		WWW www = request.Request(serverRoot);
		float start = Time.realtimeSinceStartup;
		while(!www.isDone && Time.realtimeSinceStartup - start < timeout)
		{
			yield return null;
		}

		if(www.isDone && string.IsNullOrEmpty(www.error))
		{
			onSuccess(request.ParseWWWResponse(www.text));
			yield break;
		}

		// Kept on the device: the stored list with this request's entry added.
		if(request.CacheOnFail)
		{
			PlayerPrefs.SetString(CacheKey, request.JSONString(request.ParseLocalResponse(PlayerPrefs.GetString(CacheKey, string.Empty))));
		}
		onError(www.isDone ? ErrorId.UnknownError : ErrorId.Timeout, request);
	}
}
