/*
 * Choice when a popup already exists: keep the current one, or close it and show the new one.
 */
namespace PirateKings.Framework.DataTypes
{
    public enum PopupExistsBehaviour
    {
        DontShowNew,
        ClosePrevousShowNew
    }
}
