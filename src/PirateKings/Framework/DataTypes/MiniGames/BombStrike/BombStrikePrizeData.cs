/*
 * Holds one Bomb Strike prize as a type and a long amount. It can be built from server data or
 * from raw values, and Clone copies both values into a new instance.
 */
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.DataTypes.MiniGames.BombStrike
{
    public class BombStrikePrizeData : ICloneable<BombStrikePrizeData>
    {
        public BombStrikePrizeData(BombStrikePrizeServerData serverData)
        {
            // Casting to an enum in C# does not check the value, so an unknown server type is kept
            // as an undefined PrizeType.
            Type = (PrizeType) serverData.Type;
            Amount = serverData.Amount;
        }

        public BombStrikePrizeData(PrizeType type, long amount)
        {
            Type = type;
            Amount = amount;
        }

        public PrizeType Type { get; private set; }

        public long Amount { get; private set; }

        public BombStrikePrizeData Clone()
        {
            var clone = new BombStrikePrizeData(Type, Amount);

            return clone;
        }

        public override string ToString()
        {
            return string.Format("{0}={1}", Type, Amount);
        }
    }
}
