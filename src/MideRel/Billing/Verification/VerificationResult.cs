/*
 * Pairs a transaction with the state its verification reached and an error message, which defaults
 * to an empty string.
 */
using System.Text;
using MideRel.Billing.Misc;
using MideRel.Billing.ProductObject;

namespace MideRel.Billing.Verification
{
	public class VerificationResult
	{
		public TransactionProduct VerifiedProduct { get; private set; }
		/// <summary>
		/// Publicly settable, unlike the other two properties, so the state can be changed after
		/// construction.
		/// </summary>
		public PurchaseProgressStateType VerificationState { get; set; }
		public string Error { get; private set; }

		public VerificationResult(TransactionProduct verifiedProduct, PurchaseProgressStateType verificationState, string error = "")
		{
			VerifiedProduct = verifiedProduct;
			VerificationState = verificationState;
			Error = error;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("\n[VerificationResult]");
			// Embeds the product's own multi-line text; a null VerifiedProduct would throw here.
			sb.AppendLine(VerifiedProduct.ToString());
			sb.AppendLine("VerificationState: " + VerificationState);
			sb.AppendLine("Error: " + Error);
			return sb.ToString();
		}
	}
}
