namespace PirateKings.Input
{
    /// <summary>
    /// Locks by mode alone: each LockInput is undone by one UnlockInput of the same mode.
    /// </summary>
    public interface ISimpleInputManager
    {
        void LockInput(InputLockModes mode);

        void UnlockInput(InputLockModes mode);
    }
}
