/*
 * Picks a UI language from a language value stored in the registry, looking first under the
 * current user and then under the local machine. The constructor does this lookup once and turns
 * the name into a culture name and a three-letter resource-name prefix. SetUICulture applies that
 * culture to the calling thread. GetResourceString builds a key from the prefix plus a base number
 * and an offset, and fetches the text from the given ResourceManager.
 */
using System;
using System.Linq;
using System.Text;
using System.Resources;
using System.Globalization;
using System.Threading;
using Microsoft.Win32;
using System.Windows.Forms;

namespace M3XmlDataManager
{
	public class LanguageManager
	{
		#region Variabili e costanti private
		private const string subKeyBellario = "Software\\Bellario_UD";
		private Language m_Language;
		private string m_NamePrefix;
		private int m_BaseValue;
		private string m_CultureName;
		private ResourceManager m_ResourceManager;
		#endregion

		#region Proprietà
		public string CultureName { get { return m_CultureName; } set { m_CultureName = value; } }
		public string LanguageName { get { return Enum.GetName(typeof(Language), m_Language); } }
		#endregion

		#region Costruttori
		public LanguageManager(ResourceManager resourceManager, int baseLanguage)
		{
			m_ResourceManager = resourceManager;
			RegistryKey rootKey = Registry.CurrentUser;
			// An empty result, from a missing key, a missing value or an error, triggers the
			// local-machine lookup.
			string languageName = GetLanguageFromRegistry(rootKey);
			if (languageName == "")
			{
				rootKey = Registry.LocalMachine;
				languageName = GetLanguageFromRegistry(rootKey);
			}
			languageName = languageName.Trim();
			if (languageName.Length < 3)
				languageName = Language.English.ToString();
			m_Language = GetLanguage(languageName);
			// The prefix comes from the name itself, not from the parsed Language, so "Italian"
			// gives "ITA_". A name such as "German", which Language does not list, gives "GER_"
			// while the language and culture fall back to English and en-US. Names shorter than
			// three characters were replaced by "English" above, so Substring has enough
			// characters.
			m_NamePrefix = languageName.Substring(0, 3).ToUpper() + "_";
			m_BaseValue = baseLanguage;

			m_CultureName = GetCultureName(languageName);
		}
		#endregion

		#region Metodi pubblici
		/// <summary>
		/// An unknown culture name throws and is ignored, which leaves the thread's UI culture
		/// unchanged; CultureName can be reassigned before this is called.
		/// </summary>
		public void SetUICulture()
		{
			try
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(m_CultureName);
			}
			catch (System.Exception)
			{
			}
		}
		/// <summary>
		/// An offset of -1 means no string. With base 1000, offset 23 and prefix "ITA_", the key is
		/// "ITA_01023". Any failure returns an empty string.
		/// </summary>
		public string GetResourceString(int offsetValue)
		{
			string resourceString = "";

			try
			{
				if (offsetValue != -1)
				{
					int resourceValue = GetResourceValue(offsetValue);
					if (resourceValue != -1)
					{
						string resourceName = m_NamePrefix + resourceValue.ToString().PadLeft(5, '0');
						resourceString = m_ResourceManager.GetString(resourceName);
					}
				}
			}
			catch (System.Exception)
			{
				resourceString = "";
			}

			return resourceString;
		}
		#endregion

		private string GetLanguageFromRegistry(RegistryKey mainRegistryKey)
		{
			string languageName = "";
			string subKeyLanguage = "Language";
			try
			{
				// Apertura chiave di registro
				RegistryKey subKeyBellarioLanguage = mainRegistryKey.OpenSubKey(subKeyBellario);
				// Lettura valore
				object oldLanguageName = subKeyBellarioLanguage.GetValue(subKeyLanguage);
				if (oldLanguageName != null)
				{
					languageName = oldLanguageName.ToString();
					// A value containing one of these words is reduced to that word, with Italian
					// checked first. Any other text passes through unchanged.
					if (languageName.Contains("Italian"))
						languageName = "Italian";
					else if (languageName.Contains("French"))
						languageName = "French";
					else if (languageName.Contains("Spanish"))
						languageName = "Spanish";
					else if (languageName.Contains("Portuguese"))
						languageName = "Portuguese";
					else if (languageName.Contains("German"))
						languageName = "German";
				}
				// Chiusura chiave
				subKeyBellarioLanguage.Close();
			}
			catch (System.Exception)
			{
				languageName = "";
			}
			return languageName;

		}
		private string GetCultureName(string languageName)
		{
			string cultureName = "";

			Language language = Language.English;
			try
			{
				try
				{
					// Enum.Parse is case-sensitive here, so "italian" fails and falls back to
					// English.
					language = (Language)Enum.Parse(typeof(Language), languageName);
				}
				catch (System.Exception)
				{
					language = Language.English;
				}
			}
			finally
			{
				switch (language)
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
					default:
						cultureName = "en-US";
						break;
				}
			}
			return cultureName;
		}
		private Language GetLanguage(string languageName)
		{
			Language language = Language.English;
			try
			{
				language = (Language)Enum.Parse(typeof(Language), languageName);
			}
			catch (System.Exception)
			{
				language = Language.English;
			}
			return language;
		}
		private int GetResourceValue(int offsetValue)
		{
			int resourceValue = -1;
			try
			{
				resourceValue = m_BaseValue + offsetValue;
			}
			catch (System.Exception)
			{
				resourceValue = -1;
			}
			return resourceValue;
		}

		private enum Language
		{
			English,
			Italian,
			French,
			Spanish,
			Portuguese
		}
	}
}
