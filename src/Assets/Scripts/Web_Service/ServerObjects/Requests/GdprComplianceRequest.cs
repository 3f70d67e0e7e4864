namespace Assets.Scripts.Web_Service.ServerObjects.Requests
{
    /// <summary>
    /// The player's answer to the consent popup of one compliance version.
    /// </summary>
    public class GdprComplianceRequest : BasePlayerRequest
    {
        public GdprComplianceRequest(string secretKey, string sessionToken, string businessToken, bool agreed, string complianceVersion)
            : base(secretKey, sessionToken, businessToken)
        {
            Agreed = agreed;
            ComplianceVersion = complianceVersion;
        }

        public bool Agreed { get; private set; }
        public string ComplianceVersion { get; private set; }
    }
}
