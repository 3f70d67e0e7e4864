/*
 * Answers the "SimpleTextPopup" query with at most one result: the first active SimpleTextPopup
 * found in the loaded scenes, with its open state and displayed text.
 */
using JaldeLia.TestingAutomation.Queries;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using JaldeLia.TestingAutomation.Queries.Extended;
using UnityEngine.UI;

namespace PirateKings.Assets.UnityTestingAutomation.GameSpecific
{
    public class SimpleTextPopupQueryHandler : ExtendedQueryHandler
    {
        public override string Name { get { return "SimpleTextPopup"; } }

        public SimpleTextPopupQueryHandler() : base() { }

        public override ExtendedQueryResult[] GetResults()
        {
            SimpleTextPopup popup = UnityEngine.Object.FindObjectOfType<SimpleTextPopup>();

            if (popup == null)
            {
                // With no popup present, an empty array is returned instead of null.
                return new ExtendedQueryResult[0];
            }

            // Transform.Find with a plain name searches only the popup's direct children.
            var textTransform = popup.transform.Find("Text");
            var customResult = new Dictionary<string, string>();
            // bool.ToString gives "True" or "False".
            customResult["IsOpen"] = popup.IsOpen.ToString();
            customResult["Text"] = textTransform.gameObject.GetComponent<Text>().text;

            var result = new ExtendedQueryResult(popup.gameObject, customResult);
            return new ExtendedQueryResult[] { result };
        }
    }
}
