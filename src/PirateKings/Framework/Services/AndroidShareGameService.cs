/*
 * Opens the Android share sheet for a plain-text message through Unity's Java bridge. ShareMessage
 * catches and logs any exception, so a failure never reaches the caller. The internal path builds
 * an ACTION_SEND intent and fills in the subject and text extras. It then wraps the intent in a
 * chooser titled with the subject and starts it from Unity's current activity.
 */
namespace PirateKings.Framework.Services
{
    using System;
    using UnityEngine;
    using PirateKings.Assets.Scripts.Utils;

    public class AndroidShareGameService : IShareGameService
    {
        private const string INTENT_CLASS_NAME = "android.content.Intent";
        private const string UNITY_PLAYER_ACTIVITY_CLASS_NAME = "com.unity3d.player.UnityPlayer";

        private const string CURRENT_UNITY_ACTIVITY_PROPERTY_NAME = "currentActivity";
        private const string START_ACTIVITY_METHOD_NAME = "startActivity";
        private const string CREATE_CHOOSER_METHOD_NAME = "createChooser";
        private const string ACTION_SEND_PROPERTY_NAME = "ACTION_SEND";

        public void ShareMessage(string subject, string text)
        {
            try
            {
                ShareMessageInternal(subject, text);
            }
            catch (Exception e)
            {
                Debugger.Log("[AndroidShareGameService] Can't share message: " + e.Message, Debugger.LogLevelType.Log);
            }
        }

        private void ShareMessageInternal(string subject, string text)
        {
            // The using blocks release the Java references for the Intent class, the intent object
            // and the chooser once the activity has been started.
            using (AndroidJavaClass intentClass = new AndroidJavaClass(INTENT_CLASS_NAME))
            {
                using (AndroidJavaObject intentObject = new AndroidJavaObject(INTENT_CLASS_NAME))
                {
                    AndroidJavaObject currActivity = GetCurrentUnityActivity();
                    // The title is always passed empty, so ConfigureShareIntent never adds
                    // EXTRA_TITLE from this path.
                    ConfigureShareIntent(intentClass, intentObject, subject, string.Empty, text);
                    using (AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>(CREATE_CHOOSER_METHOD_NAME, intentObject, subject))
                    {
                        currActivity.Call(START_ACTIVITY_METHOD_NAME, chooser);
                    }
                }
            }
        }

        private void ConfigureShareIntent(AndroidJavaClass intentClass, AndroidJavaObject intentObject, string subject, string title, string content)
        {
            // The action string is read from the Java Intent class at run time instead of being
            // written out here.
            string actionSend = intentClass.GetStatic<string>(ACTION_SEND_PROPERTY_NAME);

            intentObject.Call<AndroidJavaObject>("setAction", actionSend);
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");

            // Each extra is added only when its value is non-empty, so a null or empty subject or
            // text leaves that extra out. An empty subject still becomes the chooser title.
            if (!string.IsNullOrEmpty(subject))
            {
                intentObject.Call<AndroidJavaObject>("putExtra", intentObject.GetStatic<string>("EXTRA_SUBJECT"), subject);
            }

            if (!string.IsNullOrEmpty(title))
            {
                intentObject.Call<AndroidJavaObject>("putExtra", intentObject.GetStatic<string>("EXTRA_TITLE"), title);
            }

            if (!string.IsNullOrEmpty(content))
            {
                intentObject.Call<AndroidJavaObject>("putExtra", intentObject.GetStatic<string>("EXTRA_TEXT"), content);
            }
        }

        private AndroidJavaObject GetCurrentUnityActivity()
        {
            // Reads UnityPlayer.currentActivity, the activity Unity is running in, which must
            // start the chooser.
            AndroidJavaClass unityPlayer = new AndroidJavaClass(UNITY_PLAYER_ACTIVITY_CLASS_NAME);
            return unityPlayer.GetStatic<AndroidJavaObject>(CURRENT_UNITY_ACTIVITY_PROPERTY_NAME);
        }
    }
}
