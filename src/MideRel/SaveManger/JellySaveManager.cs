using UnityEngine;
using MideRel.Logs;

namespace MideRel.SaveManger
{
	/// <summary>
	/// Each write only changes PlayerPrefs in memory until CommitSaves runs or Unity flushes on
	/// quit.
	/// </summary>
	public static class JellySaveManager
	{
		/// <summary>
		/// Delete the data saved with a key
		/// Abstracts PlayerPrefs incase we want to change platform specific saving.
		/// </summary>
		/// <param name="key"> Unique Key for the data. </param>
		/// <param name="commitSaves"> Optional Whether or not to save straight away. True = yes. False by default. </param>
		public static void DeleteKey(string key, bool commitSaves = false)
		{
			// A null or empty key is ignored rather than passed to PlayerPrefs.
			if (string.IsNullOrEmpty(key))
			{
				return;
			}

			PlayerPrefs.DeleteKey(key);
			if (commitSaves)
			{
				CommitSaves();
			}
		}

		/// <summary>
		/// Save any data with a key
		/// Abstracts PlayerPrefs incase we want to change platform specific saving.
		/// </summary>
		/// <param name="key"> Unique Key for the data. </param>
		/// <param name="toSave"> The data you want to save. </param>
		/// <param name="commitSaves"> Optional Whether or not to save straight away. True = yes. False by default. </param>
		public static void SaveString(string key, string toSave, bool commitSaves = false)
		{
			// An empty string is never stored, so it cannot overwrite an earlier value; Load then
			// returns the old value or the default.
			if (string.IsNullOrEmpty(toSave) || string.IsNullOrEmpty(key))
			{
				return;
			}

			PlayerPrefs.SetString(key, toSave);
			if (commitSaves)
			{
				CommitSaves();
			}
		}

		/// <summary>
		/// Save any data with a key
		/// Abstracts PlayerPrefs incase we want to change platform specific saving.
		/// </summary>
		/// <param name="key"> Unique Key for the data. </param>
		/// <param name="toSave"> The data you want to save. </param>
		/// <param name="commitSaves"> Optional Whether or not to save straight away. True = yes. False by default. </param>
		public static void SaveBool(string key, bool toSave, bool commitSaves = false)
		{
			if (string.IsNullOrEmpty(key))
			{
				return;
			}

			// Stored as 1 or 0 so that Load(key, bool) can read it back with GetInt.
			SaveInt(key, toSave ? 1 : 0);
			// SaveInt is called without commitSaves, so the flag is applied once here.
			if (commitSaves)
				CommitSaves();
		}

		/// <summary>
		/// Save any data with a key
		/// Abstracts PlayerPrefs incase we want to change platform specific saving.
		/// </summary>
		/// <param name="key"> Unique Key for the data. </param>
		/// <param name="toSave"> The data you want to save. </param>
		/// <param name="commitSaves"> Optional Whether or not to save straight away. True = yes. False by default. </param>
		public static void SaveInt(string key, int toSave, bool commitSaves = false)
		{
			if (string.IsNullOrEmpty(key))
			{
				return;
			}

			PlayerPrefs.SetInt(key, toSave);
			if (commitSaves)
			{
				CommitSaves();
			}
		}

		/// <summary>
		/// Save any data with a key
		/// Abstracts PlayerPrefs incase we want to change platform specific saving.
		/// </summary>
		/// <param name="key"> Unique Key for the data. </param>
		/// <param name="toSave"> The data you want to save. </param>
		/// <param name="commitSaves"> Optional Whether or not to save straight away. True = yes. False by default. </param>
		public static void SaveFloat(string key, float toSave, bool commitSaves = false)
		{
			if (string.IsNullOrEmpty(key))
			{
				return;
			}

			PlayerPrefs.SetFloat(key, toSave);
			if (commitSaves)
			{
				CommitSaves();
			}
		}

