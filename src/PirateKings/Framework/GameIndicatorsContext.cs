/*
 * Context for a game-indicators view whose binding step only registers the gifting feature,
 * passing true.
 */
using PirateKings.Framework.BinderHelpers;
using UnityEngine;

namespace PirateKings.Framework
{
    public class GameIndicatorsContext : BaseMvcsContext
    {
        public GameIndicatorsContext(MonoBehaviour view) : base(view, true)
        {
        }

        protected override void mapBindings()
        {
            GiftingBinderHelper.BindGiftingFeature(this, true);
        }
    }
}
