namespace PirateKings.GUI
{
    /// <summary>
    /// The main screen's Pirate Kings button, as the context shares it.
    /// </summary>
    public interface IPirateKingsButton
    {
    }
}
