using UnityEngine;

/// <summary>
/// One island on screen: whether it is viewed or attacked, the owner's avatar and flag, and how far
/// its items have loaded.
/// </summary>
public class Island : MonoBehaviour
{
    public enum IslandType
    {
        ViewIsland,
        AttackIsland
    }

    [SerializeField] private GameObject _avatar;
    [SerializeField] private Renderer _flag;

    public IslandType Type { get; set; }

    public void ShowAvatar(SimplePlayer owner, bool animate)
    {
        _avatar.SetActive(true);
    }

    public void HideAvatar()
    {
        _avatar.SetActive(false);
    }

    public void SetFlag(Texture2D flag)
    {
        _flag.material.mainTexture = flag;
    }

    public float GetIslandLoadProgress()
    {
        // The island's items are set in one go, so a shown island is fully loaded.
        return 1f;
    }
}
