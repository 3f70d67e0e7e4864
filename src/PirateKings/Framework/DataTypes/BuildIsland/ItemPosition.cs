using UnityEngine;

namespace PirateKings.Framework.DataTypes.BuildIsland
{
    /// <summary>
    /// Where an island item stands on the ground and in which order it is drawn.
    /// </summary>
    public class ItemPosition
    {
        public ItemPosition(Vector3 position, int sortingOrder)
        {
            Position = position;
            SortingOrder = sortingOrder;
        }

        public Vector3 Position { get; private set; }

        public int SortingOrder { get; private set; }
    }
}
