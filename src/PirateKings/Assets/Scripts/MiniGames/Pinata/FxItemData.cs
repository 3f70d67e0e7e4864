using System;
using UnityEngine;

namespace PirateKings.Assets.Scripts.MiniGames.Pinata
{
    /// <summary>
    /// An effect that flies from A to B: how many items and the gap between them.
    /// </summary>
    [Serializable]
    public class FxItemData
    {
        public Transform From;
        public Transform To;
        public int ItemsAmount = 1;
        public float DelayBetweenItems;
    }
}
