/*
 * Pirate quest kinds, implicitly numbered; Killer is zero, so it is the default.
 */
namespace PirateKings.Framework.DataTypes.PirateQuests
{
	public enum PirateQuestType
    {
        Killer,
        Robber,
        Other
    }
}
