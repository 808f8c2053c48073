/*
 * Fourth step of the database folder wizard: the user types or browses for a shared folder given
 * as a UNC path, and the computer name field follows the host part of that path as it changes.
 * ValidateRemoteFolderPath accepts only a path that starts with two backslashes, names an existing
 * directory and has a host other than this machine. GetComputerName supplies that host for both
 * the check and the display. On success the page stores path and host in its own wizard data,
 * clears the local path and moves to the result page; Cancel hands the data to the host window
 * instead.
 */
namespace ArchiveWpf
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public partial class WizardDatabaseFolderPage4 : Page
    {
        private BellarioMultiLanguages.LanguageManager _LanguageManager;
        /// <summary>
        /// Instance built from the incoming data; this page writes the chosen folder into it and
        /// passes it to the result page or, on cancel, to the host window.
        /// </summary>
        private WizardDatabaseFolderData _WizardData;

        public WizardDatabaseFolderPage4(WizardDatabaseFolderData wizardData)
        {
            this.InitializeComponent();

            // Inizializo il gestore dei Label per il multilinguaggio
            _LanguageManager = new BellarioMultiLanguages.LanguageManager(this.Resources);

            // Inizializzo i dati del wizard
            _WizardData = new WizardDatabaseFolderData(wizardData);

            // Visualizzo i dati
            this.txtServerName.Text = _WizardData.ServerName;
            this.txtDatabaseName.Text = _WizardData.DatabaseName;
            this.txtRemotePath.Text = _WizardData.RemotePath;
            this.txtComputerName.Text = _WizardData.ComputerName;
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // Recupero i dati per verificarli
            string strRemotePath = this.txtRemotePath.Text;

            // An invalid path shows a warning and returns before any wizard data is touched, so
            // the user stays on this page.
            bool boolResult = this.ValidateRemoteFolderPath(strRemotePath);
            if (!boolResult)
            {
                System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("FolderPathWindow_RemoteFolderPathIncorrect"),
                                _LanguageManager.GetStringResource("FolderPathWindow_Warning"),
                                System.Windows.MessageBoxButton.OK,
                                System.Windows.MessageBoxImage.Hand);
                return;
            }

            // Valorizzo i dati
            string strComputerName = this.GetComputerName(strRemotePath);
            this.txtComputerName.Text = strComputerName;

            // The folder is remote here, so the local path is emptied and the result page shows it
            // blank.
            _WizardData.LocalPath = string.Empty;
            _WizardData.RemotePath = strRemotePath;
            _WizardData.ComputerName = strComputerName;

            // Avanzo alla pagina successiva passando tutti i parametri
            WizardDatabaseFolderPageResult wizardPage = new WizardDatabaseFolderPageResult(_WizardData);

            this.NavigationService.Navigate(wizardPage);
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.GoBack();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            _WizardData.WizardState = WizardResult.Cancelled;

            // Navigating to no content only carries the data as extra data; the window's
            // Navigating handler sees the Cancelled state, keeps the data and closes.
            this.NavigationService.Navigate(null, _WizardData);
        }

        private void btnRemotePath_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();

            folderBrowserDialog.Description = _LanguageManager.GetStringResource("FolderPathWindow_SelectFolder");
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.Desktop;

            string strRemoteFolderPath = this.txtRemotePath.Text;

            // The current text preselects the dialog only when it lies under the share root of the
            // computer already known and that directory exists; otherwise the dialog opens at the
            // desktop root.
            string strRootRemoteFolderPath = @"\\" + _WizardData.ComputerName;

            bool boolResult;
            if (!string.IsNullOrEmpty(strRemoteFolderPath) && strRemoteFolderPath.StartsWith(strRootRemoteFolderPath))
            {
                System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(strRemoteFolderPath);

                boolResult = directoryInfo.Exists;
                if (boolResult)
                {
                    folderBrowserDialog.SelectedPath = strRemoteFolderPath;
                }
            }

            System.Windows.Forms.DialogResult dialogResult = folderBrowserDialog.ShowDialog();

            boolResult = dialogResult == System.Windows.Forms.DialogResult.OK;
            if (boolResult)
            {
                strRemoteFolderPath = folderBrowserDialog.SelectedPath;

                // A folder picked in the dialog goes through the same check as the Next button, so
                // a local drive or a share on this machine gets the same warning.
                boolResult = this.ValidateRemoteFolderPath(strRemoteFolderPath);
                if (boolResult)
                {
                    string strComputerName = this.GetComputerName(strRemoteFolderPath);

                    _WizardData.RemotePath = strRemoteFolderPath;
                    _WizardData.ComputerName = strComputerName;

                    // Setting the text also raises txtRemotePath_TextChanged, which computes the
                    // same computer name again.
                    this.txtRemotePath.Text = strRemoteFolderPath;
                    this.txtComputerName.Text = strComputerName;
                }
                else
                {
                    System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("FolderPathWindow_RemoteFolderPathIncorrect"),
                                    _LanguageManager.GetStringResource("FolderPathWindow_Warning"),
                                    System.Windows.MessageBoxButton.OK,
                                    System.Windows.MessageBoxImage.Hand);
                }
            }
        }

        private void txtRemotePath_TextChanged(object sender, TextChangedEventArgs e)
        {
            // GetComputerName throws when the text is a single character, because the search
            // starts at index 2, past its end; the catch clears the computer name instead of
            // letting typing fail.
            try
            {
                string strRemoteFolderPath = this.txtRemotePath.Text;

                string strComputerName = this.GetComputerName(strRemoteFolderPath);

                this.txtComputerName.Text = strComputerName;
            }
            catch (Exception)
            {
                this.txtComputerName.Text = string.Empty;
            }
        }

        private bool ValidateRemoteFolderPath(string remoteFolderPath)
        {
            // Each check runs only if the previous one passed: UNC prefix, then directory
            // existence, then a non-empty host.
            bool boolResult = remoteFolderPath.StartsWith(@"\\");

            if (boolResult)
            {
                System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(remoteFolderPath);
                boolResult = directoryInfo.Exists;
            }

            // Recupero il nome del computer
            if (boolResult)
            {
                string strComputerName = this.GetComputerName(remoteFolderPath);

                boolResult = !string.IsNullOrEmpty(strComputerName);
                if (boolResult)
                {
                    // The host is compared with this machine's name ignoring case, so \\MYPC\share
                    // on the computer MYPC is rejected.
                    boolResult = !(string.Compare(strComputerName, Environment.MachineName, true) == 0);
                }
            }

            return boolResult;
        }

        private string GetComputerName(string remoteFolderPath)
        {
            string strComputerName = string.Empty;

            bool boolResult = !string.IsNullOrEmpty(remoteFolderPath);
            if (boolResult)
            {
                // The host ends at the first backslash after the leading two: for \\srv01\data
                // that backslash is at index 7, so Substring(2, 5) gives srv01; a path with no
                // further backslash, such as \\srv01, yields an empty string.
                int intPos = remoteFolderPath.IndexOf(@"\", 2);
                boolResult = (intPos != -1);
                if (boolResult)
                {
                    strComputerName = remoteFolderPath.Substring(2, intPos - 2);
                }
            }

            return strComputerName;
        }
    }
}
