/*
 * Final, read-only step of the Access import wizard, showing the original import folders beside
 * the chosen server, database, new paths and computer name. Next marks the wizard finished and
 * Cancel marks it cancelled. Both return the page's copy of the wizard data to the last page,
 * while Back goes to the previous step without changing anything.
 */
using System.Windows;
using System.Windows.Controls;

using WpfControls;
using BellarioMultiLanguages;

namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for WizardMdbImportPageResult.xaml
    /// </summary>
    public partial class WizardMdbImportPageResult : Page
    {
        private LanguageManager _LanguageManager;
        private WizardDatabaseFolderData _WizardData;

        public WizardMdbImportPageResult(WizardDatabaseFolderData wizardData)
        {
            InitializeComponent();

            _LanguageManager = new LanguageManager(this.Resources);

            // A copy built from the data passed in; this copy is the one returned on Next or
            // Cancel.
            _WizardData = new WizardDatabaseFolderData(wizardData);

            txtMdbLocalPath.Text = _WizardData.ImportLocalPath;
            txtMdbRemotePath.Text = _WizardData.ImportRemotePath;
            // visualizzo i nuovi campi
            txtServerName.Text = _WizardData.ServerName;
            txtDatabaseName.Text = _WizardData.DatabaseName;

            txtLocalPath.Text = _WizardData.LocalPath;
            txtRemotePath.Text = _WizardData.RemotePath;

            txtComputerName.Text = _WizardData.ComputerName;
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // Only this button sets Finished; Back leaves the state untouched.
            _WizardData.WizardState = WizardResult.Finished;
            this.NavigationService.Navigate(null, _WizardData); // null: go to last page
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
    }
}
