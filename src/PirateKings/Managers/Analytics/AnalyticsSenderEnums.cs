/*
 * Sources that opened the power-up store or started a maties invite.
 */
namespace PirateKings.Managers.Analytics
{
    public enum PowerUpStoreOpenTrigger
    {
        NavButton,
        PromoPopup
    }

    public enum InviteMatiesSource
    {
        Menu,
        Icon,
        Attack,
        Leaderboard,
        FourthShield,
        Gifting,
        MyMaties,
        PromoPopup
    }
}
