/*
 * Refreshes the archive database from the model files on disk, and adds thumbnails to the current
 * selection. UpdateDatabaseFiles reads the current server from _SvrCredentialsList and queries the
 * IDs of unlocked file rows. It then works through each ID with short-lived entity contexts: it
 * checks that the file exists, decides whether to reload it, reads its info, regenerates its
 * thumbnail image and writes the fields back. Progress, a one-time Yes/No prompt and the final
 * list of missing files go to the UI through the Dispatcher. The SQL Server and MySQL paths mirror
 * each other. The two selection methods keep the browser-file IsSelected flags,
 * _ThumbsListState.SelectedFileIDs, SelectedFilesCount and LastSelectedFileID in step, and in
 * EXPLORING mode rebuild the selected-file panel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using System.Threading;
using Archive_SelriRa;
using ArchiveWpf.SqlServer;
using ArchiveWpf.MySql;
using M3BrowserR;
using M3BrowserR.Settings;
using M3DeviceR;
using WpfControls;

namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for ArchivePage.xaml
    /// </summary>
    public partial class ArchivePage : Page
    {
        #region Background Thread - Database Update

        /// <summary>
        /// Reloads the database rows of the current server from their model files and returns the
        /// outcome only through the two ref counters and the UI. In incremental mode (isFullUpdate
        /// false) only rows flagged IsUpdated are taken. In full mode every unlocked row is
        /// checked, and unflagged rows are reloaded when their stored write time differs from the
        /// file's.
        /// </summary>
        private void UpdateDatabaseFiles(ref int updatedFilesCount, ref int filesNotFoundCount,
            bool isFullUpdate = false)
        {
            // Both counters start at zero on every call, so the caller sees counts for this run
            // only, even after an exception ends it early.
            updatedFilesCount = 0;
            filesNotFoundCount = 0;

            // The wait cursor stays until the end of the method, where Cursor is set back to null
            // whatever the outcome.
            this.Cursor = System.Windows.Input.Cursors.Wait;
            Int32 currentFileNum = 0;
            // Collects the full paths of missing model files. The list is shown to the user at the
            // end, but only on a full update.
            List<string> filesNotFound = new List<string>();
            ResetStateLabels();
            // The int is boxed when the call is queued, so the display receives this value (zero)
            // even if the counter changes before the idle-priority callback runs.
            this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle,
                new UpdateFilesCountDelegate(UpdateUpdatedFilesCount),
                updatedFilesCount);
            // With no current server nothing is queried: the method only resets the cursor and,
            // with zero missing files, shows no list.
            bool isOk = !(_SvrCredentialsList.IsNullCurrentServer());
            if (isOk)
            {
                #region connect

                // cs opens every entity context below, and each file gets fresh contexts rather
                // than one long-lived one.
                string cs = _SvrCredentialsList.GetCurrentModelConnectionString();
                ServerCredentials serverInfo = _SvrCredentialsList.GetCurrentServer();
                // rootPath is joined to each stored relative FilePath by plain string
                // concatenation with no separator added, so one of the two must supply it.
                string rootPath = _SvrCredentialsList.GetCurrentDatabaseRealRootPath();
                // totalFilesCount comes from a COUNT query and is compared with the running file
                // number to detect the last file.
                int totalFilesCount = 0;
                List<long> fileIDsToBeUpdated = new List<long>();

                // Any exception not caught further in ends the whole run silently with isOk false.
                // Counters keep the values reached, and missing files found so far are still
                // listed afterwards.
                try
                {
                    // Only the SQL Server and MySQL types are handled; any other type sets isOk
                    // false and processes nothing.
                    if (serverInfo.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                    {
                        // Update Database based on SQL Server
                        using (dboSqlServerEntities sEntity = new dboSqlServerEntities(cs))
                        {
                            // If the database cannot be reached, isOk stays false and the per-file
                            // loop is skipped.
                            isOk = sEntity.Database.Exists();
                            if (isOk)
                            {
                                // The query text is built only from fixed literals, so the
                                // parameter array is empty.
                                SqlParameter[] ps = new SqlParameter[0];
                                string strTSQL1 = "SELECT COUNT(*) ";
                                string strTSQL2 = "FROM SelriRaFiles ";
                                // SQL Server converts the string 'false' to bit 0, so this selects
                                // unlocked rows.
                                string strTSQL3 = "WHERE (SelriRaFiles.IsLocked = 'false') ";
                                // Incremental mode narrows the set to rows already flagged as
                                // changed; full mode takes all unlocked rows and decides per row
                                // later.
                                if (!isFullUpdate)
                                {
                                    strTSQL3 += "AND (SelriRaFiles.IsUpdated = 'true') ";
                                }
                                string strTSQL = strTSQL1 + strTSQL2 + strTSQL3;
                                // The count and the ID list use the same FROM and WHERE parts, so
                                // both describe the same set of rows at the time of each query.
                                totalFilesCount = sEntity.Database.SqlQuery<Int32>(strTSQL, ps).First();
                                // Zero matching rows leaves isOk false, and the ID list stays
                                // empty.
                                isOk = (totalFilesCount > 0);
                                if (isOk)
                                {
                                    string strTSQL1b = "SELECT SelriRaFiles.FileID ";
                                    strTSQL = strTSQL1b + strTSQL2 + strTSQL3;
                                    fileIDsToBeUpdated = sEntity.Database.SqlQuery<long>(strTSQL, ps).ToList();
                                }
                            }
                            sEntity.Dispose();
                        }
                        if (isOk)
                        {
                            if (isOk)
                            {
                                // Process each model file in the database
                                foreach (long currID in fileIDsToBeUpdated)
                                {
                                    // Stays empty when the row is not found, and in that case the
                                    // empty path is what the prompt below would show.
                                    string filePath = string.Empty;

                                    #region Check existence of the model file

                                    // A separate context is used for the check, the reload and the
                                    // write, so no tracked entities accumulate across thousands of
                                    // files.
                                    using (dboSqlServerEntities sEntity = new dboSqlServerEntities(cs))
                                    {
                                        var selriRaFiles = sEntity.SelriRaFiles
                                                                    .Where(selriRaFile => selriRaFile.FileID == currID);
                                        // The row may have vanished since the ID query. In that
                                        // case the file is skipped, but it still counts toward the
                                        // progress number below.
                                        isOk = selriRaFiles.Count() == 1;
                                        if (isOk)
                                        {
                                            SelriRaFiles pTsiFileDB = selriRaFiles.First();
                                            filePath = rootPath + pTsiFileDB.FilePath;

                                            // A missing file is counted and listed, and its
                                            // thumbnail image is deleted so no stale preview
                                            // remains. The database row itself is left unchanged.
                                            isOk = File.Exists(filePath);
                                            if (!isOk)
                                            {
                                                filesNotFoundCount++;
                                                filesNotFound.Add(filePath);

                                                // The thumbnail path is derived from the root and
                                                // the model path by the generator, the same helper
                                                // whose images are written on reload.
                                                string imgFilePath = UtilityCode.ThumbnailInfoGenerator.GetImageFilePathForDatabaseSource
                                                                                                        (rootPath, filePath);

                                                if (File.Exists(imgFilePath))
                                                {
                                                    File.Delete(imgFilePath);
                                                }
                                            }

                                            if (isOk)
                                            {
                                                // Flagged rows are always reloaded. In full mode an
                                                // unflagged row is reloaded only when its stored
                                                // LastWriteTime differs from the file's to the
                                                // second; a null stored time means it is skipped.
                                                isOk = pTsiFileDB.IsUpdated;
                                                if (isFullUpdate && !isOk)
                                                {
                                                    if (pTsiFileDB.LastWriteTime != null)
                                                    {
                                                        FileInfo fileInfo = new FileInfo(filePath);
                                                        try
                                                        {
                                                            // Milliseconds are ignored. Stored 10:15:30.400
                                                            // against a file time of 10:15:30.900 compares
                                                            // equal, so no reload; a file time of 10:15:31 gives
                                                            // a reload.
                                                            isOk = (pTsiFileDB.LastWriteTime.Value.Date != fileInfo.LastWriteTime.Date
                                                                    || pTsiFileDB.LastWriteTime.Value.Hour != fileInfo.LastWriteTime.Hour
                                                                    || pTsiFileDB.LastWriteTime.Value.Minute != fileInfo.LastWriteTime.Minute
                                                                    || pTsiFileDB.LastWriteTime.Value.Second != fileInfo.LastWriteTime.Second);
                                                        }
                                                        catch (Exception)
                                                        {
                                                            // If the timestamps cannot be read, the file is
                                                            // treated as changed and reloaded.
                                                            isOk = true;
                                                        }
                                                        fileInfo = null;
                                                    }
                                                }
                                            }
                                        }
                                        sEntity.Dispose();
                                    }

                                    #endregion
                                    #region Refresh the status bar each 100 files are processed and ask [Yes/No] for the current file

                                    // Counts every ID, including missing, vanished or unchanged
                                    // files, so it reaches totalFilesCount when the list has that
                                    // many entries.
                                    currentFileNum++;
                                    bool isCompleted = (currentFileNum == totalFilesCount);
                                    // The state bar refreshes on every 100th file and on the last
                                    // one. Invoke waits for the UI update before the loop
                                    // continues.
                                    if (isCompleted || currentFileNum % 100 == 0)
                                    {
                                        this.Dispatcher.Invoke(DispatcherPriority.SystemIdle,
                                            new UpdateStateBarForRefreshingDelegate(UpdateStateBarForRefreshing),
                                            currentFileNum,
                                            totalFilesCount,
                                            filesNotFoundCount);

                                        // The prompt comes only at a 100-file milestone that is
                                        // not the last file and only while IsRebuilding is false.
                                        // Runs of 100 files or fewer never ask.
                                        if (!isCompleted)
                                        {
                                            if (!_ThumbsListState.IsRebuilding)
                                            {
                                                // Yes is the default button. The message appends the
                                                // path of the file just checked, which is empty if
                                                // its row was not found.
                                                MessageBoxResult answer
                                                    = MessageBox.Show(_LanguageManager.GetStringResource("ArchivePage_BuildDatabaseQuestion")
                                                                            + Environment.NewLine + filePath,
                                                                        _LanguageManager.GetStringResource("ArchivePage_Warning"),
                                                                        MessageBoxButton.YesNo,
                                                                        MessageBoxImage.Question,
                                                                        MessageBoxResult.Yes);
                                                // On No, the progress bar gets
                                                // double.PositiveInfinity and the loop stops.
                                                // Remaining files are not reloaded and keep their
                                                // IsUpdated flags for a later run.
                                                if (answer == MessageBoxResult.No)
                                                {
                                                    this.Dispatcher.Invoke(DispatcherPriority.SystemIdle,
                                                        new UpdateProgressBarValueDelegate(UpdateProgressBarValue),
                                                        double.PositiveInfinity);
                                                    break;
                                                }
                                            }
                                            // Once set, this shared flag stops further prompts in
                                            // this run and later runs. It is not cleared here.
                                            _ThumbsListState.IsRebuilding = true;
                                            this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor),
                                                new object[] { "Refreshing" });
                                        }
                                    }

                                    #endregion

                                    // isOk here still holds the reload decision made above; the
                                    // milestone block never changes it.
                                    if (isOk)
                                    {
                                        #region Update database information for current file

                                        // LoadInfoFromFile fills the new entity from the file. On
                                        // false the file is skipped and not counted as updated.
                                        SelriRaFiles currSelriRaFile = new SelriRaFiles(rootPath);
                                        isOk = currSelriRaFile.LoadInfoFromFile(filePath);

                                        if (isOk)
                                        {
                                            SqlServerBrowserFile currSqlServerBrowserFile
                                                    = new SqlServerBrowserFile(currSelriRaFile);
                                            // The thumbnail is regenerated before the database
                                            // write, so it is refreshed even if the save below
                                            // fails.
                                            currSqlServerBrowserFile.CreateAndCopyImageInDatabaseImageFolder
                                                                        (_ThumbsProps, rootPath, true);
                                            using (dboSqlServerEntities sEntity = new dboSqlServerEntities(cs))
                                            {
                                                var selriRaFiles = sEntity.SelriRaFiles
                                                                            .Where(selriRaFile => selriRaFile.FileID == currID);
                                                // Properties rows share the FileID as EmbroideryID.
                                                // The query runs only at First() below, which throws
                                                // if no such row exists, and the outer catch then
                                                // ends the run.
                                                var embroideryProperties = sEntity.EmbroideryProperties
                                                                                    .Where(embroideryproperty => embroideryproperty.EmbroideryID == currID);
                                                isOk = (selriRaFiles.Count() == 1);
                                                if (isOk)
                                                {
                                                    SelriRaFiles modelSelriRaFiles = selriRaFiles.First();
                                                    // Clearing the flag is what keeps the next
                                                    // incremental run from picking this file again.
                                                    modelSelriRaFiles.IsUpdated = false;
                                                    modelSelriRaFiles.FileName = currSelriRaFile.FileName;
                                                    modelSelriRaFiles.Name = currSelriRaFile.Name;
                                                    modelSelriRaFiles.CreationTime = currSelriRaFile.CreationTime;
                                                    modelSelriRaFiles.LastAccessTime = currSelriRaFile.LastAccessTime;
                                                    modelSelriRaFiles.LastWriteTime = currSelriRaFile.LastWriteTime;
                                                    modelSelriRaFiles.SizeX = currSelriRaFile.SizeX;
                                                    modelSelriRaFiles.SizeY = currSelriRaFile.SizeY;

                                                    // Properties are copied only when the file supplied
                                                    // them; otherwise the stored properties row is left
                                                    // as it was.
                                                    if (currSelriRaFile.EmbroideryProperties != null)
                                                    {
                                                        EmbroideryProperties modelEmbroideryProperties = embroideryProperties.First();
                                                        modelEmbroideryProperties.ColorCount = currSelriRaFile.EmbroideryProperties.ColorCount;
                                                        modelEmbroideryProperties.HasAppliques = currSelriRaFile.EmbroideryProperties.HasAppliques;
                                                        modelEmbroideryProperties.HasBorers = currSelriRaFile.EmbroideryProperties.HasBorers;
                                                        modelEmbroideryProperties.HasChenille = currSelriRaFile.EmbroideryProperties.HasChenille;
                                                        modelEmbroideryProperties.HasKordel = currSelriRaFile.EmbroideryProperties.HasKordel;
                                                        modelEmbroideryProperties.HasPaillettes = currSelriRaFile.EmbroideryProperties.HasPaillettes;
                                                        modelEmbroideryProperties.Notes = currSelriRaFile.EmbroideryProperties.Notes;
                                                        modelEmbroideryProperties.StitchCount = currSelriRaFile.EmbroideryProperties.StitchCount;
                                                    }

                                                    // A failed save marks only this file as not updated;
                                                    // the loop goes on with the next ID.
                                                    try
                                                    {
                                                        sEntity.SaveChanges();
                                                    }
                                                    catch (Exception)
                                                    {
                                                        isOk = false;
                                                    }
                                                }
                                                sEntity.Dispose();
                                            }

                                            if (isOk)
                                            {
                                                // Counts only files whose save succeeded. The boxed
                                                // value posted is a snapshot of this moment.
                                                updatedFilesCount++;
                                                this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle,
                                                    new UpdateFilesCountDelegate(UpdateUpdatedFilesCount),
                                                    updatedFilesCount);
                                            }
                                        }
                                        currSelriRaFile = null;

                                        #endregion
                                    }
                                    // process next model file
                                }
                            }
                        }
                    }
                    else if (serverInfo.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                    {
                        // Mirrors the SQL Server path step for step. The differences are the
                        // database-qualified table name, MySQL boolean literals and one extra
                        // count dispatch before the loop.
                        using (dboMySqlEntities mEntity = new dboMySqlEntities(cs))
                        {
                            isOk = mEntity.Database.Exists();
                            if (isOk)
                            {
                                SqlParameter[] ps = new SqlParameter[0];
                                string strTSQL1 = "SELECT COUNT(*) ";
                                // The database name is wrapped in backticks with any embedded
                                // backtick doubled, so a`b becomes `a``b`. A null name yields
                                // empty backticks.
                                string strTSQL2 = "FROM `" + (serverInfo.GetCurrentDatabaseInfo().DatabaseName ?? string.Empty).Replace("`", "``") + "`.selrirafiles ";
                                // MySQL accepts the bare false and true keywords, unlike the
                                // quoted strings used for SQL Server.
                                string strTSQL3 = "WHERE (selrirafiles.IsLocked = false) ";
                                if (!isFullUpdate)
                                {
                                    strTSQL3 += "AND (selrirafiles.IsUpdated = true) ";
                                }
                                string strTSQL = strTSQL1 + strTSQL2 + strTSQL3;
                                // Same count-then-IDs sequence as the SQL Server path; zero rows
                                // leaves isOk false.
                                totalFilesCount = mEntity.Database.SqlQuery<Int32>(strTSQL, ps).First();
                                isOk = (totalFilesCount > 0);
                                if (isOk)
                                {
                                    string strTSQL1b = "SELECT selrirafiles.FileID ";
                                    strTSQL = strTSQL1b + strTSQL2 + strTSQL3;
                                    fileIDsToBeUpdated = mEntity.Database.SqlQuery<long>(strTSQL, ps).ToList();
                                }
                            }
                            mEntity.Dispose();
                        }
                        if (isOk)
                        {
                            if (isOk)
                            {
                                // Posts the not-found count once before the loop, when it is still
                                // zero. During the loop it reaches the UI only through the state
                                // bar.
                                this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle,
                                                        new UpdateFilesCountDelegate(UpdateDbTotalFilesNotFoundCount),
                                                        filesNotFoundCount);
                                // Process each model file in the database
                                foreach (long currID in fileIDsToBeUpdated)
                                {
                                    string filePath = string.Empty;

                                    #region Check existence of the model file

                                    // Same existence check as the SQL Server path: vanished rows
                                    // are skipped, and missing files are counted, listed and have
                                    // their thumbnails deleted.
                                    using (dboMySqlEntities mEntity = new dboMySqlEntities(cs))
                                    {
                                        var selriRaFiles = mEntity.selrirafiles.Where(selriRaFile => selriRaFile.FileID == currID);
                                        isOk = selriRaFiles.Count() == 1;
                                        if (isOk)
                                        {
                                            selrirafiles pTsiFileDB = selriRaFiles.First();
                                            filePath = rootPath + pTsiFileDB.FilePath;

                                            isOk = File.Exists(filePath);
                                            if (!isOk)
                                            {
                                                filesNotFoundCount++;
                                                filesNotFound.Add(filePath);

                                                string imgFilePath = UtilityCode.ThumbnailInfoGenerator.GetImageFilePathForDatabaseSource
                                                                                                        (rootPath, filePath);

                                                if (File.Exists(imgFilePath))
                                                {
                                                    File.Delete(imgFilePath);
                                                }
                                            }

                                            if (isOk)
                                            {
                                                // Same reload rule as the SQL Server path: flagged
                                                // rows always reload, and unflagged rows reload in
                                                // full mode only when the write time differs to the
                                                // second.
                                                isOk = pTsiFileDB.IsUpdated;
                                                if (isFullUpdate && !isOk)
                                                {
                                                    if (pTsiFileDB.LastWriteTime != null)
                                                    {
                                                        FileInfo fileInfo = new FileInfo(filePath);
                                                        try
                                                        {
                                                            isOk = (pTsiFileDB.LastWriteTime.Value.Date != fileInfo.LastWriteTime.Date
                                                                    || pTsiFileDB.LastWriteTime.Value.Hour != fileInfo.LastWriteTime.Hour
                                                                    || pTsiFileDB.LastWriteTime.Value.Minute != fileInfo.LastWriteTime.Minute
                                                                    || pTsiFileDB.LastWriteTime.Value.Second != fileInfo.LastWriteTime.Second);
                                                        }
                                                        catch (Exception)
                                                        {
                                                            isOk = true;
                                                        }
                                                        fileInfo = null;
                                                    }
                                                }
                                            }
                                        }
                                        mEntity.Dispose();
                                    }

                                    #endregion
                                    #region Refresh the status bar each 100 files are processed and ask [Yes/No] for the current file

                                    // Progress, prompting and cancelling work exactly as in the
                                    // SQL Server loop and share the same IsRebuilding flag.
                                    currentFileNum++;
                                    bool isCompleted = (currentFileNum == totalFilesCount);
                                    if (isCompleted || currentFileNum % 100 == 0)
                                    {
                                        this.Dispatcher.Invoke(DispatcherPriority.SystemIdle,
                                            new UpdateStateBarForRefreshingDelegate(UpdateStateBarForRefreshing),
                                            currentFileNum,
                                            totalFilesCount,
                                            filesNotFoundCount);

                                        if (!isCompleted)
                                        {
                                            if (!_ThumbsListState.IsRebuilding)
                                            {
                                                MessageBoxResult answer
                                                    = MessageBox.Show(_LanguageManager.GetStringResource("ArchivePage_BuildDatabaseQuestion")
                                                                            + Environment.NewLine + filePath,
                                                                        _LanguageManager.GetStringResource("ArchivePage_Warning"),
                                                                        MessageBoxButton.YesNo,
                                                                        MessageBoxImage.Question,
                                                                        MessageBoxResult.Yes);
                                                if (answer == MessageBoxResult.No)
                                                {
                                                    this.Dispatcher.Invoke(DispatcherPriority.SystemIdle,
                                                        new UpdateProgressBarValueDelegate(UpdateProgressBarValue),
                                                        double.PositiveInfinity);
                                                    break;
                                                }
                                            }
                                            _ThumbsListState.IsRebuilding = true;
                                            this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor),
                                                new object[] { "Refreshing" });
                                        }
                                    }

                                    #endregion

                                    if (isOk)
                                    {
                                        #region Update database information for current file

                                        // Reload, thumbnail regeneration and the write-back follow
                                        // the SQL Server path, using the MySQL entity and
                                        // browser-file types.
                                        selrirafiles currSelriRaFile = new selrirafiles(rootPath);
                                        isOk = currSelriRaFile.LoadInfoFromFile(filePath);

                                        if (isOk)
                                        {
                                            MySqlBrowserFile currMySqlBrowserFile
                                                                = new MySqlBrowserFile(currSelriRaFile);
                                            currMySqlBrowserFile.CreateAndCopyImageInDatabaseImageFolder
                                                                        (_ThumbsProps, rootPath, true);
                                            using (dboMySqlEntities mEntity = new dboMySqlEntities(cs))
                                            {
                                                var selriRaFiles = mEntity.selrirafiles.Where(selriRaFile => selriRaFile.FileID == currID);
                                                // As with SQL Server, the properties row is looked
                                                // up by EmbroideryID equal to the file ID and is
                                                // needed only when the file supplied properties.
                                                var embroideryProperties = mEntity.embroideryproperties.Where(embroideryproperty => embroideryproperty.EmbroideryID == currID);
                                                isOk = (selriRaFiles.Count() == 1);
                                                if (isOk)
                                                {
                                                    selrirafiles modelSelriRaFiles = selriRaFiles.First();
                                                    // Clears the change flag so later incremental runs
                                                    // skip this row.
                                                    modelSelriRaFiles.IsUpdated = false;
                                                    modelSelriRaFiles.FileName = currSelriRaFile.FileName;
                                                    modelSelriRaFiles.Name = currSelriRaFile.Name;
                                                    modelSelriRaFiles.CreationTime = currSelriRaFile.CreationTime;
                                                    modelSelriRaFiles.LastAccessTime = currSelriRaFile.LastAccessTime;
                                                    modelSelriRaFiles.LastWriteTime = currSelriRaFile.LastWriteTime;
                                                    modelSelriRaFiles.SizeX = currSelriRaFile.SizeX;
                                                    modelSelriRaFiles.SizeY = currSelriRaFile.SizeY;

                                                    if (currSelriRaFile.embroideryproperties != null)
                                                    {
                                                        embroideryproperties modelEmbroideryProperties = embroideryProperties.First();
                                                        modelEmbroideryProperties.ColorCount = currSelriRaFile.embroideryproperties.ColorCount;
                                                        modelEmbroideryProperties.HasAppliques = currSelriRaFile.embroideryproperties.HasAppliques;
                                                        modelEmbroideryProperties.HasBorers = currSelriRaFile.embroideryproperties.HasBorers;
                                                        modelEmbroideryProperties.HasChenille = currSelriRaFile.embroideryproperties.HasChenille;
                                                        modelEmbroideryProperties.HasKordel = currSelriRaFile.embroideryproperties.HasKordel;
                                                        modelEmbroideryProperties.HasPaillettes = currSelriRaFile.embroideryproperties.HasPaillettes;
                                                        modelEmbroideryProperties.Notes = currSelriRaFile.embroideryproperties.Notes;
                                                        modelEmbroideryProperties.StitchCount = currSelriRaFile.embroideryproperties.StitchCount;
                                                    }

                                                    try
                                                    {
                                                        mEntity.SaveChanges();
                                                    }
                                                    catch (Exception)
                                                    {
                                                        isOk = false;
                                                    }
                                                }
                                                mEntity.Dispose();
                                            }

                                            if (isOk)
                                            {
                                                // Counts successful saves and posts a snapshot to
                                                // the UI, as in the SQL Server loop.
                                                updatedFilesCount++;
                                                this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle,
                                                    new UpdateFilesCountDelegate(UpdateUpdatedFilesCount),
                                                    updatedFilesCount);
                                            }
                                        }
                                        currSelriRaFile = null;

                                        #endregion
                                    }
                                    // process next model file
                                }
                            }
                        }
                    }
                    else
                    {
                        // Unsupported server type: nothing is queried and the counters stay at
                        // zero.
                        isOk = false;
                    }
                }
                catch (Exception)
                {
                    // Swallows the failure. Work already saved stays saved, and the ref counters
                    // keep what was counted.
                    isOk = false;
                }

                #endregion

                fileIDsToBeUpdated = null;
            }
            this.Cursor = null;
            // Incremental runs report missing files only through filesNotFoundCount. Full runs
            // also show the paths in a modal window owned by the main window, which blocks until
            // the user closes it.
            if (filesNotFoundCount > 0)
            {
                if (isFullUpdate)
                {
                    string strFilesNotFoundList = _LanguageManager.GetStringResource("FilesListWindow_FilesNotFoundList");
                    FilesListWindow flw = new FilesListWindow(strFilesNotFoundList, filesNotFound);
                    Window owner = System.Windows.Application.Current.MainWindow;
                    flw.Owner = owner;
                    flw.ShowDialog();
                    flw = null;
                }
            }
            filesNotFound = null;
        }
            
        #endregion
        #region Thumbs Functions

        /// <summary>
        /// Extends the selection backward from the clicked item to just after the nearest earlier
        /// selected item. With items 0 to 9, item 3 selected and item 7 clicked, FindLastIndex(6,
        /// 7, ...) searches indices 6 down to 0, finds 3, so items 7, 6, 5 and 4 get selected. The
        /// ID must be in the active list: if it is not, FindIndex gives -1 and the backward search
        /// is given an invalid start index.
        /// </summary>
        private void AddShiftedItemsInSelectedThumbsList(Int64 lastSelectedFileID)
        {
            // Both stay -1 until the active list is searched. Only the list matching _IsUsingMySql
            // is used, and the other browser-file variable stays null.
            Int32 firstIndex = -1;
            Int32 lastIndex = -1;
            MySqlBrowserFile msbfL = null;
            SqlServerBrowserFile ssbfL = null;

            // Select items based on the Shift Key Action 
            if (_IsUsingMySql)
            {
                lastIndex = _MySqlBrowserFilesList.FindIndex(item => item.FileID == lastSelectedFileID);
                // The first item has nothing before it, so only that item is selected.
                if (lastIndex == 0)
                {
                    firstIndex = lastIndex;
                }
                else
                {
                    firstIndex = _MySqlBrowserFilesList.FindLastIndex(lastIndex - 1, lastIndex,
                                    item => item.IsSelected);
                    // No earlier selected item means only the clicked item is selected; otherwise
                    // the range starts one past the found item.
                    firstIndex = (firstIndex == -1) ? lastIndex : firstIndex + 1;
                }
                bool isOk = true;
                // Walks from the clicked item down, so the first iteration is always the clicked
                // item.
                for (Int32 i = lastIndex; i >= firstIndex; i--)
                {
                    Int64 currFileID = _MySqlBrowserFilesList[i].FileID;
                    if (!_MySqlBrowserFilesList[i].IsSelected)
                    {
                        if (isOk)
                        {
                            // The handler is detached around the assignment, so setting the
                            // thumb's IsSelected here does not run BrowserThumb_IsSelectedChanged
                            // for this programmatic change.
                            BrowserThumb currBrowserThumb
                                    = wpBrowserThumbs.Children.OfType<BrowserThumb>()
                                                            .First(bt => bt.MySqlBrowserFile.FileID == currFileID);
                            if (currBrowserThumb != null)
                            {
                                currBrowserThumb.IsSelectedPropertyChanged -= BrowserThumb_IsSelectedChanged;
                                currBrowserThumb.IsSelected = true;
                                currBrowserThumb.IsSelectedPropertyChanged += BrowserThumb_IsSelectedChanged;
                            }
                            else
                            {
                                // After one thumb is not found, no further thumbs are looked up,
                                // but the list items below are still marked selected.
                                isOk = false;
                            }
                        }
                        _MySqlBrowserFilesList[i].IsSelected = true;
                    }
                    // SelectedFileIDs holds no duplicates, and SelectedFilesCount grows only when
                    // an ID is actually added.
                    if (!_ThumbsListState.SelectedFileIDs.Contains(currFileID))
                    {
                        _ThumbsListState.SelectedFileIDs.Add(currFileID);
                        _ThumbsListState.SelectedFilesCount++;
                    }
                    // The clicked item becomes the last selected file and the item later handed to
                    // the panel builder.
                    if (i == lastIndex)
                    {
                        msbfL = _MySqlBrowserFilesList[i];
                        _ThumbsListState.LastSelectedFileID = currFileID;
                    }
                }
            }
            else
            {
                // SQL Server counterpart of the range selection above, using the same index
                // arithmetic.
                lastIndex = _SqlServerBrowserFilesList.FindIndex(item => item.FileID == lastSelectedFileID);
                if (lastIndex == 0)
                {
                    firstIndex = lastIndex;
                }
                else
                {
                    firstIndex = _SqlServerBrowserFilesList.FindLastIndex(lastIndex - 1, lastIndex,
                                    item => item.IsSelected);
                    firstIndex = (firstIndex == -1) ? lastIndex : firstIndex + 1;
                }
                // As above, one missing thumb stops further thumb lookups while the list items
                // keep being marked.
                bool isOk = true;
                for (Int32 i = lastIndex; i >= firstIndex; i--)
                {
                    Int64 currFileID = _SqlServerBrowserFilesList[i].FileID;
                    if (!_SqlServerBrowserFilesList[i].IsSelected)
                    {
                        if (isOk)
                        {
                            BrowserThumb currBrowserThumb
                                    = wpBrowserThumbs.Children.OfType<BrowserThumb>()
                                                            .First(bt => bt.SqlServerBrowserFile.FileID == currFileID);
                            if (currBrowserThumb != null)
                            {
                                currBrowserThumb.IsSelectedPropertyChanged -= BrowserThumb_IsSelectedChanged;
                                currBrowserThumb.IsSelected = true;
                                currBrowserThumb.IsSelectedPropertyChanged += BrowserThumb_IsSelectedChanged;
                            }
                            else
                            {
                                isOk = false;
                            }
                        }
                        _SqlServerBrowserFilesList[i].IsSelected = true;
                    }
                    if (!_ThumbsListState.SelectedFileIDs.Contains(currFileID))
                    {
                        _ThumbsListState.SelectedFileIDs.Add(currFileID);
                        _ThumbsListState.SelectedFilesCount++;
                    }
                    // The clicked item is recorded as the anchor for the next shift selection.
                    if (i == lastIndex)
                    {
                        ssbfL = _SqlServerBrowserFilesList[i];
                        _ThumbsListState.LastSelectedFileID = currFileID;
                    }
                }
            }
            // The selected-file panel is rebuilt only in EXPLORING mode, from the clicked item of
            // whichever backend is active.
            if (_OpenDialogMode == OPEN_DIALOG_MODE.EXPLORING)
            {
                if (_IsUsingMySql)
                {
                    CreateStackPanelForMySqlSelectedFiles(ref msbfL);
                }
                else
                {
                    CreateStackPanelForSqlServerSelectedFiles(ref ssbfL);
                }
            }
        }

        /// <summary>
        /// Adds one item to the selection by ID. Unlike the shift variant, it changes only the
        /// browser-file flag and the shared state, not the thumb control. The ID must exist in the
        /// active list, because Find returns null otherwise and IsSelected is then read from it.
        /// </summary>
        private void AddItemInSelectedThumbsList(Int64 lastSelectedFileID)
        {
            MySqlBrowserFile msbfL = null;
            SqlServerBrowserFile ssbfL = null;
            if (_IsUsingMySql)
            {
                msbfL = _MySqlBrowserFilesList.Find(item => item.FileID == lastSelectedFileID);
                if (!msbfL.IsSelected)
                {
                    msbfL.IsSelected = true;
                }
                // Recorded as the anchor even if the item was already selected, so a following
                // shift selection starts from it.
                _ThumbsListState.LastSelectedFileID = lastSelectedFileID;
            }
            else
            {
                ssbfL = _SqlServerBrowserFilesList.Find(item => item.FileID == lastSelectedFileID);
                if (!ssbfL.IsSelected)
                {
                    ssbfL.IsSelected = true;
                }
                _ThumbsListState.LastSelectedFileID = lastSelectedFileID;
            }
            // Duplicate-free add: selecting an already listed ID leaves SelectedFilesCount
            // unchanged.
            if (!_ThumbsListState.SelectedFileIDs.Contains(lastSelectedFileID))
            {
                _ThumbsListState.SelectedFileIDs.Add(lastSelectedFileID);
                _ThumbsListState.SelectedFilesCount++;
            }
            // As with the range selection, the panel is rebuilt only in EXPLORING mode.
            if (_OpenDialogMode == OPEN_DIALOG_MODE.EXPLORING)
            {
                if (_IsUsingMySql)
                {
                    CreateStackPanelForMySqlSelectedFiles(ref msbfL);
                }
                else
                {
                    CreateStackPanelForSqlServerSelectedFiles(ref ssbfL);
                }
            }
        }

        #endregion
    }


}
