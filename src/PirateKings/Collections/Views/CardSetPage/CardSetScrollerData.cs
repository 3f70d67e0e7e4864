/*
 * Holds the array of icon entries a card set scroller is built from; it is set once at
 * construction.
 */
namespace PirateKings.Collections.Views.CardSetPage
{
    public class CardSetScrollerData
    {
        public CardSetScrollerData(CardSetScrollerIconData[] cardSetScrollerIconsData)
        {
            CardSetScrollerIconsData = cardSetScrollerIconsData;
        }

        public CardSetScrollerIconData[] CardSetScrollerIconsData { get; private set; }
    }
}
