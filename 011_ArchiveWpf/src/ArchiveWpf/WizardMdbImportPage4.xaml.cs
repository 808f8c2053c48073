/*
 * Wizard step that confirms the server, database and folders of an Access import and lets the user
 * pick the new remote embroideries folder. The constructor compares the Access file's folder with
 * the import's remote path and shows one of two default choices. Radio-button handlers fill or
 * unlock the path box. Next checks that the path is a reachable UNC folder and asks before
 * accepting one that fails the wizard data's own check. It then stores the path and the derived
 * computer name and moves to the result page. Cancel marks the wizard cancelled and returns to the
 * last page.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

using WpfControls;
using BellarioMultiLanguages;

namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for WizardMdbImportPage4.xaml
    /// </summary>
    public partial class WizardMdbImportPage4 : Page
    {
        /// <summary>
        /// Built from this page's Resources and used for every localized message and dialog text
        /// below.
        /// </summary>
        private LanguageManager _LanguageManager;
        /// <summary>
        /// Its own WizardDatabaseFolderData built from the one passed in. This is the object that
        /// is updated and handed to the next page.
        /// </summary>
        private WizardDatabaseFolderData _WizardData;

        public WizardMdbImportPage4(WizardDatabaseFolderData wizardData)
        {
            InitializeComponent();

            _LanguageManager = new LanguageManager(this.Resources);

            _WizardData = new WizardDatabaseFolderData(wizardData);

            // ServerName and DatabaseName infos
            txtServerName.Text = _WizardData.ServerName;
            txtDatabaseName.Text = _WizardData.DatabaseName;

            // anche nell'import mostrare le cartelle utilizzate per l'Archivio
            // nella finestra di conferma
            txtMdbFilePath.Text = _WizardData.ImportMdbFilePath;
            txtMdbLocalPath.Text = _WizardData.ImportLocalPath;
            txtMdbRemotePath.Text = _WizardData.ImportRemotePath;

            // For "\\Srv\share\db.mdb" this yields "\\Srv\share".
            string DbFolderPath = Path.GetDirectoryName(_WizardData.ImportMdbFilePath);
            // Ignores case only: "\\srv\share" matches that folder, but the same path with a
            // trailing backslash does not.
            if (String.Compare(DbFolderPath, _WizardData.ImportRemotePath, true) == 0)
            {
                // il RemotePath coincide con la cartella del file access

                rbMaintainRemotePath.Checked += rbMaintainRemotePath_Checked;
                // Handlers are attached before IsChecked is set below.
                rbCustomizeRemotePath.Checked += rbCustomizeRemotePath_Checked;

                lblRemotePathSame.Visibility = Visibility.Visible;
                rbMaintainRemotePath.Visibility = Visibility.Visible;
                // Setting IsChecked after subscribing raises Checked, so
                // rbMaintainRemotePath_Checked runs now and fills the new-path box.
                rbMaintainRemotePath.IsChecked = true;

                lblRemotePathDifferent.Visibility = Visibility.Collapsed;
                rbUseLocationPath.Visibility = Visibility.Collapsed;
            }
            else
            {
                rbUseLocationPath.Checked += rbUseLocationPath_Checked;
                rbCustomizeRemotePath.Checked += rbCustomizeRemotePath_Checked;

                lblRemotePathSame.Visibility = Visibility.Collapsed;
                rbMaintainRemotePath.Visibility = Visibility.Collapsed;

                lblRemotePathDifferent.Visibility = Visibility.Visible;
                rbUseLocationPath.Visibility = Visibility.Visible;
                // As in the other branch, this raises Checked, and rbUseLocationPath_Checked puts
                // the Access file's folder in the box.
                rbUseLocationPath.IsChecked = true;
            }
        }

        #region EventHandler EH
        private void rbMaintainRemotePath_Checked(object sender, RoutedEventArgs e)
        {
            // Keeps the import's remote path read-only and hides the browse button, so Next uses
            // it unchanged.
            txtNewRemotePath.Text = _WizardData.ImportRemotePath;
            txtNewRemotePath.IsReadOnly = true;
            btnNewRemotePath.Visibility = Visibility.Collapsed;
        }

        private void rbUseLocationPath_Checked(object sender, RoutedEventArgs e)
        {
            txtNewRemotePath.Text = Path.GetDirectoryName(_WizardData.ImportMdbFilePath);
            txtNewRemotePath.IsReadOnly = true;
            btnNewRemotePath.Visibility = Visibility.Collapsed;
        }

        private void rbCustomizeRemotePath_Checked(object sender, RoutedEventArgs e)
        {
            // Only this choice makes the box editable and shows the browse button. It leaves
            // whatever path the previous choice put there.
            txtNewRemotePath.IsReadOnly = false;
            btnNewRemotePath.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Three gates in order: a reachable UNC path, then the wizard data's folder check with a
        /// Yes/No override, then storing the result and navigating. A failure at the first gate
        /// shows a warning and stops.
        /// </summary>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            string RemotePath = txtNewRemotePath.Text;

            bool Success = ValidateRemoteFolderPath(RemotePath);
            if (!Success)
            {
                MessageBox.Show(_LanguageManager.GetStringResource("FolderPathWindow_RemoteFolderPathIncorrect"),
                                   _LanguageManager.GetStringResource("FolderPathWindow_Warning"),
                                   MessageBoxButton.OK,
                                   MessageBoxImage.Hand);
            }

            if (Success)
            {
                // protect against incorrect choices
                Success = _WizardData.IsCorrectRealEmbroideriesFolderPath(RemotePath);

                // the chosen RemotePath is not valid, let the user decide to confirm it or choose it again
                if (!Success)
                {
                    // Defaults to No, so pressing Enter does not accept the doubtful folder.
                    var question = MessageBox.Show(_LanguageManager.GetStringResource("FolderPathWindow_RemoteFolderPathSeemsIncorrect") + Environment.NewLine +
                                                            _LanguageManager.GetStringResource("FolderPathWindow_MdbFilesNotFound") + Environment.NewLine +
                                                            _LanguageManager.GetStringResource("FolderPathWindow_ContinueQuestion"),
                                                            _LanguageManager.GetStringResource("FolderPathWindow_Warning"),
                                                            MessageBoxButton.YesNo,
                                                            MessageBoxImage.Exclamation, MessageBoxResult.No);

                    if (question == MessageBoxResult.Yes)
                    {
                        Success = true;
                    }
                }
            }

            if (Success)
            {
                // The import works through the remote path alone, so any local path is cleared.
                _WizardData.LocalPath = String.Empty;
                _WizardData.RemotePath = RemotePath;

                // Derived from the UNC prefix of the accepted path.
                string ComputerName = GetComputerName(RemotePath);
                _WizardData.ComputerName = ComputerName;

                WizardDatabaseFolderPageResult wizardResult = new WizardDatabaseFolderPageResult(_WizardData);
                // Moves to WizardDatabaseFolderPageResult, not to WizardMdbImportPageResult.
                this.NavigationService.Navigate(wizardResult);
            }
        }


        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.GoBack();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            _WizardData.WizardState = WizardResult.Cancelled;
            this.NavigationService.Navigate(null, _WizardData); // null: go to last page
        }

        private void btnNewRemotePath_Click(object sender, RoutedEventArgs e)
        {
            // A WinForms folder dialog, opened from the Desktop root.
            System.Windows.Forms.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog();
            
            folderDialog.Description = _LanguageManager.GetStringResource("FolderPathWindow_SelectFolder");
            folderDialog.RootFolder = Environment.SpecialFolder.Desktop;
            string InitialPath = txtNewRemotePath.Text;
            // Preselects the current text only when it names an existing folder; otherwise the
            // dialog opens with no selection.
            bool Success = !String.IsNullOrEmpty(InitialPath);
            if (Success)
            {
                DirectoryInfo dinfo = new DirectoryInfo(InitialPath);
                Success = dinfo.Exists;
            }
            if (Success)
            {
                folderDialog.SelectedPath = InitialPath;
            }

            System.Windows.Forms.DialogResult result = folderDialog.ShowDialog();

            Success = result == System.Windows.Forms.DialogResult.OK;

            if (Success)
            {
                string FolderPath = folderDialog.SelectedPath;
                // Same check as Next: a local folder such as "C:\Data" is rejected and the box
                // keeps its old text.
                Success = ValidateRemoteFolderPath(FolderPath);
                if (Success)
                {
                    txtNewRemotePath.Text = FolderPath;
                }
                else
                {
                    MessageBox.Show(_LanguageManager.GetStringResource("FolderPathWindow_RemoteFolderPathIncorrect"),
                                    _LanguageManager.GetStringResource("FolderPathWindow_Warning"), 
                                    MessageBoxButton.OK, 
                                    MessageBoxImage.Hand);
                }
            }
        }
        #endregion


        #region Metodi privati
        /// <summary>
        /// Accepts only paths that begin with two backslashes and exist now. "\\Srv\share" passes
        /// if reachable; "C:\Data" fails before the disk is touched.
        /// </summary>
        private bool ValidateRemoteFolderPath(string remoteFolderPath)
        {
            // E' corretto se inizia con \\
            bool Valid = remoteFolderPath.StartsWith("\\\\");
            // E' corretto se esiste fisicamente
            if (Valid)
            {
                DirectoryInfo di = new DirectoryInfo(remoteFolderPath);
                Valid = di.Exists;
            }

            return Valid;
        }

        /// <summary>
        /// Returns the text between the leading "\\" and the next backslash. For
        /// "\\Srv\Embroidery", IndexOf from 2 finds 5 and Substring(2, 3) gives "Srv". "\\Srv" with
        /// no further backslash, or an empty path, gives String.Empty.
        /// </summary>
        private string GetComputerName(string remoteFolderPath)
        {
            string ComputerName = String.Empty;
            bool Success = !String.IsNullOrEmpty(remoteFolderPath);

            if (Success)
            {
                // il nome del pc è all'inizio e finisce con \
                // ex: \\Tablet2\share\
                int IndexEnd = remoteFolderPath.IndexOf(@"\", 2);
                Success = (IndexEnd != -1);
                if (Success)
                {
                    ComputerName = remoteFolderPath.Substring(2, IndexEnd - 2);
                }
            }

            return ComputerName;
        }
        #endregion
    }
}
