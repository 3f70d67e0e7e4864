/*
 * Registers and removes a callback for any touch.
 */
using System;

namespace PirateKings.Framework.Services
{
    public interface IInputService
    {
        void BeginListenForAnyTouch(Action callback);
        void StopListenForAnyTouch(Action callback);
    }

}
