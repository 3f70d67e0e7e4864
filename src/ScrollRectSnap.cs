/*
 * Shows a leaderboard of any length with a fixed pool of recycled rows. As the panel scrolls, the
 * rows are moved and given new indexes. Init must run first. On its first call it builds the pool.
 * Each call sizes the scroll panel, resets the scroll position and raises ItemNeedRefresh for
 * every visible row and for the two overlay rows. Those overlay rows are flagged true. Scroll
 * callbacks run ReorderItems. It works out the first visible index, shifts the rows and decides
 * whether the selected player's row should be pinned in the top or bottom overlay. LateUpdate
 * applies that choice.
 */
using System;
using MideRel.Extensions;
using UnityEngine;

public class ScrollRectSnap : MonoBehaviour
{
    #region Fields

    private LeaderBoardItem[] _items;
    private int _firstItemIndex;
    /// <summary>
    /// Position of the highlighted player; a negative value hides both overlays.
    /// </summary>
    private int _selectedIndex;
    private int _logicalItemCount;
    private float _listItemHeight;
    private LeaderBoardItem _bottomOverlayItem;
    private LeaderBoardItem _topOverlayItem;

    private bool _isBottomOverlayActive;
    private bool _isTopOverlayActive;
    [SerializeField]
    private Sprite _anyPlayerBg;

    [SerializeField]
    private Sprite _myPlayerBg;

    [SerializeField]
    private float _maxMarginFromTitle = 120f;

    [SerializeField]
    private float _minMarginFromTitle = 35f;

    [SerializeField]
    private RectTransform _scrollPanelRectTransform;

    [Range(1, 100)]
    [SerializeField]
    private int _itemsCount = 10;

    [SerializeField]
    private GameObject _listItemPrefab;

    [SerializeField]
    private RectTransform _topOverlay;

    [SerializeField]
    private RectTransform _bottomOverlay;
    [SerializeField]
    private float _bottomOverlayItemHeight=120;
    [SerializeField]
    private float _bottomOverlayItemMargin=15;

    [SerializeField]
    private RectTransform _bottomOverlayScrollHider;

    [SerializeField]
    private RectTransform _topOverlayScrollHider;

    [SerializeField]
    private RectTransform _itemsContainer;

    public event Action<LeaderBoardItem, bool> ItemNeedRefresh;

    public event Action<SimplePlayer, int> ItemClicked;

    #endregion Fields

    #region Methods

    public void Init(int logicalCount, int selectedIndex)
    {
        _logicalItemCount = logicalCount;
        _selectedIndex = selectedIndex;

        // The pool is built only once; later Init calls reuse it.
        if (_items == null)
        {
            CreateItemsAndRegister();
        }

        // With 10 entries of height 100, the panel is 1000 + 120 tall. It grows by 15 if the
        // selected player is inside the list, or by 120 to leave room for the bottom overlay
        // otherwise.
        _scrollPanelRectTransform.sizeDelta = new Vector2(0, _logicalItemCount*_listItemHeight + _maxMarginFromTitle);
        bool inTop10 =  _selectedIndex < logicalCount;
        _scrollPanelRectTransform.sizeDelta += new Vector2(0, inTop10?_bottomOverlayItemMargin:_bottomOverlayItemHeight);
        ResetScrollPosition();
        RefreshItems();
        SetOverlayItems();
    }

