/*
 * Manages the archive page's thumbnail grid: selecting and clearing thumbs, building one thumb
 * control per file index, saving renames and note edits, handling an open in dialog mode, and
 * refreshing the visible thumbs. The `_IsUsingMySql` flag picks either the MySQL or the SQL Server
 * file list, and each path mirrors the other. `_ThumbsListState` is shared by all the methods. It
 * holds the file count, the visible window, the selected IDs and two load counters. Each
 * `LoadBrowserThumb` call raises `LoadCompletedThumbsCount`, and the page's finish handler runs
 * when that count equals `LoadInvokedThumbsCount`.
 */
using Archive_SelriRa;
using ArchiveWpf.MySql;
using ArchiveWpf.Properties;
using ArchiveWpf.SqlServer;
using BasicCommonR;
using CataloguePrint;
using M3BrowserR;
using M3ComInterface;
using M3DeviceR;
using M3XmlDataManager;
using MySql.Data.MySqlClient;
using SerializedDataR;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using WpfControls;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;

namespace ArchiveWpf
{
    public partial class ArchivePage : Page
    {
        /// <summary>
        /// Marks the files as selected, records the last file in the list as the last selection,
        /// rebuilds the selected-files panel and refreshes the toolbar. Only in full mode does it
        /// also tick the thumb controls in the wrap panel.
        /// </summary>
        private void SelectAllThumbs(bool isFullMode = false)
        {
            // Without full mode the thumb controls keep their current visual state, and only the
            // data-side selection and the selected panel change.
            if (isFullMode)
            {
                // The query is lazy, but it only reads the Children collection. Setting IsSelected
                // in the loop leaves that collection unchanged, so enumerating while changing is
                // allowed.
                var browserThumbs = from browserThumb in wpBrowserThumbs.Children.OfType<BrowserThumb>()
                                    where (!browserThumb.IsSelected)
                                    select browserThumb;

                foreach (var browserThumb in browserThumbs)
                {
                    // The handler is detached around the change so that
                    // BrowserThumb_IsSelectedChanged does not run once per thumb during a bulk
                    // select. It is reattached at once, so later user clicks are still handled.
                    browserThumb.IsSelectedPropertyChanged -= BrowserThumb_IsSelectedChanged;
                    browserThumb.IsSelected = true;
                    browserThumb.IsSelectedPropertyChanged += BrowserThumb_IsSelectedChanged;
                }
            }

            this.SelectAllBrowserFiles();

            MySqlBrowserFile mySqlBrowserFile = null;
            SqlServerBrowserFile sqlServerBrowserFile = null;
            // The two branches differ only in which backend's list and panel builder they use.
            if (_IsUsingMySql)
            {
                // With files present, the last entry becomes the last selection. For example, a
                // list with FileIDs 7, 9 and 12 sets LastSelectedFileID to 12.
                if (_ThumbsListState.FilesCount > 0)
                {
                    mySqlBrowserFile = _MySqlBrowserFilesList.Last();
                    _ThumbsListState.LastSelectedFileID = mySqlBrowserFile.FileID;
                }
                else
                {
                    // An empty list stores -1 and leaves the file reference null for the panel
                    // builder.
                    _ThumbsListState.LastSelectedFileID = -1;
                }

                // The last file is passed by reference, so it is null when the list is empty.
                this.CreateStackPanelForMySqlSelectedFiles(ref mySqlBrowserFile);
            }
            else
            {
                if (_ThumbsListState.FilesCount > 0)
                {
                    sqlServerBrowserFile = _SqlServerBrowserFilesList.Last();
                    _ThumbsListState.LastSelectedFileID = sqlServerBrowserFile.FileID;
                }
                else
                {
                    _ThumbsListState.LastSelectedFileID = -1;
                }

                this.CreateStackPanelForSqlServerSelectedFiles(ref sqlServerBrowserFile);
            }

            // The toolbar is refreshed last, after both the selection state and the panel are
            // final.
            InitializeToolbarButtons();
        }

        /// <summary>
        /// Reverses SelectAllThumbs: it empties the selected-files panel, clears the data-side
        /// selection and, in full mode, unticks the thumb controls.
        /// </summary>
        private void ClearSelectedThumbs(bool isFullMode = false)
        {
            // The selected-files panel is emptied before anything else, whatever the mode.
            spSelectedThumbs.Children.Clear();

            if (isFullMode)
            {
                var browserThumbs = from browserThumb in wpBrowserThumbs.Children.OfType<BrowserThumb>()
                                    where (browserThumb.IsSelected)
                                    select browserThumb;

                foreach (var browserThumb in browserThumbs)
                {
                    // This detaches the handler around the change, for the same reason as in
                    // SelectAllThumbs: a bulk deselect must not trigger the per-thumb selection
                    // handler.
                    browserThumb.IsSelectedPropertyChanged -= BrowserThumb_IsSelectedChanged;
                    browserThumb.IsSelected = false;
                    browserThumb.IsSelectedPropertyChanged += BrowserThumb_IsSelectedChanged;
                }
            }

            UnselectAllBrowserFiles();

            InitializeToolbarButtons();
        }

