using System;
using System.Collections.Generic;
using UnityEngine;

namespace PirateKings.Input
{
    /// <summary>
    /// Holds the input locks. CurrentInputMode is the input the held locks leave open: All with no
    /// lock, the locks' mode when they agree, None when any lock (or Enabled false) blocks everything
    /// or the locks disagree. Input stays blocked until each lock is handed back to UnlockInput.
    /// InputModeChanged tells the UI side (UGUIInputManager) each change. While a held lock asks for
    /// it, the loading icon shows.
    /// </summary>
    public class LegacyInputManager : ILegacyInputManager, ISimpleInputManager, IDisposable
    {
        private readonly List<InputLockObject> _locks = new List<InputLockObject>();
        private readonly Dictionary<InputLockModes, Stack<InputLockObject>> _simpleLocks = new Dictionary<InputLockModes, Stack<InputLockObject>>();
        private bool _enabled = true;
        private bool _isLoaderShown;

        public static event Action<InputMode> InputModeChanged;

        public InputMode CurrentInputMode { get; private set; }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                Refresh();
            }
        }

        public InputLockObject LockInput(InputLockRequest inputLockRequest)
        {
            InputLockObject inputLock = new InputLockObject(inputLockRequest);
            _locks.Add(inputLock);
            Log("Input locked", inputLockRequest);
            Refresh();
            return inputLock;
        }

        public void UnlockInput(InputLockObject inputLockObject)
        {
            if (inputLockObject == null || !_locks.Remove(inputLockObject))
            {
                return;
            }

            Log("Input unlocked", inputLockObject.Request);
            Refresh();
        }

        public void LockInput(InputLockModes mode)
        {
            if (!_simpleLocks.TryGetValue(mode, out Stack<InputLockObject> locks))
            {
                locks = new Stack<InputLockObject>();
                _simpleLocks[mode] = locks;
            }

            locks.Push(LockInput(new InputLockRequest(InputMode.None, "SimpleInputManager", mode.ToString(), false)));
        }

        public void UnlockInput(InputLockModes mode)
        {
            if (_simpleLocks.TryGetValue(mode, out Stack<InputLockObject> locks) && locks.Count > 0)
            {
                UnlockInput(locks.Pop());
            }
        }

        public void ClearModal()
        {
            // No object is ever made modal in the present game, so there is none to release.
        }

        public void Dispose()
        {
            _locks.Clear();
            _simpleLocks.Clear();
            Refresh();
        }

        private void Refresh()
        {
            InputMode mode = InputMode.All;
            bool showLoader = false;
            foreach (InputLockObject inputLock in _locks)
            {
                showLoader |= inputLock.Request.ShouldShowLoaderIcon;
                InputMode lockMode = inputLock.Request.Mode;
                if (lockMode != InputMode.All)
                {
                    mode = mode == InputMode.All || mode == lockMode ? lockMode : InputMode.None;
                }
            }

            if (!_enabled)
            {
                mode = InputMode.None;
            }

            if (showLoader != _isLoaderShown && LoadingIcon.Instance != null)
            {
                _isLoaderShown = showLoader;
                if (showLoader)
                {
                    LoadingIcon.Instance.Show();
                }
                else
                {
                    LoadingIcon.Instance.Hide();
                }
            }

            if (mode != CurrentInputMode)
            {
                CurrentInputMode = mode;
                InputModeChanged?.Invoke(mode);
            }
        }

        private static void Log(string action, InputLockRequest request)
        {
            Debug.Log(action + ": " + request.Name + " (" + request.Description + ")");
        }
    }
}
