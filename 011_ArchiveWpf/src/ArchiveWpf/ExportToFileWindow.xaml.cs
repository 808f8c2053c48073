using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.IO;
using MySql.Data.MySqlClient;
using M3XmlDataManager;
using ThreadListR;
using EmbroideryRequest;
using BasicCommonR;
using FocusDataR;
using FocusPrintForms;
using M3DeviceR;
using CataloguePrint;
using M3BrowserR;
using Embro_Functions_R;
using BellarioMultiLanguages;
using PpStateR;
using DeclareR;
using WpfControls;


namespace ArchiveWpf
{
    /// <summary>
    /// Logica di interazione per ExportToFileWindow.xaml
    /// </summary>
    public partial class ExportToFileWindow : Window
    {
        #region DataMember

        //Lista per la memorizzazione del percorso completo dei file da esportare
        List<string> _FilePathsToExport = null;

        //memorizzo un riferimento all'ogg EmbrReq che mi è stato passato
        EmbroideryRequest.EmbrRequest _EmbrReq = null;

        //gestione multilinguismo
        BellarioMultiLanguages.LanguageManager _LanguageManager = null;

        #endregion




        #region Costruttore

        /// <summary>
        /// Parametri passati per riferimento
        /// </summary>
        /// <param name="embrReq">memorizzo un riferimento all'ogg EmbrReq creato dalla Dispatcher</param>
        /// <param name="filePathsToExport">percorsi completi dei file da esportare</param>
        public ExportToFileWindow(ref EmbrRequest embrReq, ref List<string> filePathsToExport)
        {
            //inizializzo i componenti
            InitializeComponent();

            //gestione multilinguismo
            _LanguageManager = new BellarioMultiLanguages.LanguageManager(Resources);

            //memorizzo un riferimento all'ogg EmbrReq che mi è stato passato
            _EmbrReq = embrReq;

            //memorizzo i percorsi completi dei file da esportare
            _FilePathsToExport = filePathsToExport;

            //carico la lista dei file formats
            LoadFileFormatsList();

            //carico la lista dei file da esportare
            LoadFilesToExportList();
        }


        #endregion




        #region Eventi

        /// <summary>
        /// Changing the folder rebuilds the grid, because destination names stay empty until both a
        /// folder and a format are set; any names the user edited by hand are lost.
        /// </summary>
        private void btnChangeExportPath_Click(object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog MyDlg = new FolderBrowserDialog();
            DialogResult Result = MyDlg.ShowDialog();

            if (Result == System.Windows.Forms.DialogResult.OK)
            {
                //imposto la nuova cartella di export
                txtExportPath.Text = MyDlg.SelectedPath;

                //aggiorno la lista dei file da esportare
                LoadFilesToExportList();
            }
        }


        private void btnFileFormatsRefresh_Click(object sender, RoutedEventArgs e)
        {
            //ricarico la lista dei file formats da esportare
            LoadFileFormatsList();
        }


        /// <summary>
        /// Picking another format rebuilds every destination name with the new extension, and this
        /// also throws away any manual renames.
        /// </summary>
        private void lstFileFormats_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //ricarico la lista dei file da esportare
            LoadFilesToExportList();
        }


        /// <summary>
        /// Checks run in order: rows present, export folder exists, format selected. Each check
        /// runs only if the previous one passed, so at most one error box is shown before the
        /// count.
        /// </summary>
        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            int ExportedFilesCount = 0;

           


            //verifico se ci sono file da esportare
            bool CanExport = ((dgFilesToExportList.ItemsSource != null) && (dgFilesToExportList.Items.Count > 0));