    private void ResetScrollPosition()
    {
        _scrollPanelRectTransform.anchoredPosition = new Vector2(_scrollPanelRectTransform.anchoredPosition.x, 0);
        _topOverlay.gameObject.SetActive(false);
    }
    private void RefreshItems()
    {
        foreach (var item in _items)
        {
            // Pool rows past the end of a short list are hidden; for example, 4 entries leave 6 of
            // 10 rows off.
            if (item.Index < _logicalItemCount)
            {
                item.gameObject.SetActive(true);
                ItemNeedRefresh.SafeInvoke(item, false);
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }
    }

    private void CreateItemsAndRegister()
    {
        // Row height comes from the prefab, and all later spacing and index maths use it.
        _listItemHeight = _listItemPrefab.GetComponent<RectTransform>().rect.height;
        _items = new LeaderBoardItem[_itemsCount];

        for (int i = 0; i < _itemsCount; i++)
        {
            var instantiated = (GameObject)Instantiate(_listItemPrefab, Vector3.zero, Quaternion.identity);
            _items[i] = instantiated.GetComponent<LeaderBoardItem>();
            // This copies the current ItemClicked delegate, so only handlers subscribed before the
            // first Init receive row clicks.
            _items[i].Clicked += ItemClicked;
            _items[i].transform.SetParent(_itemsContainer,false);
            // Rows are stacked downward, one row height apart.
            _items[i].RectTransform.anchoredPosition = new Vector2(_items[i].RectTransform.anchoredPosition.x, -i*_listItemHeight);
            _items[i].name += i;
            _items[i].Index = i;
        }

        var topItem = _topOverlay.GetComponentInChildren<LeaderBoardItem>();
        var bottomItem = _bottomOverlay.GetComponentInChildren<LeaderBoardItem>();

        topItem.Clicked += ItemClicked;
        bottomItem.Clicked += ItemClicked;
    }

    private void SetOverlayItems()
    {
        if (_selectedIndex < 0)
        {
            _topOverlay.gameObject.SetActive(false);
            _bottomOverlay.gameObject.SetActive(false);
            return;
        }

        _topOverlayItem = _topOverlay.GetComponentInChildren<LeaderBoardItem>();
        _bottomOverlayItem = _bottomOverlay.GetComponentInChildren<LeaderBoardItem>();

        _topOverlayItem.Index = _selectedIndex;
        _bottomOverlayItem.Index = _selectedIndex;
        ItemNeedRefresh.SafeInvoke(_topOverlayItem, true);
        ItemNeedRefresh.SafeInvoke(_bottomOverlayItem, true);
    }

    private void ReorderItems()
    {
        // Container y follows the scroll offset minus the larger margin, clamped between -120 and
        // -35 with the defaults. Scroll 0 gives -120 and scroll 50 gives -70. From 85 on it stays
        // at -35, and the rows are recycled instead.
        float y = Mathf.Clamp(_scrollPanelRectTransform.anchoredPosition.y - _maxMarginFromTitle, -_maxMarginFromTitle, -_minMarginFromTitle);
        _itemsContainer.anchoredPosition = new Vector2(0, y);

        // With row height 100, scroll 300 gives floor(215 / 100) = 2. Scroll 0 gives -1, which is
        // clamped to 0.
        int firstItemIndex = Mathf.FloorToInt((_scrollPanelRectTransform.anchoredPosition.y - _maxMarginFromTitle + _minMarginFromTitle) / _listItemHeight);
        firstItemIndex = Mathf.Clamp(firstItemIndex, 0, _logicalItemCount - 1);
        // The remainder shifts rows by a partial row for smooth scrolling: 215 % 100 = 15.
        float fillerHeight = (_scrollPanelRectTransform.anchoredPosition.y - _maxMarginFromTitle + _minMarginFromTitle) % _listItemHeight;

        LeaderBoardItem me = null;

        // True while the container itself is still moving (scroll below 85 with the defaults). The
        // filler is then dropped, so a negative remainder can't shift the rows.
        bool isInTop10 = y < -_minMarginFromTitle;

        for (int i = 0; i < _itemsCount; i++)
        {
            LeaderBoardItem currentItem = _items[i];

            if (isInTop10)
            {
                fillerHeight = 0;

                if (i == _selectedIndex)
                {
                    RefreshOverlayItems();
                }
            }

            currentItem.RectTransform.anchoredPosition = new Vector2(0, -_listItemHeight * i + fillerHeight);
            currentItem.Index = i + firstItemIndex;
            currentItem.SetBackgroundImage(currentItem.Index == _selectedIndex ? _myPlayerBg : _anyPlayerBg);

            if (currentItem.Index == _selectedIndex && currentItem.Index < _logicalItemCount)
            {
                me = currentItem;
            }
        }

        // The bottom overlay is shown when the selected row is visible but lies below the overlay.
        // It is also shown when that row isn't in the pool and the list starts above it.
        bool isBottomOverlayActive = (me != null && me.transform.position.y < _bottomOverlay.position.y) || ((me == null) && (firstItemIndex < _selectedIndex));

        _isBottomOverlayActive = isBottomOverlayActive;
        // The top overlay is shown once the selected position is at or above the first visible
        // index, outside the header range.
        _isTopOverlayActive = _selectedIndex <= firstItemIndex && _selectedIndex >= 0 && !isInTop10;

        // Content is requested again only when the first index changes, so scrolling within a row
        // changes only positions.
        if (_firstItemIndex != firstItemIndex)
        {
            _firstItemIndex = firstItemIndex;
            RefreshItems();
        }
    }

    private void SetOverlayItemsVisibilty(bool isBottomOverlayActive, bool isTopOverlayActive)
    {
        _bottomOverlay.gameObject.SetActive(isBottomOverlayActive);
        _bottomOverlayScrollHider.gameObject.SetActive(isBottomOverlayActive);
        _topOverlay.gameObject.SetActive(isTopOverlayActive);
        _topOverlayScrollHider.gameObject.SetActive(isTopOverlayActive);
    }

    /// <summary>
    /// Applies the flags from the frame's scroll events after they have all run.
    /// </summary>
    private void LateUpdate()
    {
        SetOverlayItemsVisibilty(_isBottomOverlayActive, _isTopOverlayActive);
    }

    private void RefreshOverlayItems()
    {
        ItemNeedRefresh.SafeInvoke(_topOverlayItem, true);
        ItemNeedRefresh.SafeInvoke(_bottomOverlayItem, true);
    }
    #endregion Methods

    #region Events-Calbacks

    /// <summary>
    /// Both callbacks ignore their value and recompute from the panel position.
    /// </summary>
    public void OnScrollValueChanged(Vector2 value)
    {
        ReorderItems();
    }

    public void OnScollBarValueChanged(float value)
    {
        ReorderItems();
    }

    #endregion Events-Calbacks
}