        /// <summary>
        /// Unticks every selected thumb control except the one whose FileID equals fileID, then
        /// clears the data-side selection and refreshes the toolbar.
        /// </summary>
        private void ClearSelectedThumbsInPreviousFolder(long fileID)
        {
            spSelectedThumbs.Children.Clear();

            var browserThumbs = from browserThumb in wpBrowserThumbs.Children.OfType<BrowserThumb>()
                                where (browserThumb.IsSelected)
                                select browserThumb;

            // -1 is reset on each pass, so a thumb whose ID cannot be read for the current backend
            // is never taken from the previous iteration.
            long browserThumbFileID = -1;
            foreach (var browserThumb in browserThumbs)
            {
                browserThumbFileID = -1;
                // A thumb carries a file object for each backend, and only the one matching
                // `_IsUsingMySql` is read.
                if (_IsUsingMySql)
                {
                    browserThumbFileID = browserThumb.MySqlBrowserFile.FileID;
                }
                else
                {
                    browserThumbFileID = browserThumb.SqlServerBrowserFile.FileID;
                }

                // The thumb for fileID keeps its visual selection. With fileID 42, only the thumb
                // whose FileID is 42 stays ticked.
                if(browserThumbFileID != fileID)
                {
                    browserThumb.IsSelectedPropertyChanged -= BrowserThumb_IsSelectedChanged;
                    browserThumb.IsSelected = false;
                    browserThumb.IsSelectedPropertyChanged += BrowserThumb_IsSelectedChanged;
                }
            }

            UnselectAllBrowserFiles();

            InitializeToolbarButtons();
        }

