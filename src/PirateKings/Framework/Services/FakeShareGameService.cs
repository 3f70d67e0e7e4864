/*
 * Share service that shows nothing and only writes the subject and text to the Unity console.
 */
namespace PirateKings.Framework.Services
{
    using UnityEngine;

    public class FakeShareGameService : IShareGameService
    {
        public void ShareMessage(string subject, string text)
        {
            Debug.LogFormat("FakeShareGameService::ShareMessage({0}, {1})", subject, text);
        }
    }
}
