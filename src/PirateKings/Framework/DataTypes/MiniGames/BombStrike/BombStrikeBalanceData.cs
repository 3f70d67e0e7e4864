/*
 * Holds the player's bomb stock as one BombData entry per bomb type, plus a capacity, built from
 * the server's balance list. Setting or changing the balance of a type that has no entry yet adds
 * one, so the list grows on demand. CurrentBombsAmount sums whatever entries exist.
 */
using System.Collections.Generic;
using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Framework.DataTypes.MiniGames.BombStrike
{
    /// <summary>
    /// The player's bombs by type and the most bombs they can hold. The current amount counts
    /// every type.
    /// </summary>
    public class BombStrikeBalanceData
    {
        private readonly List<BombData> _bombs = new List<BombData>();

        public BombStrikeBalanceData(List<BombBalanceServerData> bombsBalance, int maxBombsAmount)
        {
            MaxBombsAmount = maxBombsAmount;

            foreach (var serverData in bombsBalance)
            {
                _bombs.Add(new BombData(serverData));
            }
        }

        public int MaxBombsAmount { get; private set; }

        public IList<BombData> Bombs
        {
            get { return _bombs; }
        }

        public int CurrentBombsAmount
        {
            get
            {
                // Recomputed on every read; for example, 3 of one type and 2 of another give 5.
                var amount = 0;
                foreach (var bomb in _bombs)
                {
                    amount += bomb.Amount;
                }

                return amount;
            }
        }

        public void SetBombsBalance(BombType bombType, int amount)
        {
            GetOrAddBomb(bombType).UpdateBombsAmount(amount);
        }

        /// <summary>
        /// Adds the change to the type's amount and returns the new amount.
        /// </summary>
        public int UpdateBombsBalance(BombType bombType, int bombDeltaBalance)
        {
            var bomb = GetOrAddBomb(bombType);
            // For example, an amount of 4 with a delta of -1 stores 3 and returns 3; a type with
            // no entry starts from the new entry's amount.
            bomb.UpdateBombsAmount(bomb.Amount + bombDeltaBalance);

            return bomb.Amount;
        }

        private BombData GetOrAddBomb(BombType bombType)
        {
            foreach (var bomb in _bombs)
            {
                if (bomb.Type == bombType)
                {
                    return bomb;
                }
            }

            // The new entry is built from server data that sets only the type, so its other fields
            // keep their defaults.
            var newBomb = new BombData(new BombBalanceServerData { Type = bombType });
            _bombs.Add(newBomb);

            return newBomb;
        }
    }
}
