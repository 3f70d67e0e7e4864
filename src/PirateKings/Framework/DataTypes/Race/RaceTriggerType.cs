namespace PirateKings.Framework.DataTypes.Race
{
	/// <summary>
	/// here can be more trigger types later
	/// </summary>
	public enum RaceTriggerType
    {
        /// <summary>
        /// No explicit values. Appending keeps existing values, but inserting shifts them.
        /// </summary>
        RaceWheel,
        BackButton,
        Claim,
        MainButton
    }
}
