using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row of a high-score table; RaceTime is the text shown, made from the server's milliseconds.
/// The server's JSON is a list of {"rank", "name", "time"} objects.
/// </summary>
public class UserData
{
	public int Rank;
	public string Name;
	public int Time;
	public string RaceTime;

	public UserData(int rank, string name, int time)
	{
		Rank = rank;
		Name = name;
		Time = time;
		RaceTime = StringUtils.ConvertToRaceTime(TimeConverter.IntToTimeFloat(time));
	}

	/// <summary>
	/// Reads a JSON list of rows; anything else (empty text included) gives an empty list.
	/// </summary>
	public static List<UserData> ParseList(string json)
	{
		List<UserData> list = new List<UserData>();
		ArrayList rows = string.IsNullOrEmpty(json) ? null : MiniJSON.jsonDecode(json) as ArrayList;
		if(rows == null)
		{
			return list;
		}
		foreach(object row in rows)
		{
			Hashtable entry = row as Hashtable;
			if(entry != null)
			{
				list.Add(new UserData(Convert.ToInt32(entry["rank"]), entry["name"] as string, Convert.ToInt32(entry["time"])));
			}
		}
		return list;
	}

	public static ArrayList ToJSONList(List<UserData> list)
	{
		ArrayList rows = new ArrayList();
		if(list != null)
		{
			foreach(UserData data in list)
			{
				Hashtable entry = new Hashtable();
				entry["rank"] = data.Rank;
				entry["name"] = data.Name;
				entry["time"] = data.Time;
				rows.Add(entry);
			}
		}
		return rows;
	}
}
