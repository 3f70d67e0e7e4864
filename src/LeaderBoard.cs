/*
 * Fills a snap-scrolling list with global or friends high scores and places the logged-in player's
 * own entry in it. Init forwards item clicks, requests leaderboard data through a callback and
 * hooks row refresh requests. SetLeaderBoard copies the chosen score array, adds or repositions
 * the current player, then tells the list the row count and the player's row. The list then asks
 * for each row to be refreshed, and the handler supplies the player at that index plus its
 * normalized position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MideRel;
using MideRel.Extensions;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Web_Service.ServerObjects.Responses;

public class LeaderBoard : MonoBehaviour
{
	public event Action<SimplePlayer, int> ItemClicked;

	[SerializeField]
	private ScrollRectSnap _itemList;

	[SerializeField]
	private TMPro.TextMeshProUGUI _title;

	[SerializeField]
	private GameObject _scrollBar;

	[SerializeField]
	private ScrollRect _scrollRect;

	private List<SimplePlayer> _highScores = null;
	private LeaderboardData _data;
	private bool _isInitialized = false;

	public enum LeaderBoardType
	{
		Global,
		Friends,
		None
	}

	public void Init()
	{
		// Only handlers already attached to ItemClicked at this moment are forwarded, because the
		// event's current delegate value is what gets added.
		_itemList.ItemClicked += ItemClicked;

		JellyServiceLocator.LeaderboardDataManager.GetLeaderboardData(data =>
		{
			_data = data;
		}, false);

		ListenToListItemRefreshRequests();
		_isInitialized = true;
	}

	public void SetLeaderBoard(LeaderBoardType leaderBoardType)
	{
		// Lazy setup, so callers may skip calling Init themselves.
		if (_isInitialized == false) Init();

		if (_data.LeaderboardPosition == null) return;

		SimplePlayer[] scores;
		int playerIndex;
		switch (leaderBoardType)
		{
			case LeaderBoardType.Global:
				scores = _data.GlobalHighScores;
				playerIndex = _data.LeaderboardPosition.GlobalPosition;
				if (scores == null) return;
				_title.text = PirateKingStrings.TopPirates;
				break;
			case LeaderBoardType.Friends:
				scores = _data.FriendScores;
				playerIndex = _data.LeaderboardPosition.FriendsPosition;
				if (scores == null) return;
				_title.text = PirateKingStrings.TopFriends;
				break;
			default:
				throw new ArgumentOutOfRangeException("leaderBoardType", leaderBoardType, null);
		}

		// Copied so the insertions and sorting below leave the arrays held in _data untouched.
		_highScores = new List<SimplePlayer>(scores);
		if (leaderBoardType == LeaderBoardType.Friends)
		{
			playerIndex = AddCurrentPlayerToListAndGetUpdatedIndex();
		}

		if (leaderBoardType == LeaderBoardType.Global)
		{
			playerIndex = UpdateCurrentPlayerAndGetUpdatedIndex(playerIndex);
		}

		_itemList.Init(_highScores.Count, playerIndex);
	}

	/// <summary>
	/// A server position inside the list re-inserts the player there, sorts, and returns where it
	/// lands; a position at or past the end only drops the player and keeps that index; a negative
	/// one changes nothing.
	/// </summary>
	private int UpdateCurrentPlayerAndGetUpdatedIndex(int playerIndex)
	{
		var currentPlayer = LoginResponseContainer.LoginResponse.PlayerMetaData;
		currentPlayer.PublicId = LoginResponseContainer.LoginResponse.PublicID;
		var count = _highScores.Count;
		var newIndex = playerIndex;
		if (playerIndex >= 0 && playerIndex < count)
		{
			RemoveCurrentPlayerFromList(currentPlayer);
			_highScores.Insert(playerIndex, currentPlayer);
			_highScores.Sort();
			newIndex = _highScores.GetIndexOf(currentPlayer);
		}
		else if (playerIndex >= count)
		{
			RemoveCurrentPlayerFromList(currentPlayer);
		}

		return newIndex;
	}

	private void RemoveCurrentPlayerFromList(SimplePlayer currentPlayer)
	{
		var count = _highScores.Count;
		SimplePlayer playerToRemove = null;
		// If several entries match, only the last one found is removed.
		for (int i = 0; i < count; ++i)
		{
			if (_highScores[i].Equals(currentPlayer))
			{
				playerToRemove = _highScores[i];
			}
		}
		if (playerToRemove != null)
		{
			_highScores.Remove(playerToRemove);
		}
	}

	/// <summary>
	/// Appends without removing an existing equal entry, then sorts.
	/// </summary>
	private int AddCurrentPlayerToListAndGetUpdatedIndex()
	{
		var currentPlayer = LoginResponseContainer.LoginResponse.PlayerMetaData;
		_highScores.Add(currentPlayer);
		_highScores.Sort();
		return _highScores.GetIndexOf(currentPlayer);
	}

	private void OnListItemRefreshRequired(LeaderBoardItem item, bool isMainPlayer)
	{
		// The main player's row may lie past the list, so only other rows are bounded.
		if (isMainPlayer == false && item.Index >= _highScores.Count) return;
		// Example: with 5 rows, index 2 gives 2/4 = 0.5; a single row divides by 1, giving 0.
		float normalizedValue =
				(float)item.Index/
				(float)Mathf.Max(_highScores.Count - 1, 1);

		if (isMainPlayer)
		{
			item.Refresh(LoginResponseContainer.LoginResponse.PlayerMetaData, normalizedValue);
		}
		else
		{
			item.Refresh(_highScores[item.Index], normalizedValue);
		}
	}

	private void ListenToListItemRefreshRequests()
	{
		// Removing first keeps repeated Init calls from subscribing twice.
		_itemList.ItemNeedRefresh -= OnListItemRefreshRequired;
		_itemList.ItemNeedRefresh += OnListItemRefreshRequired;
	}
}
