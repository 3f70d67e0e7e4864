/*
 * Plays main-screen bomb animations; the wheel-to-counter effect is offered both as a promise and
 * as a coroutine enumerator.
 */
using System.Collections;
using RSG;

namespace PirateKings.Framework.Services
{
    public interface IBombStrikeMainScreenFxManager
    {
        IPromise PlayBombWheelToCounterAnimation(int receivedBombsAmount, int multiplier);
        IEnumerator PlayBombWheelToCounterAnimationCoroutine(int receivedBombsAmount, int multiplier);
        IPromise PlayFallingBombsAnimation(int bombsAmount);
    }
}