            // Only the folder and format checks show a message. An empty grid falls straight
            // through to the final count of 0.
            if (CanExport)
            {
                //verifico se il precorso di export è consistente
                CanExport = ((!String.IsNullOrEmpty(txtExportPath.Text))
                     && (Directory.Exists(txtExportPath.Text))
                    );

                if (!CanExport)
                {
                    System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("ExportToFileWindow_WrongExportFolderPath"),
                                    _LanguageManager.GetStringResource("ExportToFileWindow_Error"),
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Error);
                }
            }

            if (CanExport)
            {
                //verifico se è stato selezionato un file format
                CanExport = (lstFileFormats.SelectedItem != null);

                if (!CanExport)
                {
                    System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("ExportToFileWindow_UnselectedExportFileFormat"),
                                    _LanguageManager.GetStringResource("ExportToFileWindow_Error"),
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Error);
                }
            }


            // From here CanExport is reused for each file. A failed or skipped file does not stop
            // the loop, it only leaves the count unchanged.
            if (CanExport)
            {
                //memorizzo il nome della cartella in cui salvare i file che avrà senz'altro il carattere "\"
                string DestFolderPath = txtExportPath.Text;

                //verifico se nel percorso di export il carattere "\" è presente o meno
                if (!DestFolderPath.EndsWith(@"\"))
                {
                    // The path is joined by plain string concatenation, so without a trailing
                    // separator "C:\out" plus "a.pes" would become "C:\outa.pes".
                    DestFolderPath = DestFolderPath + @"\";
                }
                

                //memorizzo il file format in cui esportare
                string FileFormat = ((EmbroideryType)lstFileFormats.SelectedItem).NomeInterno;

                //recupero la lista dei file da esportare
                List <ExportToFileDataGridRow> DataGridRows = (List<ExportToFileDataGridRow>)dgFilesToExportList.ItemsSource;

                //per ogni file da esportare...
                foreach (ExportToFileDataGridRow DataGridRow in DataGridRows)
                {
                    //provo ad esportare il file...

                    string SourceFilePath = DataGridRow.SourceFilePath;
                    // This is the name shown in the grid, including any edit accepted by
                    // CellEditEnding. It can be empty if the grid was built before a folder or
                    // format was chosen.
                    string DestFileName = DataGridRow.DestFileName;

                    string DestFilePath = DestFolderPath + DestFileName;
                    

                    //verifico se il file sorgente di esiste
                    CanExport = System.IO.File.Exists(SourceFilePath);

                    if (!CanExport)
                    {
                        System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("ExportToFileWindow_FileNotExists1") + " '" + SourceFilePath + "' " + _LanguageManager.GetStringResource("ExportToFileWindow_FileNotExists2"),
                                        _LanguageManager.GetStringResource("ExportToFileWindow_Error"),
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Error);
                    }

                    //verifico se il file destinazione esiste già
                    if (CanExport)
                    {
                        // An existing destination file is skipped unless the user confirms. No is
                        // the default button, so pressing Enter keeps the existing file.
                        CanExport = !System.IO.File.Exists(DestFilePath);

                        if (!CanExport)
                        {
                            MessageBoxResult MyResult = System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("ExportToFileWindow_FileAlreadyExists1") + " '" + DestFileName + "' " + _LanguageManager.GetStringResource("ExportToFileWindow_FileAlreadyExists2") + Environment.NewLine + _LanguageManager.GetStringResource("ExportToFileWindow_FileOverwriteQuestion"),
                                                                        _LanguageManager.GetStringResource("ExportToFileWindow_Warning"),
                                                                        MessageBoxButton.YesNo,
                                                                        MessageBoxImage.Warning,
                                                                        MessageBoxResult.No);

                            CanExport = (MyResult == MessageBoxResult.Yes);
                        }
                    }


                    if (CanExport)
                    {
                        
                        // The source path, destination path and format name are handed to the
                        // request object. Only a true result counts as exported.
                        CanExport = (_EmbrReq.ExportFileOnHD(SourceFilePath,DestFilePath,FileFormat));
                           


                        if (CanExport)
                        {
                            ExportedFilesCount++;
                        }
                        else
                        {
                            System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("ExportToFileWindow_FileNotExported1") + " '" + SourceFilePath + "' " + _LanguageManager.GetStringResource("ExportToFileWindow_FileNotExported2"),
                                            _LanguageManager.GetStringResource("ExportToFileWindow_Error"),
                                            MessageBoxButton.OK,
                                            MessageBoxImage.Error);
                        }
                    }
                }
            }

            // This always shows, even when validation failed early, and reports how many files
            // were written in this run.
            System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("ExportToFileWindow_ExportedFilesNumber") + " " + ExportedFilesCount.ToString(),
                            _LanguageManager.GetStringResource("ExportToFileWindow_Info"),
                            MessageBoxButton.OK,
                            MessageBoxImage.Information);

           



        }


        /// <summary>
        /// Editing is refused until the grid has rows, a folder text is set and a format is
        /// selected. This matches the condition under which LoadFilesToExportList fills in
        /// destination names. The folder is only checked for non-empty text here, not for
        /// existence.
        /// </summary>
        private void dgFilesToExportList_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            bool CanEdit = ((dgFilesToExportList.ItemsSource != null) && (dgFilesToExportList.Items.Count > 0));

            if (CanEdit)
            {
                CanEdit = !String.IsNullOrEmpty(txtExportPath.Text);
            }

            if (CanEdit)
            {
                CanEdit = (lstFileFormats.SelectedItem != null);
            }

            e.Cancel = !CanEdit;
        }


        /// <summary>
        /// A new destination name is kept only if it ends with the selected format's extension,
        /// compared without regard to case. Otherwise the edit is cancelled and the previous name
        /// stays.
        /// </summary>
        private void dgFilesToExportList_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {

            string SelectedFileFormatExtension = "." + ((EmbroideryType)lstFileFormats.SelectedItem).Estensione;


            // An extension whose last two characters are "??" is completed with "01", the same
            // rule LoadFilesToExportList uses. Both places must change together, or valid default
            // names would be rejected here.
            if (SelectedFileFormatExtension.EndsWith("??"))
            {
                SelectedFileFormatExtension = SelectedFileFormatExtension.Replace("??","01");
            }

            //recupero la lista dei file da esportare
            List<ExportToFileDataGridRow> DataGridRows = (List<ExportToFileDataGridRow>)dgFilesToExportList.ItemsSource;

            //recupero l'indice dell'elemento Row modificato (indici 0-based)
            int DataGridRowIndex = dgFilesToExportList.ItemContainerGenerator.IndexFromContainer(e.Row);


            // The index comes from the row container. If it is out of range for the bound list,
            // the edit is cancelled.
            bool CanEdit = ((DataGridRowIndex >= 0) && (DataGridRowIndex < DataGridRows.Count));

            if (CanEdit)
            {
                //converto l'elemento di valore "DataGridCellEditEndingEventArgs.EditingElement" al suo tipo specifico
                System.Windows.Controls.TextBox NewModifiedDestFileName = e.EditingElement as System.Windows.Controls.TextBox;

                //memorizzo il nuovo FileName del file destinazione
                string NewModifiedDestFileNameValue = NewModifiedDestFileName.Text.ToLower();

                CanEdit = NewModifiedDestFileNameValue.ToLower().EndsWith(SelectedFileFormatExtension.ToLower());
            }

            e.Cancel = !CanEdit;
        }






        #endregion




        #region Metodi

        /// <summary>
        /// Carica la lista dei file formats della macchina ricamo selezionata (includendo i file formats di import e export)
        /// </summary>
        private void LoadFileFormatsList()
        {
            

            //azzero la lista dei file formats
            lstFileFormats.ItemsSource = null;


            //carico la lista dei file formats
            EmbroideryTypesList MyEmbrTypesList = new EmbroideryTypesList();
            // If loading fails, the list stays empty (ItemsSource null), so the format check in
            // btnExport_Click blocks any export.
            if (MyEmbrTypesList.LoadFileFormats())
            {
                //assegno la lista dei file formats solo se è stato possibile effettuare il caricamento dei dati
                lstFileFormats.ItemsSource = MyEmbrTypesList.GetActiveFileFormats();
            }

            
        }



        /// <summary>
        /// Carica la lista dei file da esportare
        /// </summary>
        private void LoadFilesToExportList()
        {
            //azzero la lista dei file da esportare
            dgFilesToExportList.ItemsSource = null;

            
            //memorizzo il percorso di export
            string ExportPath = txtExportPath.Text;

            
            //memorizzo l'estensione dei file nel nuovo formato
            string NewFileExtension = String.Empty;
            // With no format selected, the extension stays empty, and every destination name is
            // left empty below.
            if (lstFileFormats.SelectedItem != null)
            {
                NewFileExtension = "." + ((EmbroideryType)lstFileFormats.SelectedItem).Estensione;

                // An extension such as "x??" becomes ".x01". This stands for the first numbered
                // file of that format.
                if (NewFileExtension.EndsWith("??"))
                {
                    NewFileExtension = NewFileExtension.Replace("??", "01");
                }
            }

           


            //popolo la lista dei file da esportare
            List<ExportToFileDataGridRow> DataGridRows = new List<ExportToFileDataGridRow>();
            foreach (string FilePath in _FilePathsToExport)
            {
                //memorizzo il nome del file sorgente con estensione
                string SourceFileName = Path.GetFileName(FilePath);

                //costante per la memorizzazione del nuovo file name che avrà senz'altro l'estensione in minuscolo
                string DestFileName = string.Empty;

                // Destination names are generated only when both a format and a folder text exist,
                // so the grid never shows a half-built name.
                if (!string.IsNullOrEmpty(NewFileExtension) && !string.IsNullOrEmpty(ExportPath)) {                 
                    // Only the new extension is lowercased; the base name keeps its case. For
                    // example, "Rose.DST" with extension "PES" becomes "Rose.pes".
                    DestFileName = Path.GetFileNameWithoutExtension(FilePath) + NewFileExtension.ToLower();
                }

                DataGridRows.Add(new ExportToFileDataGridRow(FilePath, SourceFileName, DestFileName));
            }

            //assegno la lista dei file da esportare
            dgFilesToExportList.ItemsSource = DataGridRows;
        }








        #endregion


        #region Classe per l'esportazione file su HD

        /// <summary>
        /// One grid row per input path. SourceFilePath is used for export, SourceFileName is shown
        /// read-only, and DestFileName can be edited and is joined to the folder at export time.
        /// </summary>
        private class ExportToFileDataGridRow
        {
            #region Data Members

            //variabili per la memorizzazione temporanea dei nomi dei file
            private string _SourceFilePath = null;
            private string _SourceFileName = null;
            private string _DestFileName = null;
            


            #endregion


            #region Properties

            public string SourceFilePath
            {
                get { return _SourceFilePath; }
                set { _SourceFilePath = value; }
            }

            public string SourceFileName
            {
                get { return _SourceFileName; }
                set { _SourceFileName = value; }
            }


            public string DestFileName
            {
                get { return _DestFileName; }
                set { _DestFileName = value; }
            }


            #endregion



            #region Costruttore

            public ExportToFileDataGridRow(string sourceFilePath, string sourceFileName, string destFileName)
            {
                _SourceFilePath = sourceFilePath;
                _SourceFileName = sourceFileName;
                _DestFileName = destFileName;
            }



            #endregion


        }
        #endregion

    }
}
