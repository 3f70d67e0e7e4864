// Stand-in helper shared by the SDK stand-ins (no SDK of its own): runs their per-frame work on the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StandIn.Sdks
{
    internal class SdkFrames : MonoBehaviour
    {
        private static SdkFrames _instance;
        private readonly List<Func<bool>> _tasks = new List<Func<bool>>();

        public static void Add(Func<bool> task)
        {
            if (_instance == null)
            {
                var host = new GameObject("SdkStandInFrames");
                DontDestroyOnLoad(host);
                _instance = host.AddComponent<SdkFrames>();
            }
            _instance._tasks.Add(task);
        }

        private void Update()
        {
            foreach (var task in _tasks.ToArray())
            {
                if (task())
                {
                    _tasks.Remove(task);
                }
            }
        }
    }
}
