/*
 * Holds a bomb type and a bomb count. It can be built from server balance data or copied from
 * another BombData. The count can be changed afterwards, but the type cannot.
 */
using System.Text;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.DataTypes.MiniGames.BombStrike
{
    public class BombData
    {
        public BombData()
        {
        }

        public BombData(BombBalanceServerData serverData)
        {
            Type = serverData.Type;
            Amount = serverData.Amount;
        }

        /// <summary>
        /// Copies the two values into a separate instance, so later UpdateBombsAmount calls on
        /// either one do not affect the other.
        /// </summary>
        public BombData(BombData bombData)
        {
            Type = bombData.Type;
            Amount = bombData.Amount;
        }

        public BombType Type { get; private set; }

        public int Amount { get; private set; }

        /// <summary>
        /// Replaces the count outright, with no range check. Negative values are stored as given.
        /// </summary>
        public void UpdateBombsAmount(int newAmount)
        {
            Amount = newAmount;
        }

        public override string ToString()
        {
            var toStringBuilder = new StringBuilder();

            toStringBuilder.AppendFormat("Type: {0}, Amount {1}", Type.ToString(), Amount);

            return toStringBuilder.ToString();
        }
    }
}
