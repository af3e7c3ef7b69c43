/*
 * Logs the description as an error and throws a plain Exception when the condition is false.
 */
using System;
using UnityEngine;

public class DebugUtils
{
	public static void Assert(bool condition, string description)
	{
		if(!condition)
		{
			Debug.LogError(description);
			throw new Exception();
		}
	}
}
