using UnityEngine;

namespace PirateKings.Assets.Scripts.Framework.Views.CashBar
{
    /// <summary>
    /// The top bar's pinata badge, shown while a pinata waits for the player.
    /// </summary>
    public class TopBarPinataIndicator : MonoBehaviour
    {
        [SerializeField] private GameObject _indicator;

        public bool IsShown
        {
            get { return _indicator.activeSelf; }
        }

        public void Show()
        {
            _indicator.SetActive(true);
        }

        public void Hide()
        {
            _indicator.SetActive(false);
        }
    }
}
