/*
 * Timer whose events pass its name, so one handler can serve several named timers.
 */
using System;

namespace PirateKings.Framework.Services.Timers
{
    public interface INamedTimerObject : IDisposable
    {
        event Action<string, ulong> Tick;
        event Action<string> Ended;
        ulong                       RemainingSeconds { get; }

        void SyncTimer(ulong remainingSeconds);
    }
}
