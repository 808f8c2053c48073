/*
 * Startup reads the command line to pick one of three modes: the archive main window, a concealed
 * file browser whose selection goes to standard output, or a search browser. Before any window
 * opens, it creates the shared LanguageManager over the application resources. It also records in
 * ArchivePage whether Focus and Millennium are installed. The class exposes feature flags, the
 * language manager and a resource lookup helper that does not throw on a missing key.
 */
using ArchiveWpf.Properties;
using Microsoft.Win32;
using MsTextBlockData;
using BellarioMultiLanguages;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ArchiveWpf
{
    public partial class App : Application
    {
        private short _OpenDialogMode = (short)BrowserOpenMode.OPEN_RESOURCE_NORMAL;
        private SplashScreen _Splash = null;
        private OptionManager_Managed _OptMan = null;
        private bool _IsCatalogueEnabled = false;
        private bool _IsKeySearchEnabled = false;
        private bool _IsPublisherEnabled = false;
        private LanguageManager _LanguageManager = null;

        public bool IsCatalogueEnabled { get { return _IsCatalogueEnabled; } }
        public bool IsKeySearchEnabled { get { return _IsKeySearchEnabled; } }
        public bool IsPublisherEnabled { get { return _IsPublisherEnabled; } }
        public LanguageManager AppLanguageManager { get { return _LanguageManager; } }

        #region Application Events
        /// <summary>
        /// Reads the open mode from the first argument; with no argument the mode stays
        /// OPEN_RESOURCE_NORMAL, which shows the archive's main window.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            _OpenDialogMode = (short)BrowserOpenMode.OPEN_RESOURCE_NORMAL;
            string displayRawFileNameValue = string.Empty;

            if (e.Args.Count() > 0)
            {
                // When the argument is not a number, TryParse writes 0 into _OpenDialogMode,
                // replacing the default set above.
                Int16.TryParse(e.Args[0], out _OpenDialogMode);

                if (e.Args.Count() > 1)
                {
                    displayRawFileNameValue = e.Args[1].ToString();
                }
            }

            _LanguageManager = new LanguageManager(Application.Current.Resources);

            SetInstalledSelriRaApp();

            switch (_OpenDialogMode)
            {
                case (short)BrowserOpenMode.OPEN_RESOURCE_NORMAL:
                    MainWindow mainWindow = new MainWindow();
                    // The window is shown only if its IsShowing is true; otherwise the application
                    // shuts down with no window.
                    if (mainWindow.IsShowing) mainWindow.Show(); else Shutdown();
                    break;

                case (short)BrowserOpenMode.OPEN_RESOURCE_CONCEALED:
                    short browserOperation = (short)BrowserOperation.NONE;

                    if (e.Args.Count() > 1)
                    {
                        // In concealed mode the second argument is read as a BrowserOperation
                        // number, which is NONE when absent; a non-numeric value becomes 0.
                        Int16.TryParse(e.Args[1], out browserOperation);
                    }

                    OpenWindow openWindowConcealedDlg = new OpenWindow(_OpenDialogMode, (BrowserOperation)browserOperation);
                    openWindowConcealedDlg.ShowDialog();

                    string stringResult = string.Empty;

                    // Joins the selected files with a pipe and writes the result to standard
                    // output; for example, a.doc and b.doc give a.doc|b.doc. With no selection, an
                    // empty string is written.
                    foreach (string fileName in openWindowConcealedDlg.SelectedFiles)
                    {
                        if (string.IsNullOrEmpty(stringResult))
                        {
                            stringResult = fileName;
                        }
                        else
                        {
                            stringResult += "|" + fileName;
                        }
                    }

                    Console.Write(stringResult);
                    break;

                case (short)BrowserOpenMode.OPEN_SEARCH_RESOURCE:
                    OpenWindow openWindowDlg = new OpenWindow(_OpenDialogMode);
                    openWindowDlg.ShowDialog();
                    break;
            } // end switch 
        } // Application_Startup

        private void SetInstalledSelriRaApp()
        {
            // Registry.GetValue returns null when the key or value is missing, and then the
            // matching ArchivePage flag is left as it is. Otherwise the flag is true only if the
            // executable exists under the exe folder of the stored path.
            string installationPath = (string)Microsoft.Win32.Registry.GetValue(ArchivePage.RegKeyFocus,
                "AppPath",
                null);

            if (installationPath != null)
            {
                ArchivePage.IsInstalledFocus = File.Exists(installationPath + "\\exe\\Focus2000.exe");
            }

            installationPath = (string)Microsoft.Win32.Registry.GetValue(ArchivePage.RegKeyMillennium, "Path",
                null);

            if (installationPath != null)
            {
                ArchivePage.IsInstalledM3 = File.Exists(installationPath + "\\exe\\M3.exe");
            }
        } // SetInstalledSelriRaApp
        #endregion

        public void CloseSplash()
        {
            if (_Splash != null)
            {
                // Closes immediately with no fade, and does nothing when no splash screen is held.
                _Splash.Close(TimeSpan.Zero);
            }
        } // CloseSplash

        /// <summary>
        /// Looks up a string resource by key. A missing key or a non-string value yields the key
        /// followed by Resource Not Found instead of an exception.
        /// </summary>
        public static string FindResource(string Name)
        {
            string value = null;

            try
            {
                value = (string)Application.Current.FindResource(Name);
            }
            catch (Exception)
            {
                value = Name + " Resource Not Found";
            }

            return value;
        } // FindResource
    }
}
