// Stand-in for the Unity engine's UnityWebRequest (not the engine): hands on to HttpClient (file:// addresses read the file); the request completes on a later frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] _data;

        public byte[] data
        {
            get { return _data; }
        }

        public string text
        {
            get { return _data == null ? null : Encoding.UTF8.GetString(_data); }
        }

        public void Dispose()
        {
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class UploadHandler : IDisposable
    {
        internal byte[] _data;

        public byte[] data
        {
            get { return _data; }
        }

        public string contentType { get; set; }

        public void Dispose()
        {
        }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            _data = data;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError,
            DataProcessingError
        }

        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";
        private static readonly HttpClient _client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        private readonly Dictionary<string, string> _headers = new Dictionary<string, string>();
        private CancellationTokenSource _cancel;

        public UnityWebRequest() : this(null, kHttpVerbGET)
        {
        }

        public UnityWebRequest(string url) : this(url, kHttpVerbGET)
        {
        }

        public UnityWebRequest(string url, string method) : this(url, method, null, null)
        {
        }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; }
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public Result result { get; private set; }
        public bool isDone { get; private set; }

        public bool isNetworkError
        {
            get { return result == Result.ConnectionError; }
        }

        public bool isHttpError
        {
            get { return result == Result.ProtocolError; }
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        }

        public static UnityWebRequest Post(string uri, string postData)
        {
            return Post(uri, Uri.EscapeDataString(postData ?? ""), "application/x-www-form-urlencoded");
        }

        public static UnityWebRequest Post(string uri, string postData, string contentType)
        {
            UploadHandlerRaw upload = new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData ?? "")) { contentType = contentType };
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), upload);
        }

        public void SetRequestHeader(string name, string value)
        {
            _headers[name] = value;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation { webRequest = this };
            _cancel = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource();
            Task task = Send(_cancel.Token);
            // The frame callback blocks on task.Wait, so a slow request stalls that frame until it
            // ends, and the operation completes on the first callback. Unity never blocks a frame
            // on a request and sets isDone on a frame after the response arrives.
            StandIn.Engine.OnFrame(() =>
            {
                try
                {
                    task.Wait();
                }
                catch (AggregateException)
                {
                }
                isDone = true;
                op.Complete();
                return true;
            });
            return op;
        }

        private async Task Send(CancellationToken token)
        {
            try
            {
                if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    byte[] file = await File.ReadAllBytesAsync(new Uri(url).LocalPath, token).ConfigureAwait(false);
                    if (downloadHandler != null)
                    {
                        downloadHandler._data = file;
                    }
                    result = Result.Success;
                    return;
                }
                using HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), url);
                if (uploadHandler != null)
                {
                    request.Content = new ByteArrayContent(uploadHandler._data ?? Array.Empty<byte>());
                    if (uploadHandler.contentType != null)
                    {
                        request.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
                    }
                }
                foreach (KeyValuePair<string, string> h in _headers)
                {
                    if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                    {
                        request.Content.Headers.Remove(h.Key);
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
                using HttpResponseMessage response = await _client.SendAsync(request, token).ConfigureAwait(false);
                byte[] body = await response.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
                responseCode = (long)response.StatusCode;
                if (downloadHandler != null)
                {
                    downloadHandler._data = body;
                }
                // Any status outside 200–299 counts as a protocol error here. Unity reports
                // ProtocolError only for codes of 400 and above, so a final 3xx status such as 304
                // is a success there.
                result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                error = response.IsSuccessStatusCode ? null : "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
            }
            catch (OperationCanceledException)
            {
                result = Result.ConnectionError;
                error = _cancel.IsCancellationRequested && timeout > 0 ? "Request timeout" : "Request aborted";
            }
            catch (Exception e)
            {
                result = Result.ConnectionError;
                error = e is HttpRequestException ? "Cannot connect to destination host" : e.Message;
            }
        }

        public void Dispose()
        {
            _cancel?.Dispose();
            _cancel = null;
        }
    }
}
