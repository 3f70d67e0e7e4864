namespace PirateKings.Input
{
    /// <summary>
    /// What a simple lock blocks; Everything blocks all input.
    /// </summary>
    public enum InputLockModes
    {
        Everything
    }
}
