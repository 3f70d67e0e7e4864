/*
 * Creates plain, named and cycling timers. Durations are ulong seconds, but the cycle length is an
 * int. The overloads with callbacks take tick and done handlers when the timer is created.
 */
using System;

namespace PirateKings.Framework.Services.Timers
{
    public interface ITimersService : IDisposable
    {
        ITimerObject     RunTimerFor(ulong seconds);
        ITimerObject     RunTimerObjectFor(ulong seconds, Action<ulong> everyTickCallback, Action doneCallback);
        ICycleTimerObject RunCyclingTimer(int cycleSeconds, Action everyCycleCallback);
        INamedTimerObject RunNamedTimerFor(string timerName, ulong seconds);
        INamedTimerObject RunNamedTimerFor(string timerName, ulong seconds, Action<string, ulong> everyTickCallback, Action<string> doneCallback);
    }
}
