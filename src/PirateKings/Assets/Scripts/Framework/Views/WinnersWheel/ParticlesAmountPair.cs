/*
 * Serializable pairing of a particle density level with a particle count, so Unity can store it.
 */
using PirateKings.Assets.Scripts.Framework.DataTypes.WinnersWheel;
using System;

namespace PirateKings.Assets.Scripts.Framework.Views.WinnersWheel
{
	[Serializable]
	public struct ParticlesAmountPair
	{
		public WinnersWheelParticlesAmountType ParticleAmountType;
		public int ParticleAmount;
	}
}
