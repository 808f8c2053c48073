/*
 * Chooses the UI language from a registry value, checking the current-user hive first and the
 * local-machine hive if that is empty. From it the class derives the language enum, the matching
 * culture name and a three-letter prefix for resource IDs. GetResourceString builds an ID from the
 * prefix plus a padded number, base plus offset, and looks it up in the given ResourceManager.
 * SetUICulture applies the culture to the calling thread only.
 */
using System;
using System.Resources;
using System.Text;
using System.Globalization;
using System.Threading;
using Microsoft.Win32;

namespace FocusXmlDataManager
{
    public class LanguageManager
    {
        enum Language
        {
            English = 0,
            Italian,
            French,
            Spanish,
            Portuguese,
            German
        };

        private const String subKeyBellario = "Software\\Bellario_UD";
        private Language m_Language;
        private String m_NamePrefix;
        private int m_BaseValue;
        private String m_CultureName;
        private ResourceManager m_ResourceManager;

        public String CultureName
        {
            get { return m_CultureName; }
            set { m_CultureName = value; }
        }

        public String LanguageName
        {
            get { return Enum.GetName(typeof(Language), m_Language); }
        }

        public LanguageManager(ResourceManager resourceManager, int baseLanguage)
        {
            m_ResourceManager = resourceManager;
            RegistryKey registryKey = Registry.CurrentUser;
            String languageName = GetLanguageFromRegistry(registryKey);
            if (languageName == "")
            {
                registryKey = Registry.LocalMachine;
                languageName = GetLanguageFromRegistry(registryKey);
            }
            
            // Trimming before parsing lets " Italian " match. Enum.Parse is case-sensitive, so
            // "italian" falls back to English.
            languageName = languageName.Trim();
            m_Language = GetLanguage(languageName);
            // The prefix comes from the registry text when it has at least three characters,
            // otherwise from the enum name. "Italian" gives "ITA_", "it" gives "ENG_", and
            // "Deutsch" gives "DEU_" while the language stays English.
            String prefixSource = (languageName.Length >= 3) ? languageName : LanguageName;
            m_NamePrefix = prefixSource.Substring(0, 3).ToUpper() + "_";
            m_BaseValue = baseLanguage;
            m_CultureName = GetCultureName(languageName);
        }
 
        public LanguageManager(ResourceManager resourceManager)
        {
            m_ResourceManager = resourceManager;
            RegistryKey registryKey = Registry.CurrentUser;
            String languageName = GetLanguageFromRegistry(registryKey);
            if (languageName == "")
            {
                registryKey = Registry.LocalMachine;
                languageName = GetLanguageFromRegistry(registryKey);
            }

            languageName = languageName.Trim();
            m_Language = GetLanguage(languageName);
            // This constructor uses no prefix and base 0, so offset 23 looks up "00023".
            m_NamePrefix = "";
            m_BaseValue = 0;
            m_CultureName = GetCultureName(languageName);
        }
        
        /// <summary>
        /// An unknown culture name throws inside the try. The exception is swallowed and the thread
        /// culture is left unchanged.
        /// </summary>
        public void SetUICulture()
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(m_CultureName);
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// An offset of -1 means no text and returns "". With base 1000, offset 23 and prefix
        /// "ITA_", the lookup key is "ITA_01023". ResourceManager.GetString returns null when the
        /// key is missing.
        /// </summary>
        public String GetResourceString(int offsetValue)
        {
            String resourceString = "";
            try
            {
                if (offsetValue != -1)
                {
                    int resourceValue = GetResourceValue(offsetValue);
                    if (resourceValue != -1)
                    {
                        // PadLeft pads to at least five digits; longer numbers are kept whole.
                        String textID = m_NamePrefix + resourceValue.ToString().PadLeft(5, '0');
                        resourceString = m_ResourceManager.GetString(textID);
                    }
                }
            }
            catch (Exception)
            {
                resourceString = "";
            }

            return resourceString;
        }
        
        public int GetLanguageID()
        {
            return (int)m_Language;
        }
        
        private String GetLanguageFromRegistry(RegistryKey mainRegistryKey)
        {
            String language = "";
            String keyName = "Language";
            try
            {
                // A missing subkey makes OpenSubKey return null, and the following call throws.
                // The catch then returns "", which sends the constructor on to the next hive.
                RegistryKey registryKey = mainRegistryKey.OpenSubKey(subKeyBellario);
                Object objResult = registryKey.GetValue(keyName);
                if (objResult != null)
                {
                    language = objResult.ToString();
                }
                registryKey.Close();
            }
            catch (Exception)
            {
                language = "";
            }
            
            return language;
        }

        private String GetCultureName(String languageName)
        {
            String cultureName = "";

            Language privLanguage = Language.English;
            try
            {

                privLanguage = (Language) Enum.Parse(typeof(Language), languageName);
            }
            catch (Exception)
            {
                privLanguage = Language.English;
            }
            finally
            {
                // The switch sits in finally, so it runs after a failed parse too. Any name that
                // does not match a language maps to "en-US".
                switch (privLanguage)
                {
                    case Language.Italian:
                        cultureName = "it-IT";
                        break;
                    case Language.French:
                        cultureName = "fr-FR";
                        break;
                    case Language.Spanish:
                        cultureName = "es-ES";
                        break;
                    case Language.Portuguese:
                        cultureName = "pt-PT";
                        break;
                    case Language.German:
                        cultureName = "de-DE";
                        break;
                    default:
                        cultureName = "en-US";
                        break;
                }
            }
            return cultureName;
        }

        private Language GetLanguage(String languageName)
        {
            Language language = Language.English;
            try
            {
                language = (Language)Enum.Parse(typeof(Language), languageName);
            }
            catch (Exception)
            {
                language = Language.English;
            }

            return language;
        }

        /// <summary>
        /// The result is simply the base plus the offset.
        /// </summary>
        private int GetResourceValue(int offsetValue)
        {
            int resourceValue = -1;
            try
            {
                resourceValue = m_BaseValue + offsetValue;
            }
            catch (Exception)
            {
                resourceValue = -1;
            }
            return resourceValue;
        }
    }
}