		/// <summary>
		/// Save any object. Serializes it internally and saves the resulting string in SaveManager.
		/// </summary>
		/// <param name="key"> Key to pass to the SaveManager. </param>
		/// <param name="toSave"> Object to save - must be serializable. </param>
		/// <param name="commitSaves"> Whether or not to write to disk straight away. </param>
		public static void SaveObject(string key, object toSave, bool commitSaves = false)
		{
			if (toSave == null || string.IsNullOrEmpty(key))
			{
				return;
			}

			// A serializer result of null or empty counts as a failure and nothing is written.
			string saveData = JsonUtil.Serialize(toSave);

			if (string.IsNullOrEmpty(saveData))
			{
				JellyLog.Log("SaveManager.Save(object): Failed to serialize object {0}.", LogLevelType.Error, toSave);
				return;
			}

			// The JSON goes through SaveString without committing; the commit happens once below.
			SaveString(key, saveData);

			if (commitSaves)
			{
				CommitSaves();
			}
		}

		/// <summary>
		/// Write our saves out to disk. Use this sparingly.
		/// </summary>
		public static void CommitSaves()
		{
			// Writes to disk synchronously, which can stall a frame.
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Load some string data with a key. Use default value to make it foolproof.
		/// </summary>
		/// <param name="key"> A string representing the key for the data. </param>
		/// <param name="defaultValue"> The value to return if there is no data associated with the key. </param>
		/// <returns></returns>
		public static string Load(string key, string defaultValue)
		{
			if (string.IsNullOrEmpty(key))
				return defaultValue;

			// PlayerPrefs returns the default only when the key is absent; a key stored under
			// another type is not told apart here.
			return PlayerPrefs.GetString(key, defaultValue);
		}

		/// <summary>
		/// Load some int data with a key. Use default value to make it foolproof.
		/// </summary>
		/// <param name="key"> A string representing the key for the data. </param>
		/// <param name="defaultValue"> The value to return if there is no data associated with the key. </param>
		/// <returns></returns>
		public static int Load(string key, int defaultValue)
		{
			if (string.IsNullOrEmpty(key))
				return defaultValue;

			return PlayerPrefs.GetInt(key, defaultValue);
		}

		/// <summary>
		/// Load some float data with a key. Use default value to make it foolproof.
		/// </summary>
		/// <param name="key"> A string representing the key for the data. </param>
		/// <param name="defaultValue"> The value to return if there is no data associated with the key. </param>
		/// <returns></returns>
		public static float Load(string key, float defaultValue)
		{
			if (string.IsNullOrEmpty(key))
				return defaultValue;

			return PlayerPrefs.GetFloat(key, defaultValue);
		}

		/// <summary>
		/// Load some bool data with a key. Use default value to make it foolproof.
		/// </summary>
		/// <param name="key"> A string representing the key for the data. </param>
		/// <param name="defaultValue"> The value to return if there is no data associated with the key. </param>
		/// <returns></returns>
		public static bool Load(string key, bool defaultValue = false)
		{
			if (string.IsNullOrEmpty(key))
				return defaultValue;

			// Any stored int other than 1, including values saved with SaveInt, reads back as
			// false.
			return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
		}

		/// <summary>
		/// Loads an object with a key. Use the defaultValue to not get the annoying errors when
		/// you need to use the load before the value has been saved initially.
		/// </summary>
		/// <typeparam name="T"> The type of data you are loading. </typeparam>
		/// <param name="key"> The key that the data is saved with. </param>
		/// <param name="defaultValue"> The value to return if there is no data associated with the key. </param>
		/// <returns></returns>
		public static T Load<T>(string key, T defaultValue) where T : class
		{
			if (string.IsNullOrEmpty(key))
				return defaultValue;

			// A missing key gives an empty string here, which falls through to the default.
			string obj = PlayerPrefs.GetString(key);
			if (string.IsNullOrEmpty(obj))
				return defaultValue;

			// A stored string that does not deserialize to T goes straight to JsonUtil, so its
			// failure behaviour decides the result, not defaultValue.
			return JsonUtil.Deserialize<T>(obj);
		}
	}
}
