/*
 * Sets up an MVCS context for a view, passing true to the base constructor, and adds the gifting
 * feature's bindings to the context's own.
 */
using PirateKings.Framework;
using PirateKings.Framework.BinderHelpers;
using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Contexts
{
    public class ClaimGiftsTopBarContentContext : BaseMvcsContext
    {
        public ClaimGiftsTopBarContentContext(MonoBehaviour view) : base(view, true)
        {

        }

        protected override void MapBindings()
        {
            // Runs the base bindings first; the gifting bindings are then added on top of them.
            base.MapBindings();
            GiftingBinderHelper.BindGiftingFeature(this, true);
        }
    }
}
