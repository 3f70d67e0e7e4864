/*
 * Drives the three-chest reveal through one Animator and plays its sound effects through the
 * AudioManager singleton. Callers select a chest by index, set the reveal for the won reward type
 * and then set the claimed trigger. When the Animator reaches the claimed state, an
 * AnimatorEventTriggersController built in SubscribeToEvents calls back, and
 * AnimationSequenceCompleted is raised. SubscribeToEvents must therefore run before that state is
 * reached for the completion event to fire, and UnsubscribeFromEvents disposes that controller.
 * The public sound methods and ConsumeReward take no arguments and are not called within this
 * class.
 */
using System;
using System.Collections.Generic;
using Experiments.PirateKings.Animation;
using MideRel.Extensions;
using PirateKings.Assets.Scripts.Extensions;
using PirateKings.Framework.DataTypes.MiniGames.AfterPurchase3Chests;
using UnityEngine;

public class MGAPChestsAnimationsController: MonoBehaviour
{
    private const string LEFT_CHEST_SELECTED_ANIMATION_TRIGGER   = "LSelected";
    private const string MIDDLE_CHEST_SELECTED_ANIMATION_TRIGGER = "MSelected";
    private const string RIGHT_CHEST_SELECTED_ANIMATION_TRIGGER  = "RSelected";
    private const string REVEAL_REWARDS_ANIMATION_TRIGGER        = "RevealRewards";
    private const string SHOW_SPINS_REWARD_ANIMATION_TRIGGER     = "ShowSpinsReward";
    private const string SHOW_CASH_REWARD_ANIMATION_TRIGGER      = "ShowCashReward";

    private const string SHOW_SPIN_REGENERATION_PU_REWARD_ANIMATION_TRIGGER = "ShowPURegenerationReward";
    private const string SHOW_SPIN_CAP_PU_REWARD_ANIMATION_TRIGGER = "ShowSpinCapPUReward";

    private const string CLAIMED_ANIMATION_TRIGGER         = "Claimed";
    /// <summary>
    /// This is an Animator state name watched by SubscribeToEvents, unlike the trigger names above.
    /// </summary>
    private const string CLAIMED_ANIMATION_STATE_NAME      = "ClaimedReward";

    private AnimatorEventTriggersController _animatorEventController;
    
    [SerializeField]
    private Animator _chestsAnimator;
    
    /// <summary>
    /// Maps a chest index to its selected trigger: 0 is left, 1 is middle and 2 is right.
    /// </summary>
    private readonly List<string> _selectedChestAnimationByIndex = new List<string>()
    {
        LEFT_CHEST_SELECTED_ANIMATION_TRIGGER,
        MIDDLE_CHEST_SELECTED_ANIMATION_TRIGGER,
        RIGHT_CHEST_SELECTED_ANIMATION_TRIGGER
    };

    public event Action AnimationSequenceCompleted;
    public event Action ConsumeRewardTriggered;
    
    /// <summary>
    /// Each call builds a new controller and overwrites the field, so UnsubscribeFromEvents
    /// disposes only the controller stored last.
    /// </summary>
    public void SubscribeToEvents()
    {
        AnimatorEventTriggerData[] eventTriggerDatas = new[]
        {
            new AnimatorEventTriggerData(CLAIMED_ANIMATION_STATE_NAME, OnSequenceCompleted)
        };
        
        _animatorEventController = new AnimatorEventTriggersController(_chestsAnimator, eventTriggerDatas);
    }

    public void UnsubscribeFromEvents()
    {
        // The null-conditional call makes this a no-op when SubscribeToEvents never ran.
        _animatorEventController?.Dispose();
    }
    
