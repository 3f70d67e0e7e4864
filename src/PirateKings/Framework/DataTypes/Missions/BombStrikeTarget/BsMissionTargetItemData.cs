/*
 * Holds one bomb-strike target's identity, location and hit points, and derives from them a 0–1
 * health fraction and whether the target's type gets the special effect. Everything is set once
 * through the constructor; afterwards only the current hit points change, through UpdateCurrentHp,
 * which floors them at zero.
 */
using System;


namespace PirateKings.Framework.DataTypes.Missions.BombStrikeTarget
{
    public class BsMissionTargetItemData
    {
        #region API

        public BsMissionTargetItemData()
        {
        }

        public BsMissionTargetItemData( string       id,            BsTargetItemType type,
                                        int          locationId,    int              maxHp,
                                        int          currentHp )
        {
            Id = id;
            Type = type;
            LocationId = locationId;
            MaxHp = maxHp;
            CurrentHp = currentHp;
        }

        public string Id { get; private set; }

        public BsTargetItemType Type { get; private set; }

        public int LocationId { get; private set; }

        public int MaxHp { get; private set; }

        /// <summary>
        /// Read only property, use update method UpdateCurrentHp(int currentHp)
        /// </summary>
        public int CurrentHp { get; private set; }

        /// <summary>
        /// A normalized value between 0 - 1.
        /// 0 means dead target, 1 is perfectly healthy target
        /// </summary>
        public float NormalizedHp
        {
            get
            {
                // Both operands are cast to float so the division is not integer division; for
                // example CurrentHp 25 and MaxHp 100 give 0.25 rather than 0.
                return (float)CurrentHp / (float)MaxHp;
            }
        }

        public bool ShouldPlayWowFx
        {
            get
            {
                // The listed tower, fort, lighthouse and watch types return true; any other type
                // falls through to false.
                switch (Type)
                {
                    case BsTargetItemType.Tower:
                    case BsTargetItemType.BigFort:
                    case BsTargetItemType.SmallLightHouse:
                    case BsTargetItemType.TowerSkull:
                    case BsTargetItemType.SmallWatchSpike:
                    case BsTargetItemType.SmallWatch:
                    case BsTargetItemType.BigFortC:
                    case BsTargetItemType.BigFortD:
                        return true;
                    case BsTargetItemType.BigFortA:
                        return true;
                }

                return false;
            }
        }
        #endregion

        #region Public methods

        public void UpdateCurrentHp( int currentHp )
        {
            // A negative value, for example -30, is stored as 0, so NormalizedHp does not drop
            // below zero while MaxHp is positive.
            CurrentHp = Math.Max( 0, currentHp );
        }

        #endregion
    }
}
