/*
 * Counts the rows of the files table in the currently selected archive database and returns the
 * count, or 0 when that fails. It first needs a current server with a real root path and a
 * non-empty thumbnail folder path. It then opens a MySQL or SQL Server entity context, chosen by
 * _IsUsingMySql, on the current model connection string.
 */
using ArchiveWpf.MySql;
using ArchiveWpf.ResourceLocalization;
using ArchiveWpf.SqlServer;
using Archive_SelriRa;
using BasicCommonR;
using M3BrowserR;
using M3BrowserR.Sections;
using M3ComInterface;
using M3DeviceR;
using M3XmlDataManager;
using M3XmlDataManager.CommonModel;
using System;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ArchiveWpf
{
    /// <summary>
    /// La pagina in cui centralizzo il codice dell'interfaccia
    /// </summary>
    public partial class ArchivePage : Page, System.Windows.Markup.IComponentConnector
    {
        #region Private methods
        /// <summary>
        /// Recupera il numero di file contenuti nel database corrente
        /// </summary>
        /// <returns>
        /// Il numero di file
        /// 0 se non riesce ad accedere al database corrente
        /// </returns>
        private int GetFilesCountInDatabase()
        {
            int filesCount = 0;

            // Stays empty when there is no current server, which makes executeQuery false and
            // skips both databases.
            string realDbRootPath = string.Empty;
            if (!_SvrCredentialsList.IsNullCurrentServer())
            {
                realDbRootPath = _SvrCredentialsList.GetCurrentDatabaseRealRootPath();
            }

            // Both paths must be non-empty before any connection is attempted.
            bool executeQuery = !string.IsNullOrEmpty(_ThumbsProps.FolderPath)
                                && !string.IsNullOrEmpty(realDbRootPath);
            if (executeQuery)
            {
                string conn = _SvrCredentialsList.GetCurrentModelConnectionString();

                // Only the MySQL branch reads this, to qualify the table with the database name.
                ServerCredentials svrCredential = _SvrCredentialsList.GetCurrentServer();
                if (_IsUsingMySql)
                {
                    try
                    {
                        using (var dboMySqlEntities = new dboMySqlEntities(conn))
                        {
                            // If the database does not exist, no query runs and filesCount stays
                            // 0.
                            executeQuery = dboMySqlEntities.Database.Exists();
                            if (executeQuery)
                            { // la query a tempo di esecuzione restituisce il numero di file contenuti nella tabella
                                // The query has no placeholders, so the parameter array is empty.
                                SqlParameter[] parameters = { };
                                string databaseName = svrCredential.GetCurrentDatabaseInfo().DatabaseName;
                                // A null name becomes empty and each backtick is doubled inside
                                // the quoting, so a`b becomes `a``b`.
                                string sqlQuery = "SELECT COUNT(*) " +
                                                    $"FROM `{(databaseName ?? string.Empty).Replace("`", "``")}`.selrirafiles ";

                                // COUNT(*) yields exactly one row, so First takes that single
                                // value.
                                filesCount = dboMySqlEntities.Database.SqlQuery<int>(sqlQuery, parameters).First();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Any failure, such as a bad connection or a missing table, is reported as
                        // 0 files.
                        filesCount = 0;
                        executeQuery = false;
                    }
                }
                else
                {
                    try
                    {
                        using (var dboSqlServerEntities = new dboSqlServerEntities(conn))
                        {
                            executeQuery = dboSqlServerEntities.Database.Exists();
                            if (executeQuery)
                            { // la query a tempo di esecuzione restituisce il numero di file contenuti nella tabella
                                SqlParameter[] parameters = { };
                                // The table name is unqualified, so it resolves against the
                                // database named in the connection string.
                                string sqlQuery = "SELECT COUNT(*) " +
                                                  "FROM SelriRaFiles ";

                                filesCount = dboSqlServerEntities.Database.SqlQuery<int>(sqlQuery, parameters).First();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Any failure on SQL Server is likewise reported as 0 files.
                        filesCount = 0;
                        executeQuery = false;
                    }
                }
            }

            return filesCount;
        }
        #endregion
    }
}
