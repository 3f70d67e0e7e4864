/*
 * Card set scroller set up through Setup, with promise-returning Show and Hide and two snapping
 * methods.
 */
namespace PirateKings.Collections.Views.CardSetPage
{
    using RSG;

    public interface ICardSetScrollerView
    {
        void Setup(CardSetScrollerData cardSetScrollerData);

        IPromise Show();

        IPromise Hide();

        void SnapToIndex(int offset);

        void SnapToIndexPageIndex();
    }
}
