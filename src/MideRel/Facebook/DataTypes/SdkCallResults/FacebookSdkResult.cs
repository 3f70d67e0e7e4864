namespace MideRel.Facebook.DataTypes.SdkCallResults
{
    /// <summary>
    /// Base of the SDK call results: holds the SDK's own result object, valid when there is one.
    /// </summary>
    public abstract class FacebookSdkResult
    {
        protected FacebookSdkResult(object sdkResult)
        {
            SdkResult = sdkResult;
        }

        public object SdkResult { get; private set; }

        public virtual bool IsValid
        {
            get { return SdkResult != null; }
        }
    }
}
