/*
 * Disposable service with a single Initialize step for syncing challenge points.
 */
using System;

namespace PirateKings.Framework.Services
{
    public interface IChallengePointsSyncService : IDisposable
    {
        void Initialize();
    }
}
