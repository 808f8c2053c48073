/*
 * Last wizard page: it shows server, database, local and remote folder and computer name from its
 * own instance of the wizard data, and ends the wizard. Finish and Cancel set the final state and
 * navigate to no content with the data as extra data, which the host window's Navigating handler
 * picks up before closing; Back returns to the previous page.
 */
namespace ArchiveWpf
{
    using System.Windows;
    using System.Windows.Controls;

    public partial class WizardDatabaseFolderPageResult : Page
    {
        private BellarioMultiLanguages.LanguageManager _LanguageManager;
        private WizardDatabaseFolderData _WizardData;

        public WizardDatabaseFolderPageResult(WizardDatabaseFolderData wizardData)
        {
            this.InitializeComponent();

            // Inizializo il gestore dei Label per il multilinguaggio
            _LanguageManager = new BellarioMultiLanguages.LanguageManager(this.Resources);

            // Inizializzo i dati del wizard
            _WizardData = new WizardDatabaseFolderData(wizardData);

            // Visualizzo i dati
            this.txtServerName.Text = _WizardData.ServerName;
            this.txtDatabaseName.Text = _WizardData.DatabaseName;
            this.txtLocalPath.Text = _WizardData.LocalPath;
            this.txtRemotePath.Text = _WizardData.RemotePath;
            this.txtComputerName.Text = _WizardData.ComputerName;
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // Finished is one of the two states that make the host window keep this data and
            // close.
            _WizardData.WizardState = WizardResult.Finished;

            this.NavigationService.Navigate(null, _WizardData);
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.GoBack();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            _WizardData.WizardState = WizardResult.Cancelled;

            this.NavigationService.Navigate(null, _WizardData);
        }
    }
}
