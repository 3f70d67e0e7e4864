/*
 * Maps each sound type to a clip through an inspector list and routes playback to three sources: a
 * shared one for one-shot effects, a single loop source and a music source. PlayFX looks up the
 * clip, then plays it either at once or after a delay in a coroutine. Both paths end in Play,
 * which picks the source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sound effects by type and its music. One-shot effects share one source; a looped
/// effect has its own source and runs until StopFXLoop. A type with no clip assigned plays nothing.
/// </summary>
public class AudioManager : JellySingletonHolder<AudioManager, AudioManager>
{
    public enum SoundFXType
    {
        UIClick,
        TopMenuShow,
        TopMenuHide,
        TopMenuChange,
        ScrollOpen,
        ScrollClose,
        PaytableZoom,
        NotEnoughCash,
        WheelSwitchCenterOut,
        WheelWinCashLarge,
        SpinBarFill,
        PremiumPurchaseSpins,
        AttackBoom,
        AttackCannonRotate,
        AttackCannonShoot,
        AttackCannonWhistle,
        AttackReturn,
        AttackShieldCrack,
        AttackSparksBlowOut,
        BottleJump,
        BottleGlassBreak,
        GodSound,
        ItemsDisappearPoof,
        TreasureChestZoom,
        WoodenChestArrive,
        WoodenChestCash,
        WoodenChestChestOpen1,
        WoodenChestChestOpen2,
        MiniGame3ChestsChestArrive,
        MiniGame3ChestsChestIdle,
        MiniGame3ChestsRevealChests,
        MiniGame3ChestsYouWinPopup,
        BombStrikeBombCounterFull,
        BombStrikeBombCounterLocked,
        ChristmasPrizeBeginFlight,
        ChristmasPrizesCameToGiftBox,
        ChristmasTournamentCounterTick,
        EasterMiniGameBombExplosion,
        EasterMiniGameLeavesClose,
        EasterMiniGameLeavesOpen,
        EasterMiniGameMonkeyBouncesBomb,
        EasterMiniGameMonkeyEnters,
        EasterMiniGameMonkeyExits,
        RaceBiggestBetWin
    }

    /// <summary>
    /// Serializable so that the type-to-clip pairs can be edited as a list in the inspector.
    /// </summary>
    [Serializable]
    public class SoundFXClip
    {
        public SoundFXType Type;
        public AudioClip Clip;
    }

    /// <summary>
    /// Searched linearly by type, so with duplicate entries the first one wins.
    /// </summary>
    [SerializeField] private List<SoundFXClip> _clips;
    [SerializeField] private AudioClip _mainTheme;
    [SerializeField] private AudioSource _fxSource;
    [SerializeField] private AudioSource _loopSource;
    [SerializeField] private AudioSource _musicSource;

    public void PlayFX(SoundFXType type, bool loop = false, float delay = 0f, float volume = 1f)
    {
        SoundFXClip entry = _clips.Find(c => c.Type == type);
        if (entry == null || entry.Clip == null)
        {
            return;
        }

        // A zero or negative delay plays the clip in this frame. A positive delay waits in a
        // coroutine on this object; Unity stops that coroutine if the object is deactivated, and
        // the sound is then dropped.
        if (delay > 0f)
        {
            StartCoroutine(PlayAfter(entry.Clip, loop, delay, volume));
        }
        else
        {
            Play(entry.Clip, loop, volume);
        }
    }

    /// <summary>
    /// Stops whatever loop is playing, since only one loop source exists. A delayed loop still
    /// waiting in PlayAfter is not cancelled and will start later.
    /// </summary>
    public void StopFXLoop()
    {
        _loopSource.Stop();
        _loopSource.clip = null;
    }

    public void ChangeMusicToMainTheme()
    {
        // Returns early when the theme is already playing, so calling this again does not restart
        // it from the beginning.
        if (_musicSource.clip == _mainTheme && _musicSource.isPlaying)
        {
            return;
        }

        _musicSource.clip = _mainTheme;
        _musicSource.loop = true;
        _musicSource.Play();
    }

    private IEnumerator PlayAfter(AudioClip clip, bool loop, float delay, float volume)
    {
        yield return new WaitForSeconds(delay);
        Play(clip, loop, volume);
    }

    private void Play(AudioClip clip, bool loop, float volume)
    {
        // A new loop replaces any loop already on the loop source. One-shots instead overlap on
        // the shared source, each with its own volume scale.
        if (loop)
        {
            _loopSource.clip = clip;
            _loopSource.loop = true;
            _loopSource.volume = volume;
            _loopSource.Play();
        }
        else
        {
            _fxSource.PlayOneShot(clip, volume);
        }
    }
}
