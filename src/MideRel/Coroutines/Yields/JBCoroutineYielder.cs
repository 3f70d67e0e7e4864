/*
 * Starts IEnumerator routines as jelly coroutines and keeps a list that ProcessCoroutines steps
 * through on each call. The list changes only through StateChanged events. A coroutine is added on
 * Running and removed on Paused, Finished, Stopped or CaughtException. The handler is detached
 * only for the last three, so a paused coroutine that runs again is added back.
 */
using MideRel.Coroutines.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;

namespace MideRel.Coroutines.Yields
{
	public class JBCoroutineYielder
	{
		internal List<IJellyYieldInstruction> coroutines = new List<IJellyYieldInstruction>();

		public JBCoroutineYielder()
		{
		}

		/// <summary>
		/// Starts a jelly coroutine routine.
		/// <param name="valueCallback">Callback to run when valuecallback returns a value (GotValue event after return Arguments().Set(value); )</param>
		/// </summary>
		public JellyCoroutine<T> StartCoroutine<T>(IEnumerator routine, Action<T> valueCallback = null)
		{
			var coroutine = new JellyCoroutine<T>(routine);

			if (valueCallback != null)
			{
				coroutine.GotValue += valueCallback;
			}
			// Subscribing before Start means any state change raised during Start is already seen
			// by the yielder.
			coroutine.StateChanged += CoroutineOnStateChanged;
			coroutine.Start();
			return coroutine;
		}

		public JellyCoroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new JellyCoroutine(routine);
			coroutine.StateChanged += CoroutineOnStateChanged;
			coroutine.Start();

			return coroutine;
		}

		private void CoroutineOnStateChanged(JBYieldInstruction coroutine, JBYieldInstruction.YieldStateType newState)
		{
			switch (newState)
			{
				case JBYieldInstruction.YieldStateType.Running:
					coroutines.Add(coroutine);
					break;
				case JBYieldInstruction.YieldStateType.Paused:
					coroutines.Remove(coroutine);
					break;
				case JBYieldInstruction.YieldStateType.Finished:
				case JBYieldInstruction.YieldStateType.Stopped:
				case JBYieldInstruction.YieldStateType.CaughtException:
					coroutines.Remove(coroutine);
					coroutine.StateChanged -= CoroutineOnStateChanged;
					break;
				default:
					throw new ArgumentOutOfRangeException("newState");
			}
		}

		public void ProcessCoroutines()
		{
			//run coroutines
			for (var i = 0; i < coroutines.Count;)
			{
                // i advances only on true. A false result should have removed the entry through a
                // state change, which shifts the next coroutine into index i.
                var current = coroutines[i].MoveNext();
                if(current)
                {
					i++;
				}
			}
		}
	}
}
