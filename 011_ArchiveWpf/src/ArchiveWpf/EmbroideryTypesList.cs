/*
 * Loads the embroidery file formats that are enabled for export from a local Access database and
 * marks each one as licensed or not. LoadFileFormats clears the shared list and reads
 * T_CONFIG_FILE through Jet OLE DB into a DataSet. Only if that read succeeds does it build one
 * EmbroideryType per row, checking once whether a key is connected and then, per format, whether
 * its option is enabled through IsKeyEnabled. GetActiveFileFormats filters that list, so it gives
 * results only after a successful load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using OptManLib;
using System.Linq;

namespace ArchiveWpf
{
    /// <summary>
    /// Holds one format row; IsEnabled carries the license result worked out at load time, not a
    /// database column.
    /// </summary>
    public class EmbroideryType
    {
        private int _ID;
        private string _Nome;
        private string _NomeInterno;
        private string _Estensione;
        private bool _IsEnabled;

        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public string Nome
        {
            get { return _Nome; }
            set { _Nome = value; }
        }

        public string NomeInterno
        {
            get { return _NomeInterno; }
            set { _NomeInterno = value; }
        }
        
        public string Estensione
        {
            get { return _Estensione; }
            set { _Estensione = value; }
        }

        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set { _IsEnabled = value; }
        }


        public EmbroideryType(int id, string nome, string nomeInterno, string estensione, bool isEnabled)
        {
            this._ID = id;
            this._Nome = nome;
            this._NomeInterno = nomeInterno;
            this._Estensione = estensione;
            this._IsEnabled = isEnabled;
        }
    }

    public class EmbroideryTypesList
    {
        /// <summary>
        /// Filled only by LoadFileFormats, which clears it first on every call.
        /// </summary>
        private List<EmbroideryType> _EmbrTypesList;
        
        public List<EmbroideryType> EmbrTypesList
        {
            get { return _EmbrTypesList; }
            set { _EmbrTypesList = value; }
        }


        public EmbroideryTypesList()
        {
            _EmbrTypesList = new List<EmbroideryType>();
        }

        /// <summary>
        /// Returns false when opening or querying the database throws. The list has already been
        /// cleared by then, so a failed load leaves it empty rather than keeping earlier contents.
        /// </summary>
        public bool LoadFileFormats()
        {
            bool isOk = true;
            _EmbrTypesList.Clear();

            // Apro il database T-CONFIG-FILE
            string embrDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            // The database sits under the current user's roaming application data folder, so each
            // Windows user reads their own copy.
            string dbBellarioConfigFilePath = embrDataPath + "\\SelriRa\\Config\\SelriRa_Devices.mdb";

            string connString = "Provider=Microsoft.Jet.OLEDB.4.0;" +
                "Data Source=" + dbBellarioConfigFilePath + ";";

            DataSet ds = new DataSet();
            using (OleDbConnection conn = new OleDbConnection(connString))
            {
                try
                {
                    conn.Open();

                    // Only rows flagged for export are read, so formats not enabled for export
                    // never reach the list at all.
                    string sqlstring = "SELECT ID, NOME, NOME_INTERNO, ESTENSIONE FROM T_CONFIG_FILE WHERE ESPORTAZIONE_ABILITATA = True";
                    OleDbDataAdapter adapter = new OleDbDataAdapter(sqlstring, conn);
                    adapter.Fill(ds, "T_CONFIG_FILE");
                }
                catch (SqlException)
                {
                    isOk = false;
                }
                catch (System.Exception)
                {
                    isOk = false;
                }
                finally
                {
                    // chiudi la connessione anche in caso di :
                    // - return
                    // - goto
                    // - eccezione
                    conn.Close();
                }
            }

            // Row conversion runs outside the try block, so a non-numeric ID that makes
            // Int32.Parse throw escapes to the caller instead of becoming a false return.
            if (isOk)
            {
                OptionManager_Managed optMan = new OptionManager_Managed(2, 0);
                // Queried once for the whole load. With no key connected, the && below skips
                // IsKeyEnabled entirely and every format is marked disabled.
                bool isKeyConnected = optMan.IsKeyConnected();

                foreach (DataRow row in ds.Tables["T_CONFIG_FILE"].Rows)
                {
                    int id = Int32.Parse(row["ID"].ToString());
                    string fileFormatName = row["NOME"].ToString();
                    string fileFormatNomeInterno = row["NOME_INTERNO"].ToString();
                    string fileFormatExtension = row["ESTENSIONE"].ToString();
                    // The internal name, not the display name, decides licensing. For example, a
                    // row whose NOME_INTERNO is "Disk Tajima" is enabled only if the key is
                    // connected and the Tajima option is on.
                    bool isFileFormatEnabled = isKeyConnected && this.IsKeyEnabled(fileFormatNomeInterno, ref optMan);

                    EmbroideryType embrType = new EmbroideryType(id, fileFormatName, fileFormatNomeInterno, fileFormatExtension, isFileFormatEnabled);

                    _EmbrTypesList.Add(embrType);
                }
            }

            return isOk;
        }

        public List<EmbroideryType> GetActiveFileFormats()
        {
            // Builds a new list on each call, so callers can change the result without touching
            // the loaded list; it is empty before a successful load.
            return _EmbrTypesList.Where(item => item.IsEnabled).ToList();
        }

        #region METODI GESTIONE LICENZE IMPORT
        /// <summary>
        /// Maps an internal format name to a license option code by exact, case-sensitive match,
        /// then asks the option manager about that option. Several names share one code, so
        /// "Tajima", "Tajima Zsk", "Tajima TBF" and "Disk Tajima" all give the same answer.
        /// </summary>
        private bool IsKeyEnabled(String fileFormatName, ref OptionManager_Managed optMan)
        {
            bool isKeyEnabled = false;
            int optionCode = -1;
            switch (fileFormatName)
            {
                case "Barudan Ultramatic":
                case "Disk Barudan":
                    optionCode = OptionManager_Managed.FORMATO_BARUDAN;
                    break;

                case "Happy":
                case "Disk Happy":
                    optionCode = OptionManager_Managed.FORMATO_HAPPY;
                    break;

                case "Disk Juki":
                    optionCode = OptionManager_Managed.FORMATO_JUKI;
                    break;

                case "Melco Expanded":
                case "Disk Melco":
                    optionCode = OptionManager_Managed.FORMATO_MELCO;
                    break;

                case "Disk Mitsubishi":
                    optionCode = OptionManager_Managed.FORMATO_MITSUBISHI;
                    break;

                case "Disk Pfaff":
                    optionCode = OptionManager_Managed.FORMATO_PFAFF;
                    break;

                case "Tajima":
                case "Tajima Zsk":
                case "Tajima TBF":
                case "Disk Tajima":
                    optionCode = OptionManager_Managed.FORMATO_TAJIMA;
                    break;

                case "Toyota":
                case "Disk Toyota":
                    optionCode = OptionManager_Managed.FORMATO_TOYOTA;
                    break;

                case "Disk Zsk":
                    optionCode = OptionManager_Managed.FORMATO_ZSK;
                    break;

                case "Archive":
                    optionCode = OptionManager_Managed.FORMATO_ARCHIVE;
                    break;

                case "KeySearch":
                    optionCode = OptionManager_Managed.FORMATO_KEYSEARCH;
                    break;

                case "Catalogue":
                    optionCode = OptionManager_Managed.FORMATO_CATALOGUE;
                    break;

                case "Publisher":
                    optionCode = OptionManager_Managed.FORMATO_PUBLISHER;
                    break;


                // i disegni a tratti non sono a pagamento
                case "HPGL":
                case "File CUT 2005":
                case "Millennium CXM":
                // Names not listed here, including any new format added to the table, land in this
                // case and are reported as not enabled without asking the option manager.
                default:
                    optionCode = -1;
                    break;
            }

            if (optionCode == -1)
            {
                isKeyEnabled = false;
            }
            else
            {
                isKeyEnabled = optMan.IsOptionEnabled(optionCode);
            }

            return isKeyEnabled;
        }
        #endregion //METODI GESTIONE LICENZE IMPORT
    }
}
