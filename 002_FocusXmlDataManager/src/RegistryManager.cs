/*
 * Reads installation settings from the registry and builds paths from them. Values are fetched
 * through GetValue, which returns "" when the key or value is absent. GetLanguage narrows the
 * language value to the six known names. GetConfigurationPath turns a value that starts with a
 * backslash into a path under the per-user application data folder.
 */
using System;
using Microsoft.Win32;

namespace FocusXmlDataManager
{
    public class RegistryManager
    {
        private const String LANGUAGE_SUB_KEY       = @"Software\Bellario_UD";
        private const String LANGUAGE_KEY_VALUE     = @"Language";

        private const String APPPATH_KEY_VALUE      = @"AppPath";
        private const String CONFIG_SUB_KEY         = @"Software\Bellario_UD\Focus2k";
        
        
        public RegistryManager()
        {
        }
        public String GetLanguage(RegistryKey rootKey)
        {
            string regValue = GetValue(rootKey, LANGUAGE_SUB_KEY, LANGUAGE_KEY_VALUE);
            // The match is exact and case-sensitive. Anything else, including "", yields
            // "English".
            switch (regValue)
            {
                case "English":
                case "Italian":
                case "French":
                case "Spanish":
                case "Portuguese":
                case "German":
                    return regValue;
                default:
                    return "English";
            }
        }

        public string GetAppPath()
        {
            string regValue = GetValue(Registry.LocalMachine, CONFIG_SUB_KEY, APPPATH_KEY_VALUE);
            return regValue;
        }

        public string GetConfigurationPath(string keyValue)
        {
            string regValue = GetValue(Registry.LocalMachine, CONFIG_SUB_KEY, keyValue);

            // A value such as "\cfg.xml" is appended to the Config folder under the application
            // data path. An empty value stays "".
            if (regValue.StartsWith(@"\"))
            {
                regValue = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\SelriRa\Focus2000\Config" + regValue;
            }
            return regValue;
        }

        public string GetDataPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\SelriRa\Focus2000";
        }

        public string GetValue(RegistryKey rootKey, string subKey, string keyValue)
        {
            String value = "";
            try
            {
                // A missing subkey leaves registryKey null. The resulting exception is caught and
                // turned into "".
                RegistryKey registryKey = rootKey.OpenSubKey(subKey);
                if (registryKey.GetValue(keyValue) != null)
                {
                    value = registryKey.GetValue(keyValue).ToString();
                }
                registryKey.Close();
            }
            catch (Exception)
            {
                value = "";
            }

            return value;
        }
    }
}
