/*
 * Timer that can pause, continue and reset, on top of ITimerObject.
 */
namespace PirateKings.Framework.Services.Timers
{
    public interface ICycleTimerObject : ITimerObject
    {
        void Pause();

        void Continue();

        void Reset();
    }
}
