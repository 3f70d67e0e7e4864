using TMPro;
using UnityEngine;

/// <summary>
/// The attack view's effects: the burst showing the bet multiplier when a multiplied attack lands.
/// </summary>
public class AttackFxManager : MonoBehaviour
{
    private const string MULTIPLIED_ATTACK_TRIGGER = "MultipliedAttack";
    private const string MULTIPLIER_FORMAT = "x{0}";

    [SerializeField] private Animator _animator;
    [SerializeField] private TextMeshProUGUI _multiplierText;

    public void PlayMultipliedAttackEffect(int multiplier)
    {
        _multiplierText.text = string.Format(MULTIPLIER_FORMAT, multiplier);
        _animator.SetTrigger(MULTIPLIED_ATTACK_TRIGGER);
    }
}
