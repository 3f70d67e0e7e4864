namespace PirateKings.Input
{
    /// <summary>
    /// Handle of one granted lock; giving it back to UnlockInput releases that lock only.
    /// </summary>
    public class InputLockObject
    {
        public InputLockObject(InputLockRequest request)
        {
            Request = request;
        }

        public InputLockRequest Request { get; private set; }
    }
}
