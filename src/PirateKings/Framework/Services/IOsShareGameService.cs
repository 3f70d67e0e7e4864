/*
 * Shares a message on iOS through native functions linked into the app binary, which is what
 * "__Internal" selects. ShareMessage catches and logs any exception, so failures such as a missing
 * native entry point stay inside it. The text and subject are copied into a struct that is passed
 * by reference to the native sharing call, with URL and image left empty.
 */
namespace PirateKings.Framework.Services
{
    using System;
    using PirateKings.Assets.Scripts.Utils;
    using UnityEngine;
    using System.Runtime.InteropServices;

    public class IOsShareGameService : IShareGameService
    {
        [DllImport("__Internal")]
        private static extern void showAlertMessage(ref ConfigStruct conf);

        [DllImport("__Internal")]
        private static extern void showSocialSharing(ref SocialSharingStruct conf);

        public void ShareMessage(string subject, string text)
        {
            try
            {
                ShareMessageInternal(subject, text);
            }
            catch (Exception e)
            {
                Debugger.Log("[IOsShareGameService] Can't share message: " + e.Message, Debugger.LogLevelType.Log);
            }
        }

        private void ShareMessageInternal(string subject, string text)
        {
            // The values are set on a copy and assigned back. Because the struct is a value type,
            // that final assignment is what stores them in the variable passed to native code.
            SocialSharingStruct socialSharingStruct = new SocialSharingStruct();
            {
                SocialSharingStruct str = socialSharingStruct;
                str.text = text;
                str.subject = subject;
                str.url = string.Empty;
                str.image = string.Empty;
                socialSharingStruct = str;
            }
            showSocialSharing(ref socialSharingStruct);
        }

        private struct ConfigStruct
        {
            public string title;
            public string message;
        }

        /// <summary>
        /// Marshalled by reference to native code with the default sequential layout, so the field
        /// order must match the native struct.
        /// </summary>
        private struct SocialSharingStruct
        {
            public string text;
            public string url;
            public string image;
            public string subject;
        }
    }
}
