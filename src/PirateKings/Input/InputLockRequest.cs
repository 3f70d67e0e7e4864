namespace PirateKings.Input
{
    /// <summary>
    /// Asks the input manager to restrict input to Mode; Name and Description say who locked and why.
    /// While a lock asking for it is held, the loading icon shows.
    /// </summary>
    public class InputLockRequest
    {
        public InputLockRequest(InputMode mode, string name, string description, bool shouldShowLoaderIcon = true)
        {
            Mode = mode;
            Name = name;
            Description = description;
            ShouldShowLoaderIcon = shouldShowLoaderIcon;
        }

        public InputMode Mode { get; private set; }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public bool ShouldShowLoaderIcon { get; private set; }
    }
}
