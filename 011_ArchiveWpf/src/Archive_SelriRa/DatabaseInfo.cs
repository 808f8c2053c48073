/*
 * Describes one archive database: the computer that owns it, its local and remote folders, and
 * whether it is the current one. It also decides whether the database is reachable as a user
 * database from this machine. Equality is value-based over all five fields, and string fields are
 * compared ignoring case.
 */
using System;

namespace Archive_SelriRa
{
    public class DatabaseInfo
    {
        private string _DatabaseName = string.Empty;
        private string _PcName = string.Empty;
        private string _LocalPath = string.Empty;
        private string _RemotePath = string.Empty;
        private bool _IsCurrentDatabase = false;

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

        public string PcName
        {
            get
            {
                return _PcName;
            }
            set
            {
                _PcName = value;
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

        public bool IsCurrentDatabase
        {
            get
            {
                return _IsCurrentDatabase;
            }
            set
            {
                _IsCurrentDatabase = value;
            }
        }

        public DatabaseInfo()
        {
            DatabaseName = string.Empty;
            PcName = string.Empty;
            LocalPath = string.Empty;
            RemotePath = string.Empty;
            IsCurrentDatabase = false;
        }

        public DatabaseInfo(DatabaseInfo dbInfo)
        {
            DatabaseName = dbInfo.DatabaseName;
            PcName = dbInfo.PcName;
            LocalPath = dbInfo.LocalPath;
            RemotePath = dbInfo.RemotePath;
            IsCurrentDatabase = dbInfo.IsCurrentDatabase;
        }

        public DatabaseInfo(string pcName, string databaseName, string localPath, string remotePath, bool isCurrentDatabase = false)
        {
            DatabaseName = databaseName;
            PcName = pcName;
            LocalPath = localPath;
            RemotePath = remotePath;
            IsCurrentDatabase = isCurrentDatabase;
        }

        /// <summary>
        /// Case-insensitive, so a PcName of "pc01" matches the machine name "PC01".
        /// </summary>
        public bool IsLocalDatabase()
        {
            return (string.Compare(PcName, System.Environment.MachineName, true) == 0);
        }

        /// <summary>
        /// On the owning machine either folder is enough; elsewhere only RemotePath counts. For
        /// example, a database with only LocalPath set is usable on its own PC and not on any
        /// other.
        /// </summary>
        public bool IsUserDatabase()
        {
            bool rc = false;

            if (IsLocalDatabase())
            {
                rc = !string.IsNullOrEmpty(LocalPath);

                if (!rc)
                {
                    rc = !string.IsNullOrEmpty(RemotePath);
                }
            }
            else
            {
                rc = !string.IsNullOrEmpty(RemotePath);
            }

            return rc;
        }

        public static bool operator == (DatabaseInfo di1, DatabaseInfo di2)
        {
            bool rc = true;

            // IsNull casts to object, so these checks do not call this operator again; two nulls
            // are equal, and a null and a non-null value are not.
            if (IsNull(di1) || IsNull(di2))
            {
                rc = IsNull(di1) && IsNull(di2);
            }
            else
            {
                // string.Compare treats null and empty as different, so a null name does not equal
                // an empty name.
                rc = (string.Compare(di1.DatabaseName, di2.DatabaseName, true) == 0);

                if (rc)
                {
                    rc = (string.Compare(di1.PcName, di2.PcName, true) == 0);
                }

                if (rc)
                {
                    // Paths are also compared ignoring case, so "C:\Data" equals "c:\data".
                    rc = (string.Compare(di1.LocalPath, di2.LocalPath, true) == 0);
                }

                if (rc)
                {
                    rc = (string.Compare(di1.RemotePath, di2.RemotePath, true) == 0);
                }

                if (rc)
                {
                    rc = (di1.IsCurrentDatabase == di2.IsCurrentDatabase);
                }
            }

            return rc;
        }

        public static bool operator != (DatabaseInfo di1, DatabaseInfo di2)
        {
            return !(di1 == di2);
        }

        public static bool IsNull(DatabaseInfo di)
        {
            return ((object)di == null);
        }

        public override bool Equals(Object o)
        {
            try
            {
                // An object of another type makes the cast throw, and the result is false; a null
                // argument casts to null and also gives false.
                return (this == (DatabaseInfo)o);
            }
            catch (Exception)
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
