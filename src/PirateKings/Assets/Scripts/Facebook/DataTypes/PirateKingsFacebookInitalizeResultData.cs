using MideRel.Facebook.DataTypes.SdkCallResults;

namespace PirateKings.Assets.Scripts.Facebook.DataTypes
{
    /// <summary>
    /// Results when initalizing the Facebook SDK for PirateKings
    /// </summary>
    public class PirateKingsFacebookInitalizeResultData
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="wasSuccess">If set to <c>true</c> was successful.</param>
        /// <param name="failreason">The reason (if any)</param>
        public PirateKingsFacebookInitalizeResultData(bool wasSuccess, FacebookSdkCallFailReason failreason = FacebookSdkCallFailReason.None)
        {
            // No check ties the two values together, so a success result can still carry a fail
            // reason if one is passed.
            WasSuccess = wasSuccess;
            // Defaults to None when omitted, which is the value callers get for a successful
            // initialization.
            FailReason = failreason;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this <see cref="PirateKings.Assets.Scripts.Facebook.DataTypes.PirateKingsFacebookInitalizeResultData"/> was success.
        /// </summary>
        /// <value><c>true</c> if was success; otherwise, <c>false</c>.</value>
        public bool WasSuccess { get; private set; }

        /// <summary>
        /// Gets the Fail Reason.
        /// </summary>
        /// <value>The fail reason.</value>
        public FacebookSdkCallFailReason FailReason { get; private set; }

        #endregion
    }
}
