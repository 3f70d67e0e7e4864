using System.Collections;
using MideRel;
using PirateKings.Assets.Scripts.Framework.Signals.Attack;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The target buttons of the attack view, one for each island item. A click fires at that item.
/// </summary>
public class AttackButtons : JellySingletonHolder<AttackButtons, AttackButtons>
{
    private const string SHOW_TRIGGER = "Show";
    private const string HIDE_TRIGGER = "Hide";

    [SerializeField] private Button _shipsButton;
    [SerializeField] private Button _animalsButton;
    [SerializeField] private Animator _animator;

    protected override void Awake()
    {
        base.Awake();
        _shipsButton.onClick.AddListener(() => Attack(IslandItemType.Ships));
        _animalsButton.onClick.AddListener(() => Attack(IslandItemType.Animals));
        SetButtonsActive(false);
    }

    /// <summary>
    /// Plays the show or hide clip; the buttons are shown before it and hidden after it.
    /// </summary>
    public IEnumerator SetAttackButtonsVisibility(bool isVisible)
    {
        if (isVisible)
        {
            SetButtonsActive(true);
        }

        _animator.SetTrigger(isVisible ? SHOW_TRIGGER : HIDE_TRIGGER);
        yield return null;
        yield return new WaitForSeconds(_animator.GetCurrentAnimatorStateInfo(0).length);

        if (!isVisible)
        {
            SetButtonsActive(false);
        }
    }

    private void SetButtonsActive(bool isActive)
    {
        _shipsButton.gameObject.SetActive(isActive);
        _animalsButton.gameObject.SetActive(isActive);
    }

    private void Attack(IslandItemType targetItem)
    {
        JellyServiceLocator.GameplayContext.GetInstance<AttackTargetSignal>().Dispatch(targetItem);
    }
}
