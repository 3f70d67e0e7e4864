using UnityEngine;

namespace PirateKings.Framework.ScriptableObjectTypes
{
	/// <summary>
	/// Singleton for editable data of type T, loaded as the mock data is.
	/// </summary>
	public class BaseDataEditingScriptableObject<T> : BaseMockDataScriptableObject<T> where T : ScriptableObject
	{
	}
}
