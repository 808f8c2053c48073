/*
 * Hosts the database folder wizard pages and holds their result. On load it opens the first page
 * chosen by the edit type. Afterwards it watches every navigation, and one carrying wizard data
 * whose state is Cancelled or Finished replaces the stored data and closes the window, so the
 * caller reads the outcome from WizardData.
 */
namespace ArchiveWpf
{
    using System.Windows;
    using System.Windows.Navigation;

    /// <summary>
    /// Interaction logic for WizardDatabaseFolderWindow.xaml
    /// </summary>
    public partial class WizardDatabaseFolderWindow : NavigationWindow
    {
        private WizardDatabaseFolderData _WizardData;
        public WizardDatabaseFolderData WizardData
        {
            get
            {
                return _WizardData;
            }
            set
            {
                _WizardData = value;
            }
        }

        public WizardDatabaseFolderWindow(WizardDatabaseFolderData wizardData)
        {
            this.InitializeComponent();

            // Recupero i dati passati
            _WizardData = new WizardDatabaseFolderData(wizardData);
        }

        private void NavigationWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Create and Import start at the creation page and Update at folder page 1; any other
            // edit type navigates nowhere and leaves the window empty.
            switch (_WizardData.EditType)
            {
                // Si tratta di creazione o di importazione
                case WizardEditType.Create:
                case WizardEditType.Import:
                    {
                        WizardCreationDatabasePage wizardPage = new WizardCreationDatabasePage(_WizardData);
                        this.NavigationService.Navigate(wizardPage);
                        break;
                    }

                case WizardEditType.Update:
                    {
                        WizardDatabaseFolderPage1 wizardPage = new WizardDatabaseFolderPage1(_WizardData);
                        this.NavigationService.Navigate(wizardPage);
                        break;
                    }
            }
        }

        private void NavigationWindow_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            // Ordinary page-to-page navigations pass no extra data and are left alone.
            if (e.ExtraData == null)
            {
                return;
            }

            if (e.ExtraData is WizardDatabaseFolderData)
            {
                WizardDatabaseFolderData wizardData = (WizardDatabaseFolderData)e.ExtraData;

                // Data in any other state is ignored and the navigation proceeds.
                if (wizardData.WizardState == WizardResult.Cancelled ||
                    wizardData.WizardState == WizardResult.Finished)
                {
                    _WizardData = new WizardDatabaseFolderData(wizardData);

                    this.Close();
                }
            }
        }
    }
}
