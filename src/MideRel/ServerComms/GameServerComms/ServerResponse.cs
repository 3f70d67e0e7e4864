using MideRel.Utils;
using System.Text;

namespace MideRel.ServerComms.GameServerComms
{
	/// <summary>
	/// Class that contains data about the response status of the server and the request id.
	/// It is used inside the non-typed Response instance.
	/// </summary>
	public class ServerResponse
	{
		/// <summary>
		/// Holds the raw reply before parsing; the typed model travels separately in
		/// Response&lt;T&gt;.
		/// </summary>
		public ServerResponse (int requestId,
		                       ResponseStatusType responseStatus,
		                       string responseData,
		                       string errorMessage,
		                       int retryCount)
		{
			RequestId = requestId;
			ResponseStatus = responseStatus;
			ResponseData = responseData;
			ErrorMessage = errorMessage;
			RetryCount = retryCount;
		}
		
		#region Instance properties
		public int RequestId { get; private set; }
		
		/// <summary>
		/// The status of the response.
		/// </summary>
		public ResponseStatusType ResponseStatus { get; private set; }
		
		/// <summary>
		/// The complete data as string, must be parsed to typed Response.
		/// </summary>
		public string ResponseData { get; private set; }
		
		/// <summary>
		/// If the server response went with errors, will contain error description data.
		/// </summary>
		public string ErrorMessage { get; private set; }
		
		/// <summary>
		/// Retry count if the server call went on error.
		/// </summary>
		public int RetryCount { get; private set; }
		#endregion
		
		#region To string
		/// <summary>
		/// RequestId is not printed. Each field goes on its own line, and a null data or error
		/// string prints as an empty value after the label.
		/// </summary>
		public override string ToString ()
		{
			StringBuilder message = new StringBuilder();
			message.AppendLine("\n[ServerResponse]");
			message.AppendLine("ResponseStatus: " + ResponseStatus);
			message.AppendLine("ResponseData: " + ResponseData);
			message.AppendLine("ErrorMessage: " + ErrorMessage);
			message.AppendLine("RetryCount: " + RetryCount);
			
			return message.ToString();
		}
		#endregion
	}
}
