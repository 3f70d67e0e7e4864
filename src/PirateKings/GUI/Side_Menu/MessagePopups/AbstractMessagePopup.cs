using UnityEngine;

namespace PirateKings.GUI.Side_Menu.MessagePopups
{
    /// <summary>
    /// Legacy message popup: Show hands its parameters to InternalShow, and the popup comes up only
    /// when InternalShow accepts them.
    /// </summary>
    public abstract class AbstractMessagePopup : MonoBehaviour
    {
        public bool Show(params object[] param)
        {
            if (!InternalShow(param))
            {
                return false;
            }

            gameObject.SetActive(true);
            return true;
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }

        protected abstract bool InternalShow(params object[] param);
    }
}
