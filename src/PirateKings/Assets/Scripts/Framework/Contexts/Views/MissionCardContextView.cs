/*
 * Holds the mission card scene's managers, assigned in the inspector, and starts the mission card
 * context from Awake. The map controller and the manager are exposed through their interfaces,
 * while the FX manager is exposed as its concrete type.
 */
using PirateKings.Assets.Scripts.Framework.Managers.Mission_card;
using PirateKings.Assets.Scripts.Framework.Managers.MissionCard;
using strange.extensions.context.impl;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Contexts.Views
{
    /// <summary>
    /// The mission card scene: its context shares the card's managers held here.
    /// </summary>
    public class MissionCardContextView : ContextView
    {
        [SerializeField] private MissionCardFxManager _missionCardFxManager;
        [SerializeField] private MissionCardMapController _missionCardMapController;
        [SerializeField] private MissionCardManager _missionCardManager;

        public MissionCardFxManager MissionCardFxManager
        {
            get { return _missionCardFxManager; }
        }

        public IMissionCardMapController MissionCardMapController
        {
            get { return _missionCardMapController; }
        }

        public IMissionCardManager MissionCardManager
        {
            get { return _missionCardManager; }
        }

        private void Awake()
        {
            // The new context receives this view and is stored in the inherited context field
            // before Start and Launch run, so it is already set while the context starts up.
            var missionCardContext = new MissionCardContext(this);
            context = missionCardContext;
            missionCardContext.Start();
            missionCardContext.Launch();
        }
    }
}
