// Stand-in for the Google Analytics plug-in (Google.analytics): prints each hit and keeps it in `hits`; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable CS8981
namespace Google
{
	public static class analytics
	{
		// Stand-in only: every hit so far, as printed after "Analytics: ".
		public static readonly List<string> hits = new List<string>();

		public static void logPageView(string page)
		{
			Hit("page " + page);
		}

		public static void logEvent(string category, string action, string label, string value)
		{
			Hit("event " + category + " / " + action + " / " + label + " / " + value);
		}

		public static void logEvent(string category, string action, string label, string value, int number)
		{
			Hit("event " + category + " / " + action + " / " + label + " / " + value + " / " + number);
		}

		static void Hit(string hit)
		{
			hits.Add(hit);
			Debug.Log("Analytics: " + hit);
		}
	}
}
