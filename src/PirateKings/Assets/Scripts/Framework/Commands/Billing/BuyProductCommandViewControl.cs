/*
 * Handles the on-screen side of a purchase. HandlePurchaseStart takes a full input lock and shows
 * a loading icon over a popup dark background; HandlePurchaseEnd releases that lock and clears the
 * background.
 */
using MideRel;
using PirateKings.Assets.Scripts.Managers;
using PirateKings.Assets.Scripts.Utils;
using PirateKings.GUI;
using PirateKings.GUI.Darkbackground;
using PirateKings.Input;

namespace PirateKings.Assets.Scripts.Framework.Commands.Billing
{
    public class BuyProductCommandViewControl
    {
        const string LOCK_INPUT_OBJECT_NAME = "BuyPackageCommand";
        const string LOCK_INPUT_DESCRIPTION = "Buy item";

        /// <summary>
        /// Lock handle returned by the input manager; UnlockInput passes it back to release exactly
        /// this lock.
        /// </summary>
        InputLockObject _inputLock;
        /// <summary>
        /// Lets HideUi skip when ShowUi never ran, for example when the purchase command fails
        /// before HandlePurchaseStart.
        /// </summary>
        bool _wasUiShown;

        public void HandlePurchaseStart()
        {
            LockInput();
            ShowUi();
        }

        public void HandlePurchaseEnd()
        {
            UnlockInput();
            HideUi();
        }

        void LockInput()
        {
            // InputMode.None blocks all input until the purchase ends.
            _inputLock = JellyServiceLocator.InputManager.LockInput(new InputLockRequest(InputMode.None, LOCK_INPUT_OBJECT_NAME, LOCK_INPUT_DESCRIPTION));
        }

        void UnlockInput()
        {
            JellyServiceLocator.InputManager.UnlockInput(_inputLock);
        }

        void ShowUi()
        {
            _wasUiShown = true;
            LoadingIcon.Instance.Show();
            JellyServiceLocator.CoroutineService.StartCoroutine(UguiDarkBackgrounds.Instance.SetBackground(UguiDarkBackgrounds.BackgroundType.PopupBackground));
        }

        void HideUi()
        {
            if(!_wasUiShown)
            {
                return;
            }

            LoadingIcon.Instance.Hide();
            JellyServiceLocator.CoroutineService.StartCoroutine(UguiDarkBackgrounds.Instance.SetBackground(UguiDarkBackgrounds.BackgroundType.None));
        }
    }
}
