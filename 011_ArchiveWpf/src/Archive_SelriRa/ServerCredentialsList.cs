/*
 * Keeps a list of SQL Server and MySQL server entries with their logins and databases, and tracks
 * which server and which database are current. Entries are read from an XML settings file, which
 * stores passwords encrypted. If the file yields nothing, the servers are found instead by network
 * browsing, then SMO, then the local registry. Save encrypts copies of the entries so the list in
 * memory keeps plain passwords, and Load decrypts them in place. Most lookups go through the one
 * entry whose IsCurrentServer flag is set, and ShouldStopLoading can be set from another thread to
 * cut the loading loops short.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Sql;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Xml.Serialization;
using Microsoft.Win32;
using Microsoft.SqlServer.Management.Smo;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;
using System.Data.Entity;
using System.Data.Common;

namespace Archive_SelriRa
{
    /// <summary>
    /// Server names are matched case-insensitively everywhere. The lookups treat an entry as found
    /// only when exactly one entry matches, so the AddServer overloads refuse a name that is
    /// already present.
    /// </summary>
    public class ServerCredentialsList
    {
        /// <summary>
        /// Owns the entries. LoadServersFromDataFile replaces this list object, so a reference
        /// taken from ServerList before a load goes stale afterwards.
        /// </summary>
        private List<ServerCredentials> _ServerList;
        private string _ServerSettingsFilePath;
        /// <summary>
        /// Volatile because the loading loops poll it while another thread may set it. Every load
        /// method checks it between items, and it is never reset, so once set it makes every later
        /// load report false.
        /// </summary>
        private volatile bool _ShouldStopLoading;

        public List<ServerCredentials> ServerList
        {
            get
            {
                return _ServerList;
            }
            set
            {
                _ServerList = value;
            }
        }

        public string ServerSettingsFilePath
        {
            get
            {
                return _ServerSettingsFilePath;
            }
            set
            {
                _ServerSettingsFilePath = value;
            }
        }

        public bool ShouldStopLoading
        {
            get
            {
                return _ShouldStopLoading;
            }
            set
            {
                _ShouldStopLoading = value;
            }
        }

        /// <summary>
        /// Used by Encrypt and Decrypt to build the TripleDES key. Changing it means passwords in
        /// files saved earlier can no longer be decrypted, and LoadServersFromDataFile then returns
        /// false.
        /// </summary>
        private string SECURITY_KEY = "<security-key>";

        /// <summary>
        /// Uses the per-user roaming ApplicationData folder, so each Windows user gets a separate
        /// settings file under the SelriRa folder.
        /// </summary>
        public ServerCredentialsList()
        {
            this._ShouldStopLoading = false;

            this._ServerSettingsFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                @"\SelriRa\ServerSettings.xml";
            this._ServerList = new List<ServerCredentials>();
        }

        public ServerCredentialsList(string serverSettingsFilePath)
        {
            this._ShouldStopLoading = false;

            this._ServerSettingsFilePath = serverSettingsFilePath;

            this._ServerList = new List<ServerCredentials>();
        }

        /// <summary>
        /// Builds a new list and puts in a new ServerCredentials made from each source entry, so
        /// adding or removing entries in one list does not affect the other. The stop flag is
        /// reset, not copied.
        /// </summary>
        public ServerCredentialsList(ServerCredentialsList scList)
        {
            this._ShouldStopLoading = false;

            this._ServerSettingsFilePath = scList.ServerSettingsFilePath;
            this._ServerList = new List<ServerCredentials>();
            foreach (ServerCredentials serverCredentials1 in scList.ServerList)
            {
                ServerCredentials serverCredentials = new ServerCredentials(serverCredentials1);
                this._ServerList.Add(serverCredentials);
            }
        }

        /// <summary>
        /// Reads the file first and asks the network only when the file load worked but gave no
        /// entries. For example, a missing file gives an empty list and true, so discovery runs. An
        /// unreadable file gives false, and discovery is skipped.
        /// </summary>
        public bool LoadServers()
        {
            bool loaded = this.LoadServersFromDataFile();

            // A stop request that arrives after the file step still forces false, which also keeps
            // network discovery from starting.
            if (this._ShouldStopLoading)
            {
                loaded = false;
            }

            if (loaded && IsEmptyServersList())
            {
                loaded = this.LoadSqlServersFromNetwork();
            }

            return loaded;
        }

        /// <summary>
        /// The path is stored permanently, so later calls to SaveServersToDataFile write to this
        /// same file.
        /// </summary>
        public bool LoadServers(string dataFilePath)
        {
            this._ServerSettingsFilePath = dataFilePath;

            return this.LoadServers();
        }

        /// <summary>
        /// Returns true with an empty list when the file does not exist, so only a read, parse or
        /// decrypt failure (or a stop request) returns false.
        /// </summary>
        public bool LoadServersFromDataFile()
        {
            bool loaded = true;

            try
            {
                // The list is replaced before reading. If deserialization throws, the object is
                // left with an empty list, not the entries it held before.
                _ServerList = new List<ServerCredentials>();
                if (File.Exists(this._ServerSettingsFilePath))
                {
                    XmlSerializer deserializer = new XmlSerializer(typeof(List<ServerCredentials>));
                    TextReader textReader = new StreamReader(_ServerSettingsFilePath);
                    // Passwords come out of the file still in Base64 cipher form and are decrypted
                    // in place below.
                    this._ServerList = (List<ServerCredentials>)deserializer.Deserialize(textReader);

                    textReader.Close();

                    foreach (ServerCredentials serverCredentials in this._ServerList)
                    {
                        // If stopped here, the entries after this point keep their encrypted
                        // passwords while earlier ones are already plain text, and false is
                        // returned.
                        if (this._ShouldStopLoading)
                        {
                            loaded = false;
                            break;
                        }

                        // useHashing must be true here to match SaveServersToDataFile. A
                        // non-Base64 value or a different key throws, which the catch turns into
                        // false, leaving a partly decrypted list.
                        serverCredentials.Password = Decrypt(serverCredentials.Password, true);
                    }
                }
            }
            catch (Exception ex)
            {
                loaded = false;
            }

            return loaded;
        }

        public bool LoadServersFromDataFile(string dataFilePath)
        {
            this._ServerSettingsFilePath = dataFilePath;

            return this.LoadServersFromDataFile();
        }

        /// <summary>
        /// Writes the whole list, replacing the file's old contents. Any exception, from encryption
        /// or file IO, is turned into false.
        /// </summary>
        public bool SaveServersToDataFile()
        {
            bool saved = true;

            try
            {
                List<ServerCredentials> tmpServerList = new List<ServerCredentials>();
                ServerCredentials tmpServerCredentials;
                foreach (ServerCredentials serverCredentials in this._ServerList)
                {
                    // Works on copies so the caller's entries keep their plain-text passwords
                    // after saving.
                    tmpServerCredentials = new ServerCredentials(serverCredentials);
                    // A null password makes the UTF-8 conversion in Encrypt throw, so one entry
                    // without a password makes the whole save fail.
                    tmpServerCredentials.Password = Encrypt(tmpServerCredentials.Password, true);

                    tmpServerList.Add(tmpServerCredentials);
                }

                XmlSerializer serializer = new XmlSerializer(typeof(List<ServerCredentials>));
                // StreamWriter creates or truncates the file. It throws if the folder does not
                // exist, which also ends up as false.
                using (TextWriter wr = new StreamWriter(this._ServerSettingsFilePath))
                {
                    serializer.Serialize(wr, tmpServerList);
                    wr.Close();
                }
            }
            catch (Exception ex)
            {
                saved = false;
            }

            return saved;
        }

        public bool SaveServersToDataFile(string dataFilePath)
        {
            this._ServerSettingsFilePath = dataFilePath;

            return this.SaveServersToDataFile();
        }

        /// <summary>
        /// Converts the text to UTF-8 bytes, encrypts them with TripleDES in ECB mode with PKCS7
        /// padding, and returns Base64. With PKCS7 the cipher is always a whole number of 8-byte
        /// blocks, at least one more byte than the input. So a 5-byte password gives 8 bytes, which
        /// is 12 Base64 characters, and an 8-byte password gives 16 bytes, which is 24 characters.
        /// </summary>
        public string Encrypt(string toEncrypt, bool useHashing)
        {
            byte[] keyArray;
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

            string key = SECURITY_KEY;
            //If hashing use get hashcode regards to your key
            if (useHashing)
            {
                // MD5 yields 16 bytes, which is a valid two-key TripleDES key length whatever the
                // length of SECURITY_KEY.
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
                //Always release the resources and flush data
                // of the Cryptographic service provide. Best Practice
                hashmd5.Clear();
            }
            else
                keyArray = UTF8Encoding.UTF8.GetBytes(key);

            // Without hashing, the raw key bytes must be exactly 16 or 24 long, or setting
            // tdes.Key throws.
            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            //set the secret key for the tripleDES algorithm
            tdes.Key = keyArray;
            //mode of operation. there are other 4 modes. 
            //We choose ECB(Electronic code Book)
            tdes.Mode = CipherMode.ECB;
            //padding mode(if any extra byte added)
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateEncryptor();

            //transform the specified region of bytes array to resultArray
            byte[] resultArray =
              cTransform.TransformFinalBlock(toEncryptArray, 0,
              toEncryptArray.Length);

            //Release resources held by TripleDes Encryptor                
            tdes.Clear();

            //Return the encrypted data into unreadable string format
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        /// <summary>
        /// Reverses Encrypt. It needs the same useHashing choice and the same SECURITY_KEY. Input
        /// that is not Base64 throws FormatException, and a different key usually fails the padding
        /// check with a CryptographicException. Callers rely on their own catch blocks.
        /// </summary>
        public string Decrypt(string cipherString, bool useHashing)
        {
            byte[] keyArray;
            // Despite its name, this array holds the ciphertext decoded from Base64.
            byte[] toEncryptArray = Convert.FromBase64String(cipherString);

            string key = SECURITY_KEY;
            //if hashing was used get the hash code with regards to your key
            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
                //release any resource held by the MD5CryptoServiceProvider

                hashmd5.Clear();
            }
            else
            {
                keyArray = UTF8Encoding.UTF8.GetBytes(key);
            }

 	        TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            //set the secret key for the tripleDES algorithm
            tdes.Key = keyArray;
            //mode of operation. there are other 4 modes.
            //We choose ECB(Electronic code Book)
            tdes.Mode = CipherMode.ECB;
            //padding mode(if any extra byte added)
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(
                                 toEncryptArray, 0, toEncryptArray.Length);
            //Release resources held by TripleDes Encryptor
            tdes.Clear();
            //return the Clear decrypted TEXT
            return UTF8Encoding.UTF8.GetString(resultArray);
        }

        /// <summary>
        /// Tries three sources in turn and falls to the next one only while loaded is false. Found
        /// names are appended to the current list, skipping names already present, and no entry is
        /// ever removed. Each new entry is added as SQLSERVER with only its name, so it has no
        /// login.
        /// </summary>
        public bool LoadSqlServersFromNetwork()
        {
            bool loaded = true;

            try
            {
                // Network browsing returns one row per visible instance, with separate ServerName
                // and InstanceName columns.
                DataTable dt = SqlDataSourceEnumerator.Instance.GetDataSources();
                // An empty result counts as failure, so a network where nothing answers still goes
                // on to the SMO fallback.
                loaded = dt != null && dt.Rows.Count > 0;
                if (loaded)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        if (this._ShouldStopLoading)
                        {
                            loaded = false;
                            break;
                        }

                        try
                        {
                            if (!string.IsNullOrEmpty(row["ServerName"].ToString()))
                            {
                                // For example, ServerName HOST with InstanceName SQLEXPRESS gives
                                // HOST\SQLEXPRESS, and an empty InstanceName gives just HOST for a
                                // default instance.
                                string tmpServerName = string.IsNullOrEmpty(row["InstanceName"].ToString())
                                    ? row["ServerName"].ToString()
                                    : row["ServerName"].ToString() + "\\" + row["InstanceName"].ToString();

                                // This case-insensitive scan repeats the check inside AddServer.
                                // Its only extra effect is the stop check on each step.
                                bool foundServerInList = false;
                                foreach (ServerCredentials serverCredentials in this._ServerList)
                                {
                                    if (this._ShouldStopLoading)
                                    {
                                        loaded = false;
                                        break;
                                    }

                                    foundServerInList = String.Compare(tmpServerName, serverCredentials.ServerName, true) == 0;
                                    if (foundServerInList)
                                    {
                                        break;
                                    }
                                }

                                if (loaded && !foundServerInList)
                                {
                                    AddServer(ServerCredentials.SQL_SERVER_TYPE.SQLSERVER, tmpServerName);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A bad row marks the whole step as failed but the loop goes on with
                            // the next row. The names added so far stay, and the SMO fallback
                            // below then runs as well.
                            loaded = false;
                        }
                    }
                }

                // Reached when browsing found nothing, threw on a row, or was stopped. In the stop
                // case, the later steps still run, but they add nothing once their own stop checks
                // fire.
                if (!loaded)
                {
                    // The argument false asks SMO for servers on the network as well as local
                    // ones. Its Name column already holds the full server\instance form, so no
                    // join is needed.
                    dt = SmoApplication.EnumAvailableSqlServers(false);
                    loaded = dt != null && dt.Rows.Count > 0;
                    if (loaded)
                    {
                        foreach (DataRow row in dt.Rows)
                        {
                            try
                            {
                                if (!string.IsNullOrEmpty(row["Name"].ToString()))
                                {
                                    string tmpServerName = row["Name"].ToString();

                                    bool foundServerInList = false;
                                    foreach (ServerCredentials serverCredentials in this._ServerList)
                                    {
                                        if (this._ShouldStopLoading)
                                        {
                                            loaded = false;
                                            break;
                                        }

                                        foundServerInList = String.Compare(tmpServerName, serverCredentials.ServerName, true) == 0;
                                        if (foundServerInList)
                                        {
                                            break;
                                        }
                                    }

                                    if (loaded && !foundServerInList)
                                    {
                                        AddServer(ServerCredentials.SQL_SERVER_TYPE.SQLSERVER, tmpServerName);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                loaded = false;
                            }
                        }
                    }

                    // As a last resort, reads locally installed instances from the registry.
                    // loaded is set to true first, so finding no instances here still counts as
                    // success.
                    if (!loaded)
                    {
                        loaded = true;
                        // Picks the 64-bit registry view on a 64-bit OS so that a 32-bit process
                        // is not redirected away from the 64-bit SQL Server keys.
                        RegistryView arch = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;

                        using (RegistryKey rk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, arch))
                        {
                            // Each value name under this key is an instance name. For example,
                            // MSSQLSERVER on machine PC1 becomes PC1\MSSQLSERVER. A missing key,
                            // meaning no SQL Server installed, is skipped.
                            RegistryKey subkey = rk.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL", false);
                            if (subkey != null)
                            {
                                foreach (string instanceName in subkey.GetValueNames())
                                {
                                    string tmpServerName = Environment.MachineName + "\\" + instanceName;

                                    bool foundServerInList = false;
                                    foreach (ServerCredentials serverCredentials in this._ServerList)
                                    {
                                        if (this._ShouldStopLoading)
                                        {
                                            loaded = false;
                                            break;
                                        }

                                        foundServerInList = String.Compare(tmpServerName, serverCredentials.ServerName, true) == 0;
                                        if (foundServerInList)
                                        {
                                            break;
                                        }
                                    }

                                    if (loaded && !foundServerInList)
                                    {
                                        AddServer(ServerCredentials.SQL_SERVER_TYPE.SQLSERVER, tmpServerName);
                                    }
                                }
                            }
                        }

                        using (RegistryKey rk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, arch))
                        {
                            // Covers instances registered by 32-bit installs on a 64-bit machine.
                            // An instance listed under both keys is added only once, because of
                            // the duplicate check.
                            RegistryKey subkey = rk.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Microsoft SQL Server\Instance Names\SQL", false);
                            if (subkey != null)
                            {
                                foreach (string instanceName in subkey.GetValueNames())
                                {
                                    string tmpServerName = Environment.MachineName + "\\" + instanceName;

                                    bool foundServerInList = false;
                                    foreach (ServerCredentials serverCredentials in this._ServerList)
                                    {
                                        if (this._ShouldStopLoading)
                                        {
                                            loaded = false;
                                            break;
                                        }

                                        foundServerInList = String.Compare(tmpServerName, serverCredentials.ServerName, true) == 0;
                                        if (foundServerInList)
                                        {
                                            break;
                                        }
                                    }

                                    if (loaded && !foundServerInList)
                                    {
                                        AddServer(ServerCredentials.SQL_SERVER_TYPE.SQLSERVER, tmpServerName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                loaded = false;
            }

            return loaded;
        }

        /// <summary>
        /// Works only when exactly one entry is current. The actual database query is done by that
        /// entry's LoadDatabaseList.
        /// </summary>
        public bool LoadCurrentServerDatabaseListFromNetwork()
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(item => item.IsCurrentServer);

            bool loaded = scIEnumerable.Count() == 1;
            if (loaded)
            {
                ServerCredentials tmpServerCredentials = scIEnumerable.First();
                loaded = tmpServerCredentials.LoadDatabaseList();
            }

            return loaded;
        }

        /// <summary>
        /// True only when no entry is flagged. SetCurrentServer and the two-argument
        /// SetCurrentDatabase clear every flag before setting one, which keeps the count at zero or
        /// one.
        /// </summary>
        public bool IsNullCurrentServer()
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(item => item.IsCurrentServer);

            return scIEnumerable.Count() == 0;
        }

        /// <summary>
        /// Also true when there is a current server but none of its databases is flagged current.
        /// </summary>
        public bool IsNullCurrentDatabase()
        {
            bool isNull = IsNullCurrentServer();
            if (!isNull)
            {
                ServerCredentials tmpServerCredentials = this.GetCurrentServer();

                IEnumerable<DatabaseInfo> databaseIEnumerable = tmpServerCredentials.DatabaseInfoList.Where(item => item.IsCurrentDatabase);
                isNull = databaseIEnumerable.Count() == 0;
            }

            return isNull;
        }

        public bool IsEmptyServersList()
        {
            return _ServerList.Count == 0;
        }

        /// <summary>
        /// Needs at least one entry and then a current server whose current database passes that
        /// entry's own check. An empty list returns false without looking further.
        /// </summary>
        public bool IsCorrectData()
        {
            bool isCorrect = !IsEmptyServersList();
            if (isCorrect)
            {
                isCorrect = this.IsCorrectCurrentDatabaseData();
            }

            return isCorrect;
        }

        /// <summary>
        /// Returns null unless exactly one entry is flagged, so callers must check for null.
        /// </summary>
        public ServerCredentials GetCurrentServer()
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(item => item.IsCurrentServer);

            bool found = scIEnumerable.Count() == 1;
            if (found)
            {
                return scIEnumerable.First();
            }

            return null;
        }

        /// <summary>
        /// Returns an empty string, never null, when there is no current server. The other name,
        /// login and password getters below follow the same rule.
        /// </summary>
        public string GetCurrentServerName()
        {
            string serverName = string.Empty;

            ServerCredentials tmpServerCredentials = GetCurrentServer();
            if (tmpServerCredentials != null)
            {
                serverName = tmpServerCredentials.ServerName;
            }

            return serverName;
        }

        /// <summary>
        /// Flags are cleared before the lookup, so an unknown name leaves no current server at all.
        /// For example, with A current, SetCurrentServer("B") for a missing B returns false and
        /// GetCurrentServer then gives null.
        /// </summary>
        public bool SetCurrentServer(string serverName)
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(item => item.IsCurrentServer);
            foreach (ServerCredentials serverCredentials in scIEnumerable)
            {
                serverCredentials.IsCurrentServer = false;
            }

            scIEnumerable = _ServerList.Where(item => String.Compare(item.ServerName, serverName, true) == 0);

            bool found = scIEnumerable.Count() == 1;
            if (found)
            {
                scIEnumerable.First().IsCurrentServer = true;
            }

            return found;
        }

        public void SetCurrentServerNull()
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(item => item.IsCurrentServer);
            foreach (ServerCredentials serverCredentials in scIEnumerable)
            {
                serverCredentials.IsCurrentServer = false;
            }
        }

        /// <summary>
        /// Needs exactly one current server and exactly one current database within it, and returns
        /// null otherwise.
        /// </summary>
        public DatabaseInfo GetCurrentDatabase()
        {
            DatabaseInfo currentDatabase = null;

            if (!IsNullCurrentServer())
            {
                ServerCredentials tmpServerCredentials = this.GetCurrentServer();

                IEnumerable<DatabaseInfo> databaseIEnumerable = tmpServerCredentials.DatabaseInfoList.Where(item => item.IsCurrentDatabase);

                if (databaseIEnumerable.Count() == 1)
                {
                    currentDatabase = databaseIEnumerable.First();
                }
            }

            return currentDatabase;
        }

        public string GetCurrentDatabaseName()
        {
            string databaseName = string.Empty;

            DatabaseInfo tmpDatabaseInfo = this.GetCurrentDatabase();
            if (tmpDatabaseInfo != null)
            {
                databaseName = tmpDatabaseInfo.DatabaseName;
            }

            return databaseName;
        }

        /// <summary>
        /// Gives an empty string when there is no current server. Otherwise the path comes from the
        /// current entry's own current database.
        /// </summary>
        public string GetCurrentDatabaseRealRootPath()
        {
            string realRootPath = string.Empty;

            ServerCredentials tmpServerCredentials = GetCurrentServer();
            if (tmpServerCredentials != null)
            {
                realRootPath = tmpServerCredentials.GetCurrentDatabaseRealRootPath();
            }

            return realRootPath;
        }

        /// <summary>
        /// Looks up the named server whether or not it is the current one.
        /// </summary>
        public DatabaseInfo GetCurrentDatabase(string serverName)
        {
            DatabaseInfo currentDatabase = null;

            ServerCredentials tmpServerCredentials = this.GetServer(serverName);
            if (tmpServerCredentials != null)
            {
                IEnumerable<DatabaseInfo> databaseIEnumerable = tmpServerCredentials.DatabaseInfoList.Where(item => item.IsCurrentDatabase);

                if (databaseIEnumerable.Count() == 1)
                {
                    currentDatabase = databaseIEnumerable.First();
                }
            }

            return currentDatabase;
        }

        public string GetCurrentDatabaseName(string serverName)
        {
            string databaseName = string.Empty;

            DatabaseInfo tmpDatabaseInfo = this.GetCurrentDatabase(serverName);
            if (tmpDatabaseInfo != null)
            {
                databaseName = tmpDatabaseInfo.DatabaseName;
            }

            return databaseName;
        }

        public string GetCurrentLoginId()
        {
            string loginId = string.Empty;

            ServerCredentials tmpServerCredentials = GetCurrentServer();
            if (tmpServerCredentials != null)
            {
                loginId = tmpServerCredentials.LoginId;
            }

            return loginId;
        }

        /// <summary>
        /// After a load or an add, this is the plain-text password, because the list holds
        /// passwords decrypted.
        /// </summary>
        public string GetCurrentPassword()
        {
            string password = string.Empty;

            ServerCredentials tmpServerCredentials = GetCurrentServer();
            if (tmpServerCredentials != null)
            {
                password = tmpServerCredentials.Password;
            }

            return password;
        }

        public string GetPassword(string serverName)
        {
            string password = string.Empty;

            ServerCredentials tmpServerCredentials = GetServer(serverName);
            if (tmpServerCredentials != null)
            {
                password = tmpServerCredentials.Password;
            }

            return password;
        }

        /// <summary>
        /// Checks the cached database list first and asks the server again only when the name is
        /// missing, so a database created since the last load can still be found. It then loads
        /// that database's details, which decides the result.
        /// </summary>
        public bool SetCurrentDatabase(string databaseName)
        {
            ServerCredentials tmpServerCredentials = this.GetCurrentServer();

            bool isSet = tmpServerCredentials != null;
            if (isSet)
            {
                isSet = tmpServerCredentials.ExistsDatabase(databaseName);
                if (!isSet)
                {
                    isSet = tmpServerCredentials.LoadDatabaseList();
                    if (isSet)
                    {
                        isSet = tmpServerCredentials.ExistsDatabase(databaseName);
                    }
                }
            }

            if (isSet)
            {
                isSet = tmpServerCredentials.LoadCurrentDatabaseInfo(databaseName);
            }

            return isSet;
        }

        /// <summary>
        /// Also makes serverName current. If the server is found but the database is not, the
        /// server stays current and false is returned. If the server is not found, no server is
        /// current afterwards.
        /// </summary>
        public bool SetCurrentDatabase(string serverName, string databaseName)
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(item => item.IsCurrentServer);
            foreach (ServerCredentials serverCredentials in scIEnumerable)
            {
                serverCredentials.IsCurrentServer = false;
            }

            scIEnumerable = _ServerList.Where(item => String.Compare(item.ServerName, serverName, true) == 0);

            bool isSet = scIEnumerable.Count() == 1;
            if (isSet)
            {
                ServerCredentials tmpServerCredentials = scIEnumerable.First();
                tmpServerCredentials.IsCurrentServer = true;

                isSet = tmpServerCredentials.ExistsDatabase(databaseName);
                if (!isSet)
                {
                    isSet = tmpServerCredentials.LoadDatabaseList();
                    if (isSet)
                    {
                        isSet = tmpServerCredentials.ExistsDatabase(databaseName);
                    }
                }

                if (isSet)
                {
                    isSet = tmpServerCredentials.LoadCurrentDatabaseInfo(databaseName);
                }
            }

            return isSet;
        }

        /// <summary>
        /// Tests the stored credentials of the current entry through
        /// ServerCredentials.IsAvailableServer. No current entry, or any exception, gives false.
        /// </summary>
        public bool IsAvailableCurrentServer()
        {
            bool isAvailable = true;

            try
            {
                ServerCredentials tmpServerCredentials = GetCurrentServer();
                isAvailable = tmpServerCredentials != null;
                if (isAvailable)
                {
                    isAvailable = tmpServerCredentials.IsAvailableServer();
                }
            }
            catch (Exception ex)
            {
                isAvailable = false;
            }

            return isAvailable;
        }

        /// <summary>
        /// Tests the supplied login against the current server's name and type without storing it.
        /// Use SetCurrentServerLogin to keep credentials that passed.
        /// </summary>
        public bool IsAvailableCurrentServer(string loginId, string password)
        {
            bool isAvailable = true;

            try
            {
                ServerCredentials tmpServerCredentials = GetCurrentServer();
                isAvailable = tmpServerCredentials != null;
                if (isAvailable)
                {
                    string tmpServerName = tmpServerCredentials.ServerName;
                    ServerCredentials.SQL_SERVER_TYPE tmpServerType = tmpServerCredentials.ServerType;
                    isAvailable = IsAvailableServer(tmpServerName,
                        tmpServerType, loginId, password);
                }
            }
            catch (Exception ex)
            {
                isAvailable = false;
            }

            return isAvailable;
        }

        /// <summary>
        /// Picks the connection test by server type. Any other type value returns false.
        /// </summary>
        public static bool IsAvailableServer(string serverName, ServerCredentials.SQL_SERVER_TYPE serverType,
            string loginId, string password)
        {
            bool isAvailable = true;

            try
            {
                if (serverType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                {
                    isAvailable = IsAvailableSqlServer(serverName,
                        serverType, loginId, password);
                }
                else if (serverType == ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                {
                    isAvailable = IsAvailableMySqlServer(serverName,
                        serverType, loginId, password);
                }
                else
                {
                    isAvailable = false;
                }
            }
            catch (Exception ex)
            {
                isAvailable = false;
            }

            return isAvailable;
        }

        /// <summary>
        /// Tries a real SQL authentication login to the master database. An empty login or password
        /// returns false without connecting, so servers reached by Windows authentication always
        /// count as unavailable here.
        /// </summary>
        public static bool IsAvailableSqlServer(string serverName, ServerCredentials.SQL_SERVER_TYPE serverType,
            string loginId, string password)
        {
            bool isAvailable = serverType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
            if (isAvailable)
            {
                isAvailable = !string.IsNullOrEmpty(loginId) && !string.IsNullOrEmpty(password);
            }

            if (isAvailable)
            {
                try
                {
                    SqlConnectionStringBuilder testSqlCsb = new SqlConnectionStringBuilder();

                    testSqlCsb.DataSource = serverName;
                    testSqlCsb.UserID = loginId;
                    testSqlCsb.Password = password;
                    testSqlCsb.InitialCatalog = "master";

                    string testSqlConnectionString = testSqlCsb.ToString();

                    SqlConnection testSqlConnection = new SqlConnection(testSqlConnectionString);
                    try
                    {
                        testSqlConnection.Open();
                    }
                    catch (Exception ex)
                    {
                        isAvailable = false;
                    }
                    finally
                    {
                        // Close runs even when Open failed, so the connection object is always
                        // closed before returning.
                        testSqlConnection.Close();
                    }
                }
                catch (Exception ex)
                {
                    isAvailable = false;
                }
            }

            return isAvailable;
        }

        /// <summary>
        /// Same test for MySQL, connecting to the mysql system database with the given login. It
        /// has the same rule that an empty login or password gives false.
        /// </summary>
        public static bool IsAvailableMySqlServer(string serverName, ServerCredentials.SQL_SERVER_TYPE serverType,
            string loginId, string password)
        {
            bool isAvailable = serverType == ServerCredentials.SQL_SERVER_TYPE.MYSQL;
            if (isAvailable)
            {
                isAvailable = !string.IsNullOrEmpty(loginId) && !string.IsNullOrEmpty(password);
            }

            if (isAvailable)
            {
                try
                {
                    MySqlConnectionStringBuilder testSqlCsb = new MySqlConnectionStringBuilder();

                    testSqlCsb.Server = serverName;
                    testSqlCsb.UserID = loginId;
                    testSqlCsb.Password = password;
                    testSqlCsb.Database = "mysql";

                    string testSqlConnectionString = testSqlCsb.ToString();

                    MySqlConnection testSqlConnection = new MySqlConnection(testSqlConnectionString);
                    try
                    {
                        testSqlConnection.Open();
                    }
                    catch (Exception ex)
                    {
                        isAvailable = false;
                    }
                    finally
                    {
                        testSqlConnection.Close();
                    }
                }
                catch (Exception ex)
                {
                    isAvailable = false;
                }
            }

            return isAvailable;
        }

        /// <summary>
        /// False when there is no current server. Otherwise the answer comes from that entry's own
        /// database check.
        /// </summary>
        public bool IsCorrectCurrentDatabaseData()
        {
            ServerCredentials tmpServerCredentials = GetCurrentServer();

            bool isCorrect = tmpServerCredentials != null;
            if (isCorrect)
            {
                isCorrect = tmpServerCredentials.IsCorrectCurrentDatabaseData();
            }

            return isCorrect;
        }

        /// <summary>
        /// Always sets errValue. It is CURR_SERVER_NULL when no single current server exists, and
        /// otherwise it is the code reported by the entry.
        /// </summary>
        public bool IsCorrectCurrentDatabaseData(out ServerCredentials.DATABASE_ERRORS errValue)
        {
            errValue = ServerCredentials.DATABASE_ERRORS.NO_ERROR;

            ServerCredentials tmpServerCredentials = GetCurrentServer();

            bool isCorrect = tmpServerCredentials != null;
            if (!isCorrect)
            {
                errValue = ServerCredentials.DATABASE_ERRORS.CURR_SERVER_NULL;
            }

            if (isCorrect)
            {
                isCorrect = tmpServerCredentials.IsCorrectCurrentDatabaseData(out errValue);
            }

            return isCorrect;
        }

        /// <summary>
        /// Empty string when no server is current. The string itself is built by the current entry.
        /// </summary>
        public string GetCurrentConnectionString()
        {
            string connectionString = string.Empty;
            ServerCredentials tmpServerCredentials = this.GetCurrentServer();

            if (tmpServerCredentials != null)
            {
                connectionString = tmpServerCredentials.GetConnectionString();
            }

            return connectionString;
        }

        /// <summary>
        /// Same as above, but the string comes from the entry's GetModelConnectionString.
        /// </summary>
        public string GetCurrentModelConnectionString()
        {
            string connectionString = string.Empty;
            ServerCredentials tmpServerCredentials = this.GetCurrentServer();

            if (tmpServerCredentials != null)
            {
                connectionString = tmpServerCredentials.GetModelConnectionString();
            }

            return connectionString;
        }

        /// <summary>
        /// Overwrites the login in memory with a plain password. Nothing is tested or saved here,
        /// and the value is encrypted only when SaveServersToDataFile runs.
        /// </summary>
        public bool SetCurrentServerLogin(string loginId, string password)
        {
            ServerCredentials tmpServerCredentials = this.GetCurrentServer();
            bool isSet = tmpServerCredentials != null;
            if (isSet)
            {
                tmpServerCredentials.LoginId = loginId;
                tmpServerCredentials.Password = password;
            }

            return isSet;
        }

        /// <summary>
        /// Like IsAvailableCurrentServer, but for the named entry. An unknown name gives false.
        /// </summary>
        public bool IsAvailableServer(string serverName)
        {
            bool isAvailable = true;

            try
            {
                ServerCredentials tmpServerCredentials = GetServer(serverName);
                isAvailable = tmpServerCredentials != null;
                if (isAvailable)
                {
                    isAvailable = tmpServerCredentials.IsAvailableServer();
                }
            }
            catch (Exception ex)
            {
                isAvailable = false;
            }

            return isAvailable;
        }

        /// <summary>
        /// Counts case-insensitive name matches. The AddServer overloads use this to refuse
        /// duplicates.
        /// </summary>
        public bool IsFoundServer(string serverName)
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(
                s => String.Compare(s.ServerName, serverName, true) == 0);

            return scIEnumerable.Count() == 1;
        }

        public ServerCredentials GetServer(string serverName)
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(
                s => String.Compare(s.ServerName, serverName, true) == 0);

            if (scIEnumerable.Count() == 1)
            {
                return scIEnumerable.First();
            }

            return null;
        }

        /// <summary>
        /// Replaces the login, password and database list of the named entry, and leaves its type
        /// and current flag unchanged. The databases are copied into the entry's existing list, so
        /// later changes to databaseInfoList itself are not seen. A null list makes AddRange throw.
        /// </summary>
        public bool SetServer(string serverName, string serverLoginId, string serverPassword,
            List<DatabaseInfo> databaseInfoList)
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(
                s => String.Compare(s.ServerName, serverName, true) == 0);

            bool found = scIEnumerable.Count() == 1;
            if (found)
            {
                ServerCredentials serverCredentials = scIEnumerable.First();
                serverCredentials.LoginId = serverLoginId;
                serverCredentials.Password = serverPassword;
                serverCredentials.DatabaseInfoList.Clear();
                serverCredentials.DatabaseInfoList.AddRange(databaseInfoList);
            }

            return found;
        }

        /// <summary>
        /// Replaces only the database list of the named entry and keeps its login.
        /// </summary>
        public bool SetServer(string serverName, List<DatabaseInfo> databaseInfoList)
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(
                s => String.Compare(s.ServerName, serverName, true) == 0);

            bool found = scIEnumerable.Count() == 1;
            if (found)
            {
                ServerCredentials serverCredentials = scIEnumerable.First();
                serverCredentials.DatabaseInfoList.Clear();
                serverCredentials.DatabaseInfoList.AddRange(databaseInfoList);
            }

            return found;
        }

        /// <summary>
        /// Matches by updServer's name and copies its login, password and databases into the
        /// existing entry. updServer's type and current flag are ignored, and updServer itself is
        /// not added.
        /// </summary>
        public bool SetServer(ServerCredentials updServer)
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(
                s => String.Compare(s.ServerName, updServer.ServerName, true) == 0);

            bool found = scIEnumerable.Count() == 1;
            if (found)
            {
                ServerCredentials serverCredentials = scIEnumerable.First();
                serverCredentials.LoginId = updServer.LoginId;
                serverCredentials.Password = updServer.Password;
                serverCredentials.DatabaseInfoList.Clear();
                serverCredentials.DatabaseInfoList.AddRange(updServer.DatabaseInfoList);
            }

            return found;
        }

        /// <summary>
        /// Returns false and adds nothing when the name is already present, compared without case,
        /// so "host\sql" is refused if "HOST\SQL" exists.
        /// </summary>
        public bool AddServer(ServerCredentials.SQL_SERVER_TYPE serverType,
            string serverName, string serverLoginId, string serverPassword,
            List<DatabaseInfo> databaseInfoList)
        {
            bool added = !IsFoundServer(serverName);
            if (added)
            {
                ServerCredentials tmpServerCredentials = new ServerCredentials(serverType, serverName,
                    serverLoginId, serverPassword, databaseInfoList);
                _ServerList.Add(tmpServerCredentials);
            }

            return added;
        }

        public bool AddServer(ServerCredentials.SQL_SERVER_TYPE serverType, string serverName,
            string serverLoginId, string serverPassword)
        {
            bool added = !IsFoundServer(serverName);
            if (added)
            {
                ServerCredentials tmpServerCredentials = new ServerCredentials(serverType,
                    serverName, serverLoginId, serverPassword);
                _ServerList.Add(tmpServerCredentials);
            }

            return added;
        }

        /// <summary>
        /// The overload that discovery uses. The new entry carries only its type and name.
        /// </summary>
        public bool AddServer(ServerCredentials.SQL_SERVER_TYPE serverType, string serverName)
        {
            bool added = !IsFoundServer(serverName);
            if (added)
            {
                ServerCredentials tmpServerCredentials = new ServerCredentials(serverType, serverName);
                _ServerList.Add(tmpServerCredentials);
            }

            return added;
        }

        /// <summary>
        /// Stores the given instance itself, so later changes made by the caller to newServer also
        /// change the list.
        /// </summary>
        public bool AddServer(ServerCredentials newServer)
        {
            bool added = !IsFoundServer(newServer.ServerName);
            if (added)
            {
                _ServerList.Add(newServer);
            }

            return added;
        }

        /// <summary>
        /// Removes the single matching entry. If the removed entry was current, no server is
        /// current afterwards.
        /// </summary>
        public bool RemoveServer(string serverName)
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(
                s => String.Compare(s.ServerName, serverName, true) == 0);

            bool removed = scIEnumerable.Count() == 1;
            if (removed)
            {
                ServerCredentials serverCredentials = scIEnumerable.First();

                _ServerList.Remove(serverCredentials);
            }

            return removed;
        }

        /// <summary>
        /// Does the same as SetCurrentServerNull and leaves no entry flagged.
        /// </summary>
        public void ResetCurrentServer()
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(item => item.IsCurrentServer);
            foreach (ServerCredentials serverCredentials in scIEnumerable)
            {
                serverCredentials.IsCurrentServer = false;
            }
        }

        /// <summary>
        /// Clears the login of the current entry through ResetLogin. It does nothing when no single
        /// server is current.
        /// </summary>
        public void ResetCurrentLogin()
        {
            ServerCredentials tmpServerCredentials = GetCurrentServer();

            bool hasCurrentServer = tmpServerCredentials != null;
            if (hasCurrentServer)
            {
                tmpServerCredentials.ResetLogin();
            }
        }

        public void ResetLogin(string serverName)
        {
            ServerCredentials tmpServerCredentials = GetServer(serverName);
            if (tmpServerCredentials != null)
            {
                tmpServerCredentials.ResetLogin();
            }
        }

        /// <summary>
        /// Two nulls are equal, and null versus non-null is not. Otherwise the counts must match
        /// and every entry of scl1 must equal some entry of scl2 by ServerCredentials ==, in any
        /// order, so {A,B} equals {B,A}. Two empty lists are equal because the loop never runs.
        /// </summary>
        public static bool operator ==(ServerCredentialsList scl1, ServerCredentialsList scl2)
        {
            bool areEqual = true;
            if (IsNull(scl1) || IsNull(scl2))
            {
                areEqual = IsNull(scl1) && IsNull(scl2);
            }
            else
            {
                areEqual = scl1.ServerList.Count == scl2.ServerList.Count;
                if (areEqual)
                {
                    foreach (ServerCredentials serverCredentials1 in scl1.ServerList)
                    {
                        foreach (ServerCredentials serverCredentials2 in scl2.ServerList)
                        {
                            areEqual = serverCredentials1 == serverCredentials2;
                            if (areEqual)
                            {
                                break;
                            }
                        }

                        if (!areEqual)
                        {
                            break;
                        }
                    }
                }
            }

            return areEqual;
        }

        /// <summary>
        /// Defined in terms of == so the two operators always give opposite answers.
        /// </summary>
        public static bool operator !=(ServerCredentialsList scl1, ServerCredentialsList scl2)
        {
            return !(scl1 == scl2);
        }

        /// <summary>
        /// Casts to object so that the null test uses reference comparison and not the overloaded
        /// ==, which calls IsNull and would otherwise call itself without end.
        /// </summary>
        public static bool IsNull(ServerCredentialsList scl)
        {
            return ((Object)scl == null);
        }

        /// <summary>
        /// A non-list argument makes the cast throw InvalidCastException, which is caught and
        /// returns false. A null argument reaches == and also gives false.
        /// </summary>
        public override bool Equals(object o)
        {
            try
            {
                return (this == (ServerCredentialsList)o);
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
