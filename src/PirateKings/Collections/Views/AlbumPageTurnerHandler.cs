/*
 * Wraps an IAlbumPageTurner: it forwards the turner's events, keeps CurrentPageIndex in step when
 * a turn ends, and sets the arrows from the page and the lock. Setup must run first; before it the
 * page count is 0, so every turn is refused. TurnPage checks a request and asks the turner to
 * animate it. CurrentPageIndex changes only when the turner reports the turn's end.
 */
using System;
using System.Collections.Generic;
using MideRel.Extensions;
using RSG;

namespace PirateKings.Collections.Views
{
    /// <summary>
    /// Decides the album's page turns over its book. Page 0 is the index page, each set's page
    /// follows in set order, and the info page is the last. Locked, it turns no page.
    /// </summary>
    public class AlbumPageTurnerHandler : IAlbumPageTurnerHandler
    {
        private readonly IAlbumPageTurner _albumPageTurner;
        private int _pagesCount;
        private bool _isLocked;

        public AlbumPageTurnerHandler(IAlbumPageTurner albumPageTurner)
        {
            _albumPageTurner = albumPageTurner;
            _albumPageTurner.TurnPageStart += page => TurnPageStart.SafeInvoke(page);
            _albumPageTurner.TurnPageEnd += OnTurnPageEnd;
            _albumPageTurner.AlbumOpeningAnimationComplete += () => AlbumOpeningAnimationComplete.SafeInvoke();
        }

        public event Action<int> TurnPageEnd;
        public event Action<int> TurnPageStart;
        public event Action AlbumOpeningAnimationComplete;

        public int CurrentPageIndex { get; private set; }

        public bool IsOnInfoPage
        {
            get { return CurrentPageIndex == InfoPageIndex; }
        }

        private int InfoPageIndex
        {
            // With 4 sets there are 6 pages, and the info page is 5.
            get { return _pagesCount - 1; }
        }

        public void Setup(List<CardSetViewModel> cardSets)
        {
            // Two more than the sets: the index page and the info page.
            _pagesCount = cardSets.Count + 2;
            CurrentPageIndex = 0;
            UpdatePageTurningState();
        }

        public void LockPageTurning()
        {
            _isLocked = true;
            UpdatePageTurningState();
        }

        public void UnlockPageTurning()
        {
            _isLocked = false;
            UpdatePageTurningState();
        }

        public void TurnPage(int numberOfPagesToTurn)
        {
            int targetPage = CurrentPageIndex + numberOfPagesToTurn;
            // A turn is refused when locked, when it moves no pages, or when it goes beyond the
            // book: from page 0, a turn of -1 targets -1 and is dropped.
            if (_isLocked || numberOfPagesToTurn == 0 || targetPage < 0 || targetPage >= _pagesCount)
            {
                return;
            }
            _albumPageTurner.CachePreviousPage();
            _albumPageTurner.AnimatePageTurn(numberOfPagesToTurn);
        }

        public void TurnToIndexPage()
        {
            TurnPage(-CurrentPageIndex);
        }

        public void TurnToInfoPage()
        {
            TurnPage(InfoPageIndex - CurrentPageIndex);
        }

        public void OnSetIconPressed(int setIndex)
        {
            // From page 0, set index 2 turns 3 pages, to page 3.
            TurnPage(setIndex + 1 - CurrentPageIndex);
        }

        public void OnIndexIconPressed()
        {
            TurnToIndexPage();
        }

        public IPromise CloseBook()
        {
            return _albumPageTurner.AnimateBookClose();
        }

        public IPromise OpenBook()
        {
            return _albumPageTurner.StartBookAnimation();
        }

        private void OnTurnPageEnd(int page)
        {
            CurrentPageIndex = page;
            UpdatePageTurningState();
            TurnPageEnd.SafeInvoke(page);
        }

        private void UpdatePageTurningState()
        {
            // Left is on past the index page and right is on before the last page; both are off
            // while locked. On the info page of a 6-page book, only left is on.
            _albumPageTurner.UpdatePageTurningState(!_isLocked && CurrentPageIndex > 0, !_isLocked && CurrentPageIndex < _pagesCount - 1);
        }
    }
}
