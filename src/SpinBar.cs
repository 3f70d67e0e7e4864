/*
 * Holds the capacity that spins are measured against, set to a powerup's by SetPowerupCapacity
 * until ResetPowerupCapacity restores the regular one, and a fill time that SetNewTimeToPlay
 * overrides until ReturnOldTimeToPlay. Fill moves and animator effects run as coroutines on this
 * component, with PlaySpinBarExitEffect calling back once its state ends.
 */
using System;
using System.Collections;
using PirateKings.Assets.Scripts.Extensions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The spins bar: its fill shows the spins against the bar's capacity (the regular one, or a spin-cap
/// powerup's while it runs) and moves there over the time to play; below capacity a timer to the
/// next free spin shows.
/// </summary>
public class SpinBar : JellySingletonHolder<SpinBar, SpinBar>
{
    [SerializeField] private Image _fill;
    [SerializeField] private Text _spinsText;
    [SerializeField] private GameObject _nextSpinTimer;
    [SerializeField] private Animator _animator;
    [SerializeField] private Sprite _regularSprite;
    [SerializeField] private Sprite _spinsCapSprite;
    [SerializeField] private int _regularCapacity = 50;
    [SerializeField] private float _timeToPlay = 0.5f;

    private int _capacity;
    private float? _oldTimeToPlay;
    private float _speed = 1f;

    protected override void Awake()
    {
        base.Awake();
        _capacity = _regularCapacity;
    }

    public void UpdateSpinsBarVisual(int spins, bool animate)
    {
        _spinsText.text = spins + "/" + _capacity;
        // Example: 30 spins of 50 fill 0.6, 70 spins clamp to 1, and a capacity of 0 shows a full
        // bar instead of dividing by zero.
        float target = _capacity > 0 ? Mathf.Clamp01((float)spins / _capacity) : 1f;
        // With no time to play, or while inactive, where coroutines cannot start, the fill jumps
        // straight to the target.
        if (animate && _timeToPlay > 0f && isActiveAndEnabled)
        {
            StartCoroutine(MoveFill(target));
        }
        else
        {
            _fill.fillAmount = target;
        }
    }

    public void ShowNextSpinTimer(int spins)
    {
        _nextSpinTimer.SetActive(spins < _capacity);
    }

    public IEnumerator PlayNoMoreSpinsEffect()
    {
        yield return PlayState("NoMoreSpins");
    }

    public void PlaySpinBarExitEffect(Action onEnded)
    {
        StartCoroutine(PlayThen("Exit", onEnded));
    }

    public void SetNewTimeToPlay(float timeToPlay, float speed)
    {
        // Only the first override saves the old time, so repeated overrides still restore the
        // original.
        _oldTimeToPlay = _oldTimeToPlay ?? _timeToPlay;
        _timeToPlay = timeToPlay;
        _speed = speed;
    }

    public void ReturnOldTimeToPlay()
    {
        _timeToPlay = _oldTimeToPlay ?? _timeToPlay;
        _oldTimeToPlay = null;
        _speed = 1f;
    }

    public void SwitchToSpinsCapTexture()
    {
        _fill.sprite = _spinsCapSprite;
    }

    public void SwitchToRegularTexture()
    {
        _fill.sprite = _regularSprite;
    }

    public void SetPowerupCapacity(int capacity)
    {
        _capacity = capacity;
    }

    public void ResetPowerupCapacity()
    {
        _capacity = _regularCapacity;
    }

    private IEnumerator MoveFill(float target)
    {
        float start = _fill.fillAmount;
        // Speed shortens the move: 0.5 seconds at speed 2 take 0.25 seconds.
        float duration = _timeToPlay / _speed;
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            _fill.fillAmount = Mathf.Lerp(start, target, t / duration);
            yield return null;
        }
        // The loop stops before t reaches duration, so this last step sets the exact target.
        _fill.fillAmount = target;
    }

    private IEnumerator PlayThen(string state, Action onEnded)
    {
        yield return PlayState(state);
        onEnded?.Invoke();
    }

    private IEnumerator PlayState(string state)
    {
        _animator.Play(state);
        // Waits at least one frame after Play before asking IsPlaying, so the state has started
        // before it is first checked.
        do
        {
            yield return null;
        }
        while (_animator.IsPlaying(state));
    }
}
