namespace PirateKings.Input
{
    /// <summary>
    /// Asks the input manager to restrict input to Mode; Name and Description say who locked and why.
    /// </summary>
    public class InputLockRequest
    {
        public InputLockRequest(InputMode mode, string name, string description)
        {
            Mode = mode;
            Name = name;
            Description = description;
        }

        public InputMode Mode { get; private set; }

        public string Name { get; private set; }

        public string Description { get; private set; }
    }
}
