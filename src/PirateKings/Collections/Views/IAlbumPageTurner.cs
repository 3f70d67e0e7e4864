/*
 * Animates album page turns by a page count and declares TurnPageStart and TurnPageEnd events
 * carrying an int. Book closing and the opening animation are exposed as promises.
 */
namespace PirateKings.Collections.Views
{
    using System;
    using RSG;

    public interface IAlbumPageTurner
    {
        event Action<int> TurnPageEnd;

        event Action<int> TurnPageStart;

        event Action AlbumOpeningAnimationComplete;

        void AnimatePageTurn(int numberOfPagesToTurn);

        void CachePreviousPage();

        void UpdatePageTurningState(bool canTurnLeft, bool canTurnRight);

        IPromise AnimateBookClose();

        IPromise StartBookAnimation();
    }
}
