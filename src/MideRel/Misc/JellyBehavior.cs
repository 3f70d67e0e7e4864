using System.Collections.Generic;
using UnityEngine;

namespace MideRel.Misc
{
	public class JellyBehavior : MonoBehaviour
	{
		/// <summary>
		/// Allows invocation of an action after a certain period of time.
		/// </summary>
		/// <param name="time"> Time after when to invoke. </param>
		/// <param name="action"> Method to invoke - must take 0 parameters. </param>
		public void Invoke(System.Action action, float time)
		{
			StartCoroutine(InvokeAfter(action, time));
		}

		private System.Collections.IEnumerator InvokeAfter(System.Action action, float time)
		{
			yield return new WaitForSeconds(time);
			action();
		}

		/// <summary>
		/// Gets an interface type component from the GameObject.
		/// </summary>
		/// <typeparam name="TInterface"> The interface type to cast the component as.</typeparam>
		/// <returns>GameObject component as type IInterface</returns>
		public TInterface GetInterfaceComponent<TInterface>() where TInterface : class
		{
			// The typeof overload returns Component, so the as cast yields null when no component
			// on this GameObject implements the interface.
			return GetComponent(typeof(TInterface)) as TInterface;
		}

		/// <summary>
		/// Used to get a list of all objects that implement the specified interface.
		/// Obviously, it's slow and not recommended to be called in Update.
		/// </summary>
		/// <typeparam name="TInterface"> Interface to get implements off.</typeparam>
		/// <returns>List of class that implement the interface.</returns>
		public static List<TInterface> FindObjectsOfInterface<TInterface>() where TInterface : class
		{
			// Scans every active MonoBehaviour in the loaded scenes, so the cost grows with scene
			// size.
			Object[] objects = FindObjectsOfType(typeof(MonoBehaviour));

			List<TInterface> interfaces = new List<TInterface>();

			for (int i = 0; i < objects.Length; i++)
			{
				// Each behaviour is checked on its own, so every implementing behaviour is listed once.
				TInterface item = objects[i] as TInterface;

				if (item != null)
					interfaces.Add(item);
			}

			return interfaces;
		}
	}
}
