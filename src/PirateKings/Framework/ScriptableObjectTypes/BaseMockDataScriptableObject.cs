/*
 * Lazily provides one shared instance of T for each closed generic type. The first access loads
 * the MockData resource named after T, and if none exists it creates an empty in-memory instance.
 * The result is cached in a static field.
 */
using UnityEngine;

namespace PirateKings.Framework.ScriptableObjectTypes
{
	public class BaseMockDataScriptableObject<T> : ScriptableObject where T : ScriptableObject
	{
		private const string DATA_FILE_EXTENTION = ".asset";
		private const string DATA_FILE_PARENT_FOLDER = "Assets/Resources";
		private const string DATA_FILE_FOLDER_NAME = "MockData";
		private const string DATA_FOLDER = DATA_FILE_PARENT_FOLDER + "/" + DATA_FILE_FOLDER_NAME;

		private static string DataTypeName
		{
			get
			{
				return typeof(T).Name;
			}
		}

		private static string TargetResourcePath
		{
			get
			{
				// The path is relative to a Resources folder and has no extension; for a type Foo
				// it is "MockData/Foo".
				return DATA_FILE_FOLDER_NAME + "/" + DataTypeName;
			}
		}

		private static T _instance;
		public static T Instance
		{
			get
			{
				// Unity's overloaded null check also treats a destroyed object as null, so a
				// destroyed instance is loaded again.
				if (_instance == null)
				{
					var candidate = Resources.Load<T>(TargetResourcePath);
					_instance = candidate;
					if (_instance == null)
					{
						_instance = CreateInstance<T>();
					}
				}

				return _instance;
			}
		}
	}
}
