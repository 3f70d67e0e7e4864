/*
 * Holds the state of one boss part: its id, its location and its current and maximum health. Only
 * current health can change after construction, through UpdateCurrentHealth. NormalizedHealth
 * divides current by maximum in floating point, so 30 of 120 gives 0.25.
 */
using RSG;
using UnityEngine.Serialization;

namespace PirateKings.Assets.Scripts.Framework.Mediators.Missions.BombStrikeTarget
{
	public class BossPartData
	{
		public BossPartData(string bossPartId, int currentHealth, int maxHealth, int locationId)
		{
			BossPartId = bossPartId;
			CurrentHealth = currentHealth;
			MaxHealth = maxHealth;
			LocationId = locationId;
		}

		public float NormalizedHealth
		{
			get
			{
				return (float) CurrentHealth / MaxHealth;
			}
		}

		public string BossPartId { get; private set; }
		public int MaxHealth { get; private set; }
		public int CurrentHealth { get; private set; }
		public int LocationId { get; private set; }
		
		public void UpdateCurrentHealth(int currentHealth)
		{
			CurrentHealth = currentHealth;
		}
	}
}