    public void PlayRevealAnimation(MiniGameAfterPurchaseRewardType rewardWonType)
    {
        // Any looping effect is stopped before the reveal begins.
        StopFxLoop();
        _chestsAnimator.TrySetTrigger(REVEAL_REWARDS_ANIMATION_TRIGGER);

        // The reveal trigger and the reward-specific trigger are set together, so the Animator
        // holds both. An unlisted type gets only the reveal trigger.
        switch (rewardWonType)
        {
            case MiniGameAfterPurchaseRewardType.Cash:
                _chestsAnimator.TrySetTrigger(SHOW_CASH_REWARD_ANIMATION_TRIGGER);
                break;
            case MiniGameAfterPurchaseRewardType.Spins:
                _chestsAnimator.TrySetTrigger(SHOW_SPINS_REWARD_ANIMATION_TRIGGER);
                break;
            case MiniGameAfterPurchaseRewardType.PowerUpSpinRegeneration:
                _chestsAnimator.TrySetTrigger(SHOW_SPIN_REGENERATION_PU_REWARD_ANIMATION_TRIGGER);
                break;
            case MiniGameAfterPurchaseRewardType.PowerUpSpinCap:
                _chestsAnimator.TrySetTrigger(SHOW_SPIN_CAP_PU_REWARD_ANIMATION_TRIGGER);
                break;
        }
    }
    
    public void PlayChestSelectedAnimation(int chestIndex)
    {
        // An index outside 0 to 2 throws ArgumentOutOfRangeException from the list.
        string selectedChestAnimationTrigger = _selectedChestAnimationByIndex[chestIndex]; 
        _chestsAnimator.TrySetTrigger(selectedChestAnimationTrigger);
    }
    
    public void PlayClaimedAnimation()
    {
        _chestsAnimator.TrySetTrigger(CLAIMED_ANIMATION_TRIGGER);
    }

    /// <summary>
    /// Only raises ConsumeRewardTriggered; granting the reward is left to its subscribers.
    /// </summary>
    public void ConsumeReward()
    {
        ConsumeRewardTriggered.SafeInvoke();
    }

    /// <summary>
    /// Callback registered for the claimed state in SubscribeToEvents.
    /// </summary>
    private void OnSequenceCompleted()
    {
        AnimationSequenceCompleted.SafeInvoke();
    }

    /// <summary>
    /// Stops the AudioManager's looping effect; PlayRevealAnimation also calls this before
    /// revealing.
    /// </summary>
    public void StopFxLoop()
    {
        JellySingletonHolder<AudioManager, AudioManager>.Instance.StopFXLoop();
    }
    
    public void PlayChosenChestArriveSoundFx()
    {
        JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.WoodenChestArrive);
    }
    /// <summary>
    /// Plays the same WoodenChestCash sound as PlayWoodenChestCash, so changing one leaves the
    /// other as is.
    /// </summary>
    public void PlayChosenChestCashSoundFx()
    {
        JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.WoodenChestCash);
    }
    /// <summary>
    /// Plays the same BottleGlassBreak sound as PlayBottleGlassBreak.
    /// </summary>
    public void PlayChosenChestPowerUpSoundFx()
    {
        JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.BottleGlassBreak);
    }
    public void PlayOpenChestSoundFx()
    {
        JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.WoodenChestChestOpen1);
    }
    public void PlayChestsRevealSoundFx()
    {
        JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.MiniGame3ChestsRevealChests);
    }
    public void PlayWoodenChestCash()
    {
        JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.WoodenChestCash);
    }
    public void PlayTreasureChestZoom()
    {
        JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.TreasureChestZoom);
    }
    public void PlayBottleGlassBreak()
    {
        JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.BottleGlassBreak);
    }
    public void PlayGodSound()
    {
        JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.GodSound);
    }
    public void PlayChestsIdleSoundFx()
    {
        JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.MiniGame3ChestsChestIdle);
    }
    public void PlayChestPoofSoundFx()
    {
        JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.ItemsDisappearPoof);
    }
    public void PlayChestArriveSoundFx()
    {
        JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.MiniGame3ChestsChestArrive);
    }
    public void PlayChosenChestChestOpen2SoundFx()
    {
        JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.WoodenChestChestOpen2);
    }
    public void PlayYouWinSoundFx()
    {
        JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.MiniGame3ChestsYouWinPopup);
    }
    public void PlaySpinsSoundFx()
    {
        JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.PremiumPurchaseSpins);
    }
    public void PlaySpinsBarFillSoundFx()
    {
        JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.SpinBarFill);
    }
}
