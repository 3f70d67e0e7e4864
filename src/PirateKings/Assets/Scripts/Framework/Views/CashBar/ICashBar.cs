/*
 * Cash bar view: it enables, shows and styles the buy button, shows the pinata indicator, and
 * controls the shield display and count. It also updates the star text and effect, and exposes its
 * slider and top-bar cash parts.
 */
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Views.CashBar
{
	public interface ICashBar
	{
		void SetBuyButtonEnabledState(bool isEnabled);
		void HideBuyBtn();
		void ShowBuyBtn();
		void UpdateBuyBtnVisualState(TopBarStoreButtonState state);

		void ShowPinataIndicator();
		void BumpAndShakeShieldDisplay();
		void SetShieldDisplay(bool showShieldDisplay);
		bool AreShieldsAtMax();
		void UpdateShields(int shieldAmount, bool overrideAddedShield = false);
		void UpdateStarsText(string value);
		void PlayStarWonParticleSystem();
		Vector3 GetStarPostion();
		GUISlider GuiSlider { get; }
		TopBarCash TopBarCash { get; }
	}
}
