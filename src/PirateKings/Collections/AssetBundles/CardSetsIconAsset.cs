using System.Collections.Generic;
using UnityEngine;

namespace PirateKings.Collections.AssetBundles
{
    /// <summary>
    /// The set icons of an album's general bundle.
    /// </summary>
    public class CardSetsIconAsset : ScriptableObject
    {
        public List<CardSetIconAsset> CardSetIcons;

        /// <summary>
        /// A set the bundle has no icon for gets a blank placeholder icon.
        /// </summary>
        public CardSetIconAsset GetCardSetIconAssetByCardSetId(string cardSetId)
        {
            CardSetIconAsset icon = CardSetIcons.Find(asset => asset.CardSetId == cardSetId);
            if (icon == null)
            {
                icon = CreateInstance<CardSetIconAsset>();
                icon.CardSetId = cardSetId;
                CardSetIcons.Add(icon);
            }
            return icon;
        }
    }
}
