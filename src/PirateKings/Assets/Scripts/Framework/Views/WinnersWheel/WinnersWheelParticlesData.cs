/*
 * Serializable entry linking a particle density level to a particle count and a sound effect type.
 * It holds the same fields as ParticlesAmountPair, plus the sound.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel;
using System;

namespace PirateKings.Assets.Scripts.Framework.Views.WinnersWheel
{
	[Serializable]
	public struct WinnersWheelParticlesData
	{
		public WinnersWheelParticlesAmountType ParticleAmountType;
		public int ParticleAmount;
		public AudioManager.SoundFXType SoundEffectType;
	}
}
