/*
 * Tutorial view for album pages, set up with the card sets, their icon asset and the album state,
 * then told of icon and info button clicks.
 */
namespace PirateKings.Collections.Views
{
    using System.Collections.Generic;
    using AssetBundles;
    using Models;
    using Types;

    public interface IAlbumPageTutorialViewManager
    {
        void Setup(List<CardSetViewModel> cardSets, CardSetsIconAsset cardSetIconAsset, AlbumStateType albumStateType);

        void OnCardSetIconClicked();

        void OnInfoButtonClicked();
    }
}
