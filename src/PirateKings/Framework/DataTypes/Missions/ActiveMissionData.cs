/*
 * Client model of the active mission, built from a server response or from mock data, with a
 * countdown timer that can be attached afterwards. SetMissionTimer subscribes to the timer so each
 * tick updates RemainingTimeInSeconds. SyncMissionTimer corrects both the stored seconds and the
 * timer, and DisposeOfTimer unsubscribes from the timer and releases it.
 */
using System;
using PirateKings.Framework.ScriptableObjectTypes;
using PirateKings.Framework.Services.Timers;
using PirateKings.Web_Service.ServerObjects.Responses;

namespace PirateKings.Framework.DataTypes.Missions
{
    /// <summary>
    /// The mission running now. Clones share its timer, so every holder sees the same countdown;
    /// the end callback runs once, when the timer first reports its end.
    /// </summary>
    public class ActiveMissionData
    {
        /// <summary>
        /// Stored by SetMissionTimer together with the timer, and invoked from OnTimerEnded.
        /// </summary>
        private Action _onTimerEnded;

        public string MissionId { get; private set; }

        public int RemainingTimeInSeconds { get; private set; }

        public string AssetBundleId { get; private set; }

        public int AssetBundleVersion { get; private set; }

        /// <summary>
        /// Null while no timer runs: the mission had no time left when it was fetched, or its timer
        /// was disposed of.
        /// </summary>
        public ITimerObject MissionTimer { get; private set; }

        public static ActiveMissionData CreateActiveMissionDataFromServer(GetActiveMissionResponse response)
        {
            return new ActiveMissionData
            {
                MissionId = response.MissionId,
                RemainingTimeInSeconds = response.RemainingTimeInSeconds,
                AssetBundleId = response.AssetBundleId,
                AssetBundleVersion = response.AssetBundleVersion
            };
        }

        public static ActiveMissionData CreateActiveMissionDataFromMock(MissionMockData missionMockData)
        {
            return new ActiveMissionData
            {
                MissionId = missionMockData.MissionId,
                RemainingTimeInSeconds = missionMockData.RemainingTimeInSeconds,
                AssetBundleId = missionMockData.AssetBundleId,
                AssetBundleVersion = missionMockData.AssetBundleVersion
            };
        }

        public ActiveMissionData Clone()
        {
            // The copy shares the timer reference and the callback, but the event handlers stay
            // bound to the original instance. The clone's RemainingTimeInSeconds therefore keeps
            // the value it had when cloned, and live time is read from MissionTimer.
            return (ActiveMissionData)MemberwiseClone();
        }

        /// <summary>
        /// The timer must not be null, because its events are subscribed right away.
        /// </summary>
        public void SetMissionTimer(ITimerObject missionTimer, Action onTimerEnded)
        {
            MissionTimer = missionTimer;
            _onTimerEnded = onTimerEnded;
            MissionTimer.Tick += OnTimerTick;
            MissionTimer.Ended += OnTimerEnded;
        }

        public void SyncMissionTimer(int remainingSeconds)
        {
            // Negative values are clamped to 0 before the cast to ulong, so -5 syncs the timer to
            // 0 instead of wrapping to a huge count.
            RemainingTimeInSeconds = Math.Max(0, remainingSeconds);
            if (MissionTimer != null)
            {
                MissionTimer.SyncTimer((ulong)RemainingTimeInSeconds);
            }
        }

        public void DisposeOfTimer()
        {
            if (MissionTimer == null)
            {
                return;
            }

            MissionTimer.Tick -= OnTimerTick;
            MissionTimer.Ended -= OnTimerEnded;
            MissionTimer.Dispose();
            MissionTimer = null;
        }

        private void OnTimerTick(ulong remainingSeconds)
        {
            RemainingTimeInSeconds = (int)remainingSeconds;
        }

        private void OnTimerEnded()
        {
            // Unsubscribing first means this handler runs the callback at most once for this
            // timer. Tick stays subscribed until DisposeOfTimer.
            MissionTimer.Ended -= OnTimerEnded;
            RemainingTimeInSeconds = 0;
            if (_onTimerEnded != null)
            {
                _onTimerEnded();
            }
        }
    }
}
