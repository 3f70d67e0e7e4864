/*
 * Gives subclasses one-line logging through Debugger, where exceptions are reduced to their
 * message at error level. Coroutine starts go to the shared coroutine service, which runs the
 * routine on behalf of the subclass.
 */
using System;
using System.Collections;
using MideRel;
using PirateKings.Assets.Scripts.Utils;
using UnityEngine;

namespace PirateKings.Managers.Caching
{
    /// <summary>
    /// Logging and coroutines for the file cache managers, which are plain classes.
    /// </summary>
    public abstract class BaseFileCacheManager
    {
        protected void LogTrace(string message)
        {
            Debugger.Log(message);
        }

        protected void LogException(string message, Exception exception)
        {
            // Only the exception's message is logged; the exception itself is not passed on.
            Debugger.Log(message + ": " + exception.Message, Debugger.LogLevelType.Error);
        }

        protected Coroutine StartCoroutineInternal(IEnumerator routine)
        {
            return JellyServiceLocator.CoroutineService.StartCoroutine(routine);
        }
    }
}
