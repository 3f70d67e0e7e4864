/*
 * Bridges an Animator's state-machine behaviour to plain callbacks. The constructor finds the
 * AnimatorStateEventsBehaviour on the Animator and subscribes to its enter and exit events, and
 * each event runs every trigger whose state name matches. Dispose detaches both handlers; until
 * then the behaviour keeps a reference to this controller.
 */
using System;
using UnityEngine;

namespace Experiments.PirateKings.Animation
{
    /// <summary>
    /// Runs the callbacks of the given states when the Animator enters or leaves them, until
    /// Dispose. A null Animator gives a controller that never calls back.
    /// </summary>
    public class AnimatorEventTriggersController : IDisposable
    {
        private readonly AnimatorEventTriggerData[] _triggers;
        private AnimatorStateEventsBehaviour _stateEvents;

        public AnimatorEventTriggersController(Animator animator, AnimatorEventTriggerData[] triggers)
        {
            // A null array becomes an empty one, so both handlers loop over nothing instead of
            // throwing.
            _triggers = triggers ?? new AnimatorEventTriggerData[0];
            if (animator == null)
            {
                return;
            }

            // GetBehaviour gives null when the Animator has no such behaviour; the controller then
            // stays unsubscribed and Dispose does nothing.
            _stateEvents = animator.GetBehaviour<AnimatorStateEventsBehaviour>();
            if (_stateEvents != null)
            {
                _stateEvents.StateEntered += OnStateEntered;
                _stateEvents.StateExited += OnStateExited;
            }
        }

        public void Dispose()
        {
            if (_stateEvents != null)
            {
                _stateEvents.StateEntered -= OnStateEntered;
                _stateEvents.StateExited -= OnStateExited;
                // Clearing the field turns a second Dispose into a no-op.
                _stateEvents = null;
            }
        }

        private void OnStateEntered(AnimatorStateInfo stateInfo)
        {
            foreach (AnimatorEventTriggerData trigger in _triggers)
            {
                // Every matching trigger runs, in array order, so two entries for the same state
                // both fire.
                if (trigger.OnEnter != null && stateInfo.IsName(trigger.StateName))
                {
                    trigger.OnEnter();
                }
            }
        }

        private void OnStateExited(AnimatorStateInfo stateInfo)
        {
            foreach (AnimatorEventTriggerData trigger in _triggers)
            {
                if (trigger.OnExit != null && stateInfo.IsName(trigger.StateName))
                {
                    trigger.OnExit();
                }
            }
        }
    }
}
