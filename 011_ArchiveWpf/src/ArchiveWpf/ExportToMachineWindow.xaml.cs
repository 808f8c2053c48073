using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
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
    /// Logica di interazione per ExportToMachineWindow.xaml
    /// </summary>
    public partial class ExportToMachineWindow : Window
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
        public ExportToMachineWindow(ref EmbrRequest embrReq, ref List<string> filePathsToExport)
        {
            //inizializzo i componenti
            InitializeComponent();

            //gestione multilinguismo
            _LanguageManager = new BellarioMultiLanguages.LanguageManager(Resources);

            //memorizzo un riferimento all'ogg EmbrReq che mi è stato passato
            _EmbrReq = embrReq;

            //memorizzo i percorsi completi dei file da esportare
            _FilePathsToExport = filePathsToExport;

            //carico la lista dei macchine per la ricamatura
            LoadMachinesList();
            //carico la lista dei file da esportare
            LoadFilesToExportList();
        }


        #endregion




        #region Eventi

        private void btnMachinesListRefresh_Click(object sender, RoutedEventArgs e)
        {
            //ricarico la lista delle macchine ricamo
            LoadMachinesList();
        }

        /// <summary>
        /// An empty grid or no selected machine skips the loop silently; no error box appears, only
        /// the final count of 0.
        /// </summary>
        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            int ExportedFilesCount = 0;


            //verifico se ci sono file da esportare
            bool CanExport = ((dgFilesToExportList.ItemsSource != null) && (dgFilesToExportList.Items.Count > 0));

            if (CanExport)
            {
                //verifico se è stata selezionata una macchina
                CanExport = (lstMachinesList.SelectedItem != null);
            }

            // The text of the selected list item is the NOME value loaded from the devices
            // database. It is what identifies the target machine.
            if (CanExport)
            {
                //recupero il nome della macchina Ricamo
                string MacName = lstMachinesList.SelectedItem.ToString();

                //recupero la lista dei file da esportare
                List<ExportToMachineDataGridRow> DataGridRows = (List<ExportToMachineDataGridRow>)dgFilesToExportList.ItemsSource;

                //per ogni file da esportare...
                foreach (ExportToMachineDataGridRow DataGridRow in DataGridRows)
                {
                    //provo ad esportare il file...

                    string SourceFilePath = DataGridRow.SourceFilePath;
                    
                    //verifico se il file sorgente di esiste
                    CanExport = System.IO.File.Exists(SourceFilePath);

                    // A missing source file is reported and skipped, and the loop moves on to the
                    // next file.
                    if (!CanExport)
                    {
                        System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("ExportToMachineWindow_FileNotExists1") + " '" + SourceFilePath + "' " + _LanguageManager.GetStringResource("ExportToMachineWindow_FileNotExists2"),
                                        _LanguageManager.GetStringResource("ExportToMachineWindow_Error"),
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Error);
                    }


                    if (CanExport)
                    {
                        // Files are sent one at a time in grid order. Each failure is reported
                        // separately and leaves the count unchanged.
                        CanExport = (_EmbrReq.SendFileToEmbroideryMachine(SourceFilePath, MacName));



                        if (CanExport)
                        {
                            ExportedFilesCount++;
                        }
                        else
                        {
                            System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("ExportToMachineWindow_FileNotExported1") + " '" + SourceFilePath + "' " + _LanguageManager.GetStringResource("ExportToMachineWindow_FileNotExported2"),
                                            _LanguageManager.GetStringResource("ExportToMachineWindow_Error"),
                                            MessageBoxButton.OK,
                                            MessageBoxImage.Error);
                        }
                    }
                }
            }

            // This always shows, including when nothing was sent because of an empty list or no
            // selected machine.
            System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("ExportToMachineWindow_ExportedFilesNumber") + " " + ExportedFilesCount.ToString(),
                            _LanguageManager.GetStringResource("ExportToMachineWindow_Info"),
                            MessageBoxButton.OK,
                            MessageBoxImage.Information);





        }


        #endregion




        #region Metodi

        /// <summary>
        /// Carica la lista delle macchine ricamo configurate
        /// </summary>
        private void LoadMachinesList()
        {
            //azzero la lista dei machines list
            lstMachinesList.Items.Clear();


            //recupero percorso della cartella ApplicationData
            string ProgramData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            //percorso completo del database di Utente
            string DbPath = ProgramData + @"\SelriRa\Config\SelriRa_Devices.mdb";

            //wring di connessione al database
            string ConnStr = @"Provider=Microsoft.Jet.OLEDB.4.0;" +
                                "Data Source=" + DbPath + ";";



            //memorizzo se la connessione al database è andata a buon fine o meno
            bool CanLoadMachinesList = true;

            DataSet MyDs = new DataSet();

            // The machine list is read from a Jet database under the user's roaming
            // ApplicationData folder, so each Windows user has their own machine configuration.
            using (OleDbConnection Conn = new OleDbConnection(ConnStr))
            {
                // Any failure to open or read the database, such as a missing file or table, is
                // swallowed. The list is simply left empty.
                try
                {
                    Conn.Open();

                    // Only NOME is used below; ID is selected but not read.
                    string sql = "SELECT ID, NOME FROM T_CONFIG_RICAMATRICI";

                    OleDbDataAdapter Adapter = new OleDbDataAdapter(sql, Conn);
                    Adapter.Fill(MyDs, "T_CONFIG_RICAMATRICI");
                }
                catch (SqlException) { CanLoadMachinesList = false; }
                catch (Exception) { CanLoadMachinesList = false; }
                finally { Conn.Close(); }
            }





            // The table is read only after a successful Fill; otherwise the named table would not
            // exist in MyDs.
            if (CanLoadMachinesList)
            {
                foreach (DataRow Row in MyDs.Tables["T_CONFIG_RICAMATRICI"].Rows)
                {
                    string Name = Row["NOME"].ToString();

                    //aggiungo la riga alla lista
                    this.lstMachinesList.Items.Add(Name);
                }
            }
        }


        /// <summary>
        /// Carica la lista dei file da esportare
        /// </summary>
        private void LoadFilesToExportList()
        {
            //azzero la lista dei file da esportare
            dgFilesToExportList.ItemsSource = null;


            //popolo la lista dei file da esportare
            List<ExportToMachineDataGridRow> DataGridRows = new List<ExportToMachineDataGridRow>();
            foreach (string FilePath in _FilePathsToExport)
            {
                //memorizzo il nome del file sorgente con estensione
                string SourceFileName = Path.GetFileName(FilePath);

                // The machine export takes the source file as it is, so no destination name or
                // format is built here.
                DataGridRows.Add(new ExportToMachineDataGridRow(FilePath, SourceFileName));
            }

            //assegno la lista dei file da esportare
            dgFilesToExportList.ItemsSource = DataGridRows;
        }








        #endregion


        #region Classe per l'esportazione file su macchina

        /// <summary>
        /// One read-only grid row per input path: the full path used for sending and the file name
        /// that is shown.
        /// </summary>
        private class ExportToMachineDataGridRow
        {
            #region Data Members

            //variabili per la memorizzazione temporanea dei nomi dei file
            private string _SourceFilePath = null;
            private string _SourceFileName = null;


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


            #endregion



            #region Costruttore

            public ExportToMachineDataGridRow(string sourceFilePath, string sourceFileName)
            {
                _SourceFilePath = sourceFilePath;
                _SourceFileName = sourceFileName;
            }



            #endregion


        }
        #endregion

    }
}
