// Stand-in for PlayerPrefsX, a community script: ints and bools kept in PlayerPrefs.
using UnityEngine;

public class PlayerPrefsX
{
	public static int GetInt(string key, int defaultValue) => PlayerPrefs.GetInt(key, defaultValue);

	public static void SetBool(string name, bool value) => PlayerPrefs.SetInt(name, value ? 1 : 0);
}
