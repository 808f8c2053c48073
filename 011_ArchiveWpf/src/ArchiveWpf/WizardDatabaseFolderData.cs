/*
 * Holds the choices gathered by a database-and-folder wizard and imports an Access (.mdb) design
 * archive into a SQL Server or MySQL database. ImportMdbConfigurationSettings must run first: it
 * reads the shared local and remote root paths from the mdb and sets the Import fields, which
 * every later step reads. IsCorrectRealEmbroideriesFolderPath then checks a candidate design
 * folder against the paths stored in the mdb. ImportArchiveMdb loads all archive tables into one
 * DataSet and may convert an older mdb layout by backing up its folder and moving design files
 * into per-category folders. It then writes designs, a category tree built from the eight key
 * tables, and the file-to-category links. Each server write opens its own connection, and failures
 * come back as a false result rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Windows;
using MySql.Data.MySqlClient;


namespace ArchiveWpf 
{
    /// <summary>
    /// Apart from the server credentials and string resources passed to ImportArchiveMdb, the
    /// import steps take their paths and language from this instance's fields, so those fields must
    /// be set before the steps run.
    /// </summary>
    public class WizardDatabaseFolderData
    {
        /// <summary>
        /// Starts as WizardResult.Navigate; this class only stores it and copies it.
        /// </summary>
        private WizardResult _WizardState;
        /// <summary>
        /// Starts as WizardEditType.Create; it is only stored and copied here.
        /// </summary>
        private WizardEditType _EditType;

        /// <summary>
        /// Server and database names are only stored and copied here; the import methods take their
        /// connection from the ServerCredentials argument instead.
        /// </summary>
        private string _ServerName;
        private string _DatabaseName;

        private string _ComputerName;

        /// <summary>
        /// A successful ImportMdbConfigurationSettings overwrites this: it is false when the mdb
        /// path starts with two backslashes (a UNC share) and true otherwise.
        /// </summary>
        private bool _IsLocalFolder;
        /// <summary>
        /// Used as the real design folder by GetRealEmbroideriesFolderPath when the mdb path is not
        /// a UNC path.
        /// </summary>
        private string _LocalPath;
        /// <summary>
        /// Used instead of LocalPath when the mdb path starts with two backslashes.
        /// </summary>
        private string _RemotePath;

        private bool _IsSharing;

        /// <summary>
        /// The four Import fields are set together, and only when ImportMdbConfigurationSettings
        /// finds both shared paths; every later mdb read opens the file named here.
        /// </summary>
        private string _ImportMdbFilePath;
        /// <summary>
        /// A language name such as "Italian"; ImportKeysTable maps it to a three-letter column
        /// suffix, and BuildMdbCategoriesFolders uses it to choose a category-name column.
        /// </summary>
        private string _ImportLanguage;
        /// <summary>
        /// The shared root read from the mdb's strSharedPath row. ImportSelriRaFilesTable strips it
        /// from the front of stored paths, and MoveMdbFilesToCategoryFolder moves only files whose
        /// paths lie under it.
        /// </summary>
        private string _ImportLocalPath;
        /// <summary>
        /// Read from the strSharedRemotePath row and exposed through ImportRemotePath; the import
        /// steps themselves work from ImportLocalPath.
        /// </summary>
        private string _ImportRemotePath;

        #region Properties
        public WizardResult WizardState
        {
            get { return _WizardState; }

            set { _WizardState = value; }
        }

        public WizardEditType EditType
        {
            get { return _EditType; }

            set { _EditType = value; }
        }


        public string ServerName
        {
            get { return _ServerName; }

            set { _ServerName = value; }
        }

        public string DatabaseName
        {
            get { return _DatabaseName;  }

            set { _DatabaseName = value; }
        }

        public string ComputerName
        {
            get { return _ComputerName; }

            set { _ComputerName = value; }
        }

        /// <summary>
        /// A successful ImportMdbConfigurationSettings replaces any value set through this
        /// property.
        /// </summary>
        public bool IsLocalFolder
        {
            get { return _IsLocalFolder;  }

            set { _IsLocalFolder = value; }
        }

        public string LocalPath
        {
            get { return _LocalPath; }

            set { _LocalPath = value; }
        }

        public string RemotePath
        {
            get { return _RemotePath;  }

            set { _RemotePath = value; }
        }

        public bool IsSharing
        {
            get { return _IsSharing; }

            set { _IsSharing = value; }
        }


        public string ImportMdbFilePath
        {
            get { return _ImportMdbFilePath; }

            set { _ImportMdbFilePath = value; }
        }

        public string ImportLanguage
        {
            get { return _ImportLanguage; }

            set { _ImportLanguage = value; }
        }

        public string ImportLocalPath
        {
            get { return _ImportLocalPath;  }

            set { _ImportLocalPath = value; }
        }

        public string ImportRemotePath
        {
            get { return _ImportRemotePath; }

            set { _ImportRemotePath = value; }
        }

        #endregion Properties
        /// <summary>
        /// Every string starts empty rather than null, so the StartsWith, Length and Substring
        /// calls in the import steps do not throw on a fresh instance. An empty _ImportLocalPath,
        /// for example, matches every path in StartsWith, and Substring(0) then leaves the path
        /// unchanged.
        /// </summary>
        public WizardDatabaseFolderData()
        {
            _WizardState = WizardResult.Navigate;
            _EditType = WizardEditType.Create;

            _ServerName = String.Empty;
            _DatabaseName = String.Empty;

            _ComputerName = String.Empty;

            // A new instance assumes a local folder until an imported mdb path says otherwise.
            _IsLocalFolder  = true;
            _IsSharing = false;
            _LocalPath = String.Empty;
            _RemotePath = String.Empty;

            _ImportMdbFilePath = string.Empty;
            _ImportLanguage = string.Empty;
            _ImportLocalPath = string.Empty;
            _ImportRemotePath = string.Empty;
        }

        /// <summary>
        /// Copies another instance field by field. The strings are immutable, so later changes to a
        /// string property on one instance do not show on the other. Passing null throws at the
        /// first property read.
        /// </summary>
        public WizardDatabaseFolderData(WizardDatabaseFolderData wizardData)
        {
            _WizardState = wizardData.WizardState;
            _EditType = wizardData.EditType;

            _ServerName = wizardData.ServerName;
            _DatabaseName = wizardData.DatabaseName;

            _ComputerName = wizardData.ComputerName;

            _IsLocalFolder = wizardData.IsLocalFolder;

            _IsSharing = wizardData.IsSharing;
            _LocalPath = wizardData.LocalPath;
            _RemotePath = wizardData.RemotePath;

            _ImportMdbFilePath = wizardData.ImportMdbFilePath;
            _ImportLanguage = wizardData.ImportLanguage;
            _ImportLocalPath = wizardData.ImportLocalPath;
            _ImportRemotePath = wizardData.ImportRemotePath;

        }

        /// <summary>
        /// Reads tblConfigurationData from the mdb at mdbFilePath and looks up the two rows whose
        /// strDescription is strSharedPath and strSharedRemotePath. Their strValue cells become the
        /// local and remote import roots. The result is true only if the table loads and both rows
        /// exist. errMessage then tells which stage failed: reading the tables, the local path or
        /// the remote path. Instance fields change only on full success.
        /// </summary>
        public bool ImportMdbConfigurationSettings(string mdbFilePath, string mdbLanguage, out string errMessage)
        {
            bool ret = true;

            string localPath = String.Empty;
            string remotePath = String.Empty;

            errMessage = String.Empty;

            // import MDB Configuration Table Data
            DataSet mdbData = new DataSet();
            
            // The mdb path is placed straight into the Jet connection string, so every step that
            // reopens the archive builds the same string from _ImportMdbFilePath.
            string MydatabaseQuery = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + mdbFilePath + ";Jet OLEDB:Database Password=<MDB_PASSWORD>;";

            // The using block disposes the connection even when Fill throws; the finally Close
            // runs first and is harmless on a connection that never opened.
            using (OleDbConnection myConnection = new OleDbConnection(MydatabaseQuery))
            {
                try
                {
                    myConnection.Open();

                    string myMdbQuery = "SELECT * FROM tblConfigurationData";
                    OleDbDataAdapter myMdbDataAdapter = new OleDbDataAdapter(myMdbQuery, myConnection);

                    // Fill creates a DataTable named "Configuration" inside mdbData; the lookups
                    // below find it by that name.
                    myMdbDataAdapter.Fill(mdbData, "Configuration");
                }
                catch (SqlException)
                {
                    ret = false;
                    errMessage = "Error Reading Archive.mdb data tables";
                }
                catch (Exception)
                {
                    ret = false;
                    errMessage = "Error Reading Archive.mdb data tables";
                }
                finally
                {
                    myConnection.Close();
                }
            }


            if (ret)
            {
                // With CaseSensitive off, the Select filters below match strDescription whatever
                // its letter case, so a row stored as "STRSHAREDPATH" is still found.
                mdbData.Tables["Configuration"].CaseSensitive = false;
                // If several rows match, only the first one's value is used.
                DataRow[] r = mdbData.Tables["Configuration"].Select("strDescription = 'strSharedPath'");
                ret = r.Count() > 0;
                if (ret)
                {
                    // A DBNull cell turns into an empty string here and still counts as found,
                    // because the row exists.
                    localPath = r[0]["strValue"].ToString();

                    // The remote path is looked up only after the local path is found, so
                    // errMessage always names the first missing entry.
                    r = mdbData.Tables["Configuration"].Select("strDescription = 'strSharedRemotePath'");
                    ret = r.Count() > 0;
                    if (ret)
                    {
                        remotePath = r[0]["strValue"].ToString();
                    }
                    else
                    {
                        errMessage = "Error Reading Archive.mdb RemotePath";
                    }
                }
                else
                {
                    errMessage = "Error Reading Archive.mdb LocalPath";
                }
            }
            
            // Fields are assigned only after both paths are found, so a failed call leaves the
            // values of an earlier successful import in place.
            if(ret)
            {
                _ImportMdbFilePath = mdbFilePath;
                _ImportLanguage = mdbLanguage;
                _ImportLocalPath = localPath;
                _ImportRemotePath = remotePath;
                // A path such as "\\srv\share\Archive.mdb" is UNC and sets IsLocalFolder to false;
                // "C:\Arch\Archive.mdb" sets it to true.
                if (_ImportMdbFilePath.StartsWith("\\\\"))
                {
                    _IsLocalFolder = false;
                }
                else
                {
                    _IsLocalFolder = true;
                }
            }

            return ret;
        }


        /// <summary>
        /// Checks whether the designs listed in the mdb's tblEmbroideries can be found on disk,
        /// given a candidate root folder. It returns false if the table cannot be read, true if the
        /// table is empty, and otherwise true when at least one listed file exists. It reads
        /// _ImportMdbFilePath, so ImportMdbConfigurationSettings must have succeeded first.
        /// </summary>
        public bool IsCorrectRealEmbroideriesFolderPath(string realEmbroideriesFolderPath)
        {
            bool ret = true;

            DataSet mdbData = new DataSet();

            bool checkTx2Tsi = false;

            string MydatabaseQuery = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + _ImportMdbFilePath + ";Jet OLEDB:Database Password=<MDB_PASSWORD>;";

            using (OleDbConnection myConnection = new OleDbConnection(MydatabaseQuery))
            {
                try
                {
                    myConnection.Open();

                    string myMdbQuery = "SELECT * FROM tblEmbroideries";
                    OleDbDataAdapter myMdbDataAdapter = new OleDbDataAdapter(myMdbQuery, myConnection);

                    myMdbDataAdapter.Fill(mdbData, "Embroideries");
                }
                catch (SqlException)
                {
                    ret = false;
                }
                catch (Exception)
                {
                    ret = false;
                }
                finally
                {
                    myConnection.Close();
                }
            }

            // An empty Embroideries table skips the file checks and keeps ret true.
            if (ret && mdbData.Tables["Embroideries"].Rows.Count > 0)
            {
                // In a DataTable filter, * is the LIKE wildcard, so this matches any strPath that
                // begins with a backslash, the form of a path relative to the shared root.
                DataRow[] r = mdbData.Tables["Embroideries"].Select("strPath Like '\\*'");
                // One relative row is enough to switch every row to being joined onto the
                // candidate folder.
                checkTx2Tsi = r.Count() > 0;

                int countTsiFiles = 0;
                foreach (DataRow row in mdbData.Tables["Embroideries"].Rows)
                {
                    string fileAndPath = string.Empty;
                    // In relative mode the candidate folder is put in front of the stored path:
                    // "D:\Emb" plus "\Flowers\a.dst" gives "D:\Emb\Flowers\a.dst". In absolute
                    // mode the stored path is checked as it stands, so the candidate folder makes
                    // no difference.
                    if (checkTx2Tsi)
                    {
                        string filePath = row["strPath"].ToString();

                        fileAndPath = realEmbroideriesFolderPath + filePath;
                    }
                    else
                    {
                        fileAndPath = row["strPath"].ToString();
                    }

                    if (File.Exists(fileAndPath))
                    {
                        countTsiFiles++;
                    }

                    // The scan stops at the tenth file found, which bounds disk checks on large
                    // archives. Misses do not count toward the limit, so an archive with few
                    // reachable files is scanned to the end.
                    if (countTsiFiles == 10)
                        break;
                }

                // One reachable file is enough to accept the folder.
                ret = countTsiFiles > 0;
            }

            return ret;
        }


        /// <summary>
        /// Runs the full import as a chain in which each stage runs only if the one before
        /// succeeded. The stages are: read the mdb tables, convert an old layout if the user
        /// agrees, insert designs, check the keys table, create the root key category, then import
        /// keys 1 to 8. Nothing rolls back stages that already ran when a later one fails. The
        /// first failure's text is shown in an error box, and the result tells the caller whether
        /// the whole chain finished.
        /// </summary>
        public bool ImportArchiveMdb(Archive_SelriRa.ServerCredentials currServer, BellarioMultiLanguages.LanguageManager languageManager)
        {
            bool ret = true;

            string errText = string.Empty;

            // import MDB All Data
            DataSet mdbData = new DataSet();

            bool checkTsi2Tsi = false;
            bool checkTx2Tsi = false;
            
            // Uses the mdb chosen in ImportMdbConfigurationSettings; this method does not take a
            // path of its own.
            string MydatabaseQuery = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + _ImportMdbFilePath + ";Jet OLEDB:Database Password=<MDB_PASSWORD>;";

            using (OleDbConnection myConnection = new OleDbConnection(MydatabaseQuery))
            {
                try
                {
                    myConnection.Open();

                    string myMdbQuery;
                    OleDbDataAdapter myMdbDataAdapter;

                    // Each Fill adds a table named after its second argument; the later stages
                    // find these tables by those names, so the names must match exactly.
                    myMdbQuery = "SELECT * FROM tblEmbroideries";
                    myMdbDataAdapter = new OleDbDataAdapter(myMdbQuery, myConnection);
                    myMdbDataAdapter.Fill(mdbData, "Embroideries");

                    myMdbQuery = "SELECT * FROM tblEmbroideryCategories";
                    myMdbDataAdapter = new OleDbDataAdapter(myMdbQuery, myConnection);
                    myMdbDataAdapter.Fill(mdbData, "EmbroideryCategories");

                    myMdbQuery = "SELECT * FROM tblEmbroideriesInCategory";
                    myMdbDataAdapter = new OleDbDataAdapter(myMdbQuery, myConnection);
                    myMdbDataAdapter.Fill(mdbData, "EmbroideriesInCategory");

                    myMdbQuery = "SELECT * FROM tblkeys";
                    myMdbDataAdapter = new OleDbDataAdapter(myMdbQuery, myConnection);
                    myMdbDataAdapter.Fill(mdbData, "Keys");

                    // Loads tblKey1Values to tblKey8Values and tblEmbroideryKey1 to
                    // tblEmbroideryKey8 as Key1Values, EmbroideryKey1 and so on. If any of these
                    // sixteen tables is missing, Fill throws and the whole read fails.
                    for (int i = 1; i <= 8; i++)
                    {
                        myMdbQuery = "SELECT * FROM tblKey" + i.ToString() + "Values";
                        myMdbDataAdapter = new OleDbDataAdapter(myMdbQuery, myConnection);
                        myMdbDataAdapter.Fill(mdbData, "Key" + i.ToString() + "Values");

                        myMdbQuery = "SELECT * FROM tblEmbroideryKey" + i.ToString();
                        myMdbDataAdapter = new OleDbDataAdapter(myMdbQuery, myConnection);
                        myMdbDataAdapter.Fill(mdbData, "EmbroideryKey" + i.ToString());
                    }
                }
                catch (SqlException)
                {
                    ret = false;
                    errText = "Error Reading Archive.mdb data tables";
                }
                catch (Exception)
                {
                    ret = false;
                    errText = "Error Reading Archive.mdb data tables";
                }
                finally
                {
                    myConnection.Close();
                }
            }


            if (ret)
            {
                // A strCategoryPath column in the categories table marks an archive in the newer
                // layout. Without it, the files must first be moved into category folders.
                checkTsi2Tsi = mdbData.Tables["EmbroideryCategories"].Columns.Contains("strCategoryPath");
                if (!checkTsi2Tsi)
                {
                    // Customize Files and Extract Categories
                    MessageBoxResult q = MessageBox.Show(languageManager.GetStringResource("AdminWindow_MdbConversion1") + Environment.NewLine + languageManager.GetStringResource("AdminWindow_MdbConversion2") + Environment.NewLine + languageManager.GetStringResource("ArchivePage_ContinueQuestion"), languageManager.GetStringResource("ArchivePage_Warning"), MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
                    ret = (q == MessageBoxResult.Yes);

                    if (ret)
                    {
                        // The conversion moves files on disk and rewrites strPath in the in-memory
                        // Embroideries table; the design insert below reads those rewritten paths.
                        ret = ConvertMdbDatabase(mdbData.Tables["Embroideries"], mdbData.Tables["EmbroideryCategories"], mdbData.Tables["EmbroideriesInCategory"], out errText);
                    }
                }

                if (ret)
                {
                    // The relative-path test runs after the optional conversion, because
                    // ConvertMdbDatabase rewrites strPath in the Embroideries table to
                    // root-relative paths that start with a backslash. A single such row marks the
                    // table as relative; its rows that stayed absolute are still made relative.
                    DataRow[] r = mdbData.Tables["Embroideries"].Select("strPath Like '\\*'");
                    checkTx2Tsi = r.Count() > 0;
                }
            }


            if (ret)
            {
                // Each design is inserted under its archive ID, and the ID links made by
                // ImportKeysTable below point at these rows, which is why this stage comes first.
                ret = ImportSelriRaFilesTable(currServer, mdbData.Tables["Embroideries"], checkTx2Tsi);
                if (!ret)
                {
                    errText = "Error ImportSelriRaFilesTable";
                }
            }


            if (ret)
            {
                // Exactly eight key rows are required, one for each pair of key tables loaded
                // above; seven or nine rows stop the import here.
                ret = (mdbData.Tables["Keys"].Rows.Count == 8);
                if (!ret)
                {
                    errText = "Error Keys Table";
                }
            }


            if (ret)
            {
                long mainKeyID = 0;
                
                // The root category is created once, and its new ID becomes the parent of all
                // eight key categories.
                ret = CreateMainKeysCategory(currServer, out mainKeyID);
                if (ret)
                {
                    // The loop stops at the first failing key, and categories and links from the
                    // earlier keys stay in the database.
                    for (int i = 1; i <= 8; i++)
                    {
                        ret = ImportKeysTable(currServer, i, mainKeyID, mdbData.Tables["Keys"], mdbData.Tables["Key" + i.ToString() + "Values"], mdbData.Tables["EmbroideryKey" + i.ToString()]);
                        if (!ret)
                        {
                            errText = "Error ImportKeysTable" + i.ToString();
                            break;
                        }
                    }
                }
                else
                {
                    errText = "Error CreateMainKeysCategory";
                }
            }


            // Only failures that set errText get a message box; a declined conversion returns
            // false silently.
            if (!ret && !String.IsNullOrEmpty(errText))
            {
                MessageBox.Show(errText, languageManager.GetStringResource("ArchivePage_Warning"), MessageBoxButton.OK, MessageBoxImage.Error);
            }


            return ret;
        }

        /// <summary>
        /// For each mdb configuration row, sets ConfigValue on the server row whose Description
        /// equals strDescription. Each row opens and closes its own connection. A row with no
        /// matching Description updates nothing and raises no error. The first failing update stops
        /// the loop. With an unknown server type every row falls into the else branch, and the
        /// result is false.
        /// </summary>
        private bool ImportConfigurationTable(Archive_SelriRa.ServerCredentials currServer, DataTable dataTable)
        {
            bool ret = true;

            // The connection string is fetched once and reused for every row's connection.
            string connSqlToken = currServer.GetConnectionString();

            foreach (DataRow row in dataTable.Rows)
            {
                try
                {
                    // The SQL Server and MySQL branches differ only in their provider classes,
                    // parameter types and table name case; the MySQL branches in this class use
                    // lower-case table names throughout.
                    if (currServer.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                    {
                        string query_I = "UPDATE Configuration SET ConfigValue = @ConfigValue WHERE Description = @Description";

                        using (SqlConnection cnt_I = new SqlConnection(connSqlToken))
                        {
                            try
                            {
                                cnt_I.Open();

                                using (SqlCommand cmd_I = new SqlCommand(query_I, cnt_I))
                                {
                                    // The values are sent as parameters, so quotes inside
                                    // descriptions or values need no escaping.
                                    cmd_I.Parameters.Add("@Description", SqlDbType.NVarChar);
                                    cmd_I.Parameters["@Description"].Value = row["strDescription"].ToString();
                                    cmd_I.Parameters.Add("@ConfigValue", SqlDbType.NVarChar);
                                    cmd_I.Parameters["@ConfigValue"].Value = row["strValue"].ToString();

                                    cmd_I.ExecuteNonQuery();
                                }
                            }
                            catch (SqlException)
                            {
                                ret = false;
                            }
                            catch (Exception)
                            {
                                ret = false;
                            }
                            finally
                            {
                                cnt_I.Close();
                            }
                        }

                        if (!ret)
                            break;    
                    }
                    else if (currServer.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                    {
                        string query_I = "UPDATE configuration SET ConfigValue = @ConfigValue WHERE Description = @Description";

                        using (MySqlConnection cnt_I = new MySqlConnection(connSqlToken))
                        {
                            try
                            {
                                cnt_I.Open();

                                using (MySqlCommand cmd_I = new MySqlCommand(query_I, cnt_I))
                                {
                                    cmd_I.Parameters.Add("@Description", MySqlDbType.VarChar);
                                    cmd_I.Parameters["@Description"].Value = row["strDescription"].ToString();
                                    cmd_I.Parameters.Add("@ConfigValue", MySqlDbType.VarChar);
                                    cmd_I.Parameters["@ConfigValue"].Value = row["strValue"].ToString();

                                    cmd_I.ExecuteNonQuery();
                                }
                            }
                            catch (MySqlException)
                            {
                                ret = false;
                            }
                            catch (Exception)
                            {
                                ret = false;
                            }
                            finally
                            {
                                cnt_I.Close();
                            }
                        }

                        if (!ret)
                            break;
                    }
                    else
                    {
                        ret = false;
                    }
                }
                catch (Exception)
                {
                    ret = false;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// This copies each archive design into the target file table plus its properties table,
        /// preserving archive IDs. isMdbDatabaseWithRelativePath tells it whether strPath can
        /// already be relative to the shared root.
        /// </summary>
        private bool ImportSelriRaFilesTable(Archive_SelriRa.ServerCredentials currServer, DataTable dataTable, bool isMdbDatabaseWithRelativePath)
        {
            bool ret = true;

            string connSqlToken = currServer.GetConnectionString();

            // Lookup table that maps file extensions to FileTypeIDs on the server. With
            // CaseSensitive off, an extension "DST" matches an ExtensionFrom of "dst".
            DataTable dtFileTypes = new DataTable();
            dtFileTypes.CaseSensitive = false;
            // The file type list is read once before the loop, on its own connection, so each row
            // needs only an in-memory Select.
            try
            {
                if (currServer.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                {
                    using (SqlConnection cnt_I = new SqlConnection(connSqlToken))
                    {
                        try
                        {
                            cnt_I.Open();

                            string query_I = "SELECT * FROM FileTypes";
                            using (SqlDataAdapter Mylsqlda = new SqlDataAdapter(query_I, cnt_I))
                            {
                                Mylsqlda.Fill(dtFileTypes);
                            }
                        }
                        catch (SqlException)
                        {
                            ret = false;
                        }
                        catch (Exception)
                        {
                            ret = false;
                        }
                        finally
                        {
                            cnt_I.Close();
                        }
                    }
                }
                else if (currServer.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                {
                    using (MySqlConnection cnt_I = new MySqlConnection(connSqlToken))
                    {
                        try
                        {
                            cnt_I.Open();

                            string query_I = "SELECT * FROM filetypes";
                            using (MySqlDataAdapter Mylsqlda = new MySqlDataAdapter(query_I, cnt_I))
                            {
                                Mylsqlda.Fill(dtFileTypes);
                            }
                        }
                        catch (MySqlException)
                        {
                            ret = false;
                        }
                        catch (Exception)
                        {
                            ret = false;
                        }
                        finally
                        {
                            cnt_I.Close();
                        }
                    }
                }
                else
                {
                    ret = false;
                }
            }
            catch (Exception)
            {
                ret = false;
            }

            // Reused for every row; each successful TryParse overwrites it.
            long myEmbroideryID = 0;

            foreach (DataRow row in dataTable.Rows)
            {
                // A row whose lngEmbroideryID is not a whole number is skipped without an insert
                // and without changing ret.
                if (long.TryParse(row["lngEmbroideryID"].ToString(), out myEmbroideryID))
                {
                    string name = row["strName"].ToString();
                    string fileName = row["strFilename"].ToString();
                    string filePath = row["strPath"].ToString();

                    // For absolute paths, the imported shared root is stripped off the front,
                    // ignoring case, so stored paths become relative to it. For example, with root
                    // "D:\Emb", "D:\Emb\Flowers\a.dst" becomes "\Flowers\a.dst". Relative paths
                    // (a leading backslash) are kept, and a relative-path archive can still hold
                    // absolute rows, those the conversion did not move.
                    if (!isMdbDatabaseWithRelativePath || !filePath.StartsWith("\\"))
                    {
                        // When _ImportLocalPath is empty, every path starts with it, and
                        // Substring(0) leaves the path as it was.
                        if(filePath.StartsWith(_ImportLocalPath, StringComparison.InvariantCultureIgnoreCase))
                        {
                            filePath = filePath.Substring(_ImportLocalPath.Length);
                        }
                    }

                    // GetExtension returns the last dot and what follows it, for example ".dst"
                    // for "\Flowers\a.dst", which becomes "dst" here. A path without an extension
                    // yields an empty string.
                    string fileTypeExtension = Path.GetExtension(filePath).Replace(".", "");
                    int fileTypeID = 0;
                    // Doubling single quotes keeps an extension that contains an apostrophe from
                    // breaking the filter expression: o'x becomes 'o''x'.
                    DataRow[] r = dtFileTypes.Select("ExtensionFrom = '" + fileTypeExtension.Replace("'", "''") + "'");
                    if (r.Count() > 0)
                    {
                        // The first matching FileTypes row is used if an extension appears more
                        // than once.
                        fileTypeID = int.Parse(r[0]["FileTypeID"].ToString());
                    }
                    else
                    {
                        // An extension with no FileTypes row, including an empty one, gets the
                        // fixed ID 28, so the design is still inserted.
                        fileTypeID = 28;
                    }

                    // Each field from here on is parsed with TryParse and falls back to 0, false
                    // or today. A DBNull cell, which turns into an empty string, or a malformed
                    // value never stops the row. Numbers are formatted and parsed in the current
                    // culture, so a float cell survives the round trip.
                    float sizeX = 0;
                    if (!float.TryParse(row["sngSizeX"].ToString(), out sizeX))
                        sizeX = 0;

                    float sizeY = 0;
                    if (!float.TryParse(row["sngSizeY"].ToString(), out sizeY))
                        sizeY = 0;

                    // A missing date becomes DateTime.Today, that is local midnight. Note the
                    // mapping: datLastUpdate feeds LastAccessTime and dtmLastUpdate feeds
                    // LastWriteTime.
                    DateTime creationTime;
                    if (!DateTime.TryParse(row["datCreation"].ToString(), out creationTime))
                        creationTime = DateTime.Today;

                    DateTime lastAccessTime;
                    if (!DateTime.TryParse(row["datLastUpdate"].ToString(), out lastAccessTime))
                        lastAccessTime = DateTime.Today;

                    DateTime lastWriteTime;
                    if (!DateTime.TryParse(row["dtmLastUpdate"].ToString(), out lastWriteTime))
                        lastWriteTime = DateTime.Today;

                    // bool.TryParse accepts only "True" or "False" in any letter case. A boolean
                    // cell's ToString gives exactly these, but a numeric cell such as 0 or -1
                    // falls back to false.
                    bool isLocked;
                    if (!bool.TryParse(row["blnLocked"].ToString(), out isLocked))
                        isLocked = false;

                    bool isUpdated;
                    if (!bool.TryParse(row["blnToUpdate"].ToString(), out isUpdated))
                        isUpdated = false;

                    // ArchiveNotes goes to the Notes column of the file table, and memNotes goes
                    // to the properties table further down.
                    string archiveNotes = row["ArchiveNotes"].ToString();

                    int stitchCount;
                    if (!int.TryParse(row["lngStitchCount"].ToString(), out stitchCount))
                        stitchCount = 0;

                    int colosCount;
                    if (!int.TryParse(row["intColors"].ToString(), out colosCount))
                        colosCount = 0;

                    bool hasAppliques;
                    if (!bool.TryParse(row["blnAppliques"].ToString(), out hasAppliques))
                        hasAppliques = false;

                    bool hasChenille;
                    if (!bool.TryParse(row["blnChenille"].ToString(), out hasChenille))
                        hasChenille = false;

                    bool hasBorers;
                    if (!bool.TryParse(row["blnBorers"].ToString(), out hasBorers))
                        hasBorers = false;

                    bool hasKordel;
                    if (!bool.TryParse(row["blnKordel"].ToString(), out hasKordel))
                        hasKordel = false;

                    bool hasPaillettes;
                    if (!bool.TryParse(row["blnPaillettes"].ToString(), out hasPaillettes))
                        hasPaillettes = false;

                    string notes = row["memNotes"].ToString();


                    // insert the Tsi Database record in current Server Connection
                    try
                    {
                        if (currServer.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                        {
                            using (SqlConnection cnt_I = new SqlConnection(connSqlToken))
                            {
                                try
                                {
                                    cnt_I.Open();

                                    // IDENTITY_INSERT has to be ON for SQL Server to accept an
                                    // explicit value in the identity column FileID. The batch
                                    // turns it off again on the same connection because a session
                                    // can have it on for only one table at a time.
                                    string query_I = "SET IDENTITY_INSERT SelriRaFiles ON; ";
                                    query_I += "INSERT INTO SelriRaFiles (FileID, Name, FileName, FilePath, FileTypeID, SizeX, SizeY, CreationTime, LastAccessTime, LastWriteTime, IsLocked, IsUpdated, CurrentVersion, VersionCount, Notes) VALUES (@FileID, @Name, @FileName, @FilePath, @FileTypeID, @SizeX, @SizeY, @CreationTime, @LastAccessTime, @LastWriteTime, @IsLocked, @IsUpdated, @CurrentVersion, @VersionCount,  @ArchiveNotes); ";
                                    query_I += "SET IDENTITY_INSERT SelriRaFiles OFF";

                                    using (SqlCommand cmd_I = new SqlCommand(query_I, cnt_I))
                                    {
                                        cmd_I.Parameters.Add("@FileID", SqlDbType.BigInt);
                                        cmd_I.Parameters["@FileID"].Value = myEmbroideryID;
                                        cmd_I.Parameters.Add("@Name", SqlDbType.NVarChar);
                                        cmd_I.Parameters["@Name"].Value = name;
                                        cmd_I.Parameters.Add("@FileName", SqlDbType.NVarChar);
                                        cmd_I.Parameters["@FileName"].Value = fileName;
                                        cmd_I.Parameters.Add("@FilePath", SqlDbType.NVarChar);
                                        cmd_I.Parameters["@FilePath"].Value = filePath;
                                        cmd_I.Parameters.Add("@FileTypeID", SqlDbType.Int);
                                        cmd_I.Parameters["@FileTypeID"].Value = fileTypeID;
                                        cmd_I.Parameters.Add("@SizeX", SqlDbType.Real);
                                        cmd_I.Parameters["@SizeX"].Value = sizeX;
                                        cmd_I.Parameters.Add("@SizeY", SqlDbType.Real);
                                        cmd_I.Parameters["@SizeY"].Value = sizeY;
                                        cmd_I.Parameters.Add("@CreationTime", SqlDbType.DateTime);
                                        cmd_I.Parameters["@CreationTime"].Value = creationTime;
                                        cmd_I.Parameters.Add("@LastAccessTime", SqlDbType.DateTime);
                                        cmd_I.Parameters["@LastAccessTime"].Value = lastAccessTime;
                                        cmd_I.Parameters.Add("@LastWriteTime", SqlDbType.DateTime);
                                        cmd_I.Parameters["@LastWriteTime"].Value = lastWriteTime;
                                        cmd_I.Parameters.Add("@IsLocked", SqlDbType.Bit);
                                        cmd_I.Parameters["@IsLocked"].Value = isLocked;
                                        cmd_I.Parameters.Add("@IsUpdated", SqlDbType.Bit);
                                        cmd_I.Parameters["@IsUpdated"].Value = isUpdated;
                                        cmd_I.Parameters.Add("@ArchiveNotes", SqlDbType.NVarChar);
                                        cmd_I.Parameters["@ArchiveNotes"].Value = archiveNotes;
                                        // Every imported design starts at version 0 with no
                                        // version history.
                                        cmd_I.Parameters.Add("@CurrentVersion", SqlDbType.Int);
                                        cmd_I.Parameters["@CurrentVersion"].Value = 0;
                                        cmd_I.Parameters.Add("@VersionCount", SqlDbType.Int);
                                        cmd_I.Parameters["@VersionCount"].Value = 0;

                                        cmd_I.ExecuteNonQuery();
                                    }

                                    // add EmbroideryProperties record
                                    query_I = "INSERT INTO EmbroideryProperties (EmbroideryID, StitchCount, ColorCount, HasAppliques, HasChenille, HasBorers, HasKordel, HasPaillettes, Notes) VALUES (@EmbroideryID, @StitchCount, @ColorCount, @HasAppliques, @HasChenille, @HasBorers, @HasKordel, @HasPaillettes, @EmbroideryNotes)";
                                    
                                    using (SqlCommand cmd_I = new SqlCommand(query_I, cnt_I))
                                    {
                                        cmd_I.Parameters.Add("@EmbroideryID", SqlDbType.BigInt);
                                        cmd_I.Parameters["@EmbroideryID"].Value = myEmbroideryID;
                                        cmd_I.Parameters.Add("@StitchCount", SqlDbType.Int);
                                        cmd_I.Parameters["@StitchCount"].Value = stitchCount;
                                        cmd_I.Parameters.Add("@ColorCount", SqlDbType.Int);
                                        cmd_I.Parameters["@ColorCount"].Value = colosCount;
                                        cmd_I.Parameters.Add("@HasAppliques", SqlDbType.Bit);
                                        cmd_I.Parameters["@HasAppliques"].Value = hasAppliques;
                                        cmd_I.Parameters.Add("@HasChenille", SqlDbType.Bit);
                                        cmd_I.Parameters["@HasChenille"].Value = hasChenille;
                                        cmd_I.Parameters.Add("@HasBorers", SqlDbType.Bit);
                                        cmd_I.Parameters["@HasBorers"].Value = hasBorers;
                                        cmd_I.Parameters.Add("@HasKordel", SqlDbType.Bit);
                                        cmd_I.Parameters["@HasKordel"].Value = hasKordel;
                                        cmd_I.Parameters.Add("@HasPaillettes", SqlDbType.Bit);
                                        cmd_I.Parameters["@HasPaillettes"].Value = hasPaillettes;
                                        cmd_I.Parameters.Add("@EmbroideryNotes", SqlDbType.NVarChar);
                                        cmd_I.Parameters["@EmbroideryNotes"].Value = notes;

                                        cmd_I.ExecuteNonQuery();
                                    }
                                }
                                catch (SqlException)
                                {
                                    ret = false;
                                }
                                catch (Exception)
                                {
                                    ret = false;
                                }
                                finally
                                {
                                    cnt_I.Close();
                                }
                            }
                        }
                        else if (currServer.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                        {
                            using (MySqlConnection cnt_I = new MySqlConnection(connSqlToken))
                            {
                                try
                                {
                                    cnt_I.Open();

                                    // This batch sets no identity switch; the explicit FileID is
                                    // sent as it stands in the INSERT.
                                    string query_I = "INSERT INTO selrirafiles (FileID, Name, FileName, FilePath, FileTypeID, SizeX, SizeY, CreationTime, LastAccessTime, LastWriteTime, IsLocked, IsUpdated, CurrentVersion, VersionCount, Notes) VALUES (@FileID, @Name, @FileName, @FilePath, @FileTypeID, @SizeX, @SizeY, @CreationTime, @LastAccessTime, @LastWriteTime, @IsLocked, @IsUpdated, @CurrentVersion, @VersionCount,  @ArchiveNotes); ";

                                    using (MySqlCommand cmd_I = new MySqlCommand(query_I, cnt_I))
                                    {
                                        cmd_I.Parameters.Add("@FileID", MySqlDbType.Int64);
                                        cmd_I.Parameters["@FileID"].Value = myEmbroideryID;
                                        cmd_I.Parameters.Add("@Name", MySqlDbType.VarChar);
                                        cmd_I.Parameters["@Name"].Value = name;
                                        cmd_I.Parameters.Add("@FileName", MySqlDbType.VarChar);
                                        cmd_I.Parameters["@FileName"].Value = fileName;
                                        cmd_I.Parameters.Add("@FilePath", MySqlDbType.VarChar);
                                        cmd_I.Parameters["@FilePath"].Value = filePath;
                                        cmd_I.Parameters.Add("@FileTypeID", MySqlDbType.Int32);
                                        cmd_I.Parameters["@FileTypeID"].Value = fileTypeID;
                                        // The sizes go to MySQL as Double, while the SQL Server
                                        // branch uses Real for the same float values.
                                        cmd_I.Parameters.Add("@SizeX", MySqlDbType.Double);
                                        cmd_I.Parameters["@SizeX"].Value = sizeX;
                                        cmd_I.Parameters.Add("@SizeY", MySqlDbType.Double);
                                        cmd_I.Parameters["@SizeY"].Value = sizeY;
                                        cmd_I.Parameters.Add("@CreationTime", MySqlDbType.DateTime);
                                        cmd_I.Parameters["@CreationTime"].Value = creationTime;
                                        cmd_I.Parameters.Add("@LastAccessTime", MySqlDbType.DateTime);
                                        cmd_I.Parameters["@LastAccessTime"].Value = lastAccessTime;
                                        cmd_I.Parameters.Add("@LastWriteTime", MySqlDbType.DateTime);
                                        cmd_I.Parameters["@LastWriteTime"].Value = lastWriteTime;
                                        cmd_I.Parameters.Add("@IsLocked", MySqlDbType.Bit);
                                        cmd_I.Parameters["@IsLocked"].Value = isLocked;
                                        cmd_I.Parameters.Add("@IsUpdated", MySqlDbType.Bit);
                                        cmd_I.Parameters["@IsUpdated"].Value = isUpdated;
                                        cmd_I.Parameters.Add("@ArchiveNotes", MySqlDbType.VarChar);
                                        cmd_I.Parameters["@ArchiveNotes"].Value = archiveNotes;
                                        cmd_I.Parameters.Add("@CurrentVersion", MySqlDbType.Int32);
                                        cmd_I.Parameters["@CurrentVersion"].Value = 0;
                                        cmd_I.Parameters.Add("@VersionCount", MySqlDbType.Int32);
                                        cmd_I.Parameters["@VersionCount"].Value = 0;

                                        cmd_I.ExecuteNonQuery();
                                    }

                                    // add EmbroideryProperties record
                                    query_I = "INSERT INTO embroideryproperties (EmbroideryID, StitchCount, ColorCount, HasAppliques, HasChenille, HasBorers, HasKordel, HasPaillettes, Notes) VALUES (@EmbroideryID, @StitchCount, @ColorCount, @HasAppliques, @HasChenille, @HasBorers, @HasKordel, @HasPaillettes, @EmbroideryNotes)";

                                    using (MySqlCommand cmd_I = new MySqlCommand(query_I, cnt_I))
                                    {
                                        cmd_I.Parameters.Add("@EmbroideryID", MySqlDbType.Int64);
                                        cmd_I.Parameters["@EmbroideryID"].Value = myEmbroideryID;
                                        cmd_I.Parameters.Add("@StitchCount", MySqlDbType.Int32);
                                        cmd_I.Parameters["@StitchCount"].Value = stitchCount;
                                        cmd_I.Parameters.Add("@ColorCount", MySqlDbType.Int32);
                                        cmd_I.Parameters["@ColorCount"].Value = colosCount;
                                        cmd_I.Parameters.Add("@HasAppliques", MySqlDbType.Bit);
                                        cmd_I.Parameters["@HasAppliques"].Value = hasAppliques;
                                        cmd_I.Parameters.Add("@HasChenille", MySqlDbType.Bit);
                                        cmd_I.Parameters["@HasChenille"].Value = hasChenille;
                                        cmd_I.Parameters.Add("@HasBorers", MySqlDbType.Bit);
                                        cmd_I.Parameters["@HasBorers"].Value = hasBorers;
                                        cmd_I.Parameters.Add("@HasKordel", MySqlDbType.Bit);
                                        cmd_I.Parameters["@HasKordel"].Value = hasKordel;
                                        cmd_I.Parameters.Add("@HasPaillettes", MySqlDbType.Bit);
                                        cmd_I.Parameters["@HasPaillettes"].Value = hasPaillettes;
                                        cmd_I.Parameters.Add("@EmbroideryNotes", MySqlDbType.VarChar);
                                        cmd_I.Parameters["@EmbroideryNotes"].Value = notes;

                                        cmd_I.ExecuteNonQuery();
                                    }
                                }
                                catch (SqlException)
                                {
                                    ret = false;
                                }
                                catch (Exception)
                                {
                                    ret = false;
                                }
                                finally
                                {
                                    cnt_I.Close();
                                }
                            }
                        }
                        else
                        {
                            ret = false;
                        }
                    }
                    catch (Exception)
                    {
                        ret = false;
                    }
                }

                // The first row that fails stops the import, and the rows inserted before it stay
                // in the database.
                if (!ret)
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Inserts a category named "_ArchiveKeys_" with ParentID 0 and returns its generated ID
        /// through mainKeyID. The insert and the ID query run in one batch on one connection, so
        /// the ID belongs to this insert. On failure mainKeyID stays 0, and the result is false.
        /// </summary>
        private bool CreateMainKeysCategory(Archive_SelriRa.ServerCredentials currServer, out long mainKeyID)
        {
            bool ret = true;

            string connSqlToken = currServer.GetConnectionString();

            mainKeyID = 0;
            string mainKeyText = "_ArchiveKeys_";


            try
            {
                if (currServer.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                {
                    string query_I = "INSERT INTO Categories (CategoryName, ParentID) VALUES (@CategoryName, @ParentID); ";
                    // SCOPE_IDENTITY returns a decimal; casting it to bigint makes ExecuteScalar
                    // return an Int64, so the (Int64) unboxing below does not throw.
                    query_I += "SELECT CAST(SCOPE_IDENTITY() AS bigint);";

                    using (SqlConnection cnt_I = new SqlConnection(connSqlToken))
                    {
                        try
                        {
                            cnt_I.Open();

                            using (SqlCommand cmd_I = new SqlCommand(query_I, cnt_I))
                            {
                                cmd_I.Parameters.Add("@CategoryName", SqlDbType.NVarChar);
                                cmd_I.Parameters["@CategoryName"].Value = mainKeyText;
                                cmd_I.Parameters.Add("@ParentID", SqlDbType.BigInt);
                                cmd_I.Parameters["@ParentID"].Value = 0;

                                mainKeyID = (Int64)cmd_I.ExecuteScalar();
                            }
                        }
                        catch (SqlException)
                        {
                            ret = false;
                        }
                        catch (Exception)
                        {
                            ret = false;
                        }
                        finally
                        {
                            cnt_I.Close();
                        }
                    }
                }
                else if (currServer.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                {
                    string query_I = "INSERT INTO categories (CategoryName, ParentID) VALUES (@CategoryName, @ParentID); ";
                    // LAST_INSERT_ID is tracked per connection, so it returns the ID from the
                    // insert just above on this same connection.
                    query_I += "SELECT LAST_INSERT_ID();";

                    using (MySqlConnection cnt_I = new MySqlConnection(connSqlToken))
                    {
                        try
                        {
                            cnt_I.Open();

                            using (MySqlCommand cmd_I = new MySqlCommand(query_I, cnt_I))
                            {
                                cmd_I.Parameters.Add("@CategoryName", MySqlDbType.VarChar);
                                cmd_I.Parameters["@CategoryName"].Value = mainKeyText;
                                cmd_I.Parameters.Add("@ParentID", MySqlDbType.Int64);
                                cmd_I.Parameters["@ParentID"].Value = 0;

                                try
                                {
                                    var result = cmd_I.ExecuteScalar();

                                    // Convert.ToInt64 accepts whichever integer type the provider
                                    // returns for LAST_INSERT_ID, where a direct cast could fail.
                                    mainKeyID = Convert.ToInt64(result);
                                }
                                catch (Exception)
                                {
                                    ret = false;
                                }
                            }
                        }
                        catch (MySqlException)
                        {
                            ret = false;
                        }
                        catch (Exception)
                        {
                            ret = false;
                        }
                        finally
                        {
                            cnt_I.Close();
                        }
                    }
                }
                else
                {
                    ret = false;
                }
            }
            catch (Exception)
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Imports key number index as a three-level branch. It inserts the key's description as a
        /// category under mainKeyID and each of its values as a child of that category. Every
        /// embroidery listed for a value is linked to the value's category in FilesInCategory.
        /// Column names are built from index and the import language. The result is false if no
        /// Keys row has lngKeyID equal to index, or if any insert fails; the loops stop at the
        /// first failure.
        /// </summary>
        private bool ImportKeysTable(Archive_SelriRa.ServerCredentials currServer, int index, long mainKeyID, DataTable dataTableKeys, DataTable dataTableKeyValues, DataTable dataTableEmbroideryKey)
        {
            string connSqlToken = currServer.GetConnectionString();

            bool ret = true;

            // The Keys table is matched by ID, not by row position: key 3 needs a row whose
            // lngKeyID is 3.
            DataRow[] r = dataTableKeys.Select("lngKeyID = " + index.ToString());
            ret = r.Count() > 0;
            if (ret)
            {
                // Maps the import language to a column suffix, for example "German" to "GER",
                // which selects strKeyDescriptionGER. Any language not listed, including an empty
                // one, uses the English columns.
                string languageCode = "ENG";
                switch (_ImportLanguage)
                {
                    case "Italian": languageCode = "ITA"; break;
                    case "French": languageCode = "FRE"; break;
                    case "Spanish": languageCode = "SPA"; break;
                    case "Portuguese": languageCode = "POR"; break;
                    case "German": languageCode = "GER"; break;
                    default: languageCode = "ENG"; break;
                }

                string key0Text = "strKeyDescription" + languageCode;
                string key0 = r[0][key0Text].ToString();

                string keyText = key0;
                // The new key category's ID; every value category of this key is inserted under
                // it.
                long keyID = 0;
                try
                {
                    if (currServer.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                    {
                        string query_I = "INSERT INTO Categories (CategoryName, ParentID) VALUES (@CategoryName, @ParentID); ";
                        query_I += "SELECT CAST(SCOPE_IDENTITY() AS bigint);";

                        using (SqlConnection cnt_I = new SqlConnection(connSqlToken))
                        {
                            try
                            {
                                cnt_I.Open();

                                using (SqlCommand cmd_I = new SqlCommand(query_I, cnt_I))
                                {
                                    cmd_I.Parameters.Add("@CategoryName", SqlDbType.NVarChar);
                                    cmd_I.Parameters["@CategoryName"].Value = keyText;
                                    cmd_I.Parameters.Add("@ParentID", SqlDbType.BigInt);
                                    cmd_I.Parameters["@ParentID"].Value = mainKeyID;

                                    keyID = (Int64)cmd_I.ExecuteScalar();
                                }
                            }
                            catch (SqlException)
                            {
                                ret = false;
                            }
                            catch (Exception)
                            {
                                ret = false;
                            }
                            finally
                            {
                                cnt_I.Close();
                            }
                        }

                    }
                    else if (currServer.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                    {
                        string query_I = "INSERT INTO categories (CategoryName, ParentID) VALUES (@CategoryName, @ParentID); ";
                        query_I += "SELECT LAST_INSERT_ID();";

                        using (MySqlConnection cnt_I = new MySqlConnection(connSqlToken))
                        {
                            try
                            {
                                cnt_I.Open();

                                using (MySqlCommand cmd_I = new MySqlCommand(query_I, cnt_I))
                                {
                                    cmd_I.Parameters.Add("@CategoryName", MySqlDbType.VarChar);
                                    cmd_I.Parameters["@CategoryName"].Value = keyText;
                                    cmd_I.Parameters.Add("@ParentID", MySqlDbType.Int64);
                                    cmd_I.Parameters["@ParentID"].Value = mainKeyID;

                                    try
                                    {
                                        var result = cmd_I.ExecuteScalar();

                                        keyID = Convert.ToInt64(result);
                                    }
                                    catch (Exception)
                                    {
                                        ret = false;
                                    }
                                }
                            }
                            catch (MySqlException)
                            {
                                ret = false;
                            }
                            catch (Exception)
                            {
                                ret = false;
                            }
                            finally
                            {
                                cnt_I.Close();
                            }
                        }
                    }
                    else
                    {
                        ret = false;
                    }
                }
                catch (Exception)
                {
                    ret = false;
                }


                if (ret)
                {
                    long keyValueID = 0;

                    foreach (DataRow row in dataTableKeyValues.Rows)
                    {
                        // For index 3 and Italian, the value ID column is lngKey3ValueID and the
                        // text column is strKey3ValueITA.
                        string lngKeyNValueIDText = "lngKey" + index.ToString() + "ValueID";
                        long lngKeyNValueID = long.Parse(row[lngKeyNValueIDText].ToString());

                        string strKeyNValueLango = "strKey" + index.ToString() + "Value" + languageCode;
                        string strKeyNValue = row[strKeyNValueLango].ToString();

                        try
                        {
                            if (currServer.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                            {
                                string query_I = "INSERT INTO Categories (CategoryName, ParentID) VALUES (@CategoryName, @ParentID); ";
                                query_I += "SELECT CAST(SCOPE_IDENTITY() AS bigint);";

                                using (SqlConnection cnt_I = new SqlConnection(connSqlToken))
                                {
                                    try
                                    {
                                        cnt_I.Open();

                                        using (SqlCommand cmd_I = new SqlCommand(query_I, cnt_I))
                                        {
                                            cmd_I.Parameters.Add("@CategoryName", SqlDbType.NVarChar);
                                            cmd_I.Parameters["@CategoryName"].Value = strKeyNValue;
                                            cmd_I.Parameters.Add("@ParentID", SqlDbType.BigInt);
                                            // Each value category hangs under the key category
                                            // created above.
                                            cmd_I.Parameters["@ParentID"].Value = keyID;

                                            keyValueID = (Int64)cmd_I.ExecuteScalar();
                                        }
                                    }
                                    catch (SqlException)
                                    {
                                        ret = false;
                                    }
                                    catch (Exception)
                                    {
                                        ret = false;
                                    }
                                    finally
                                    {
                                        cnt_I.Close();
                                    }
                                }
                            }
                            else if (currServer.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                            {
                                string query_I = "INSERT INTO categories (CategoryName, ParentID) VALUES (@CategoryName, @ParentID); ";
                                query_I += "SELECT LAST_INSERT_ID();";

                                using (MySqlConnection cnt_I = new MySqlConnection(connSqlToken))
                                {
                                    try
                                    {
                                        cnt_I.Open();

                                        using (MySqlCommand cmd_I = new MySqlCommand(query_I, cnt_I))
                                        {
                                            cmd_I.Parameters.Add("@CategoryName", MySqlDbType.VarChar);
                                            cmd_I.Parameters["@CategoryName"].Value = strKeyNValue;
                                            cmd_I.Parameters.Add("@ParentID", MySqlDbType.Int64);
                                            cmd_I.Parameters["@ParentID"].Value = keyID;

                                            try
                                            {
                                                var result = cmd_I.ExecuteScalar();

                                                keyValueID = Convert.ToInt64(result);
                                            }
                                            catch (Exception)
                                            {
                                                ret = false;
                                            }
                                        }
                                    }
                                    catch (MySqlException)
                                    {
                                        ret = false;
                                    }
                                    catch (Exception)
                                    {
                                        ret = false;
                                    }
                                    finally
                                    {
                                        cnt_I.Close();
                                    }
                                }
                            }
                            else
                            {
                                ret = false;
                            }
                        }
                        catch (Exception)
                        {
                            ret = false;
                        }


                        if (ret)
                        {
                            // The filter "lngKey3ValueID = 17", for example, selects every
                            // embroidery tagged with value 17, and each one is linked to the
                            // category just created for that value.
                            foreach (DataRow rowKeyValue in dataTableEmbroideryKey.Select(lngKeyNValueIDText + " = " + lngKeyNValueID.ToString()))
                            {
                                // The embroidery ID is inserted as FileID, which relies on
                                // ImportSelriRaFilesTable having kept the archive IDs.
                                long myEmbroideryID = long.Parse(rowKeyValue["lngEmbroideryID"].ToString());

                                try
                                {
                                    if (currServer.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                                    {
                                        string query_I = "INSERT INTO FilesInCategory (FileID, CategoryID) VALUES (@FileID, @CategoryID)";

                                        using (SqlConnection cnt_I = new SqlConnection(connSqlToken))
                                        {
                                            try
                                            {
                                                cnt_I.Open();

                                                using (SqlCommand cmd_I = new SqlCommand(query_I, cnt_I))
                                                {
                                                    cmd_I.Parameters.Add("@FileID", SqlDbType.BigInt);
                                                    cmd_I.Parameters["@FileID"].Value = myEmbroideryID;
                                                    cmd_I.Parameters.Add("@CategoryID", SqlDbType.BigInt);
                                                    cmd_I.Parameters["@CategoryID"].Value = keyValueID;

                                                    cmd_I.ExecuteNonQuery();
                                                }
                                            }
                                            catch (SqlException)
                                            {
                                                ret = false;
                                            }
                                            catch (Exception)
                                            {
                                                ret = false;
                                            }
                                            finally
                                            {
                                                cnt_I.Close();
                                            }
                                        }
                                    }
                                    else if (currServer.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                                    {
                                        string query_I = "INSERT INTO filesincategory (FileID, CategoryID) VALUES (@FileID, @CategoryID)";

                                        using (MySqlConnection cnt_I = new MySqlConnection(connSqlToken))
                                        {
                                            try
                                            {
                                                cnt_I.Open();

                                                using (MySqlCommand cmd_I = new MySqlCommand(query_I, cnt_I))
                                                {
                                                    cmd_I.Parameters.Add("@FileID", MySqlDbType.Int64);
                                                    cmd_I.Parameters["@FileID"].Value = myEmbroideryID;
                                                    cmd_I.Parameters.Add("@CategoryID", MySqlDbType.Int64);
                                                    cmd_I.Parameters["@CategoryID"].Value = keyValueID;

                                                    cmd_I.ExecuteNonQuery();
                                                }
                                            }
                                            catch (MySqlException)
                                            {
                                                ret = false;
                                            }
                                            catch (Exception)
                                            {
                                                ret = false;
                                            }
                                            finally
                                            {
                                                cnt_I.Close();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        ret = false;
                                    }
                                }
                                catch (Exception)
                                {
                                    ret = false;
                                }

                                if (!ret)
                                    break;
                            }
                        }

                        // A failed value insert or link ends this key; ImportArchiveMdb then skips
                        // the remaining keys.
                        if (!ret)
                            break;

                    }
                }

            }

            return ret;
        }

        /// <summary>
        /// Converts an old-layout archive in three steps: check that the real design folder exists,
        /// back up the mdb's folder, then build category folders and move files into them. Each
        /// step runs only if the one before succeeded, and errMessage names the step that failed.
        /// </summary>
        private bool ConvertMdbDatabase(DataTable dtEmbroideries, DataTable dtEmbroideryCategories, DataTable dtEmbroideriesInCategory, out string errMessage)
        {
            errMessage = string.Empty;

            // The real folder is RemotePath when the mdb path is UNC and LocalPath otherwise, not
            // the Import paths read from the mdb.
            string realPath = GetRealEmbroideriesFolderPath();

            bool ret = Directory.Exists(realPath);
            if (!ret)
            {
                errMessage = "EmbroideriesFolderPath not found";
            }

            if (ret)
            {
                // The backup runs before any file is moved, so the original folder contents are
                // copied first.
                ret = FullBackupMdbDatabase();
                if (!ret)
                {
                    errMessage = "FullBackupMdbDatabase error";
                }
            }

            if (ret)
            {
                // Categories with lngParentID 0 are the top level, so the recursion starts from 0
                // with the real folder as their parent path.
                ret = BuildMdbCategoriesFolders(dtEmbroideries, dtEmbroideryCategories, dtEmbroideriesInCategory, 0, realPath);
                if (!ret)
                {
                    errMessage = "BuildMdbCategoriesFolders error";
                }
            }

            return ret;
        }


        /// <summary>
        /// Copies the whole folder that holds the mdb, subfolders included, to a free sibling name.
        /// "C:\Arch" is copied to "C:\Arch_Backup", or to "C:\Arch_Backup (1)", "(2)" and so on
        /// when those exist. Any exception during the copy gives false.
        /// </summary>
        private bool FullBackupMdbDatabase()
        {
            bool ret = true;

            try
            {
                string dirPath = Path.GetDirectoryName(_ImportMdbFilePath);
                ret = Directory.Exists(dirPath);
                if (ret)
                {
                    string dirPathCopy = dirPath + "_Backup";

                    int counter = 0;
                    // Counts up until a name is free, so an existing backup is never overwritten.
                    while (Directory.Exists(dirPathCopy))
                    {
                        counter++;
                        dirPathCopy = dirPath + "_Backup (" + counter.ToString() + ")";
                    }

                    ret = DirectoryCopy(dirPath, dirPathCopy, true);
                }
            }
            catch (Exception)
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Walks the category tree depth first, starting from the children of categoryID. For each
        /// child in ascending ID order, it creates a folder named in the import language under
        /// realCategoryPath, moves that category's files there, then recurses into the child.
        /// Category 5 named "Flowers" under parent 0 and root "D:\Emb", for example, becomes
        /// "D:\Emb\Flowers". The first failure stops the walk.
        /// </summary>
        private bool BuildMdbCategoriesFolders(DataTable dtEmbroideries, DataTable dtEmbroideryCategories, DataTable dtEmbroideriesInCategory, long categoryID, string realCategoryPath)
        {
            // Create the Subfolders
            // Move Files in in Folders

            bool ret = true;

            try
            {
                // Excluding the category itself stops a row whose parent is its own ID, such as a
                // root row with ID 0 and parent 0, from recursing forever.
                string categoryFilter = "lngParentID = " + categoryID + " AND lngCategoryID <> " + categoryID;
                string ordering = "lngCategoryID ASC";
                DataRow[] douECESRows = dtEmbroideryCategories.Select(categoryFilter, ordering);
                for (int i = 0; i < douECESRows.Length; i++)
                {
                    long currCategoryID = Convert.ToInt64(douECESRows[i]["lngCategoryID"]);

                    String folderName = String.Empty;

                    // Languages without a case here use the English category column.
                    switch (_ImportLanguage)
                    {
                        case "English": folderName = douECESRows[i]["strCategoryENG"].ToString(); break;
                        case "Italian": folderName = douECESRows[i]["strCategoryITA"].ToString(); break;
                        case "French": folderName = douECESRows[i]["strCategoryFRE"].ToString(); break;
                        case "Spanish": folderName = douECESRows[i]["strCategorySPA"].ToString(); break;
                        case "Portuguese": folderName = douECESRows[i]["strCategoryPOR"].ToString(); break;
                        default: folderName = douECESRows[i]["strCategoryENG"].ToString(); break;
                    }


                    string realCurrCategoryPath = String.Empty;

                    // An empty cleaned name gets "Category_" plus the first free number from 1: if
                    // "Category_1" exists, the folder is "Category_2".
                    folderName = GetCorrectFolderName(folderName);
                    if (String.IsNullOrEmpty(folderName))
                    {
                        folderName = "Category_";

                        realCurrCategoryPath = realCategoryPath + "\\" + folderName;

                        int counter = 1;
                        while (Directory.Exists(realCurrCategoryPath + counter.ToString()))
                        {
                            counter++;
                        }
                        realCurrCategoryPath += counter.ToString();

                        Directory.CreateDirectory(realCurrCategoryPath);
                    }
                    else
                    {
                        realCurrCategoryPath = realCategoryPath + "\\" + folderName;

                        // An existing folder with the same name is reused, so sibling categories
                        // whose cleaned names match share one folder.
                        if (!Directory.Exists(realCurrCategoryPath))
                        {
                            Directory.CreateDirectory(realCurrCategoryPath);
                        }
                    }

                    if (ret)
                    {
                        // Files are moved for this category before its children are visited;
                        // MoveMdbFilesToCategoryFolder leaves a file in place when a child
                        // category also holds it.
                        ret = MoveMdbFilesToCategoryFolder(dtEmbroideries, dtEmbroideryCategories, dtEmbroideriesInCategory, currCategoryID, realCurrCategoryPath);
                    }

                    if (ret)
                    {
                        ret = BuildMdbCategoriesFolders(dtEmbroideries, dtEmbroideryCategories, dtEmbroideriesInCategory, currCategoryID, realCurrCategoryPath);
                    }

                    if (!ret)
                        break;
                }
            }
            catch (Exception)
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Moves the design files of one category from the root of the real design folder into
        /// realCategoryPath and rewrites their strPath. A design that also belongs to a direct
        /// child of this category is skipped here. It is moved when the recursion reaches that
        /// child, so it ends up in the child's folder. A single failed move is ignored; only an
        /// exception outside the moves makes the result false.
        /// </summary>
        private bool MoveMdbFilesToCategoryFolder(DataTable dtEmbroideries, DataTable dtEmbroideryCategories, DataTable dtEmbroideriesInCategory, long categoryID, string realCategoryPath)
        {
            bool ret = true;

            try
            {
                string realEmbroideriesFolderPath = GetRealEmbroideriesFolderPath();

                // Pairs each category row with each of its membership rows; the filters below
                // select from these pairs.
                var douECIEsRows = from tableEmbroideryCategories in dtEmbroideryCategories.AsEnumerable()
                                 join tableEmbroideriesInCategory in dtEmbroideriesInCategory.AsEnumerable()
                                 on tableEmbroideryCategories["lngCategoryID"] equals tableEmbroideriesInCategory["lngCategoryID"]
                                 select new
                                 {
                                     tableEmbroideryCategories,
                                     tableEmbroideriesInCategory
                                 };

                // IDs are compared as strings, ignoring case, so a stored 5 matches categoryID 5
                // whatever numeric type the column uses.
                var ids = from c in douECIEsRows
                          where string.Compare(c.tableEmbroideryCategories["lngCategoryID"].ToString(), categoryID.ToString(), true) == 0
                          select Convert.ToInt64(c.tableEmbroideriesInCategory["lngEmbroideryID"]);

                var embroideriesID = ids.ToArray();

                for (int i = 0; i < embroideriesID.Length; i++)
                {
                    long currEmbroideryID = embroideriesID[i];

                    // douECIEsRows is a deferred query, so this Count runs the join again for each
                    // ID. It counts memberships of this design in categories whose parent is
                    // categoryID.
                    var count = (from c in douECIEsRows
                                 where (string.Compare(c.tableEmbroideryCategories["lngParentID"].ToString(), categoryID.ToString(), true) == 0) && (string.Compare(c.tableEmbroideriesInCategory["lngEmbroideryID"].ToString(), currEmbroideryID.ToString(), true) == 0)
                                 select c.tableEmbroideriesInCategory["lngEmbroideryID"]
                                ).Count();

                    if (count == 0)
                    {
                        string dataFilter = "lngEmbroideryID = " + currEmbroideryID;

                        DataRow[] dtERows = dtEmbroideries.Select(dataFilter);

                        string fileName = String.Empty;
                        string filePath = String.Empty;
                        string newFilePath = String.Empty;
                        string realSourceFilePath =String.Empty;
                        string realDestFilePath = String.Empty;

                        // A design moves only if exactly one Embroideries row has its ID.
                        bool canMove = dtERows.Count() == 1;
                        if (canMove)
                        {
                            filePath = SlashTrim(dtERows[0]["strPath"].ToString());
                            // With _ImportLocalPath "D:\Emb", the path "D:\Emb\a.dst" passes and
                            // "E:\Other\a.dst" does not. The added backslash stops "D:\Emb2\a.dst"
                            // from passing as well.
                            canMove = filePath.ToLower().StartsWith(_ImportLocalPath.ToLower() + "\\");
                        }

                        if (canMove)
                        {
                            fileName = dtERows[0]["strFileName"].ToString();

                            // The source is a file of this name directly in the real design
                            // folder, not in any subfolder named by strPath.
                            realSourceFilePath = realEmbroideriesFolderPath + "\\" + fileName;
                            canMove = File.Exists(realSourceFilePath);
                        }

                        if (canMove)
                        {
                            realDestFilePath = realCategoryPath + "\\" + fileName;
                            // Stripping the root gives a path relative to it: with root "D:\Emb",
                            // "D:\Emb\Flowers\a.dst" becomes "\Flowers\a.dst". That leading
                            // backslash is what ImportArchiveMdb later detects as a relative path.
                            newFilePath = realDestFilePath.Substring(realEmbroideriesFolderPath.Length);

                            // strPath is rewritten before the destination check, so the row points
                            // at the category folder even when a file with that name is already
                            // there and nothing is moved.
                            dtERows[0]["strPath"] = newFilePath;
                            
                            canMove = !File.Exists(realDestFilePath);
                        }

                        if (canMove)
                        {
                            try
                            {
                                // A failed move is ignored, and the row keeps its new path.
                                File.Move(realSourceFilePath, realDestFilePath);
                            }
                            catch(Exception)
                            {
                            }

                        }
                    }
                }
            }
            catch (Exception)
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Picks the folder that holds the design files for the current mdb: RemotePath when the
        /// mdb path starts with two backslashes, LocalPath otherwise.
        /// </summary>
        private string GetRealEmbroideriesFolderPath()
        {
            string realEmbroideriesFolderPath = String.Empty;

            if (_ImportMdbFilePath.StartsWith("\\\\"))
            {
                realEmbroideriesFolderPath = _RemotePath;
            }
            else
            {
                realEmbroideriesFolderPath = _LocalPath;
            }

            return realEmbroideriesFolderPath;
        }

        /// <summary>
        /// Copies the files of sourceDirName into destDirName, creating the destination if needed,
        /// and recurses into subfolders when copySubDirs is true. The result is false only when the
        /// source is missing. File.CopyTo with overwrite off throws if a target file exists, and
        /// FullBackupMdbDatabase turns that exception into false.
        /// </summary>
        private bool DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            bool ret = true;

            DirectoryInfo dir = new DirectoryInfo(sourceDirName);

            ret = dir.Exists;
            if (ret)
            {
                // The subfolder list is read before the destination is created, so a destination
                // inside the source is not copied into itself.
                DirectoryInfo[] dirs = dir.GetDirectories();

                if (!Directory.Exists(destDirName))
                {
                    Directory.CreateDirectory(destDirName);
                }

                FileInfo[] files = dir.GetFiles();
                foreach (FileInfo file in files)
                {
                    string temppath = Path.Combine(destDirName, file.Name);
                    file.CopyTo(temppath, false);
                }

                if (copySubDirs)
                {
                    foreach (DirectoryInfo subdir in dirs)
                    {
                        string temppath = Path.Combine(destDirName, subdir.Name);
                        DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                    }
                }

            }

            return ret;
        }


        /// <summary>
        /// Collapses doubled backslashes after an optional leading UNC prefix and drops one
        /// trailing backslash. "C:\\Emb\\a.dst" becomes "C:\Emb\a.dst", and "\\srv\share\dir\"
        /// becomes "\\srv\share\dir". Strings of two characters or fewer only lose a trailing
        /// backslash. If anything throws, as a null input does, the input is returned unchanged.
        /// </summary>
        private string SlashTrim(string stringToChange)
        {
            string ret = stringToChange;
            try
            {
                if (ret.Length > 2)
                {
                    string uncPrefix = String.Empty;
                    string rest = String.Empty;

                    // The UNC prefix is set aside first; otherwise the Replace below would
                    // collapse "\\srv" into "\srv".
                    if (ret.StartsWith("\\\\"))
                    {
                        uncPrefix = "\\\\";
                        rest = ret.Substring(2);
                    }
                    else
                    {
                        uncPrefix = String.Empty;
                        rest = ret;
                    }

                    rest = rest.Replace("\\\\", "\\");

                    ret = uncPrefix + rest;
                }

                if (ret.EndsWith("\\"))
                {
                    ret = ret.Substring(0, ret.Length - 1);
                }
            }
            catch (Exception)
            {
                ret = stringToChange;
            }

            return ret;
        }

        /// <summary>
        /// Turns a category name into a folder name. It strips leading dots, then trailing dots,
        /// then removes \ / : * ? " &lt; &gt; | along with ' and @. "..Flowers." becomes "Flowers",
        /// and "A/B" becomes "AB". An empty result makes BuildMdbCategoriesFolders fall back to a
        /// numbered "Category_" name.
        /// </summary>
        private string GetCorrectFolderName(string folderName)
        {
            string ret = folderName;

            // Each pass drops one leading dot, and the loop ends at the first character that is
            // not a dot.
            for (int i = 0; i < ret.Length; ret = ret.Substring(1), i++)
            {
                if (!ret.StartsWith("."))
                    break;
            }

            // Each pass drops one trailing dot in the same way.
            for (int i = 0; i < ret.Length; ret = ret.Substring(0, ret.Length - 1), i++)
            {
                if (!ret.EndsWith("."))
                    break;
            }

            ret = ret.Replace("\\", "");
            ret = ret.Replace("/", "");
            ret = ret.Replace(":", "");
            ret = ret.Replace("*", "");
            ret = ret.Replace("?", "");
            ret = ret.Replace("\"", "");
            ret = ret.Replace("<", "");
            ret = ret.Replace(">", "");
            ret = ret.Replace("|", "");
            ret = ret.Replace("'", "");
            ret = ret.Replace("@", "");

            return ret;
        }


    }
}
