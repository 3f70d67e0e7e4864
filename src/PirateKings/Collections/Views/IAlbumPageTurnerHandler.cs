/*
 * Declares PagingState, whose members are the idle, onset, dragging and animating paging phases,
 * and the handler interface over page turning. The handler tracks the current page index and can
 * lock or unlock turning. It jumps to index, info or set pages and opens or closes the book
 * through promises.
 */
namespace PirateKings.Collections.Views
{
    using System;
    using System.Collections.Generic;
    using RSG;
    using Models;

    public enum PagingState
    {
        Idle,
        Onset,
        Dragging,
        Animating
    }

    public interface IAlbumPageTurnerHandler
    {
        event Action<int> TurnPageEnd;

        event Action<int> TurnPageStart;

        event Action AlbumOpeningAnimationComplete;

        int CurrentPageIndex { get; }

        bool IsOnInfoPage { get; }

        void Setup(List<CardSetViewModel> cardSets);

        void LockPageTurning();

        void UnlockPageTurning();

        void TurnPage(int numberOfPagesToTurn);

        void TurnToIndexPage();

        void TurnToInfoPage();

        void OnSetIconPressed(int setIndex);

        void OnIndexIconPressed();

        IPromise CloseBook();

        IPromise OpenBook();
    }
}
