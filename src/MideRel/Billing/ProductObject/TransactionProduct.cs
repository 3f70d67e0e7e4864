/*
 * Records one completed store transaction: product id, transaction or order id, receipt data and
 * its signature, all fixed at construction, plus ExtraInfo, which stays writable. ToString lays
 * these fields out for logging.
 */
using System.Text;

namespace MideRel.Billing.ProductObject
{
#pragma warning disable 0649

	public class TransactionProduct
	{
		public string ProductId { get; private set; }
		public string TransactionId { get; private set; } //Store transaction or Order Id
		public string ReceiptSignature { get; private set; }
		public string ReceiptData { get; private set; } //receipt or purchase data
		/// <summary>
		/// Unlike the other properties, this one has a public setter; the constructor fills it from
		/// its attachedData argument.
		/// </summary>
		public string ExtraInfo { get; set; }

		public TransactionProduct(string productId, string transactionId, string receiptSignature, string receiptData, string attachedData)
		{
			ProductId = productId;
			TransactionId = transactionId;
			ReceiptSignature = receiptSignature;
			ReceiptData = receiptData;
			ExtraInfo = attachedData;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			// The leading newline separates this block from any log text that comes before it.
			sb.AppendLine("\n[TransactionProduct]");
			sb.AppendLine("ProductId = " + ProductId);
			sb.AppendLine("TransactionId = " + TransactionId);
			sb.AppendLine("Receipt = " + ReceiptData);
			sb.AppendLine("ReceiptSignature = " + ReceiptSignature);
			sb.AppendLine("AttachedData = " + ExtraInfo);
			return sb.ToString();
		}
	}
}
