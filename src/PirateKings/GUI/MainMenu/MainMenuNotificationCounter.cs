using TMPro;
using UnityEngine;

namespace PirateKings.GUI.MainMenu
{
    /// <summary>
    /// A menu button's badge: the count it shows, hidden at zero.
    /// </summary>
    public class MainMenuNotificationCounter : MonoBehaviour
    {
        [SerializeField] private GameObject _badge;
        [SerializeField] private TextMeshProUGUI _countText;

        public int NotificationsCount { get; private set; }

        public void SetNotificationsCount(int count)
        {
            NotificationsCount = count;
            _countText.text = count.ToString();
            _badge.SetActive(count > 0);
        }
    }
}
