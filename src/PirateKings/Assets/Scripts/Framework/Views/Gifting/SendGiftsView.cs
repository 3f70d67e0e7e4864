/*
 * Drives the send-gifts screen through two states, gift picking and friend picking, with the
 * animator mirroring the state and a mediator listening to the public events. SetFriends must run
 * first: it subscribes to each friend's SelectionChanged, and those callbacks keep the selected
 * count, counter text, send button and select-all button in step. Filtering hands only a subset to
 * the list view, while _friends stays the full set that sending, select all and reset walk.
 * Sending marks the chosen friends as already sent, then a coroutine locks input during the sent
 * animation and rebuilds the list halfway through.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Web_Service.ServerObjects.DataObjects;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Assets.Scripts.GUI.TopWoodBar.Gifts;
using PirateKings.Input;
using PirateKings.Managers.Gifting;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;
namespace PirateKings.Assets.Scripts.Framework.Views.Gifting
{
	public class SendGiftsView : View
	{
		#region Consts
		private const string CONTENT_CLOSE_STATE_NAME = "ContentClose";
		private const string FRIENDS_SELECTION_STATE_NAME = "FriendsSelection";
		private const string GIFT_SELECTION_STATE_NAME = "GiftSelection";
		private const string GIFT_SENT_ANIMATOR_STATE_NAME = "GiftsSent";
		private const string GIFT_BOX_INFO_ANIMATOR_PARAM_NAME = "IsInfoOpen";
		private const string IS_FRIENDS_SELECTION_OPEN_ANIMATOR_PARAM_NAME = "IsFriendsSelectionOpen";
		private const int GIFTS_SENT_ANIMATOR_LAYER_INDEX = 1;
		private const string SELECT_NONE_TEXT = "Select none";
		private const string SELECT_ALL_TEXT = "Select all";
		#endregion

		#region Events
		public event Action<int> GiftSelected;
		public event Action<List<string>> SendGiftsClicked;
		public event Action<bool> GiftsSentMessageEnded;
		#endregion

		#region Dependencies
		[Inject]
		public AudioManager AudioManager { get; set; }

		[Inject]
		public ILegacyInputManager InputManager { get; set; }
		#endregion

		#region Serialized Properties


		[SerializeField]
		private Animator _animator;

		[SerializeField]
		private Image[] _giftBoxImages;


		[SerializeField]
		private TextMeshProUGUI[] _giftBoxTitles;

		[SerializeField]
		private TextMeshProUGUI[] _giftBoxDescriptions;

		[SerializeField]
		private Animator[] _giftBoxAnimators;

		[SerializeField]
		private GameObject[] _loadingIcons;

		[SerializeField]
		private GiftFriendsList _friendsListView;


		[SerializeField]
		private Button _selectAllButton;


		[SerializeField]
		private Button _selectNoneButton;

		[SerializeField]
		private InputField _filterInputField;


		[SerializeField]
		private Image _selectedGiftImage;


		[SerializeField]
		private TextMeshProUGUI _selectedFriendsCountText;


		[Header("No friends")]
		[SerializeField]
		private GameObject _selectFriendsContent;

		[SerializeField]
		private Transform _selectFriendsTransform;

		[SerializeField]
		private GameObject _addMatiesPrefab;

		[Header("Buttons")]

		[SerializeField]
		private TextMeshProUGUI _sendButtonText;
		[SerializeField] private TextMeshProUGUI _selectAllButtonText;
		[SerializeField]
		private Material _sendButtonTextDisabledMaterial;


		[SerializeField]
		private Material _sendButtonTextEnabledMaterial;

		[SerializeField]
		private Button _sendButton;
		#endregion

		#region Private Fields
		private GameObject _addMaties;
		/// <summary>
		/// Counts friends not yet sent to. SetFriends raises it and OnSendGiftsButtonClick lowers
		/// it once per sent friend, and it is the target that decides whether everyone counts as
		/// selected.
		/// </summary>
		private int _selectableFriendsCount;
		/// <summary>
		/// Changed only by OnFriendSelectedStateChange, one up or one down for each
		/// SelectionChanged that a friend raises.
		/// </summary>
		private int _selectedFriendsCount;
		private List<GiftFriend> _friends;
		private GiftFriend.Comparer _friendsComparer;
		/// <summary>
		/// True while the search field holds text; while it is set, the select all and select none
		/// buttons are not interactable.
		/// </summary>
		private bool _hasFilter;

		private InputLockObject _inputLock;
		/// <summary>
		/// Kept so OnEnable can raise GiftSelected again for the gift that was chosen before the
		/// view was hidden.
		/// </summary>
		private int _selectedGiftIndex;
		private SendGiftsViewState _state;
		#endregion

		#region Properties
		public SendGiftsViewState State
		{
			get { return _state; }
			// Each assignment also pushes the friend-selection flag to the animator, so the
			// animator bool matches _state.
			private set
			{
				_state = value;
				_animator.TrySetBool(IS_FRIENDS_SELECTION_OPEN_ANIMATOR_PARAM_NAME,
					State == SendGiftsViewState.FriendSelection);
			}
		}
		#endregion

		#region Inherited Methods

		protected override void Start()
		{
			base.Start();

			// Chooses the send label material once at start from the current count; later changes
			// come from OnFriendSelectedStateChange.
			_sendButtonText.fontMaterial = _selectedFriendsCount > 0 ? _sendButtonTextEnabledMaterial : _sendButtonTextDisabledMaterial;
		}

		protected override void OnEnable()
		{
			base.OnEnable();

			// Sends the state bool to the animator again on every enable so its parameter matches
			// State, closes all info boxes, and announces the chosen gift again if the friend list
			// was showing.
			_animator.TrySetBool(IS_FRIENDS_SELECTION_OPEN_ANIMATOR_PARAM_NAME,
				State == SendGiftsViewState.FriendSelection);

			ClearInfoBoxes();
			if (State == SendGiftsViewState.FriendSelection)
				GiftSelected.SafeInvoke(_selectedGiftIndex);
		}
		#endregion

		#region Public Methods
		public void SetFriends(IList<GiftFriend> friends)
		{
			// The comparer is created here, so SortAndSetFriendsList depends on SetFriends having
			// run. The list is copied, so later sorting and filtering reorder this view's copy and
			// not the caller's list.
			_friendsComparer = new GiftFriend.Comparer();
			_friends = friends.ToList();
			foreach (var friend in _friends)
			{
				// Friends who were already sent to still go into the list and get the handler, but
				// they do not count as selectable.
				if (!friend.IsAlreadySentTo)
					_selectableFriendsCount++;
				
				friend.SelectionChanged += OnFriendSelectedStateChange;
			}

			SortAndSetFriendsList(_friends);
			AnalyticsManager.GiftSendScreenState = GiftSendScreenState.Friends;
			AnalyticsManager.NumberOfFriends = friends.Count;
		}

		private void SortAndSetFriendsList(List<GiftFriend> friends)
		{
			// Sorts the list it is given in place before passing it to the list view; when that
			// list is _friends, the master list itself is reordered.
			friends.Sort(_friendsComparer);
			_friendsListView.Init(friends);
		}

		public void GoToSelectFriendsView(int giftIndex)
		{
			_selectedGiftIndex = giftIndex;
			// giftIndex indexes the gift box arrays directly, so it must be within their length.
			_selectedGiftImage.sprite = _giftBoxImages[giftIndex].sprite;
			ClearInfoBoxes();
			AudioManager.PlayFX(global::AudioManager.SoundFXType.ScrollOpen);

			// Sets State first, which flips the animator bool, then fires the friend-selection
			// trigger. The select-all button is refreshed last so it matches the current counts.
			State = SendGiftsViewState.FriendSelection;
			_animator.TrySetTrigger(FRIENDS_SELECTION_STATE_NAME);

			GiftSelected.SafeInvoke(giftIndex);

			UpdateSelectAllButton();
		}

		public void GoToSelectGiftView()
		{
			AudioManager.PlayFX(global::AudioManager.SoundFXType.ScrollClose);

			State = SendGiftsViewState.GiftSelection;
			_animator.TrySetTrigger(GIFT_SELECTION_STATE_NAME);
		}

		public void Close()
		{
			_animator.TrySetTrigger(CONTENT_CLOSE_STATE_NAME);
			ClearInfoBoxes();
		}

		public void SetGiftBoxes(List<GiftBoxData> giftBoxes)
		{
			// Loops over the given boxes rather than the serialized arrays, so giftBoxes must not
			// hold more entries than _giftBoxTitles or _giftBoxDescriptions.
			for (int i = 0; i < giftBoxes.Count; i++)
			{
				_giftBoxTitles[i].text = giftBoxes[i].Title;
				_giftBoxDescriptions[i].text = giftBoxes[i].Description;
			}
		}

		public void SetGiftImage(int giftIndex, Sprite image = null)
		{
			// A null image keeps the sprite already on the box, but either way the box is revealed
			// and its loading icon hidden.
			if (image != null)
				_giftBoxImages[giftIndex].sprite = image;

			_giftBoxImages[giftIndex].gameObject.SetActive(true);
			_loadingIcons[giftIndex].SetActive(false);
		}

		public void OnGiftBoxInfoClick(int giftIndex)
		{
			// Reads the box's current info flag and writes its inverse, so each click toggles that
			// one box open or closed.
			bool isOpen = _giftBoxAnimators[giftIndex].GetBool(GIFT_BOX_INFO_ANIMATOR_PARAM_NAME);

			AudioManager.PlayFX(global::AudioManager.SoundFXType.UIClick);

			_giftBoxAnimators[giftIndex].TrySetBool(GIFT_BOX_INFO_ANIMATOR_PARAM_NAME, !isOpen);
		}

		private void ClearInfoBoxes()
		{
			foreach (var giftBoxAnimator in _giftBoxAnimators)
				giftBoxAnimator.TrySetBool(GIFT_BOX_INFO_ANIMATOR_PARAM_NAME, false);
		}

		private void OnFriendSelectedStateChange(GiftFriend friend)
		{
			// Adjusts the running count by one per event instead of recounting the list. The N0
			// format adds group separators, so in an English culture 1200 shows as 1,200.
			if (friend.IsSelected)
				_selectedFriendsCount++;
			else
				_selectedFriendsCount--;

			UpdateSelectAllButton();

			_selectedFriendsCountText.text = _selectedFriendsCount.ToString("N0");
			_sendButton.interactable = _selectedFriendsCount > 0;

			_sendButtonText.fontMaterial = _selectedFriendsCount > 0 ? _sendButtonTextEnabledMaterial : _sendButtonTextDisabledMaterial;
		}

		private void UpdateSelectAllButton()
		{
			// All selected means the selected count equals the selectable count. With 3 selectable
			// and 3 selected, select none shows and select all hides. With none selectable, 0
			// equals 0, so select none shows but both buttons are made non-interactable.
			var isAllSelected = _selectedFriendsCount == _selectableFriendsCount;

			_selectAllButton.gameObject.SetActive(!isAllSelected);
			_selectNoneButton.gameObject.SetActive(isAllSelected);

			// Bulk selection is also disabled while a filter is active; SetAllCheckState acts on
			// the full _friends list, including friends the filter hides.
			var haveSendableFriends = _selectableFriendsCount > 0 && !_hasFilter;
			_selectAllButton.interactable = haveSendableFriends;
			_selectNoneButton.interactable = haveSendableFriends;

			_selectAllButtonText.text = isAllSelected ? SELECT_NONE_TEXT : SELECT_ALL_TEXT;
		}

		public void OnSearchFriendsTextChange(string filterText)
		{
			// Null or empty text restores the full sorted list; any other text rebuilds the view
			// from a filtered copy.
			_hasFilter = !string.IsNullOrEmpty(filterText);
			if (_hasFilter)
				FilterList(filterText);
			else
				SortAndSetFriendsList(_friends);

			UpdateSelectAllButton();
		}

		private void FilterList(string filterText)
		{
			// Builds a new list, so _friends keeps every friend while only the matches reach the
			// list view.
			var filteredFriends = new List<GiftFriend>();
			foreach (var friend in _friends)
			{
				if (friend.IncludedInFilter(filterText))
					filteredFriends.Add(friend);
			}

			SortAndSetFriendsList(filteredFriends);
		}

		public void OnSelectAllButtonClick()
		{
			AudioManager.PlayFX(global::AudioManager.SoundFXType.WheelSwitchCenterOut);
			SetAllCheckState(true);
		}

		public void OnSelectNoneButtonClick()
		{
			AudioManager.PlayFX(global::AudioManager.SoundFXType.WheelSwitchCenterOut);
			SetAllCheckState(false);
		}

		public void OnSendGiftsButtonClick()
		{
			var selectedFriendsKeys = new List<string>();
		    AnalyticsManager.GiftingSentAll =
		        _selectedFriendsCount == _selectableFriendsCount && _selectableFriendsCount > 0;
            AnalyticsManager.NumberofGiftsSent = _selectedFriendsCount;
			// Each selected friend is cleared, flagged as already sent and taken off the
			// selectable count; for example, 5 selectable with 2 selected leaves 3.
			foreach (var friend in _friends)
			{
				if (friend.IsSelected)
				{
					selectedFriendsKeys.Add(friend.SecretKey);
					friend.IsSelected = false;
					friend.IsAlreadySentTo = true;
					_selectableFriendsCount--;
				}
			}
			
			AnalyticsManager.NumberOfGiftableFriends = _selectableFriendsCount;
			// With nothing selected the method stops here, before the sound, the SendGiftsClicked
			// event and the animation.
			if (selectedFriendsKeys.Count == 0)
				return;

			AudioManager.PlayFX(global::AudioManager.SoundFXType.PaytableZoom);

			SendGiftsClicked.SafeInvoke(selectedFriendsKeys);

			StartCoroutine(ShowGiftsSent());
		}

		private IEnumerator ShowGiftsSent()
		{
			_inputLock = InputManager.LockInput(new InputLockRequest(InputMode.None, "Send Gifts Screen", "Gifts Sent Animation started"));

			_animator.TrySetTrigger(GIFT_SENT_ANIMATOR_STATE_NAME);
			// Waits one frame so the animator has entered the triggered state before the clip
			// length is read from layer 1.
			yield return null;
			var clipLength = _animator.GetCurrentAnimatorStateInfo(GIFTS_SENT_ANIMATOR_LAYER_INDEX).length;
			// Splits the clip in two. With a 2 second clip, the list is re-sorted, selections and
			// the filter are reset and State is chosen at 1 second, and input is unlocked at 2
			// seconds.
			yield return new WaitForSeconds(clipLength / 2f);

			SortAndSetFriendsList(_friends);
			Reset();
			var hasFriendsToSend = _selectableFriendsCount > 0;
			// Stays on friend selection only while someone is still unsent and otherwise returns
			// to gift selection; the same answer is passed to GiftsSentMessageEnded.
			State = hasFriendsToSend ? SendGiftsViewState.FriendSelection : SendGiftsViewState.GiftSelection;
			yield return new WaitForSeconds(clipLength / 2f);

			InputManager.UnlockInput(_inputLock);
			GiftsSentMessageEnded.SafeInvoke(hasFriendsToSend);
		}

		private void SetAllCheckState(bool checkState)
		{
			// Does nothing until SetFriends has supplied the list. After that it sets every
			// friend, whether or not a filter hides them, then asks the list view to redraw its
			// rows.
			if (_friends == null)
				return;

			foreach (var friend in _friends)
			{
				friend.IsSelected = checkState;
			}
			_friendsListView.RefreshItems();

			UpdateSelectAllButton();
		}

		public void ShowNoFriends()
		{
			// The add-maties panel is instantiated on the first call and reused afterwards. It is
			// parented without keeping its world position, so it takes the layout of
			// _selectFriendsTransform.
			if (_addMaties == null)
			{
				_addMaties = Instantiate(_addMatiesPrefab);
				_addMaties.transform.SetParent(_selectFriendsTransform, false);
			}

			_addMaties.SetActive(true);
			_selectFriendsContent.SetActive(false);

			AnalyticsManager.GiftSendScreenState = GiftSendScreenState.NoFriends;
		}

		public void Reset()
		{
			// Clears selections before emptying the filter text, and runs UpdateSelectAllButton
			// again at the end so the buttons reflect the cleared state.
			SetAllCheckState(false);
			_filterInputField.text = string.Empty;
			UpdateSelectAllButton();
		}
		#endregion
	}
}
