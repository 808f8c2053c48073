/*
 * Handles the Archive page's UI events and keeps the page's shared _ThumbsProps settings, the
 * check boxes, the folder tree and the selected-thumbs list in step with one another. The
 * check-box handlers write into _ThumbsProps. ThumbsProps_ValueChanged and
 * ThumbsProps_ThumbChanged copy values back into the boxes with their handlers detached, then
 * refresh the created thumbnails. Switching between folder and database sources checks the server
 * and database first, falls back to a login dialog, and resets the radio buttons if that fails. A
 * network scan runs on its own thread and adds computers to the tree through the Dispatcher.
 * Selection changes update the selected list, then the category search, the toolbar and the
 * selected count.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Threading;
using Archive_SelriRa;
using ArchiveWpf.Properties;
using BellarioMultiLanguages;
using WpfControls;
using MySql.Data.MySqlClient;

namespace ArchiveWpf
{
    /// <summary>
    /// Archive Page user control
    /// </summary>
    public partial class ArchivePage : Page
    {
        /// <summary>
        /// Syncs five check boxes from _ThumbsProps. Each XOR is true only when the box and the
        /// property disagree, so a box is written only when it is out of date. A null IsChecked
        /// counts as unchecked.
        /// </summary>
        private void ThumbsProps_ValueChanged()
        {
            // Example: IsChecked is null and IsSizeVisible is true, so false ^ true is true and
            // the box is set to checked. If both are true, nothing is touched.
            if ((chkShowSize.IsChecked.HasValue && chkShowSize.IsChecked.Value) ^ _ThumbsProps.IsSizeVisible)
            {
                // Both handlers are detached first. Otherwise, setting IsChecked would raise
                // Checked or Unchecked and run chkShowSize_ChangeChecked, which writes the same
                // value straight back into _ThumbsProps.
                chkShowSize.Checked -= chkShowSize_ChangeChecked;
                chkShowSize.Unchecked -= chkShowSize_ChangeChecked;
                chkShowSize.IsChecked = _ThumbsProps.IsSizeVisible;
                // Both events must be reattached. If one is left off, that direction of user
                // clicks would stop reaching _ThumbsProps.
                chkShowSize.Checked += chkShowSize_ChangeChecked;
                chkShowSize.Unchecked += chkShowSize_ChangeChecked;
            }
            if ((chkShowStitchCount.IsChecked.HasValue && chkShowStitchCount.IsChecked.Value) ^ _ThumbsProps.IsStitchCountVisible)
            {
                chkShowStitchCount.Checked -= chkShowStitchCount_ChangeChecked;
                chkShowStitchCount.Unchecked -= chkShowStitchCount_ChangeChecked;
                chkShowStitchCount.IsChecked = _ThumbsProps.IsStitchCountVisible;
                chkShowStitchCount.Checked += chkShowStitchCount_ChangeChecked;
                chkShowStitchCount.Unchecked += chkShowStitchCount_ChangeChecked;
            }

            if ((chkShowColorCount.IsChecked.HasValue && chkShowColorCount.IsChecked.Value) ^ _ThumbsProps.IsColorCountVisible)
            {
                chkShowColorCount.Checked -= chkShowColorCount_ChangeChecked;
                chkShowColorCount.Unchecked -= chkShowColorCount_ChangeChecked;
                chkShowColorCount.IsChecked = _ThumbsProps.IsColorCountVisible;
                chkShowColorCount.Checked += chkShowColorCount_ChangeChecked;
                chkShowColorCount.Unchecked += chkShowColorCount_ChangeChecked;
            }

            if ((chkShowLastWriteTime.IsChecked.HasValue && chkShowLastWriteTime.IsChecked.Value) ^ _ThumbsProps.IsLastWriteTimeVisible)
            {
                chkShowLastWriteTime.Checked -= chkShowLastWriteTime_ChangeChecked;
                chkShowLastWriteTime.Unchecked -= chkShowLastWriteTime_ChangeChecked;
                chkShowLastWriteTime.IsChecked = _ThumbsProps.IsLastWriteTimeVisible;
                chkShowLastWriteTime.Checked += chkShowLastWriteTime_ChangeChecked;
                chkShowLastWriteTime.Unchecked += chkShowLastWriteTime_ChangeChecked;
            }

            if ((chkShowCommands.IsChecked.HasValue && chkShowCommands.IsChecked.Value) ^ _ThumbsProps.IsCommandsVisible)
            {
                chkShowCommands.Checked -= chkShowCommands_ChangeChecked;
                chkShowCommands.Unchecked -= chkShowCommands_ChangeChecked;
                chkShowCommands.IsChecked = _ThumbsProps.IsCommandsVisible;
                chkShowCommands.Checked += chkShowCommands_ChangeChecked;
                chkShowCommands.Unchecked += chkShowCommands_ChangeChecked;
            }

            // Runs whether or not any box was changed above, so every call redraws the thumbnail
            // properties.
            RefreshCreatedThumbs(ArchivePage.THUMB_REFRESH_TYPE.PROPERTIES);
        }

        /// <summary>
        /// Syncs the icon box, whose meaning is the inverse of IsGenericThumbnail: checked means a
        /// real icon, not a generic one. It then refreshes the thumbnail images rather than their
        /// properties.
        /// </summary>
        private void ThumbsProps_ThumbChanged()
        {
            // Example: IsGenericThumbnail is false, so the box should be checked. An unchecked box
            // gives false ^ true = true and is corrected.
            if ((chkShowIcon.IsChecked.HasValue && chkShowIcon.IsChecked.Value) ^ (!_ThumbsProps.IsGenericThumbnail))
            {
                chkShowIcon.Checked -= chkShowIcon_ChangeChecked;
                chkShowIcon.Unchecked -= chkShowIcon_ChangeChecked;
                chkShowIcon.IsChecked = !_ThumbsProps.IsGenericThumbnail;
                chkShowIcon.Checked += chkShowIcon_ChangeChecked;
                chkShowIcon.Unchecked += chkShowIcon_ChangeChecked;
            }

            RefreshCreatedThumbs(ArchivePage.THUMB_REFRESH_TYPE.IMAGE);
        }

        /// <summary>
        /// Stores the full-search mode and saves it at once through SaveSearchMode. The
        /// indeterminate state is treated as off.
        /// </summary>
        private void chkPopupSearchFullMode_ChangeChecked(object sender, RoutedEventArgs e)
        {
            _ThumbsProps.SearchFullMode = chkPopupSearchFullMode.IsChecked.HasValue ? chkPopupSearchFullMode.IsChecked.Value : false;
            _ThumbsProps.SaveSearchMode();
        }

        /// <summary>
        /// An indeterminate (null) state counts as hidden. The same rule holds for the sibling
        /// handlers below.
        /// </summary>
        private void chkShowSize_ChangeChecked(object sender, RoutedEventArgs e)
        {
            _ThumbsProps.IsSizeVisible = chkShowSize.IsChecked.HasValue ? chkShowSize.IsChecked.Value : false;
        }

        private void chkShowStitchCount_ChangeChecked(object sender, RoutedEventArgs e)
        {
            _ThumbsProps.IsStitchCountVisible = chkShowStitchCount.IsChecked.HasValue ? chkShowStitchCount.IsChecked.Value : false;
        }

        private void chkShowColorCount_ChangeChecked(object sender, RoutedEventArgs e)
        {
            _ThumbsProps.IsColorCountVisible = chkShowColorCount.IsChecked.HasValue ? chkShowColorCount.IsChecked.Value : false;
        }

        private void chkShowLastWriteTime_ChangeChecked(object sender, RoutedEventArgs e)
        {
            _ThumbsProps.IsLastWriteTimeVisible = chkShowLastWriteTime.IsChecked.HasValue ? chkShowLastWriteTime.IsChecked.Value : false;
        }

        private void chkShowCommands_ChangeChecked(object sender, RoutedEventArgs e)
        {
            _ThumbsProps.IsCommandsVisible = chkShowCommands.IsChecked.HasValue ? chkShowCommands.IsChecked.Value : false;
        }

        /// <summary>
        /// Inverted mapping: checked gives IsGenericThumbnail false, unchecked gives true, and null
        /// also gives true (generic thumbnails).
        /// </summary>
        private void chkShowIcon_ChangeChecked(object sender, RoutedEventArgs e)
        {
            _ThumbsProps.IsGenericThumbnail = chkShowIcon.IsChecked.HasValue ? !chkShowIcon.IsChecked.Value : true;
        }

        /// <summary>
        /// Chooses recursive or top-level file search. Only an explicit true selects
        /// AllDirectories; unchecked and null both give TopDirectoryOnly.
        /// </summary>
        private void chkIsShowedSubFolders_ChangeChecked(object sender, RoutedEventArgs e)
        {
            if (chkIsShowedSubFolders.IsChecked.HasValue)
            {
                if (chkIsShowedSubFolders.IsChecked.Value)
                    _ThumbsProps.SearchDirOption = SearchOption.AllDirectories;
                else
                    _ThumbsProps.SearchDirOption = SearchOption.TopDirectoryOnly;
            }
            else
                _ThumbsProps.SearchDirOption = SearchOption.TopDirectoryOnly;

            // The toolbar is rebuilt because the search scope changed, and button states may
            // depend on it.
            InitializeToolbarButtons();
        }

        private void rbFolders_Checked(object sender, RoutedEventArgs e)
        {
            // Dispatcher.Invoke is synchronous, so the "Switching" cursor is in place before the
            // reinitialization starts. The string "null" is then passed to restore it.
            this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "Switching");

            ReInitializePagePropertiesForFolders();

            this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "null");
        }

        /// <summary>
        /// Switches the source to the database in up to three stages. It checks that the current
        /// server is available, then that its database data is correct, and then, if either fails,
        /// offers a login dialog. If every stage fails, the Folders radio button is checked again.
        /// </summary>
        private void rbDatabase_Checked(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "Switching");

            // The first gate is server availability. On failure, the cursor is restored before the
            // modal error box so it does not stay busy behind the dialog.
            bool isOkToChange = _SvrCredentialsList.IsAvailableCurrentServer();
            if (!isOkToChange)
            {
                this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "null");

                MessageBox.Show(_LanguageManager.GetStringResource("ArchivePage_SqlServerError"), _LanguageManager.GetStringResource("ArchivePage_Error"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
            
            // The database check runs only when the server check passed. databaseError is appended
            // to the message as the error code.
            if (isOkToChange)
            {
                ServerCredentials.DATABASE_ERRORS databaseError;
                isOkToChange = _SvrCredentialsList.IsCorrectCurrentDatabaseData(out databaseError);
                if (!isOkToChange)
                {
                    this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "null");

                    MessageBox.Show(_LanguageManager.GetStringResource("ArchivePage_DatabaseSettingsError") + Environment.NewLine + "Error Code: " + databaseError, _LanguageManager.GetStringResource("ArchivePage_Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }

            // Success with the current credentials reinitializes from them with no dialog.
            if (isOkToChange)
                ReInitializePagePropertiesForDatabase();
            else
            {
                this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "null");

                // A fresh list is loaded from the data file for the dialog, so the login window
                // works on a separate instance rather than on _SvrCredentialsList.
                ServerCredentialsList newSvrCredentialsList= new ServerCredentialsList();
                newSvrCredentialsList.LoadServersFromDataFile();

                LoginWindow login = new LoginWindow(newSvrCredentialsList, false);
                login.ShowDialog();
                // A null DialogResult (window closed) counts the same as Cancel.
                isOkToChange = login.DialogResult.HasValue && login.DialogResult.Value;
                if (isOkToChange)
                {
                    // The page is reinitialized from the credentials the dialog returns, not from
                    // the list built above.
                    ReInitializePagePropertiesForDatabase(login.SvrCredentialsList);
                }
                newSvrCredentialsList = null;
            }

            // Reverts to Folders with its handler detached. Otherwise rbFolders_Checked would run
            // and reinitialize the page for folders again.
            if (!isOkToChange)
            {
                rbFolders.Checked -= rbFolders_Checked;
                rbFolders.IsChecked = true;
                rbFolders.Checked += rbFolders_Checked;
            }

            // Restores the cursor on the success path; the failure paths have already done so
            // above.
            this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "null");
        }

        /// <summary>
        /// Lets the user edit the current server credentials. The page reloads from the database
        /// only when the dialog returns true.
        /// </summary>
        private void btnDatabase_Click(object sender, RoutedEventArgs e)
        {
            LoginWindow login = new LoginWindow(_SvrCredentialsList, false);
            login.ShowDialog();

            if (login.DialogResult.HasValue && login.DialogResult.Value)
                ReInitializePagePropertiesForDatabase(login.SvrCredentialsList);
            login = null;
        }

        /// <summary>
        /// With no filters listed there is nothing to build, so it returns early.
        /// </summary>
        private void chkFilter_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (lstFilters.Items.Count == 0) return;

            // The filter string is rebuilt from every selected filter, not only the one that
            // changed.
            _ThumbsProps.Filters = GetSelectedFiltersString();

            // SetControlsState is queued at SystemIdle, so it runs only after pending dispatcher
            // work has finished.
            this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new ArchivePage.SetControlsStateDelegate(SetControlsState), true);
        }

        /// <summary>
        /// Toggles the more-filters popup box. An indeterminate state opens it.
        /// </summary>
        private void btnMoreFilters_Click(object sender, RoutedEventArgs e)
        {
            if (chkPopupMoreFilters.IsChecked.HasValue)
            {
                if (chkPopupMoreFilters.IsChecked.Value) chkPopupMoreFilters.IsChecked = false;
                else chkPopupMoreFilters.IsChecked = true;
            }
            else chkPopupMoreFilters.IsChecked = true;
        }

        /// <summary>
        /// Same as chkFilter_CheckedChanged for the extra filter list, but it does not queue
        /// SetControlsState.
        /// </summary>
        private void chkMoreFilter_CheckedChanged(object sender, RoutedEventArgs e)
        {
            if (lstMoreFilters.Items.Count == 0) return;

            _ThumbsProps.Filters = GetSelectedFiltersString();
        }

        private void rbOrderByName_Click(object sender, RoutedEventArgs e)
        {
            // Each sort radio button passes a fixed column name to ChangeSortOrder. The five
            // handlers differ only in this string.
            string orderColumnName = "FileName";
            ChangeSortOrder(orderColumnName);
        }

        private void rbOrderByDate_Click(object sender, RoutedEventArgs e)
        {
            string orderColumnName = "LastWriteTime";
            ChangeSortOrder(orderColumnName);
        }

        private void rbOrderBySize_Click(object sender, RoutedEventArgs e)
        {
            string orderColumnName = "Size";
            ChangeSortOrder(orderColumnName);
        }

        private void rbOrderByColors_Click(object sender, RoutedEventArgs e)
        {
            string orderColumnName = "ColorCount";
            ChangeSortOrder(orderColumnName);
        }

        private void rbOrderByStitches_Click(object sender, RoutedEventArgs e)
        {
            string orderColumnName = "StitchCount";
            ChangeSortOrder(orderColumnName);
        }

        /// <summary>
        /// Records the popup search text only when both thumbnail-loading flags are false. In full
        /// mode a non-empty string gets a leading "*", so "rose" becomes "*rose".
        /// </summary>
        private void btnPopupSearch_Click(object sender, RoutedEventArgs e)
        {
            if (!_IsStoppedBrowserThumbsListThread && !_IsStoppedBrowserFilesListThread)
            {
                _ThumbsProps.SearchString = txtPopupSearch.Text;
                if (!string.IsNullOrEmpty(_ThumbsProps.SearchString))
                {
                    if (chkPopupSearchFullMode.IsChecked.HasValue)
                    {
                        if (chkPopupSearchFullMode.IsChecked.Value)
                            _ThumbsProps.SearchString = "*" + _ThumbsProps.SearchString;
                    }
                }
            }
        }

        /// <summary>
        /// Hit-tests the point under the mouse, then walks up from the hit element to its tree
        /// item. StartChangingFolder runs only when that item's path matches the current
        /// FolderPath, ignoring case, that is, when the user clicks the folder already selected.
        /// </summary>
        private void tvFolders_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Point hitPoint = e.GetPosition(tvFolders);
            IInputElement hitItem = tvFolders.InputHitTest(hitPoint);

            if (hitItem != null)
            {
                TreeViewItemWithIcon item = FindAncestor<TreeViewItemWithIcon>(hitItem as DependencyObject);
                if (item != null)
                {
                    string path = item.Tag.ToString();
                    if (!string.IsNullOrEmpty(path) && string.Compare(path, _ThumbsProps.FolderPath, true) == 0)
                    {
                        StartChangingFolder();
                    }
                }
            }
        }

        /// <summary>
        /// Right-click on the current folder builds a new context menu each time. Add and Open are
        /// always present; Rename and Delete appear only while the matching toolbar buttons are
        /// enabled, so the menu offers the same actions as the toolbar.
        /// </summary>
        private void tvFolders_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            Point hitPoint = e.GetPosition(tvFolders);
            IInputElement hitItem = tvFolders.InputHitTest(hitPoint);

            if (hitItem != null)
            {
                TreeViewItemWithIcon item = FindAncestor<TreeViewItemWithIcon>(hitItem as DependencyObject);
                if (item != null)
                {
                    string path = item.Tag.ToString();
                    if (!string.IsNullOrEmpty(path) && string.Compare(path, _ThumbsProps.FolderPath, true) == 0)
                    {
                        ContextMenu contextMenu = new ContextMenu();

                        MenuItem menuAdd = new MenuItem();
                        menuAdd.Header = _LanguageManager.GetStringResource("ArchivePage_AddFolder");
                        // The Tag string identifies the action to tvFoldersContextMenu_Click.
                        menuAdd.Tag = "Add";
                        menuAdd.Click += new RoutedEventHandler(tvFoldersContextMenu_Click);
                        contextMenu.Items.Add(menuAdd);

                        if (btnRenameFolder.IsEnabled)
                        {
                            MenuItem menuRename = new MenuItem();
                            menuRename.Header = _LanguageManager.GetStringResource("ArchivePage_RenameFolder");
                            menuRename.Tag = "Rename";
                            menuRename.Click += new RoutedEventHandler(tvFoldersContextMenu_Click);
                            contextMenu.Items.Add(menuRename);
                        }

                        if (btnDeleteFolder.IsEnabled)
                        {
                            MenuItem menuDelete = new MenuItem();
                            menuDelete.Header = _LanguageManager.GetStringResource("ArchivePage_DeleteFolder");
                            menuDelete.Tag = "Delete";
                            menuDelete.Click += new RoutedEventHandler(tvFoldersContextMenu_Click);
                            contextMenu.Items.Add(menuDelete);
                        }

                        Separator separatorOpen = new Separator();
                        contextMenu.Items.Add(separatorOpen);

                        MenuItem menuOpen = new MenuItem();
                        menuOpen.Header = _LanguageManager.GetStringResource("ArchivePage_OpenFolderWithExplorer");
                        menuOpen.Tag = "Open";
                        menuOpen.Click += new RoutedEventHandler(tvFoldersContextMenu_Click);
                        contextMenu.Items.Add(menuOpen);

                        // Anchoring to the clicked item places the menu next to it.
                        contextMenu.PlacementTarget = item as UIElement;
                        contextMenu.IsOpen = true;
                    }
                }
            }
        }

        /// <summary>
        /// Routes a menu click by its Tag prefix to the matching toolbar handler. Null arguments
        /// are passed because those handlers ignore sender and e and act on the tree's selected
        /// item.
        /// </summary>
        private void tvFoldersContextMenu_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                MenuItem menuItem = (MenuItem)sender;
                string menuItemType = menuItem.Tag.ToString();
                if (menuItemType.StartsWith("Add"))
                {
                    btnAddFolder_Click(null, null);
                }
                else if (menuItemType.StartsWith("Rename"))
                {
                    btnRenameFolder_Click(null, null);
                }
                else if (menuItemType.StartsWith("Delete"))
                {
                    btnDeleteFolder_Click(null, null);

                }
                else if (menuItemType.StartsWith("Open"))
                {
                    btnOpenFolderWithExplorer_Click(null, null);
                }
            }
        }

        /// <summary>
        /// The local variable shadows the tvFolders field and is taken from sender. The selected
        /// path becomes the current folder.
        /// </summary>
        private void tvFolders_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ExplorerTreeView tvFolders = (ExplorerTreeView)sender;
            string selectedItemPath = tvFolders.SelectedPath;
            _ThumbsProps.FolderPath = selectedItemPath;
        }

        /// <summary>
        /// Restarts a network scan. The previous scan thread is stopped, and the tree items and
        /// _ComputerNamesList are cleared so duplicate checks start fresh. A waiting state is
        /// shown, and StartScanNetworkComputers runs on a new thread; results arrive through
        /// IpAddressManager_IpAddressRangeCompleted.
        /// </summary>
        private void tvFolders_ExpandingNetwork(TreeViewItemWithIcon item)
        {
            StopNetworkThread();
            tvFolders.ClearNetworkItems();
            _ComputerNamesList.Clear();
            tvFolders.WaitingForNetworkChildNodes(true);

            Thread threadNetworkItems = new Thread(_IpAddressManager.StartScanNetworkComputers);
            threadNetworkItems.Start();
        }

        /// <summary>
        /// On the category-search tab, a check change reruns the search and always reports a
        /// change. Otherwise it adds or removes the category for the files, and a change sets
        /// _IsChangedFileCategories, which the selection handler later passes to
        /// SearchByCategories.
        /// </summary>
        private bool tvCategories_CategoryCheckChanged(long categoryID, bool isChecked)
        {
            bool isChanged = true;
            if (tiCategoriesSearch.IsSelected)
            {
                SearchByCategories(false, true);
            }
            else
            {
                if (isChecked)
                    isChanged = tvCategories.AddFileCategory(categoryID);
                else
                    isChanged = tvCategories.DeleteFileCategory(categoryID);
                if (isChanged)
                    _IsChangedFileCategories = true;
            }
            return isChanged;
        }

        /// <summary>
        /// Picks a loader from the show type and the source. Folders get a loader specific to each
        /// show type, while the database source uses LoadThumbsList_FullyOptimized_Database in all
        /// three cases. Any other show type loads nothing.
        /// </summary>
        private void StartBrowserThumbsListThread()
        {
            if (_ThumbsListState.ShowType == ArchivePage.THUMBSLIST_SHOW_TYPE.FULL_OPTIMIZED)
            {
                if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.FOLDERS)
                {
                    LoadThumbsList_FullyOptimized_Folders();
                }
                else if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
                {
                    LoadThumbsList_FullyOptimized_Database();
                }
            }
            else if (_ThumbsListState.ShowType == ArchivePage.THUMBSLIST_SHOW_TYPE.ORDERCHANGED)
            {
                if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.FOLDERS)
                {
                    LoadThumbsList_ChangingOrder_Folders();
                }
                else if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
                {
                    LoadThumbsList_FullyOptimized_Database();
                }
            }
            else if (_ThumbsListState.ShowType == ArchivePage.THUMBSLIST_SHOW_TYPE.SCROLLING)
            {
                if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.FOLDERS)
                {
                    LoadThumbsList_AfterScrolling_Folders();
                }
                else if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
                {
                    LoadThumbsList_FullyOptimized_Database();
                }
            }
        }

        private void svBrowserThumbs_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {

        }

        /// <summary>
        /// Asks for a new folder name in a dialog owned by the main window. An empty or cancelled
        /// entry does nothing.
        /// </summary>
        private void btnAddFolder_Click(object sender, RoutedEventArgs e)
        {
            string newFolder = string.Empty;

            InputBox inputBox = new InputBox();
            inputBox.Owner = Application.Current.MainWindow;
            inputBox.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            inputBox.WindowTitle = _LanguageManager.GetStringResource("ArchivePage_AddFolderTitleLine");
            inputBox.ShowDialog();
            newFolder = inputBox.ReturnValue;
            inputBox = null;
            if (!string.IsNullOrEmpty(newFolder))
            {
                char[] invalidFileNamesChar = new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };
                // A name is rejected if it contains any of the nine path-reserved characters or
                // equals "_icons" in any case. Both "a/b" and "_ICONS" fail.
                bool isLegalName = (newFolder.IndexOfAny(invalidFileNamesChar) == -1) && string.Compare(newFolder, "_icons", true) != 0;
                invalidFileNamesChar = null;

                if (!isLegalName)
                {
                    MessageBox.Show(_LanguageManager.GetStringResource("ArchivePage_AddFolderError2"), _LanguageManager.GetStringResource("ArchivePage_Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                }
                if (isLegalName)
                {
                    // isLegalName is reused to hold whether the tree could add the child. False
                    // shows the second error message.
                    isLegalName = tvFolders.AddChildNodeInOrder(newFolder);
                    if (!isLegalName)
                    {
                        MessageBox.Show(_LanguageManager.GetStringResource("ArchivePage_AddFolderError"), _LanguageManager.GetStringResource("ArchivePage_Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Renames the selected folder. It returns when nothing is selected or the selection is not
        /// a TreeViewItemWithIcon. The dialog is prefilled with the folder's last path segment.
        /// </summary>
        private void btnRenameFolder_Click(object sender, RoutedEventArgs e)
        {
            if (tvFolders.SelectedItem == null) return;
            if (!(tvFolders.SelectedItem is TreeViewItemWithIcon)) return;

            string selectedFolder = ((TreeViewItemWithIcon)tvFolders.SelectedItem).Tag.ToString();
            string oldFolder = System.IO.Path.GetFileName(selectedFolder);
            string newFolder = string.Empty;
            string renamedSelectedFolder = string.Empty;

            InputBox inputBox = new InputBox(oldFolder);
            inputBox.Owner = Application.Current.MainWindow;
            inputBox.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            inputBox.WindowTitle = _LanguageManager.GetStringResource("ArchivePage_RenameFolderTitleLine");
            inputBox.ShowDialog();
            newFolder = inputBox.ReturnValue;
            inputBox = null;
            // The comparison ignores case, so "Foo" renamed to "foo" counts as unchanged and does
            // nothing.
            if (!string.IsNullOrEmpty(newFolder) && string.Compare(oldFolder, newFolder, true) != 0)
            {
                char[] invalidFileNamesChar = new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };
                bool isLegalName = (newFolder.IndexOfAny(invalidFileNamesChar) == -1) && string.Compare(newFolder, "_icons", true) != 0;
                invalidFileNamesChar = null;
                if (!isLegalName)
                {
                    MessageBox.Show(_LanguageManager.GetStringResource("ArchivePage_RenameFolderError2"), _LanguageManager.GetStringResource("ArchivePage_Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                }
                if (isLegalName)
                {
                    isLegalName = tvFolders.RenameNode(newFolder);
                    if (!isLegalName)
                    {
                        MessageBox.Show(_LanguageManager.GetStringResource("ArchivePage_RenameFolderError"), _LanguageManager.GetStringResource("ArchivePage_Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                if (isLegalName)
                {
                    // The Tag is read again after RenameNode to get the renamed path. For a
                    // database source, stored file paths are moved from the old path to the new
                    // one, and FolderPath is updated only if that also succeeds.
                    renamedSelectedFolder = ((TreeViewItemWithIcon)tvFolders.SelectedItem).Tag.ToString();
                    if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
                        isLegalName = ChangeDatabaseFilePathsAfterFolderRename(selectedFolder, renamedSelectedFolder);
                    if (isLegalName)
                        _ThumbsProps.FolderPath = renamedSelectedFolder;
                }
            }
        }

        private void btnDeleteFolder_Click(object sender, RoutedEventArgs e)
        {
            // The default button is No, so pressing Enter does not delete.
            MessageBoxResult result = MessageBox.Show(_LanguageManager.GetStringResource("ArchivePage_DeleteSelectedFolderQuest"), _LanguageManager.GetStringResource("ArchivePage_Warning"),
                                                     MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
            if (result == MessageBoxResult.Yes)
            {
                bool isDeleted = tvFolders.RemoveNode();

                if (!isDeleted)
                {
                    MessageBox.Show(_LanguageManager.GetStringResource("ArchivePage_DeleteFolderError"), _LanguageManager.GetStringResource("ArchivePage_Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// The button is disabled during the reinitialization. Because the work runs synchronously
        /// on the UI thread, it is enabled again only after the reload returns.
        /// </summary>
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            btnRefresh.IsEnabled = false;

            if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.FOLDERS)
            {
                ReInitializePagePropertiesForFolders();
            }
            else if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
            {
                ReInitializePagePropertiesForDatabase();
            }

            btnRefresh.IsEnabled = true;
        }

        /// <summary>
        /// Passes the folder path to Process.Start only if the directory exists.
        /// </summary>
        private void btnOpenFolderWithExplorer_Click(object sender, RoutedEventArgs e)
        {
            if (tvFolders.SelectedItem == null) return;
            if (!(tvFolders.SelectedItem is TreeViewItemWithIcon)) return;

            string folder = ((TreeViewItemWithIcon)tvFolders.SelectedItem).Tag.ToString();
            if (Directory.Exists(folder))
                System.Diagnostics.Process.Start(folder);
        }

        /// <summary>
        /// Handles one completed IP range. Each available host's name is cut at the first dot, so
        /// "pc01.lan" becomes "pc01", and is added only if _ComputerNamesList does not yet hold it.
        /// </summary>
        private void IpAddressManager_IpAddressRangeCompleted(IpAddressRange ipRange)
        {
            int count = ipRange.IpPropertiesList.Count();
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    IpProperties ipProps = ipRange.IpPropertiesList[i];
                    if (ipProps.IsAvailable)
                    {
                        string computerName = ipProps.HostName;
                        int sepPos = computerName.IndexOf('.');
                        if (sepPos != -1)
                            computerName = computerName.Substring(0, sepPos);
                        bool alreadyFound = _ComputerNamesList.Contains(computerName);
                        if (!alreadyFound)
                        {
                            // Tree changes are queued to the Dispatcher at SystemIdle.
                            // computerName is declared inside the loop, so each queued delegate
                            // keeps its own name.
                            this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new Action(delegate()
                            {
                                tvFolders.AddNetworkItem(computerName, "");
                            }));
                            // The name is recorded right away, before the queued tree add runs, so
                            // a later range in the same scan cannot queue it twice.
                            _ComputerNamesList.Add(computerName);
                        }
                    }
                }
            }
            // Once the whole scan is checked, the tree's waiting state is cleared, also through
            // the Dispatcher.
            if (_IpAddressManager.IsFullChecked)
                this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new Action(delegate()
                {
                    tvFolders.WaitingForNetworkChildNodes(false);
                }));
        }
        
        /// <summary>
        /// Marks that a mouse move began on a thumb being selected.
        /// </summary>
        private void BrowserThumb_MouseMoveForSelection()
        {
            _IsSelectedMouseLeftButtonDown = true;
        }

        /// <summary>
        /// Updates selection after a thumb changes state. It records the mouse start point relative
        /// to MainGrid and counts the thumb as pressed only when it is selected and not locked.
        /// </summary>
        private void BrowserThumb_IsSelectedChanged(BrowserThumb browserThumb, bool isSelectedShiftPressed)
        {
            _MouseLeftButtonDownStartPoint = Mouse.GetPosition(MainGrid);
            _IsSelectedMouseLeftButtonDown = browserThumb.IsSelected && !browserThumb.IsLocked;

            // -1 is replaced in both branches. The file id comes from the MySQL or SQL Server
            // file, whichever backend is in use.
            long fileId = -1;
            if (_IsUsingMySql)
                fileId = browserThumb.MySqlBrowserFile.FileID;
            else
                fileId = browserThumb.SqlServerBrowserFile.FileID;                

            if (_IsSelectedMouseLeftButtonDown)
            {
                // The first selection after a manual selection clears the thumbs selected in the
                // previous folder and resets the flag, so this happens only once.
                if (_IsManualSelection)
                {
                    _IsManualSelection = false;
                    ClearSelectedThumbsInPreviousFolder(fileId);
                }
                // Shift selects a range only when something is already selected; otherwise the
                // thumb is added on its own.
                if (isSelectedShiftPressed && _ThumbsListState.SelectedFilesCount > 0)
                {
                    AddShiftedItemsInSelectedThumbsList(fileId);
                }
                else
                {
                    AddItemInSelectedThumbsList(fileId);
                }
            }
            else
            {
                RemoveItemFromSelectedThumbsList(fileId);
            }
            // For a database source, with nothing selected the category search is rerun, passing
            // whether file categories changed. Otherwise the last selected file's categories are
            // shown.
            if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
            {
                if (_ThumbsListState.SelectedFilesCount == 0)
                    SearchByCategories(true, _IsChangedFileCategories);
                else
                    SearchLastSelectedFileCategories();
            }
            InitializeToolbarButtons();
            // The count is read now and passed to a delegate queued at SystemIdle.
            this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new ArchivePage.UpdateFilesCountDelegate(UpdateSelectedFileCount), _ThumbsListState.SelectedFilesCount);
        }

        /// <summary>
        /// Finds the list entry with the same FileID as the changed SQL Server file. If none is
        /// found, nothing changes, the toolbar included.
        /// </summary>
        private void BrowserThumb_BrowserFileChanged(SqlServerBrowserFile browserFile)
        {
            SqlServerBrowserFile foundItem = _SqlServerBrowserFilesList.Find(delegate(SqlServerBrowserFile item)
            {
                return item.FileID == browserFile.FileID;
            });
            if (foundItem != null)
            {
                // This replaces the item stored in the list with a copy of the changed file.
                _SqlServerBrowserFilesList[_SqlServerBrowserFilesList.IndexOf(foundItem)] = new SqlServerBrowserFile(browserFile);
                InitializeToolbarButtons();
            }        
        }

        /// <summary>
        /// MySQL counterpart of the handler above. It replaces the entry with the same FileID with
        /// a new MySqlBrowserFile built from the changed one, then updates the toolbar.
        /// </summary>
        private void BrowserThumb_BrowserFileChanged(MySqlBrowserFile browserFile)
        {
            MySqlBrowserFile foundItem = _MySqlBrowserFilesList.Find(delegate(MySqlBrowserFile item)
            {
                return item.FileID == browserFile.FileID;
            });

            if (foundItem != null)
            {
                _MySqlBrowserFilesList[_MySqlBrowserFilesList.IndexOf(foundItem)] = new MySqlBrowserFile(browserFile);
                InitializeToolbarButtons();
            }
        }

    }
}
