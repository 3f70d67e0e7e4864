/*
 * Fire-and-forget effects for the pinata mini-game: confetti in a pinata's colour, a tap effect at
 * a 2D position, and an A-to-B item animation. None of these calls returns a promise, so callers
 * cannot wait for them to finish.
 */
using UnityEngine;
using PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.Pinata;
using PirateKings.Assets.Scripts.MiniGames.Pinata;

namespace PirateKings.Assets.Scripts.Framework.Managers.MiniGames.Pinata
{
	public interface IPinataMiniGameFxManager
	{
		void PlayConfettiFx(PinataColor pinataColor);
		void PlayTapFx(Vector2 positoin);
		void PlayAtoBAnimation(FxItemData data);
	}
}
