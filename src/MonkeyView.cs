/*
 * Gives the monkey three public methods that each play one sound effect (enter, bounce off the
 * bomb, exit) through the AudioManager instance held by JellySingletonHolder.
 */
using UnityEngine;

public class MonkeyView : MonoBehaviour 
{
   public void PlayBounceSound()
   {
      JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.EasterMiniGameMonkeyBouncesBomb);
   }
   
   public void PlayExitSound()
   {
      JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.EasterMiniGameMonkeyExits);
   }
   
   public void PlayEnterSound()
   {
      JellySingletonHolder<AudioManager, AudioManager>.Instance.PlayFX(AudioManager.SoundFXType.EasterMiniGameMonkeyEnters);
   }
}
