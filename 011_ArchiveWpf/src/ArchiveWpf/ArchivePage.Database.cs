/*
 * Fills the archive page's browser file list for one page window from either a MySQL or a SQL
 * Server database, keeping the order of the filtered ID list.
 */
using ArchiveWpf.MySql;
using ArchiveWpf.SqlServer;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace ArchiveWpf
{
    public partial class ArchivePage : Page
    {
        /// <summary>
        /// Loads the browser files of the current database that pass the filters (GetAllMySqlFiles,
        /// GetAllSqlServerFiles: folder, extensions, categories, search and order): FilesCount becomes their number, and
        /// the browser file list holds the count files from firstIndex on, in that order.
        /// </summary>
        private void LoadFilesInDatabase(int firstIndex, int count)
        {
            List<long> fileIDs = _IsUsingMySql ? GetAllMySqlFiles() : GetAllSqlServerFiles();
            // The total is taken before windowing, so FilesCount counts every matching file and
            // not just this page.
            _ThumbsListState.FilesCount = fileIDs.Count;
            // Example: with 120 IDs, firstIndex 100 and count 50, the window holds the IDs at
            // positions 100 to 119, which is 20 entries. A firstIndex past the end gives an empty
            // window.
            List<long> windowIDs = fileIDs.Skip(firstIndex).Take(count).ToList();
            string connectionString = _SvrCredentialsList.GetCurrentModelConnectionString();

            if (_IsUsingMySql)
            {
                // A new list replaces the old one on every call. On this branch the SQL Server
                // list is left untouched, and the other branch leaves this list untouched.
                _MySqlBrowserFilesList = new List<MySqlBrowserFile>();
                using (dboMySqlEntities db = new dboMySqlEntities(connectionString))
                {
                    // Only rows whose FileID is in the window are fetched; ToDictionary throws if
                    // two rows share a FileID.
                    Dictionary<long, selrirafiles> files = db.selrirafiles.Where(file => windowIDs.Contains(file.FileID)).ToDictionary(file => file.FileID);
                    // Looping over windowIDs restores the filtered order, which the fetched rows
                    // need not follow. IDs with no matching row are skipped.
                    foreach (long fileID in windowIDs.Where(files.ContainsKey))
                    {
                        _MySqlBrowserFilesList.Add(new MySqlBrowserFile(files[fileID], _ThumbsProps.ThumbWidth, _ThumbsProps.ThumbHeight));
                    }
                }
            }
            else
            {
                _SqlServerBrowserFilesList = new List<SqlServerBrowserFile>();
                using (dboSqlServerEntities db = new dboSqlServerEntities(connectionString))
                {
                    Dictionary<long, SelriRaFiles> files = db.SelriRaFiles.Where(file => windowIDs.Contains(file.FileID)).ToDictionary(file => file.FileID);
                    foreach (long fileID in windowIDs.Where(files.ContainsKey))
                    {
                        _SqlServerBrowserFilesList.Add(new SqlServerBrowserFile(files[fileID], _ThumbsProps.ThumbWidth, _ThumbsProps.ThumbHeight));
                    }
                }
            }
        }
    }
}
