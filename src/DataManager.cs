using UnityEngine;
using System;

/// <summary> Named byte records, kept in PlayerPrefs as base64 text. </summary>
public class DataManager {
	private const string RECORD_PREFIX = "DataRecord-";
	
	/// <summary> The bytes saved under name, or an empty array when none were saved. </summary>
	public static byte[] loadRecord(string name)
	{
		string s = PlayerPrefs.GetString(RECORD_PREFIX + name, string.Empty);
		if (s.Equals(string.Empty)) {
			return new byte[0];
		}
		
		return Convert.FromBase64String(s);
	}
	
	public static void saveRecord(string name, byte[] data)
	{
		PlayerPrefs.SetString(RECORD_PREFIX + name, Convert.ToBase64String(data));
		PlayerPrefs.Save();
	}
}
