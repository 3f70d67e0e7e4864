/*
 * One popup's background and button image URLs, plus a flag for a finished campaign.
 */
namespace PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel
{
	public struct WinnersWheelPopupsUrlData
	{
		public string PopupBackgroundImageUrl;
		public string PopupButtonImageUrl;
		public bool IsCampaignFinished;
	}
}
