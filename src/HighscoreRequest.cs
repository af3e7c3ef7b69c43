/*
 * Reads a level's table with a GET. WWWRequestString puts the level, language and platform into
 * the query, URL-escaped and with null as empty, and adds the e-mail only when it is non-empty.
 * Request appends that query to the root. Both parse methods decode through UserData.ParseList,
 * and JSONString encodes the given rows unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads a level's table: the ten best, or with an e-mail the ten around that player's best.
/// </summary>
public class HighscoreRequest : IGetRequest<List<UserData>>
{
	private string language, platform, email;
	private int levelId;
	private bool cacheOnFail;

	/// <summary>
	/// A null e-mail leaves the e-mail parameter out of the query.
	/// </summary>
	public HighscoreRequest(string language, string platform, int levelId, bool cacheOnFail) : this(language, platform, levelId, null, cacheOnFail)
	{
	}

	public HighscoreRequest(string language, string platform, int levelId, string email, bool cacheOnFail)
	{
		this.language = language;
		this.platform = platform;
		this.levelId = levelId;
		this.email = email;
		this.cacheOnFail = cacheOnFail;
	}

	public WWW Request(string root)
	{
		return new WWW(root + WWWRequestString);
	}

	public string WWWRequestString
	{
		get
		{
			// Example: level 2, language "EN" and a null platform give
			// "highscores?level=2&language=EN&platform=".
			string query = "highscores?level=" + levelId + "&language=" + WWW.EscapeURL(language ?? "") + "&platform=" + WWW.EscapeURL(platform ?? "");
			if(!string.IsNullOrEmpty(email))
			{
				query += "&email=" + WWW.EscapeURL(email);
			}
			return query;
		}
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
		get { return QueryType.Read; }
	}

	public string JSONString(List<UserData> existing)
	{
		// A null list becomes an empty JSON array, because ToJSONList returns an empty list for
		// null.
		return MiniJSON.jsonEncode(UserData.ToJSONList(existing));
	}
}
