/*
 * Disposable countdown with tick and end events; ulong seconds cannot go negative.
 */
using System;

namespace PirateKings.Framework.Services.Timers
{
    public interface ITimerObject : IDisposable
    {
        event Action<ulong> Tick;
        event Action        Ended;

        void SyncTimer(ulong remainingSeconds);
    }
}
