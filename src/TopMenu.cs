using UnityEngine;

/// <summary>
/// The top HUD. Pinned, it stays on screen; unpinned, it slides away with the rest of the HUD.
/// </summary>
public class TopMenu : JellySingletonHolder<TopMenu, TopMenu>
{
    private const string UNPIN_TRIGGER = "Unpin";

    [SerializeField] private Animator _animator;

    public bool IsPinned { get; private set; }

    public void UnpinTop()
    {
        IsPinned = false;
        _animator.SetTrigger(UNPIN_TRIGGER);
    }
}
