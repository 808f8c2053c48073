/*
 * Manages the archive page's selected-file state, its category search panels, folder-rename path
 * updates, configuration import and the device setup used by the embroidery engine. Removing a
 * thumbnail from the selection updates the file's IsSelected flag and the shared _ThumbsListState,
 * picks a new last-selected file, and then rebuilds the drag preview stack in main-archive mode.
 * Most operations branch on _IsUsingMySql or on the current server's ServerType and repeat the
 * same logic for the MySql and SQL Server entity and browser-file types. InitializeDevices is
 * static: it builds the control panel and an EmbrRequest and stores that request on both entity
 * types, and DisposeAll later closes it through CloseIstances.
 */
#region Imported Namespaces
using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Collections.Generic;

using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data.SqlClient;
using System.Windows.Media;
using Archive_SelriRa;
using BellarioMultiLanguages;
using MySql.Data.MySqlClient;
using System.Management;
#endregion

namespace ArchiveWpf
{
    #region Partial Class ArchivePage
    public partial class ArchivePage : Page
    {
        #region Methods
        #region Private

        #region MOUSE (CLICKS, DRAGS, ...)

        /// <summary>
        /// Removes the thumbnail with the specified file identifier from the selected thumbnails list
        /// </summary>
        private void RemoveItemFromSelectedThumbsList(long fileID)
        {
            // Only one of these two is filled, depending on _IsUsingMySql; both stay null when the
            // selection becomes empty, which makes the stack-panel builder clear the preview and
            // return.
            MySqlBrowserFile lastMySqlSelectedFile = null;
            SqlServerBrowserFile lastSqlServerSelectedFile = null;

            #region Unselect File

            // Find is dereferenced directly, so fileID must exist in the active browser file list
            // or this line throws.
            if (_IsUsingMySql)
            {
                _MySqlBrowserFilesList.Find(item => item.FileID == fileID).IsSelected = false;
            }

            else
            {
                _SqlServerBrowserFilesList.Find(item => item.FileID == fileID).IsSelected = false;
            }

            #endregion

            #region Remove File from selected Thumbs list

            // The count is decremented only when the ID was actually in the list, so removing an
            // ID twice leaves SelectedFilesCount unchanged.
            if (_ThumbsListState.SelectedFileIDs.Contains(fileID))
            {
                _ThumbsListState.SelectedFileIDs.Remove(fileID);

                _ThumbsListState.SelectedFilesCount--;
            }

            #endregion

            // -1 marks "no last selected file"; in this case no replacement is looked up and the
            // preview stack is emptied below.
            if (_ThumbsListState.SelectedFilesCount == 0)
            {
                _ThumbsListState.LastSelectedFileID = -1;
            }

            else
            {
                if (_IsUsingMySql)
                {
                    // If the removed file was the last-selected one, the first file still flagged
                    // IsSelected in list order becomes the new last-selected file; otherwise the
                    // existing last-selected file is looked up again so it can be passed to the
                    // preview builder.
                    if (_ThumbsListState.LastSelectedFileID == fileID)
                    {
                        lastMySqlSelectedFile = _MySqlBrowserFilesList.Find(item => item.IsSelected);
                    }

                    else
                    {
                        // The ID is copied into a local before the lambda so the predicate does
                        // not read the shared state field.
                        long lastSelectedFileID = _ThumbsListState.LastSelectedFileID;

                        lastMySqlSelectedFile = _MySqlBrowserFilesList.Find(item => item.FileID == lastSelectedFileID);
                    }

                    // With SelectedFilesCount above zero, at least one file is expected to still
                    // have IsSelected set; the Find result is dereferenced without a null check.
                    _ThumbsListState.LastSelectedFileID = lastMySqlSelectedFile.FileID;

                }

                else
                {
                    if (_ThumbsListState.LastSelectedFileID == fileID)
                    {
                        lastSqlServerSelectedFile = _SqlServerBrowserFilesList.Find(item => item.IsSelected);
                    }

                    else
                    {
                        long lastSelectedFileID = _ThumbsListState.LastSelectedFileID;

                        lastSqlServerSelectedFile = _SqlServerBrowserFilesList.Find(item => item.FileID == lastSelectedFileID);
                    }

                    _ThumbsListState.LastSelectedFileID = lastSqlServerSelectedFile.FileID;
                }
            }

            // The preview stack of selected thumbnails is only rebuilt in main-archive mode; other
            // dialog modes only update the selection state.
            if (_OpenDialogMode == OPEN_DIALOG_MODE.MAIN_ARCHIVE)
            {
                if (_IsUsingMySql)
                {
                    CreateStackPanelForMySqlSelectedFiles(ref lastMySqlSelectedFile);
                }

                else
                {
                    CreateStackPanelForSqlServerSelectedFiles(ref lastSqlServerSelectedFile);
                }
            }
        }

