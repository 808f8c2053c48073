using System;
using System.Windows;
using Microsoft.Win32;

namespace BellarioMultiLanguages
{
    /// <summary>
    /// The archive's user-interface strings: merges the dictionary of the current language
    /// (Languages/&lt;Language&gt;.xaml in this assembly; English when a language has none) into the
    /// resources it is given. The language is kept in HKCU\Software\Bellario_UD, value Language.
    /// </summary>
    public class LanguageManager
    {
        private const string REGISTRY_KEY = "HKEY_CURRENT_USER\\Software\\Bellario_UD";
        private const string REGISTRY_VALUE = "Language";
        private const string DEFAULT_LANGUAGE = "English";

        private readonly ResourceDictionary _Resources;
        private ResourceDictionary _LanguageDictionary;
        private string _CurrentLanguage;

        public string CurrentLanguage { get { return _CurrentLanguage; } }

        public LanguageManager(ResourceDictionary resources)
        {
            _Resources = resources;
            string language = Registry.GetValue(REGISTRY_KEY, REGISTRY_VALUE, null) as string;
            ChangeLanguage(string.IsNullOrEmpty(language) ? DEFAULT_LANGUAGE : language, false);
        }

        public void ChangeLanguage(string language, bool saveInRegistry)
        {
            ResourceDictionary dictionary = LoadDictionary(language);

            if (dictionary == null)
            {
                dictionary = LoadDictionary(DEFAULT_LANGUAGE);
            }

            if (_LanguageDictionary != null)
            {
                _Resources.MergedDictionaries.Remove(_LanguageDictionary);
            }

            _Resources.MergedDictionaries.Add(dictionary);
            _LanguageDictionary = dictionary;
            _CurrentLanguage = language;

            if (saveInRegistry)
            {
                SaveLanguageInRegistry();
            }
        }

        public void SaveLanguageInRegistry()
        {
            Registry.SetValue(REGISTRY_KEY, REGISTRY_VALUE, _CurrentLanguage);
        }

        /// <summary>The string of the key in the current language; the key itself when it has none.</summary>
        public string GetStringResource(string key)
        {
            return _Resources[key] as string ?? key;
        }

        private static ResourceDictionary LoadDictionary(string language)
        {
            try
            {
                return (ResourceDictionary)Application.LoadComponent(
                    new Uri("/BellarioMultiLanguages;component/Languages/" + language + ".xaml", UriKind.Relative));
            }
            catch (System.IO.IOException)
            {
                return null;
            }
        }
    }
}
