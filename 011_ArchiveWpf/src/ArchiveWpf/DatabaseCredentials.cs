/*
 * Holds one set of database connection details and loads or saves them. The server and database
 * names come from the application settings, and the login and password are supplied by the caller.
 * The two folder paths are read from, and written back to, rows of the target database's
 * Configuration table, reached through an Entity Framework context for either SQL Server or MySQL.
 * Load runs LoadBasicData and then LoadDatabaseInfo, so the names must be in place before the
 * database is queried. Save writes the paths first and stores the names in the settings only when
 * that succeeds. Every public operation catches its exceptions and reports the outcome as a bool.
 */
using System;
using System.IO;
using System.Linq;

using ArchiveWpf.Properties;


using ArchiveWpf.MySql;
using ArchiveWpf.SqlServer;


namespace ArchiveWpf
{
    /// <summary>
    /// Mutable holder with plain pass-through properties and no change notification; all validation
    /// lives in IsCorrectData and the load/save methods.
    /// </summary>
    public class DatabaseCredentials
    {
        private string _ServerName = string.Empty;
        /// <summary>
        /// The default constructor sets this through ResetAll to SQLSERVER; only SQLSERVER and
        /// MYSQL get past IsCorrectData.
        /// </summary>
        private Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE _ServerType;
        private string _LoginId = string.Empty;
        private string _Password = string.Empty;
        private string _DatabaseName = string.Empty;
        /// <summary>
        /// Folder value read from the "LocalPath" configuration row of the database;
        /// GetRootRealPath returns it when the server is judged local.
        /// </summary>
        private string _LocalPath = string.Empty;
        /// <summary>
        /// Folder value read from the "RemotePath" configuration row; GetRootRealPath returns it
        /// when the server is judged not local.
        /// </summary>
        private string _RemotePath = string.Empty;

        public string ServerName
        {
            get
            {
                return _ServerName;
            }
            set
            {
                _ServerName = value;
            }
        }

        public Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE ServerType
        {
            get
            {
                return _ServerType;
            }
            set
            {
                _ServerType = value;
            }
        }

        public string LoginId
        {
            get
            {
                return _LoginId;
            }
            set
            {
                _LoginId = value;
            }
        }

        public string Password
        {
            get
            {
                return _Password;
            }
            set
            {
                _Password = value;
            }
        }

        public string DatabaseName
        {
            get
            {
                return _DatabaseName;
            }
            set
            {
                _DatabaseName = value;
            }
        }

        public string LocalPath
        {
            get
            {
                return _LocalPath;
            }
            set
            {
                _LocalPath = value;
            }
        }

        public string RemotePath
        {
            get
            {
                return _RemotePath;
            }
            set
            {
                _RemotePath = value;
            }
        }

        /// <summary>
        /// A new instance starts with every string empty and the type set to SQLSERVER, so
        /// IsCorrectData is false until the fields are filled.
        /// </summary>
        public DatabaseCredentials()
        {
            ResetAll();
        }

        /// <summary>
        /// Copies all seven values field by field and does not call ResetAll; later changes to
        /// either instance's fields do not affect the other.
        /// </summary>
        public DatabaseCredentials(DatabaseCredentials dbc)
        {
            _ServerName = dbc.ServerName;
            _ServerType = dbc.ServerType;
            _LoginId = dbc.LoginId;
            _Password = dbc.Password;
            _DatabaseName = dbc.DatabaseName;
            _LocalPath = dbc.LocalPath;
            _RemotePath = dbc.RemotePath;
        }

        /// <summary>
        /// Entry point that needs the settings and a live database: it returns true only when both
        /// steps succeed.
        /// </summary>
        public bool Load(string loginId, string password)
        {
            // The settings must be read first, because LoadDatabaseInfo validates and connects
            // with the server and database names set here.
            bool isOk = LoadBasicData();

            if (isOk)
            {
                // When the basic data failed, this is skipped, and ResetAll has already emptied
                // every field, so loginId and password are not stored either.
                isOk = LoadDatabaseInfo(loginId, password);
            }

            return isOk;
        }

        /// <summary>
        /// Reads only the server and database names; the server type, login and password are left
        /// as they were when the read succeeds.
        /// </summary>
        public bool LoadBasicData()
        {
            bool isOk = true;

            try
            {
                _ServerName = Settings.Default.ServerName;
                _DatabaseName = Settings.Default.DatabaseName;
                // Both names are required; for example, a settings file with a server name but an
                // empty database name gives false.
                isOk = (!string.IsNullOrEmpty(_ServerName) && !string.IsNullOrEmpty(_DatabaseName));
            }
            catch
            {
                isOk = false;
            }
            finally
            {
                // On any failure, including an exception from the settings, all seven fields are
                // cleared and the type returns to SQLSERVER.
                if (!isOk)
                {
                    ResetAll();
                }
            }

            return isOk;
        }