        /// <summary>
        /// Creates the selected files stack panel for MySql
        /// </summary>
        private void CreateStackPanelForMySqlSelectedFiles(ref MySqlBrowserFile lastBrowserFile)
        {
            // The panel is cleared first, so a null lastBrowserFile leaves the preview empty
            // rather than showing stale thumbnails.
            spSelectedThumbs.Children.Clear();

            if (lastBrowserFile == null)
            {
                return;
            }

            // Offsets are negative fractions of the thumbnail size. With ThumbWidth 100 and
            // ThumbHeight 120, offsetX = -97 and offsetY = -3.6, so neighbouring thumbs overlap
            // almost completely and each later one is shifted up by 3.6 units.
            double offsetX = -(double)_ThumbsProps.ThumbWidth * 0.97d;
            double offsetY = -(double)_ThumbsProps.ThumbHeight * 0.03d;

            // At most four thumbnails are drawn, however many files are selected; for example 10
            // selected files give itemsCount 4 and 2 selected files give 2.
            int itemsCount = Math.Min(4, _ThumbsListState.SelectedFilesCount);

            #region Stack Panel Thumbnails Cycle

            for (int k = 0; k < itemsCount; k++)
            {
                WpfControls.BrowserThumb thmb = null;

                #region Thumbnail Creation

                // Only the final iteration builds a thumb bound to the real file, with its info
                // and image refreshed; the earlier ones are blank placeholder thumbs that suggest
                // a pile.
                if (k == itemsCount - 1)
                {
                    thmb = new WpfControls.BrowserThumb(ref lastBrowserFile, ref _ThumbsProps);

                    thmb.RefreshInfoControls();
                    thmb.RefreshImage(_ThumbsProps.IsGenericThumbnail, false);
                }

                else
                {
                    thmb = new WpfControls.BrowserThumb(ref _ThumbsProps);
                }

                #endregion

                // Disabled so the preview thumbs do not react to input; the selected border style
                // is taken from the thumb's own resources.
                thmb.IsEnabled = false;

                Style brdStyle = (Style)thmb.Resources["SelectedBorderStyle"];
                thmb.brdMain.Style = brdStyle;

                #region Style Creation

                Style style = new Style();

                // Margin is (left 0, top offsetY*k, right offsetX, bottom -offsetY*k). With
                // offsetY -3.6: k=0 gives top 0, k=1 gives top -3.6 and bottom 3.6, k=2 gives top
                // -7.2 and bottom 7.2, so each thumb moves up while keeping the same overall
                // height.
                Thickness th = new Thickness(0, offsetY * k, offsetX, -offsetY * k);

                style.Setters.Add(new Setter(WpfControls.BrowserThumb.MarginProperty, th));

                thmb.Style = style;

                #endregion

                // Inserting at index 0 puts later thumbs first among the children, while the
                // z-index of k keeps the later thumbs, and so the real file's thumb, on top.
                spSelectedThumbs.Children.Insert(0, thmb);
                Panel.SetZIndex(thmb, k);

                #region rectangle (copy/cut)

                if (k == itemsCount - 1)
                {
                    // When neither Ctrl key is held, the label uses the "ArchivePage_Cutting"
                    // resource; with either Ctrl key down it uses "ArchivePage_Copying". Both show
                    // the full SelectedFilesCount, not the capped itemsCount.
                    bool isCopying = !(Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl));

                    if (isCopying)
                    {
                        lblCopyCut.Content = _LanguageManager.GetStringResource("ArchivePage_Cutting")
                            + " " + _ThumbsListState.SelectedFilesCount.ToString()
                            + " " + _LanguageManager.GetStringResource("ArchivePage_Files");
                    }

                    else
                    {
                        lblCopyCut.Content = _LanguageManager.GetStringResource("ArchivePage_Copying")
                            + " " + _ThumbsListState.SelectedFilesCount.ToString()
                            + " " + _LanguageManager.GetStringResource("ArchivePage_Files");
                    }

                    // itemsCount is one above the highest thumb z-index (itemsCount - 1), so the
                    // copy/cut border draws over every preview thumb.
                    Panel.SetZIndex(brdCopyCut, itemsCount);
                }

                #endregion
            }

            #endregion
        }

        /// <summary>
        /// Creates the selected files stack panel for SqlServer
        /// </summary>
        private void CreateStackPanelForSqlServerSelectedFiles(ref SqlServerBrowserFile lastBrowserFile)
        {
            // Mirrors CreateStackPanelForMySqlSelectedFiles step for step, but binds the top thumb
            // to a SqlServerBrowserFile; changes to the layout maths or label text need to be made
            // in both methods.
            spSelectedThumbs.Children.Clear();

            if (lastBrowserFile == null)
            {
                return;
            }

            double offsetX = -(double)_ThumbsProps.ThumbWidth * 0.97d;
            double offsetY = -(double)_ThumbsProps.ThumbHeight * 0.03d;

            // Same cap of four preview thumbs as the MySql variant.
            int itemsCount = Math.Min(4, _ThumbsListState.SelectedFilesCount);

            #region Stack Panel Thumbnails Cycle

            for (int k = 0; k < itemsCount; k++)
            {
                WpfControls.BrowserThumb thmb = null;

                #region Thumbnail Creation

                if (k == itemsCount - 1)
                {
                    thmb = new WpfControls.BrowserThumb(ref lastBrowserFile, ref _ThumbsProps);

                    thmb.RefreshInfoControls();
                    thmb.RefreshImage(_ThumbsProps.IsGenericThumbnail, false);
                }

                else
                {
                    thmb = new WpfControls.BrowserThumb(ref _ThumbsProps);
                }

                #endregion

                thmb.IsEnabled = false;

                Style brdStyle = (Style)thmb.Resources["SelectedBorderStyle"];
                thmb.brdMain.Style = brdStyle;

                #region Style Creation

                Style style = new Style();

                Thickness th = new Thickness(0, offsetY * k, offsetX, -offsetY * k);

                style.Setters.Add(new Setter(WpfControls.BrowserThumb.MarginProperty, th));

                thmb.Style = style;

                #endregion

                spSelectedThumbs.Children.Insert(0, thmb);
                Panel.SetZIndex(thmb, k);

                #region rectangle (copy/cut)

                if (k == itemsCount - 1)
                {
                    bool isCopying = !(Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl));

                    if (isCopying)
                    {
                        lblCopyCut.Content = _LanguageManager.GetStringResource("ArchivePage_Cutting")
                            + " " + _ThumbsListState.SelectedFilesCount.ToString()
                            + " " + _LanguageManager.GetStringResource("ArchivePage_Files");
                    }

                    else
                    {
                        lblCopyCut.Content = _LanguageManager.GetStringResource("ArchivePage_Copying")
                            + " " + _ThumbsListState.SelectedFilesCount.ToString()
                            + " " + _LanguageManager.GetStringResource("ArchivePage_Files");
                    }

                    Panel.SetZIndex(brdCopyCut, itemsCount);
                }

                #endregion
            }

