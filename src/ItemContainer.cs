using UnityEngine;

/// <summary>
/// One item of an island on screen: its type, level and whether it stands damaged. An item at
/// level 0 that is not damaged is not built, so its sprite is hidden.
/// </summary>
public class ItemContainer : MonoBehaviour
{
    public enum ItemState
    {
        Normal,
        Damaged
    }

    [SerializeField] private IslandItemType _itemType;
    [SerializeField] private SpriteRenderer _sprite;

    public IslandItemType ItemType
    {
        get { return _itemType; }
    }

    public SpriteRenderer Sprite
    {
        get { return _sprite; }
    }

    public int Level { get; private set; }

    public ItemState CurrentState { get; private set; }

    /// <summary>
    /// The item's name in analytics, e.g. Ships_3 or Ships_3_Damaged.
    /// </summary>
    public static string GetItemName(IslandItemType itemType, int level, bool isDamaged)
    {
        return itemType + "_" + level + (isDamaged ? "_Damaged" : string.Empty);
    }

    public void SetItem(IslandItem item, Island.IslandType islandType, Vector3 position)
    {
        Level = item.Level;
        CurrentState = item.IsDamaged ? ItemState.Damaged : ItemState.Normal;
        transform.position = position;
        _sprite.gameObject.SetActive(item.Level > 0 || item.IsDamaged);
    }
}
