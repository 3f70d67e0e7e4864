using System;
using System.Collections;
using PirateKings.Assets.Scripts.Extensions;
using RSG;
using UnityEngine;

/// <summary>
/// Moves the camera between the game's screens. A transition plays the animator state named after
/// its trigger (or its target when the trigger is None); when that state has run, CurrentState
/// becomes the target and OnTransitionEnd is raised. A transition asked for while another runs
/// starts after it.
/// </summary>
public class TransitionManager : JellySingletonHolder<TransitionManager, TransitionManager>
{
    public enum TransitionState
    {
        Wheel,
        MainMenu,
        MyIslandView,
        Attack,
        Steal,
        EndTransition
    }

    public enum TransitionTrigger
    {
        None
    }

    [SerializeField] private Animator _cameraAnimator;

    public event Action<TransitionState, TransitionState, float> OnTransitionStart;

    public event Action<TransitionState> OnTransitionEnd;

    public TransitionState CurrentState { get; private set; }

    public bool IsTransitioning { get; private set; }

    public bool IsOnMingleScreen
    {
        get { return CurrentState == TransitionState.MainMenu; }
    }

    public IEnumerator TransitionTo(TransitionState target, TransitionTrigger trigger = TransitionTrigger.None, Action onComplete = null)
    {
        while (IsTransitioning)
        {
            yield return null;
        }

        IsTransitioning = true;
        TransitionState from = CurrentState;
        string stateName = trigger == TransitionTrigger.None ? target.ToString() : trigger.ToString();
        _cameraAnimator.SetTrigger(stateName);
        AnimatorStateInfo info = _cameraAnimator.GetCurrentAnimatorStateInfo(0);
        OnTransitionStart?.Invoke(from, target, info.length);

        do
        {
            yield return null;
        }
        while (_cameraAnimator.IsPlaying(stateName));

        CurrentState = target;
        IsTransitioning = false;
        onComplete?.Invoke();
        OnTransitionEnd?.Invoke(target);
    }

    public IPromise TransitionPromised(TransitionState target, TransitionTrigger trigger = TransitionTrigger.None)
    {
        Promise promise = new Promise();
        StartCoroutine(TransitionTo(target, trigger, promise.Resolve));
        return promise;
    }
}
