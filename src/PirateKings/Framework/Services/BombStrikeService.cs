using System;
using System.Collections.Generic;
using PirateKings.Assets.Scripts.Debug.CrashlyticsCustomLogs;
using PirateKings.Assets.Scripts.Framework.Signals.MiniGames;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Framework.DataTypes.MiniGames.BombStrike;
using PirateKings.Utils;
using RSG;
using Web_Service.ServerObjects.DataObjects;
using Web_Service.ServerObjects.Responses;

namespace PirateKings.Framework.Services
{
    /// <summary>
    /// The bomb strike game's server side: the map, the hits, the prize claim and the player's bomb
    /// balance, kept in step with every reply that carries it. Once the player reaches the minimum
    /// island level it announces the unlocked feature with the balance.
    /// </summary>
    public class BombStrikeService : IBombStrikeService, IDisposable
    {
        [Inject]
        public CKMClient CkmClient { get; set; }

        [Inject]
        public UnlockBombStrikeFeatureSignal UnlockBombStrikeFeatureSignal { get; set; }

        private readonly BombStrikeBalanceData _bombsBalance;
        private Dictionary<BombType, int> _bombsDamagePoints;
        private bool _isBalanceSynced;
        private bool _wasMinIslandLevelReached;

        public BombStrikeService()
        {
            _bombsBalance = new BombStrikeBalanceData(new List<BombBalanceServerData>(), MaxBombsAmount);
        }

        public int MinIslandLevelRequired
        {
            get { return LoginResponseContainer.LoginResponse.Variables.min_bs_island_level; }
        }

        /// <summary>
        /// False while the login variables or the island image are missing.
        /// </summary>
        public bool HasReachedMinIslandLevel
        {
            get
            {
                return LoginResponseContainer.HasVariables && CkmClient.LatestPlayerIslandImage != null
                    && CkmClient.LatestPlayerIslandImage.Level >= MinIslandLevelRequired;
            }
        }

        public bool IsInitialized { get; private set; }

        private int MaxBombsAmount
        {
            get { return LoginResponseContainer.HasVariables ? LoginResponseContainer.LoginResponse.Variables.bomb_cap : 0; }
        }

        public void Initialize()
        {
            _wasMinIslandLevelReached = HasReachedMinIslandLevel;
            CkmClient.OnServerResponse -= OnServerResponse;
            CkmClient.OnServerResponse += OnServerResponse;
            IsInitialized = true;
        }

        public void Dispose()
        {
            CkmClient.OnServerResponse -= OnServerResponse;
        }

        /// <summary>
        /// Known after the first bomb strike data has been fetched.
        /// </summary>
        public int GetBombDamagePoints(BombType bombType)
        {
            return _bombsDamagePoints[bombType];
        }

        /// <summary>
        /// Fetches the balance from the server the first time; afterwards every reply, wheel and
        /// mission update keeps it current, so it is answered at once.
        /// </summary>
        public IPromise<BombStrikeBalanceData> GetBombsBalance()
        {
            if (_isBalanceSynced)
            {
                return Promise<BombStrikeBalanceData>.Resolved(_bombsBalance);
            }

            return RequestBombStrikeData().Then(response => _bombsBalance);
        }

        public IPromise<BombStrikeMiniGameData> GetItemsData()
        {
            return RequestBombStrikeData().Then(response => new BombStrikeMiniGameData(response));
        }

        /// <summary>
        /// The balance in the reply is applied before the result is checked, so a refused hit
        /// still corrects the count.
        /// </summary>
        public IPromise<BombStrikeItemHitResult> HitItem(string itemId, int itemHp, BombType bombType)
        {
            var promise = new Promise<BombStrikeItemHitResult>();

            CkmClient.HitBombStrikeItem(itemId, itemHp, bombType, response =>
            {
                SetBombsBalance(response.BombBalance);
                if (!IsSuccess("HitBombStrikeItem", response, promise))
                {
                    return;
                }

                promise.Resolve(new BombStrikeItemHitResult(response, MaxBombsAmount));
            });

            return promise;
        }

        public IPromise<List<BombStrikePrizeData>> ClaimPrizes()
        {
            var promise = new Promise<List<BombStrikePrizeData>>();

            CkmClient.ClaimBombStrikePrizes(response =>
            {
                if (!IsSuccess("ClaimBombStrikePrizes", response, promise))
                {
                    return;
                }

                var prizes = new List<BombStrikePrizeData>();
                if (response.Prizes != null)
                {
                    foreach (var serverData in response.Prizes)
                    {
                        prizes.Add(new BombStrikePrizeData(serverData));
                    }
                }

                promise.Resolve(prizes);
            });

            return promise;
        }

        public int UpdateBombsBalance(BombType bombType, int bombDeltaBalance)
        {
            return _bombsBalance.UpdateBombsBalance(bombType, bombDeltaBalance);
        }

        /// <summary>
        /// A reply without a balance (a connection failure) leaves the count as it is.
        /// </summary>
        public void SetBombsBalance(List<BombBalanceServerData> bombsBalance)
        {
            if (bombsBalance == null)
            {
                return;
            }

            foreach (var serverData in bombsBalance)
            {
                _bombsBalance.SetBombsBalance(serverData.Type, serverData.Amount);
            }

            _isBalanceSynced = true;
        }

        private IPromise<GetBombStrikeDataResponse> RequestBombStrikeData()
        {
            var promise = new Promise<GetBombStrikeDataResponse>();

            CkmClient.GetBombStrikeData(response =>
            {
                if (!IsSuccess("GetBombStrikeData", response, promise))
                {
                    return;
                }

                SetBombsBalance(response.BombBalance);
                _bombsDamagePoints = response.BombsDamagePoints;
                promise.Resolve(response);
            });

            return promise;
        }

        private static bool IsSuccess<T>(string requestName, BaseServerResponse response, Promise<T> promise)
        {
            if (ServerResponseHandler.GetResult(response) == ServerResponseResult.Success && response.IsDataValid())
            {
                return true;
            }

            var logError = ServerResponseHandler.LogInvalidServerResponse(requestName, response,
                LogEntryCategory.MiniGameBombStrike, CrashlyticsCustomExceptionType.MiniGameBombStrike);
            promise.Reject(new Exception(logError));
            return false;
        }

        /// <summary>
        /// The first reply that shows the island at the minimum level unlocks the feature once.
        /// </summary>
        private void OnServerResponse(BaseServerResponse response)
        {
            if (_wasMinIslandLevelReached || !HasReachedMinIslandLevel)
            {
                return;
            }

            _wasMinIslandLevelReached = true;
            GetBombsBalance()
                .Catch(exception => Debugger.Log(exception.Message, Debugger.LogLevelType.Error, LogEntryCategory.MiniGameBombStrike))
                .Done(UnlockBombStrikeFeatureSignal.Dispatch);
        }
    }
}
