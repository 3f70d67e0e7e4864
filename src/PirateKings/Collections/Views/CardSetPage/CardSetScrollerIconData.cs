/*
 * Pairs a card set's icon asset with its view model for one scroller icon, so callers can check
 * that both are present before use.
 */
using PirateKings.Assets.Scripts.Utils;
using PirateKings.Collections.AssetBundles;


namespace PirateKings.Collections.Views.CardSetPage
{
    public class CardSetScrollerIconData
    {
        public CardSetScrollerIconData(CardSetIconAsset cardSetIconAsset, CardSetViewModel cardSetViewModel)
        {
            CardSetIconAsset = cardSetIconAsset;
            CardSetViewModel = cardSetViewModel;
        }

        public CardSetIconAsset CardSetIconAsset { get; private set; }
        public CardSetViewModel CardSetViewModel { get; private set; }

        /// <summary>
        /// Returns true only when both references are non-null; if either is missing, it also logs
        /// an error under the Collections category.
        /// </summary>
        public bool IsValid()
        {
            var isValid = CardSetIconAsset != null && CardSetViewModel != null;

            if (!isValid)
            {
                Debugger.Log("CardSetScrollerIconData no valid", Debugger.LogLevelType.Error, LogEntryCategory.Collections);
            }

            return isValid;
        }
    }
}
