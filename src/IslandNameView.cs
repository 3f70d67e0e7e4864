using UnityEngine;

/// <summary>
/// The name plate of a visited island; it is open while its label shows.
/// </summary>
public class IslandNameView : JellySingletonHolder<IslandNameView, IslandNameView>
{
    private const string HIDE_TRIGGER = "Hide";

    [SerializeField] private GameObject _label;
    [SerializeField] private Animator _animator;

    public bool IsOpen
    {
        get { return _label.activeSelf; }
    }

    public void Hide(bool animate)
    {
        if (animate)
        {
            _animator.SetTrigger(HIDE_TRIGGER);
        }

        _label.SetActive(false);
    }
}
