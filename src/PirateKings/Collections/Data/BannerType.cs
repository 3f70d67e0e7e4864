/*
 * Banner kinds with implicit values from zero, so None is the default.
 */
namespace PirateKings.Collections.Data
{
    public enum BannerType
    {
        None,
        IAP,
        Popup,
        Static
    }
}
