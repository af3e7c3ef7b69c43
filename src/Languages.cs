/*
 * Enumerates four languages: English, French, Italian and German.
 */
using UnityEngine;

public enum Languages
{
	English,
	French,
	Italian,
	German
}
