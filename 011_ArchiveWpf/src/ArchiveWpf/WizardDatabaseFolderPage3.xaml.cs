/*
 * Implements a wizard page where the user decides whether the local database folder is offered on
 * the network, and where the UNC path other machines will use is set. The constructor fills the
 * controls from the wizard data, and the radio-button handler chooses which panel is shown: a
 * share name to create, or an existing remote path. On Next, the page either creates a share
 * through WMI and grants Everyone modify rights, or checks that the typed or browsed UNC path
 * exists on this machine. Only after that does it store IsSharing and RemotePath and move to the
 * result page. If share creation fails, the page opens Explorer on the folder so the user can
 * share it by hand, then asks for the resulting path.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Management;
using ArchiveDB;
using BellarioMultiLanguages;

namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for WizardDatabaseFolderPage3.xaml
    /// </summary>
    public partial class WizardDatabaseFolderPage3
    {
        /// <summary>
        /// Built from this page's Resources; every title and message shown here is looked up
        /// through it by key.
        /// </summary>
        private LanguageManager _LanguageManager;
        /// <summary>
        /// The page's own wizard state, which Next hands on to the result page and Cancel returns.
        /// </summary>
        private WizardDatabaseFolderData _WizardData;

        public WizardDatabaseFolderPage3(WizardDatabaseFolderData wizardData)
        {
            InitializeComponent();

            _LanguageManager = new LanguageManager(Resources);

            // Works on a new WizardDatabaseFolderData built from the one passed in, and all later
            // changes on this page go to this instance.
            _WizardData = new WizardDatabaseFolderData(wizardData);
            txtServerName.Text = _WizardData.ServerName;
            txtDatabaseName.Text = _WizardData.DatabaseName;
            txtLocalPath.Text = _WizardData.LocalPath;
            txtRemotePath.Text = _WizardData.RemotePath;

            if (_WizardData.IsSharing)
                rbShareFolder.IsChecked = true;
            else
                rbNoShareFolder.IsChecked = true;

            // The share-name panel starts collapsed in both branches and only appears through
            // rbShareFolder_Changed. The remote-path panel is shown only when a path was already
            // stored.
            if (string.IsNullOrEmpty(_WizardData.RemotePath))
            {
                spSharedFolderName.Visibility = Visibility.Collapsed;
                spRemotePath.Visibility = Visibility.Collapsed;
            }
            else
            {
                spSharedFolderName.Visibility = Visibility.Collapsed;
                spRemotePath.Visibility = Visibility.Visible;
            }
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            bool proceed = true;

            // IsChecked is a nullable bool, so comparing with true treats an undetermined state as
            // not checked.
            if (rbShareFolder.IsChecked == true)
            {
                // An empty remote path means a new share is to be created from the share-name
                // field; otherwise the path the user entered is validated.
                if (string.IsNullOrEmpty(txtRemotePath.Text))
                {
                    proceed = !string.IsNullOrEmpty(txtSharedFolderName.Text);
                    if (!proceed)
                        System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("FolderPathWindow_RemoteFolderNameIncorrect"),
                            _LanguageManager.GetStringResource("FolderPathWindow_Warning"),
                            MessageBoxButton.OK, MessageBoxImage.Error);

                    if (proceed)
                    {
                        // The share is created with an empty description.
                        proceed = ShareFolder(txtLocalPath.Text, txtSharedFolderName.Text, string.Empty);

                        if (!proceed)
                        {
                            // Swapping to the remote-path panel means the next click on Next takes
                            // the validation branch, which checks a path the user has shared
                            // manually.
                            spSharedFolderName.Visibility = Visibility.Collapsed;
                            spRemotePath.Visibility = Visibility.Visible;

                            // The /select switch opens Explorer with the local folder highlighted.
                            System.Diagnostics.Process.Start("explorer.exe", "/select," + @txtLocalPath.Text);
                            System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("FolderPathWindow_ShareFolderManuallyWarning"),
                                _LanguageManager.GetStringResource("FolderPathWindow_Warning"),
                                MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }

                    // Builds the UNC path from the computer name and share name: ComputerName PC1
                    // and share Data give \\PC1\Data. This path does not go through
                    // ValidateRemoteFolderPath.
                    if (proceed)
                        txtRemotePath.Text = "\\\\" + _WizardData.ComputerName + "\\" + txtSharedFolderName.Text;
                }
                else
                {
                    proceed = ValidateRemoteFolderPath(txtRemotePath.Text);
                    if (!proceed)
                        System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("FolderPathWindow_RemoteFolderPathIncorrect"),
                            _LanguageManager.GetStringResource("FolderPathWindow_Warning"),
                            MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            else
            {
                // When not sharing, the remote path is cleared so an empty RemotePath is stored.
                txtRemotePath.Text = string.Empty;
            }

            // Nothing is written to _WizardData until every check on this page has passed.
            if (proceed)
            {
                if (rbShareFolder.IsChecked == true)
                    _WizardData.IsSharing = true;
                else
                    _WizardData.IsSharing = false;

                _WizardData.RemotePath = txtRemotePath.Text;

                WizardDatabaseFolderPageResult wizardPageResult = new WizardDatabaseFolderPageResult(_WizardData);
                NavigationService.Navigate(wizardPageResult);
            }
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            // Returns to the previous page; choices made here are not saved into _WizardData
            // before leaving.
            NavigationService.GoBack();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Marks the wizard as cancelled and navigates to no content, passing the wizard data
            // as the navigation state.
            _WizardData.WizardState = WizardResult.Cancelled;
            NavigationService.Navigate(null, _WizardData);
        }

        private void rbShareFolder_Changed(object sender, RoutedEventArgs e)
        {
            if (rbShareFolder.IsChecked == true)
            {
                // Tests the stored RemotePath, not the text box. With no stored path, the share
                // name is proposed from the last segment of the local path: C:\Archive\Db gives
                // Db.
                if (string.IsNullOrEmpty(_WizardData.RemotePath))
                {
                    txtSharedFolderName.Text = Path.GetFileName(txtLocalPath.Text);
                    spSharedFolderName.Visibility = Visibility.Visible;
                    spRemotePath.Visibility = Visibility.Collapsed;
                }
                else
                {
                    spSharedFolderName.Visibility = Visibility.Collapsed;
                    spRemotePath.Visibility = Visibility.Visible;
                }
            }
            else if (rbNoShareFolder.IsChecked == true)
            {
                // Not sharing hides both inputs; btnNext_Click then clears the remote path.
                spSharedFolderName.Visibility = Visibility.Collapsed;
                spRemotePath.Visibility = Visibility.Collapsed;
            }
        }

        private void btnRemotePath_Click(object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = _LanguageManager.GetStringResource("FolderPathWindow_SelectFolder");
            folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.Desktop;

            string remoteFolderPath = txtRemotePath.Text;
            // The current text is used as the dialog's starting selection only if it begins with
            // \\ComputerName and the directory exists; otherwise the dialog opens at the Desktop
            // root.
            string initialDirectoryFolderPath = @"\\" + _WizardData.ComputerName;

            bool proceed = ((!string.IsNullOrEmpty(remoteFolderPath)) && (remoteFolderPath.StartsWith(initialDirectoryFolderPath)));

            if (proceed)
            {
                DirectoryInfo remoteDirectoryInfo = new DirectoryInfo(@remoteFolderPath);
                proceed = remoteDirectoryInfo.Exists;
            }

            if (proceed)
                folderBrowserDialog.SelectedPath = remoteFolderPath;

            DialogResult dialogResult = folderBrowserDialog.ShowDialog();
            // Cancelling the dialog leaves the text box unchanged.
            proceed = (dialogResult == DialogResult.OK);

            if (proceed)
            {
                // A browsed folder must pass the same check as a typed path before it replaces the
                // text box.
                proceed = ValidateRemoteFolderPath(folderBrowserDialog.SelectedPath);
                if (proceed)
                    txtRemotePath.Text = folderBrowserDialog.SelectedPath;
                else
                    System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("FolderPathWindow_RemoteFolderPathIncorrect"),
                        _LanguageManager.GetStringResource("FolderPathWindow_Warning"),
                        MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Returns true only if the path starts with two backslashes, the directory exists, and the
        /// server segment matches Environment.MachineName ignoring case. For \\PC1\Data, the next
        /// backslash after index 2 is at index 5, so the server segment is PC1.
        /// </summary>
        private bool ValidateRemoteFolderPath(string remoteFolderPath)
        {
            bool proceed = remoteFolderPath.StartsWith("\\\\");
            // verify it exists
            if (proceed)
            {
                DirectoryInfo remoteDirectoryInfo = new DirectoryInfo(@remoteFolderPath);
                proceed = remoteDirectoryInfo.Exists;
            }
            // verify is on the same computer
            if (proceed)
            {
                int finalIndexDomainSignPosition = remoteFolderPath.IndexOf("\\", 2);
                // A bare \\Server with no following backslash fails here.
                proceed = (finalIndexDomainSignPosition != -1);
                if (proceed)
                {
                    string domainName = remoteFolderPath.Substring(2, finalIndexDomainSignPosition - 2);
                    proceed = (string.Compare(domainName, System.Environment.MachineName, true) == 0);
                }
            }

            return proceed;
        }

        // Share the folder and set permissions for the "Everyone" account so that everybody can open and write on it,
        // but not change its permissions or take its ownership
        private bool ShareFolder(string localFolderPath, string remoteFolderName, string folderDescription) 
        {
            // Starts true and becomes false if WMI reports an error code or any step throws.
            bool proceed = true;

            try
            {
                // create the new share with the name and local path given as parameters to the function
                SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                // Uses the well-known World SID and serialises it to bytes, because Win32_Trustee
                // takes the SID as a byte array.
                byte[] sidArray = new byte[sid.BinaryLength]; sid.GetBinaryForm(sidArray, 0);

                ManagementObject userName = new ManagementClass(new ManagementPath("Win32_Trustee"), null);
                userName["Name"] = "Everyone";
                userName["SID"] = sidArray;

                // A single allow ACE for that trustee, inherited by files and subfolders.
                ManagementObject share = new ManagementClass(new ManagementPath("Win32_Ace"), null);
                share["AccessMask"] = 1245631; // change (read, write, delete), not full control
                share["AceFlags"] = AceFlags.ObjectInherit | AceFlags.ContainerInherit;
                share["AceType"] = AceType.AccessAllowed;
                share["Trustee"] = userName;

                ManagementObject securityDesriptor = new ManagementClass(new ManagementPath("Win32_SecurityDescriptor"), null);
                securityDesriptor["ControlFlags"] = 4; //SE_DACL_PRESENT 
                // The DACL holds only the one ACE, so the share grants access to Everyone and to
                // no other account.
                securityDesriptor["DACL"] = new object[] { share };

                // Create is called on the Win32_Share class itself to add a new share.
                ManagementClass managementClass = new ManagementClass("win32_share");
                ManagementBaseObject methodParameters = managementClass.GetMethodParameters("Create");
                methodParameters["Description"] = folderDescription;
                methodParameters["Name"] = remoteFolderName; // name for specifying the share from now on;
                methodParameters["Path"] = localFolderPath; // local path that will be shared;
                methodParameters["Type"] = 0x0; // FileShare;
                // Null leaves the connection limit and the password unset for the share.
                methodParameters["MaximumAllowed"] = null;
                methodParameters["Password"] = null;
                methodParameters["Access"] = securityDesriptor;
                ManagementBaseObject managementBaseObject = managementClass.InvokeMethod("Create", methodParameters, null);

                // ReturnValue arrives boxed and is unboxed as uint.
                uint returnValue = (uint)managementBaseObject.Properties["ReturnValue"].Value;

                // https://msdn.microsoft.com/en-us/library/aa389393.aspx
                // 00000 : Success.
                // 22 : Duplicate share.
                proceed = ((returnValue == 0) || (returnValue == 22));

                // apply writing permissions on folder
                if (proceed)
                {
                    // Share permissions and NTFS permissions are separate, so the folder's own ACL
                    // also needs a Modify rule for the same SID before Everyone can write files.
                    // The full ACL is read, extended and written back.
                    DirectorySecurity localFolderDirectorySecurity = Directory.GetAccessControl(@localFolderPath,
                        AccessControlSections.All);

                    localFolderDirectorySecurity.AddAccessRule(new FileSystemAccessRule(sid,
                        FileSystemRights.Modify, (InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit),
                        PropagationFlags.None, AccessControlType.Allow));

                    Directory.SetAccessControl(@localFolderPath, localFolderDirectorySecurity);
                }
            }
            catch (Exception)
            {
                // Any exception, including missing rights to create shares or change the ACL,
                // reports failure, which triggers the manual-sharing path in btnNext_Click.
                proceed = false;
            }

            return proceed;
        }
    }
}