            #endregion
        }
        #endregion

        #region LOAD (DIRECTORIES, FILES, CATEGORIES)
        /// <summary>
        /// Searches the by selected categories
        /// </summary>
        private void SearchByCategories(bool isReloadingCategories = true, bool isReloadingThumbsList = true)
        {
            #region Load Study Categories if enabled

            // With no running application, for example during shutdown, nothing is done, including
            // neither the thumbs reload nor the reset of _IsChangedFileCategories.
            if (Application.Current == null)
            {
                return;
            }

            if ((Application.Current as App).IsKeySearchEnabled)
            {
                // The handler is detached while the search tab is selected from code, so this
                // selection does not run tcCategories_SelectionChanged; it is reattached right
                // after.
                tcCategories.SelectionChanged -= tcCategories_SelectionChanged;

                tiCategoriesSearch.IsSelected = true;

                tiCategoriesInfo.Visibility = System.Windows.Visibility.Collapsed;

                tcCategories.SelectionChanged += tcCategories_SelectionChanged;

                // Callers can pass false to keep the loaded search categories and only refresh the
                // count label and the thumbs list.
                if (isReloadingCategories)
                {
                    tvCategories.LoadSearchCategories();
                }

                // A null SearchCategoriesIDList counts as zero categories in the label.
                long searchedCategoriesCount = 0;

                if (tvCategories.SearchCategoriesIDList != null)
                {
                    searchedCategoriesCount = tvCategories.SearchCategoriesIDList.Count;
                }

                txtSelectedCategories.Text = _LanguageManager.GetStringResource("ArchivePage_Categories")
                    + " " + searchedCategoriesCount.ToString();

            }


            #endregion

            // The thumbs list reload runs whether or not key search is enabled.
            if (isReloadingThumbsList)
            {
                LoadThumbsList(THUMBSLIST_SHOW_TYPE.FULL_OPTIMIZED);
            }

            // Reset on every path past the application check, even when neither reload is
            // requested.
            _IsChangedFileCategories = false;
        }

        /// <summary>
        /// Searches the last selected file categories
        /// </summary>
        private void SearchLastSelectedFileCategories()
        {
            #region Load Last Study Categories if enabled

            if (Application.Current == null)
            {
                return;
            }

            if ((Application.Current as App).IsKeySearchEnabled)
            {
                // Same detach-and-reattach pattern as in SearchByCategories, so switching to the
                // info tab from code does not run the selection-changed handler.
                tcCategories.SelectionChanged -= tcCategories_SelectionChanged;

                tiCategoriesInfo.Visibility = System.Windows.Visibility.Visible;
                tiCategoriesInfo.IsSelected = true;

                tcCategories.SelectionChanged += tcCategories_SelectionChanged;

                if (!_SvrCredentialsList.IsNullCurrentServer())
                {
                    _SvrCredentialsList.GetCurrentServer();
                }

                string fileName = string.Empty;

                // LastSelectedFileID must match an entry in the active list, because the Find
                // result is dereferenced directly; with -1 (no selection) this throws.
                if (_IsUsingMySql)
                {
                    fileName = _MySqlBrowserFilesList.Find(item => item.FileID == _ThumbsListState.LastSelectedFileID).FileName;
                }

                else
                {
                    fileName = _SqlServerBrowserFilesList.Find(item => item.FileID == _ThumbsListState.LastSelectedFileID).FileName;
                }

                txtLastSelectedFileName.Text = fileName;

                // The category tree is loaded for the last-selected file ID, the same file whose
                // name is shown above.
                tvCategories.LoadFileCategories(_ThumbsListState.LastSelectedFileID);
            }

            #endregion
        }
        #endregion

        #region RENAME

        /// <summary>
        /// Imports the configuration table from secondary data base
        /// </summary>
        /// <param name="currServer">The secondary server credentials.</param>
        /// <param name="dataTable">The configuration table from secondary db</param>
        /// <returns>True if the import process succeeded</returns>
        private bool ImportConfigurationTable(ServerCredentials currServer, DataTable dataTable)
        {
            // Starts true and becomes false on the first failure; the row loop ends at the first
            // failed SQL Server or MySql update.
            bool ret = true;

            // One connection string is used for every row, but a new connection is opened and
            // closed for each row.
            string connectionString = currServer.GetConnectionString();

            // Each row must contain "strDescription" and "strValue" columns; they are written as
            // ConfigValue to the Configuration row whose Description matches. Rows without a
            // matching Description update nothing and still count as success.
            foreach (DataRow dr in dataTable.Rows)
            {
                try
                {
                    #region SQLServer

                    if (currServer.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                    {
                        // Parameterised command, so description and value text are passed as
                        // parameters rather than spliced into the SQL.
                        string strCommand = "UPDATE Configuration SET ConfigValue = @ConfigValue WHERE Description = @Description";

                        using (SqlConnection con = new SqlConnection(connectionString))
                        {
                            try
                            {
                                con.Open();

                                using (SqlCommand cmd = new SqlCommand(strCommand, con))
                                {
                                    cmd.Parameters.Add("@Description", SqlDbType.NVarChar);
                                    cmd.Parameters["@Description"].Value = dr["strDescription"].ToString();

                                    cmd.Parameters.Add("@ConfigValue", SqlDbType.NVarChar);
                                    cmd.Parameters["@ConfigValue"].Value = dr["strValue"].ToString();

                                    cmd.ExecuteNonQuery();
                                }

                            }

                            catch (SqlException)
                            {
                                // Both catch blocks only record failure; the connection is still
                                // closed in finally and the loop then stops below.
                                ret = false;
                            }

                            catch (Exception)
                            {
                                ret = false;
                            }

                            finally
                            {
                                con.Close();
                            }
                        }

                        if (!ret)
                        {
                            break;
                        }
                    }
                    #endregion

                    #region MySql

                    else if (currServer.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                    {
                        // The MySql branch targets the lower-case "configuration" table name with
                        // the same parameterised update.
                        string strCommand = "UPDATE configuration SET ConfigValue = @ConfigValue WHERE Description = @Description";

                        using (MySqlConnection con = new MySqlConnection(connectionString))
                        {
                            try
                            {
                                con.Open();

                                using (MySqlCommand cmd = new MySqlCommand(strCommand, con))
                                {
                                    cmd.Parameters.Add("@Description", MySqlDbType.VarChar);
                                    cmd.Parameters["@Description"].Value = dr["strDescription"].ToString();

                                    cmd.Parameters.Add("@ConfigValue", MySqlDbType.VarChar);
                                    cmd.Parameters["@ConfigValue"].Value = dr["strValue"].ToString();

                                    cmd.ExecuteNonQuery();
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
                                con.Close();
                            }
                        }

                        if (!ret)
                        {
                            break;
                        }
                    }
                    #endregion

                    else
                    {
                        // For any other server type the result becomes false but the loop
                        // continues over the remaining rows, each of which also fails.
                        ret = false;
                    }
                }

                catch (Exception)
                {
                    // Anything thrown outside the inner try blocks, such as a missing column in
                    // the row, ends the import with false.
                    ret = false;

                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Changes the database file paths for the changed folder name/path
        /// </summary>
        private bool ChangeDatabaseFilePathsAfterFolderRename(string oldRealFolderPath, string newRealFolderPath)
        {
            // Returns false without touching the database when there is no current server root
            // path or when _ThumbsProps.FolderPath is empty.
            bool ret = true;

            string databaseRealRootPath = string.Empty;

            if (!_SvrCredentialsList.IsNullCurrentServer())
            {
                databaseRealRootPath = _SvrCredentialsList.GetCurrentDatabaseRealRootPath();
            }

            ret = (!string.IsNullOrEmpty(_ThumbsProps.FolderPath) && !string.IsNullOrEmpty(databaseRealRootPath));

            if (ret)
            {
                // The entity connection string and the current server are read again here after
                // the precondition check.
                string entityConnectionString = _SvrCredentialsList.GetCurrentModelConnectionString();

                ServerCredentials currServer = _SvrCredentialsList.GetCurrentServer();

                try
                {
                    #region SQLServer

                    if (currServer.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                    {
                        var selriRaEntities = new SqlServer.dboSqlServerEntities(entityConnectionString);

                        // If the database cannot be reached, ret becomes false and the context is
                        // disposed without any query.
                        ret = selriRaEntities.Database.Exists();

                        if (ret)
                        {
                            // The filter selects files whose root-joined path starts with the old
                            // folder plus a backslash, compared in lower case. The backslash stops
                            // a rename of "C:\Arch\A" from matching files under "C:\Arch\AB".
                            var selriRaFiles = selriRaEntities.SelriRaFiles.Where(
    selriRaFile => (databaseRealRootPath + selriRaFile.FilePath).ToLower().StartsWith((oldRealFolderPath + @"\").ToLower()));

                            bool anyFileChanged = false;

                            foreach (SqlServer.SelriRaFiles selriRaFile in selriRaFiles)
                            {
                                string oldRealFilePath = databaseRealRootPath + selriRaFile.FilePath;

                                // The same prefix test is repeated on each loaded row, so only
                                // matching files are rewritten.
                                if (oldRealFilePath.ToLower().StartsWith((oldRealFolderPath + @"\").ToLower()))
                                {
                                    // Example: root "C:\Arch", stored FilePath "\A\x.pes", old
                                    // folder "C:\Arch\A", new folder "C:\Arch\B". The old real
                                    // path is "C:\Arch\A\x.pes", the new real path is
                                    // "C:\Arch\B\x.pes", and the stored path becomes "\B\x.pes"
                                    // once the root length is cut off. This requires the new
                                    // folder to lie under the same root.
                                    string newRealFilePath = newRealFolderPath + oldRealFilePath.Substring(oldRealFolderPath.Length);
                                    string newFilePath = newRealFilePath.Substring(databaseRealRootPath.Length);

                                    selriRaFile.FilePath = newFilePath;

                                    anyFileChanged = true;
                                }
                            }

                            // SaveChanges runs once for all edited rows and only if at least one
                            // path changed, so a rename with no matching files makes no write and
                            // returns true.
                            if (anyFileChanged)
                            {
                                try
                                {
                                    selriRaEntities.SaveChanges();
                                }

                                catch (Exception)
                                {
                                    ret = false;
                                }
                            }
                        }

                        // The context is disposed after the save or after a failed existence
                        // check; if an exception escapes earlier, the outer catch returns false.
                        selriRaEntities.Dispose();
                    }
                    #endregion

                    #region MySql

                    else if (currServer.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                    {
                        // Same algorithm as the SQL Server branch, using the MySql context and its
                        // selrirafiles set.
                        var selriRaEntities = new MySql.dboMySqlEntities(entityConnectionString);

                        ret = selriRaEntities.Database.Exists();

                        if (ret)
                        {
                            var selriRaFiles = selriRaEntities.selrirafiles.Where(
    selriRaFile => (databaseRealRootPath + selriRaFile.FilePath).ToLower().StartsWith((oldRealFolderPath + @"\").ToLower()));

                            bool anyFileChanged = false;

                            foreach (MySql.selrirafiles selriRaFile in selriRaFiles)
                            {
                                string oldRealFilePath = databaseRealRootPath + selriRaFile.FilePath;

                                if (oldRealFilePath.ToLower().StartsWith((oldRealFolderPath + @"\").ToLower()))
                                {
                                    string newRealFilePath = newRealFolderPath + oldRealFilePath.Substring(oldRealFolderPath.Length);
                                    string newFilePath = newRealFilePath.Substring(databaseRealRootPath.Length);

                                    selriRaFile.FilePath = newFilePath;

                                    anyFileChanged = true;
                                }
                            }

                            if (anyFileChanged)
                            {
                                try
                                {
                                    selriRaEntities.SaveChanges();
                                }

                                catch (Exception)
                                {
                                    ret = false;
                                }
                            }
                        }

                        selriRaEntities.Dispose();
                    }
                    #endregion

                    else
                    {
                        // Server types other than SQL Server and MySql cannot be updated and
                        // return false.
                        ret = false;
                    }
                }

                catch (Exception)
                {
                    ret = false;
                }
            }

            return ret;
        }

        /// <summary>
        /// Gets the file paths of the opened files, and shows a warning message if some files selected are opened
        /// </summary>
        /// <returns>List of non-opened files real paths</returns>
        private List<string> GetOpenFilesListWithWarningMessage()
        {
            // ret tracks whether the operation can go on; once it is false the returned list is
            // cleared, so callers get an empty list on every failure or cancel.
            bool ret = true;

            List<long> fileIDs = new List<long>();
            List<string> fileLocalPaths = new List<string>();
            List<string> lockedFilesList = new List<string>();

            string databaseRealRootPath = _SvrCredentialsList.GetCurrentDatabaseRealRootPath();

            // The real paths of the selected files are fetched by property name; a null result
            // ends the method with the warning message and an empty list.
            List<string> selectedRealPathFileNames = GetSelectedBrowserFiles<string>("RealFilePath");

            ret = (selectedRealPathFileNames != null);

            if (ret)
            {
                List<bool> selectedIsLockedFileNames = new List<bool>();

                // Lock flags are only read for database sources; for other sources every selected
                // file is kept.
                if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
                {
                    selectedIsLockedFileNames = GetSelectedBrowserFiles<bool>("IsLocked");

                    ret = (selectedIsLockedFileNames != null);
                }

                if (ret)
                {
                    // Entries are paired by index, so the lists from GetSelectedBrowserFiles need
                    // at least SelectedFilesCount entries in the same order as SelectedFileIDs.
                    for (int k = 0; k < _ThumbsListState.SelectedFilesCount; k++)
                    {
                        long fileID = _ThumbsListState.SelectedFileIDs[k];

                        string realFilePath = selectedRealPathFileNames[k];

                        // Despite its name, this local means "include the file": it stays true
                        // unless a database file's IsLocked flag is set.
                        bool isLocked = true;

                        if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
                        {
                            // A file whose IsLocked flag is true is left out of the result and its
                            // file name is collected for the warning.
                            if (selectedIsLockedFileNames[k])
                            {
                                string fileName = Path.GetFileName(realFilePath);

                                lockedFilesList.Add(fileName);

                                isLocked = false;
                            }
                        }

                        if (isLocked)
                        {
                            fileIDs.Add(fileID);
                            fileLocalPaths.Add(realFilePath);
                        }
                    }
                }
            }

            if (ret)
            {
                // An empty result, for example when every selected database file is flagged
                // locked, leads to the "all files locked" stop message.
                ret = fileLocalPaths.Count > 0;
            }

            if (!ret)
            {
                MessageBox.Show(_LanguageManager.GetStringResource("ArchivePage_AllFilesLocked"),
                    _LanguageManager.GetStringResource("ArchivePage_Warning"), MessageBoxButton.OK, MessageBoxImage.Stop);
            }

            if (ret)
            {
                if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
                {
                    // When only some files were excluded, their names are listed comma-separated,
                    // e.g. "a.pes, b.pes", and the user chooses whether to go on with the rest.
                    if (lockedFilesList.Count > 0)
                    {
                        string message = _LanguageManager.GetStringResource("ArchivePage_SomeFilesLocked");
                        message += Environment.NewLine;

                        for (int k = 0; k < lockedFilesList.Count; k++)
                        {
                            string lockedFileName = lockedFilesList[k];

                            if (k == lockedFilesList.Count - 1)
                            {
                                message += lockedFileName;
                            }

                            else
                            {
                                message += lockedFileName + ", ";
                            }
                        }

                        MessageBoxResult box_res = MessageBox.Show(message, _LanguageManager.GetStringResource("ArchivePage_Warning"),
                            MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);

                        // No is the default button, and any answer other than Yes clears the
                        // result.
                        ret = box_res == MessageBoxResult.Yes;
                    }
                }
            }

            if (ret)
            {
                if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
                {
                    // Each file being returned gets its visible thumbnail marked IsLocked; this
                    // only applies to database sources.
                    foreach (long fileID in fileIDs)
                    {
                        try
                        {
                            WpfControls.BrowserThumb thmb;

                            if (_IsUsingMySql)
                            {
                                // First throws when no thumb in the wrap panel has this file ID;
                                // the empty catch skips that file and moves on to the next ID.
                                thmb = wpBrowserThumbs.Children.OfType<WpfControls.BrowserThumb>().Where(
                                    bt => bt.MySqlBrowserFile.FileID == fileID).First();
                            }

                            else
                            {
                                thmb = wpBrowserThumbs.Children.OfType<WpfControls.BrowserThumb>().Where(
                                    bt => bt.SqlServerBrowserFile.FileID == fileID).First();
                            }

                            if (thmb != null)
                            {
                                thmb.IsLocked = true;
                            }
                        }

                        catch (Exception)
                        {

                        }
                    }
                }
            }

            else
            {
                // Clearing here makes the method return an empty list after a failure, a stop
                // message or a No answer.
                fileIDs.Clear();
                fileLocalPaths.Clear();
            }

            return fileLocalPaths;
        }
        #endregion

        #region ENABLE FILTERS

        /// <summary>
        /// Gets the if the main source is mySql database
        /// </summary>
        private bool GetIsUsingMySql()
        {
            // Returns false for non-database sources and when no current server is set, so only a
            // database source whose current server is MySql gives true.
            bool isUsingMySql = false;

            if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
            {
                ServerCredentials currServer = _SvrCredentialsList.GetCurrentServer();

                if (currServer != null)
                {
                    isUsingMySql = currServer.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL;
                }
            }

            return isUsingMySql;
        }

        /// <summary>
        /// Determines whether the only enabled filter is the embroidery one.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if only embroidery filter is enabled; otherwise, <c>false</c>.
        /// </returns>
        private bool IsOnlyEmbroideryFilterEnabled()
        {
            // The check is a case-insensitive substring search over the filter string: true only
            // when none of the listed patterns appears. For example "*.pes;*.dst" gives true,
            // while "*.pes;*.PNG" or "*.*" gives false. Because it matches substrings, "*.tiff" is
            // also caught by the "*.tif" test.
            bool isEmbroideryFilterOnly = (
                !_ThumbsProps.Filters.ToLower().Contains("*.*")
                && !_ThumbsProps.Filters.ToLower().Contains("*.bmp")
                && !_ThumbsProps.Filters.ToLower().Contains("*.jpg")
                && !_ThumbsProps.Filters.ToLower().Contains("*.jpeg")
                && !_ThumbsProps.Filters.ToLower().Contains("*.gif")
                && !_ThumbsProps.Filters.ToLower().Contains("*.png")
                && !_ThumbsProps.Filters.ToLower().Contains("*.tif")
                && !_ThumbsProps.Filters.ToLower().Contains("*.tiff")
                && !_ThumbsProps.Filters.ToLower().Contains("*.pcx")
                && !_ThumbsProps.Filters.ToLower().Contains("*.ai")
                && !_ThumbsProps.Filters.ToLower().Contains("*.cu7")
                && !_ThumbsProps.Filters.ToLower().Contains("*.dwg")
                && !_ThumbsProps.Filters.ToLower().Contains("*.dxf")
                && !_ThumbsProps.Filters.ToLower().Contains("*.emf")
                && !_ThumbsProps.Filters.ToLower().Contains("*.eps")
                && !_ThumbsProps.Filters.ToLower().Contains("*.fcs")
                && !_ThumbsProps.Filters.ToLower().Contains("*.plt")
                && !_ThumbsProps.Filters.ToLower().Contains("*.tgl")
                && !_ThumbsProps.Filters.ToLower().Contains("*.wmf")
               );

            return isEmbroideryFilterOnly;
        }
        #endregion

        /// <summary>
        /// Retrieves the visual tree parent node of the specified type by walking up the tree
        /// </summary>
        private static T FindAncestor<T>(DependencyObject current) where T : DependencyObject
        {
            // Starts with current itself, so an element that is already of type T is returned.
            // Otherwise it walks up through VisualTreeHelper parents until it finds a T or reaches
            // the root and returns null.
            do
            {
                if (current is T)
                {
                    return ((T)current);
                }

                // VisualTreeHelper.GetParent only follows visual parents, so the walk can end
                // early for elements that are not in the visual tree.
                current = VisualTreeHelper.GetParent(current);
            }

            while (current != null);

            return null;
        }
        #endregion

        #region Protected
        #region Public
        #region Instance

        #region Dispose

        /// <summary>
        /// Disposes the unManaged memory (DLL classes, ecc..)
        /// </summary>
        public void Dispose_UnManaged()
        {
            // The field is set to null after disposing, so a second call does nothing.
            if (m_ControlPanel != null)
            {
                m_ControlPanel.Dispose();

                m_ControlPanel = null;
            }
        }

        /// <summary>
        /// Disposes of the archive all watchers and threads.
        /// </summary>
        public void DisposeAll()
        {
            // Toolbar locations are saved first, before the control panel is disposed and the
            // threads are stopped.
            SaveToolbarLocations();

            Dispose_UnManaged();

            #region Main Archive

            // Main-archive mode stops all threads, while the open/save dialog modes stop only the
            // thumbnail threads.
            if (_OpenDialogMode == OPEN_DIALOG_MODE.MAIN_ARCHIVE)
            {
                StopAllThreads();
            }

            #endregion

            #region Open/Save Embroidery Dialog

            else
            {
                StopThumbsThreads();
            }

            #endregion

            #region Main Archive

            // Server credentials are written to the data file only in main-archive mode.
            if (_OpenDialogMode == OPEN_DIALOG_MODE.MAIN_ARCHIVE)
            {
                _SvrCredentialsList.SaveServersToDataFile();
            }

            #endregion

            // Closes the EmbrRequest instances that InitializeDevices stored on both entity types.
            MySql.selrirafiles.SelriRaFileReq.CloseIstances();
            SqlServer.SelriRaFiles.SelriRaFileReq.CloseIstances();
        }

        #endregion

        /// <summary>
        /// Shows the control panel window
        /// </summary>
        public bool ShowControlPanel()
        {
            // Returns the result of Create when a control panel exists; when none exists it shows
            // the missing-data message and still returns true.
            bool ret = true;

            if (m_ControlPanel != null)
            {
                ret = m_ControlPanel.Create();
            }

            else
            {
                MessageBox.Show(_LanguageManager.GetStringResource("ArchivePage_DATAMissing"));
            }

            return ret;
        }

        #endregion

        #region Static

        /// <summary>
        /// Initializes the devices that are needed to the Load Embroidery Window
        /// </summary>
        /// <param name="CodeManagerInit">if set to <c>true</c>, Codemanager is initialized.</param>
        /// <param name="CPanel">Devices Control Panel</param>
        /// <param name="EmbrReq">Request for Embroidery Engine</param>
        /// <returns>True if all the data files were found and the devices were initialized</returns>
        public static bool InitializeDevices(bool CodeManagerInit, ref IODevicesControlPanel_Managed CPanel, ref EmbroideryRequest.EmbrRequest EmbrReq, DeviceOption_Archive DevicesOption = null)
        {
            // Static, so the control panel and the request are returned through ref parameters,
            // and m_CodeManager is a field shared by every page.
            bool ret = true;

            string DataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            // All three data files are resolved under the current user's roaming application-data
            // folder.
            string DatabaseDevicesFile = DataPath + "\\SelriRa\\Config\\SelriRa_Devices.mdb";
            string DatabaseConfigFile = DataPath + "\\SelriRa\\Millennium\\Config\\AES_DatiConfigurazione.mdb";
            string ThreadsFile = DataPath + "\\SelriRa\\Config\\Filati.mdb";

            // The files are checked in order (devices, configuration, threads); only the first
            // missing one is reported and nothing is initialised.
            if (File.Exists(DatabaseDevicesFile) == false)
            {
                MessageBox.Show((string)(App.FindResource("ArchivePage_DevicesDATAmissing")));

                ret = false;
            }

            else if (File.Exists(DatabaseConfigFile) == false)
            {
                MessageBox.Show((string)(App.FindResource("ArchivePage_ConfigDATAmissing")));

                ret = false;
            }

            else if (File.Exists(ThreadsFile) == false)
            {
                MessageBox.Show((string)(App.FindResource("ArchivePage_ThreadsDATAmissing")));

                ret = false;
            }

            else
            {
                // The code manager is built only on request; the same flag is also passed to the
                // control panel constructor below.
                if (CodeManagerInit)
                {
                    m_CodeManager = new CodeManager_Managed_.CodeManager_Managed(DatabaseDevicesFile);
                }

                // The option manager is built for every call, since both the default device
                // options and the embroidery request use it.
                OptionManager_Managed Options = new OptionManager_Managed((byte)EmbrCommonLibrary.APPLICATIONPATH.ARCHIVEFROST, (byte)EmbrCommonLibrary.APPLICATIONOPTION.GRAPH);

                DeviceOption Dopt = null;

                // A caller-supplied DevicesOption takes precedence; otherwise a
                // DeviceOption_Archive is built from the new option manager.
                if (DevicesOption == null)
                {
                    Dopt = new DeviceOption_Archive(Options);
                }

                else
                {
                    Dopt = DevicesOption;
                }

                // A registry value that begins with a backslash is treated as relative and
                // prefixed with DataPath and FolderConfigFocus. Other values are used as they are,
                // and a missing value stays null and is passed on as null.
                string DataLasersTable = (string)Microsoft.Win32.Registry.GetValue(RegKeyFocus, "DataLasersTablePath", null);

                if (DataLasersTable != null && DataLasersTable[0] == '\\')
                {
                    DataLasersTable = DataPath + FolderConfigFocus + DataLasersTable;
                }

                string DataGalvaLasersTable = (string)Microsoft.Win32.Registry.GetValue(RegKeyFocus, "DataGalvaLasersTablePath", null);

                if (DataGalvaLasersTable != null && DataGalvaLasersTable[0] == '\\')
                {
                    DataGalvaLasersTable = DataPath + FolderConfigFocus + DataGalvaLasersTable;
                }

                string DataBridgesTable = (string)Microsoft.Win32.Registry.GetValue(RegKeyFocus, "DataBridgesTablePath", null);

                if (DataBridgesTable != null && DataBridgesTable[0] == '\\')
                {
                    DataBridgesTable = DataPath + FolderConfigFocus + DataBridgesTable;
                }

                string DataEmbroideryLasersTable = (string)Microsoft.Win32.Registry.GetValue(RegKeyFocus, "DataEmbroideryLasersTablePath", null);

                if (DataEmbroideryLasersTable != null && DataEmbroideryLasersTable[0] == '\\')
                {
                    DataEmbroideryLasersTable = DataPath + FolderConfigFocus + DataEmbroideryLasersTable;
                }

                string DataPowersTable = (string)Microsoft.Win32.Registry.GetValue(RegKeyFocus, "DataPowersTablesPath", null);

                if (DataPowersTable != null && DataPowersTable[0] == '\\')
                {
                    DataPowersTable = DataPath + FolderConfigFocus + DataPowersTable;
                }


                // A failed power-table load only shows a message; initialisation goes on with this
                // object and the method can still return true.
                DataPowersTable_Managed DataPowers = new DataPowersTable_Managed();

                if (!DataPowers.LoadData(DataPowersTable))
                {
                    MessageBox.Show((string)(App.FindResource("ArchivePage_DataPowersTableLoadDataError")));
                }

                // The control panel has to exist before the data-flow manager, which takes it as
                // an argument, and that manager in turn has to exist before the embroidery
                // request.
                CPanel = new IODevicesControlPanel_Managed(DatabaseDevicesFile, Dopt, DataLasersTable, DataGalvaLasersTable, DataBridgesTable,
                    DataEmbroideryLasersTable, CodeManagerInit);

                DataFlowManagerManaged.DataFlowManager_Managed DFowMgr = new DataFlowManagerManaged.DataFlowManager_Managed(CPanel);

                // The request combines the data-flow manager, options, power table and the three
                // data files checked above.
                EmbrReq = new EmbroideryRequest.EmbrRequest(DFowMgr, Options, DataPowers, DatabaseConfigFile, DatabaseDevicesFile, ThreadsFile);

                // Both entity types share this single request instance through a static field;
                // DisposeAll releases it through CloseIstances.
                MySql.selrirafiles.SelriRaFileReq = EmbrReq;
                SqlServer.SelriRaFiles.SelriRaFileReq = EmbrReq;
            }

            return ret;
        }

        #region Toolbar handling

        public void ManageSearchPopup()
        {
            // Toggles the search popup: if it is checked it is hidden and reset, otherwise it is
            // placed and shown.
            bool? popupChecked = chkPopupSearch.IsChecked;

            // A null IsChecked (indeterminate) falls to the else branch and opens the popup.
            if (popupChecked.HasValue && chkPopupSearch.IsChecked.Value)
            {
                cvSearch.Visibility = System.Windows.Visibility.Collapsed;

                chkPopupSearch.IsChecked = false;

                txtPopupSearch.Text = string.Empty;

                // SearchString is only assigned when it is not already empty, so closing an unused
                // popup does not write the property.
                if (!string.IsNullOrEmpty(_ThumbsProps.SearchString))
                {
                    _ThumbsProps.SearchString = string.Empty;
                }
            }

            else
            {
                // The popup is repositioned before it becomes visible, then focus moves to its
                // text box so the user can type at once.
                ChangeSearchPopupPosition();

                cvSearch.Visibility = System.Windows.Visibility.Visible;

                chkPopupSearch.IsChecked = true;

                txtPopupSearch.Focus();
            }
        }
        #endregion

        #endregion
        #endregion
        #endregion
        #endregion
    }

    #endregion
}
