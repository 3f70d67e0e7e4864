/*
 * Displays one leaderboard row: the player's name, rank points, one-based position, a trophy for
 * the first three positions, a fill bar sized by rank percentage, a profile picture and a flag.
 * Index must be assigned before Refresh, because the trophy choice reads it. Refresh stores the
 * player and clears both images, which are then filled later by asynchronous callbacks.
 * OnItemClicked passes the stored player and index out through Clicked.
 */
using MideRel;
using MideRel.Extensions;
using PirateKings.Game.MyPirateAvatar.Inventory;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LeaderBoardItem : MonoBehaviour
{
    #region Fields

    /// <summary>
    /// Set by Refresh; decides whether the Facebook picture depends on the login state or on the
    /// player's FBID.
    /// </summary>
    private bool _isMainPlayer;

    [SerializeField]
    private TextMeshProUGUI _playerName;

    [SerializeField]
    private TextMeshProUGUI _score;

    [SerializeField]
    private Image _bgImage;

    [SerializeField]
    private RectTransform _rankFill;

    /// <summary>
    /// Read at positions Index 0 to 2 in SetTrophy, so it needs at least three sprites.
    /// </summary>
    [SerializeField]
    private Sprite[] _trophyTextures;

    [SerializeField]
    private Image _trophy;

    [SerializeField]
    private TextMeshProUGUI _indexText;

    [SerializeField]
    private RawImage _flagImg;

    [SerializeField]
    private RawImage _profileImg;

    /// <summary>
    /// Zero-based position; the label shows it plus one.
    /// </summary>
    private int _index;

    private SimplePlayer _player;

    #endregion Fields

    #region Properties

    public RectTransform RectTransform { get; private set; }

    public int Index
    {
        get { return _index; }

        set
        {
            _index = value;
            // The label is one-based with group separators, so index 1233 shows as 1,234 in a
            // culture that groups with commas.
            _indexText.text = (value + 1).ToString("N0");
        }
    }

    #endregion Properties

    #region Methods

    private void Awake()
    {
        // Cached so ScrollRectSnap can move the row without a lookup each time.
        RectTransform = GetComponent<RectTransform>();
    }

    public void Refresh(SimplePlayer player, float rankPercentage)
    {
        _player = player;
        _isMainPlayer = JellySingletonHolder<GameManager, GameManager>.Instance.PlayerMetadata.Equals(player);
        _playerName.text = player.Name;
        _score.text = player.RankPoints.ToString("N0");
        // Mathf.Lerp clamps rankPercentage to 0..1, so the bar's left edge moves between 0 and 110
        // units; 0.5 gives 55.
        _rankFill.offsetMin = new Vector2(Mathf.Lerp(0, 110, rankPercentage), _rankFill.offsetMin.y);
        SetTrophy();
        SetProfileImage();
        SetFlagImage();
    }

    private void SetTrophy()
    {
        bool shouldShowTrophy = Index < 3;
        _trophy.gameObject.SetActive(shouldShowTrophy);

        if (shouldShowTrophy)
        {
            _trophy.sprite = _trophyTextures[Index];
            _trophy.SetNativeSize();
        }
    }

    public void SetBackgroundImage(Sprite sprite)
    {
        _bgImage.sprite = sprite;
    }

    public event System.Action<SimplePlayer, int> Clicked;

    public void OnItemClicked()
    {
        Clicked.SafeInvoke(_player, _index);
    }

    private void SetProfileImage()
    {
        // Cleared first so a reused row doesn't keep showing the previous player's picture while
        // the new one loads.
        _profileImg.texture = null;
        PirateKingsFacebook pirateKingsFacebook = JellyServiceLocator.PirateKingsFacebook;
        string fbId = _player.FBID.ToString();
        // For the main player the picture needs a Facebook login; for anyone else a nonzero FBID
        // is enough.
        bool shouldUseFbImage = _isMainPlayer ? pirateKingsFacebook.IsLoggedIn : _player.FBID != 0;

        if (shouldUseFbImage)
        {
            GetProfilePicFromFacebook(fbId);
        }
        else
        {
            SetPlayerAvatar();
        }
    }

    private void SetFlagImage()
    {
        _flagImg.texture = null;
        string avatarId = _player.PirateAvatar;

        // An unknown avatar id falls back to the default avatar, so the inventory lookup below
        // always uses a known id.
        if (!JellyServiceLocator.PirateAvatarsInventory.IsAvatarExists(avatarId))
        {
            avatarId = JellyServiceLocator.PirateAvatarsInventory.DefaultPirateAvatarId;
        }

        PirateKings.Game.MyPirateAvatar.DataTypes.PirateAvatar pirateData = JellyServiceLocator.PirateAvatarsInventory[avatarId];

        pirateData.GetIconsVisualDataAsync((callResult, icons) =>
            {
                _flagImg.texture = icons.PirateFlagTexture;
            }, null);
    }

    private void GetProfilePicFromFacebook(string scopedId)
    {
        PirateKingsFacebook pirateKingsFacebook = JellyServiceLocator.PirateKingsFacebook;

        pirateKingsFacebook.LoadProfilePictureForScopedId(
            scopedId,
            textureData =>
            {
                // The FBID is reread when the picture arrives, so a late result for a player the
                // row no longer shows is ignored.
                string fbId = _player.FBID.ToString();

                if (textureData.DidLoad && scopedId == fbId)
                {
                    _profileImg.texture = textureData.Texture;
                }
            });
    }

    private void SetPlayerAvatar()
    {
        string avatarId = _player.PirateAvatar;

        if (!JellyServiceLocator.PirateAvatarsInventory.IsAvatarExists(avatarId))
        {
            avatarId = JellyServiceLocator.PirateAvatarsInventory.DefaultPirateAvatarId;
        }

        PirateKings.Game.MyPirateAvatar.DataTypes.PirateAvatar pirateData = JellyServiceLocator.PirateAvatarsInventory[avatarId];

        pirateData.GetIconsVisualDataAsync((callResult, icons) =>
            {
                _profileImg.texture = icons.PirateFaceSprite.texture;
            }, null);
    }

    #endregion Methods
}
