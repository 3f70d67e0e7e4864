using System.Collections.Generic;

namespace MideRel.ServerComms.EventArguments
{
	/// <summary>
	/// This class represents the information about a request sent to the server.
	/// </summary>
	public class ServerRequestEventArgs
	{
		/// <summary>
		/// Represents the information that was sent to the server.
		/// </summary>
		/// <param name="requestId"> The request id - is incremental and does not relate to which server request you are using.</param>
		/// <param name="url"> The url that was sent with the request. </param>
		/// <param name="postData"> The data that was sent with the request. null if there is no data. </param>
		/// <param name="headers"> The headers that were sent with the request. </param>
		public ServerRequestEventArgs(int requestId, string url, byte[] postData, Dictionary<string, string> headers)
		{
			// RequestId counts requests on the client side and does not identify the server
			// endpoint or any server-side id.
			RequestId = requestId;
			Url = url;
			// The array is stored by reference, so later changes by the sender show up here; null
			// means the request carried no body.
			PostData = postData;
			// The dictionary is stored by reference; the private setter stops reassignment but not
			// changes to its entries.
			Headers = headers;
		}

		/// <summary>
		/// Represents the internal request id raised when using a request to send to a server
		/// Note: This is not the server request id.
		/// </summary>
		public int RequestId { get; private set; }

		/// <summary>
		/// Represents the URL that was being sent on the server.
		/// </summary>
		public string Url { get; private set; }

		/// <summary>
		/// Represents the post data that was sent to the server as post bytes.
		/// </summary>
		public byte[] PostData { get; private set; }

		/// <summary>
		/// A dictionary of the headers that were sent along with the request.
		/// </summary>
		public Dictionary<string, string> Headers { get; private set; }
	}
}
