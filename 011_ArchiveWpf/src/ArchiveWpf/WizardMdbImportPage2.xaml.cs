/*
 * A wizard page that shows the server, database and MDB paths carried in the wizard data and lets
 * the user choose the local folder that is stored as LocalPath. The constructor compares the MDB
 * file's folder with the configured import path and shows one of two radio-button sets. Their
 * Checked handlers either fill and lock txtNewLocalPath or unlock it for editing and browsing.
 * Next validates the folder, writes LocalPath and ComputerName into the wizard data and hands that
 * object to WizardMdbImportPage3. Cancel marks the data as cancelled and navigates away carrying
 * it.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.IO;
using BellarioMultiLanguages;

namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for WizardMdbImportPage2.xaml
    /// </summary>
    public partial class WizardMdbImportPage2 : Page
    {
        //	LanguageManager to get texts from Resources.
        private LanguageManager _LanguageManager;
        //	Dataconfiguration values data.
        private WizardDatabaseFolderData _WizardData;


        public WizardMdbImportPage2( WizardDatabaseFolderData wizardData )
        {
            InitializeComponent();
            _LanguageManager = new LanguageManager( this.Resources );
            // Every later read and write on this page goes to the instance created here. That same
            // instance is handed to WizardMdbImportPage3 on Next and passed along on cancel.
            _WizardData = new WizardDatabaseFolderData( wizardData );

            //  Set Initial values.
            txtServerName.Text = _WizardData.ServerName;
            txtDatabaseName.Text = _WizardData.DatabaseName;
            txtMdbFilePath.Text = _WizardData.ImportMdbFilePath;
            txtMdbLocalPath.Text = _WizardData.ImportLocalPath;

            //  Configure initial visual elements.
            string localPathInFilePath = Path.GetDirectoryName( _WizardData.ImportMdbFilePath );
            // Compares the MDB file's folder with the configured local path, ignoring case. For
            // example, "C:\Data\db.mdb" yields "C:\Data", which matches "c:\data" and takes the
            // first branch.
            if ( string.Compare( localPathInFilePath, _WizardData.ImportLocalPath, true ) == 0 )
            {
                //  Path in configuration is the save as in database path.
                this.rbMaintainLocalPath.Checked += new System.Windows.RoutedEventHandler( rbMaintainLocalPath_Checked );
                this.rbCustomizeLocalPath.Checked += new System.Windows.RoutedEventHandler( rbCustomizeLocalPath_Checked );
                //  Show radiobuttons to allow change from database path or from server.
                this.lblLocalPathSame.Visibility = Visibility.Visible;
                this.rbMaintainLocalPath.Visibility = Visibility.Visible;
                this.rbMaintainLocalPath.IsChecked = true;
                this.lblLocalPathDifferent.Visibility = Visibility.Collapsed;
                this.rbUseLocationPath.Visibility = Visibility.Collapsed;
            }
            else
            {
                //  Path in configuration is not the same as in database path.
                this.rbUseLocationPath.Checked += new System.Windows.RoutedEventHandler( rbUseLocationPath_Checked );
                this.rbCustomizeLocalPath.Checked += new System.Windows.RoutedEventHandler( rbCustomizeLocalPath_Checked );
                //  Show radiobuttons to allow change from database path or from user.
                this.lblLocalPathSame.Visibility = Visibility.Collapsed;
                this.rbMaintainLocalPath.Visibility = Visibility.Collapsed;
                this.lblLocalPathDifferent.Visibility = Visibility.Visible;
                this.rbUseLocationPath.Visibility = Visibility.Visible;
                this.rbUseLocationPath.IsChecked = true;
            }
        }

        //  Ocurrs when the radiobutton was changed to check the local path.
        private void rbMaintainLocalPath_Checked( object sender, System.Windows.RoutedEventArgs e )
        {
            // Restores the configured path and locks the box, which discards any text typed while
            // the customize option was checked.
            this.txtNewLocalPath.Text = _WizardData.ImportLocalPath;
            this.txtNewLocalPath.IsReadOnly = true;
            this.btnNewLocalPath.Visibility = Visibility.Collapsed;
        }

        //  Ocurrs when the radiobutton was changed to check the local database path.
        private void rbUseLocationPath_Checked( object sender, System.Windows.RoutedEventArgs e )
        {
            // Uses the folder part of the MDB file path, the same value the constructor compared
            // against ImportLocalPath.
            this.txtNewLocalPath.Text = Path.GetDirectoryName(_WizardData.ImportMdbFilePath);
            this.txtNewLocalPath.IsReadOnly = true;
            this.btnNewLocalPath.Visibility = Visibility.Collapsed;
        }

        //  Ocurrs when the radiobutton was changed to check the customized remote folder path.
        private void rbCustomizeLocalPath_Checked( object sender, System.Windows.RoutedEventArgs e )
        {
            // Keeps the current text so the user edits from the last shown path. Only this mode
            // exposes the browse button.
            this.txtNewLocalPath.IsReadOnly = false;
            this.btnNewLocalPath.Visibility = Visibility.Visible;
        }

        //  Ocurrs when the next button was clicked
        private void btnNext_Click( object sender, System.Windows.RoutedEventArgs e )
        {
            string localPath = this.txtNewLocalPath.Text;
            // The first check is hard: an empty box or a folder that does not exist stops
            // navigation with an error message.
            bool next = !string.IsNullOrEmpty( localPath ) && Directory.Exists( localPath );

            if ( !next )
            {
                MessageBox.Show( _LanguageManager.GetStringResource( "FolderPathWindow_LocalFolderPathIncorrect" ),
                                 _LanguageManager.GetStringResource( "FolderPathWindow_Warning" ),
                                 MessageBoxButton.OK, MessageBoxImage.Hand );
            }

            if ( next )
            {
                // The second check is soft. If the wizard data's
                // IsCorrectRealEmbroideriesFolderPath rejects the folder, a Yes/No prompt that
                // defaults to No still lets the user continue.
                next = _WizardData.IsCorrectRealEmbroideriesFolderPath( localPath );

                if ( !next )
                {
                    MessageBoxResult mbr = MessageBox.Show( _LanguageManager.GetStringResource( "FolderPathWindow_LocalFolderPathSeemsIncorrect" ) + Environment.NewLine +
                                                            _LanguageManager.GetStringResource( "FolderPathWindow_MdbFilesNotFound" ) + Environment.NewLine +
                                                            _LanguageManager.GetStringResource( "FolderPathWindow_ContinueQuestion" ),
                                                            _LanguageManager.GetStringResource( "FolderPathWindow_Warning" ),
                                                            MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No );
                    if ( mbr == MessageBoxResult.Yes )
                    {
                        next = true;
                    }
                }
            }

            if ( next )
            {
                // Values are written only once both checks pass. ComputerName is set to the
                // current machine's name, which WizardMdbImportPage3 uses to build UNC share
                // paths.
                this._WizardData.LocalPath = localPath;
                this._WizardData.ComputerName = Environment.MachineName;

                WizardMdbImportPage3 wizardPage3 = new WizardMdbImportPage3( this._WizardData );
                this.NavigationService.Navigate( wizardPage3 );
            }
        }

         //  Ocurrs when the back button was clicked
        private void btnBack_Click( object sender, System.Windows.RoutedEventArgs e )
        {
            this.NavigationService.GoBack();
        }

        //  Ocurrs when the cancel button was clicked
        private void btnCancel_Click( object sender, System.Windows.RoutedEventArgs e )
        {
            this._WizardData.WizardState = WizardResult.Cancelled;
            // Navigates to no content and passes the wizard data as the navigation's extra state,
            // so the Cancelled WizardState travels with it.
            this.NavigationService.Navigate( null, this._WizardData );
        }

        //  Ocurrs when the button for select new local folder was clicked
        private void btnNewLocalPath_Click( object sender, System.Windows.RoutedEventArgs e )
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            folderBrowserDialog.Description = _LanguageManager.GetStringResource( "FolderPathWindow_SelectFolder" );
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.Desktop;

            string folderPath = this.txtNewLocalPath.Text;
            // Preselects the current text only when it names an existing folder; otherwise the
            // dialog opens at the Desktop root.
            if ( !string.IsNullOrEmpty( folderPath ) && Directory.Exists( folderPath ) )
            {
                folderBrowserDialog.SelectedPath = folderPath;
            }

            System.Windows.Forms.DialogResult dialogResult = folderBrowserDialog.ShowDialog();

            if ( dialogResult == System.Windows.Forms.DialogResult.OK )
            {
                this.txtNewLocalPath.Text = folderBrowserDialog.SelectedPath;
                // A chosen folder is stored in the wizard data right away, but btnNext_Click still
                // validates it and overwrites LocalPath from the text box.
                this._WizardData.LocalPath = this.txtNewLocalPath.Text;
                this._WizardData.ComputerName = Environment.MachineName;
            }
        }
    }
}