        /// <summary>
        /// Builds and appends the thumb control for the file at index. Each call, including calls
        /// that return early or fail, raises LoadCompletedThumbsCount once, and the early-return
        /// paths also compare it with LoadInvokedThumbsCount.
        /// </summary>
        private void LoadBrowserThumb(int index)
        {
            // The event is copied to a local before the null test. The test only decides whether
            // ArchivePage_FinishedLoadThumbsEvent is called directly.
            FinishedLoadThumbsEventDelegate dh = FinishedLoadThumbsEvent;
            // While the list is being reordered, scrolled or rebuilt, no control is built. The
            // call still counts as completed, so the two counters can meet.
            if (_ThumbsListState.IsReordering || _ThumbsListState.IsScrolling || _ThumbsListState.IsRebuilding)
            {
                _ThumbsListState.LoadCompletedThumbsCount++;
                // Example: with 30 calls invoked, the call that brings the completed count to 30
                // runs the finish handler, and any earlier call does not.
                if (_ThumbsListState.LoadCompletedThumbsCount == _ThumbsListState.LoadInvokedThumbsCount)
                {
                    if (dh != null)
                    {
                        ArchivePage_FinishedLoadThumbsEvent();
                    }
                }
                return;
            }

            // A folder change is handled like the states above: the call is counted and nothing is
            // built.
            if (_ThumbsListState.IsChangedFolder)
            {
                _ThumbsListState.LoadCompletedThumbsCount++;
                if (_ThumbsListState.LoadCompletedThumbsCount == _ThumbsListState.LoadInvokedThumbsCount)
                {
                    if (dh != null)
                    {
                        ArchivePage_FinishedLoadThumbsEvent();
                    }
                }

                return;
            }

            // For a database source whose list is shown because of a scroll change, the scroll
            // position is kept. In every other case, loading index 0 returns the view to the top.
            var changedSourceInDBAndScrollChanged = (
                                    _ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE &&
                                    _ThumbsListState.ShowType == THUMBSLIST_SHOW_TYPE.SCROLLCHANGED);
            if (!changedSourceInDBAndScrollChanged)
            {
                if (index == 0)
                {
                    svBrowserThumbs.ScrollToHome();
                    // The stored offset is reset to 0 with the scroll so that the two stay in
                    // step.
                    _ThumbsListState.ScrollOffset = 0;
                }
            }

            var executeCondition = false;

            // A stop request or an index past the end of the list ends the call with the cursor
            // reset. This path still raises the completed count.
            if (_IsStoppedBrowserThumbsListThread)
            {
                executeCondition = true;
            }
            else
            {
                // Example: with FilesCount 25, index 25 or higher ends the call here.
                executeCondition = index >= _ThumbsListState.FilesCount;
            }

            if (executeCondition)
            {
                // A null Cursor lets the control fall back to its inherited cursor.
                this.Cursor = null;

                _ThumbsListState.LoadCompletedThumbsCount++;
                if (_ThumbsListState.LoadCompletedThumbsCount == _ThumbsListState.LoadInvokedThumbsCount)
                {
                    if (dh != null)
                    {
                        ArchivePage_FinishedLoadThumbsEvent();
                    }
                }

                return;
            }

            try
            {
                // The last index in the visible window is clamped to the last file. Example: with
                // FilesCount 50, FirstVisibleIndex 20 and MaxVisibleCount 12, it is min(49, 31) =
                // 31. With FirstVisibleIndex 45 it is min(49, 56) = 49.
                var maxVisibleIndex = Math.Min(_ThumbsListState.FilesCount - 1,
                          _ThumbsListState.FirstVisibleIndex + _ThumbsListState.MaxVisibleCount - 1);

                // When the panel is empty, a transparent, zero-height border as wide as the panel
                // is added first. Thumb controls therefore start at child position 1, and other
                // loops must skip this non-thumb child.
                if (wpBrowserThumbs.Children.Count == 0)
                {
                    _ThumbsWrapPanelBorder = new Border();
                    _ThumbsWrapPanelBorder.Background = Brushes.Transparent;
                    _ThumbsWrapPanelBorder.Height = 0;
                    _ThumbsWrapPanelBorder.Width = wpBrowserThumbs.ActualWidth;
                    _ThumbsWrapPanelBorder.BorderBrush = Brushes.Transparent;
                    wpBrowserThumbs.Children.Add(_ThumbsWrapPanelBorder);
                }

                if (_IsUsingMySql)
                {
                    // index was checked against FilesCount above. A list shorter than FilesCount
                    // would throw here, and the catch below would only reset the cursor.
                    var mySqlBrowserFile = _MySqlBrowserFilesList[index];

                    // The selected state is restored from the stored ID set, so a control that is
                    // rebuilt after scrolling or reloading shows the same selection as before.
                    mySqlBrowserFile.IsSelected = _ThumbsListState.SelectedFileIDs.Contains(mySqlBrowserFile.FileID);

                    // The file and the shared `_ThumbsProps` are passed by reference to the
                    // control's constructor.
                    var browserThumb = new BrowserThumb(ref mySqlBrowserFile, ref _ThumbsProps);
                    browserThumb.IsSelectedPropertyChanged += BrowserThumb_IsSelectedChanged;
                    browserThumb.MouseMoveForSelection += BrowserThumb_MouseMoveForSelection;
                    browserThumb.MySqlBrowserFileChanged += BrowserThumb_BrowserFileChanged;
                    browserThumb.MySqlFileInfoChanged += BrowserThumb_FileInfoChanged;

                    // In normal mode a double-click uses the thumb's own double-click action and
                    // operations are routed to BrowserThumb_SetOperation. In any other mode a
                    // double-click opens the file through BrowserThumb_BrowserFileOpen.
                    if (_OpenDialogMode == OPEN_DIALOG_MODE.NORMAL)
                    {
                        // Lock changes are handled only for a database source.
                        if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
                        {
                            browserThumb.IsLockedPropertyChanged += BrowserThumb_IsLockedPropertyChanged;
                        }

                        browserThumb.AddMouseDoubleClickEvent();

                        browserThumb.SetOperation += BrowserThumb_SetOperation;
                    }
                    else
                    {
                        browserThumb.AddMouseDoubleClickOpenEvent();

                        browserThumb.BrowserFileOpen += BrowserThumb_BrowserFileOpen;
                    }

                    // The info controls and the image are filled in before the control is added to
                    // the panel.
                    browserThumb.RefreshInfoControls();

                    browserThumb.RefreshImage(_ThumbsProps.IsGenericThumbnail, false);

                    // The control is appended, so thumbs appear in call order after the spacer
                    // border.
                    wpBrowserThumbs.Children.Add(browserThumb);

                }
                else
                {
                    // This mirrors the MySQL branch above, with the SQL Server list and events.
                    var sqlServerBrowserFile = _SqlServerBrowserFilesList[index];

                    sqlServerBrowserFile.IsSelected = _ThumbsListState.SelectedFileIDs.Contains(sqlServerBrowserFile.FileID);

                    var browserThumb = new BrowserThumb(ref sqlServerBrowserFile, ref _ThumbsProps);
                    browserThumb.IsSelectedPropertyChanged += BrowserThumb_IsSelectedChanged;
                    browserThumb.MouseMoveForSelection += BrowserThumb_MouseMoveForSelection;
                    browserThumb.SqlServerBrowserFileChanged += BrowserThumb_BrowserFileChanged;
                    browserThumb.SqlServerFileInfoChanged += BrowserThumb_FileInfoChanged;

                    if (_OpenDialogMode == OPEN_DIALOG_MODE.NORMAL)
                    {
                        if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
                        {
                            browserThumb.IsLockedPropertyChanged += BrowserThumb_IsLockedPropertyChanged;
                        }

                        browserThumb.AddMouseDoubleClickEvent();

                        browserThumb.SetOperation += BrowserThumb_SetOperation;
                    }
                    else
                    {
                        browserThumb.AddMouseDoubleClickOpenEvent();

                        browserThumb.BrowserFileOpen += BrowserThumb_BrowserFileOpen;
                    }

                    browserThumb.RefreshInfoControls();

                    browserThumb.RefreshImage(_ThumbsProps.IsGenericThumbnail, false);

                    wpBrowserThumbs.Children.Add(browserThumb);

                }

                if (index == 0)
                {
                    // The container height is resized only once per pass, when the first file's
                    // thumb is added.
                    ResizeThumbsContainerHeight();
                }

                if (index == maxVisibleIndex)
                {
                    // The cursor is reset once the thumb for the last visible index is in place,
                    // even while later, off-screen thumbs are still loading.
                    this.Cursor = null;
                }
            }
            catch (Exception ex)
            {
                // Any failure while building the thumb only resets the cursor. If the failure
                // happens before the Add, no control is added for this index.
                this.Cursor = null;
            }

            // This runs after both success and failure, so every call that reaches the try block
            // counts as completed.
            _ThumbsListState.LoadCompletedThumbsCount++;

            // Dispatcher.Invoke runs UpdateCursor synchronously on the page's dispatcher thread,
            // passing the string "null".
            this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "null");
        }

