/*
 * Handles the local branch of the wizard, where the user types or browses to an existing folder on
 * this machine. Next checks the folder, records the path and the machine name, and moves on to the
 * sharing page. Both the browse handler and Next write LocalPath and ComputerName, so either route
 * sets the two together. Only Next checks that the folder exists, and Next is the only way
 * forward.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using ArchiveDB;
using BellarioMultiLanguages;

namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for WizardDatabaseFolderPage2.xaml
    /// </summary>
    public partial class WizardDatabaseFolderPage2
    {
        private LanguageManager _LanguageManager;
        private WizardDatabaseFolderData _WizardData;

        public WizardDatabaseFolderPage2(WizardDatabaseFolderData wizardData)
        {
            InitializeComponent();

            _LanguageManager = new LanguageManager(Resources);

            _WizardData = new WizardDatabaseFolderData(wizardData);

            txtServerName.Text = _WizardData.ServerName;
            txtDatabaseName.Text = _WizardData.DatabaseName;
            txtLocalPath.Text = _WizardData.LocalPath;
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            string localFolderPath = txtLocalPath.Text;

            // An empty box or a folder that does not exist, such as a mistyped path, shows an
            // error and keeps the user on this page.
            if ((string.IsNullOrEmpty(localFolderPath)) || (!System.IO.Directory.Exists(localFolderPath)))
            {
                System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("FolderPathWindow_LocalFolderPathIncorrect"),
                    _LanguageManager.GetStringResource("FolderPathWindow_Warning"),
                    MessageBoxButton.OK, MessageBoxImage.Error);

                return;
            }

            _WizardData.LocalPath = localFolderPath;
            // The machine name is stored because page 3 builds the UNC path from it, as \\ plus
            // the machine name, a backslash and the share name.
            _WizardData.ComputerName = System.Environment.MachineName;

            WizardDatabaseFolderPage3 wizardPage3 = new WizardDatabaseFolderPage3(_WizardData);
            NavigationService.Navigate(wizardPage3);
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            _WizardData.WizardState = WizardResult.Cancelled;
            NavigationService.Navigate(null, _WizardData);
        }

        private void btnLocalPath_Click(object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = _LanguageManager.GetStringResource("FolderPathWindow_SelectFolder");
            folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;

            string localFolderPath = txtLocalPath.Text;

            // Starts the dialog at the current path only when it names an existing folder;
            // otherwise the dialog opens at the computer root.
            if ((!string.IsNullOrEmpty(localFolderPath)) && (System.IO.Directory.Exists(localFolderPath)))
                folderBrowserDialog.SelectedPath = localFolderPath;

            DialogResult dialogResult = folderBrowserDialog.ShowDialog();
            // Cancelling the dialog leaves both the text box and the wizard data unchanged.
            if (dialogResult == DialogResult.OK)
            {
                txtLocalPath.Text = folderBrowserDialog.SelectedPath;
                _WizardData.LocalPath = txtLocalPath.Text;
                _WizardData.ComputerName = System.Environment.MachineName;
            }
        }
    }
}
