/*
 * Runs the wizard's first step, where the user picks a local or a remote database folder, and
 * branches on that choice. A local folder continues to the local-path page (page 2), while a
 * remote folder skips straight to page 4. The page keeps its own WizardDatabaseFolderData, built
 * from the one it receives, and passes that instance forward.
 */
using System.Windows;
using System.Windows.Controls;
using ArchiveDB;
using BellarioMultiLanguages;

namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for WizardDatabaseFolderPage1.xaml
    /// </summary>
    public partial class WizardDatabaseFolderPage1
    {
        private LanguageManager _LanguageManager;
        private WizardDatabaseFolderData _WizardData;

        public WizardDatabaseFolderPage1(WizardDatabaseFolderData wizardData)
        {
            InitializeComponent();

            _LanguageManager = new LanguageManager(Resources);

            _WizardData = new WizardDatabaseFolderData(wizardData);

            txtServerName.Text = _WizardData.ServerName;
            txtDatabaseName.Text = _WizardData.DatabaseName;

            // Preselects the radio button that matches the stored choice, so coming back to this
            // page keeps the earlier answer; exactly one button ends up checked.
            if (_WizardData.IsLocalFolder)
                rbLocalFolder.IsChecked = true;
            else
                rbRemoteFolder.IsChecked = true;
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, hence the comparison with true; if neither button is
            // checked, Next does nothing.
            if (rbLocalFolder.IsChecked == true)
            {
                _WizardData.IsLocalFolder = true;

                WizardDatabaseFolderPage2 wizardPage2 = new WizardDatabaseFolderPage2(_WizardData);
                NavigationService.Navigate(wizardPage2);
            }
            else if (rbRemoteFolder.IsChecked == true)
            {
                _WizardData.IsLocalFolder = false;

                WizardDatabaseFolderPage4 wizardPage4 = new WizardDatabaseFolderPage4(_WizardData);
                NavigationService.Navigate(wizardPage4);
            }
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel records the Cancelled state and navigates to a null target, carrying the data
            // as extra navigation state so the code handling navigation can read the result.
            _WizardData.WizardState = WizardResult.Cancelled;
            NavigationService.Navigate(null, _WizardData);
        }
    }
}
