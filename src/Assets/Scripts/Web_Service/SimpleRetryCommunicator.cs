using System;
using System.Collections;
using PirateKings.Web_Service;
using UnityEngine;

namespace Assets.Scripts.Web_Service
{
    /// <summary>
    /// Posts a request's JSON to the game server as a coroutine. A failed exchange is tried again
    /// after the retry delay, up to the retry count; each try is bounded by the timeout.
    /// </summary>
    public class SimpleRetryCommunicator
    {
        private readonly int _retries;
        private readonly string _serverBaseAddress;
        private readonly float _retryDelay;
        private readonly float _timeout;

        public SimpleRetryCommunicator(int retries, string serverBaseAddress, float retryDelay, float timeout)
        {
            _retries = retries;
            _serverBaseAddress = serverBaseAddress;
            _retryDelay = retryDelay;
            _timeout = timeout;
        }

        public string ServerBaseAddress
        {
            get { return _serverBaseAddress; }
        }

        public int Retries
        {
            get { return _retries; }
        }

        /// <summary>
        /// Runs the exchange with <paramref name="requestName"/> as the path; onDone gets the last
        /// try, whose Error is null on success.
        /// </summary>
        public IEnumerator Send(string requestName, string json, int retries, Action<ICommunicationBus> onDone)
        {
            string url = _serverBaseAddress.TrimEnd('/') + "/" + requestName;
            for (int attempt = 0; ; attempt++)
            {
                var exchange = new WebRequestCommunicationBus(url, json, _timeout);
                while (!exchange.IsDone)
                {
                    yield return null;
                }

                if (exchange.Error == null || attempt >= retries)
                {
                    onDone(exchange);
                    yield break;
                }

                Debug.LogWarning(string.Format("SimpleRetryCommunicator: {0} failed ({1}), retry {2}/{3} in {4}s", requestName, exchange.Error, attempt + 1, retries, _retryDelay));
                yield return new WaitForSeconds(_retryDelay);
            }
        }
    }
}