        /// <summary>
        /// Same as LoadBrowserThumb(index), with two differences. The control is placed at
        /// insertIndex in the panel's children, and missing thumbnail info is loaded first.
        /// </summary>
        private void LoadBrowserThumb(int index, int insertIndex)
        {
            FinishedLoadThumbsEventDelegate dh = FinishedLoadThumbsEvent;
            // Here a folder change joins the same single early-return test as reordering,
            // scrolling and rebuilding.
            if (_ThumbsListState.IsReordering || _ThumbsListState.IsScrolling || _ThumbsListState.IsRebuilding || _ThumbsListState.IsChangedFolder)
            {
                _ThumbsListState.LoadCompletedThumbsCount++;
                if (_ThumbsListState.LoadCompletedThumbsCount == _ThumbsListState.LoadInvokedThumbsCount)
                {
                    if (dh != null)
                    {
                        ArchivePage_FinishedLoadThumbsEvent();
                    }
                }

                return;
            }

            var changedSourceInDBAndScrollChanged = (
                        _ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE &&
                        _ThumbsListState.ShowType == THUMBSLIST_SHOW_TYPE.SCROLLCHANGED);
            if (!changedSourceInDBAndScrollChanged)
            {
                if (index == 0)
                {
                    svBrowserThumbs.ScrollToHome();
                    _ThumbsListState.ScrollOffset = 0;
                }
            }

            var executeCondition = false;

            if (_IsStoppedBrowserThumbsListThread)
            {
                executeCondition = true;
            }
            else
            {
                executeCondition = index >= _ThumbsListState.FilesCount;
            }

            if (executeCondition)
            {
                this.Cursor = null;

                _ThumbsListState.LoadCompletedThumbsCount++;
                if (_ThumbsListState.LoadCompletedThumbsCount == _ThumbsListState.LoadInvokedThumbsCount)
                {
                    if (dh != null)
                    {
                        ArchivePage_FinishedLoadThumbsEvent();
                    }
                }

                return;
            }

            try
            {
                var maxVisibleIndex = Math.Min(_ThumbsListState.FilesCount - 1,
                          _ThumbsListState.FirstVisibleIndex + _ThumbsListState.MaxVisibleCount - 1);

                if (wpBrowserThumbs.Children.Count == 0)
                {
                    _ThumbsWrapPanelBorder = new Border();
                    _ThumbsWrapPanelBorder.Background = Brushes.Transparent;
                    _ThumbsWrapPanelBorder.Height = 0;
                    _ThumbsWrapPanelBorder.Width = wpBrowserThumbs.ActualWidth;
                    _ThumbsWrapPanelBorder.BorderBrush = Brushes.Transparent;
                    wpBrowserThumbs.Children.Add(_ThumbsWrapPanelBorder);
                }

                if (_IsUsingMySql)
                {
                    var mySqlBrowserFile = _MySqlBrowserFilesList[index];

                    mySqlBrowserFile.IsSelected = _ThumbsListState.SelectedFileIDs.Contains(mySqlBrowserFile.FileID);

                    // Thumbnail info is loaded again only when the stored thumbnail path is empty
                    // or points to a file that does not exist. A thumb whose image file is present
                    // skips this step.
                    var thumbnailFilePath = mySqlBrowserFile.ThumbnailImageFilePath;
                    if (string.IsNullOrEmpty(thumbnailFilePath) || !System.IO.File.Exists(thumbnailFilePath))
                    {
                        var realRootPath = string.Empty;
                        // The real root path is taken from the current server only for a database
                        // source with a current server set. Otherwise LoadThumbInfo receives an
                        // empty string.
                        if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE &&
                            !_SvrCredentialsList.IsNullCurrentServer())
                        {
                            realRootPath = _SvrCredentialsList.GetCurrentDatabaseRealRootPath();
                        }
                        mySqlBrowserFile.LoadThumbInfo(_ThumbsProps, realRootPath);
                    }

                    var browserThumb = new BrowserThumb(ref mySqlBrowserFile, ref _ThumbsProps);
                    browserThumb.IsSelectedPropertyChanged += BrowserThumb_IsSelectedChanged;
                    browserThumb.MouseMoveForSelection += BrowserThumb_MouseMoveForSelection;
                    browserThumb.MySqlBrowserFileChanged += BrowserThumb_BrowserFileChanged;
                    browserThumb.MySqlFileInfoChanged += BrowserThumb_FileInfoChanged;

                    if (_OpenDialogMode == OPEN_DIALOG_MODE.NORMAL)
                    {
                        if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
                        {
                            browserThumb.IsLockedPropertyChanged += BrowserThumb_IsLockedPropertyChanged;
                        }
                        browserThumb.AddMouseDoubleClickEvent();
                        browserThumb.SetOperation += BrowserThumb_SetOperation;
                    }
                    else
                    {
                        browserThumb.AddMouseDoubleClickOpenEvent();
                        browserThumb.BrowserFileOpen += BrowserThumb_BrowserFileOpen;
                    }
                    browserThumb.RefreshInfoControls();
                    browserThumb.RefreshImage(_ThumbsProps.IsGenericThumbnail, false);

                    // insertIndex counts every child, including the spacer border. An index at or
                    // past the end appends, so with 5 children both 5 and 9 add the control last.
                    if (insertIndex < wpBrowserThumbs.Children.Count)
                    {
                        wpBrowserThumbs.Children.Insert(insertIndex, browserThumb);
                    }
                    else
                    {
                        wpBrowserThumbs.Children.Add(browserThumb);
                    }
                }
                else
                {
                    // This mirrors the MySQL branch, using the SQL Server list.
                    var sqlServerBrowserFile = _SqlServerBrowserFilesList[index];

                    sqlServerBrowserFile.IsSelected = _ThumbsListState.SelectedFileIDs.Contains(sqlServerBrowserFile.FileID);

                    var thumbnailFilePath = sqlServerBrowserFile.ThumbnailImageFilePath;
                    if (string.IsNullOrEmpty(thumbnailFilePath) || !System.IO.File.Exists(thumbnailFilePath))
                    {
                        var realRootPath = string.Empty;
                        if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE &&
                            !_SvrCredentialsList.IsNullCurrentServer())
                        {
                            realRootPath = _SvrCredentialsList.GetCurrentDatabaseRealRootPath();
                        }
                        sqlServerBrowserFile.LoadThumbInfo(_ThumbsProps, realRootPath);
                    }

                    var browserThumb = new BrowserThumb(ref sqlServerBrowserFile, ref _ThumbsProps);
                    browserThumb.IsSelectedPropertyChanged += BrowserThumb_IsSelectedChanged;
                    browserThumb.MouseMoveForSelection += BrowserThumb_MouseMoveForSelection;
                    browserThumb.SqlServerBrowserFileChanged += BrowserThumb_BrowserFileChanged;
                    browserThumb.SqlServerFileInfoChanged += BrowserThumb_FileInfoChanged;

                    if (_OpenDialogMode == OPEN_DIALOG_MODE.NORMAL)
                    {
                        if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
                        {
                            browserThumb.IsLockedPropertyChanged += BrowserThumb_IsLockedPropertyChanged;
                        }

                        browserThumb.AddMouseDoubleClickEvent();
                        browserThumb.SetOperation += BrowserThumb_SetOperation;
                    }
                    else
                    {
                        browserThumb.AddMouseDoubleClickOpenEvent();
                        browserThumb.BrowserFileOpen += BrowserThumb_BrowserFileOpen;
                    }

                    browserThumb.RefreshInfoControls();
                    browserThumb.RefreshImage(_ThumbsProps.IsGenericThumbnail, false);

                    // This uses the same rule as the MySQL branch: an index beyond the existing
                    // children appends the control instead of throwing.
                    if (insertIndex < wpBrowserThumbs.Children.Count)
                    {
                        wpBrowserThumbs.Children.Insert(insertIndex, browserThumb);
                    }
                    else
                    {
                        wpBrowserThumbs.Children.Add(browserThumb);
                    }

                }

