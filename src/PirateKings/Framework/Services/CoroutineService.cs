/*
 * Gives plain classes coroutines by running them all on one hidden component that the constructor
 * creates, and from which the constructor starts the once-a-second loop. Each callback method
 * starts a coroutine on that host and returns its handle. Each promise method wraps a callback
 * method by passing the promise's Resolve as the callback. Durations and delays use scaled game
 * time; only EachSecond uses real time.
 */
using System;
using System.Collections;
using RSG;
using UnityEngine;

namespace PirateKings.Framework.Services
{
    /// <summary>
    /// Runs coroutines for plain classes on a host object that survives scene loads, and raises
    /// EachSecond once a second.
    /// </summary>
    public class CoroutineService : ICoroutineService
    {
        /// <summary>
        /// Every coroutine started here belongs to this component, so StopCoroutine only works on
        /// handles that came from this service.
        /// </summary>
        private readonly MonoBehaviour _host;

        /// <summary>
        /// Each instance makes its own host object and its own EachSecond loop.
        /// </summary>
        public CoroutineService()
        {
            var hostObject = new GameObject("CoroutineService");
            // Without this, a scene load would destroy the host and end every running coroutine,
            // EachSecond included.
            UnityEngine.Object.DontDestroyOnLoad(hostObject);
            _host = hostObject.AddComponent<CoroutineServiceHost>();
            _host.StartCoroutine(RaiseEachSecond());
        }

        public event Action EachSecond;

        public Coroutine StartCoroutine(IEnumerator coroutine)
        {
            return _host.StartCoroutine(coroutine);
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            // A null handle is ignored rather than passed to Unity.
            if (coroutine != null)
            {
                _host.StopCoroutine(coroutine);
            }
        }

        public Coroutine DoEveryFrameDuring(Action<float> actionToDo, float durationInSeconds)
        {
            return DoEveryFrameDuring(actionToDo, durationInSeconds, null);
        }

        public Coroutine DoEveryFrameDuring(Action<float> actionToDo, float durationInSeconds, Action onCompleteAction)
        {
            return _host.StartCoroutine(EveryFrame(actionToDo, durationInSeconds, onCompleteAction));
        }

        /// <summary>
        /// The Coroutine handle is dropped, so this run can't be stopped through StopCoroutine; the
        /// promise resolves right after the action's final call with 1.
        /// </summary>
        public IPromise PromisedDoEveryFrameDuring(Action<float> actionToDo, float durationInSeconds)
        {
            var promise = new Promise();
            DoEveryFrameDuring(actionToDo, durationInSeconds, promise.Resolve);
            return promise;
        }

        public Coroutine WaitFor(Action callback, float delay)
        {
            return _host.StartCoroutine(Delayed(callback, delay));
        }

        /// <summary>
        /// The handle is dropped; the promise resolves after delay seconds of scaled time.
        /// </summary>
        public IPromise WaitFor(float delay)
        {
            var promise = new Promise();
            WaitFor(promise.Resolve, delay);
            return promise;
        }

        /// <summary>
        /// With framesAmount of zero or less the loop never yields, so the promise is resolved
        /// inside StartCoroutine, before this method returns.
        /// </summary>
        public IPromise WaitForFramesAmount(int framesAmount)
        {
            var promise = new Promise();
            _host.StartCoroutine(Frames(promise, framesAmount));
            return promise;
        }

        /// <summary>
        /// The action gets the part of the duration that has passed, from 0 to 1.
        /// </summary>
        private IEnumerator EveryFrame(Action<float> actionToDo, float durationInSeconds, Action onCompleteAction)
        {
            // Time.time is scaled, so progress stalls while Time.timeScale is 0.
            float start = Time.time;
            float progress = 0f;
            while (progress < 1f)
            {
                // A zero or negative duration gives progress 1 at once, with no division. Example:
                // duration 2 and 0.5 s gone gives 0.25.
                progress = durationInSeconds <= 0f ? 1f : Mathf.Clamp01((Time.time - start) / durationInSeconds);
                actionToDo(progress);
                // There is no yield after reaching 1, so the completion callback runs in the same
                // frame as the action's last call.
                if (progress < 1f)
                {
                    yield return null;
                }
            }
            onCompleteAction?.Invoke();
        }

        private IEnumerator Delayed(Action callback, float delay)
        {
            yield return new WaitForSeconds(delay);
            callback?.Invoke();
        }

        private IEnumerator Frames(Promise promise, int framesAmount)
        {
            // Each yield waits one frame; with 3 the promise resolves on the third frame after the
            // start.
            for (int i = 0; i < framesAmount; i++)
            {
                yield return null;
            }
            promise.Resolve();
        }

        private IEnumerator RaiseEachSecond()
        {
            while (true)
            {
                // Real time, so EachSecond keeps firing while Time.timeScale is 0; the loop runs
                // as long as the host lives.
                yield return new WaitForSecondsRealtime(1f);
                EachSecond?.Invoke();
            }
        }

        /// <summary>
        /// An empty component, needed only because coroutines must run on a MonoBehaviour.
        /// </summary>
        private class CoroutineServiceHost : MonoBehaviour
        {
        }
    }
}
