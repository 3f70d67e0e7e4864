/*
 * Fills the leaderboard panel for either the global or the friends ranking, and gives the shared
 * top wood bar an icon and two tab buttons. SetLeaderBoard builds _highScores from the data
 * manager or the friends manager, places the current player in it, and passes the row count and
 * the player's index to the item list. The item list then asks for each visible row through
 * ItemNeedRefresh, which is answered from _highScores or, for the main player row, from the login
 * response. ShowContent and HideContent are coroutines that play the open and close animations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Web_Service.ServerObjects.Responses;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.GUI.TopWoodBar;
using PirateKings.Assets.Scripts.GUI.TopWoodBar.Leaderboard;
using PirateKings.Assets.Scripts.Managers;
using PirateKings.Managers.Friends;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using MideRel.Extensions;


namespace PirateKings.Assets.Scripts.Framework.Views.Leaderboard
{
	public class LeaderboardView : View, ITopWoodBarContent
	{
		#region Consts
		private const string CONTENT_OPEN_STATE_NAME = "ContentOpen";
		private const string CONTENT_CLOSE_STATE_NAME = "ContentClose";
		#endregion

		#region Events
		public event Action<SimplePlayer, int> LeaderBoardItemClicked;
		public event Action CloseButtonClicked;
		#endregion

		#region Dependencies
		[Inject] public LeaderboardDataManager LeaderboardDataManager { get; set; }
		[Inject] public IFriendsManager FriendsManager { get; set; }
		#endregion 

		#region Properties
		public Sprite TopWoodBarIcon { get { return _topWoodBarIcon; } }
		public List<TopWoodBarButtonData> Buttons { get; private set; }
		#endregion

		#region Serialized Properties
		[SerializeField] private Sprite _topWoodBarIcon;
		[SerializeField] private LeaderboardItemList _itemList;
		[SerializeField] private TextMeshProUGUI _title;
		[SerializeField] private GameObject _scrollBar;
		[SerializeField] private ScrollRect _scrollRect;
		[SerializeField] private Animator _animator;

		[SerializeField] private GameObject _addMatiesPrefab;
		[SerializeField] private GameObject _leaderboardContent;
		#endregion

		#region Private Fields
		/// <summary>
		/// Starts as Friends, so SetTopWoodBarContent marks the friends button as pressed.
		/// </summary>
		private LeaderBoardType _leaderBoardType = LeaderBoardType.Friends;
		private List<SimplePlayer> _highScores;

		private bool _isInitialized;
		private GameObject _addMaties;
		#endregion

		#region Public Methods
		protected override void Awake()
		{
			base.Awake();
			SetTopWoodBarContent();
		}

		public void Init()
		{
			// Adds the delegates subscribed to LeaderBoardItemClicked at this moment; handlers
			// attached to that event later are not forwarded from the item list.
			_itemList.ItemClicked += LeaderBoardItemClicked;
			ListenToListItemRefreshRequests();
			_isInitialized = true;
		}

		public void SetLeaderBoard(LeaderBoardType leaderBoardType)
		{
			if (!_isInitialized)
				Init();

			// Missing data only starts a fetch and the board is not drawn on this call, so
			// SetLeaderBoard has to be called again once the data is there.
			if (LeaderboardDataManager.LeaderboardData == null)
			{
				LeaderboardDataManager.GetLeaderboardData();
				return;
			}

			var data = LeaderboardDataManager.LeaderboardData;
			// Without position data, or with None as the type, nothing changes on screen.
			if (data.LeaderboardPosition == null || leaderBoardType == LeaderBoardType.None)
				return;

			SimplePlayer[] highScores = null;
			var currentPlayerIndex = 0;
			switch (leaderBoardType)
			{
				case LeaderBoardType.Global:
					highScores = data.GlobalHighScores;
					currentPlayerIndex = data.LeaderboardPosition.GlobalPosition;
					if (highScores == null)
						return;
					_title.text = PirateKingStrings.TopPirates;

					// The global board hides the add-maties panel and shows the list again; the
					// friends case leaves both as they are.
					if (_addMaties != null)
						_addMaties.SetActive(false);
					_leaderboardContent.SetActive(true);
					break;

				case LeaderBoardType.Friends:
					highScores = FriendsManager.Friends.ToArray();
					currentPlayerIndex = data.LeaderboardPosition.FriendsPosition;
					_title.text = PirateKingStrings.TopFriends;
					break;
			}

			// Copies into a new list so the inserts, removals and sorts below leave the source
			// array untouched.
			_highScores = new List<SimplePlayer>(highScores);

			// For Friends the player is appended and the index comes from the sorted list. For
			// Global the server position is checked against the list instead.
			if (leaderBoardType == LeaderBoardType.Friends)
				currentPlayerIndex = AddCurrentPlayerToListAndGetUpdatedIndex();

			if (leaderBoardType == LeaderBoardType.Global)
				currentPlayerIndex = UpdateCurrentPlayerAndGetUpdatedIndex(currentPlayerIndex);

			_itemList.Init(_highScores.Count, currentPlayerIndex);
		}

		public IEnumerator HideContent(bool stayActive = false)
		{
			_animator.TrySetTrigger(CONTENT_CLOSE_STATE_NAME);

			// Waits one frame so the close state is current on layer 0 before its length is read,
			// then waits the whole clip before deactivating, unless stayActive is true.
			yield return null;
			var clipLength = _animator.GetCurrentAnimatorStateInfo(0).length;
			yield return new WaitForSeconds(clipLength);

			gameObject.SetActive(stayActive);
		}

		public IEnumerator ShowContent()
		{
			// Activates the object first so the animator can play the open state; the coroutine
			// ends after the clip length.
			gameObject.SetActive(true);
			_animator.TrySetTrigger(CONTENT_OPEN_STATE_NAME);
			yield return null;

			var clipLength = _animator.GetCurrentAnimatorStateInfo(0).length;
			yield return new WaitForSeconds(clipLength);
		}

		public void ShowAddMaties()
		{
			if (_addMaties == null)
			{
				_addMaties = Instantiate(_addMatiesPrefab);
				_addMaties.transform.SetParent(transform, false);
			}

			_addMaties.SetActive(true);
			_leaderboardContent.SetActive(false);
		}

		public void OnCloseLeaderboardClicked()
		{
			CloseButtonClicked.SafeInvoke();
		}
		#endregion

		#region Private Methods
		private int UpdateCurrentPlayerAndGetUpdatedIndex(int playerIndex)
		{
			var currentPlayer = LoginResponseContainer.LoginResponse.PlayerMetaData;
			currentPlayer.SecretKey = LoginResponseContainer.LoginResponse.Key;
			var highScoresCount = _highScores.Count;
			var newPlayerIndex = playerIndex;
			// Inside the list, any existing copy of the player is removed, the fresh entry is
			// inserted at the server position and the list is re-sorted. For example, position 5
			// of 100 entries returns wherever the player lands after sorting. A position of 150
			// with 100 entries removes the player and keeps 150. A negative position leaves the
			// list and the index unchanged.
			if (playerIndex >= 0 && playerIndex < highScoresCount)
			{
				RemoveCurrentPlayerFromList(currentPlayer);
				_highScores.Insert(playerIndex, currentPlayer);
				_highScores.Sort();
				newPlayerIndex = _highScores.GetIndexOf(currentPlayer);
			}
			else if (playerIndex >= highScoresCount)
				RemoveCurrentPlayerFromList(currentPlayer);

			return newPlayerIndex;
		}

		private void RemoveCurrentPlayerFromList(SimplePlayer currentPlayer)
		{
			var highScoresCount = _highScores.Count;
			SimplePlayer itemToRemove = null;
			// Scans the whole list and keeps the last matching entry; only that one entry is
			// removed.
			for (int i = 0; i < highScoresCount; i++)
			{
				if (_highScores[i].Equals(currentPlayer))
					itemToRemove = _highScores[i];
			}

			if (itemToRemove != null)
				_highScores.Remove(itemToRemove);
		}

		private int AddCurrentPlayerToListAndGetUpdatedIndex()
		{
			var currentPlayer = LoginResponseContainer.LoginResponse.PlayerMetaData;
			_highScores.Add(currentPlayer);
			_highScores.Sort();
			var playerIndex = _highScores.GetIndexOf(currentPlayer);
			return playerIndex;
		}

		private void OnListItemRefreshRequired(LeaderBoardItem item, bool isMainPlayer)
		{
			// Rows past the end of _highScores are skipped, but the main player row is still
			// refreshed from the login response.
			if (!isMainPlayer && item.Index >= _highScores.Count)
				return;

			// The ratio runs from 0 at the first row to 1 at the last: with 11 entries, index 5
			// gives 5 / 10 = 0.5. Max with 1 avoids dividing by zero for a list of one entry.
			var ratio = (float)item.Index / Mathf.Max(_highScores.Count - 1, 1);

			if (isMainPlayer)
				item.Refresh(LoginResponseContainer.LoginResponse.PlayerMetaData, ratio);
			else
				item.Refresh(_highScores[item.Index], ratio);
		}

		private void ListenToListItemRefreshRequests()
		{
			// Removing before adding keeps the handler attached once even if Init runs more than
			// once.
			_itemList.ItemNeedRefresh -= OnListItemRefreshRequired;
			_itemList.ItemNeedRefresh += OnListItemRefreshRequired;
		}

		private void SetTopWoodBarContent()
		{
			Buttons = new List<TopWoodBarButtonData>();

			// Buttons are built once in Awake, global first and then friends, with the pressed
			// flag taken from the initial _leaderBoardType.
			var globalButton = new TopWoodBarButtonData { Text = PirateKingStrings.Global, IsPressed = _leaderBoardType == LeaderBoardType.Global};
			var friendsButton = new TopWoodBarButtonData { Text = PirateKingStrings.Friends, IsPressed = _leaderBoardType == LeaderBoardType.Friends };

			Buttons.Add(globalButton);
			Buttons.Add(friendsButton);
		}
		#endregion
	}
}
