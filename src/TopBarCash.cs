/*
 * Holds the player's cash and shows it on the top bar, either at once or tweened from the old
 * amount to the new one.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// The top bar's cash count; an animated change counts up or down to the new amount.
/// </summary>
public class TopBarCash : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI _cashText;
    [SerializeField] private ValueToTween _cashTweener;
    [SerializeField] private float _tweenTime = 0.5f;

    private TweenWrapper _tweenWrapper;

    public long Cash { get; private set; }

    private void Awake()
    {
        _tweenWrapper = new TweenWrapper(_cashTweener, ShowCash);
    }

    private void OnDestroy()
    {
        // The TweenWrapper made in Awake subscribed to the tweener's events, and this removes
        // those handlers.
        _tweenWrapper.UnregisterEvents();
    }

    public void SetCash(long cash, bool animate)
    {
        long from = Cash;
        // Cash holds the new amount at once, while the text is still counting toward it.
        Cash = cash;
        if (animate && isActiveAndEnabled)
        {
            _tweenWrapper.Play(from, cash, _tweenTime);
        }
        else
        {
            ShowCash(cash);
        }
    }

    private void ShowCash(long cash)
    {
        _cashText.text = cash.ToString("N0");
    }
}
