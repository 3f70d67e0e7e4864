using Web_Service.ServerObjects.DataObjects;

namespace PirateKings.Assets.Scripts.Web_Service.ServerObjects.Responses
{
    /// <summary>
    /// The piñata game bought with a purchase; its reward is already granted when this arrives.
    /// </summary>
    public class MgapGetPinataResponse : BaseServerResponse
    {
        public MgapPinataServerData PinataData;

        public override bool IsDataValid()
        {
            return base.IsDataValid() && PinataData != null && PinataData.Pinatas != null && PinataData.Pinatas.Count > 0;
        }
    }
}
