/*
 * A wizard page that decides how a local folder will be reached from the network before moving on
 * to the result page. It fills its controls from incoming wizard data. It then offers three
 * choices: create a new share of the local folder through WMI and grant Everyone modify rights on
 * disk, type or browse to an existing UNC path on this machine, or use no remote path. Next
 * validates the choice, writes RemotePath and IsSharing into the page's own wizard data and
 * navigates forward. A pair of labels shows whether the remote path matches the import path,
 * ignoring case.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using BellarioMultiLanguages;
using System.IO;
using System.Management;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Diagnostics;

namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for WizardMdbImportPage3.xaml
    /// </summary>
    public partial class WizardMdbImportPage3 : Page
    {
        //	LanguageManager to get texts from Resources.
        private LanguageManager _LanguageManager;
        //	Dataconfiguration values data.
        private WizardDatabaseFolderData _WizardData;


        /// <summary>
        /// The page keeps its own WizardDatabaseFolderData built from the argument, and every later
        /// write (RemotePath, IsSharing, WizardState) goes to that instance, which is the one
        /// handed on by Next and Cancel.
        /// </summary>
        public WizardMdbImportPage3( WizardDatabaseFolderData wizardData )
        {
            InitializeComponent();
            _LanguageManager = new LanguageManager( this.Resources );
            _WizardData = new WizardDatabaseFolderData( wizardData );

            //  Set Initial values.
            this.txtMdbRemotePath.Text = this._WizardData.ImportRemotePath;
            this.txtLocalPath.Text = this._WizardData.LocalPath;
            this.txtRemotePath.Text = this._WizardData.RemotePath;
            // The same/different labels are refreshed right after the remote path is filled in, so
            // they match the loaded values before any user edit.
            this.CompareRemotePath();
            this.txtServerName.Text = this._WizardData.ServerName;
            this.txtDatabaseName.Text = this._WizardData.DatabaseName;
            // Only two options are restored from saved data: IsSharing selects the existing-share
            // option, otherwise no sharing. The new-share option is never preselected here.
            if ( this._WizardData.IsSharing )
            {
                this.rbCustomizeShareFolder.IsChecked = true;
            }
            else
            {
                this.rbNoShareFolder.IsChecked = true;
            }
        }

        //  Ocurrs when the next button was clicked
        private void btnNext_Click( object sender, System.Windows.RoutedEventArgs e )
        {
            // next starts true, so the no-sharing branch always proceeds. Each other branch can
            // clear it, and only a true value reaches navigation.
            bool next = true;

            if ( this.rbShareFolder.IsChecked == true )     //  Share the local folder and set the remote path.
            {
                //  validate the remote folder name.
                next = !string.IsNullOrEmpty( this.txtSharedFolderName.Text );
                if ( !next )
                {
                    MessageBox.Show( _LanguageManager.GetStringResource( "FolderPathWindow_RemoteFolderNameIncorrect" ), 
                                     _LanguageManager.GetStringResource( "FolderPathWindow_Warning" ),
                                     MessageBoxButton.OK, MessageBoxImage.Hand );
                }

                if ( next )
                {
                    // ShareFolder returns false on any exception or on a WMI return code it does
                    // not accept. The description is passed as an empty string.
                    next = this.ShareFolder( this.txtLocalPath.Text, this.txtSharedFolderName.Text, string.Empty );

                    // Example: ComputerName PC01 and share name Data give \\PC01\Data, which the
                    // final step stores as RemotePath.
                    if ( next )
                    {
                        //  configure the remote path.
                        this.txtRemotePath.Text = "\\\\" + this._WizardData.ComputerName + "\\" + this.txtSharedFolderName.Text;
                        this._WizardData.IsSharing = true;
                    }
                    else
                    {
                        // On failure the share-name fields are hidden and Explorer opens with the
                        // local folder selected, so the user can share it by hand. next stays
                        // false, so the page does not advance.
                        this.lblSharedFolderName.Visibility = Visibility.Collapsed;
                        this.txtSharedFolderName.Visibility = Visibility.Collapsed;
                        Process.Start( "explorer.exe", "/select," + this.txtLocalPath.Text );

                        MessageBox.Show( _LanguageManager.GetStringResource( "FolderPathWindow_ShareFolderManuallyWarning" ),
                                         _LanguageManager.GetStringResource( "FolderPathWindow_Warning" ),
                                         MessageBoxButton.OK, MessageBoxImage.Exclamation );
                    }
                }
            }
            else if ( this.rbCustomizeShareFolder.IsChecked == true )   //  Use an already shared remote path
            {
                //  validate the remote path.
                next = this.ValidateRemoteFolderPath( this.txtRemotePath.Text );

                // IsSharing is set only when the typed path starts with \\, exists, and names this
                // computer, as checked by ValidateRemoteFolderPath.
                if ( next )
                {
                    this._WizardData.IsSharing = true;
                }
                else
                {
                    MessageBox.Show( _LanguageManager.GetStringResource( "FolderPathWindow_RemoteFolderPathIncorrect" ),
                                     _LanguageManager.GetStringResource( "FolderPathWindow_Warning" ),
                                     MessageBoxButton.OK, MessageBoxImage.Hand );
                }
            }
            else
            {
                // With no sharing, the remote path is cleared, so an empty RemotePath is stored
                // below.
                this.txtRemotePath.Text = string.Empty;
                this._WizardData.IsSharing = false;
            }

            if ( next )
            {
                // RemotePath is read from the text box, so whatever text the chosen branch left
                // there is what the next page receives.
                this._WizardData.RemotePath = this.txtRemotePath.Text;
                //  continue to next page.

                WizardMdbImportPageResult wizardPage = new WizardMdbImportPageResult( this._WizardData );
                this.NavigationService.Navigate( wizardPage );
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
            // The target is null and the cancelled wizard data travels as the navigation's extra
            // state.
            this.NavigationService.Navigate( null, this._WizardData );
        }

        //  Ocurrs when the radiobutton was changed to check the share folder to anutomatically assign information.
        private void rbShareFolder_Changed( object sender, System.Windows.RoutedEventArgs e )
        {
            // Each branch sets which groups show, whether the remote path can be typed, and resets
            // the remote path text. Only the existing-share option makes the path editable and
            // shows the browse button.
            if ( this.rbShareFolder.IsChecked == true )
            {
                this.grSharedFolder.Visibility = Visibility.Visible;
                this.grRemoteInfo.Visibility = Visibility.Visible;
                this.txtRemotePath.IsReadOnly = true;
                this.btnRemotePath.Visibility = Visibility.Collapsed;

                //  Assign the directory name
                string remotePath = string.Empty;
                // The proposed share name is the last segment of the local path: C:\Data\Archive
                // gives Archive. A path ending in a separator gives an empty name, and the remote
                // path is then left empty.
                this.txtSharedFolderName.Text = Path.GetFileName( this.txtLocalPath.Text );
                if ( !string.IsNullOrEmpty( this.txtSharedFolderName.Text ) ) 
                {
                    remotePath = "\\\\" + this._WizardData.ComputerName + "\\" + this.txtSharedFolderName.Text; 
                }
                this.txtRemotePath.Text = remotePath;
            } 
            else if ( this.rbNoShareFolder.IsChecked == true )
            {
                this.grSharedFolder.Visibility = Visibility.Collapsed;
                this.grRemoteInfo.Visibility = Visibility.Collapsed;
                this.txtRemotePath.IsReadOnly = true;
                this.btnRemotePath.Visibility = Visibility.Collapsed;
                this.txtRemotePath.Text = string.Empty;
            }
            else if ( this.rbCustomizeShareFolder.IsChecked == true )
            {
                this.grSharedFolder.Visibility = Visibility.Collapsed;
                this.grRemoteInfo.Visibility = Visibility.Visible;
                this.txtRemotePath.IsReadOnly = false;
                this.btnRemotePath.Visibility = Visibility.Visible;
                this.txtRemotePath.Text = string.Empty;
            }
        }

        //  Ocurrs when changes remote path
        private void txtRemotePath_TextChanged( object sender, System.Windows.Controls.TextChangedEventArgs e )
        {
            this.CompareRemotePath();
        }

        //  Ocurrs when changes share folder name.
        private void txtSharedFolderName_TextChanged( object sender, System.Windows.Controls.TextChangedEventArgs e )
        {
            // Keeps the remote path in step while the share name is typed, but only for the
            // new-share option and only when a computer name is known.
            if ( !string.IsNullOrEmpty( this._WizardData.ComputerName ) && this.rbShareFolder.IsChecked == true )
            {
                this.txtRemotePath.Text = "\\\\" + this._WizardData.ComputerName + "\\" + this.txtSharedFolderName.Text;
            }
        }

        //  Ocurrs when the button for select remote folder was clicked
        private void btnRemotePath_Click( object sender, System.Windows.RoutedEventArgs e )
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            folderBrowserDialog.Description = _LanguageManager.GetStringResource( "FolderPathWindow_SelectFolder" );
            folderBrowserDialog.RootFolder = Environment.SpecialFolder.Desktop;

            string remotePath = this.txtRemotePath.Text;
            // The dialog opens at the current remote path only when that path exists and starts,
            // case-sensitively, with this computer's UNC root. Otherwise it starts at the Desktop
            // root.
            string initialPath = "\\\\" + this._WizardData.ComputerName;
            if ( !string.IsNullOrEmpty( remotePath ) && remotePath.StartsWith( initialPath ) )
            {
                DirectoryInfo dir = new DirectoryInfo( remotePath );
                if ( dir.Exists )
                {
                    folderBrowserDialog.SelectedPath = remotePath;
                }
            }

            System.Windows.Forms.DialogResult dialogResult = folderBrowserDialog.ShowDialog();

            if ( dialogResult == System.Windows.Forms.DialogResult.OK )
            {
                // A browsed folder must pass the same check used by Next. A local path such as
                // C:\Data is rejected because it lacks the leading \\.
                if ( this.ValidateRemoteFolderPath( folderBrowserDialog.SelectedPath ) )
                {
                    this.txtRemotePath.Text = folderBrowserDialog.SelectedPath;
                }
                else
                {
                    MessageBox.Show( _LanguageManager.GetStringResource( "FolderPathWindow_RemoteFolderPathIncorrect" ),
                                    _LanguageManager.GetStringResource( "FolderPathWindow_Warning" ),
                                    MessageBoxButton.OK, MessageBoxImage.Hand );
                }
            }
        }

        /// <summary>
        /// Returns true only for an existing UNC path whose host segment equals
        /// Environment.MachineName, ignoring case. Example: for \\PC01\Data on machine pc01,
        /// IndexOf from index 2 finds the separator at 6, and Substring(2, 4) gives PC01, which
        /// matches.
        /// </summary>
        private bool ValidateRemoteFolderPath( String remoteFolderPath )
        {
            bool result = remoteFolderPath.StartsWith( @"\\" );

            if ( result )
            {
                //  Check if directory exists.
                DirectoryInfo dir = new DirectoryInfo( remoteFolderPath );
                // Existence is checked before the host comparison, so an existing share on another
                // machine still fails at the next step.
                result = dir.Exists;
            }

            if ( result )
            {
                //  check if shared unc is equals with localhost
                int startInitialPath = 2; // the path starts with "\\"
                int endInitialPath = remoteFolderPath.IndexOf( @"\", startInitialPath );
                result = endInitialPath != -1;  // UNC contains a separator after the computer name
                if ( result )
                {
                    string computerName = remoteFolderPath.Substring( startInitialPath, endInitialPath - startInitialPath );
                    result = string.Compare( computerName, Environment.MachineName, true ) == 0;
                }
            }

            return result;
        }

        /// <summary>
        /// Creates a share of localFolderPath through the WMI Win32_Share Create method, with a
        /// DACL holding one ACE for the Everyone SID. It then adds an inheriting Modify rule for
        /// Everyone to the folder's own ACL. Any exception makes it return false.
        /// </summary>
        private bool ShareFolder( string localFolderPath, string remoteFolderName, string folderDescription )
        {
            //  Share result
            bool resultShare = true;

            try
            {
                // Create the trustee for Everyone
                SecurityIdentifier everyoneSID = new SecurityIdentifier( WellKnownSidType.WorldSid, null );
                // Win32_Trustee is given both the translated account name and the raw SID bytes,
                // written into a buffer sized by BinaryLength.
                NTAccount everyoneAccount = (NTAccount) everyoneSID.Translate( typeof( NTAccount ) );
                byte[] binaryForm = new byte[everyoneSID.BinaryLength];
                everyoneSID.GetBinaryForm( binaryForm, 0 );

                ManagementObject managementTrustee = new ManagementClass( new ManagementPath( "Win32_Trustee" ), null );
                managementTrustee["Name"] = everyoneAccount.Value;
                managementTrustee["SID"] = binaryForm;

                // Create an ACE for Everyone with change rights (read, write, delete), not full control
                ManagementObject managementAce = new ManagementClass( new ManagementPath( "Win32_Ace" ), null );
                managementAce["AccessMask"] = 1245631;
                // Both inherit flags make the ACE apply to files and subfolders beneath the shared
                // folder.
                managementAce["AceFlags"] = AceFlags.ObjectInherit | AceFlags.ContainerInherit;
                managementAce["AceType"] = AceType.AccessAllowed;
                managementAce["Trustee"] = managementTrustee;

                //  Build a new Security Descriptor and associate it with the previously built ACE
                ManagementObject managementSecurityDescriptor = new ManagementClass( new ManagementPath( "Win32_SecurityDescriptor" ), null );
                managementSecurityDescriptor["ControlFlags"] = 4;
                // DACL takes an array, here with a single entry.
                managementSecurityDescriptor["DACL"] = new object[] { managementAce };

                //  Remote folder sharing
                ManagementClass managementClass = new ManagementClass( "win32_share" );
                ManagementBaseObject inParams = managementClass.GetMethodParameters( "Create" );
                inParams["Description"] = folderDescription;
                inParams["Name"] = remoteFolderName;
                inParams["Path"] = localFolderPath;
                inParams["Type"] = 0; //Disk Drive
                inParams["MaximumAllowed"] = null;
                inParams["Password"] = null;
                inParams["Access"] = managementSecurityDescriptor;

                ManagementBaseObject managementBaseObject = managementClass.InvokeMethod( "Create", inParams, null );

                // ReturnValue is unboxed straight to uint. Both 0 and 22 count as success, so the
                // disk permissions below are applied in either case.
                uint ret = (uint) managementBaseObject.Properties["ReturnValue"].Value;
                resultShare = ret == 0 || ret == 22;

                // If the ACL update below throws, the catch turns the result to false even though
                // the share call already reported success.
                if ( resultShare )
                {
                    //  Assign permissions in the disk.
                    DirectorySecurity directorySecurity = System.IO.Directory.GetAccessControl( localFolderPath,
                        AccessControlSections.All );
                    // The new rule is added to the descriptor read from disk, and the whole
                    // descriptor is then written back by SetAccessControl.
                    directorySecurity.AddAccessRule( new FileSystemAccessRule( everyoneSID, FileSystemRights.Modify,
                        InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                        PropagationFlags.None, AccessControlType.Allow ) );
                    System.IO.Directory.SetAccessControl( localFolderPath, directorySecurity );
                }
            }
            catch ( System.Exception )
            {
                resultShare = false;
            }

            return resultShare;
        }

        /// <summary>
        /// Shows exactly one of the two labels, comparing the remote path with the import path
        /// while ignoring case. Two empty texts count as the same.
        /// </summary>
        private void CompareRemotePath()
        {
            if ( string.Compare( this.txtRemotePath.Text, this.txtMdbRemotePath.Text, true ) == 0 )
            {
                this.lblRemotePathSame.Visibility = Visibility.Visible;
                this.lblRemotePathDifferent.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.lblRemotePathSame.Visibility = Visibility.Collapsed;
                this.lblRemotePathDifferent.Visibility = Visibility.Visible;
            }
        }
    }
}
