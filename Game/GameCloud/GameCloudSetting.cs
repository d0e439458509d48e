using System;
using UnityEngine;

namespace GameCloud
{
	/// <summary>
	/// The game's setting store for the cloud client, kept in PlayerPrefs with the rest of the
	/// game's data; PlayerPrefs.SetString under the same key writes a setting.
	/// </summary>
	public static class GameCloudSetting
	{
		public static String GetString(String key, String defaultValue)
		{
			return PlayerPrefs.GetString(key, defaultValue);
		}
	}
}
