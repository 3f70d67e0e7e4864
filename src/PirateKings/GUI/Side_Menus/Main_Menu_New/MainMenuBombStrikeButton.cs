	/*
	 * Hides the Bomb Strike menu button when the feature is off or the island level is below the
	 * server minimum; otherwise it activates the button after the bomb balance request completes.
	 */
	using UnityEngine;
	using MideRel;
	using PirateKings.Framework.DataTypes.MiniGames.BombStrike;

	namespace PirateKings.GUI.Side_Menus.Main_Menu_New
	{


		public class MainMenuBombStrikeButton : MonoBehaviour
		{
			private void Start()
			{
				if (!LoginResponseContainer.IsBombStrikeFeatureEnabled)
				{
					gameObject.SetActive(false);
					return;
				}

				int displayAtIslandLevel = LoginResponseContainer.LoginResponse.Variables.min_bs_island_level;
				int currentIslandLevel = JellyServiceLocator.CkmClient.LatestPlayerIslandImage.Level;
				// The check is inclusive: with a minimum of 5, level 5 qualifies and level 4 hides
				// the button.
				bool isActiveOnPlayerMap = (currentIslandLevel >= displayAtIslandLevel);
				if (!isActiveOnPlayerMap)
				{
					gameObject.SetActive(false);
					return;
				}

				JellyServiceLocator.BombStrikeService.GetBombsBalance()
					.Done((BombStrikeBalanceData data) =>
				{
					gameObject.SetActive(true);
				});
			}
		}
	}
