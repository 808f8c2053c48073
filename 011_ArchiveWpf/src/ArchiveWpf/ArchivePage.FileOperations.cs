/*
 * Deletes the selected archive files from disk, removes their database records (optionally
 * deleting the files too), and pastes cut or copied selections into a folder. Pasting is either a
 * plain file move or copy, or a move or copy that also updates a SQL Server or MySQL archive
 * database, picked from the current server credentials. The batch operations read the selection
 * from _ThumbsListState and the selected browser file paths, show a wait cursor, and post count
 * and progress updates through the Dispatcher at SystemIdle priority. The _IsCutPressed,
 * _IsCopyPressed and _IsManualSelection flags are shared state that the paste methods read and
 * reset. Helpers build a description|extension filter string from an embedded XML resource and
 * find named controls inside the filter list's item template.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity.Validation;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Resources;
using System.Windows.Threading;
using System.Xml;
using ArchiveWpf.SqlServer;

namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for ArchivePage.xaml
    /// </summary>
    public partial class ArchivePage : Page
    {
        #region PrivateMethods

        /// <summary>
        /// Builds a "description|extension|description|extension" string from the Filter entries of
        /// an embedded XML resource, keeping only the entries whose extension text matches one of
        /// the extensions configured in _ThumbsProps.Filters. Returns an empty string if the
        /// resource cannot be read or any step throws.
        /// </summary>
        private string GetExtensionsFilter()
        {
            bool bRet = true;
            string resExtensionsFilter = string.Empty;

            try
            {
                // The configured filters are a ';'-separated list, e.g. "pes;dst" gives { "pes",
                // "dst" }.
                string[] extensions = _ThumbsProps.Filters.Split(';');

                // Pack URI for a resource compiled into the application assembly under the Data
                // folder.
                Uri resUri = new Uri("pack://application:,,,/Data/Filters.xml");
                StreamResourceInfo resInfo = System.Windows.Application.GetResourceStream(resUri);

                // Without a resource stream bRet stays false, and the empty result is returned
                // further down.
                bRet = resInfo != null;
                if (bRet)
                {
                    using (Stream stream = resInfo.Stream)
                    {
                        using (XmlReader xmlReader = XmlReader.Create(stream))
                        {
                            XmlDocument dataDoc = new XmlDocument();
                            dataDoc.Load(xmlReader);

                            XmlNode root = dataDoc.DocumentElement;
                            // Only the direct "Filter" children of the root element are read; each
                            // must hold "Description" and "Extension" child elements.
                            XmlNodeList filters = (XmlNodeList)root.SelectNodes("Filter");

                            for (int i = 0; i < (filters.Count - 1); i++)
                            {
                                // If either child element is missing, SelectSingleNode returns
                                // null and reading InnerText throws, which the outer catch turns
                                // into an empty result.
                                string desc = filters[i].SelectSingleNode("Description").InnerText;
                                string ext = filters[i].SelectSingleNode("Extension").InnerText;

                                bool isFound = false;
                                foreach (string extension in extensions)
                                {
                                    // Matching is a case-insensitive substring test, so "PES"
                                    // matches an Extension of "*.pes". An empty entry, such as one
                                    // left by a trailing ';', matches every filter because any
                                    // string contains "".
                                    isFound = ext.ToLower().Contains(extension.ToLower());
                                    if (isFound)
                                    {
                                        break;
                                    }
                                }

                                if (isFound)
                                {
                                    // The separator goes only between pairs. With two matches:
                                    // "Brother (*.pes)|*.pes|Tajima (*.dst)|*.dst".
                                    if (!string.IsNullOrEmpty(resExtensionsFilter))
                                    {
                                        resExtensionsFilter = resExtensionsFilter + "|";
                                    }
                                    resExtensionsFilter = resExtensionsFilter + desc + "|" + ext;
                                }
                            }
                            dataDoc = null;
                        }
                    }
                }
            }
            catch (Exception)
            {
                bRet = false;
            }

            // Any failure throws away a partly built filter, so callers get either the full result
            // or an empty string.
            if (!bRet)
            {
                resExtensionsFilter = string.Empty;
            }

            return resExtensionsFilter;
        }

        /// <summary>
        /// Returns the "chkFilter" CheckBox generated from the item template for the list item at
        /// index, or null when that item has no container yet or the template holds no such
        /// element.
        /// </summary>
        private CheckBox GetFilterCheckBoxInFiltersListBox(ListBox listbox, int index)
        {
            CheckBox resCheckBox = null;

            // ContainerFromIndex returns null for items whose container has not been generated,
            // e.g. items virtualized out of view, so callers must handle a null result.
            ListBoxItem lbi = listbox.ItemContainerGenerator.ContainerFromIndex(index) as ListBoxItem;
            if (lbi != null)
            {
                // The template's named elements are scoped to the ContentPresenter that hosts the
                // template, not to the ListBoxItem itself, so the presenter is located first.
                ContentPresenter cp = GetFrameworkElementByName<ContentPresenter>(lbi);

                DataTemplate dataTemplate = listbox.ItemTemplate;
                if (dataTemplate != null && cp != null)
                {
                    // FindName needs the template already applied to this presenter; otherwise the
                    // lookup yields null.
                    resCheckBox = dataTemplate.FindName("chkFilter", cp) as CheckBox;
                }
            }

            return resCheckBox;
        }

        /// <summary>
        /// Same lookup as the CheckBox helper, but returns the "txtExtension" TextBox of the item
        /// at index, or null.
        /// </summary>
        private TextBox GetExtensionTextBoxInFiltersListBox(ListBox listbox, int index)
        {
            TextBox resTextBox = null;

            ListBoxItem lbi = listbox.ItemContainerGenerator.ContainerFromIndex(index) as ListBoxItem;
            if (lbi != null)
            {
                ContentPresenter cp = GetFrameworkElementByName<ContentPresenter>(lbi);

                DataTemplate dataTemplate = listbox.ItemTemplate;
                if (dataTemplate != null && cp != null)
                {
                    resTextBox = dataTemplate.FindName("txtExtension", cp) as TextBox;
                }
            }

            return resTextBox;
        }

        /// <summary>
        /// Depth-first search of the visual tree below referenceElement. Returns the first
        /// descendant whose runtime type is exactly T, so subclasses of T do not match, or null if
        /// there is none.
        /// </summary>
        private static T GetFrameworkElementByName<T>(FrameworkElement referenceElement) where T : FrameworkElement
        {
            FrameworkElement child = null;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(referenceElement); i++)
            {
                child = VisualTreeHelper.GetChild(referenceElement, i) as FrameworkElement;

                // The exact type comparison ends the search on the first match. Other
                // FrameworkElements are searched recursively before moving on to the next sibling.
                if (child != null && child.GetType() == typeof(T))
                {
                    break;
                }
                else if (child != null)
                {
                    // child is replaced by the result of the recursive search, which is either a
                    // match or null. If it is null, the loop moves on to the next sibling.
                    child = GetFrameworkElementByName<T>(child);
                    if (child != null && child.GetType() == typeof(T))
                    {
                        break;
                    }
                }
            }

            // When nothing matched, child is either null or not a T, so the cast yields null.
            return child as T;
        }

        /// <summary>
        /// Returns true when any part of child's rendered bounds overlaps the visible area of
        /// scrollViewer, which must be a visual ancestor of child.
        /// </summary>
        private bool IsFullyOrPartiallyVisible(FrameworkElement child, FrameworkElement scrollViewer)
        {
            // TransformToAncestor throws if scrollViewer is not an ancestor of child in the visual
            // tree.
            GeneralTransform ts = child.TransformToAncestor(scrollViewer);
            Rect contentRect = ts.TransformBounds(new Rect(new Point(0.0, 0.0), child.RenderSize));
            Rect viewerRect = new Rect(new Point(0.0, 0.0), scrollViewer.RenderSize);

            // Both rectangles are in scrollViewer coordinates. A child at y 500 to 600 inside a
            // 400-high viewer does not intersect, so the result is false.
            return viewerRect.IntersectsWith(contentRect);
        }

        /// <summary>
        /// Removes the database records of the selected files from the current server. When
        /// isDeletingFiles is true, it first deletes each file from disk and keeps the record if
        /// that deletion throws. It asks for confirmation, reports counts and progress, then
        /// adjusts the total file count and reloads the thumbnails.
        /// </summary>
        private void RemoveFilesInDatabase(bool isDeletingFiles = false)
        {
            // Nothing happens without a selection, and nothing happens unless the user confirms.
            bool bRet = _ThumbsListState.SelectedFilesCount > 0;
            if (bRet)
            {
                string confirmationMsg = string.Empty;

                if (isDeletingFiles)
                {
                    confirmationMsg = _LanguageManager.GetStringResource("ArchivePage_DeleteSelectedFilesQuest");
                }
                else
                {
                    confirmationMsg = _LanguageManager.GetStringResource("ArchivePage_RemoveSelectedFilesQuest");
                }

                // MessageBoxResult.No is the default button, so pressing Enter cancels the
                // removal.
                MessageBoxResult messageBoxResult = MessageBox.Show(confirmationMsg,
                                _LanguageManager.GetStringResource("ArchivePage_Warning"),
                                MessageBoxButton.YesNo,
                                MessageBoxImage.Warning,
                                MessageBoxResult.No);

                bRet = (messageBoxResult == MessageBoxResult.Yes);
            }

            if (bRet)
            {
                Cursor = Cursors.Wait;
                int i = 0;
                int deletedfilescount = 0;

                ResetStateLabels();

                if (isDeletingFiles)
                {
                    // Posting a count of zero first resets the displayed deleted or removed
                    // counter before any file is processed.
                    Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateDeletedFilesCount), deletedfilescount);
                }
                else
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateRemovedFilesCount), deletedfilescount);
                }

                // A current server is required; without one, only the cursor reset at the end
                // runs.
                bRet = !_SvrCredentialsList.IsNullCurrentServer();
                if (bRet)
                {
                    // Paths come from the "RealFilePath" property of the selected browser files.
                    // They are paired by index with _ThumbsListState.SelectedFileIDs, so both
                    // lists must be in the same order.
                    List<string> currentSelectedFilePaths = GetSelectedBrowserFiles<string>("RealFilePath");

                    bRet = currentSelectedFilePaths != null;
                    if (bRet)
                    {
                        // The counts must match, or indexing the paths with j could go out of
                        // range or pair a path with the wrong ID.
                        bRet = currentSelectedFilePaths.Count == _ThumbsListState.SelectedFilesCount;
                    }

                    if (bRet)
                    {
                        string currentConnectionString = _SvrCredentialsList.GetCurrentModelConnectionString();
                        Archive_SelriRa.ServerCredentials serverCredentials = _SvrCredentialsList.GetCurrentServer();

                        try
                        {
                            // The server type picks which entity context, and which
                            // RemoveSelriRaFileInDatabase overload, is used. The SQL Server and
                            // MySQL branches are otherwise the same.
                            if (serverCredentials.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                            {
                                dboSqlServerEntities context = new dboSqlServerEntities(currentConnectionString);

                                // If the database cannot be reached, bRet becomes false, no file
                                // is touched, and the selection is not cleared.
                                bRet = context.Database.Exists();
                                if (bRet)
                                {
                                    _SvrCredentialsList.GetCurrentDatabaseRealRootPath();

                                    for (int j = 0; j < _ThumbsListState.SelectedFilesCount; j++)
                                    {
                                        long currentFileID = _ThumbsListState.SelectedFileIDs[j];
                                        string currentFilePath = currentSelectedFilePaths[j];

                                        bool bRemove = true;

                                        // Try deleting file if needed
                                        if (isDeletingFiles)
                                        {
                                            // A file already missing from disk leaves bRemove
                                            // true, so its database record is still removed.
                                            if (File.Exists(currentFilePath))
                                            {
                                                try
                                                {
                                                    File.Delete(currentFilePath);
                                                }
                                                catch (Exception)
                                                {
                                                    // If the disk deletion throws, the database record
                                                    // is kept, so the row stays consistent with the file
                                                    // still on disk.
                                                    bRemove = false;
                                                }
                                            }
                                        }

                                        // Try deleting from database
                                        if (bRemove)
                                        {
                                            // Removes the record, together with any embroidery
                                            // properties row that shares its ID, and saves
                                            // immediately, so earlier files stay removed even if a
                                            // later one fails.
                                            bRemove = RemoveSelriRaFileInDatabase(ref context, currentFileID);
                                        }

                                        // Report procedure
                                        if (bRemove)
                                        {
                                            // The counter only counts files whose record was
                                            // actually removed. The current value is passed as the
                                            // delegate argument, so each queued update carries the
                                            // count at that moment.
                                            deletedfilescount++;

                                            if (isDeletingFiles)
                                            {
                                                Dispatcher.BeginInvoke(
                                                    DispatcherPriority.SystemIdle,
                                                    new UpdateFilesCountDelegate(UpdateDeletedFilesCount),
                                                    deletedfilescount);
                                            }
                                            else
                                            {
                                                Dispatcher.BeginInvoke(
                                                    DispatcherPriority.SystemIdle,
                                                    new UpdateFilesCountDelegate(UpdateRemovedFilesCount),
                                                    deletedfilescount);
                                            }
                                        }

                                        i++;
                                        // Progress is the fraction of selected files visited,
                                        // whether or not each one succeeded. The third of four
                                        // files gives 3 / 4 = 0.75.
                                        double value = ((double)i / (double)_ThumbsListState.SelectedFilesCount);
                                        Dispatcher.BeginInvoke(
                                            DispatcherPriority.SystemIdle,
                                            new UpdateProgressBarValueDelegate(UpdateProgressBarValue),
                                            value);
                                    }
                                }
                                // The context is disposed here on the normal path only; an
                                // exception thrown in the loop jumps to the catch below.
                                context.Dispose();
                            }
                            else if (serverCredentials.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                            {
                                // MySQL counterpart of the SQL Server branch above, using the
                                // MySQL entity types.
                                ArchiveWpf.MySql.dboMySqlEntities context = new ArchiveWpf.MySql.dboMySqlEntities(currentConnectionString);

                                bRet = context.Database.Exists();
                                if (bRet)
                                {
                                    _SvrCredentialsList.GetCurrentDatabaseRealRootPath();

                                    for (int j = 0; j < _ThumbsListState.SelectedFilesCount; j++)
                                    {
                                        long currentFileID = _ThumbsListState.SelectedFileIDs[j];
                                        string currentFilePath = currentSelectedFilePaths[j];

                                        bool bRemove = true;

                                        // Try deleting file if needed
                                        if (isDeletingFiles)
                                        {
                                            if (File.Exists(currentFilePath))
                                            {
                                                try
                                                {
                                                    File.Delete(currentFilePath);
                                                }
                                                catch (Exception)
                                                {
                                                    bRemove = false;
                                                }
                                            }
                                        }

                                        // Try deleting from database
                                        if (bRemove)
                                        {
                                            // Uses the MySQL overload, which removes the
                                            // selrirafiles row and any embroideryproperties row
                                            // with the same ID.
                                            bRemove = RemoveSelriRaFileInDatabase(ref context, currentFileID);
                                        }

                                        // Report procedure
                                        if (bRemove)
                                        {
                                            deletedfilescount++;

                                            if (isDeletingFiles)
                                            {
                                                Dispatcher.BeginInvoke(
                                                    DispatcherPriority.SystemIdle,
                                                    new UpdateFilesCountDelegate(UpdateDeletedFilesCount),
                                                    deletedfilescount);
                                            }
                                            else
                                            {
                                                Dispatcher.BeginInvoke(
                                                    DispatcherPriority.SystemIdle,
                                                    new UpdateFilesCountDelegate(UpdateRemovedFilesCount),
                                                    deletedfilescount);
                                            }
                                        }

                                        i++;
                                        double value = ((double)i / (double)_ThumbsListState.SelectedFilesCount);
                                        Dispatcher.BeginInvoke(
                                            DispatcherPriority.SystemIdle,
                                            new UpdateProgressBarValueDelegate(UpdateProgressBarValue),
                                            value);
                                    }
                                }
                                context.Dispose();
                            }
                            else
                            {
                                // Any other server type is treated as a failure, so the selection
                                // is left as it was.
                                bRet = false;
                            }
                        }
                        catch (Exception)
                        {
                            // An exception, such as a failed connection check, marks the whole
                            // operation as failed. Files processed before it stay processed.
                            bRet = false;
                        }
                    }

                    if (bRet)
                    {
                        // Failures of single files do not change bRet, so the selection is cleared
                        // once the database step as a whole succeeded.
                        ClearSelectedThumbs(false);
                    }

                    // Removing is done for the current server
                    if (bRet && deletedfilescount > 0)
                    {
                        // The negative delta lowers the stored total by the number of records
                        // actually removed, e.g. -3 after three successes.
                        UpdateDatabaseTotalFilesCount(-deletedfilescount);

                        LoadThumbsList(THUMBSLIST_SHOW_TYPE.FULL_OPTIMIZED);
                    }
                }

                Cursor = null;
            }
        }

        /// <summary>
        /// Adds a SQL Server record for the file at currFilePath with the given type ID, saves it,
        /// and on success copies a thumbnail image into the database image folder. Returns false if
        /// the file info cannot be loaded or the save throws.
        /// </summary>
        private bool AddSelriRaFileInDatabase(
            ref dboSqlServerEntities context, 
            string databaseRealRootPath, 
            string currFilePath, 
            int fileTypeID)
        {
            bool bRet = true;

            // The entity is built with the database root path, from which it reads the file's
            // information in the next call.
            SelriRaFiles selriRaFiles = new SelriRaFiles(databaseRealRootPath);
            // If the file's information cannot be loaded, nothing is added to the context and
            // false is returned.
            bRet = selriRaFiles.LoadInfoFromFile(currFilePath);
            if (bRet)
            {
                selriRaFiles.FileTypeID = fileTypeID;

                context.SelriRaFiles.Add(selriRaFiles);

                try
                {
                    // Validation failures and every other save exception are handled the same way:
                    // both make the method return false.
                    context.SaveChanges();
                }
                catch (System.Data.Entity.Validation.DbEntityValidationException)
                {
                    bRet = false;
                }
                catch (Exception)
                {
                    bRet = false;
                }

                if (bRet)
                {
                    // The thumbnail is created only after the record is saved, so a failed save
                    // leaves no image behind in the database image folder.
                    SqlServerBrowserFile sqlServerBrowserFile = new SqlServerBrowserFile(selriRaFiles);
                    sqlServerBrowserFile.CreateAndCopyImageInDatabaseImageFolder(
                        _ThumbsProps,
                        databaseRealRootPath, true);
                }
            }

            return bRet;
        }

        /// <summary>
        /// MySQL counterpart of the SQL Server overload: it builds a selrirafiles entity, saves it,
        /// and on success creates the thumbnail copy.
        /// </summary>
        private bool AddSelriRaFileInDatabase(
            ref MySql.dboMySqlEntities context,
            string databaseRealRootPath,
            string currFilePath,
            int fileTypeID)
        {
            bool bRet = true;

            MySql.selrirafiles selriRaFiles = new MySql.selrirafiles(databaseRealRootPath);
            bRet = selriRaFiles.LoadInfoFromFile(currFilePath);
            if (bRet)
            {
                selriRaFiles.FileTypeID = fileTypeID;

                context.selrirafiles.Add(selriRaFiles);

                try
                {
                    context.SaveChanges();
                }
                catch (Exception)
                {
                    bRet = false;
                }

                if (bRet)
                {
                    MySqlBrowserFile mySqlBrowserFile = new MySqlBrowserFile(selriRaFiles);
                    mySqlBrowserFile.CreateAndCopyImageInDatabaseImageFolder(
                        _ThumbsProps,
                        databaseRealRootPath, true);
                }
            }

            return bRet;
        }

        /// <summary>
        /// Deletes the SQL Server record with the given FileID, together with the embroidery
        /// properties row that has the same ID. Returns false if no record exists or the save
        /// throws.
        /// </summary>
        private bool RemoveSelriRaFileInDatabase(ref dboSqlServerEntities context, long currentFileID)
        {
            bool bRet = true;

            IQueryable<SelriRaFiles> selriRaFilesIQueryable = context.SelriRaFiles.Where(selriRaFile => selriRaFile.FileID == currentFileID);
            // With no matching file record, the method returns false without changing the context.
            bRet = selriRaFilesIQueryable.Count() > 0;
            if (bRet)
            {
                // Look for embroidery properties
                IQueryable<EmbroideryProperties> embroideryPropertiesIQueryable = context.EmbroideryProperties.Where(
                    embroideryProperties => embroideryProperties.EmbroideryID == currentFileID);


                // Embroidery properties are keyed by the file's ID through EmbroideryID. Only the
                // first matching row is removed.
                if (embroideryPropertiesIQueryable.Count() > 0)
                {
                    // Delete embroidery properties
                    EmbroideryProperties ep = (EmbroideryProperties)embroideryPropertiesIQueryable.First();
                    context.EmbroideryProperties.Remove(ep);
                }

                // Delete selriRa database file
                SelriRaFiles pTsiFiles = (SelriRaFiles)selriRaFilesIQueryable.First();
                context.SelriRaFiles.Remove(pTsiFiles);

                try
                {
                    // A single SaveChanges commits both removals together.
                    context.SaveChanges();
                }
                catch (Exception)
                {
                    bRet = false;
                }
            }

            return bRet;
        }

        /// <summary>
        /// MySQL counterpart: removes the selrirafiles row and the first embroideryproperties row
        /// whose EmbroideryID equals the file ID, in one save.
        /// </summary>
        private bool RemoveSelriRaFileInDatabase(ref MySql.dboMySqlEntities context, long currentFileID)
        {
            bool bRet = true;

            IQueryable<MySql.selrirafiles> selriRaFilesIQueryable = context.selrirafiles.Where(selriRaFile => selriRaFile.FileID == currentFileID);
            bRet = selriRaFilesIQueryable.Count() > 0;
            if (bRet)
            {
                // Look for embroidery properties
                IQueryable<MySql.embroideryproperties> embroideryPropertiesIQueryable = context.embroideryproperties.Where(
                    embroideryProperties => embroideryProperties.EmbroideryID == currentFileID);
                if (embroideryPropertiesIQueryable.Count() > 0)
                {
                    // Delete embroidery properties
                    MySql.embroideryproperties ep = (MySql.embroideryproperties)(embroideryPropertiesIQueryable.First());
                    context.embroideryproperties.Remove(ep);
                }

                // Delete selriRa database file
                MySql.selrirafiles pTsiFiles = (MySql.selrirafiles)selriRaFilesIQueryable.First();
                context.selrirafiles.Remove(pTsiFiles);

                try
                {
                    context.SaveChanges();
                }
                catch (Exception)
                {
                    bRet = false;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Returns the folder path stored in the Tag of the first item in the folder tree, or an
        /// empty string if the tree is empty or that path is not an existing directory.
        /// </summary>
        private string GetRootPath()
        {
            string resRoot = string.Empty;

            ItemCollection explorerTreeViewItems = tvFolders.Items;

            bool bRet = explorerTreeViewItems.Count > 0;
            if (bRet)
            {
                // The first item is cast directly, so the tree's items are expected to be
                // TreeViewItemWithIcon instances.
                WpfControls.TreeViewItemWithIcon treeViewItemWithIcon = (WpfControls.TreeViewItemWithIcon)explorerTreeViewItems.GetItemAt(0);

                bRet = treeViewItemWithIcon != null;
                if (bRet)
                {
                    // The tree item's Tag holds the folder path as text.
                    string tag = treeViewItemWithIcon.Tag.ToString();

                    // The path is returned only if the directory still exists on disk.
                    bRet = !string.IsNullOrEmpty(tag) && Directory.Exists(tag);
                    if (bRet)
                    {
                        resRoot = tag;
                    }
                }
            }

            return resRoot;
        }

        /// <summary>
        /// Points _ThumbsProps.FolderPath at the tree's root folder. If no valid root path is
        /// found, the current folder is kept.
        /// </summary>
        private void SelectRootNode()
        {
            string root = GetRootPath();
            if (!string.IsNullOrEmpty(root))
            {
                _ThumbsProps.FolderPath = root;
            }
        }

        /// <summary>
        /// Deletes the selected files from disk only, with no database access, after confirmation.
        /// Then it clears the selection and reloads the thumbnails if anything was deleted.
        /// </summary>
        private void DeleteSelectedFiles()
        {
            bool bRet = _ThumbsListState.SelectedFilesCount > 0;
            if (bRet)
            {
                MessageBoxResult messageBoxResult = MessageBox.Show(_LanguageManager.GetStringResource("ArchivePage_DeleteSelectedFilesQuest"),
                                _LanguageManager.GetStringResource("ArchivePage_Warning"),
                                MessageBoxButton.YesNo,
                                MessageBoxImage.Warning,
                                MessageBoxResult.No);

                bRet = (messageBoxResult == MessageBoxResult.Yes);
            }

            if (bRet)
            {
                Cursor = Cursors.Wait;
                int i = 0;
                int deletedfilescount = 0;

                ResetStateLabels();

                Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateDeletedFilesCount), deletedfilescount);

                // Uses the "RealFilePath" property, the same one the database removal uses for
                // deleting files on disk.
                List<string> currentSelectedFilePaths = GetSelectedBrowserFiles<string>("RealFilePath");
                if (currentSelectedFilePaths != null)
                {
                    foreach (string currentFilePath in currentSelectedFilePaths)
                    {
                        // A file already missing from disk is not counted as deleted.
                        bool bDeleted = File.Exists(currentFilePath);
                        if (bDeleted)
                        {
                            try
                            {
                                File.Delete(currentFilePath);
                            }
                            catch (Exception)
                            {
                                bDeleted = false;
                            }
                        }

                        if (bDeleted)
                        {
                            deletedfilescount++;

                            Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateDeletedFilesCount), deletedfilescount);
                        }

                        i++;
                        // Progress is divided by the selection count, so 2 of 5 visited files
                        // gives 0.4.
                        double value = ((double)i / (double)_ThumbsListState.SelectedFilesCount);
                        Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateProgressBarValueDelegate(UpdateProgressBarValue), value);
                    }
                }

                // bRet is always true at this point, because the confirmation check is its last
                // assignment, so the selection is cleared even when no file could be deleted.
                if (bRet)
                {
                    ClearSelectedThumbs(false);
                }

                // Removing is done for the current server
                if (bRet && deletedfilescount > 0)
                {
                    // Reloading only when something was deleted avoids refreshing the list for
                    // nothing.
                    LoadThumbsList(THUMBSLIST_SHOW_TYPE.FULL_OPTIMIZED);
                }

                Cursor = null;
            }
        }

        /// <summary>
        /// Moves (when cut) or copies (when copied) the selected files into destDirectoryPath on
        /// disk only, without touching any database record. It skips files that are missing or
        /// would overwrite an existing file, reports counts and progress, and then clears the cut
        /// and copy flags.
        /// </summary>
        private void PasteSelectedFiles(string destDirectoryPath)
        {
            int processedfilescount = 0;

            if (_IsCutPressed)
            {
                // Resets the moved or copied counter to zero before the paste starts.
                Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateMovedFilesCount), processedfilescount);
            }
            else if (_IsCopyPressed)
            {
                Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateCopiedFilesCount), processedfilescount);
            }

            // A paste needs either a pending cut or a pending copy, and at least one selected
            // file.
            bool bRet = (_IsCutPressed || _IsCopyPressed) && _ThumbsListState.SelectedFilesCount > 0;
            if (bRet)
            {
                string existingRootpath = string.Empty;
                // The source folder is taken from the first selected item in the active list, the
                // MySQL or the SQL Server one.
                if (_IsUsingMySql)
                {
                    existingRootpath = Path.GetDirectoryName( 
                        _MySqlBrowserFilesList.Find(item => item.IsSelected).FilePath);
                }
                else
                {
                    existingRootpath = Path.GetDirectoryName(
                        _SqlServerBrowserFilesList.Find(item => item.IsSelected).FilePath);
                }


                // Pasting into the source folder is rejected by a case-insensitive path
                // comparison. Because the flags are only cleared inside the block below, the cut
                // or copy stays pending for another destination.
                bRet = (String.Compare(existingRootpath, destDirectoryPath, true) != 0);
            }

            if (bRet)
            {
                Cursor = Cursors.Wait;
                int i = 0;

                // This uses the "FilePath" property, whereas deletions use "RealFilePath".
                List<string> currentSelectedFilePaths = GetSelectedBrowserFiles<string>("FilePath");
                if (currentSelectedFilePaths != null)
                {
                    foreach (string currentFilePath in currentSelectedFilePaths)
                    {
                        string filename = Path.GetFileName(currentFilePath);
                        // The destination is the target folder joined with the source file name,
                        // e.g. "D:\Target" and "C:\Src\a.pes" give "D:\Target\a.pes".
                        string destFilepath = destDirectoryPath + "\\" + filename;

                        bRet = File.Exists(currentFilePath);
                        if (bRet)
                        {
                            // Existing destination files are never overwritten; such a file is
                            // skipped and not counted.
                            bRet = !File.Exists(destFilepath);
                        }

                        if (bRet)
                        {
                            try
                            {
                                // bRet is reassigned for each file, so one failed move or copy
                                // does not stop the rest.
                                if (_IsCutPressed)
                                {
                                    // Cuting all file properties
                                    File.Move(currentFilePath, destFilepath);
                                }
                                else if (_IsCopyPressed)
                                {
                                    // Copying only the selrira file
                                    File.Copy(currentFilePath, destFilepath);
                                }
                            }
                            catch (Exception)
                            {
                                bRet = false;
                            }
                        }

                        if (bRet)
                        {
                            // The processed counter and the moved or copied counter always show
                            // the same value here.
                            processedfilescount++;

                            Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateProcessedFilesCount), processedfilescount);

                            if (_IsCutPressed)
                            {
                                Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateMovedFilesCount), processedfilescount);
                            }
                            else if (_IsCopyPressed)
                            {
                                Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateCopiedFilesCount), processedfilescount);
                            }
                        }

                        i++;
                        double value = ((double)i / (double)_ThumbsListState.SelectedFilesCount);
                        Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateProgressBarValueDelegate(UpdateProgressBarValue), value);
                    }
                }
                
                if (processedfilescount > 0)
                {
                    // The list is reloaded after a cut, because the files left the shown folder,
                    // or after a manual selection.
                    if (_IsManualSelection || _IsCutPressed)
                    {
                        LoadThumbsList(THUMBSLIST_SHOW_TYPE.FULL_OPTIMIZED);
                    }
                }

                // After a cut or a manual selection, the selection is cleared and the toolbar
                // buttons are set up again.
                if (_IsManualSelection || _IsCutPressed)
                {
                    _IsManualSelection = false;
                    UnselectAllBrowserFiles();
                    InitializeToolbarButtons();
                }

                // The flags are reset so the same clipboard content cannot be pasted twice.
                _IsCutPressed = false;
                _IsCopyPressed = false;
                Cursor = null;
            }
        }

        /// <summary>
        /// Pastes a cut or copied selection into destDirectoryPath, which is expected to lie under
        /// the current database's real root path. A cut moves each file and rewrites its record's
        /// FilePath. A copy copies each file and adds a new record with a type ID derived from its
        /// extension. It stops at the first database that cannot be reached.
        /// </summary>
        private void PasteSelectedFilesInDatabase(string destDirectoryPath)
        {
            string databaseRealRootPath = string.Empty;
            List<string> currentSelectedExistingFilePaths = new List<string>();

            int processedfilescount = 0;
            ResetStateLabels();

            if (_IsCutPressed)
            {
                Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateMovedFilesCount), processedfilescount);
            }
            else if (_IsCopyPressed)
            {
                Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateCopiedFilesCount), processedfilescount);
            }

            // Requires a pending cut or copy, a current server and a non-empty selection.
            bool bRet = (_IsCutPressed || _IsCopyPressed) && !_SvrCredentialsList.IsNullCurrentServer() && _ThumbsListState.SelectedFilesCount > 0;
            if (bRet)
            {
                databaseRealRootPath = _SvrCredentialsList.GetCurrentDatabaseRealRootPath();

                // Pasting directly into the database root folder itself is rejected, using a
                // case-insensitive comparison.
                bRet = (String.Compare(databaseRealRootPath, destDirectoryPath, true) != 0);
            }

            if (bRet)
            {
                currentSelectedExistingFilePaths = GetSelectedBrowserFiles<string>("FilePath");
                bRet = currentSelectedExistingFilePaths != null;
                if (bRet)
                {
                    // The counts must match, because paths are paired with SelectedFileIDs by
                    // index in the loop.
                    bRet = (currentSelectedExistingFilePaths.Count == _ThumbsListState.SelectedFilesCount);
                }
                if (bRet)
                {
                    // The source folder is taken from the first selected path; pasting back into
                    // that same folder is rejected.
                    string existingRootpath = Path.GetDirectoryName(currentSelectedExistingFilePaths[0]);
                    bRet = (String.Compare(existingRootpath, destDirectoryPath, true) != 0);
                }
            }

            if (bRet)
            {
                Cursor = Cursors.Wait;
                int i = 0;

                string currentConnectionString = _SvrCredentialsList.GetCurrentModelConnectionString();

                Archive_SelriRa.ServerCredentials serverCredentials = _SvrCredentialsList.GetCurrentServer();

                try
                {
                    // Each file goes through the same steps: disk move or copy, then type lookup
                    // for copies, then database update.
                    for (int j = 0; j < _ThumbsListState.SelectedFilesCount; j++)
                    {
                        long currentFileID     = _ThumbsListState.SelectedFileIDs[j];
                        string currentExistingFilePath = currentSelectedExistingFilePaths[j];
                        string currentNewDestFilePath  = destDirectoryPath + "\\" + Path.GetFileName(currentExistingFilePath);

                        // Missing sources and existing destinations are skipped without stopping
                        // the loop, and they still count toward progress.
                        bool bProcessed = File.Exists(currentExistingFilePath);
                        if (bProcessed)
                        {
                            bProcessed = !File.Exists(currentNewDestFilePath);
                        }

                        // The file can be moved inside the same database server but on different folders
                        if (bProcessed)
                        {
                            try
                            {
                                // Cuting all file properties
                                if (_IsCutPressed)
                                {
                                    File.Move(currentExistingFilePath, currentNewDestFilePath);
                                }
                                // Copying only the selrira file
                                else if (_IsCopyPressed)
                                {
                                    File.Copy(currentExistingFilePath, currentNewDestFilePath);
                                }
                            }
                            catch (Exception)
                            {
                                bProcessed = false;
                            }
                        }
                        
                        // The type ID is only needed for copies, which add a new record. Cuts keep
                        // the existing record's type.
                        int SelriRaFileTypeID = 0;
                        if (bProcessed)
                        {
                            string fileExtension = Path.GetExtension(currentExistingFilePath);
                            if (_IsCopyPressed)
                            {
                                // If the extension has no known file type, the copied file stays
                                // on disk but no record is added and it is not counted.
                                bProcessed = GetFileTypeID(fileExtension, out SelriRaFileTypeID);
                            }
                        }


                        if (bProcessed)
                        {
                            if (serverCredentials.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
                            {
                                // A new context is opened and disposed for each file, so every
                                // record change is saved on its own.
                                dboSqlServerEntities context = new dboSqlServerEntities(currentConnectionString);

                                bRet = context.Database.Exists();
                                if (bRet)
                                {
                                    if (_IsCutPressed)
                                    {
                                        IQueryable<SelriRaFiles> selriRaFilesIQueryable = context.SelriRaFiles.Where(selriRaFile => selriRaFile.FileID == currentFileID);
                                        bProcessed = selriRaFilesIQueryable.Count() > 0;
                                        if (bProcessed)
                                        {
                                            // Move the selrira database entry
                                            SelriRaFiles selriRaFile = (SelriRaFiles)(selriRaFilesIQueryable.First());
                                            // The stored path is made relative by removing the
                                            // root prefix. With root "D:\Archive" and destination
                                            // "D:\Archive\Roses\a.pes", it becomes "\Roses\a.pes".
                                            // If the destination path is shorter than the root,
                                            // Substring throws, and the outer catch ends the
                                            // paste.
                                            string newDatabaseFilepath = currentNewDestFilePath.Substring(databaseRealRootPath.Length);
                                            selriRaFile.FilePath = newDatabaseFilepath;
                                            try
                                            {
                                                context.SaveChanges();
                                            }
                                            catch (Exception)
                                            {
                                                bProcessed = false;
                                            }
                                        }
                                    }
                                    else if (_IsCopyPressed)
                                    {
                                        // Copying adds a new record for the copy at its
                                        // destination path, which also creates its thumbnail; the
                                        // original record is kept.
                                        bProcessed = AddSelriRaFileInDatabase(
                                            ref context, databaseRealRootPath, currentNewDestFilePath, SelriRaFileTypeID);
                                    }
                                }
                                context.Dispose();
                            }
                            else if (serverCredentials.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                            {
                                ArchiveWpf.MySql.dboMySqlEntities context = new ArchiveWpf.MySql.dboMySqlEntities(currentConnectionString);

                                bRet = context.Database.Exists();
                                if (bRet)
                                {
                                    if (_IsCutPressed)
                                    {
                                        IQueryable<MySql.selrirafiles> selriRaFilesIQueryable = context.selrirafiles.Where(selriRaFile => selriRaFile.FileID == currentFileID);
                                        bProcessed = selriRaFilesIQueryable.Count() > 0;
                                        if (bProcessed)
                                        {
                                            // Move the selrira database entry
                                            MySql.selrirafiles selriRaFile = (MySql.selrirafiles)(selriRaFilesIQueryable.First());
                                            string newDatabaseFilepath = currentNewDestFilePath.Substring(databaseRealRootPath.Length);
                                            selriRaFile.FilePath = newDatabaseFilepath;
                                            try
                                            {
                                                context.SaveChanges();
                                            }
                                            catch (Exception)
                                            {
                                                bProcessed = false;
                                            }
                                        }
                                    }
                                    else if (_IsCopyPressed)
                                    {
                                        bProcessed = AddSelriRaFileInDatabase(
                                            ref context, databaseRealRootPath, currentNewDestFilePath, SelriRaFileTypeID);
                                    }
                                }
                                context.Dispose();
                            }
                        }

                        // bRet is false only when the database could not be reached. In that case
                        // no count or progress update is posted, and the loop ends.
                        if (bRet)
                        {
                            if (bProcessed)
                            {
                                processedfilescount++;

                                Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateProcessedFilesCount), processedfilescount);

                                if (_IsCutPressed)
                                {
                                    Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateMovedFilesCount), processedfilescount);
                                }
                                else if (_IsCopyPressed)
                                {
                                    Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateCopiedFilesCount), processedfilescount);
                                }
                            }

                            i++;
                            double value = ((double)i / (double)_ThumbsListState.SelectedFilesCount);
                            Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateProgressBarValueDelegate(UpdateProgressBarValue), value);
                        }

                        if (!bRet)
                        {
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    // An exception ends the loop and skips the reload below, but the flags and
                    // cursor are still reset.
                    bRet = false;
                }

                if (bRet)
                {
                    if (processedfilescount > 0)
                    {
                        if (_IsManualSelection || _IsCutPressed)
                        {
                            // Only copies add records, so only copies raise the stored total file
                            // count; a cut just moves existing records.
                            if (!_IsCutPressed)
                            {
                                UpdateDatabaseTotalFilesCount(processedfilescount);
                            }

                            LoadThumbsList(THUMBSLIST_SHOW_TYPE.FULL_OPTIMIZED);
                        }
                    }

                    // After a cut or a manual selection, the selection is cleared and the toolbar
                    // is set up again, as in the disk-only paste.
                    if (_IsManualSelection || _IsCutPressed)
                    {
                        _IsManualSelection = false;
                        UnselectAllBrowserFiles();
                        InitializeToolbarButtons();
                    }
                }

                // The cut and copy flags are cleared whether or not the paste succeeded, once the
                // preconditions were met.
                _IsCutPressed = false;
                _IsCopyPressed = false;
                Cursor = null;
            }
        }
        #endregion

    }
}
