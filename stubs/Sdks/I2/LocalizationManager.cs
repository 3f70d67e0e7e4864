// Stand-in for the I2 Localization library (I2.Loc, not the library): a term translates to the value set at runtime, else to the term itself.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        /// <summary>
        /// Translations are not kept per language, unlike I2: setting CurrentLanguage raises
        /// OnLocalizeEvent, but GetTranslation keeps returning the same values.
        /// </summary>
        private static readonly Dictionary<string, string> _translations = new Dictionary<string, string>();
        private static string _currentLanguage = "English";

        public static event System.Action OnLocalizeEvent;

        public static string CurrentLanguage
        {
            get { return _currentLanguage; }
            set
            {
                _currentLanguage = value;
                OnLocalizeEvent?.Invoke();
            }
        }

        public static string GetTranslation(string term)
        {
            string value;
            return term != null && _translations.TryGetValue(term, out value) ? value : term;
        }

        public static void SetTranslation(string term, string value)
        {
            _translations[term] = value;
        }
    }

    public class Localize : MonoBehaviour
    {
        public string Term;

        public string Translation
        {
            get { return LocalizationManager.GetTranslation(Term); }
        }

        public void SetTerm(string term)
        {
            Term = term;
        }
    }
}
