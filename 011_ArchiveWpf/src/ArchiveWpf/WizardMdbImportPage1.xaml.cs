/*
 * First step of the Archive.mdb import: the user picks the file and a language, and
 * ImportMdbConfigurationSettings fills the import fields of the wizard data from them. The page
 * then shows file path, language, local and remote folder from that data. Next requires file path,
 * language and local folder to be non-empty and branches on the file path: a UNC path marks the
 * folder as remote and goes to import page 4, anything else marks it local and goes to page 2.
 * Cancel hands the data to the host window through navigation extra data.
 */
namespace ArchiveWpf
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public partial class WizardMdbImportPage1 : Page
    {
        private BellarioMultiLanguages.LanguageManager _LanguageManager;
        private WizardDatabaseFolderData _WizardData;

        public WizardMdbImportPage1(WizardDatabaseFolderData wizardData)
        {
            this.InitializeComponent();

            // Inizializo il gestore dei Label per il multilinguaggio
            _LanguageManager = new BellarioMultiLanguages.LanguageManager(this.Resources);

            // Inizializzo i dati del wizard
            _WizardData = new WizardDatabaseFolderData(wizardData);

            // Visualizzo i dati
            this.txtServerName.Text = _WizardData.ServerName;
            this.txtDatabaseName.Text = _WizardData.DatabaseName;
            // The language row and the info panel stay hidden until a file has been imported
            // successfully.
            this.lblLanguage.Visibility = System.Windows.Visibility.Hidden;
            this.txtLanguage.Visibility = System.Windows.Visibility.Hidden;
            this.spInfo.Visibility = System.Windows.Visibility.Hidden;
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // Valorizzo i valori dell'importazione locale
            bool boolResult = !string.IsNullOrEmpty(this.txtMdbFilePath.Text) &&
                          !string.IsNullOrEmpty(this.txtLanguage.Text) &&
                          !string.IsNullOrEmpty(this.txtMdbLocalPath.Text);
            if (boolResult)
            {
                _WizardData.ImportMdbFilePath = this.txtMdbFilePath.Text;
                _WizardData.ImportLanguage = this.txtLanguage.Text;
                _WizardData.ImportLocalPath = this.txtMdbLocalPath.Text;
                _WizardData.ImportRemotePath = this.txtMdbRemotePath.Text;

                // Controllo se si tratta di un Mdb Remoto oppure locale
                if (_WizardData.ImportMdbFilePath.StartsWith(@"\\"))
                {
                    _WizardData.IsLocalFolder = false;

                    // Avanzo alla pagina successiva passando tutti i parametri
                    WizardMdbImportPage4 wizardPage = new WizardMdbImportPage4(_WizardData);

                    this.NavigationService.Navigate(wizardPage);
                }
                else
                {
                    _WizardData.IsLocalFolder = true;

                    // Avanzo alla pagina successiva passando tutti i parametri
                    WizardMdbImportPage2 wizardPage = new WizardMdbImportPage2(_WizardData);

                    this.NavigationService.Navigate(wizardPage);
                }
            }
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.GoBack();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            _WizardData.WizardState = WizardResult.Cancelled;

            // Navigating to no content passes the data as extra data; the host window sees
            // Cancelled and closes.
            this.NavigationService.Navigate(null, _WizardData);
        }

        private void btnMdbFilePath_Click(object sender, RoutedEventArgs e)
        {
            bool boolResult = true;
            string strMessage = string.Empty;
            string strMdbFilePath = string.Empty;
            string strLanguage = string.Empty;

            //////////////////////////////
            // Selezionare percorso mdb //
            //////////////////////////////
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Multiselect = false;

            // The filter admits only files named exactly Archive.mdb.
            openFileDialog.Filter = "Archive File (Archive.mdb)|Archive.mdb";

            // Each step runs only if the one before succeeded: file chosen, then language chosen,
            // then import.
            boolResult = (openFileDialog.ShowDialog() == true);
            if (boolResult)
            {
                //////////////////////////
                // Selezionare lingua   //
                //////////////////////////
                SelectLanguageWindow selectLanguageWindow = new SelectLanguageWindow();
                selectLanguageWindow.Owner = System.Windows.Application.Current.MainWindow;

                boolResult = (selectLanguageWindow.ShowDialog() == true);
                if (boolResult)
                {
                    strLanguage = selectLanguageWindow.SelectedLanguage;
                }
            }

            // Se non si sono verificati errori allora eseguo l'importazione del mdb selezionato.
            if (boolResult)
            {
                strMdbFilePath = openFileDialog.FileName;

                // The import reports failure by returning false and may give a message to show.
                boolResult = _WizardData.ImportMdbConfigurationSettings(strMdbFilePath, strLanguage, out strMessage);
            }

            // On success the fields are filled from the wizard data, not from the dialogs, so they
            // show what the import stored.
            if (boolResult)
            {
                this.txtMdbFilePath.Text = _WizardData.ImportMdbFilePath;
                this.txtLanguage.Text = _WizardData.ImportLanguage;
                this.txtMdbLocalPath.Text = _WizardData.ImportLocalPath;
                this.txtMdbRemotePath.Text = _WizardData.ImportRemotePath;

                this.lblLanguage.Visibility = System.Windows.Visibility.Visible;
                this.txtLanguage.Visibility = System.Windows.Visibility.Visible;
                this.spInfo.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // Any failure, including cancelling the file or language dialog, clears the fields
                // and hides the language row, so an earlier selection is lost and Next will do
                // nothing.
                this.txtMdbFilePath.Text = string.Empty;
                this.txtLanguage.Text = string.Empty;
                this.txtMdbLocalPath.Text = string.Empty;
                this.txtMdbRemotePath.Text = string.Empty;

                this.lblLanguage.Visibility = System.Windows.Visibility.Hidden;
                this.txtLanguage.Visibility = System.Windows.Visibility.Hidden;
                this.spInfo.Visibility = System.Windows.Visibility.Hidden;

                // Visualizzo un messaggio di errore
                if (!string.IsNullOrEmpty(strMessage))
                {
                    System.Windows.MessageBox.Show(strMessage,
                                    _LanguageManager.GetStringResource("ArchivePage_Warning"),
                                    System.Windows.MessageBoxButton.OK,
                                    System.Windows.MessageBoxImage.Hand);
                }
            }
        }
    }
}
