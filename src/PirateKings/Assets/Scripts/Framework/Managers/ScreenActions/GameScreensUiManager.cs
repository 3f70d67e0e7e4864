/*
 * Runs a screen's queued actions when a transition ends on that screen. Initialize registers the
 * wheel queue under the Wheel state and subscribes to the transition-end event,
 * OnGameScreenTransitionEnd triggers the queue mapped to the ended state, and Dispose clears the
 * map and unsubscribes.
 */
using MideRel.Extensions;
using PirateKings.Framework.Services;
using PirateKings.Assets.Scripts.Framework.Services;
using System.Collections.Generic;
using System;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Managers.ScreenActions
{
	public class GameScreensUiManager : IGameScreensUiManager, IDisposable
	{
		private IDictionary<TransitionManager.TransitionState, ITriggerableScreenActionsQueue> _screenQueues = new Dictionary<TransitionManager.TransitionState, ITriggerableScreenActionsQueue>();
				
		public GameScreensUiManager()
		{
		}

		[PostConstruct]
		public void Initialize()
		{
			// The injected wheel queue must also implement ITriggerableScreenActionsQueue, or this
			// cast throws.
			_screenQueues.SafeAdd(TransitionManager.TransitionState.Wheel, (ITriggerableScreenActionsQueue)WheelScreenActions);

			// Removing first keeps repeated Initialize calls from subscribing twice.
			TransitionManager.OnTransitionEnd -= OnGameScreenTransitionEnd;
			TransitionManager.OnTransitionEnd += OnGameScreenTransitionEnd;
		}

		public void Dispose()
		{
			_screenQueues.Clear();

			TransitionManager.OnTransitionEnd -= OnGameScreenTransitionEnd;
		}

		private void OnGameScreenTransitionEnd(TransitionManager.TransitionState endState)
		{
			// States with no registered queue are ignored.
			if (!_screenQueues.ContainsKey(endState))
			{
				return;
			}

			ITriggerableScreenActionsQueue screenActionsQueue = _screenQueues[endState];
			screenActionsQueue.Trigger();
		}

		[Inject]
		public IWheelScreenActionsQueue WheelScreenActions { get; set; }

		[Inject]
		public TransitionManager TransitionManager { get; set; }
	}
}
