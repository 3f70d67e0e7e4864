namespace PirateKings
{
    /// <summary>
    /// What a wheel segment pays. The server names it in the slot's Type, matched without case.
    /// </summary>
    public enum WheelEconomyType
    {
        Cash,
        CashBomb,
        Golden,
        Spins,
        Shield,
        Attack,
        Steal
    }
}
