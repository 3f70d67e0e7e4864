using System;
using System.Collections;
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

    #region Attack

    [SerializeField] private Shield _shield;
    [SerializeField] private ItemContainer[] _items;
    [SerializeField] private ParticleSystem _hitEffect;

    public Shield Shield
    {
        get { return _shield; }
    }

    /// <summary>
    /// The island the items were last set from.
    /// </summary>
    public PlayerIslandImage IslandObject { get; private set; }

    public ItemContainer this[IslandItemType itemType]
    {
        get { return Array.Find(_items, item => item.ItemType == itemType); }
    }

    /// <summary>
    /// False once every item is down to level 0: the island is cleared.
    /// </summary>
    public bool HasItems
    {
        get { return Array.Exists(_items, item => item.Level > 0); }
    }

    public IEnumerator SetItems(PlayerIslandImage island, Action onLoaded)
    {
        IslandObject = island;
        foreach (ItemContainer item in _items)
        {
            IslandItem islandItem = island.Items[(int)item.ItemType];
            item.SetItem(islandItem, Type, GetItemPosition(item.ItemType, islandItem.Level));
        }

        yield return null;
        onLoaded();
    }

    /// <summary>
    /// Every level of an item stands at the item's place on the island.
    /// </summary>
    public Vector3 GetItemPosition(IslandItemType itemType, int level)
    {
        return this[itemType].transform.position;
    }

    /// <summary>
    /// Plays the hit effect on the item hit or, for a blocked shot, where the ball met the shield.
    /// </summary>
    public void PlayAttackAnimation(AttackResult result, Vector3 hitPoint, IslandItemType itemType)
    {
        _hitEffect.transform.position = result == AttackResult.Shield ? hitPoint : this[itemType].Sprite.transform.position;
        _hitEffect.Play();
    }

    #endregion
}
