/*
 * Holds the connection details of one database server (type, host, login, password) together with
 * the archive databases found on it, and carries out the operations on those databases. The usual
 * path is: set the credentials, test the login with IsAvailableServer, then fill DatabaseInfoList
 * with LoadDatabaseList. Each entry is read by LoadDatabaseInfo, which takes LocalPath, PcName and
 * RemotePath from the database's Configuration table and then makes sure the Categories table has
 * a ParentID column. SetCurrentDatabaseInfo marks one entry by name, and later calls such as
 * validation, saving, root-path and connection-string lookups act on that flagged entry. Most
 * operations branch on ServerType between SMO, SqlClient and an Entity Framework model for SQL
 * Server, and the MySQL connector with its own model for MySQL. Most failures are caught and
 * turned into false, null or an empty string rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Entity;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Net;
using MySql.Data.MySqlClient;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;

namespace Archive_SelriRa
{
    /// <summary>
    /// Credentials for one server plus its list of archive databases. IsLocalSqlServer is derived
    /// from ServerName and ServerType, and at most one database is normally flagged as current
    /// through SetCurrentDatabaseInfo.
    /// </summary>
    public class ServerCredentials
    {
        #region * CONTANTS *

        /// <summary>
        /// Entity Framework connection string template for the SQL Server model, filled by
        /// GetModelConnectionString with {0} server, {1} catalog, {2} user id and {3} password. The
        /// doubled quotes inside the verbatim string become literal quotes around the provider
        /// connection string, and MultipleActiveResultSets is switched on for it.
        /// </summary>
        public const string SQLSERVER_CONN_STRING = @"metadata=res://*/SqlServer.SqlServerEntityModel.csdl|res://*/SqlServer.SqlServerEntityModel.ssdl|res://*/SqlServer.SqlServerEntityModel.msl;provider=System.Data.SqlClient;provider connection string="";data source={0};initial catalog={1};user id={2};password={3};MultipleActiveResultSets=True;App=EntityFramework"";";
        /// <summary>
        /// MySQL counterpart of the template. It uses the same placeholder numbering, with the
        /// database {1} placed last, so one string.Format call with (server, database, login,
        /// password) fills either template.
        /// </summary>
        public const string MYSQL_CONN_STRING = @"metadata=res://*/MySql.MySqlEntityModel.csdl|res://*/MySql.MySqlEntityModel.ssdl|res://*/MySql.MySqlEntityModel.msl;provider=MySql.Data.MySqlClient;provider connection string="";server={0};user id={2};password={3};database={1}"";";

        #endregion


        #region * ENUMS *

        /// <summary>
        /// Chooses the branch taken by every dispatching method. SQLSERVER is the enum's zero
        /// value, so an instance built with the parameterless constructor is a SQL Server one.
        /// </summary>
        public enum SQL_SERVER_TYPE
        {
            SQLSERVER,
            MYSQL
        }

        /// <summary>
        /// Reported through the out parameter of IsCorrectDatabaseData, which sets exactly one of
        /// these values and stops at the first failing check. CURR_SERVER_NULL is not assigned by
        /// any method in this class.
        /// </summary>
        public enum DATABASE_ERRORS
        {
            NO_ERROR,
            CREDENTIALS_INVALID,
            DBINFO_NULL,
            PCNAME_NULL,
            LOCALPATH_NULL,
            LOCALPATH_NOTEXISTS,
            REMOTEPATH_NULL,
            REMOTEPATH_NOTEXISTS,
            UPD_DB_ERROR,
            CURR_SERVER_NULL
        }

        #endregion


        #region * FIELDS *

        /// <summary>
        /// Read by the ServerName setter, so it must already hold the intended type when ServerName
        /// is assigned.
        /// </summary>
        SQL_SERVER_TYPE _ServerType;

        string _ServerName = string.Empty;

        string _LoginId = string.Empty;
        string _Password = string.Empty;

        /// <summary>
        /// Entries are found by name ignoring case, and at most one is expected to carry
        /// IsCurrentDatabase.
        /// </summary>
        List<DatabaseInfo> _DatabaseInfoList;

        /// <summary>
        /// Null means locality is unknown. The value is recomputed only when ServerName is
        /// assigned, so changing ServerType afterwards leaves it as it was.
        /// </summary>
        bool? _IsLocalSqlServer = null;

        /// <summary>
        /// Plain flag with no logic of its own here. It is only copied by the copy constructor and
        /// compared by the equality operator.
        /// </summary>
        bool _IsCurrentServer;

        #endregion


        #region * PROPERTIES *

        // ServerType
        public SQL_SERVER_TYPE ServerType
        {
            get { return _ServerType; }

            set { _ServerType = value; }
        }

        // ServerName
        public string ServerName
        {
            get { return _ServerName; }

            // Each assignment recomputes _IsLocalSqlServer from the new name, the machine name and
            // the current _ServerType. An empty or null name gives null.
            set 
            {
                _ServerName = value;

                // set IsLocal

                string pcName = System.Environment.MachineName;

                if (!string.IsNullOrEmpty(ServerName) && !string.IsNullOrEmpty(pcName))
                {
                    // SQL Server names are host or host\instance, so the name is treated as local
                    // when it begins with this machine's name.
                    if(_ServerType == SQL_SERVER_TYPE.SQLSERVER)
                    {
                        // A backslash is appended only when the server name is longer than the
                        // machine name. With machine PC01, "PC01\SQLEXPRESS" starts with "PC01\"
                        // and is local, "PC01" equals the machine name and is local, and "PC010"
                        // fails against "PC01\" and is not local.
                        if (ServerName.Length > pcName.Length)
                        {
                            pcName += @"\";
                        }

                        _IsLocalSqlServer = ServerName.StartsWith(pcName, StringComparison.InvariantCultureIgnoreCase);
                    }
                    else if (_ServerType == SQL_SERVER_TYPE.MYSQL)
                    {
                        // For MySQL, "localhost" in any letter case counts as local.
                        if (string.Compare(_ServerName, "localhost", true) == 0)
                        {
                            _IsLocalSqlServer = true;
                        }
                        else
                        {
                            IPAddress ip = null;
                            // Any text that parses as an IP address, whichever host it names, sets
                            // the flag to true. Any other host name leaves it unknown (null).
                            if (IPAddress.TryParse(_ServerName, out ip))
                            {
                                _IsLocalSqlServer = true;
                            }
                            else
                            {
                                _IsLocalSqlServer = null;
                            }
                        }
                    }
                    else
                    {
                        _IsLocalSqlServer = null;
                    }
                }
                else
                {
                    _IsLocalSqlServer = null;
                }
                
            }
        }
        // LoginId
        public string LoginId
        {
            get { return _LoginId; }

            set { _LoginId = value; }
        }
        // Password
        public string Password
        {
            get { return _Password; }

            set { _Password = value; }
        }
        // DatabaseInfo
        public List<DatabaseInfo> DatabaseInfoList
        {
            get { return _DatabaseInfoList; }

            set { _DatabaseInfoList = value; }
        }

        /// <summary>
        /// Read-only and derived, with no setter. It changes only through the ServerName setter.
        /// </summary>
        public bool? IsLocalSqlServer
        {
            get { return _IsLocalSqlServer; }
        }

        public bool IsCurrentServer
        {
            get { return _IsCurrentServer; }

            set { _IsCurrentServer = value; }
        }

        #endregion


        #region * CONSTRUCTORS *

        /// <summary>
        /// ResetAll clears the name, list and login. ServerType keeps its default SQLSERVER and
        /// IsCurrentServer stays false.
        /// </summary>
        public ServerCredentials()
        {
            ResetAll();
        }

        /// <summary>
        /// ServerType is assigned before ServerName because the ServerName setter reads _ServerType
        /// to work out IsLocalSqlServer.
        /// </summary>
        public ServerCredentials(SQL_SERVER_TYPE serverType, string serverName, string loginId, string password, List<DatabaseInfo> databaseInfoList)
        {
            ServerType = serverType;
            ServerName = serverName;
            LoginId = loginId;
            Password = password;

            // The new list holds the same DatabaseInfo objects as the argument, so flag changes on
            // an entry are visible through both lists. A null argument makes the List constructor
            // throw.
            DatabaseInfoList = new List<DatabaseInfo>(databaseInfoList);
        }

        public ServerCredentials(SQL_SERVER_TYPE serverType, string serverName)
            : this(serverType, serverName, string.Empty, string.Empty, new List<DatabaseInfo>())
        { }

        public ServerCredentials(SQL_SERVER_TYPE serverType, string serverName, string loginId, string password)
            : this(serverType, serverName, loginId, password, new List<DatabaseInfo>())
        { }

        /// <summary>
        /// Copies sc field by field. IsLocalSqlServer is not copied directly but recomputed by the
        /// ServerName setter, which sees the type copied just before. A null sc throws.
        /// </summary>
        public ServerCredentials(ServerCredentials sc)
        {
            ServerType = sc.ServerType;

            ServerName = sc.ServerName;
            LoginId = sc.LoginId;
            Password = sc.Password;

            // Shallow copy: the list is new, but its DatabaseInfo entries are shared with sc.
            DatabaseInfoList = new List<DatabaseInfo>(sc.DatabaseInfoList);

            IsCurrentServer = sc.IsCurrentServer;
        }

        #endregion


        #region * METHODS *


        /// <summary>
        /// Dispatches on ServerType. An unknown type or any exception escaping the typed loader
        /// gives false.
        /// </summary>
        public bool LoadDatabaseList()
        {
            bool resultValue = true;

            try
            {
                if (_ServerType == SQL_SERVER_TYPE.SQLSERVER)
                {
                    resultValue = LoadSqlServerDatabaseList();
                }
                else if (_ServerType == SQL_SERVER_TYPE.MYSQL)
                {
                    resultValue = LoadMySqlDatabaseList();
                }
                else
                {
                    resultValue = false;
                }
            }
            catch (Exception exc)
            {
                resultValue = false;
            }

            return resultValue;
        }

        /// <summary>
        /// Enumerates the server through SMO and keeps only user databases that contain both the
        /// SelriRaFiles and Configuration tables. The list is cleared first, so a failure part-way
        /// leaves only the databases loaded up to that point.
        /// </summary>
        public bool LoadSqlServerDatabaseList()
        {
            _DatabaseInfoList = new List<DatabaseInfo>();

            bool resultValue = (_ServerType == SQL_SERVER_TYPE.SQLSERVER);

            if (resultValue)
            {
                try
                {
                    ServerConnection conn = new ServerConnection(ServerName, LoginId, Password);
                    
                    Server server = new Server(conn);

                    // Enumerating server.Databases is where SMO actually connects with the given
                    // login, so connection and permission failures surface here and are caught
                    // below.
                    foreach (Microsoft.SqlServer.Management.Smo.Database db in server.Databases)
                    {
                        // Skips system databases, database snapshots and any name beginning with
                        // "ReportServer", compared case-sensitively.
                        if (!db.IsSystemObject
                            && !db.IsDatabaseSnapshot
                            && !db.Name.StartsWith("ReportServer"))
                        {
                            if (db.Tables.Contains("SelriRaFiles") && db.Tables.Contains("Configuration"))
                            {
                                // The list was cleared on entry, so this only guards against
                                // adding a name twice during this pass, comparing names ignoring
                                // case.
                                if (!ExistsDatabase(db.Name))
                                {
                                    // LoadDatabaseInfo opens its own model connection for each
                                    // database and may alter that database's Categories table. A
                                    // null result drops the database from the list without
                                    // affecting the returned true.
                                    DatabaseInfo dbInfo = LoadDatabaseInfo(db.Name);

                                    if (dbInfo != null)
                                    {
                                        _DatabaseInfoList.Add(dbInfo);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    resultValue = false;
                }
            }

            return resultValue;
        }

        /// <summary>
        /// MySQL equivalent of the SQL Server listing. It connects without a default database and
        /// asks information_schema for schemas that hold both the selrirafiles and configuration
        /// tables.
        /// </summary>
        public bool LoadMySqlDatabaseList()
        {
            _DatabaseInfoList = new List<DatabaseInfo>();

            // A wrong ServerType returns false right after the list has been cleared.
            bool resultValue = (_ServerType == SQL_SERVER_TYPE.MYSQL);

            if (resultValue)
            {
                try
                {
                    // No Database is set on the builder, so the query runs without a default
                    // schema and sees every schema the login can read in information_schema.
                    MySqlConnectionStringBuilder sqlB = new MySqlConnectionStringBuilder();

                    sqlB.Server = ServerName;
                    sqlB.UserID = LoginId;
                    sqlB.Password = Password;

                    string connectionString = sqlB.ToString();

                    MySqlConnection conn = new MySqlConnection(connectionString);

                    // Returns each schema that has a selrirafiles table and also a configuration
                    // table.
                    string query = "SELECT table_schema " +
                                   "FROM information_schema.tables " +
                                   "WHERE table_name = 'selrirafiles' " +
                                   "AND table_schema IN " +
                                   "(SELECT table_schema " +
                                   "FROM information_schema.tables " +
                                   "WHERE table_name = 'configuration')";

                    MySqlCommand cmd = new MySqlCommand(query, conn);

                    conn.Open();

                    MySqlDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        // Each row names one schema. There is no ExistsDatabase check in this
                        // path, so the list holds whatever the query returns, minus schemas whose
                        // LoadDatabaseInfo gives null.
                        string databaseName = reader.GetString(0);

                        DatabaseInfo dbInfo = LoadDatabaseInfo(databaseName);

                        if (dbInfo != null)
                        {
                            _DatabaseInfoList.Add(dbInfo);
                        }
                    }

                    conn.Close();
                }
                catch (Exception exc)
                {
                    resultValue = false;
                }
            }

            return resultValue;
        }

        /// <summary>
        /// The new login and password are stored before loading and remain on the object even when
        /// the load fails.
        /// </summary>
        public bool LoadCurrentDatabaseInfo(string loginId, string password, string databaseName)
        {
            LoginId = loginId;
            Password = password;

            return LoadCurrentDatabaseInfo(databaseName);
        }

        /// <summary>
        /// Marks databaseName as current and then refreshes it. A name not in the list returns
        /// false and leaves the existing current flags unchanged.
        /// </summary>
        public bool LoadCurrentDatabaseInfo(string databaseName)
        {
            bool resultValue = SetCurrentDatabaseInfo(databaseName);

            if (resultValue)
            {
                resultValue = LoadCurrentDatabaseInfo();
            }

            return resultValue;
        }

        /// <summary>
        /// Replaces the stored login before refreshing whichever entry is already current.
        /// </summary>
        public bool LoadCurrentDatabaseInfo(string loginId, string password)
        {
            LoginId = loginId;
            Password = password;

            return LoadCurrentDatabaseInfo();
        }

        /// <summary>
        /// Refreshes the current entry in place. A fresh DatabaseInfo is loaded, and only its three
        /// path values are copied onto the existing list object, so that object and its
        /// IsCurrentDatabase flag are kept.
        /// </summary>
        public bool LoadCurrentDatabaseInfo()
        {
            DatabaseInfo dbInfo = GetCurrentDatabaseInfo();

            bool resultValue = (dbInfo != null);

            if (resultValue)
            {
                // Goes back to the server. A failure there, including a failed Categories update,
                // returns false and leaves the old values in place.
                DatabaseInfo dbInfoRes = LoadDatabaseInfo(dbInfo.DatabaseName);

                resultValue = (dbInfoRes != null);

                if(resultValue)
                {
                    dbInfo.LocalPath = dbInfoRes.LocalPath;
                    dbInfo.PcName = dbInfoRes.PcName;
                    dbInfo.RemotePath = dbInfoRes.RemotePath;
                }
            }

            return resultValue;
        }

        /// <summary>
        /// Dispatches on ServerType. The DatabaseInfo created on the first line is always replaced,
        /// by the typed loader's result or by null for an unknown type or an exception.
        /// </summary>
        public DatabaseInfo LoadDatabaseInfo(string databaseName)
        {
            DatabaseInfo dbInfo = new DatabaseInfo();

            try
            {
                if (_ServerType == SQL_SERVER_TYPE.SQLSERVER)
                {
                    dbInfo = LoadSqlServerDatabaseInfo(databaseName);
                }
                else if (_ServerType == SQL_SERVER_TYPE.MYSQL)
                {
                    dbInfo = LoadMySqlDatabaseInfo(databaseName);
                }
                else
                {
                    dbInfo = null;
                }
            }
            catch (Exception exc)
            {
                dbInfo = null;
            }

            return dbInfo;
        }

        /// <summary>
        /// Returns a DatabaseInfo holding databaseName and the three Configuration values, or null.
        /// Null is returned without connecting when the type is wrong or any of server, login,
        /// password or name is empty, and also when the read or the schema update fails.
        /// </summary>
        public DatabaseInfo LoadSqlServerDatabaseInfo(string databaseName)
        {
            DatabaseInfo dbInfo = new DatabaseInfo();

            bool resultValue = (_ServerType == SQL_SERVER_TYPE.SQLSERVER);

            if (resultValue)
            {
                resultValue = (!string.IsNullOrEmpty(ServerName)
                    && !string.IsNullOrEmpty(LoginId)
                    && !string.IsNullOrEmpty(Password)
                    && !string.IsNullOrEmpty(databaseName));
            }

            if (resultValue)
            {
                dbInfo.DatabaseName = databaseName;

                try
                {
                    string connectionString = GetModelConnectionString(databaseName);

                    using (ArchiveWpf.SqlServer.dboSqlServerEntities context = new ArchiveWpf.SqlServer.dboSqlServerEntities(connectionString))
                    {
                        // The three reads below share one context and therefore one connection for
                        // this database.
                        DbSet<ArchiveWpf.SqlServer.Configuration> dbSetConfig = context.Configuration;

                        // Rows are matched on Description exactly. Count and First each run a
                        // query, so reading one value costs two round trips. When several rows
                        // share a Description, the first one returned is used. A missing row
                        // leaves the property as DatabaseInfo was constructed with it.
                        IQueryable<string> query = dbSetConfig.Where(record => record.Description == "LocalPath").Select(record => record.ConfigValue);

                        if (query.Count() > 0)
                        {
                            dbInfo.LocalPath = query.First();
                        }

                        dbSetConfig = context.Configuration;

                        query = dbSetConfig.Where(record => record.Description == "PcName").Select(record => record.ConfigValue);

                        if (query.Count() > 0)
                        {
                            dbInfo.PcName = query.First();
                        }

                        dbSetConfig = context.Configuration;

                        query = dbSetConfig.Where(record => record.Description == "RemotePath").Select(record => record.ConfigValue);

                        if (query.Count() > 0)
                        {
                            dbInfo.RemotePath = query.First();
                        }
                    }
                }
                catch (Exception exc)
                {
                    resultValue = false;
                }
            }

            // The Categories schema check runs only after the configuration read succeeded, and
            // its failure discards the values read and makes the method return null.
            if (resultValue)
            {
                resultValue = UpdateDatabaseData(dbInfo);
            }

            return (resultValue ? dbInfo : null);
        }

        /// <summary>
        /// Same steps as the SQL Server loader, against the MySQL model, whose entity and set are
        /// named configuration in lower case.
        /// </summary>
        public DatabaseInfo LoadMySqlDatabaseInfo(string databaseName)
        {
            DatabaseInfo dbInfo = new DatabaseInfo();

            bool resultValue = (_ServerType == SQL_SERVER_TYPE.MYSQL);

            if (resultValue)
            {
                resultValue = (!string.IsNullOrEmpty(ServerName)
                    && !string.IsNullOrEmpty(LoginId)
                    && !string.IsNullOrEmpty(Password)
                    && !string.IsNullOrEmpty(databaseName));
            }

            if (resultValue)
            {
                dbInfo.DatabaseName = databaseName;

                try
                {
                    string connectionString = GetModelConnectionString(databaseName);

                    using (ArchiveWpf.MySql.dboMySqlEntities context = new ArchiveWpf.MySql.dboMySqlEntities(connectionString))
                    {
                        DbSet<ArchiveWpf.MySql.configuration> dbSetConfig = context.configuration;

                        // Same per-key read as the SQL Server version, costing two queries per
                        // value, with the first match used and a missing row leaving the default.
                        IQueryable<string> query = dbSetConfig.Where(record => record.Description == "LocalPath").Select(record => record.ConfigValue);

                        if (query.Count() > 0)
                        {
                            dbInfo.LocalPath = query.First();
                        }

                        dbSetConfig = context.configuration;

                        query = dbSetConfig.Where(record => record.Description == "PcName").Select(record => record.ConfigValue);

                        if (query.Count() > 0)
                        {
                            dbInfo.PcName = query.First();
                        }

                        dbSetConfig = context.configuration;

                        query = dbSetConfig.Where(record => record.Description == "RemotePath").Select(record => record.ConfigValue);

                        if (query.Count() > 0)
                        {
                            dbInfo.RemotePath = query.First();
                        }
                    }
                }
                catch (Exception exc)
                {
                    resultValue = false;
                }
            }

            if (resultValue)
            {
                // A failure while checking or adding ParentID in categories turns the whole result
                // into null.
                resultValue = UpdateDatabaseData(dbInfo);
            }

            return (resultValue ? dbInfo : null);
        }

        /// <summary>
        /// Saves the entry flagged as current. It returns false when none is flagged.
        /// </summary>
        public bool SaveCurrentDatabaseInfo()
        {
            DatabaseInfo dbInfo = GetCurrentDatabaseInfo();

            bool resultValue = (dbInfo != null);

            if (resultValue)
            {
                resultValue = SaveDatabaseInfo(dbInfo);
            }

            return resultValue;
        }

        /// <summary>
        /// Looks the name up in the loaded list only. A name that was never loaded returns false
        /// without touching the server.
        /// </summary>
        public bool SaveDatabaseInfo(string databaseName)
        {
            DatabaseInfo dbInfo = GetDatabaseInfo(databaseName);

            bool resultValue = (dbInfo != null);

            if (resultValue)
            {
                resultValue = SaveDatabaseInfo(dbInfo);
            }

            return resultValue;

        }
        /// <summary>
        /// Dispatches on ServerType. An unknown type or an escaping exception gives false.
        /// </summary>
        public bool SaveDatabaseInfo(DatabaseInfo dbInfo)
        {
            bool resultValue = true;

            try
            {
                if (_ServerType == SQL_SERVER_TYPE.SQLSERVER)
                {
                    resultValue = SaveSqlServerDatabaseInfo(dbInfo);
                }
                else if (_ServerType == SQL_SERVER_TYPE.MYSQL)
                {
                    resultValue = SaveMySqlDatabaseInfo(dbInfo);
                }
                else
                {
                    resultValue = false;
                }
            }
            catch (Exception exc)
            {
                resultValue = false;
            }

            return resultValue;
        }

        /// <summary>
        /// Writes LocalPath, PcName and RemotePath back to the Configuration table after
        /// IsCorrectDatabaseData accepts dbInfo. That check needs credentials, a PcName and folders
        /// that exist on this machine, and it runs the Categories update, so values pointing at a
        /// folder missing here cannot be saved.
        /// </summary>
        public bool SaveSqlServerDatabaseInfo(DatabaseInfo dbInfo)
        {
            bool resultValue = (_ServerType == SQL_SERVER_TYPE.SQLSERVER);

            if (resultValue)
            {
                resultValue = (dbInfo != null);
            }

            if (resultValue)
            {
                resultValue = IsCorrectDatabaseData(dbInfo);
            }

            if (resultValue)
            {
                try
                {
                    string connectionString = GetModelConnectionString(dbInfo.DatabaseName);

                    using (ArchiveWpf.SqlServer.dboSqlServerEntities context = new ArchiveWpf.SqlServer.dboSqlServerEntities(connectionString))
                    {
                        DbSet<ArchiveWpf.SqlServer.Configuration> dbSetConfig = context.Configuration;

                        // Each key is upserted. An existing row gets its value replaced and is
                        // tracked by the context, otherwise a new row with that Description is
                        // added. Nothing is written until SaveChanges.
                        IQueryable<ArchiveWpf.SqlServer.Configuration> query = dbSetConfig.Where(record => record.Description == "LocalPath");
                        ArchiveWpf.SqlServer.Configuration config;

                        if (query.Count() > 0)
                        {
                            config = query.First();

                            config.ConfigValue = dbInfo.LocalPath;
                        }
                        else
                        {
                            config = new ArchiveWpf.SqlServer.Configuration();

                            config.Description = "LocalPath";
                            config.ConfigValue = dbInfo.LocalPath;

                            context.Configuration.Add(config);
                        }

                        dbSetConfig = context.Configuration;

                        query = dbSetConfig.Where(record => record.Description == "PcName");

                        if (query.Count() > 0)
                        {
                            config = query.First();

                            config.ConfigValue = dbInfo.PcName;
                        }
                        else
                        {
                            config = new ArchiveWpf.SqlServer.Configuration();

                            config.Description = "PcName";
                            config.ConfigValue = dbInfo.PcName;

                            context.Configuration.Add(config);
                        }

                        dbSetConfig = context.Configuration;

                        query = dbSetConfig.Where(record => record.Description == "RemotePath");

                        if (query.Count() > 0)
                        {
                            config = query.First();

                            config.ConfigValue = dbInfo.RemotePath;
                        }
                        else
                        {
                            config = new ArchiveWpf.SqlServer.Configuration();

                            config.Description = "RemotePath";
                            config.ConfigValue = dbInfo.RemotePath;

                            context.Configuration.Add(config);
                        }

                        // One SaveChanges call persists all three changes together. Its failure is
                        // caught separately from the outer catch, which covers connection and
                        // query errors, and both give false.
                        try
                        {
                            context.SaveChanges();
                        }
                        catch (Exception exc)
                        {
                            resultValue = false;
                        }
                    }
                }
                catch (Exception exc)
                {
                    resultValue = false;
                }
            }

            return resultValue;
        }

        /// <summary>
        /// MySQL version of the save. It validates, upserts the three configuration rows and
        /// commits them in one SaveChanges.
        /// </summary>
        public bool SaveMySqlDatabaseInfo(DatabaseInfo dbInfo)
        {
            bool resultValue = (_ServerType == SQL_SERVER_TYPE.MYSQL);

            if (resultValue)
            {
                resultValue = (dbInfo != null);
            }

            if (resultValue)
            {
                resultValue = IsCorrectDatabaseData(dbInfo);
            }

            if (resultValue)
            {
                try
                {
                    string connectionString = GetModelConnectionString(dbInfo.DatabaseName);

                    using (ArchiveWpf.MySql.dboMySqlEntities context = new ArchiveWpf.MySql.dboMySqlEntities(connectionString))
                    {
                        DbSet<ArchiveWpf.MySql.configuration> dbSetConfig = context.configuration;

                        // Existing row is updated, a missing one is added with this Description.
                        // The same pattern repeats for PcName and RemotePath.
                        IQueryable<ArchiveWpf.MySql.configuration> query = dbSetConfig.Where(record => record.Description == "LocalPath");
                        ArchiveWpf.MySql.configuration config;

                        if (query.Count() > 0)
                        {
                            config = query.First();

                            config.ConfigValue = dbInfo.LocalPath;
                        }
                        else
                        {
                            config = new ArchiveWpf.MySql.configuration();

                            config.Description = "LocalPath";
                            config.ConfigValue = dbInfo.LocalPath;

                            context.configuration.Add(config);
                        }

                        dbSetConfig = context.configuration;

                        query = dbSetConfig.Where(record => record.Description == "PcName");

                        if (query.Count() > 0)
                        {
                            config = query.First();

                            config.ConfigValue = dbInfo.PcName;
                        }
                        else
                        {
                            config = new ArchiveWpf.MySql.configuration();

                            config.Description = "PcName";
                            config.ConfigValue = dbInfo.PcName;

                            context.configuration.Add(config);
                        }

                        dbSetConfig = context.configuration;

                        query = dbSetConfig.Where(record => record.Description == "RemotePath");

                        if (query.Count() > 0)
                        {
                            config = query.First();

                            config.ConfigValue = dbInfo.RemotePath;
                        }
                        else
                        {
                            config = new ArchiveWpf.MySql.configuration();

                            config.Description = "RemotePath";
                            config.ConfigValue = dbInfo.RemotePath;

                            context.configuration.Add(config);
                        }

                        try
                        {
                            context.SaveChanges();
                        }
                        catch (Exception exc)
                        {
                            resultValue = false;
                        }
                    }
                }
                catch (Exception exc)
                {
                    resultValue = false;
                }
            }

            return resultValue;
        }

        /// <summary>
        /// Clears the name, which also resets IsLocalSqlServer to null, replaces the database list
        /// with an empty one and clears the login. ServerType and IsCurrentServer are left as they
        /// were.
        /// </summary>
        public void ResetAll()
        {
            ServerName = string.Empty;

            DatabaseInfoList = new List<DatabaseInfo>();

            ResetLogin();
        }

        public void ResetLogin()
        {
            LoginId = string.Empty;

            Password = string.Empty;
        }

        /// <summary>
        /// The typed checks catch only their provider's exception type, so this catch-all turns any
        /// other exception, for example from the connection string builder, into false.
        /// </summary>
        public bool IsAvailableServer()
        {
            bool resultValue = true;

            try
            {
                if (_ServerType == SQL_SERVER_TYPE.SQLSERVER)
                {
                    resultValue = IsAvailableSqlServer();
                }
                else if (_ServerType == SQL_SERVER_TYPE.MYSQL)
                {
                    resultValue = IsAvailableMySqlServer();
                }
                else
                {
                    resultValue = false;
                }
            }
            catch (Exception exc)
            {
                resultValue = false;
            }

            return resultValue;
        }

        /// <summary>
        /// Same dispatch as the parameterless overload, but the typed checks also open the named
        /// database.
        /// </summary>
        public bool IsAvailableServer(string databaseName)
        {
            bool resultValue = true;

            try
            {
                if (_ServerType == SQL_SERVER_TYPE.SQLSERVER)
                {
                    resultValue = IsAvailableSqlServer(databaseName);
                }
                else if (_ServerType == SQL_SERVER_TYPE.MYSQL)
                {
                    resultValue = IsAvailableMySqlServer(databaseName);
                }
                else
                {
                    resultValue = false;
                }
            }
            catch (Exception exc)
            {
                resultValue = false;
            }

            return resultValue;
        }

        /// <summary>
        /// Tests the login by opening and closing a connection to master. Empty login or password
        /// returns false without trying, but an empty ServerName is not checked here.
        /// </summary>
        public bool IsAvailableSqlServer()
        {
            bool resultValue = (_ServerType == SQL_SERVER_TYPE.SQLSERVER);

            if (resultValue)
            {
                resultValue = (!string.IsNullOrEmpty(LoginId) && !string.IsNullOrEmpty(Password));
            }

            if (resultValue)
            {
                try
                {
                    SqlConnectionStringBuilder sqlB = new SqlConnectionStringBuilder();

                    sqlB.DataSource = ServerName;
                    sqlB.UserID = LoginId;
                    sqlB.Password = Password;
                    sqlB.InitialCatalog = "master";

                    string connectionString = sqlB.ToString();

                    SqlConnection conn = new SqlConnection(connectionString);

                    // Only a SqlException from Open is expected here. Close in finally is harmless
                    // when Open failed, since closing an unopened SqlConnection does nothing.
                    try
                    {
                        conn.Open();
                    }
                    catch (SqlException sqlEx)
                    {
                        resultValue = false;
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
                catch (SqlException sqlEx)
                {
                    resultValue = false;
                }
            }

            return resultValue;
        }

        /// <summary>
        /// Same test with databaseName as the initial catalog, so it also fails when the login
        /// cannot open that database.
        /// </summary>
        public bool IsAvailableSqlServer(string databaseName)
        {
            bool resultValue = (_ServerType == SQL_SERVER_TYPE.SQLSERVER);

            if (resultValue)
            {
                resultValue = (!string.IsNullOrEmpty(LoginId) && !string.IsNullOrEmpty(Password));
            }

            if (resultValue)
            {
                try
                {
                    SqlConnectionStringBuilder sqlB = new SqlConnectionStringBuilder();

                    sqlB.DataSource = ServerName;
                    sqlB.UserID = LoginId;
                    sqlB.Password = Password;
                    sqlB.InitialCatalog = databaseName;

                    string connectionString = sqlB.ToString();

                    SqlConnection conn = new SqlConnection(connectionString);

                    try
                    {
                        conn.Open();
                    }
                    catch (SqlException sqlEx)
                    {
                        resultValue = false;
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
                catch (SqlException sqlEx)
                {
                    resultValue = false;
                }
            }

            return resultValue;
        }

        /// <summary>
        /// MySQL login test with no database set, so only the server login is checked.
        /// </summary>
        public bool IsAvailableMySqlServer()
        {
            bool resultValue = (_ServerType == SQL_SERVER_TYPE.MYSQL);

            if (resultValue)
            {
                resultValue = (!string.IsNullOrEmpty(LoginId) && !string.IsNullOrEmpty(Password));
            }

            if (resultValue)
            {
                try
                {
                    MySqlConnectionStringBuilder sqlB = new MySqlConnectionStringBuilder();

                    sqlB.Server = ServerName;
                    sqlB.UserID = LoginId;
                    sqlB.Password = Password;

                    string connectionString = sqlB.ToString();

                    MySqlConnection conn = new MySqlConnection(connectionString);

                    try
                    {
                        conn.Open();
                    }
                    catch (MySqlException sqlEx)
                    {
                        resultValue = false;
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
                catch (MySqlException sqlEx)
                {
                    resultValue = false;
                }
            }

            return resultValue;
        }

        /// <summary>
        /// MySQL test that also selects databaseName on connect, so a missing or forbidden schema
        /// returns false.
        /// </summary>
        public bool IsAvailableMySqlServer(string databaseName)
        {
            bool resultValue = (_ServerType == SQL_SERVER_TYPE.MYSQL);

            if (resultValue)
            {
                resultValue = (!string.IsNullOrEmpty(LoginId) && !string.IsNullOrEmpty(Password));
            }

            if (resultValue)
            {
                try
                {
                    MySqlConnectionStringBuilder sqlB = new MySqlConnectionStringBuilder();

                    sqlB.Server = ServerName;
                    sqlB.UserID = LoginId;
                    sqlB.Password = Password;
                    sqlB.Database = databaseName;

                    string connectionString = sqlB.ToString();

                    MySqlConnection conn = new MySqlConnection(connectionString);

                    try
                    {
                        conn.Open();
                    }
                    catch (MySqlException sqlEx)
                    {
                        resultValue = false;
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
                catch (MySqlException sqlEx)
                {
                    resultValue = false;
                }
            }

            return resultValue;
        }

        /// <summary>
        /// Checks the current entry and discards the error code. No current entry gives false.
        /// </summary>
        public bool IsCorrectCurrentDatabaseData()
        {
            DatabaseInfo dbInfo = GetCurrentDatabaseInfo();

            bool resultValue = (dbInfo != null);

            if (resultValue)
            {
                resultValue = IsCorrectDatabaseData(dbInfo);
            }

            return resultValue;
        }

        /// <summary>
        /// A missing current entry reaches the checks as null and is reported as DBINFO_NULL, or as
        /// CREDENTIALS_INVALID when the login is empty, since credentials are checked first.
        /// </summary>
        public bool IsCorrectCurrentDatabaseData(out DATABASE_ERRORS errValue)
        {
            errValue = DATABASE_ERRORS.NO_ERROR;

            DatabaseInfo dbInfo = GetCurrentDatabaseInfo();

            return IsCorrectDatabaseData(dbInfo, out errValue);
        }

        /// <summary>
        /// A name not in the loaded list becomes null, which fails with DBINFO_NULL once the
        /// credentials pass.
        /// </summary>
        public bool IsCorrectDatabaseData(string databaseName)
        {
            DatabaseInfo dbInfo = GetDatabaseInfo(databaseName);

            return IsCorrectDatabaseData(dbInfo);
        }

        public bool IsCorrectDatabaseData(DatabaseInfo dbInfo)
        {
            DATABASE_ERRORS errValue;

            return IsCorrectDatabaseData(dbInfo, out errValue);
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure: credentials, non-null dbInfo,
        /// PcName, the folder for the database's locality, then the Categories update. For a
        /// non-local database whose RemotePath names a missing folder, the result is false with
        /// REMOTEPATH_NOTEXISTS.
        /// </summary>
        public bool IsCorrectDatabaseData(DatabaseInfo dbInfo, out DATABASE_ERRORS errValue)
        {
            errValue = DATABASE_ERRORS.NO_ERROR;

            bool resultValue = (!string.IsNullOrEmpty(ServerName)
                    && !string.IsNullOrEmpty(LoginId)
                    && !string.IsNullOrEmpty(Password));

            if (!resultValue)
            {
                errValue = DATABASE_ERRORS.CREDENTIALS_INVALID;
            }

            if (resultValue)
            {
                resultValue = (dbInfo != null);

                if (!resultValue)
                {
                    errValue = DATABASE_ERRORS.DBINFO_NULL;
                }

                if (resultValue)
                {
                    resultValue = (!string.IsNullOrEmpty(dbInfo.PcName));

                    if (!resultValue)
                    {
                        errValue = DATABASE_ERRORS.PCNAME_NULL;
                    }
                }

                if (resultValue)
                {
                    // For a local database a non-empty LocalPath must exist as a directory. A set
                    // but missing LocalPath fails with LOCALPATH_NOTEXISTS and does not fall back
                    // to RemotePath.
                    if (dbInfo.IsLocalDatabase())
                    {
                        resultValue = (!string.IsNullOrEmpty(dbInfo.LocalPath));

                        if (resultValue)
                        {
                            resultValue = Directory.Exists(dbInfo.LocalPath);

                            if (!resultValue)
                            {
                                errValue = DATABASE_ERRORS.LOCALPATH_NOTEXISTS;
                            }
                        }
                        else
                        {
                            // Only when LocalPath is empty does a local database fall back to
                            // RemotePath, which then must exist.
                            resultValue = (!string.IsNullOrEmpty(dbInfo.RemotePath));

                            if (resultValue)
                            {
                                resultValue = Directory.Exists(dbInfo.RemotePath);

                                if (!resultValue)
                                {
                                    errValue = DATABASE_ERRORS.REMOTEPATH_NOTEXISTS;
                                }
                            }
                            else
                            {
                                // Local database with both paths empty. Reported as
                                // LOCALPATH_NULL, because the local path is the one looked for
                                // first.
                                errValue = DATABASE_ERRORS.LOCALPATH_NULL;
                            }
                        }
                    }
                    else
                    {
                        // Non-local databases use only RemotePath, which must be set and must
                        // exist.
                        resultValue = (!string.IsNullOrEmpty(dbInfo.RemotePath));

                        if (!resultValue)
                        {
                            errValue = DATABASE_ERRORS.REMOTEPATH_NULL;
                        }

                        if (resultValue)
                        {
                            resultValue = Directory.Exists(dbInfo.RemotePath);

                            if (!resultValue)
                            {
                                errValue = DATABASE_ERRORS.REMOTEPATH_NOTEXISTS;
                            }
                        }
                    }
                }

                // Runs last and needs a database connection, so validating a database can also add
                // the ParentID column to its Categories table.
                if (resultValue)
                {
                    resultValue = UpdateDatabaseData(dbInfo);

                    if (!resultValue)
                    {
                        errValue = DATABASE_ERRORS.UPD_DB_ERROR;
                    }
                }
            }

            return resultValue;
        }

        /// <summary>
        /// Dispatches the Categories schema update on ServerType. An unknown type or an escaping
        /// exception gives false.
        /// </summary>
        public bool UpdateDatabaseData(DatabaseInfo dbInfo)
        {
            bool resultValue = true;

            try
            {
                if (_ServerType == SQL_SERVER_TYPE.SQLSERVER)
                {
                    resultValue = UpdateSqlServerDatabaseData(dbInfo);
                }
                else if (_ServerType == SQL_SERVER_TYPE.MYSQL)
                {
                    resultValue = UpdateMySqlDatabaseData(dbInfo);
                }
                else
                {
                    resultValue = false;
                }
            }
            catch (Exception exc)
            {
                resultValue = false;
            }

            return resultValue;
        }

        /// <summary>
        /// Opens a plain SqlClient connection (not the entity model) to dbInfo's database and adds
        /// Categories.ParentID when it is missing. A null dbInfo throws inside the outer try and
        /// yields false.
        /// </summary>
        public bool UpdateSqlServerDatabaseData(DatabaseInfo dbInfo)
        {
            bool resultValue = (_ServerType == SQL_SERVER_TYPE.SQLSERVER);

            if (resultValue)
            {
                try
                {
                    string connectionString = GetConnectionString(dbInfo.DatabaseName);

                    using (SqlConnection conn = new SqlConnection(connectionString))
                    {
                        try
                        {
                            conn.Open();

                            // check category's table columns

                            DataTable dtResult = new DataTable();

                            // The column check relies on the DataTable's columns, which Fill
                            // builds from the result set. Every row of Categories is read, but
                            // only the column set is used.
                            string query = "SELECT * FROM Categories";

                            using (SqlDataAdapter da = new SqlDataAdapter(query, conn))
                            {
                                da.Fill(dtResult);
                            }

                            if (!dtResult.Columns.Contains("ParentID"))
                            {
                                // The column is added as NOT NULL with default 0, so rows already
                                // there become top-level categories, as MySQL's ALTER gives them.
                                string queryAlterTable = "ALTER TABLE [Categories] ADD [ParentID] bigint NOT NULL DEFAULT 0";

                                SqlCommand commandAddParent = new SqlCommand(queryAlterTable, conn);

                                commandAddParent.ExecuteNonQuery();
                            }
                        }
                        catch (SqlException sqlEx)
                        {
                            resultValue = false;
                        }
                        catch (Exception exc)
                        {
                            resultValue = false;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
                catch (Exception exc)
                {
                    resultValue = false;
                }
            }

            return resultValue;
        }

        /// <summary>
        /// MySQL counterpart: it opens the database named by dbInfo, reads categories and adds
        /// ParentID when that column is absent.
        /// </summary>
        public bool UpdateMySqlDatabaseData(DatabaseInfo dbInfo)
        {
            bool resultValue = (_ServerType == SQL_SERVER_TYPE.MYSQL);

            if (resultValue)
            {
                try
                {
                    string connectionString = GetConnectionString(dbInfo.DatabaseName);

                    using (MySqlConnection conn = new MySqlConnection(connectionString))
                    {
                        try
                        {
                            conn.Open();

                            // check category's table columns

                            DataTable dtResult = new DataTable();

                            string query = "SELECT * FROM categories";

                            using (MySqlDataAdapter da = new MySqlDataAdapter(query, conn))
                            {
                                da.Fill(dtResult);
                            }

                            if (!dtResult.Columns.Contains("ParentID"))
                            {
                                // The column is added as BIGINT NOT NULL without an explicit
                                // default, unlike the SQL Server statement.
                                string queryAlterTable = "ALTER TABLE categories ADD ParentID BIGINT NOT NULL";

                                MySqlCommand commandAddParent = new MySqlCommand(queryAlterTable, conn);

                                commandAddParent.ExecuteNonQuery();
                            }
                        }
                        catch (MySqlException sqlEx)
                        {
                            resultValue = false;
                        }
                        catch (Exception exc)
                        {
                            resultValue = false;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
                catch (Exception exc)
                {
                    resultValue = false;
                }
            }

            return resultValue;
        }

        /// <summary>
        /// Returns the root folder of the current database. A local database prefers LocalPath and
        /// otherwise returns RemotePath as it stands, even when that is empty. A non-local database
        /// returns RemotePath when set, else an empty string. With no current entry the result is
        /// empty.
        /// </summary>
        public string GetCurrentDatabaseRealRootPath()
        {
            string rootPath = string.Empty;

            DatabaseInfo dbInfo = GetCurrentDatabaseInfo();

            if (dbInfo != null)
            {
                if (dbInfo.IsLocalDatabase())
                {
                    if (!string.IsNullOrEmpty(dbInfo.LocalPath))
                    {
                        rootPath = dbInfo.LocalPath;
                    }
                    else
                    {
                        rootPath = dbInfo.RemotePath;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(dbInfo.RemotePath))
                    {
                        rootPath = dbInfo.RemotePath;
                    }
                }
            }

            return rootPath;
        }

        /// <summary>
        /// Same root-path choice as the current-database version, for an entry looked up by name. A
        /// name not in the list gives an empty string.
        /// </summary>
        public string GetDatabaseRealRootPath(string databaseName)
        {
            string rootPath = string.Empty;

            DatabaseInfo dbInfo = GetDatabaseInfo(databaseName);

            if (dbInfo != null)
            {
                if (dbInfo.IsLocalDatabase())
                {
                    if (!string.IsNullOrEmpty(dbInfo.LocalPath))
                    {
                        rootPath = dbInfo.LocalPath;
                    }
                    else
                    {
                        rootPath = dbInfo.RemotePath;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(dbInfo.RemotePath))
                    {
                        rootPath = dbInfo.RemotePath;
                    }
                }
            }

            return rootPath;
        }

        /// <summary>
        /// Strips the database's root folder from realFilePath, comparing the prefix ignoring case.
        /// With root "C:\Archive" and file "c:\archive\docs\a.pdf" it returns "\docs\a.pdf". A path
        /// outside the root, or an empty root, gives an empty string.
        /// </summary>
        public string GetDatabaseRelativeFilePath(string databaseName, string realFilePath)
        {
            string relativeFilePath = string.Empty;

            string realRootPath = GetDatabaseRealRootPath(databaseName);

            bool resultValue = (!string.IsNullOrEmpty(realRootPath) && realFilePath.ToLower().StartsWith(realRootPath.ToLower()));
            
            if (resultValue)
            {
                // The original casing of realFilePath is kept, because only the length of the root
                // is used to cut it.
                relativeFilePath = realFilePath.Substring(realRootPath.Length);
            }

            return relativeFilePath;
        }

        /// <summary>
        /// Plain ADO.NET connection string (not the entity model one) for the current database. It
        /// is empty when no entry is flagged.
        /// </summary>
        public string GetConnectionString()
        {
            string connectionString = string.Empty;

            DatabaseInfo dbInfo = GetCurrentDatabaseInfo();

            if (dbInfo != null)
            {
                connectionString = GetConnectionString(dbInfo.DatabaseName);
            }

            return connectionString;
        }

        /// <summary>
        /// Dispatches on ServerType. An unknown type or a builder exception leaves the result
        /// empty.
        /// </summary>
        public string GetConnectionString(string databaseName)
        {
            string connectionString = string.Empty;

            try
            {
                if (_ServerType == SQL_SERVER_TYPE.SQLSERVER)
                {
                    connectionString = GetSqlServerConnectionString(databaseName);
                }
                else if (_ServerType == SQL_SERVER_TYPE.MYSQL)
                {
                    connectionString = GetMySqlConnectionString(databaseName);
                }
            }
            catch (Exception exc)
            {
            }

            return connectionString;
        }

        /// <summary>
        /// Built with SqlConnectionStringBuilder, so the server, login, password and catalog are
        /// quoted as that builder requires. The result is empty when the type is not SQL Server.
        /// </summary>
        public string GetSqlServerConnectionString(string databaseName)
        {
            string connectionString = string.Empty;

            try
            {
                if (_ServerType == SQL_SERVER_TYPE.SQLSERVER)
                {
                    SqlConnectionStringBuilder sqlB = new SqlConnectionStringBuilder();

                    sqlB.DataSource = ServerName;
                    sqlB.UserID = LoginId;
                    sqlB.Password = Password;
                    sqlB.InitialCatalog = databaseName;

                    connectionString = sqlB.ToString();
                }
            }
            catch (Exception exc)
            {
            }

            return connectionString;
        }

        /// <summary>
        /// MySQL builder version. The result is empty when the type is not MySQL.
        /// </summary>
        public string GetMySqlConnectionString(string databaseName)
        {
            string connectionString = string.Empty;

            try
            {
                if (_ServerType == SQL_SERVER_TYPE.MYSQL)
                {
                    MySqlConnectionStringBuilder sqlB = new MySqlConnectionStringBuilder();

                    sqlB.Server = ServerName;
                    sqlB.UserID = LoginId;
                    sqlB.Password = Password;
                    sqlB.Database = databaseName;

                    connectionString = sqlB.ToString();
                }
            }
            catch (Exception exc)
            {
            }

            return connectionString;
        }

        /// <summary>
        /// Entity model connection string for the current database, or empty when none is flagged.
        /// </summary>
        public string GetModelConnectionString()
        {
            string connectionString = string.Empty;

            DatabaseInfo dbInfo = GetCurrentDatabaseInfo();

            if (dbInfo != null)
            {
                connectionString = GetModelConnectionString(dbInfo.DatabaseName);
            }

            return connectionString;
        }

        /// <summary>
        /// Fills the template for this instance's type with its server and login. For server S,
        /// database D, user U and password P, the MySQL result ends with "server=S;user
        /// id=U;password=P;database=D". An unknown type returns empty.
        /// </summary>
        public string GetModelConnectionString(string databaseName)
        {
            string connectionString = string.Empty;

            if (_ServerType == SQL_SERVER_TYPE.SQLSERVER)
            {
                connectionString = SQLSERVER_CONN_STRING;
            }
            else if (_ServerType == SQL_SERVER_TYPE.MYSQL)
            {
                connectionString = MYSQL_CONN_STRING;
            }

            if (!string.IsNullOrEmpty(connectionString))
            {
                // The values are inserted as-is by string.Format, not through a connection string
                // builder.
                connectionString = string.Format(connectionString, ServerName, databaseName, LoginId, Password);
            }

            return connectionString;
        }

        /// <summary>
        /// The explicit serverType picks the template, while the server name and login still come
        /// from this instance.
        /// </summary>
        public string GetModelConnectionString(SQL_SERVER_TYPE serverType, string databaseName)
        {
            string connectionString = string.Empty;

            if (serverType == SQL_SERVER_TYPE.SQLSERVER)
            {
                connectionString = SQLSERVER_CONN_STRING;
            }
            else if (serverType == SQL_SERVER_TYPE.MYSQL)
            {
                connectionString = MYSQL_CONN_STRING;
            }

            if (!string.IsNullOrEmpty(connectionString))
            {
                connectionString = string.Format(connectionString, ServerName, databaseName, LoginId, Password);
            }

            return connectionString;
        }

        /// <summary>
        /// Static form that needs no instance. Every part of the connection is passed in.
        /// </summary>
        public static string GetModelConnectionString(SQL_SERVER_TYPE serverType, string serverName, string databaseName, string loginId, string password)
        {
            string connectionString = string.Empty;

            if (serverType == SQL_SERVER_TYPE.SQLSERVER)
            {
                connectionString = SQLSERVER_CONN_STRING;
            }
            else if (serverType == SQL_SERVER_TYPE.MYSQL)
            {
                connectionString = MYSQL_CONN_STRING;
            }

            if (!string.IsNullOrEmpty(connectionString))
            {
                connectionString = string.Format(connectionString, serverName, databaseName, loginId, password);
            }

            return connectionString;
        }

        /// <summary>
        /// True when any loaded entry has this name, comparing ignoring case.
        /// </summary>
        public bool ExistsDatabase(string databaseName)
        {
            IEnumerable<DatabaseInfo> query = _DatabaseInfoList.Where(item => string.Compare(databaseName, item.DatabaseName, true) == 0);

            return (query.Count() > 0);
        }

        /// <summary>
        /// Returns the first entry whose name matches ignoring case, or null.
        /// </summary>
        public DatabaseInfo GetDatabaseInfo(string databaseName)
        {
            IEnumerable<DatabaseInfo> query = _DatabaseInfoList.Where(item => string.Compare(databaseName, item.DatabaseName, true) == 0);

            if (query.Count() > 0)
            {
                return query.First();
            }

            return null;
        }

        /// <summary>
        /// Returns the first entry flagged IsCurrentDatabase, or null when none is flagged.
        /// </summary>
        public DatabaseInfo GetCurrentDatabaseInfo()
        {
            IEnumerable<DatabaseInfo> query = _DatabaseInfoList.Where(item => item.IsCurrentDatabase);

            if (query.Count() > 0)
            {
                return query.First();
            }

            return null;
        }

        /// <summary>
        /// When the name is in the list, every entry's flag is rewritten so that only matching
        /// names end up current. An unknown name returns false and leaves all flags as they were.
        /// </summary>
        public bool SetCurrentDatabaseInfo(string databaseName)
        {
            bool resultValue = ExistsDatabase(databaseName);

            if (resultValue)
            {
                foreach (DatabaseInfo dbInfo in _DatabaseInfoList)
                {
                    dbInfo.IsCurrentDatabase = (string.Compare(databaseName, dbInfo.DatabaseName, true) == 0);
                }
            }

            return resultValue;
        }

        /// <summary>
        /// Clears the current flag on every entry, so GetCurrentDatabaseInfo returns null
        /// afterwards.
        /// </summary>
        public void SetNullCurrentDatabase()
        {
            foreach (DatabaseInfo dbInfo in _DatabaseInfoList)
            {
                dbInfo.IsCurrentDatabase = false;
            }
        }

        /// <summary>
        /// Compares, in order and stopping at the first difference: server name, login and password
        /// (each ignoring case), the database lists, IsLocalSqlServer and IsCurrentServer.
        /// </summary>
        public static bool operator ==(ServerCredentials sc1, ServerCredentials sc2)
        {
            bool resultValue = true;

            // IsNull casts to object, so these null checks do not call this operator again and
            // recurse. Two nulls are equal, and one null is unequal to any instance.
            if (IsNull(sc1) || IsNull(sc2))
            {
                resultValue = (IsNull(sc1) && IsNull(sc2));
            }
            else
            {
                resultValue = (string.Compare(sc1.ServerName, sc2.ServerName, true) == 0);

                if (resultValue)
                {
                    resultValue = (string.Compare(sc1.LoginId, sc2.LoginId, true) == 0);
                }

                if (resultValue)
                {
                    resultValue = (string.Compare(sc1.Password, sc2.Password, true) == 0);
                }

                if (resultValue)
                {
                    // Counts must match, and each entry of sc1 must have a same-named entry in sc2
                    // (ignoring case). Those two rules together pair the lists by name.
                    resultValue = (sc1.DatabaseInfoList.Count == sc2.DatabaseInfoList.Count);

                    if (resultValue)
                    {
                        foreach (DatabaseInfo dbInfo in sc1.DatabaseInfoList)
                        {
                            DatabaseInfo dbInfo2 = sc2.GetDatabaseInfo(dbInfo.DatabaseName);

                            resultValue = (dbInfo2 != null);

                            if (resultValue)
                            {
                                // Per-entry equality is decided by DatabaseInfo's own == operator.
                                resultValue = (dbInfo == dbInfo2);
                            }

                            if (!resultValue)
                            {
                                break;
                            }
                        }
                    }
                }

                if (resultValue)
                {
                    // Nullable comparison, so two nulls match while null against false does not.
                    resultValue = (sc1.IsLocalSqlServer == sc2.IsLocalSqlServer);
                }

                if (resultValue)
                {
                    resultValue = (sc1.IsCurrentServer == sc2.IsCurrentServer);
                }
            }

            return resultValue;
        }

        /// <summary>
        /// Defined as the negation of ==, so the two always agree.
        /// </summary>
        public static bool operator !=(ServerCredentials sc1, ServerCredentials sc2)
        {
            return !(sc1 == sc2);
        }

        /// <summary>
        /// Reference null test that skips the overloaded ==.
        /// </summary>
        public static bool IsNull(ServerCredentials sc)
        {
            return (object)sc == null;
        }

        /// <summary>
        /// Delegates to the == operator. A null argument casts to a null ServerCredentials and
        /// compares unequal. An argument of another type makes the cast throw, and that is caught
        /// and returned as false.
        /// </summary>
        public override bool Equals(object o)
        {
            try
            {
                return (this == (ServerCredentials)o);
            }
            catch (Exception exc)
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the base object hash, computed per instance, not from the fields that == compares.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
    }
}
