// Stand-in for StrangeIoC's MediationEvent (not the library): what a view tells its mediation binder.
namespace strange.extensions.mediation.api
{
    public enum MediationEvent
    {
        AWAKE,
        ENABLED,
        DISABLED,
        DESTROYED
    }
}
