/*
 * Wraps Unity coroutine work. DoEveryFrameDuring calls its action with a float each frame for the
 * given duration, WaitFor comes in callback and promise forms, and StartCoroutine returns the
 * Coroutine handle that StopCoroutine takes.
 */
using System;
using System.Collections;
using RSG;
using UnityEngine;

namespace PirateKings.Framework.Services
{
    public interface ICoroutineService
    {
        event Action EachSecond;

        Coroutine DoEveryFrameDuring(Action<float> actionToDo, float durationInSeconds);
        Coroutine DoEveryFrameDuring(Action<float> actionToDo, float durationInSeconds, Action onCompleteAction);
        IPromise PromisedDoEveryFrameDuring(Action<float> actionToDo, float durationInSeconds);

        Coroutine StartCoroutine(IEnumerator coroutine);
        void StopCoroutine(Coroutine coroutine);

        Coroutine WaitFor(Action callback, float delay);
        IPromise WaitFor(float delay);
        IPromise WaitForFramesAmount(int framesAmount);
    }
}
