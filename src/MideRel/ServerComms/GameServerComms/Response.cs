using System.Text;

namespace MideRel.ServerComms.GameServerComms
{
	/// <summary>
	/// Class that contains details about the server response and the instance of the typed response model that was parsed.
	/// </summary>
	public class Response<T>
	{
		/// <summary>
		/// Pairs the raw server reply with its parsed model; neither argument is checked for null.
		/// </summary>
		public Response (ServerResponse serverResponse, T responseData)
		{
			this.ServerResponse = serverResponse;
			ResponseData = responseData;
		}
		
		#region Instance properties
		/// <summary>
		/// The details of the response from the serve, as ResponseStatus, RequestId, etc..
		/// </summary>
		public ServerResponse ServerResponse { get; private set; }
		
		/// <summary>
		/// The typed data response.
		/// </summary>
		public T ResponseData { get; private set; }
		#endregion
		
		#region To string
		public override string ToString ()
		{
			StringBuilder message = new StringBuilder();
			message.AppendLine("\n[Response]");
			// Throws if ServerResponse is null. A null ResponseData is skipped instead.
			message.AppendLine(ServerResponse.ToString());
			
			if (ResponseData != null)
			{
				message.AppendLine(ResponseData.ToString());
			}
			
			return message.ToString();
		}
		#endregion
	}
}
