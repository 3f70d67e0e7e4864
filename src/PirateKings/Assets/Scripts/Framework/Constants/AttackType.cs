/*
 * Tells a regular attack apart from a revenge attack.
 */
namespace PirateKings.Assets.Scripts.Framework.Constants
{
    public enum AttackType
    {
        Regular,
        Revenge
    }
}
