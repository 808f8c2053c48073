/*
 * Reads and writes string values under fixed registry paths for the application's language and
 * configuration, and builds folder paths under the current user's application-data folder.
 * GetValue and SetValue do the work, and the other methods fix the root key and subkey.
 * Configuration can be read from or written to either the local machine or the current user.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;

namespace M3XmlDataManager
{
	public class RegistryManager
	{
		#region Costanti private
		private const string LANGUAGE_SUB_KEY = @"Software\Bellario_UD";
		private const string LANGUAGE_KEY_VALUE = "Language";

		private const string APPPATH_KEY_VALUE = "Path";

		private const string CONFIG_SUB_KEY = @"Software\Bellario_UD\Millennium3";
		#endregion

		#region Costruttori
		public RegistryManager()
		{
		}
		#endregion

		#region Codice funzionante
		public string GetLanguage(RegistryKey rootKey)
		{
			// Matching is exact and case-sensitive, and any other value, including an empty one
			// from a failed read, becomes "English".
			string languageName = GetValue(rootKey, LANGUAGE_SUB_KEY, LANGUAGE_KEY_VALUE);
			switch (languageName)
			{
				case "English":
				case "Italian":
				case "French":
				case "Spanish":
				case "Portuguese":
					break;
				default:
					languageName = "English";
					break;
			}
			return languageName;
		}
		public string GetAppPath()
		{
			return GetValue(Registry.LocalMachine, CONFIG_SUB_KEY, APPPATH_KEY_VALUE);
		}
		public string GetConfiguration(string keyValue)
		{
			return GetValue(Registry.LocalMachine, CONFIG_SUB_KEY, keyValue);
		}
		public string GetCurrentUserConfiguration(string keyValue)
		{
			return GetValue(Registry.CurrentUser, CONFIG_SUB_KEY, keyValue);
		}
		/// <summary>
		/// A missing subkey, a missing value and any error all give an empty string, the same as a
		/// value that is empty.
		/// </summary>
		public string GetValue(RegistryKey rootKey, string subKey, string keyValue)
		{
			string retVal = "";
			try
			{
				RegistryKey regKey = rootKey.OpenSubKey(subKey);
				if (regKey.GetValue(keyValue) != null)
				{
					retVal = regKey.GetValue(keyValue).ToString();
				}
				regKey.Close();
			}
			catch (Exception)
			{
				retVal = "";
			}
			return retVal;
		}
		public string GetApplicationDataFolder()
		{
			// The path sits under the roaming application-data folder of the current user.
			return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\selrira\\millennium";
		}
		public string GetApplicationConfigDataFolder()
		{
			return GetApplicationDataFolder() + "\\Config";
		}
		public bool SetConfiguration(string keyValue, object objValue)
		{
			return SetValue(Registry.LocalMachine, CONFIG_SUB_KEY, keyValue, objValue);
		}
		public bool SetCurrentUserConfiguration(string keyValue, object objValue)
		{
			return SetValue(Registry.CurrentUser, CONFIG_SUB_KEY, keyValue, objValue);
		}
		/// <summary>
		/// CreateSubKey opens the subkey or creates it, and the value is stored as a registry
		/// string. Any failure, such as no write access under LocalMachine, returns false.
		/// </summary>
		public bool SetValue(RegistryKey rootKey, string subKey, string keyValue, object objValue)
		{
			bool bSetValue = true;
			try
			{
				RegistryKey regKey = rootKey.CreateSubKey(subKey);
				regKey.SetValue(keyValue, objValue, RegistryValueKind.String);
				regKey.Close();
			}
			catch (Exception)
			{
				bSetValue = false;
			}
			return bSetValue;
		}
		#endregion
	}
}
