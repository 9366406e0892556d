// Stand-in for the two prefs libraries, SSWPrefs and CYVETOPrefs: both keep their ints in
// PlayerPrefs under the plain key, so what one saves the other reads.
using UnityEngine;

public class SSWPrefs
{
	public static void Init (string appId)
	{
	}

	public static int GetInt (string key)
	{
		return PlayerPrefs.GetInt (key);
	}

	public static void SetInt (string key, int value)
	{
		PlayerPrefs.SetInt (key, value);
	}
}

public class CYVETOPrefs : SSWPrefs
{
}
