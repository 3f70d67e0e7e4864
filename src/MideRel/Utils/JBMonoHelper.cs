using System;
using UnityEngine;

namespace MideRel.Utils
{
    public static class JBMonoHelper
    {
        /// <summary>
        /// A hidden object that lives across scenes and hands the engine's frames to plain classes:
        /// OnUpdateFrame every frame, EverySecond each time a full second of unscaled time has passed.
        /// It is created when the first handler is added.
        /// </summary>
        public class HelperGameObject : MonoBehaviour
        {
            private static HelperGameObject _instance;
            private static Action _onUpdateFrame;
            private static Action _everySecond;

            private float _nextSecond;

            public static event Action OnUpdateFrame
            {
                add
                {
                    EnsureInstance();
                    _onUpdateFrame += value;
                }
                remove { _onUpdateFrame -= value; }
            }

            public static event Action EverySecond
            {
                add
                {
                    EnsureInstance();
                    _everySecond += value;
                }
                remove { _everySecond -= value; }
            }

            private static void EnsureInstance()
            {
                if (_instance == null)
                {
                    GameObject host = new GameObject("JBMonoHelper");
                    DontDestroyOnLoad(host);
                    _instance = host.AddComponent<HelperGameObject>();
                }
            }

            private void Awake()
            {
                _nextSecond = Time.unscaledTime + 1f;
            }

            private void Update()
            {
                _onUpdateFrame?.Invoke();
                while (Time.unscaledTime >= _nextSecond)
                {
                    _nextSecond += 1f;
                    _everySecond?.Invoke();
                }
            }
        }
    }
}
