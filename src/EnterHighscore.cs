/*
 * Builds the POST that sends a finished race to the "highscores" endpoint and reads the answer as
 * table rows. Request packs the track id, name, e-mail, the times, the fall-over count, the crash
 * cost, language and platform into a form, and sends a null string as an empty one. Both parse
 * methods go through UserData.ParseList, so an answer that is not a JSON list gives an empty list.
 * JSONString builds the rows to keep locally, with this score appended.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Posts a finished race's score (times in milliseconds); the server answers with the table
/// around the player.
/// </summary>
public class EnterHighscore : IGetRequest<List<UserData>>
{
	/// <summary>
	/// The numbers go into the form exactly as passed in, with no conversion or range check.
	/// </summary>
	private int totalTime, bestLapTime, timesFallOver, costOfCrash, trackId;
	private string name, email, language, platform;
	private bool cacheOnFail;

	public EnterHighscore(int totalTime, int bestLapTime, int timesFallOver, int costOfCrash, int trackId, string name, string email, string language, string platform, bool cacheOnFail)
	{
		this.totalTime = totalTime;
		this.bestLapTime = bestLapTime;
		this.timesFallOver = timesFallOver;
		this.costOfCrash = costOfCrash;
		this.trackId = trackId;
		this.name = name;
		this.email = email;
		this.language = language;
		this.platform = platform;
		this.cacheOnFail = cacheOnFail;
	}

	public WWW Request(string root)
	{
		WWWForm form = new WWWForm();
		form.AddField("level", trackId);
		form.AddField("name", name ?? "");
		form.AddField("email", email ?? "");
		form.AddField("time", totalTime);
		form.AddField("bestlap", bestLapTime);
		form.AddField("fallover", timesFallOver);
		form.AddField("cost", costOfCrash);
		form.AddField("language", language ?? "");
		form.AddField("platform", platform ?? "");
		// The root is joined to the path without a separator, so it must end with a slash.
		return new WWW(root + WWWRequestString, form);
	}

	public string WWWRequestString
	{
		get { return "highscores"; }
	}

	public List<UserData> ParseWWWResponse(string responseString)
	{
		return UserData.ParseList(responseString);
	}

	public bool CacheOnFail
	{
		get { return cacheOnFail; }
	}

	public List<UserData> ParseLocalResponse(string responseString)
	{
		return UserData.ParseList(responseString);
	}

	public QueryType Type
	{
		get { return QueryType.Write; }
	}

	/// <summary>
	/// The existing rows with this score added (rank 0: not ranked yet).
	/// </summary>
	public string JSONString(List<UserData> existing)
	{
		// Copying leaves the caller's list unchanged, and a null list becomes a table holding only
		// this score.
		List<UserData> rows = (existing != null) ? new List<UserData>(existing) : new List<UserData>();
		// The row is appended at the end, not placed by time: with three existing rows it becomes
		// the fourth, whatever its time.
		rows.Add(new UserData(0, name, totalTime));
		return MiniJSON.jsonEncode(UserData.ToJSONList(rows));
	}
}
