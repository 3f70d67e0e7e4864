using System;
using System.Collections.Generic;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Framework.Views.Minigame.PopUntilFail;
using PirateKings.Framework.DataTypes.MiniGames.PickUntilFail;
using strange.extensions.mediation.impl;

namespace PirateKings.Framework.Views.MiniGames
{
    /// <summary>
    /// The pick-until-fail ("Easter") board: the eggs under this view, in their order in the
    /// hierarchy. EggClicked gives the clicked egg's position on the board.
    /// </summary>
    public class EasterMiniGameView : View
    {
        private PickUntilFailItemView[] _eggs;

        public event Action<int> EggClicked;

        protected override void Awake()
        {
            _eggs = GetComponentsInChildren<PickUntilFailItemView>(true);
            for (int i = 0; i < _eggs.Length; i++)
            {
                int position = i;
                _eggs[i].EggClick += _ => EggClicked.SafeInvoke(position);
            }
            base.Awake();
        }

        public void ResetEggs()
        {
            foreach (PickUntilFailItemView egg in _eggs)
            {
                egg.Reset();
            }
        }

        public bool IsEggPicked(int position)
        {
            return _eggs[position].WasClicked;
        }

        public void PopEgg(int position, MiniGamePickUntilFailClickResultData result)
        {
            _eggs[position].DisableButton();
            _eggs[position].PopupItem(false, result.IsFail, result.Result);
        }

        /// <summary>
        /// The eggs still closed show the given results in order and can no longer be picked.
        /// </summary>
        public void RevealClosedEggs(List<MiniGamePickUntilFailClickResultData> results)
        {
            int next = 0;
            foreach (PickUntilFailItemView egg in _eggs)
            {
                if (egg.WasClicked)
                {
                    continue;
                }
                egg.DisableButton();
                if (next < results.Count)
                {
                    egg.PopupItem(true, results[next].IsFail, results[next].Result);
                    next++;
                }
            }
        }

        public void PlayFlyingCoins(IList<int> positions)
        {
            foreach (int position in positions)
            {
                _eggs[position].PlayFlyingCoinsAnimation();
            }
        }
    }
}
