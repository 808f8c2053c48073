/*
 * Runs the database commands of the archive page: mirroring a thumbnail's lock flag into its row,
 * copying picked files into the current folder and inserting rows for them, removing or deleting
 * files, refreshing, and rebuilding the file table from the folders on disk. Each command reads
 * the current connection string and server type from _SvrCredentialsList, then opens either the
 * SQL Server or the MySQL entity context with the same steps. Long commands first stop the
 * background threads, disable controls through SetControlsStateRebuilding(false) and set a wait
 * cursor, and they re-enable the controls at the end. Progress and counters go to the status bar
 * through Dispatcher calls at SystemIdle priority. Exceptions are caught and only turn a flag
 * false, which skips the later steps instead of showing an error.
 */
using EmbroideryRequest;
using FocusDataR;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using BellarioMultiLanguages;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using UtilityCode;
using WpfControls;

namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for ArchivePage.xaml
    /// </summary>
    public partial class ArchivePage : Page
    {
        /// <summary>
        /// Copies a thumbnail's new lock state into the matching in-memory browser file and then
        /// into its database row. _IsUsingMySql picks the branch. The MySQL branch writes to the
        /// database whenever the list entry exists, while the SQL Server branch writes only when
        /// the thumbs source type is DATABASE. Save failures are swallowed into COND, so the list
        /// entry can hold the new flag while the row keeps the old one.
        /// </summary>
        private void BrowserThumb_IsLockedPropertyChanged(BrowserThumb browserThumb)
        {
            SqlServerBrowserFile sqlServerBrowserFile;
            MySqlBrowserFile mySqlBrowserFile;
            bool COND;
            string currentConnectionString;

            if (_IsUsingMySql)
            {
                // The entry is matched by FileID; if none matches, nothing is written and the
                // cursor is left alone.
                mySqlBrowserFile = _MySqlBrowserFilesList.Find(item => item.FileID == browserThumb.MySqlBrowserFile.FileID);

                COND = (mySqlBrowserFile != null);
                if (COND == true)
                {
                    // The list entry is changed before the database is touched, so it follows the
                    // thumb even if the save below fails.
                    mySqlBrowserFile.IsLocked = browserThumb.IsLocked;

                    this.Cursor = Cursors.Wait;

                    currentConnectionString = _SvrCredentialsList.GetCurrentModelConnectionString();

                    try
                    {
                        using (ArchiveWpf.MySql.dboMySqlEntities db = new ArchiveWpf.MySql.dboMySqlEntities(currentConnectionString))
                        {
                            // Exists() lets an unreachable server skip the query; the cursor is
                            // still reset below.
                            COND = db.Database.Exists();
                            if (COND == true)
                            {
                                var getfiles = from record in db.selrirafiles
                                               where record.FileID == browserThumb.MySqlBrowserFile.FileID
                                               select record;

                                // Only an exact single match is updated; zero rows or duplicate
                                // FileID rows leave the table unchanged.
                                COND = (getfiles.Count() == 1);
                                if (COND == true)
                                {
                                    ArchiveWpf.MySql.selrirafiles mySqlSelriRaFile = getfiles.First();
                                    // The saved value is read from
                                    // browserThumb.MySqlBrowserFile.IsLocked, not from
                                    // browserThumb.IsLocked, which set the list entry above.
                                    mySqlSelriRaFile.IsLocked = browserThumb.MySqlBrowserFile.IsLocked;

                                    try
                                    {
                                        db.SaveChanges();
                                    }
                                    catch (Exception)
                                    {
                                        COND = false;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        COND = false;
                    }

                    // Reached after both catch blocks, so the wait cursor is cleared whether or
                    // not the save worked.
                    this.Cursor = null;
                }
            }
            else
            {
                // Same lookup as the MySQL branch, against the SQL Server list and the thumb's
                // SqlServerBrowserFile.
                sqlServerBrowserFile = _SqlServerBrowserFilesList.Find(item => item.FileID == browserThumb.SqlServerBrowserFile.FileID);

                COND = (sqlServerBrowserFile != null);
                if (COND == true)
                    sqlServerBrowserFile.IsLocked = browserThumb.IsLocked;

                // A matching entry outside a DATABASE source only has its in-memory flag changed.
                if (COND == true && _ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
                {
                    this.Cursor = Cursors.Wait;

                    currentConnectionString = _SvrCredentialsList.GetCurrentModelConnectionString();

                    try
                    {
                        using (ArchiveWpf.SqlServer.dboSqlServerEntities db = new ArchiveWpf.SqlServer.dboSqlServerEntities(currentConnectionString))
                        {
                            COND = db.Database.Exists();
                            if (COND == true)
                            {
                                var getfiles = from record in db.SelriRaFiles
                                               where record.FileID == browserThumb.SqlServerBrowserFile.FileID
                                               select record;

                                // As in the MySQL branch, only a single row with this FileID is
                                // updated.
                                COND = (getfiles.Count() == 1);
                                if (COND == true)
                                {
                                    ArchiveWpf.SqlServer.SelriRaFiles sqlserverSelriRaFile = getfiles.First();
                                    sqlserverSelriRaFile.IsLocked = browserThumb.SqlServerBrowserFile.IsLocked;

                                    try
                                    {
                                        db.SaveChanges();
                                    }
                                    catch (Exception)
                                    {
                                        COND = false;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        COND = false;
                    }

                    this.Cursor = null;
                }
            }
        }

        /// <summary>
        /// Stops the thumbnail threads synchronously, then queues SetControlsState(true) at
        /// SystemIdle, so the controls come back only after the dispatcher has drained its
        /// higher-priority work.
        /// </summary>
        private void BrowserThumb_SetOperation()
        {
            StopThumbsThreads();

            this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new SetControlsStateDelegate(SetControlsState), true);
        }
        /// <summary>
        /// Copies user-picked files into the current folder and adds a row for each. Preconditions:
        /// the database root exists on disk, the current folder is not the root itself, and
        /// GetExtensionsFilter returns a non-empty filter. Only files with a known extension and no
        /// existing file of the same name in the folder are copied and inserted.
        /// </summary>
        private void btnAddFilesInDatabase_Click(object sender, RoutedEventArgs e)
        {
            string extensionsFilter;
            string currentRootPath;
            bool COND;

            extensionsFilter = string.Empty;

            currentRootPath = _SvrCredentialsList.GetCurrentDatabaseRealRootPath();

            // A missing or empty root sets COND false, and the command ends with no message.
            COND = (!string.IsNullOrEmpty(currentRootPath) && Directory.Exists(currentRootPath));
            if (COND == true)
            {
                // The comparison ignores case, so "D:\Archive" and "d:\archive" count as the same
                // folder and adding into the root is refused.
                COND = (String.Compare(currentRootPath, _ThumbsProps.FolderPath, true) != 0);
                if (COND == false)
                {
                    MessageBox.Show(_LanguageManager.GetStringResource("ArchivePage_DatabaseAddFilesInRootError"), _LanguageManager.GetStringResource("ArchivePage_Warning"), MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }

            if (COND == true)
            {
                extensionsFilter = GetExtensionsFilter();

                // An empty filter ends the command before the file dialog opens.
                COND = !string.IsNullOrEmpty(extensionsFilter);
            }

            if (COND == true)
            {
                // The dialog is modal; SelectedFiles is read only after it closes, and an empty
                // selection does nothing.
                OpenWindow dlg = new OpenWindow(OpenWindow.OPEN_IN_TYPE.PATCH, BrowserOperation.NONE, m_EmbReq);
                dlg.ShowDialog();

                COND = (dlg.SelectedFiles.Count > 0);
                if (COND == true)
                {
                    this.Cursor = Cursors.Wait;

                    int itemIndex = 0;
                    int addedFilesCount = 0;

                    // The labels and the added counter are reset to 0 before the loop, so the bar
                    // starts clean even if nothing gets added.
                    ResetStateLabels();
                    this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateAddedFilesCount), addedFilesCount);

                    // istanza lettura connectionstring in base al se siamo su sqlserver o mysql
                    string actualConnectionString = _SvrCredentialsList.GetCurrentModelConnectionString();

                    // The server type read once here decides which entity model each file is
                    // inserted through.
                    Archive_SelriRa.ServerCredentials serverCredentialsOptions = _SvrCredentialsList.GetCurrentServer();

                    // check tracks whether the database answered; it starts true, and once
                    // Exists() returns false the loop breaks after the current file.
                    bool check = true;
                    try
                    {
                        foreach (string sourceFileName in dlg.SelectedFiles)
                        {
                            bool isInDatabase = false;
                            string destFileName = string.Empty;
                            string fileExtension = System.IO.Path.GetExtension(sourceFileName);
                            int fileTypeID;

                            // Files whose extension has no type ID are skipped entirely and do not
                            // move the progress bar.
                            COND = GetFileTypeID(fileExtension, out fileTypeID);
                            if (COND == true)
                            {
                                // The destination is the folder path plus a backslash and the bare
                                // file name, e.g. "C:\in\f.ext" into "D:\Arch\X" gives
                                // "D:\Arch\X\f.ext".
                                destFileName = _ThumbsProps.FolderPath + "\\" + System.IO.Path.GetFileName(sourceFileName);
                                // If a file with that name is already in the folder, neither the
                                // copy nor the insert happens, so nothing is overwritten.
                                COND = !File.Exists(destFileName);
                                if (COND == true)
                                {
                                    try
                                    {
                                        File.Copy(sourceFileName, destFileName);
                                    }
                                    catch (Exception)
                                    {
                                        // A failed copy also skips the insert for this file.
                                        COND = false;
                                    }
                                }

                                if (COND == true)
                                {
                                    if (serverCredentialsOptions.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                                    {
                                        // A fresh context is created and disposed for each file;
                                        // it goes by ref to AddSelriRaFileInDatabase, whose result
                                        // says whether the row exists.
                                        ArchiveWpf.SqlServer.dboSqlServerEntities db = new ArchiveWpf.SqlServer.dboSqlServerEntities(actualConnectionString);
                                        check = db.Database.Exists();
                                        if (check == true)
                                            isInDatabase = AddSelriRaFileInDatabase(ref db, currentRootPath, destFileName, fileTypeID);
                                        db.Dispose();
                                    }
                                    else if (serverCredentialsOptions.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                                    {
                                        ArchiveWpf.MySql.dboMySqlEntities db = new ArchiveWpf.MySql.dboMySqlEntities(actualConnectionString);
                                        check = db.Database.Exists();
                                        if (check == true)
                                            isInDatabase = AddSelriRaFileInDatabase(ref db, currentRootPath, destFileName, fileTypeID);
                                        db.Dispose();
                                    }
                                }

                                // Progress moves for every file with a known extension, including
                                // skipped ones, while the added counter grows only on inserts.
                                if (check == true)
                                {
                                    if (isInDatabase == true)
                                    {
                                        addedFilesCount++;
                                        this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateAddedFilesCount), addedFilesCount);
                                    }

                                    itemIndex++;
                                    // Fraction from 0 to 1, e.g. the 3rd of 4 selected files gives
                                    // 0.75.
                                    double progressBarValue = ((double)itemIndex / (double)dlg.SelectedFiles.Count);
                                    this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateProgressBarValueDelegate(UpdateProgressBarValue), progressBarValue);
                                }
                            }

                            // The loop stops at the first file for which the database did not
                            // answer.
                            if (check == false)
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        check = false;
                    }

                    // Totals and the thumbnail list are refreshed only when something was added
                    // and no exception ended the loop; rows inserted before an exception are not
                    // counted here.
                    if (check == true && addedFilesCount != 0)
                    {
                        UpdateDatabaseTotalFilesCount(addedFilesCount);
                        LoadThumbsList(THUMBSLIST_SHOW_TYPE.FULL_OPTIMIZED);
                    }

                    this.Cursor = null;
                }
                dlg = null;
            }
        }
        /// <summary>
        /// Remove and Delete share RemoveFilesInDatabase and differ only in the boolean: false
        /// here, true for Delete.
        /// </summary>
        private void btnRemoveFilesInDatabase_Click(object sender, RoutedEventArgs e)
        {
            RemoveFilesInDatabase(false);
        }
        private void btnDeleteFilesInDatabase_Click(object sender, RoutedEventArgs e)
        {
            RemoveFilesInDatabase(true);
        }
        /// <summary>
        /// Re-syncs the existing rows with the disk. Controls are disabled first, then threads stop
        /// and IsRebuilding is set before UpdateDatabaseFiles fills the deleted and updated
        /// counters by ref. After that the total is recounted, the folder tree reloads and the
        /// summary is shown. Invoke is synchronous, so the cursor text and the summary are shown
        /// before the next step starts.
        /// </summary>
        private void btnRefreshDatabase_Click(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new SetControlsStateDelegate(SetControlsStateRebuilding), false);

            StopAllThreads();
            _ThumbsListState.IsRebuilding = true;

            this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "Refreshing");

            int deletedFilesCount = 0;
            int updatedFilesCount = 0;
            UpdateDatabaseFiles(ref deletedFilesCount, ref updatedFilesCount, true);

            UpdateDatabaseTotalFilesCount();
            LoadFoldersRootForDatabase();

            // Blocks until the status bar shows the new total and the deleted and updated counts.
            this.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new UpdateStateBarAfterRefreshingDelegate(UpdateStateBarAfterRefreshing), _ThumbsListState.DatabaseTotalFilesCount, deletedFilesCount, updatedFilesCount);

            this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new SetControlsStateDelegate(SetControlsStateRebuilding), true);

            this.Cursor = null;
        }
        /// <summary>
        /// Rebuilds the file table from disk. The top-level subfolders of the database root, except
        /// "_icons", are searched recursively for each filter pattern. Each found file whose
        /// relative path is not yet stored gets a row and a thumbnail image. A second pass then
        /// checks every stored path on disk, deletes the image of each missing file and lists those
        /// paths in a dialog. The user confirms the filter first and can stop the loop at 100-file
        /// checkpoints.
        /// </summary>
        private void btnRebuildDatabase_Click(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new SetControlsStateDelegate(SetControlsStateRebuilding), false);

            StopAllThreads();
            _ThumbsListState.IsRebuilding = true;

            this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "Rebuilding");

            int filesChecked = 0;
            int filesAdded = 0;
            int filesNotFound = 0;
            int filesTotal = 0;
            // Collects the full paths of missing files for the dialog shown at the end.
            System.Collections.Generic.List<string> filesNotFoundList = new System.Collections.Generic.List<string>();

            ResetStateLabels();
            // The folder, added and not-found counters on the bar are reset to 0 before any work.
            this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateFolderFilesCount), 0);
            this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateAddedFilesCount), filesAdded);
            this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateDbTotalFilesNotFoundCount), filesNotFound);

            // Patterns come from the ';'-separated filter, e.g. "*.a;*.b" gives two GetFiles
            // searches per folder.
            string[] searchPatterns = _ThumbsProps.Filters.Split(new char[] { ';' });
            bool COND = (searchPatterns.Length > 0);

            if (COND == true)
                COND = (_SvrCredentialsList.IsNullCurrentServer() == false);

            if (COND == true)
            {
                // The cursor is cleared while the question is open and set back to "Rebuilding"
                // only if the user answers Yes.
                this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "null");
                // The prompt lists the active filter; No skips straight to re-enabling the
                // controls.
                MessageBoxResult ret = MessageBox.Show(_LanguageManager.GetStringResource("ArchivePage_BuildExtensionsMsg") + Environment.NewLine + _ThumbsProps.Filters + Environment.NewLine + _LanguageManager.GetStringResource("ArchivePage_BuildMoreExtensionsMsg") + Environment.NewLine + _LanguageManager.GetStringResource("ArchivePage_ContinueQuestion"), _LanguageManager.GetStringResource("ArchivePage_Warning"), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
                COND = (ret == MessageBoxResult.Yes);

                if (COND == true)
                    this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "Rebuilding");
            }

            if (COND == true)
            {
                string actualConnectionString = _SvrCredentialsList.GetCurrentModelConnectionString();
                Archive_SelriRa.ServerCredentials serverCredentialsOptions = _SvrCredentialsList.GetCurrentServer();

                try
                {
                    int databaseFilesCount = 0;
                    System.Collections.Generic.List<string> filesFoundPathList = new System.Collections.Generic.List<string>();

                    string currentDatabaseRealRootPath = serverCredentialsOptions.GetCurrentDatabaseRealRootPath();
                    // Only subdirectories of the root are searched, so files lying directly in the
                    // root are never found.
                    string[] folderPathList = Directory.GetDirectories(currentDatabaseRealRootPath);
                    foreach (string folderPath in folderPathList)
                    {
                        string folderPathName = Path.GetFileName(folderPath);
                        // Case-insensitive, so a folder named "_Icons" is skipped too.
                        if (String.Compare(folderPathName, "_icons", true) != 0)
                        {
                            foreach (string searchPattern in searchPatterns)
                            {
                                try
                                {
                                    // A file matching two patterns is listed twice; the second
                                    // time the row already exists, so it is not inserted again but
                                    // it still counts in filesTotal.
                                    var filesFind = Directory.GetFiles(folderPath, searchPattern, SearchOption.AllDirectories);
                                    filesFoundPathList.AddRange(filesFind);
                                }
                                catch (Exception)
                                {
                                    // A failed search stops this folder's patterns and marks the
                                    // rebuild failed; other folders are still searched, but the
                                    // insert phase is skipped.
                                    COND = false;
                                    break;
                                }
                            }
                        }
                    }

                    if (COND == true)
                    {
                        // filesTotal is the denominator for progress; zero found files lead to the
                        // else branch and a failed result.
                        filesTotal = filesFoundPathList.Count();
                        COND = (filesTotal > 0);
                    }

                    if (COND == true)
                    {
                        if (serverCredentialsOptions.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                        {
                            using (ArchiveWpf.SqlServer.dboSqlServerEntities db = new ArchiveWpf.SqlServer.dboSqlServerEntities(actualConnectionString))
                            {
                                COND = db.Database.Exists();
                                if (COND == true)
                                {
                                    SqlParameter[] sqlParams = new SqlParameter[0];

                                    string selPart = "SELECT COUNT(*) ";
                                    string fromPart = "FROM SelriRaFiles ";
                                    string sql = selPart + fromPart;

                                    // The row count before any insert, shown on the bar as
                                    // databaseFilesCount + filesAdded while the loop runs.
                                    databaseFilesCount = db.Database.SqlQuery<int>(sql, sqlParams).First<int>();
                                }
                            }

                            if (COND == true)
                            {
                                foreach (string filePath in filesFoundPathList)
                                {
                                    string fileExtension = System.IO.Path.GetExtension(filePath);
                                    int fileTypeID;

                                    bool COND1 = GetFileTypeID(fileExtension, out fileTypeID);
                                    if (COND1 == true)
                                    {
                                        // A context per file keeps each SaveChanges separate, so
                                        // an entity that failed to save goes away with its context
                                        // and is not retried on the next file.
                                        using (ArchiveWpf.SqlServer.dboSqlServerEntities db = new ArchiveWpf.SqlServer.dboSqlServerEntities(actualConnectionString))
                                        {
                                            // The stored path is the full path minus the root
                                            // prefix, e.g. root "D:\Arch" and "D:\Arch\F\x.ext"
                                            // give "\F\x.ext"; an empty result is skipped.
                                            string fileRelativePath = filePath.Substring(currentDatabaseRealRootPath.Length);
                                            COND1 = !string.IsNullOrEmpty(fileRelativePath);
                                            if (COND1 == true)
                                            {
                                                // Both sides are lower-cased, so a stored path
                                                // differing only in case counts as already present.
                                                SqlParameter[] sqlParams = new SqlParameter[] { new SqlParameter("@filePath", fileRelativePath.ToLower()) };

                                                string selPart = "SELECT COUNT(*) ";
                                                string fromPart = "FROM SelriRaFiles ";
                                                string wherePart = "WHERE (LOWER(SelriRaFiles.FilePath) = @filePath) ";
                                                string sql = selPart + fromPart + wherePart;

                                                int count = db.Database.SqlQuery<int>(sql, sqlParams).First<int>();
                                                COND1 = (count == 0);
                                            }

                                            if (COND1 == true)
                                            {
                                                // The entity is built with the root and filled by
                                                // LoadInfoFromFile; if that returns false, nothing
                                                // is added.
                                                ArchiveWpf.SqlServer.SelriRaFiles sqlSelriRaFile = new ArchiveWpf.SqlServer.SelriRaFiles(currentDatabaseRealRootPath);
                                                COND1 = sqlSelriRaFile.LoadInfoFromFile(filePath);
                                                if (COND1 == true)
                                                {
                                                    sqlSelriRaFile.FileTypeID = fileTypeID;

                                                    db.SelriRaFiles.Add(sqlSelriRaFile);
                                                    try
                                                    {
                                                        // Validation errors and any other save error are
                                                        // handled the same way: the file is just not counted
                                                        // as added.
                                                        db.SaveChanges();
                                                    }
                                                    catch (System.Data.Entity.Validation.DbEntityValidationException)
                                                    {
                                                        COND1 = false;
                                                    }
                                                    catch (Exception)
                                                    {
                                                        COND1 = false;
                                                    }

                                                    if (COND1 == true)
                                                    {
                                                        SqlServerBrowserFile sqlServerBrowserFile = new SqlServerBrowserFile(sqlSelriRaFile);
                                                        // The thumbnail image is created only after the row
                                                        // has been saved.
                                                        sqlServerBrowserFile.CreateAndCopyImageInDatabaseImageFolder(_ThumbsProps, currentDatabaseRealRootPath, true);
                                                    }
                                                }
                                                sqlSelriRaFile = null;
                                            }
                                        }
                                    }

                                    // filesAdded counts only saved rows; filesChecked counts every
                                    // listed path, including unknown extensions and duplicates.
                                    if (COND1 == true)
                                        filesAdded++;

                                    filesChecked++;
                                    bool COND10 = ((filesChecked == filesTotal) ? true : false);
                                    // The bar is refreshed on the last file, and right after an
                                    // add that brings filesAdded to a multiple of
                                    // THUMBS_COUNT_PER_CYCLE.
                                    bool COND11 = (COND10 || (COND1 == true && (filesAdded % THUMBS_COUNT_PER_CYCLE == 0)));

                                    if (COND11 == true)
                                    {
                                        this.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new UpdateStateBarForRebuildingDelegate(UpdateStateBarForRebuilding), filesChecked, databaseFilesCount + filesAdded, filesAdded, filesTotal);
                                    }

                                    // Every 100th checked file except the last updates the bar and
                                    // looks at IsRebuilding; if it was cleared since the last
                                    // checkpoint, the user is asked whether to continue, with the
                                    // current path shown.
                                    bool COND12 = ((COND10 == false) && (filesChecked % 100 == 0));
                                    if (COND12 == true)
                                    {
                                        this.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new UpdateStateBarForRebuildingDelegate(UpdateStateBarForRebuilding), filesChecked, databaseFilesCount + filesAdded, filesAdded, filesTotal);
                                        if (_ThumbsListState.IsRebuilding == false)
                                        {
                                            MessageBoxResult dlgRes11 = MessageBox.Show(_LanguageManager.GetStringResource("ArchivePage_BuildDatabaseQuestion") + Environment.NewLine + filePath, _LanguageManager.GetStringResource("ArchivePage_Warning"), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
                                            if (dlgRes11 == MessageBoxResult.No)
                                            {
                                                // No sets the progress to PositiveInfinity and
                                                // leaves the insert loop; the missing-file pass
                                                // below still runs.
                                                this.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new UpdateProgressBarValueDelegate(UpdateProgressBarValue), Double.PositiveInfinity);
                                                break;
                                            }
                                        }

                                        // The flag is set again, so the question returns only if
                                        // it is cleared again before a later checkpoint.
                                        _ThumbsListState.IsRebuilding = true;
                                        this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "Rebuilding");
                                    }
                                }

                                // Second pass: every stored relative path is joined back to the
                                // root and checked on disk.
                                filesNotFound = 0;
                                using (ArchiveWpf.SqlServer.dboSqlServerEntities db = new ArchiveWpf.SqlServer.dboSqlServerEntities(actualConnectionString))
                                {
                                    SqlParameter[] sqlParams = new SqlParameter[0];

                                    string selPart = "SELECT SelriRaFiles.FilePath ";
                                    string fromPart = "FROM SelriRaFiles ";
                                    string sql = selPart + fromPart;

                                    var filesRelativePaths = db.Database.SqlQuery<string>(sql, sqlParams);
                                    foreach (string fileRelativePath in filesRelativePaths)
                                    {
                                        // The plain concatenation undoes the Substring used when
                                        // the path was stored.
                                        string filePath = currentDatabaseRealRootPath + fileRelativePath;
                                        if (File.Exists(filePath) == false)
                                        {
                                            filesNotFound++;
                                            filesNotFoundList.Add(filePath);

                                            // Only the missing file's thumbnail image is deleted
                                            // here; its row stays in the table.
                                            var imageFilePath = UtilityCode.ThumbnailInfoGenerator.GetImageFilePathForDatabaseSource(currentDatabaseRealRootPath, filePath);
                                            if (File.Exists(imageFilePath) == true)
                                                File.Delete(imageFilePath);
                                        }
                                    }
                                }
                                this.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateDbTotalFilesNotFoundCount), filesNotFound);
                            }
                        }
                        else if (serverCredentialsOptions.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                        {
                            // MySQL queries prefix the table with the current database name in
                            // backticks.
                            string schemaName = serverCredentialsOptions.GetCurrentDatabaseInfo().DatabaseName;

                            using (ArchiveWpf.MySql.dboMySqlEntities db = new ArchiveWpf.MySql.dboMySqlEntities(actualConnectionString))
                            {
                                COND = db.Database.Exists();
                                if (COND == true)
                                {
                                    SqlParameter[] sqlParams = new SqlParameter[0];

                                    string selPart = "SELECT COUNT(*) ";
                                    string fromPart = "FROM `" + schemaName + "`.selrirafiles ";
                                    string sql = selPart + fromPart;

                                    databaseFilesCount = db.Database.SqlQuery<int>(sql, sqlParams).First<int>();
                                }
                            }

                            if (COND == true)
                            {
                                foreach (string filePath in filesFoundPathList)
                                {
                                    string fileExtension = System.IO.Path.GetExtension(filePath);
                                    int fileTypeID;

                                    bool COND1 = GetFileTypeID(fileExtension, out fileTypeID);
                                    if (COND1 == true)
                                    {
                                        // Same per-file steps as the SQL Server branch: check the
                                        // lower-cased relative path, load the entity, save it,
                                        // then create the image.
                                        using (ArchiveWpf.MySql.dboMySqlEntities db = new ArchiveWpf.MySql.dboMySqlEntities(actualConnectionString))
                                        {
                                            string fileRelativePath = filePath.Substring(currentDatabaseRealRootPath.Length);
                                            COND1 = !string.IsNullOrEmpty(fileRelativePath);
                                            if (COND1 == true)
                                            {
                                                MySqlParameter[] sqlParams = new MySqlParameter[] { new MySqlParameter("@filePath", fileRelativePath.ToLower()) };

                                                string selPart = "SELECT COUNT(*) ";
                                                string fromPart = "FROM `" + schemaName + "`.selrirafiles ";
                                                string wherePart = "WHERE (LOWER(selrirafiles.FilePath) = @filePath) ";
                                                string sql = selPart + fromPart + wherePart;

                                                int count = db.Database.SqlQuery<int>(sql, sqlParams).First<int>();
                                                COND1 = (count == 0);
                                            }

                                            if (COND1 == true)
                                            {
                                                ArchiveWpf.MySql.selrirafiles mySqlSelriRaFile = new ArchiveWpf.MySql.selrirafiles(currentDatabaseRealRootPath);
                                                COND1 = mySqlSelriRaFile.LoadInfoFromFile(filePath);
                                                if (COND1 == true)
                                                {
                                                    mySqlSelriRaFile.FileTypeID = fileTypeID;

                                                    db.selrirafiles.Add(mySqlSelriRaFile);
                                                    try
                                                    {
                                                        db.SaveChanges();
                                                    }
                                                    catch (System.Data.Entity.Validation.DbEntityValidationException)
                                                    {
                                                        COND1 = false;
                                                    }
                                                    catch (Exception)
                                                    {
                                                        COND1 = false;
                                                    }

                                                    if (COND1 == true)
                                                    {
                                                        MySqlBrowserFile mySqlBrowserFile = new MySqlBrowserFile(mySqlSelriRaFile);
                                                        mySqlBrowserFile.CreateAndCopyImageInDatabaseImageFolder(_ThumbsProps, currentDatabaseRealRootPath, true);
                                                    }
                                                }
                                                mySqlSelriRaFile = null;
                                            }
                                        }
                                    }

                                    if (COND1 == true)
                                        filesAdded++;

                                    filesChecked++;
                                    bool COND10 = ((filesChecked == filesTotal) ? true : false);
                                    // Same refresh rule as the SQL Server loop: on the last file,
                                    // or on an add that reaches a multiple of
                                    // THUMBS_COUNT_PER_CYCLE.
                                    bool COND11 = (COND10 || (COND1 == true && (filesAdded % THUMBS_COUNT_PER_CYCLE == 0)));

                                    if (COND11 == true)
                                    {
                                        this.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new UpdateStateBarForRebuildingDelegate(UpdateStateBarForRebuilding), filesChecked, databaseFilesCount + filesAdded, filesAdded, filesTotal);
                                    }

                                    // Same 100-file checkpoint as in the SQL Server loop, with the
                                    // same stop question and re-arming of IsRebuilding.
                                    bool COND12 = ((COND10 == false) && (filesChecked % 100 == 0));
                                    if (COND12 == true)
                                    {
                                        this.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new UpdateStateBarForRebuildingDelegate(UpdateStateBarForRebuilding), filesChecked, databaseFilesCount + filesAdded, filesAdded, filesTotal);
                                        if (_ThumbsListState.IsRebuilding == false)
                                        {
                                            MessageBoxResult dlgRes11 = MessageBox.Show(_LanguageManager.GetStringResource("ArchivePage_BuildDatabaseQuestion") + Environment.NewLine + filePath, _LanguageManager.GetStringResource("ArchivePage_Warning"), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
                                            if (dlgRes11 == MessageBoxResult.No)
                                            {
                                                this.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new UpdateProgressBarValueDelegate(UpdateProgressBarValue), Double.PositiveInfinity);
                                                break;
                                            }
                                        }

                                        _ThumbsListState.IsRebuilding = true;
                                        this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "Rebuilding");
                                    }
                                }
                            }

                            // In this branch the missing-file pass comes after the COND block
                            // instead of inside it, so it runs even when the count query was
                            // skipped.
                            filesNotFound = 0;
                            using (ArchiveWpf.MySql.dboMySqlEntities db = new ArchiveWpf.MySql.dboMySqlEntities(actualConnectionString))
                            {
                                SqlParameter[] sqlParams = new SqlParameter[0];

                                string selPart = "SELECT selrirafiles.FilePath ";
                                string fromPart = "FROM `" + schemaName + "`.selrirafiles ";
                                string sql = selPart + fromPart;

                                var filesRelativePaths = db.Database.SqlQuery<string>(sql, sqlParams);
                                foreach (string fileRelativePath in filesRelativePaths)
                                {
                                    string filePath = currentDatabaseRealRootPath + fileRelativePath;
                                    if (File.Exists(filePath) == false)
                                    {
                                        filesNotFound++;
                                        filesNotFoundList.Add(filePath);

                                        var imageFilePath = UtilityCode.ThumbnailInfoGenerator.GetImageFilePathForDatabaseSource(currentDatabaseRealRootPath, filePath);
                                        if (File.Exists(imageFilePath) == true)
                                            File.Delete(imageFilePath);
                                    }
                                }
                            }
                            this.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateDbTotalFilesNotFoundCount), filesNotFound);
                        }
                    }
                    else
                    {
                        // Finding no files counts as a failure: no rows are written, the
                        // missing-file pass is skipped and the totals are not updated.
                        COND = false;
                    }

                    filesFoundPathList = null;
                }
                catch (Exception)
                {
                    // Any exception marks the rebuild failed; counts gathered before it stay, so
                    // the missing-files dialog can still appear.
                    COND = false;
                }

                this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "null");

                // The dialog is modal and owned by the main window, and it is shown whenever files
                // are missing, even if the rebuild failed afterward.
                if (filesNotFound > 0)
                {
                    string title = _LanguageManager.GetStringResource("FilesListWindow_FilesNotFoundList");
                    FilesListWindow wnd = new FilesListWindow(title, filesNotFoundList);
                    Window mainWindow = Application.Current.MainWindow;
                    wnd.Owner = mainWindow;
                    wnd.ShowDialog();
                    wnd = null;
                }

                if (COND == true)
                {
                    // Totals, folder tree and summary are updated only on success and only if rows
                    // were added or files were missing; the total update is passed just the added
                    // count.
                    if (filesAdded > 0 || filesNotFound > 0)
                    {
                        UpdateDatabaseTotalFilesCount(filesAdded);
                        LoadFoldersRootForDatabase();

                        this.Dispatcher.Invoke(DispatcherPriority.SystemIdle, new UpdateStateBarAfterRebuildingDelegate(UpdateStateBarAfterRebuilding), _ThumbsListState.DatabaseTotalFilesCount, filesAdded, filesNotFound);
                    }
                }
            }

            // Queued on every path, including No, failure and stopping early, so the controls are
            // always re-enabled.
            this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new SetControlsStateDelegate(SetControlsStateRebuilding), true);

            filesNotFoundList = null;

            this.Cursor = null;
        }
    }
}
