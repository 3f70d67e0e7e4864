/*
 * Pairs a Bomb Strike prize with the Unity Transform it is shown on. Both values are set only in
 * the constructor.
 */
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.DataTypes.MiniGames.BombStrike
{
    public class BombStrikePrizeDisplayData
    {
        public BombStrikePrizeDisplayData(BombStrikePrizeData prizeData, Transform transform)
        {
            PrizeData = prizeData;
            Transform = transform;
        }

        public BombStrikePrizeData PrizeData { get; private set; }

        public Transform Transform { get; private set; }
    }
}
