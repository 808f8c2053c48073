/*
 * First wizard page, letting the user choose between creating a new empty database and importing
 * one, then handing the wizard data to the matching next page. The constructor fills the server
 * and database name fields and pre-selects a radio button from EditType. Next records the chosen
 * EditType before navigating. Cancel marks the state Cancelled and navigates with the data as
 * extra state.
 */
using System.Windows;
using System.Windows.Controls;
using BellarioMultiLanguages;

namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for WizardCreationDatabasePage.xaml
    /// </summary>
    public partial class WizardCreationDatabasePage : Page
    {
        private LanguageManager _LanguageManager = null;
        private WizardDatabaseFolderData _WizardData;
        public WizardCreationDatabasePage(WizardDatabaseFolderData wizardData)
        {
            InitializeComponent();

            _LanguageManager = new LanguageManager(Resources);
            
            _WizardData = new WizardDatabaseFolderData(wizardData);
            txtServerName.Text = _WizardData.ServerName;
            txtDatabaseName.Text = _WizardData.DatabaseName;
            if( _WizardData.EditType == WizardEditType.Create )
            {
                rbNewEmptyDatabase.IsChecked = true;
            }
            else if (_WizardData.EditType == WizardEditType.Import)
            {
                rbImportDatabaseFromMdb.IsChecked = true;
            }

            // Back is hidden and its click handler is empty, so this page offers no way to go
            // backward.
            btnBack.Visibility = Visibility.Hidden;
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            WizardDatabaseFolderPage1 nextPage;
            // If neither radio button is checked, neither branch runs and the page stays where it
            // is.
            if (rbNewEmptyDatabase.IsChecked.HasValue && rbNewEmptyDatabase.IsChecked.Value == true)
            {
                _WizardData.EditType = WizardEditType.Create;
                nextPage = new WizardDatabaseFolderPage1(_WizardData);
                this.NavigationService.Navigate(nextPage);
            }
            else if (rbImportDatabaseFromMdb.IsChecked.HasValue && rbImportDatabaseFromMdb.IsChecked.Value == true)
            {
                _WizardData.EditType = WizardEditType.Import;
                WizardMdbImportPage1 importPage;
                importPage = new WizardMdbImportPage1(_WizardData);
                this.NavigationService.Navigate(importPage);
            }
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // WizardState is set before navigating, so whatever handles this navigation finds
            // Cancelled in the data it receives.
            _WizardData.WizardState = WizardResult.Cancelled;
            NavigationService.Navigate(null, _WizardData); //Close the Window
        }

    }
}