                if (index == 0)
                {
                    ResizeThumbsContainerHeight();
                }

                if (index == maxVisibleIndex)
                {
                    this.Cursor = null;
                }
            }
            catch (Exception ex)
            {
                this.Cursor = null;
            }

            _ThumbsListState.LoadCompletedThumbsCount++;

            this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "null");
        }

        /// <summary>
        /// Saves a rename or note edit for a SQL Server file. It writes to the database first when
        /// the source is a database, then updates the matching entry in the in-memory list. It
        /// returns false when any database step fails, and in that case the list is left unchanged.
        /// </summary>
        private bool BrowserThumb_FileInfoChanged(SqlServerBrowserFile browserFile, string newFileName, string newNotes)
        {
            var ok = true;

            // The original path is captured before any change, because the in-memory entry is
            // found by this path later.
            var originalFilePath = browserFile.FilePath;

            var fileNameChanged = false;
            var newFilePath = string.Empty;
            var notesChanged = false;

            // The comparison ignores case, so renaming "a.jpg" to "A.jpg" is not treated as a
            // change.
            fileNameChanged = string.Compare(browserFile.FileName, newFileName, true) != 0;
            if (fileNameChanged)
            {
                // The new path keeps the original directory. Example: "D:\Photos\old.jpg" renamed
                // to "new.jpg" gives "D:\Photos\new.jpg".
                newFilePath = System.IO.Path.GetDirectoryName(originalFilePath) + @"\" + newFileName;
            }

            // For a source that is not a database, ok stays true, notesChanged stays false and
            // only a rename reaches the in-memory list.
            if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
            {
                var modelConnectionString = _SvrCredentialsList.GetCurrentModelConnectionString();
                var currentServer = _SvrCredentialsList.GetCurrentServer();
                try
                {
                    // The current server must be SQL Server for this overload. Any other server
                    // type fails the save with no database access.
                    ok = currentServer.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
                    if (ok)
                    {
                        using (var bellarioEntities = new dboSqlServerEntities(modelConnectionString))
                        {
                            // If the database cannot be reached, ok is set to false and nothing is
                            // modified.
                            ok = bellarioEntities.Database.Exists();
                            if (ok)
                            {
                                var currentFileID = browserFile.FileID;
                                var filesList = from selriRaFile in bellarioEntities.SelriRaFiles
                                                where selriRaFile.FileID == currentFileID
                                                select selriRaFile;
                                // Exactly one row must match the FileID. Zero rows or duplicate
                                // rows both fail the save.
                                ok = filesList.Count() == 1;
                                if (ok)
                                {
                                    var fileMd = filesList.First();

                                    if (fileNameChanged)
                                    {
                                        fileMd.FileName = newFileName;
                                        fileMd.FilePath = newFilePath;
                                    }

                                    // Notes count as changed only if at least one side is
                                    // non-empty and the two differ in a case-sensitive comparison.
                                    // null against "" is no change, while "Note" against "note" is
                                    // a change.
                                    notesChanged = (!string.IsNullOrEmpty(fileMd.Notes) || !string.IsNullOrEmpty(newNotes)) &&
                                        string.Compare(fileMd.Notes, newNotes) != 0;
                                    if (notesChanged)
                                    {
                                        fileMd.Notes = newNotes;
                                    }

                                    try
                                    {
                                        // A failed save only clears ok. The context is then
                                        // disposed with its unsaved edits, and the in-memory list
                                        // is not touched.
                                        bellarioEntities.SaveChanges();
                                    }
                                    catch (Exception ex)
                                    {
                                        ok = false;
                                    }

                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ok = false;
                }
            }

            // The in-memory list is updated only after the database step succeeded, or was skipped
            // for a source that is not a database, and only when something actually changed.
            if (ok)
            {
                if (fileNameChanged || notesChanged)
                {

                    try
                    {
                        // List.Find returns the first entry whose path equals the original path,
                        // ignoring case. If no entry matches, nothing is updated and ok stays
                        // true.
                        var finedFile = _SqlServerBrowserFilesList.Find(item => string.Compare(item.FilePath, originalFilePath, true) == 0);
                        if (finedFile != null)
                        {
                            if (fileNameChanged)
                            {
                                finedFile.FileName = newFileName;
                                finedFile.FilePath = newFilePath;
                            }

                            if (notesChanged)
                            {
                                finedFile.Notes = newNotes;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ok = false;
                    }
                }
            }

            return ok;
        }

        /// <summary>
        /// MySQL counterpart of the SQL Server overload. It follows the same order and rules: a
        /// database write first, then the in-memory update by original path.
        /// </summary>
        private bool BrowserThumb_FileInfoChanged(MySqlBrowserFile browserFile, string newFileName, string newNotes)
        {
            var ok = true;

            var originalFilePath = browserFile.FilePath;

            var fileNameChanged = false;
            var newFilePath = string.Empty;
            var notesChanged = false;

            fileNameChanged = string.Compare(browserFile.FileName, newFileName, true) != 0;
            if (fileNameChanged)
            {
                newFilePath = System.IO.Path.GetDirectoryName(originalFilePath) + @"\" + newFileName;
            }

            if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
            {
                var modelConnectionString = _SvrCredentialsList.GetCurrentModelConnectionString();
                var currentServer = _SvrCredentialsList.GetCurrentServer();
                try
                {
                    // The current server must be MySQL here. A SQL Server connection fails the
                    // save.
                    ok = currentServer.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL;
                    if (ok)
                    {
                        using (var bellarioEntities = new dboMySqlEntities(modelConnectionString))
                        {
                            ok = bellarioEntities.Database.Exists();
                            if (ok)
                            {
                                var currentFileID = browserFile.FileID;
                                // The MySQL model exposes the table under the lower-case set name,
                                // and the single-row rule is the same.
                                var filesList = from selriRaFile in bellarioEntities.selrirafiles
                                                where selriRaFile.FileID == currentFileID
                                                select selriRaFile;
                                ok = filesList.Count() == 1;
                                if (ok)
                                {
                                    var fileMd = filesList.First();

                                    if (fileNameChanged)
                                    {
                                        fileMd.FileName = newFileName;
                                        fileMd.FilePath = newFilePath;
                                    }

                                    notesChanged = (!string.IsNullOrEmpty(fileMd.Notes) || !string.IsNullOrEmpty(newNotes)) &&
                                        string.Compare(fileMd.Notes, newNotes) != 0;
                                    if (notesChanged)
                                    {
                                        fileMd.Notes = newNotes;
                                    }

                                    try
                                    {
                                        bellarioEntities.SaveChanges();
                                    }
                                    catch (Exception ex)
                                    {
                                        ok = false;
                                    }

                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ok = false;
                }
            }

            if (ok)
            {
                if (fileNameChanged || notesChanged)
                {

                    try
                    {
                        // The entry is found in the MySQL list by its path before the rename,
                        // ignoring case.
                        var finedFile = _MySqlBrowserFilesList.Find(item => string.Compare(item.FilePath, originalFilePath, true) == 0);
                        if (finedFile != null)
                        {
                            if (fileNameChanged)
                            {
                                finedFile.FileName = newFileName;
                                finedFile.FilePath = newFilePath;
                            }

                            if (notesChanged)
                            {
                                finedFile.Notes = newNotes;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ok = false;
                    }
                }
            }

            return ok;
        }

        /// <summary>
        /// Handles an open from a thumb in dialog mode. The selection becomes just this file, and
        /// SelectionChanged is raised.
        /// </summary>
        private void BrowserThumb_BrowserFileOpen(BrowserThumb bt)
        {
            // If SelectionChanged has no subscribers, the selection is left exactly as it was.
            SelectionChangedHandler dg = SelectionChanged;
            if (dg != null)
            {
                // Clearing first ensures the listener sees exactly one selected file, the one that
                // was opened.
                UnselectAllBrowserFiles();

                // -1 is the default before the ID is read from the file object for the active
                // backend.
                var fileID = -1L;
                if (_IsUsingMySql)
                {
                    fileID = bt.MySqlBrowserFile.FileID;
                }
                else
                {
                    fileID = bt.SqlServerBrowserFile.FileID;
                }
                this.AddItemInSelectedThumbsList(fileID);

                dg();
            }
        }

        /// <summary>
        /// Applies one kind of refresh to the thumb controls in the visible window. The window runs
        /// from FirstVisibleIndex for MaxVisibleCount thumbs, and the refresh type decides which
        /// parts are reloaded.
        /// </summary>
        private void RefreshVisibleThumbs(THUMB_REFRESH_TYPE refreshType)
        {
            // A FirstVisibleIndex of -1 means there is no visible window, so nothing is refreshed.
            if (_ThumbsListState.FirstVisibleIndex == -1) return;

            int i = 0;

            // The root path is worked out once for the whole loop, using the same rule as in the
            // thumb loader. It is used only by the file-info refreshes.
            var realRootPath = string.Empty;
            if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE && !_SvrCredentialsList.IsNullCurrentServer())
            {
                realRootPath = _SvrCredentialsList.GetCurrentDatabaseRealRootPath();
            }

            // Non-thumb children, such as the spacer border, are skipped and do not advance i. As
            // a result, i counts thumbs and not panel children.
            foreach (var child in wpBrowserThumbs.Children)
            {
                if (child is BrowserThumb)
                {
                    // Example: with FirstVisibleIndex 10 and MaxVisibleCount 5, the thumbs at
                    // positions 10 to 14 are refreshed.
                    if (i >= _ThumbsListState.FirstVisibleIndex && i < _ThumbsListState.FirstVisibleIndex + _ThumbsListState.MaxVisibleCount)
                    {
                        var browserThumb = (BrowserThumb)child;
                        switch(refreshType)
                        {
                            case THUMB_REFRESH_TYPE.PROPERTIES:
                                browserThumb.RefreshProperties(ref _ThumbsProps);
                                break;
                            case THUMB_REFRESH_TYPE.FILEINFO:
                                browserThumb.RefreshFileInfo(realRootPath);
                                break;
                            case THUMB_REFRESH_TYPE.INFOCONTROLS:
                                browserThumb.RefreshInfoControls();
                                break;
                            case THUMB_REFRESH_TYPE.IMAGE:
                                // The true flag is passed on every image refresh here, unlike the
                                // false used when a thumb is first built.
                                browserThumb.RefreshImage(_ThumbsProps.IsGenericThumbnail, true);
                                break;
                            case THUMB_REFRESH_TYPE.INFOCONTROLS_IMAGE:
                                browserThumb.RefreshInfoControls_Image(_ThumbsProps.IsGenericThumbnail);
                                break;
                            // The properties, file info and info controls are always refreshed.
                            // The image is reloaded only if the thumb currently has no image.
                            case THUMB_REFRESH_TYPE.FULLIFNULLIMAGE:
                                browserThumb.RefreshProperties(ref _ThumbsProps);
                                browserThumb.RefreshFileInfo(realRootPath);
                                browserThumb.RefreshInfoControls();
                                
                                if (browserThumb.IsNullImageIcon())
                                {
                                    browserThumb.RefreshImage(_ThumbsProps.IsGenericThumbnail, true);
                                }
                                break;
                            // The properties are always refreshed. The file info, the info
                            // controls and the image are reloaded only where they are currently
                            // missing.
                            case THUMB_REFRESH_TYPE.FULLSELECTIVE:
                                browserThumb.RefreshProperties(ref _ThumbsProps);
                                
                                if (browserThumb.IsNullInfo())
                                {
                                    browserThumb.RefreshFileInfo(realRootPath);
                                    browserThumb.RefreshInfoControls();
                                }

                                if (browserThumb.IsNullImageIcon())
                                {
                                    browserThumb.RefreshImage(_ThumbsProps.IsGenericThumbnail, true);
                                }
                                break;
                            // The properties are refreshed first, so that RefreshFull works with
                            // the current `_ThumbsProps`.
                            case THUMB_REFRESH_TYPE.FULL:
                                browserThumb.RefreshProperties(ref _ThumbsProps);
                                browserThumb.RefreshFull(realRootPath, _ThumbsProps.IsGenericThumbnail, true);
                                break;
                        }
                    }
                    

                    // The loop stops once i passes the end of the window or reaches FilesCount.
                    // Example: with FirstVisibleIndex 10 and MaxVisibleCount 5, thumb 15 is
                    // visited but not refreshed, and the loop breaks when i becomes 16.
                    if (++i > _ThumbsListState.FirstVisibleIndex + _ThumbsListState.MaxVisibleCount || i >= _ThumbsListState.FilesCount) break;
                }
            }
        }
    }
}
