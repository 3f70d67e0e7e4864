/*
 * Album card-set icon that, on click, tells the tutorial view manager about it and then runs the
 * base navigation.
 */
namespace PirateKings.Collections.Views.AlbumPage
{
    public class AlbumPageTutorialCardSetIconView : AlbumPageCardSetIconViewBase
    {
        [Inject]
        public IAlbumPageTutorialViewManager AlbumPageTutorialViewManager { get; set; }

        public override void GoToSetPage()
        {
            // The tutorial manager is notified before the base navigation runs.
            AlbumPageTutorialViewManager.OnCardSetIconClicked();

            base.GoToSetPage();
        }
    }
}
