namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects
{
    /// <summary>
    /// NavButton is value 0, so an unset location reads NavButton.
    /// </summary>
    public enum PowerupStoreLocation
    {
        NavButton,
        Top
    }
}
