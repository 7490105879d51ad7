using UnityEngine;

/// <summary>
/// The game's saved values, kept in PlayerPrefs.
/// </summary>
public class Profile {

	public static int getInt(string key){
		return PlayerPrefs.GetInt (key);
	}

	public static void setInt(string key, int value){
		PlayerPrefs.SetInt (key, value);
	}
}
