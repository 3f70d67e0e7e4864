/*
 * Names popup kinds as implicitly numbered members, from ExitApplication at zero through
 * CollectionTutorialIntro at 28. Values depend on position, so inserting a member anywhere but the
 * end shifts every later value.
 */
namespace PirateKings.Framework.DataTypes
{
    public enum PopupNamesType
    {
        ExitApplication,

        Promo,

        AvatarEnterName,

        NoFreeChestVideo,
        
        IncentiveChestPopup,
        
        OutOfCashTheft,
        
        WatchVideo,
        
        PowerupsStore,
        
        BuyFasterMiners,
        
        Credits,
        
        SendFourthShield,
        
        AutoSpinTutorial,
        
        FacebookDisconnect,
        
        InviteMaties,

        InsertFriendCode,

        RemoveFriend,
		
		Upsale,
		
		TriggeredPromotion,

		Tournament,

		TutorialEnd,

		NewWheelBetMultiplier,

		GenericChallenge,

		GenericChallengeResults,

		RaffleChallenge,

		MissionEnd,

		MissionIntro,

        WinnersWheelInfo,

        WinnersWheelTimeUp,

        CollectionTutorialIntro
    }
}
