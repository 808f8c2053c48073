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
    public class ServerCredentialsList
    {
        private List<ServerCredentials> _ServerList;
        private string _ServerSettingsFilePath;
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

        private string SECURITY_KEY = "<security-key>";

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

        public bool LoadServers()
        {
            bool functionReturnValue = this.LoadServersFromDataFile();

            if (this._ShouldStopLoading)
            {
                functionReturnValue = false;
            }

            if (functionReturnValue && IsEmptyServersList())
            {
                functionReturnValue = this.LoadSqlServersFromNetwork();
            }

            return functionReturnValue;
        }

        public bool LoadServers(string dataFilePath)
        {
            this._ServerSettingsFilePath = dataFilePath;

            return this.LoadServers();
        }

        public bool LoadServersFromDataFile()
        {
            bool functionReturnValue = true;

            try
            {
                _ServerList = new List<ServerCredentials>();
                if (File.Exists(this._ServerSettingsFilePath))
                {
                    XmlSerializer deserializer = new XmlSerializer(typeof(List<ServerCredentials>));
                    TextReader textReader = new StreamReader(_ServerSettingsFilePath);
                    object obj = deserializer.Deserialize(textReader);
                    this._ServerList = (List<ServerCredentials>)obj;

                    textReader.Close();

                    foreach (ServerCredentials serverCredentials in this._ServerList)
                    {
                        if (this._ShouldStopLoading)
                        {
                            functionReturnValue = false;
                            break;
                        }

                        serverCredentials.Password = Decrypt(serverCredentials.Password, true);
                    }
                }
            }
            catch (Exception ex)
            {
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        public bool LoadServersFromDataFile(string dataFilePath)
        {
            this._ServerSettingsFilePath = dataFilePath;

            return this.LoadServersFromDataFile();
        }

        public bool SaveServersToDataFile()
        {
            bool functionReturnValue = true;

            try
            {
                List<ServerCredentials> tmpServerList = new List<ServerCredentials>();
                ServerCredentials tmpServerCredentials;
                foreach (ServerCredentials serverCredentials in this._ServerList)
                {
                    tmpServerCredentials = new ServerCredentials(serverCredentials);
                    tmpServerCredentials.Password = Encrypt(tmpServerCredentials.Password, true);

                    tmpServerList.Add(tmpServerCredentials);
                }

                XmlSerializer serializer = new XmlSerializer(typeof(List<ServerCredentials>));
                using (TextWriter wr = new StreamWriter(this._ServerSettingsFilePath))
                {
                    serializer.Serialize(wr, tmpServerList);
                    wr.Close();
                }
            }
            catch (Exception ex)
            {
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        public bool SaveServersToDataFile(string dataFilePath)
        {
            this._ServerSettingsFilePath = dataFilePath;

            return this.SaveServersToDataFile();
        }

        public string Encrypt(string toEncrypt, bool useHashing)
        {
            byte[] keyArray;
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

            string key = SECURITY_KEY;
            //If hashing use get hashcode regards to your key
            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
                //Always release the resources and flush data
                // of the Cryptographic service provide. Best Practice
                hashmd5.Clear();
            }
            else
                keyArray = UTF8Encoding.UTF8.GetBytes(key);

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

        public string Decrypt(string cipherString, bool useHashing)
        {
            byte[] keyArray;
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

        public bool LoadSqlServersFromNetwork()
        {
            bool functionReturnValue = true;

            try
            {
                DataTable dt = SqlDataSourceEnumerator.Instance.GetDataSources();
                functionReturnValue = dt != null && dt.Rows.Count > 0;
                if (functionReturnValue)
                {
                    foreach (DataRow row in dt.Rows)
                    {
                        if (this._ShouldStopLoading)
                        {
                            functionReturnValue = false;
                            break;
                        }

                        try
                        {
                            if (!string.IsNullOrEmpty(row["ServerName"].ToString()))
                            {
                                string tmpServerName = string.IsNullOrEmpty(row["InstanceName"].ToString())
                                    ? row["ServerName"].ToString()
                                    : row["ServerName"].ToString() + "\\" + row["InstanceName"].ToString();

                                bool foundServerInList = false;
                                foreach (ServerCredentials serverCredentials in this._ServerList)
                                {
                                    if (this._ShouldStopLoading)
                                    {
                                        functionReturnValue = false;
                                        break;
                                    }

                                    foundServerInList = String.Compare(tmpServerName, serverCredentials.ServerName, true) == 0;
                                    if (foundServerInList)
                                    {
                                        break;
                                    }
                                }

                                if (functionReturnValue && !foundServerInList)
                                {
                                    AddServer(ServerCredentials.SQL_SERVER_TYPE.SQLSERVER, tmpServerName);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            functionReturnValue = false;
                        }
                    }
                }

                if (!functionReturnValue)
                {
                    dt = SmoApplication.EnumAvailableSqlServers(false);
                    functionReturnValue = dt != null && dt.Rows.Count > 0;
                    if (functionReturnValue)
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
                                            functionReturnValue = false;
                                            break;
                                        }

                                        foundServerInList = String.Compare(tmpServerName, serverCredentials.ServerName, true) == 0;
                                        if (foundServerInList)
                                        {
                                            break;
                                        }
                                    }

                                    if (functionReturnValue && !foundServerInList)
                                    {
                                        AddServer(ServerCredentials.SQL_SERVER_TYPE.SQLSERVER, tmpServerName);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                functionReturnValue = false;
                            }
                        }
                    }

                    if (!functionReturnValue)
                    {
                        functionReturnValue = true;
                        RegistryView arch = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;

                        using (RegistryKey rk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, arch))
                        {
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
                                            functionReturnValue = false;
                                            break;
                                        }

                                        foundServerInList = String.Compare(tmpServerName, serverCredentials.ServerName, true) == 0;
                                        if (foundServerInList)
                                        {
                                            break;
                                        }
                                    }

                                    if (functionReturnValue && !foundServerInList)
                                    {
                                        AddServer(ServerCredentials.SQL_SERVER_TYPE.SQLSERVER, tmpServerName);
                                    }
                                }
                            }
                        }

                        using (RegistryKey rk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, arch))
                        {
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
                                            functionReturnValue = false;
                                            break;
                                        }

                                        foundServerInList = String.Compare(tmpServerName, serverCredentials.ServerName, true) == 0;
                                        if (foundServerInList)
                                        {
                                            break;
                                        }
                                    }

                                    if (functionReturnValue && !foundServerInList)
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
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        public bool LoadCurrentServerDatabaseListFromNetwork()
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(item => item.IsCurrentServer);

            bool functionReturnValue = scIEnumerable.Count() == 1;
            if (functionReturnValue)
            {
                ServerCredentials tmpServerCredentials = scIEnumerable.First();
                functionReturnValue = tmpServerCredentials.LoadDatabaseList();
            }

            return functionReturnValue;
        }

        public bool IsNullCurrentServer()
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(item => item.IsCurrentServer);

            return scIEnumerable.Count() == 0;
        }

        public bool IsNullCurrentDatabase()
        {
            bool functionReturnValue = IsNullCurrentServer();
            if (!functionReturnValue)
            {
                ServerCredentials tmpServerCredentials = this.GetCurrentServer();

                IEnumerable<DatabaseInfo> databaseIEnumerable = tmpServerCredentials.DatabaseInfoList.Where(item => item.IsCurrentDatabase);
                functionReturnValue = databaseIEnumerable.Count() == 0;
            }

            return functionReturnValue;
        }

        public bool IsEmptyServersList()
        {
            return _ServerList.Count == 0;
        }

        public bool IsCorrectData()
        {
            bool functionReturnValue = !IsEmptyServersList();
            if (functionReturnValue)
            {
                functionReturnValue = this.IsCorrectCurrentDatabaseData();
            }

            return functionReturnValue;
        }

        public ServerCredentials GetCurrentServer()
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(item => item.IsCurrentServer);

            bool functionReturnValue = scIEnumerable.Count() == 1;
            if (functionReturnValue)
            {
                return scIEnumerable.First();
            }

            return null;
        }

        public string GetCurrentServerName()
        {
            string functionReturnValue = string.Empty;

            ServerCredentials tmpServerCredentials = GetCurrentServer();
            if (tmpServerCredentials != null)
            {
                functionReturnValue = tmpServerCredentials.ServerName;
            }

            return functionReturnValue;
        }

        public bool SetCurrentServer(string serverName)
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(item => item.IsCurrentServer);
            foreach (ServerCredentials serverCredentials in scIEnumerable)
            {
                serverCredentials.IsCurrentServer = false;
            }

            scIEnumerable = _ServerList.Where(item => String.Compare(item.ServerName, serverName, true) == 0);

            bool functionReturnValue = scIEnumerable.Count() == 1;
            if (functionReturnValue)
            {
                scIEnumerable.First().IsCurrentServer = true;
            }

            return functionReturnValue;
        }

        public void SetCurrentServerNull()
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(item => item.IsCurrentServer);
            foreach (ServerCredentials serverCredentials in scIEnumerable)
            {
                serverCredentials.IsCurrentServer = false;
            }
        }

        public DatabaseInfo GetCurrentDatabase()
        {
            DatabaseInfo functionReturnValue = null;

            bool boolValue = !IsNullCurrentServer();
            if (boolValue)
            {
                ServerCredentials tmpServerCredentials = this.GetCurrentServer();

                IEnumerable<DatabaseInfo> databaseIEnumerable = tmpServerCredentials.DatabaseInfoList.Where(item => item.IsCurrentDatabase);

                boolValue = databaseIEnumerable.Count() == 1;
                if (boolValue)
                {
                    functionReturnValue = databaseIEnumerable.First();
                }
            }

            return functionReturnValue;
        }

        public string GetCurrentDatabaseName()
        {
            string functionReturnValue = string.Empty;

            DatabaseInfo tmpDatabaseInfo = this.GetCurrentDatabase();
            if (tmpDatabaseInfo != null)
            {
                functionReturnValue = tmpDatabaseInfo.DatabaseName;
            }

            return functionReturnValue;
        }

        public string GetCurrentDatabaseRealRootPath()
        {
            string functionReturnValue = string.Empty;

            ServerCredentials tmpServerCredentials = GetCurrentServer();
            if (tmpServerCredentials != null)
            {
                functionReturnValue = tmpServerCredentials.GetCurrentDatabaseRealRootPath();
            }

            return functionReturnValue;
        }

        public DatabaseInfo GetCurrentDatabase(string serverName)
        {
            DatabaseInfo functionReturnValue = null;

            ServerCredentials tmpServerCredentials = this.GetServer(serverName);
            bool boolValue = tmpServerCredentials != null;
            if (boolValue)
            {
                IEnumerable<DatabaseInfo> databaseIEnumerable = tmpServerCredentials.DatabaseInfoList.Where(item => item.IsCurrentDatabase);

                boolValue = databaseIEnumerable.Count() == 1;
                if (boolValue)
                {
                    functionReturnValue = databaseIEnumerable.First();
                }
            }

            return functionReturnValue;
        }

        public string GetCurrentDatabaseName(string serverName)
        {
            string functionReturnValue = string.Empty;

            DatabaseInfo tmpDatabaseInfo = this.GetCurrentDatabase(serverName);
            if (tmpDatabaseInfo != null)
            {
                functionReturnValue = tmpDatabaseInfo.DatabaseName;
            }

            return functionReturnValue;
        }

        public string GetCurrentLoginId()
        {
            string functionReturnValue = string.Empty;

            ServerCredentials tmpServerCredentials = GetCurrentServer();
            if (tmpServerCredentials != null)
            {
                functionReturnValue = tmpServerCredentials.LoginId;
            }

            return functionReturnValue;
        }

        public string GetCurrentPassword()
        {
            string functionReturnValue = string.Empty;

            ServerCredentials tmpServerCredentials = GetCurrentServer();
            if (tmpServerCredentials != null)
            {
                functionReturnValue = tmpServerCredentials.Password;
            }

            return functionReturnValue;
        }

        public string GetPassword(string serverName)
        {
            string functionReturnValue = string.Empty;

            ServerCredentials tmpServerCredentials = GetServer(serverName);
            if (tmpServerCredentials != null)
            {
                functionReturnValue = tmpServerCredentials.Password;
            }

            return functionReturnValue;
        }

        public bool SetCurrentDatabase(string databaseName)
        {
            ServerCredentials tmpServerCredentials = this.GetCurrentServer();

            bool functionReturnValue = tmpServerCredentials != null;
            if (functionReturnValue)
            {
                functionReturnValue = tmpServerCredentials.ExistsDatabase(databaseName);
                if (!functionReturnValue)
                {
                    functionReturnValue = tmpServerCredentials.LoadDatabaseList();
                    if (functionReturnValue)
                    {
                        functionReturnValue = tmpServerCredentials.ExistsDatabase(databaseName);
                    }
                }
            }

            if (functionReturnValue)
            {
                functionReturnValue = tmpServerCredentials.LoadCurrentDatabaseInfo(databaseName);
            }

            return functionReturnValue;
        }

        public bool SetCurrentDatabase(string serverName, string databaseName)
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(item => item.IsCurrentServer);
            foreach (ServerCredentials serverCredentials in scIEnumerable)
            {
                serverCredentials.IsCurrentServer = false;
            }

            scIEnumerable = _ServerList.Where(item => String.Compare(item.ServerName, serverName, true) == 0);

            bool functionReturnValue = scIEnumerable.Count() == 1;
            if (functionReturnValue)
            {
                ServerCredentials tmpServerCredentials = scIEnumerable.First();
                tmpServerCredentials.IsCurrentServer = true;

                functionReturnValue = tmpServerCredentials.ExistsDatabase(databaseName);
                if (!functionReturnValue)
                {
                    functionReturnValue = tmpServerCredentials.LoadDatabaseList();
                    if (functionReturnValue)
                    {
                        functionReturnValue = tmpServerCredentials.ExistsDatabase(databaseName);
                    }
                }

                if (functionReturnValue)
                {
                    functionReturnValue = tmpServerCredentials.LoadCurrentDatabaseInfo(databaseName);
                }
            }

            return functionReturnValue;
        }

        public bool IsAvailableCurrentServer()
        {
            bool functionReturnValue = true;

            try
            {
                ServerCredentials tmpServerCredentials = GetCurrentServer();
                functionReturnValue = tmpServerCredentials != null;
                if (functionReturnValue)
                {
                    functionReturnValue = tmpServerCredentials.IsAvailableServer();
                }
            }
            catch (Exception ex)
            {
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        public bool IsAvailableCurrentServer(string loginId, string password)
        {
            bool functionReturnValue = true;

            try
            {
                ServerCredentials tmpServerCredentials = GetCurrentServer();
                functionReturnValue = tmpServerCredentials != null;
                if (functionReturnValue)
                {
                    string tmpServerName = tmpServerCredentials.ServerName;
                    ServerCredentials.SQL_SERVER_TYPE tmpServerType = tmpServerCredentials.ServerType;
                    functionReturnValue = IsAvailableServer(tmpServerName,
                        tmpServerType, loginId, password);
                }
            }
            catch (Exception ex)
            {
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        public static bool IsAvailableServer(string serverName, ServerCredentials.SQL_SERVER_TYPE serverType,
            string loginId, string password)
        {
            bool functionReturnValue = true;

            try
            {
                if (serverType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                {
                    functionReturnValue = IsAvailableSqlServer(serverName,
                        serverType, loginId, password);
                }
                else if (serverType == ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                {
                    functionReturnValue = IsAvailableMySqlServer(serverName,
                        serverType, loginId, password);
                }
                else
                {
                    functionReturnValue = false;
                }
            }
            catch (Exception ex)
            {
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

        public static bool IsAvailableSqlServer(string serverName, ServerCredentials.SQL_SERVER_TYPE serverType,
            string loginId, string password)
        {
            bool functionReturnValue = serverType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
            if (functionReturnValue)
            {
                functionReturnValue = !string.IsNullOrEmpty(loginId) && !string.IsNullOrEmpty(password);
            }

            if (functionReturnValue)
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
                        functionReturnValue = false;
                    }
                    finally
                    {
                        testSqlConnection.Close();
                    }
                }
                catch (Exception ex)
                {
                    functionReturnValue = false;
                }
            }

            return functionReturnValue;
        }

        public static bool IsAvailableMySqlServer(string serverName, ServerCredentials.SQL_SERVER_TYPE serverType,
            string loginId, string password)
        {
            bool functionReturnValue = serverType == ServerCredentials.SQL_SERVER_TYPE.MYSQL;
            if (functionReturnValue)
            {
                functionReturnValue = !string.IsNullOrEmpty(loginId) && !string.IsNullOrEmpty(password);
            }

            if (functionReturnValue)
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
                        functionReturnValue = false;
                    }
                    finally
                    {
                        testSqlConnection.Close();
                    }
                }
                catch (Exception ex)
                {
                    functionReturnValue = false;
                }
            }

            return functionReturnValue;
        }

        public bool IsCorrectCurrentDatabaseData()
        {
            ServerCredentials tmpServerCredentials = GetCurrentServer();

            bool functionReturnValue = tmpServerCredentials != null;
            if (functionReturnValue)
            {
                functionReturnValue = tmpServerCredentials.IsCorrectCurrentDatabaseData();
            }

            return functionReturnValue;
        }

        public bool IsCorrectCurrentDatabaseData(out ServerCredentials.DATABASE_ERRORS errValue)
        {
            errValue = ServerCredentials.DATABASE_ERRORS.NO_ERROR;

            ServerCredentials tmpServerCredentials = GetCurrentServer();

            bool functionReturnValue = tmpServerCredentials != null;
            if (!functionReturnValue)
            {
                errValue = ServerCredentials.DATABASE_ERRORS.CURR_SERVER_NULL;
            }

            if (functionReturnValue)
            {
                functionReturnValue = tmpServerCredentials.IsCorrectCurrentDatabaseData(out errValue);
            }

            return functionReturnValue;
        }

        public string GetCurrentConnectionString()
        {
            string functionReturnValue = string.Empty;
            ServerCredentials tmpServerCredentials = this.GetCurrentServer();

            bool boolValue = tmpServerCredentials != null;
            if (boolValue)
            {
                functionReturnValue = tmpServerCredentials.GetConnectionString();
            }

            return functionReturnValue;
        }

        public string GetCurrentModelConnectionString()
        {
            string functionReturnValue = string.Empty;
            ServerCredentials tmpServerCredentials = this.GetCurrentServer();

            bool boolValue = tmpServerCredentials != null;
            if (boolValue)
            {
                functionReturnValue = tmpServerCredentials.GetModelConnectionString();
            }

            return functionReturnValue;
        }

        public bool SetCurrentServerLogin(string loginId, string password)
        {
            ServerCredentials tmpServerCredentials = this.GetCurrentServer();
            bool functionReturnValue = tmpServerCredentials != null;
            if (functionReturnValue)
            {
                tmpServerCredentials.LoginId = loginId;
                tmpServerCredentials.Password = password;
            }

            return functionReturnValue;
        }

        public bool IsAvailableServer(string serverName)
        {
            bool functionReturnValue = true;

            try
            {
                ServerCredentials tmpServerCredentials = GetServer(serverName);
                functionReturnValue = tmpServerCredentials != null;
                if (functionReturnValue)
                {
                    functionReturnValue = tmpServerCredentials.IsAvailableServer();
                }
            }
            catch (Exception ex)
            {
                functionReturnValue = false;
            }

            return functionReturnValue;
        }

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

        public bool SetServer(string serverName, string serverLoginId, string serverPassword,
            List<DatabaseInfo> databaseInfoList)
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(
                s => String.Compare(s.ServerName, serverName, true) == 0);

            bool functionReturnValue = scIEnumerable.Count() == 1;
            if (functionReturnValue)
            {
                ServerCredentials serverCredentials = scIEnumerable.First();
                serverCredentials.LoginId = serverLoginId;
                serverCredentials.Password = serverPassword;
                serverCredentials.DatabaseInfoList.Clear();
                serverCredentials.DatabaseInfoList.AddRange(databaseInfoList);
            }

            return functionReturnValue;
        }

        public bool SetServer(string serverName, List<DatabaseInfo> databaseInfoList)
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(
                s => String.Compare(s.ServerName, serverName, true) == 0);

            bool functionReturnValue = scIEnumerable.Count() == 1;
            if (functionReturnValue)
            {
                ServerCredentials serverCredentials = scIEnumerable.First();
                serverCredentials.DatabaseInfoList.Clear();
                serverCredentials.DatabaseInfoList.AddRange(databaseInfoList);
            }

            return functionReturnValue;
        }

        public bool SetServer(ServerCredentials updServer)
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(
                s => String.Compare(s.ServerName, updServer.ServerName, true) == 0);

            bool functionReturnValue = scIEnumerable.Count() == 1;
            if (functionReturnValue)
            {
                ServerCredentials serverCredentials = scIEnumerable.First();
                serverCredentials.LoginId = updServer.LoginId;
                serverCredentials.Password = updServer.Password;
                serverCredentials.DatabaseInfoList.Clear();
                serverCredentials.DatabaseInfoList.AddRange(updServer.DatabaseInfoList);
            }

            return functionReturnValue;
        }

        public bool AddServer(ServerCredentials.SQL_SERVER_TYPE serverType,
            string serverName, string serverLoginId, string serverPassword,
            List<DatabaseInfo> databaseInfoList)
        {
            bool functionReturnValue = !IsFoundServer(serverName);
            if (functionReturnValue)
            {
                ServerCredentials tmpServerCredentials = new ServerCredentials(serverType, serverName,
                    serverLoginId, serverPassword, databaseInfoList);
                _ServerList.Add(tmpServerCredentials);
            }

            return functionReturnValue;
        }

        public bool AddServer(ServerCredentials.SQL_SERVER_TYPE serverType, string serverName,
            string serverLoginId, string serverPassword)
        {
            bool functionReturnValue = !IsFoundServer(serverName);
            if (functionReturnValue)
            {
                ServerCredentials tmpServerCredentials = new ServerCredentials(serverType,
                    serverName, serverLoginId, serverPassword);
                _ServerList.Add(tmpServerCredentials);
            }

            return functionReturnValue;
        }

        public bool AddServer(ServerCredentials.SQL_SERVER_TYPE serverType, string serverName)
        {
            bool functionReturnValue = !IsFoundServer(serverName);
            if (functionReturnValue)
            {
                ServerCredentials tmpServerCredentials = new ServerCredentials(serverType, serverName);
                _ServerList.Add(tmpServerCredentials);
            }

            return functionReturnValue;
        }

        public bool AddServer(ServerCredentials newServer)
        {
            bool functionReturnValue = !IsFoundServer(newServer.ServerName);
            if (functionReturnValue)
            {
                _ServerList.Add(newServer);
            }

            return functionReturnValue;
        }

        public bool RemoveServer(string serverName)
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(
                s => String.Compare(s.ServerName, serverName, true) == 0);

            bool functionReturnValue = scIEnumerable.Count() == 1;
            if (functionReturnValue)
            {
                ServerCredentials serverCredentials = scIEnumerable.First();

                _ServerList.Remove(serverCredentials);
            }

            return functionReturnValue;
        }

        public void ResetCurrentServer()
        {
            IEnumerable<ServerCredentials> scIEnumerable = _ServerList.Where(item => item.IsCurrentServer);
            foreach (ServerCredentials serverCredentials in scIEnumerable)
            {
                serverCredentials.IsCurrentServer = false;
            }
        }

        public void ResetCurrentLogin()
        {
            ServerCredentials tmpServerCredentials = GetCurrentServer();

            bool functionReturnValue = tmpServerCredentials != null;
            if (functionReturnValue)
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

        public static bool operator ==(ServerCredentialsList scl1, ServerCredentialsList scl2)
        {
            bool functionReturnValue = true;
            if (IsNull(scl1) || IsNull(scl2))
            {
                functionReturnValue = IsNull(scl1) && IsNull(scl2);
            }
            else
            {
                functionReturnValue = scl1.ServerList.Count == scl2.ServerList.Count;
                if (functionReturnValue)
                {
                    foreach (ServerCredentials serverCredentials1 in scl1.ServerList)
                    {
                        foreach (ServerCredentials serverCredentials2 in scl2.ServerList)
                        {
                            functionReturnValue = serverCredentials1 == serverCredentials2;
                            if (functionReturnValue)
                            {
                                break;
                            }
                        }

                        if (!functionReturnValue)
                        {
                            break;
                        }
                    }
                }
            }

            return functionReturnValue;
        }

        public static bool operator !=(ServerCredentialsList scl1, ServerCredentialsList scl2)
        {
            return !(scl1 == scl2);
        }

        public static bool IsNull(ServerCredentialsList scl)
        {
            return ((Object)scl == null);
        }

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
