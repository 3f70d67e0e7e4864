using PirateKings.Assets.Scripts.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace PirateKings.Assets.Scripts.Framework.Views.Minigame.Race
{
    /// <summary>
    /// The profile picture at the start of one race lane.
    /// </summary>
    public class RaceLeaderboardProfileView : MonoBehaviour
    {
        private const string SHOW_PIC_TRIGGER_NAME = "ShowPic";

        [SerializeField]
        private GameObject _picRoot;

        [SerializeField]
        private Image _profileImage;

        [SerializeField]
        private Animator _animator;

        public void PlayShowPicAnimation()
        {
            _animator.TrySetTrigger(SHOW_PIC_TRIGGER_NAME);
        }

        public void SetPicVisiblity(bool isVisible)
        {
            _picRoot.SetActive(isVisible);
        }

        /// <summary>
        /// Without a sprite the default picture stays.
        /// </summary>
        public void SetProfileSprite(Sprite profileSprite)
        {
            if (profileSprite != null)
            {
                _profileImage.sprite = profileSprite;
            }
        }
    }
}
