/*
 * Hides and shows the album background, each returning a completion promise.
 */
namespace PirateKings.Collections.Views
{
    using RSG;

    public interface IAlbumBackgroundAnimationManager
    {
        IPromise HideBackground();

        IPromise ShowBackground();
    }
}
