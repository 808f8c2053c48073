/*
 * Maps the Language value under the current user's registry key to a culture or to a file-name
 * suffix. Both methods read the value fresh on each call and fall back to English when it is
 * missing or not recognised. LoadCulure sets the formatting and UI culture of the calling thread
 * only, so forms call it in their constructors before loading resources.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Threading;
using System.Globalization;

namespace Security_BELLARIO
{
    public static class LanguageMan  
    {
        public static void LoadCulure()
        {
            // When the value is absent, "English" is returned. When the key itself is missing,
            // GetValue gives null, and the switch falls to its default case.
            string language = (String)Registry.GetValue(
                 "HKEY_CURRENT_USER\\Software\\BELLARIO_UD", "Language", "English");

            String IDC = "en";

            switch (language)
            {
                case "Italian":
                    IDC = "it";
                    break;
                
                case "Spanish":
                    IDC = "es-ES";
                    break;
                
                case "Portuguese":
                    IDC = "pt-PT";
                    break;
                
                default:
                    break;
            }

            // For the neutral names "en" and "it" this gives a specific culture such as en-US, so
            // number and date formatting get a region.
            CultureInfo ci = CultureInfo.CreateSpecificCulture(IDC);
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }
        public static string GetExtension()
        {
            string language = (String)Registry.GetValue(
                 "HKEY_CURRENT_USER\\Software\\BELLARIO_UD", "Language", "English");

            // This suffix is used for English and for any value not listed below.
            String extension = "_ENG";

            switch (language)
            {
                case "Italian":
                    extension = "_ITA";
                    break;

                case "Spanish":
                    extension = "_SPA";
                    break;

                case "Portuguese":
                    extension = "_POR";
                    break;

                default:
                    break;
            }


            return extension;
        }

    }
}
