/*
 * Builds the race competition scene and adds the race and challenge counters and the promotion or
 * tournament icon to the main gameplay object. BuildRace is registered as the race scene's
 * builder. It creates an inactive root with the race context view, then creates child objects for
 * the leaderboard's wave controllers, profiles and indicators and stores them, along with the view
 * data and animation curves, in the views' private fields through Scenes.SetField. Only after that
 * does it activate the root.
 */
using PirateKings.Assets.Scripts.Framework.Views.Minigame.Race;
using PirateKings.Assets.Scripts.Framework.Views.NavButtons;
using PirateKings.Assets.Scripts.Framework.Views.Race;
using PirateKings.Framework;
using PirateKings.Framework.Commands.RaceCompetition;
using PirateKings.Framework.DataTypes.Race;
using PirateKings.Framework.Views;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Example
{
    public static partial class GameScenes
    {
        /// <summary>
        /// Each constant sets an array length below. The wave loop makes six controllers and six
        /// wave data entries, and it adds a profile on only five of its passes.
        /// </summary>
        private const int RACE_LANES = 5;
        private const int RACE_WAVES = 6;
        private const int RACE_MILESTONES = 3;

        /// <summary>
        /// The builder is registered under the same index that the load command uses for the race
        /// scene, so loading that index runs BuildRace.
        /// </summary>
        static partial void RegisterCompetitionScenes()
        {
            Scenes.Register(LoadRaceCompetitionSceneCommand.RACE_SCENE_INDEX, "RaceCompetition", BuildRace);
        }

        /// <summary>
        /// The race and challenge counters and the promotion or tournament icon of the main screen.
        /// </summary>
        static partial void AddCompetitionViews(GameObject gameplay)
        {
            // Each counter is a bare named child of the gameplay object that carries its view
            // component. The icon goes through AddChild, and the two counters are made inline in
            // the same way.
            AddChild<PromoOrTournamentIconView>(gameplay, "PromoOrTournamentIcon");
            var race = new GameObject("RaceCounter");
            race.transform.SetParent(gameplay.transform);
            race.AddComponent<RaceCounterView>();
            var challenge = new GameObject("ChallengeCounter");
            challenge.transform.SetParent(gameplay.transform);
            challenge.AddComponent<ChallengeCounterView>();
        }

        /// <summary>
        /// The race scene: its context view with the five views; the leaderboard's wave rows and
        /// profiles and the milestone bar's indicators, each indicator's button showing its tooltip.
        /// </summary>
        private static void BuildRace()
        {
            var root = new GameObject("RaceCompetition");
            // Unity runs Awake on a component only once its object is active. Keeping the root
            // inactive means the leaderboard and milestone views start only after every private
            // field below has been set.
            root.SetActive(false);
            RaceCompetitionContextView view = root.AddComponent<RaceCompetitionContextView>();

            RaceLeaderboardView leaderboard = view.LeaderboardView;
            var waves = new RaceWaveController[RACE_WAVES];
            var waveDatas = new RaceWaveData[RACE_WAVES];
            var profiles = new RaceLeaderboardProfileView[RACE_LANES];
            for (int i = 0; i < RACE_WAVES; i++)
            {
                waves[i] = AddChild<RaceWaveController>(leaderboard.gameObject, "Wave" + i);
                waveDatas[i] = new RaceWaveData { Speed = 1f };
                // RACE_WAVES is 6 and RACE_LANES is 5, so i runs from 0 to 5 and Profile0 to
                // Profile4 are created; Wave5 has no profile beside it.
                if (i < RACE_LANES)
                {
                    profiles[i] = AddChild<RaceLeaderboardProfileView>(leaderboard.gameObject, "Profile" + i);
                }
            }
            var viewData = ScriptableObject.CreateInstance<RaceViewData>();
            // Every wave starts at speed 1, and the global multiplier is held between 1 and 3.
            viewData.GlobalSpeedMultiplierMinMax = new Vector2(1f, 3f);
            viewData.WaveDatas = waveDatas;
            Scenes.SetField(leaderboard, "_raceViewData", viewData);
            Scenes.SetField(leaderboard, "_waveControllers", waves);
            Scenes.SetField(leaderboard, "_profileViews", profiles);
            // The global speed curve falls from 1 at time 0 to 0 at time 1, and the progress curve
            // rises from 0 to 1 over the same span, both eased at their ends.
            Scenes.SetField(leaderboard, "_globalSpeedAnimationCurve", AnimationCurve.EaseInOut(0f, 1f, 1f, 0f));
            Scenes.SetField(leaderboard, "_pirateProgressAnimationCurve", AnimationCurve.EaseInOut(0f, 0f, 1f, 1f));
            Scenes.SetField(leaderboard, "_preRacePanelTextFormat", "Reach {0} miles to join the race!");

            RaceMilestonesView milestones = view.MilestonesView;
            var indicators = new RaceMilestoneIndicatorView[RACE_MILESTONES];
            for (int i = 0; i < RACE_MILESTONES; i++)
            {
                indicators[i] = AddChild<RaceMilestoneIndicatorView>(milestones.gameObject, "Milestone" + i);
                // Each indicator's click goes through a persistent listener to that same
                // indicator's OnIndicatorClicked, so the tooltip that opens belongs to the
                // milestone that was tapped.
                indicators[i].transform.Find("indicatorButton").GetComponent<Button>().onClick.AddPersistentListener(indicators[i].OnIndicatorClicked);
            }
            Scenes.SetField(milestones, "_indicators", indicators);
            root.SetActive(true);
        }

        /// <summary>
        /// Creates a named child under the parent and returns the component of type T added to it.
        /// The caller can then set fields on the component directly.
        /// </summary>
        private static T AddChild<T>(GameObject parent, string name) where T : Component
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            return child.AddComponent<T>();
        }
    }
}
