/*
 * Routes typed server responses to listener methods registered per response type. Register stores
 * each delegate's target and method in a list keyed by typeof(TResponse), creating the list on
 * first use and skipping duplicates, and Unregister removes a matching entry. Raise looks up the
 * list for the response's type and invokes each stored method by reflection, passing the response
 * as its only argument. Lists are only ever created, never removed, so a type stays in the
 * dictionary after its last listener unregisters.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using MideRel.Utils;
using MideRel.Extensions;
using MideRel.ServerComms.Interfaces;

namespace MideRel.ServerComms.GameServerComms
{
	public class ServerMessaging : IServerMessaging
	{
		/// <summary>
		/// Keyed by the TResponse type argument, not by Response&lt;TResponse&gt;, so Register,
		/// Unregister and Raise must use the same type argument to reach the same list.
		/// </summary>
		readonly IDictionary<Type, IList<CallerInfo>> _listenersDictionary = new Dictionary<Type, IList<CallerInfo>>();	// <responseType, listenersList>
		
		public ServerMessaging ()
		{
		}
		
		#region IServerMessaging implementation
		
		public int ListenersCountByType (Type type)
		{
			IList<CallerInfo> list = GetListenersListByType(type);
			// A type that was never registered gives a null list, which counts as zero just like a
			// list that has been emptied.
			return list.IsNullOrEmpty() ? 0 : list.Count;
		}
		
		public void Register <TResponse>(Action<Response<TResponse>> listenerMethod)
		{
			ArgumentValidator.AssertNotNull(listenerMethod, "listenerMethod");

			IList<CallerInfo> listenersList = GetOrAddListenersList(typeof(TResponse));

			CallerInfo listenerCallerInfo = new CallerInfo(listenerMethod.Target, listenerMethod.Method);
			// Entries are compared by target and method rather than by delegate identity, so
			// passing the same method group twice, as in Register(OnScore) twice, stores one
			// entry.
			CallerInfo foundCallerInfo = FindCallerInfo(listenersList, listenerCallerInfo);
			if (foundCallerInfo == null)
			{
				listenersList.Add(listenerCallerInfo);
			}
		}

		IList<CallerInfo> GetOrAddListenersList (Type responseType)
		{
			IList<CallerInfo> listenersList;
			if (_listenersDictionary.ContainsKey(responseType))
			{
				listenersList = _listenersDictionary[responseType];
			}
			else
			{
				listenersList = new List<CallerInfo>();
				_listenersDictionary.Add(responseType, listenersList);
			}

			return listenersList;
		}
		
		public void Unregister <TResponse>(Action<Response<TResponse>> listenerMethod)
		{
			Type type = typeof(TResponse);
			IList<CallerInfo> listenersList = GetListenersListByType(type);
			// Unregistering for an unknown type, or for one whose listeners are all gone, returns
			// without doing anything.
			if (listenersList.IsNullOrEmpty())
			{
				return;
			}
			
			CallerInfo listenerCallerInfo = new CallerInfo(listenerMethod.Target, listenerMethod.Method);
			
			CallerInfo foundCallerInfo = FindCallerInfo(listenersList, listenerCallerInfo);
			if (foundCallerInfo != null)
			{
				listenersList.Remove(foundCallerInfo);
			}
		}
		
		CallerInfo FindCallerInfo (IList<CallerInfo> listenersList, CallerInfo listenerCallerInfo)
		{
			CallerInfo result = null;
			// Returns the first match, and since Register keeps entries distinct there is at most
			// one.
			foreach (CallerInfo eachCI in listenersList)
			{
				if (eachCI.IsEqualTo(listenerCallerInfo))
				{
					result = eachCI;
					break;
				}
			}
			
			return result;
		}

		#region Handling responses
		public void Raise <TResponse>(Response<TResponse> response)
		{
			Type type = typeof(TResponse);
			IList<CallerInfo> listenersList = GetListenersListByType(type);

			if (!listenersList.IsNullOrEmpty())
			{
				foreach (CallerInfo eachCI in new List<CallerInfo>(listenersList))
				{
					// Called through reflection, so an exception thrown by a handler arrives
					// wrapped in TargetInvocationException and stops the remaining handlers. A
					// handler may unregister itself here, since the loop walks a copy of the list.
					eachCI.MethodInfo.Invoke(eachCI.Target, new object[] { response });
				}
			}
		}

		IList<CallerInfo> GetListenersListByType (Type responseType)
		{
			IList<CallerInfo> listenersList = null;
			if (_listenersDictionary.ContainsKey(responseType))
			{
				listenersList = _listenersDictionary[responseType];
			}
			
			return listenersList;
		}
		#endregion
		#endregion

		#region Inner classes

		class CallerInfo
		{
			public CallerInfo (object target, MethodInfo methodInfo)
			{
				Target = target;
				MethodInfo = methodInfo;
			}

			public object Target { get; private set; }

			public MethodInfo MethodInfo { get; private set; }

			/// <summary>
			/// A CallerInfo whose MethodInfo is null never equals anything, itself included.
			/// </summary>
			public bool IsEqualTo (CallerInfo callerInfo)
			{
				bool result = false;
				// Static methods have a null target, which matches another null target.
				if (MethodInfo != null)
				{
					bool isTargetsEqual = Equals(Target, callerInfo.Target);
					bool isMethodInfoEquals = MethodInfo.Equals(callerInfo.MethodInfo);
					result = isTargetsEqual && isMethodInfoEquals;
				}

				return result;
			}
		}
		#endregion
	}
}
