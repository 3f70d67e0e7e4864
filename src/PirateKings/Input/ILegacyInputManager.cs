/*
 * Contract for switching input on and off, taking and releasing input locks, and clearing modal
 * state.
 */
namespace PirateKings.Input
{
    public interface ILegacyInputManager
    {
        bool Enabled { get; set; }

        InputLockObject LockInput(InputLockRequest inputLockRequest);

        void UnlockInput(InputLockObject inputLockObject);

        void ClearModal();
    }
}
