/*
 * Info pages are set up from an image URL and a tutorial flag, then switched by index or all made
 * inactive.
 */
namespace PirateKings.Collections.Views
{
    public interface IAlbumInfoPagesViewManager
    {
        void SetupInfoPages(string dynamicPageImageUrl, bool tutorialCompleted);

        void SwitchToPage(int pageToShowIndex);

        void MakeAllPagesInactive();
    }
}