        /// <summary>
        /// Uses the fields already set, including login and password, to open the database and fill
        /// LocalPath and RemotePath. LocalPath is required and must be non-empty, while RemotePath
        /// is optional and stays empty when its row is absent. The server name, database name and
        /// type are never changed here.
        /// </summary>
        public bool LoadDatabaseInfo()
        {
            bool isOk = true;

            try
            {
                // Stops before any connection when a name, the login or the password is empty, or
                // the type is unknown.
                isOk = IsCorrectData();

                if (isOk)
                {
                    // Both branches below open their context with this single connection string,
                    // built from the five current field values.
                    string modelConnectionString = Archive_SelriRa.ServerCredentials.GetModelConnectionString(
                        _ServerType,
                        _ServerName,
                        _DatabaseName,
                        _LoginId,
                        _Password
                    );

                    switch (_ServerType)
                    {
                        case Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER:

                            try
                            {
                                using (dboSqlServerEntities dbContext = new dboSqlServerEntities(modelConnectionString))
                                {
                                    // A false here means the database cannot be reached or does
                                    // not exist; the paths then keep their previous values until
                                    // the finally block clears them.
                                    isOk = dbContext.Database.Exists();

                                    if (isOk)
                                    {
                                        // The paths are cleared before the lookup, so a failed
                                        // lookup never leaves values from an earlier load behind.
                                        _LocalPath = string.Empty;
                                        _RemotePath = string.Empty;

                                        // Deferred query: each Count and First call below runs it
                                        // against the database again.
                                        var confSearch = dbContext.Configuration
                                            .Where(record => record.Description == "LocalPath")
                                            .Select(record => record.ConfigValue);

                                        // Having no "LocalPath" row is a failure; when there are
                                        // several, the first one returned is used.
                                        isOk = (confSearch.Count() > 0);

                                        if (isOk)
                                        {
                                            _LocalPath = confSearch.First();
                                            // A row that exists but holds an empty or null value
                                            // also fails the load.
                                            isOk = !string.IsNullOrEmpty(_LocalPath);
                                        }

                                        if (isOk)
                                        {
                                            confSearch = dbContext.Configuration
                                                .Where(record => record.Description == "RemotePath")
                                                .Select(record => record.ConfigValue);

                                            // A missing "RemotePath" row is accepted and leaves
                                            // _RemotePath empty.
                                            if (confSearch.Count() > 0)
                                            {
                                                _RemotePath = confSearch.First();
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // Connection or query errors are turned into false and leave the
                                // switch normally, so the finally block below still runs.
                                isOk = false;
                            }

                            break;

                        case Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL:

                            try
                            {
                                using (dboMySqlEntities dbContext = new dboMySqlEntities(modelConnectionString))
                                {
                                    // The MySQL branch follows the same steps as the SQL Server
                                    // branch, through the MySQL context and its lowercase
                                    // configuration set.
                                    isOk = dbContext.Database.Exists();

                                    if (isOk)
                                    {
                                        _LocalPath = string.Empty;
                                        _RemotePath = string.Empty;

                                        var confSearch = dbContext.configuration
                                            .Where(record => record.Description == "LocalPath")
                                            .Select(record => record.ConfigValue);

                                        // As in the SQL Server branch, LocalPath must exist as a
                                        // row and be non-empty, and RemotePath is optional.
                                        isOk = (confSearch.Count() > 0);

                                        if (isOk)
                                        {
                                            _LocalPath = confSearch.First();
                                            isOk = !string.IsNullOrEmpty(_LocalPath);
                                        }

                                        if (isOk)
                                        {
                                            confSearch = dbContext.configuration
                                                .Where(record => record.Description == "RemotePath")
                                                .Select(record => record.ConfigValue);

                                            if (confSearch.Count() > 0)
                                            {
                                                _RemotePath = confSearch.First();
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                isOk = false;
                            }

                            break;

                        default:
                            // Unreachable after IsCorrectData, but it keeps the method false for
                            // any other enum value.
                            isOk = false;
                            break;
                    }
                }
            }
            catch
            {
                isOk = false;
            }
            finally
            {
                // After a failure, the credentials and both paths are emptied, while the server
                // name, database name and type are kept. A later call therefore needs the login
                // and password again.
                if (!isOk)
                {
                    _LoginId = string.Empty;
                    _Password = string.Empty;
                    _LocalPath = string.Empty;
                    _RemotePath = string.Empty;
                }
            }

            return isOk;
        }

        /// <summary>
        /// Stores the given credentials before validating, so they stay in the fields when the load
        /// succeeds and are cleared when it fails.
        /// </summary>
        public bool LoadDatabaseInfo(string loginId, string password)
        {
            _LoginId = loginId;
            _Password = password;

            return LoadDatabaseInfo();
        }

        /// <summary>
        /// Writes the current LocalPath and RemotePath into the existing configuration rows; it
        /// never inserts rows. It then persists the server and database names to the application
        /// settings. The login, password and type are not persisted.
        /// </summary>
        public bool Save()
        {
            bool isOk = true;

            try
            {
                // The same field validation as loading; nothing is written when it fails.
                isOk = IsCorrectData();

                if (isOk)
                {
                    string modelConnectionString = Archive_SelriRa.ServerCredentials.GetModelConnectionString(
                        _ServerType,
                        _ServerName,
                        _DatabaseName,
                        _LoginId,
                        _Password
                    );

                    switch (_ServerType)
                    {
                        case Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER:

                            try
                            {
                                using (dboSqlServerEntities dbContext = new dboSqlServerEntities(modelConnectionString))
                                {
                                    // Nothing is updated when the database cannot be reached.
                                    isOk = dbContext.Database.Exists();

                                    if (isOk)
                                    {
                                        var confSearch = dbContext.Configuration
                                            .Where(conf => conf.Description == "LocalPath");

                                        // Saving needs exactly one "LocalPath" row: zero rows or
                                        // two rows both give false, while loading accepts several.
                                        isOk = (confSearch.Count() == 1);

                                        if (isOk)
                                        {
                                            // The entity is tracked by the context, so assigning
                                            // ConfigValue is enough for SaveChanges to issue the
                                            // update.
                                            var conf = confSearch.First();
                                            conf.ConfigValue = _LocalPath;

                                            if (isOk)
                                            {
                                                try
                                                {
                                                    // The LocalPath change is committed here, on its
                                                    // own; a later failure on RemotePath does not undo
                                                    // it.
                                                    dbContext.SaveChanges();
                                                }
                                                catch (Exception)
                                                {
                                                    isOk = false;
                                                }
                                            }
                                        }

                                        if (isOk)
                                        {
                                            confSearch = dbContext.Configuration
                                                .Where(conf => conf.Description == "RemotePath");

                                            // Here at least one "RemotePath" row must exist, and
                                            // only the first one is updated; without such a row
                                            // Save fails after LocalPath was already written.
                                            isOk = (confSearch.Count() > 0);

                                            if (isOk)
                                            {
                                                var conf = confSearch.First();
                                                conf.ConfigValue = _RemotePath;

                                                if (isOk)
                                                {
                                                    try
                                                    {
                                                        dbContext.SaveChanges();
                                                    }
                                                    catch (Exception)
                                                    {
                                                        isOk = false;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // Connection or query errors become false, which also skips the
                                // settings update below.
                                isOk = false;
                            }

                            break;

                        case Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL:

                            try
                            {
                                using (dboMySqlEntities dbContext = new dboMySqlEntities(modelConnectionString))
                                {
                                    isOk = dbContext.Database.Exists();

                                    if (isOk)
                                    {
                                        var confSearch = dbContext.configuration
                                            .Where(conf => conf.Description == "LocalPath");

                                        // The MySQL branch applies the same row rules: exactly one
                                        // "LocalPath" row and at least one "RemotePath" row.
                                        isOk = (confSearch.Count() == 1);

                                        if (isOk)
                                        {
                                            var conf = confSearch.First();
                                            conf.ConfigValue = _LocalPath;

                                            if (isOk)
                                            {
                                                try
                                                {
                                                    dbContext.SaveChanges();
                                                }
                                                catch (Exception)
                                                {
                                                    isOk = false;
                                                }
                                            }
                                        }

                                        if (isOk)
                                        {
                                            confSearch = dbContext.configuration
                                                .Where(conf => conf.Description == "RemotePath");

                                            isOk = (confSearch.Count() > 0);

                                            if (isOk)
                                            {
                                                var conf = confSearch.First();
                                                conf.ConfigValue = _RemotePath;

                                                if (isOk)
                                                {
                                                    try
                                                    {
                                                        dbContext.SaveChanges();
                                                    }
                                                    catch (Exception)
                                                    {
                                                        isOk = false;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                isOk = false;
                            }

                            break;

                        default:
                            isOk = false;
                            break;
                    }
                }

                // The settings are only written after the database update fully succeeded, so they
                // never point to a database whose paths failed to save.
                if (isOk)
                {
                    Settings.Default.ServerName = _ServerName;
                    Settings.Default.DatabaseName = _DatabaseName;
                    // Stores the settings through the standard .NET settings store, so the next
                    // LoadBasicData reads these names.
                    Settings.Default.Save();
                }
            }
            catch
            {
                // Errors from the settings store are also reported as false, although the database
                // rows may already have been updated.
                isOk = false;
            }

            return isOk;
        }

        /// <summary>
        /// Returns the instance to its just-constructed state, with SQLSERVER as the type.
        /// </summary>
        public void ResetAll()
        {
            _ServerName = string.Empty;
            _ServerType = Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
            _LoginId = string.Empty;
            _Password = string.Empty;
            _DatabaseName = string.Empty;
            _LocalPath = string.Empty;
            _RemotePath = string.Empty;
        }

        /// <summary>
        /// Keeps the server, type and credentials, so another database on the same server can be
        /// chosen and loaded with LoadDatabaseInfo.
        /// </summary>
        public void ResetDbInfo()
        {
            _DatabaseName = string.Empty;
            _LocalPath = string.Empty;
            _RemotePath = string.Empty;
        }

        /// <summary>
        /// Checks only presence and type, not whether the server can be reached; the paths are not
        /// part of this check.
        /// </summary>
        public bool IsCorrectData()
        {
            bool isOk = (!string.IsNullOrEmpty(_ServerName) &&
                         !string.IsNullOrEmpty(_LoginId) &&
                         !string.IsNullOrEmpty(_Password) &&
                         !string.IsNullOrEmpty(_DatabaseName));

            if (isOk)
            {
                // Guards against enum values outside the two supported engines.
                isOk = (
                    _ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER ||
                    _ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL
                );
            }

            return isOk;
        }

        /// <summary>
        /// True only when the path is set and the folder exists as seen from this machine.
        /// </summary>
        public bool IsCorrectLocalPath()
        {
            return (!string.IsNullOrEmpty(_LocalPath) && Directory.Exists(_LocalPath));
        }

        public bool IsCorrectRemotePath()
        {
            return (!string.IsNullOrEmpty(_RemotePath) && Directory.Exists(_RemotePath));
        }

        /// <summary>
        /// Returns true or false when locality can be decided, and null when it cannot, including
        /// when the server name is empty.
        /// </summary>
        public bool? IsLocalSqlServer()
        {
            bool? isLocalSqlServer = null;

            if (!String.IsNullOrEmpty(_ServerName))
            {
                switch (_ServerType)
                {
                    case Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER:
                        // For example, on machine PC01 the server name "PC01\SQLEXPRESS" is local,
                        // while "PC01" without an instance name, or "OTHER\SQLEXPRESS", gives
                        // false.
                        string pcIP = System.Environment.MachineName + "\\";
                        isLocalSqlServer = _ServerName.StartsWith(pcIP);
                        break;

                    //
                    // Contemplare che MySql possa essere installato anche su SO DIFFERENTI e quindi non solo Windows, es: Unix/Linux/Mac-OS
                    // Per il momento uso un criterio molto limitato
                    //
                    case Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL:
                        //
                        // Se il nome è "localhost" allora è sicuramente locale
                        //  localhost
                        //
                        if (string.Compare(_ServerName, "localhost", true) == 0)
                        {
                            // Compared case-insensitively, so "LocalHost" also counts as local.
                            isLocalSqlServer = true;
                        }
                        else
                        {
                            // cerco indirizzo IP
                            System.Net.IPAddress ip = null;

                            //
                            // Se il nome è un indirizzo IP allora suppongo che sia locale
                            //
                            if (System.Net.IPAddress.TryParse(_ServerName, out ip))
                            {
                                isLocalSqlServer = true;
                            }
                            else
                            {
                                //
                                // non riesco a capire se è locale
                                //
                                isLocalSqlServer = null;
                            }
                        }
                        break;

                    default:
                        //
                        // non riesco a capire se è locale
                        //
                        isLocalSqlServer = null;
                        break;
                }
            }

            return isLocalSqlServer;
        }

        /// <summary>
        /// Chooses the usable root folder from the locality check: LocalPath when local, RemotePath
        /// when not local, and an empty string when locality is unknown.
        /// </summary>
        public string GetRootRealPath()
        {
            string rootRealPath = string.Empty;
            bool? isLocalSqlServer = IsLocalSqlServer();

            if (isLocalSqlServer != null)
            {
                // The check is evaluated a second time here; it depends only on the server name,
                // the type and the machine name, so the answer matches the first call.
                if (IsLocalSqlServer().Value)
                {
                    rootRealPath = _LocalPath;
                }
                else
                {
                    rootRealPath = _RemotePath;
                }
            }

            return rootRealPath;
        }
    }
}
