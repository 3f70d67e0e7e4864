namespace MideRel.Appsflyer
{
    /// <summary>
    /// The attribution SDK's answer to a conversion data request: the raw data, or the error.
    /// </summary>
    public class AppsflyerConversionData
    {
        public AppsflyerConversionData(string rawConversionData, string error)
        {
            RawConversionData = rawConversionData;
            Error = error;
        }

        public string RawConversionData { get; private set; }

        public string Error { get; private set; }

        public bool IsError
        {
            get { return Error != null; }
        }
    }
}
