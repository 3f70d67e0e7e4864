/*
 * Debug menu page that shows an editable JSON product description and, when the button is pressed,
 * sends it to the Facebook canvas payment call.
 */
namespace Facebook.Unity.Example
{
    using UnityEngine;

    internal class Pay : MenuBase
    {
        private string payProduct = @"{ ""user_price"": ""0.99"", ""description"": ""Mini World (Coins)"" }";

        protected override void GetGui()
        {
            LabelAndTextField("Product: ", ref this.payProduct);

            if (this.Button("Call Pay"))
            {
                this.CallFBPay();
            }

            GUILayout.Space(10);
        }

        private void CallFBPay()
        {
            FacebookDelegate<IPayResult> callback = this.HandleResult;
            // Sends the edited product text with the purchase action and a quantity of 1. The
            // other optional arguments stay null, and the result goes to the handler inherited
            // from the menu base.
            FB.Canvas.Pay(this.payProduct, "purchaseitem", 1, null, null, null, null, null, callback);
        }
    }
}
