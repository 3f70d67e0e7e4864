/*
 * Stands in for the legacy input manager as a no-op implementation: nothing in the class raises
 * its events, and every lock and modal call returns without doing anything.
 */
#region

using System;
using PirateKings.Input;
using UnityEngine;

#endregion

namespace PirateKings.Framework
{
    internal class FakeLegacyInputManager : ILegacyInputManager
    {
        public event Action<SwipeDirection, float, float> OnSwipe;
        public event Action<InputMode> OnInputChange;
        public event Action<bool> OnModalChange;

        /// <summary>
        /// Nothing in this class assigns the private setter, so the value stays at the enum's
        /// default.
        /// </summary>
        public InputMode CurrentInputMode { get; private set; }

        /// <summary>
        /// Stored but never read inside this class, so toggling it has no effect here.
        /// </summary>
        public bool Enabled { get; set; }

        public InputLockObject LockInput(InputLockRequest inputLockRequest)
        {
            // No lock is created and null is returned; UnlockInput ignores whatever it receives.
            return null;
        }

        public void UnlockInput(InputLockObject inputLockObject)
        {
        }

        public void PrintInputLock()
        {
        }

        public void SetModal(bool isUguiModal, params GameObject[] modal)
        {
        }

        public void SetModal(params GameObject[] modal)
        {
        }

        public void ClearModal()
        {
        }

        public void SetRecursiveModal(params GameObject[] target)
        {
        }

        public void AddToModal(GameObject newObject, bool isUguiModal = false)
        {
        }

        public void RemoveFromModals(GameObject newObject, bool isUguiModal = false)
        {
        }
    }
}
