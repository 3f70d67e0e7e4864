namespace PirateKings.Input
{
    /// <summary>
    /// The input a lock leaves open. All (0) is the unlocked state.
    /// </summary>
    public enum InputMode
    {
        All,
        GuiOnly,
        UGuiOnly,
        None
    }
}
