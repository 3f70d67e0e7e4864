/*
 * Handles the BombStrike mini game: bomb balances, item data, hits and prize claims. Balance,
 * item, hit and claim queries return promises. UpdateBombsBalance applies a delta for one bomb
 * type and returns an int, and SetBombsBalance takes a list of balance server data.
 */
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using RSG;

namespace PirateKings.Framework.Services
{
    public interface IBombStrikeService
    {
        int MinIslandLevelRequired { get; }
        bool HasReachedMinIslandLevel { get; }
        bool IsInitialized { get; }
        void Initialize();
        int GetBombDamagePoints(BombType bombType);
        IPromise<BombStrikeBalanceData> GetBombsBalance();
        IPromise<BombStrikeMiniGameData> GetItemsData();
        IPromise<BombStrikeItemHitResult> HitItem(string itemId, int itemHp, BombType bombType);
        IPromise<System.Collections.Generic.List<BombStrikePrizeData>> ClaimPrizes();
        int UpdateBombsBalance(BombType bombType, int bombDeltaBalance);
        void SetBombsBalance(System.Collections.Generic.List<global::Web_Service.ServerObjects.DataObjects.BombBalanceServerData> bombsBalance);
    }
}
