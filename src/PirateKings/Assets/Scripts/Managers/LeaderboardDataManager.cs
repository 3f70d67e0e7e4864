using System;
using System.Collections.Generic;
using Assets.Scripts.Web_Service.ServerObjects.Responses;
using PirateKings.Assets.Scripts.Utils;

namespace PirateKings.Assets.Scripts.Managers
{
    /// <summary>
    /// Keeps the last leaderboard data fetched from the server. Callers that ask while a fetch is
    /// on its way are answered together when it arrives; a failed fetch answers nobody.
    /// </summary>
    public class LeaderboardDataManager
    {
        [Inject] public CKMClient CkmClient { get; set; }

        private readonly List<Action<LeaderboardData>> _waitingCallbacks = new List<Action<LeaderboardData>>();
        private bool _isFetching;

        public LeaderboardData LeaderboardData { get; private set; }

        public void GetLeaderboardData()
        {
            GetLeaderboardData(null);
        }

        /// <summary>
        /// With forceRefresh false, data already held is handed back at once, before this returns.
        /// </summary>
        public void GetLeaderboardData(Action<LeaderboardData> callback, bool forceRefresh = true)
        {
            if (!forceRefresh && LeaderboardData != null)
            {
                if (callback != null)
                {
                    callback(LeaderboardData);
                }
                return;
            }

            if (callback != null)
            {
                _waitingCallbacks.Add(callback);
            }

            if (_isFetching)
            {
                return;
            }

            _isFetching = true;
            CkmClient.GetLeaderboardData(OnLeaderboardDataReceived);
        }

        private void OnLeaderboardDataReceived(GetLeaderboardDataResponse response)
        {
            _isFetching = false;
            var callbacks = _waitingCallbacks.ToArray();
            _waitingCallbacks.Clear();

            if (!response.IsDataValid())
            {
                Debugger.Log("Leaderboard data failed: " + (response.IsConnectionFailure ? "no connection" : response.ErrorCode.ToString()), Debugger.LogLevelType.Warn, LogEntryCategory.Networking);
                return;
            }

            LeaderboardData = response.LeaderboardData;
            foreach (var callback in callbacks)
            {
                callback(LeaderboardData);
            }
        }
    }
}
