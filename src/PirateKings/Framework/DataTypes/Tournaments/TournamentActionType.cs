/*
 * Tournament action groups Attack, Steal and Golden, explicitly numbered 0 to 2.
 */
namespace PirateKings.Framework.DataTypes.Tournaments
{
    public enum TournamentActionType
    {
        Attack = 0,
        Steal = 1,
        Golden = 2
    }
}
