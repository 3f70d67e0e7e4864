/*
 * Wraps one Unity web request behind ICommunicationBus. The constructor starts the POST at once,
 * and callers then poll IsDone until it turns true before reading Text and Error. The first poll
 * that sees completion copies the results and disposes of the request, so every later read comes
 * from those copies.
 */
using PirateKings.Web_Service;
using UnityEngine;
using UnityEngine.Networking;

namespace Assets.Scripts.Web_Service
{
    /// <summary>
    /// One JSON POST in flight. Once done it keeps the reply's text and error and releases the
    /// web request.
    /// </summary>
    public class WebRequestCommunicationBus : ICommunicationBus
    {
        private UnityWebRequest _request;
        private string _text;
        private string _error;

        public WebRequestCommunicationBus(string url, string json, float timeout)
        {
            Url = url;
            _request = UnityWebRequest.Post(url, json, "application/json");
            // Unity's timeout is in whole seconds, so a fractional value rounds up: for example,
            // 2.3 becomes 3.
            _request.timeout = Mathf.CeilToInt(timeout);
            _request.SendWebRequest();
        }

        public string Url { get; private set; }

        public bool IsDone
        {
            get
            {
                if (_request != null && _request.isDone)
                {
                    _error = _request.error;
                    _text = _request.downloadHandler.text;
                    _request.Dispose();
                    _request = null;
                }
                return _request == null;
            }
        }

        public string Text
        {
            get { return IsDone ? _text : null; }
        }

        public string Error
        {
            get { return IsDone ? _error : null; }
        }
    }
}
