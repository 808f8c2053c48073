using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using System.IO.Compression;
using MySql.Data.MySqlClient;
using System.Security.Principal;

namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for ArchivePage.xaml
    /// </summary>
    public partial class ArchivePage : Page
    {
        #region Methods
        /// <summary>
        /// Sets each toolbar button's enabled state from the current selection, source type, server
        /// credentials and clipboard state. It should run again whenever any of these change,
        /// because nothing else refreshes the buttons.
        /// </summary>
        private void InitializeToolbarButtons()
        {
            // Check if at least one file is selected in the ListView.
            bool selectedInFolder = (_ThumbsListState.SelectedFilesCount > 0);
            // Only the first selected file is checked here. The other selected files are assumed
            // to come from the same folder as the first one.
            if (selectedInFolder)
            {
                // Get the first selected file.
                string selectedFileName = GetFirstSelectedBrowserFile<string>("RealFilePath");
                // A selection whose first item has no real path, such as an empty or null path, is
                // treated as if nothing were selected.
                selectedInFolder = !string.IsNullOrEmpty(selectedFileName);

                // Check if the selected file is already located in this folder.
                if (selectedInFolder)
                {
                    string folderPath = Path.GetDirectoryName(selectedFileName);
                    // The comparison ignores case, because Windows paths that differ only in case
                    // name the same folder. A selected file counts as "in this folder" only if its
                    // directory equals the browsed folder exactly, so a file shown from a
                    // subfolder does not count.
                    selectedInFolder = (string.Compare(folderPath, _ThumbsProps.FolderPath, true) == 0);
                }
            }

            // Check if the Copy or Cut command was done at least once and the capability to Paste is available.
            bool IsPasteAvailable = (_ThumbsListState.SelectedFilesCount > 0
                                     && (_IsCopyPressed || _IsCutPressed)
                                     && (!selectedInFolder));

            // Set the toolbar buttons for the corresponding source.
            if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.FOLDERS)
            {
                // Unselect All, Delete, Cut, Copy and Paste toolbar buttons.
                btnUnselectAll.IsEnabled = selectedInFolder;
                btnDelete.IsEnabled = selectedInFolder;
                btnCut.IsEnabled = selectedInFolder;
                btnCopy.IsEnabled = selectedInFolder;
                btnPaste.IsEnabled = IsPasteAvailable;

                // Represent the symbols to machines toolbar button.
                bool IsEnableMIII_Focus = (selectedInFolder
                                           && _ThumbsListState.SelectedFilesCount > 0);
                // The machine buttons take between 1 and 99 files. If 100 or more files are
                // selected, both buttons are turned off before the extension check runs.
                IsEnableMIII_Focus = IsEnableMIII_Focus && _ThumbsListState.SelectedFilesCount < 100;
                bool IsEnableFocus = IsEnableMIII_Focus;
                // Both flags start out equal, and the extension scan can only clear them, never
                // set them. For example, a selection that contains one .fcs file keeps FocusCut
                // enabled but turns Millennium off.
                MIII_Focus_IsEnabled(ref IsEnableMIII_Focus, ref IsEnableFocus);

                btnMillennium.IsEnabled = IsEnableMIII_Focus;
                btnFocusCut.IsEnabled = IsEnableFocus;

                // Represent the Export toolbar buttons.
                // Check if embroideries are selected.
                bool selectedItems = _ThumbsListState.SelectedFilesCount > 0 && selectedInFolder;
                bool isSelectedAllEmbroideries = selectedItems && IsSelectedAllEmbroideries();
                btnExportToFile.IsEnabled = isSelectedAllEmbroideries;
                btnExportToMachine.IsEnabled = isSelectedAllEmbroideries;

                // Enable the Mail button if at least one file is selected.
                btnExportToMail.IsEnabled = selectedItems;

                // Enable the Catalogue button if at least one file is selected and the catalogue module is enabled.
                btnCatalogue.IsEnabled = selectedItems && Application.Current != null && (Application.Current as App).IsCatalogueEnabled;

                // Unselect All From Database toolbar buttons.
                btnUnselectAllInDatabase.IsEnabled = false;

                // Add, Remove, Delete, Cut, Copy and Paste from Database toolbar buttons.
                btnAddFilesInDatabase.IsEnabled = false;
                btnRemoveFilesInDatabase.IsEnabled = false;
                btnDeleteFilesInDatabase.IsEnabled = false;
                btnCutFilesInDatabase.IsEnabled = false;
                btnCopyFilesInDatabase.IsEnabled = false;
                btnPasteFilesInDatabase.IsEnabled = false;

                // Refresh from Database toolbar button.
                btnRefreshDatabase.IsEnabled = false;

                // Rebuild from Database toolbar button.
                btnRebuildDatabase.IsEnabled = false;

                // Represent the symbols to machines from Database toolbar button.
                btnMillenniumFromDatabase.IsEnabled = false;

                // Represent the symbols to machines FOCUS from Database toolbar button.
                btnFocusCutFromDatabase.IsEnabled = false;

                // Add, Move or Delete Folder toolbar buttons.
                btnAddFolder.IsEnabled = true;
                btnRenameFolder.IsEnabled = true;
                btnDeleteFolder.IsEnabled = true;

                // Refresh toolbar button.
                btnRefresh.IsEnabled = true;

                // Stop here so the database branch below cannot override the folder settings. A
                // source type that is neither FOLDER nor DATABASE leaves every button unchanged.
                return;
            }

            // Set the toolbar buttons for the corresponding source.
            if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
            {
                // Get the current server credentials.
                Archive_SelriRa.ServerCredentials objSvrCredentials = _SvrCredentialsList.GetCurrentServer();
                // Without current server credentials, every database action that needs a
                // connection stays disabled. Rebuild and the folder buttons are the exception.
                bool needConnectionSettings = (objSvrCredentials == null);

                // Check if the user is located in the database root folder.
                bool isInDatabaseRootFolder = (tvFolders.Items.Count == 0 || tvFolders.Items[0] == tvFolders.SelectedItem);

                // Check if the selection is in this folder or the subfolders are shown.
                bool selectedItems = (selectedInFolder
                                      || _ThumbsProps.SearchDirOption == SearchOption.AllDirectories);

                // Disable the folder toolbar buttons.
                btnUnselectAll.IsEnabled = false;
                btnDelete.IsEnabled = false;
                btnCut.IsEnabled = false;
                btnCopy.IsEnabled = false;
                btnPaste.IsEnabled = false;
                btnMillennium.IsEnabled = false;
                btnFocusCut.IsEnabled = false;

                bool isSelectedEmbroideries = false;
                bool isSelectedFcs = false;
                bool isSelectedOtherFiles = false;
                // This may query the database, which makes it the slowest step of the method. If
                // it fails, all three flags come back false, so the export and machine buttons end
                // up disabled.
                LoadSelectedBrowserFileTypesInDatabase(ref isSelectedEmbroideries, ref isSelectedFcs, ref isSelectedOtherFiles);

                // A selection only counts if credentials exist and at least one file is selected.
                // For example, with 3 files selected but no current server, the result is false.
                bool selectedFiles = (needConnectionSettings || (_ThumbsListState.SelectedFilesCount <= 0)) ? false : selectedItems;
                // This requires a selection made up only of embroideries. A mixed selection, for
                // example embroideries plus one FCS file, disables export.
                bool selectedOnlyEmbroideries = selectedFiles && isSelectedEmbroideries && !isSelectedFcs && !isSelectedOtherFiles;

                // Represent the Export toolbar buttons.
                btnExportToFile.IsEnabled = selectedOnlyEmbroideries;
                btnExportToMachine.IsEnabled = selectedOnlyEmbroideries;

                // Enable the Mail button if at least one file is selected.
                btnExportToMail.IsEnabled = selectedFiles;

                // Enable the Catalogue button if at least one file is selected and the catalogue module is enabled.
                btnCatalogue.IsEnabled = selectedFiles && Application.Current != null && (Application.Current as App).IsCatalogueEnabled;

                // Unselect All From Database toolbar button.
                btnUnselectAllInDatabase.IsEnabled = (needConnectionSettings || (_ThumbsListState.SelectedFilesCount <= 0)) ? false : selectedItems;

                // Check if a folder on the hard disk is selected.
                string selectedRealPath = _SvrCredentialsList.GetCurrentDatabaseRealRootPath();
                bool isOtherRealFolder = (!string.IsNullOrEmpty(selectedRealPath)
                                          && Directory.Exists(selectedRealPath));
                if (isOtherRealFolder)
                {
                    // Adding files needs a real root folder that exists and is different from the
                    // folder being browsed. This prevents adding a folder's files into itself.
                    isOtherRealFolder = (string.Compare(selectedRealPath, _ThumbsProps.FolderPath, true) != 0);
                }

                btnAddFilesInDatabase.IsEnabled = needConnectionSettings ? false : isOtherRealFolder;
                btnRemoveFilesInDatabase.IsEnabled = !needConnectionSettings && selectedItems && (_ThumbsListState.SelectedFilesCount > 0);
                btnDeleteFilesInDatabase.IsEnabled = !needConnectionSettings && selectedItems && (_ThumbsListState.SelectedFilesCount > 0);
                btnCutFilesInDatabase.IsEnabled = !needConnectionSettings && selectedItems && (_ThumbsListState.SelectedFilesCount > 0);
                btnCopyFilesInDatabase.IsEnabled = !needConnectionSettings && selectedItems && (_ThumbsListState.SelectedFilesCount > 0);
                // Paste still follows the clipboard rule computed above, but it also needs
                // credentials here.
                btnPasteFilesInDatabase.IsEnabled = needConnectionSettings ? false : IsPasteAvailable;

                // Refresh toolbar button.
                btnRefreshDatabase.IsEnabled = !needConnectionSettings;

                // Rebuild toolbar button.
                btnRebuildDatabase.IsEnabled = true;

                // Represent the symbols to machines toolbar button.
                bool IsEnableMIII_Focus = (!needConnectionSettings && ((_ThumbsListState.SelectedFilesCount > 0) && (_ThumbsListState.SelectedFilesCount < 100)));
                IsEnableMIII_Focus = IsEnableMIII_Focus && selectedItems;
                // Millennium needs a selection made up only of embroideries. FOCUS, below, needs
                // one made up only of FCS files, so the two buttons are never enabled together.
                IsEnableMIII_Focus = IsEnableMIII_Focus && isSelectedEmbroideries && !isSelectedFcs && !isSelectedOtherFiles;
                bool IsEnableFocus = (!needConnectionSettings && ((_ThumbsListState.SelectedFilesCount > 0) && (_ThumbsListState.SelectedFilesCount < 100)));
                IsEnableFocus = IsEnableFocus && selectedItems;
                IsEnableFocus = IsEnableFocus && isSelectedFcs && !isSelectedEmbroideries && !isSelectedOtherFiles;
                btnMillenniumFromDatabase.IsEnabled = IsEnableMIII_Focus;
                btnFocusCutFromDatabase.IsEnabled = IsEnableFocus;

                // Add or Delete Folder toolbar buttons.
                btnAddFolder.IsEnabled = true;
                btnRenameFolder.IsEnabled = !isInDatabaseRootFolder;
                btnDeleteFolder.IsEnabled = !isInDatabaseRootFolder;

                // Refresh toolbar button.
                btnRefresh.IsEnabled = true;
            }
        }

        /// <summary>
        /// Unknown names fall back to null, which restores the page's inherited default cursor.
        /// Each named cursor is read from a TextBlock resource, so the cast throws if that resource
        /// is missing or is a different type.
        /// </summary>
        private void UpdateCursor(string cursorType)
        {
            switch (cursorType)
            {
                case "Rebuilding":
                    this.Cursor = ((TextBlock)this.Resources["RebuildingCursor"]).Cursor;
                    break;

                case "Refreshing":
                    this.Cursor = ((TextBlock)this.Resources["RefreshingCursor"]).Cursor;
                    break;

                case "Reordering":
                    this.Cursor = ((TextBlock)this.Resources["ReorderingCursor"]).Cursor;
                    break;

                case "Loading":
                    this.Cursor = ((TextBlock)this.Resources["LoadingCursor"]).Cursor;
                    break;

                case "Switching":
                    this.Cursor = ((TextBlock)this.Resources["SwitchingCursor"]).Cursor;
                    break;

                case "Waiting":
                    this.Cursor = ((TextBlock)this.Resources["WaitingCursor"]).Cursor;
                    break;

                default:
                    this.Cursor = null;
                    break;
            }
        }

        /// <summary>
        /// Update the database total files count. 
        /// </summary>
        /// <param name="filesCount">The database total files count.</param>
        private void UpdateDbTotalFilesCount(int filesCount)
        {
            lblDbTotalFilesCount.Content = _LanguageManager.GetStringResource("ArchivePage_DatabaseFiles") + " " + filesCount.ToString();
        }

        /// <summary>
        /// Update the folder files count.
        /// </summary>
        /// <param name="filesCount">The folder files count.</param>
        private void UpdateFolderFilesCount(int filesCount)
        {
            lblFolderFilesCount.Content = _LanguageManager.GetStringResource("ArchivePage_FolderFiles") + " " + filesCount.ToString();
        }

        /// <summary>
        /// Update the files count processed during rebuilding.
        /// </summary>
        /// <param name="filesCount">The processed files count.</param>
        private void UpdateProcessedFilesCount(int filesCount)
        {
            // The processed-files label is visible only while a rebuild is running. In every other
            // state it is collapsed, even though its text is still updated.
            if (_ThumbsListState.IsRebuilding)
            {
                lblProcessedFilesCount.Visibility = Visibility.Visible;
            }
            else
            {
                lblProcessedFilesCount.Visibility = Visibility.Collapsed;
            }
            lblProcessedFilesCount.Content = _LanguageManager.GetStringResource("ArchivePage_ProcessedFiles") + " " + filesCount.ToString();
        }

        /// <summary>
        /// Update the thumbnails count processed.
        /// </summary>
        /// <param name="thumbsCount">The thumbnails count.</param>
        private void UpdateProcessedThumbsCount(int thumbsCount)
        {
            lblProcessedThumbsCount.Content = _LanguageManager.GetStringResource("ArchivePage_LastProcessed") + " " + thumbsCount.ToString();
        }

        /// <summary>
        /// Update the added files count.
        /// </summary>
        /// <param name="filesCount">The added files count.</param>
        private void UpdateAddedFilesCount(int filesCount)
        {
            lblAddedFilesCount.Content = _LanguageManager.GetStringResource("ArchivePage_AddedFiles") + " " + filesCount.ToString();
            // IsVisible is also false when a parent element is hidden. In that case setting
            // Visibility again is harmless, and it makes sure the label appears once the parent is
            // shown.
            if (!lblAddedFilesCount.IsVisible)
            {
                lblAddedFilesCount.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Update the updated files count.
        /// </summary>
        /// <param name="filesCount">The updated files count.</param>
        private void UpdateUpdatedFilesCount(int filesCount)
        {
            lblUpdatedFilesCount.Content = _LanguageManager.GetStringResource("ArchivePage_UpdatedFiles") + " " + filesCount.ToString();
            if (!lblUpdatedFilesCount.IsVisible)
            {
                lblUpdatedFilesCount.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Update the deleted files count.
        /// </summary>
        /// <param name="filesCount">The deleted files count.</param>
        private void UpdateDeletedFilesCount(int filesCount)
        {
            lblDeletedFilesCount.Content = _LanguageManager.GetStringResource("ArchivePage_DeletedFiles") + " " + filesCount.ToString();
            if (!lblDeletedFilesCount.IsVisible)
            {
                lblDeletedFilesCount.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Update the removed files count.
        /// </summary>
        /// <param name="filesCount">The removed files count.</param>
        private void UpdateRemovedFilesCount(int filesCount)
        {
            lblRemovedFilesCount.Content = _LanguageManager.GetStringResource("ArchivePage_RemovedFiles") + " " + filesCount.ToString();
            if (!lblRemovedFilesCount.IsVisible)
            {
                lblRemovedFilesCount.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Update the copied files count.
        /// </summary>
        /// <param name="filesCount">The copied files count.</param>
        private void UpdateCopiedFilesCount(int filesCount)
        {
            lblCopiedFilesCount.Content = _LanguageManager.GetStringResource("ArchivePage_CopiedFiles") + " " + filesCount.ToString();
            if (!lblCopiedFilesCount.IsVisible)
            {
                lblCopiedFilesCount.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Update the moved files count.
        /// </summary>
        /// <param name="filesCount">The moved files count.</param>
        private void UpdateMovedFilesCount(int filesCount)
        {
            lblMovedFilesCount.Content = _LanguageManager.GetStringResource("ArchivePage_MovedFiles") + " " + filesCount.ToString();
            if (!lblMovedFilesCount.IsVisible)
            {
                lblMovedFilesCount.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Update the total files not found count.
        /// </summary>
        /// <param name="filesNotFoundCount">The total number of files not found.</param>
        private void UpdateDbTotalFilesNotFoundCount(int filesNotFoundCount)
        {
            lblDbTotalFilesNotFoundCount.Content = _LanguageManager.GetStringResource("ArchivePage_TotalFilesNotFound") + " " + filesNotFoundCount.ToString();
            if (!lblDbTotalFilesNotFoundCount.IsVisible)
            {
                lblDbTotalFilesNotFoundCount.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Update the database files not found count.
        /// </summary>
        /// <param name="filesNotFoundCount">The number of database files not found.</param>
        private void UpdateDbFolderFilesNotFoundCount(int filesNotFoundCount)
        {
            lblDbFolderFilesNotFoundCount.Content = _LanguageManager.GetStringResource("ArchivePage_DatabaseFilesNotFound") + " " + filesNotFoundCount.ToString();
            if (!lblDbFolderFilesNotFoundCount.IsVisible)
            {
                lblDbFolderFilesNotFoundCount.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Update the selected files count in the files toolbar.
        /// </summary>
        /// <param name="filesCount">The total count of the selected files.</param>
        private void UpdateSelectedFileCount(int filesCount)
        {
            lblSelectedFilesCount.Content = _LanguageManager.GetStringResource("ArchivePage_SelectedFiles") + " " + filesCount.ToString();
        }

        /// <summary>
        /// Update the StateBar while the database is rebuilding files.
        /// </summary>
        /// <param name="processedFilesCount">The processed files count.</param>
        /// <param name="dbTotalFilesCount">The database total files count.</param>
        /// <param name="addedFilesCount">The added files count.</param>
        private void UpdateStateBarForRebuilding(int processedFilesCount, int dbTotalFilesCount, int addedFilesCount, int filesToCheckCount)
        {
            // This computes the fraction done, which is then scaled to the bar's maximum. For
            // example, 30 of 120 files gives 0.25, so with a Maximum of 100 the bar shows 25. A
            // zero file count with files already processed gives infinity, and the bar is then
            // filled.
            double tempProgressBarValue = ((double)processedFilesCount / (double)filesToCheckCount);
            if (Double.IsInfinity(tempProgressBarValue) || Double.IsNaN(tempProgressBarValue))
            {
                pbStatus.Value = pbStatus.Maximum;
            }
            else
            {
                pbStatus.Value = tempProgressBarValue * pbStatus.Maximum;
            }

            lblDbTotalFilesCount.Content = _LanguageManager.GetStringResource("ArchivePage_DatabaseFiles") + " " + dbTotalFilesCount.ToString();
            // The label shows progress as "processed/total", for example "30/120".
            lblProcessedFilesCount.Content = _LanguageManager.GetStringResource("ArchivePage_ProcessedFiles") + " " + processedFilesCount.ToString() + "/" + filesToCheckCount.ToString();
            if (!lblProcessedFilesCount.IsVisible)
            {
                lblProcessedFilesCount.Visibility = Visibility.Visible;
            }
            lblAddedFilesCount.Content = _LanguageManager.GetStringResource("ArchivePage_AddedFiles") + " " + addedFilesCount.ToString();
            if (!lblAddedFilesCount.IsVisible)
            {
                lblAddedFilesCount.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Update the StateBar after the database has been rebuilded
        /// </summary>
        /// <param name="dbTotalFilesCount">The database total files count.</param>
        /// <param name="addedFilesCount">The added files count.</param>
        /// <param name="filesNotFoundCount">The database files not found count.</param>
        private void UpdateStateBarAfterRebuilding(int dbTotalFilesCount, int addedFilesCount, int filesNotFoundCount)
        {
            lblDbTotalFilesCount.Content = _LanguageManager.GetStringResource("ArchivePage_DatabaseFiles") + " " + dbTotalFilesCount.ToString();
            lblAddedFilesCount.Content = _LanguageManager.GetStringResource("ArchivePage_AddedFiles") + " " + addedFilesCount.ToString();
            if (!lblAddedFilesCount.IsVisible)
            {
                lblAddedFilesCount.Visibility = Visibility.Visible;
            }
            lblDbFolderFilesNotFoundCount.Content = _LanguageManager.GetStringResource("ArchivePage_DatabaseFilesNotFound") + " " + filesNotFoundCount.ToString();
            if (!lblDbFolderFilesNotFoundCount.IsVisible)
            {
                lblDbFolderFilesNotFoundCount.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Update the StateBar while the database is refreshing files.
        /// </summary>
        /// <param name="processedFilesCount">The processed files count.</param>
        /// <param name="filesToCheckCount">The files to check count.</param>
        private void UpdateStateBarForRefreshing(int processedFilesCount, int filesToCheckCount, int filesNotFoundCount)
        {
            // This uses the same fraction as in the rebuild case. For example, 50 of 200 files
            // gives 0.25 of Maximum, and a zero total with files already processed fills the bar.
            double tempProgressBarValue = ((double)processedFilesCount / (double)filesToCheckCount);
            if (Double.IsInfinity(tempProgressBarValue) || Double.IsNaN(tempProgressBarValue))
            {
                pbStatus.Value = pbStatus.Maximum;
            }
            else
            {
                pbStatus.Value = tempProgressBarValue * pbStatus.Maximum;
            }

            lblProcessedFilesCount.Content = _LanguageManager.GetStringResource("ArchivePage_ProcessedFiles") + " " + processedFilesCount.ToString() + "/" + filesToCheckCount.ToString();
            if (!lblProcessedFilesCount.IsVisible)
            {
                lblProcessedFilesCount.Visibility = Visibility.Visible;
            }

            lblDbTotalFilesNotFoundCount.Content = _LanguageManager.GetStringResource("ArchivePage_TotalFilesNotFound") + " " + filesNotFoundCount.ToString();
            if (!lblDbTotalFilesNotFoundCount.IsVisible)
            {
                lblDbTotalFilesNotFoundCount.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Update the StateBar after the database has been refreshed
        /// </summary>
        /// <param name="dbTotalFilesCount">The database total files count.</param>
        /// <param name="updatedFilesCount">The updated files count.</param>
        private void UpdateStateBarAfterRefreshing(int dbTotalFilesCount, int updatedFilesCount, int filesNotFoundCount)
        {
            lblDbTotalFilesCount.Content = _LanguageManager.GetStringResource("ArchivePage_DatabaseFiles") + " " + dbTotalFilesCount.ToString();
            lblUpdatedFilesCount.Content = _LanguageManager.GetStringResource("ArchivePage_UpdatedFiles") + " " + updatedFilesCount.ToString();
            if (!lblUpdatedFilesCount.IsVisible)
            {
                lblUpdatedFilesCount.Visibility = Visibility.Visible;
            }
            lblDbFolderFilesNotFoundCount.Content = _LanguageManager.GetStringResource("ArchivePage_DatabaseFilesNotFound") + " " + filesNotFoundCount.ToString();
            if (!lblDbFolderFilesNotFoundCount.IsVisible)
            {
                lblDbFolderFilesNotFoundCount.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Change the Popup's Search position.
        /// </summary>
        private void ChangeSearchPopupPosition()
        {
            // This takes the centre of the Search button and maps it to page coordinates, then
            // uses that point to place the popup on the canvas. It reads Width and Height, so the
            // button needs an explicit size.
            System.Windows.Point point = new Point(btnSearch.Width / 2, btnSearch.Height / 2);
            System.Windows.Point point2 = btnSearch.TransformToAncestor(this).Transform(point);
            brdSearch.SetValue(Canvas.LeftProperty, point2.X);
            brdSearch.SetValue(Canvas.TopProperty, point2.Y);
        }

        /// <summary>
        /// Reset all the State bar labels.
        /// </summary>
        private void ResetStateLabels()
        {
            // The total, folder, selected and processed labels are left alone here. Only the
            // per-operation result labels are cleared and collapsed.
            lblAddedFilesCount.Content = string.Empty;
            lblUpdatedFilesCount.Content = string.Empty;
            lblDeletedFilesCount.Content = string.Empty;
            lblRemovedFilesCount.Content = string.Empty;
            lblMovedFilesCount.Content = string.Empty;
            lblCopiedFilesCount.Content = string.Empty;
            lblDbTotalFilesNotFoundCount.Content = string.Empty;
            lblDbFolderFilesNotFoundCount.Content = string.Empty;
            lblAddedFilesCount.Visibility = Visibility.Collapsed;
            lblUpdatedFilesCount.Visibility = Visibility.Collapsed;
            lblDeletedFilesCount.Visibility = Visibility.Collapsed;
            lblRemovedFilesCount.Visibility = Visibility.Collapsed;
            lblMovedFilesCount.Visibility = Visibility.Collapsed;
            lblCopiedFilesCount.Visibility = Visibility.Collapsed;
            lblDbTotalFilesNotFoundCount.Visibility = Visibility.Collapsed;
            lblDbFolderFilesNotFoundCount.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Update the progress bar value.
        /// </summary>
        /// <param name="pbValue">The progress bar value.</param>
        private void UpdateProgressBarValue(double pbValue)
        {
            // The caller passes a fraction between 0 and 1, not an absolute value. Infinity fills
            // the bar, which covers a division by a zero total.
            if (Double.IsInfinity(pbValue))
            {
                pbStatus.Value = pbStatus.Maximum;
                return;
            }
            pbStatus.Value = pbValue * pbStatus.Maximum;
        }

        /// <summary>
        /// Check the physical file extension in order to enable or not the symbols to MIII and FOCUS.
        /// </summary>
        /// <param name="IsEnableMIII">To modify the toolbar button to send symbols to MIII.</param>
        /// <param name="IsEnableFocus">To modify the toolbar button to send symbols to FOCUS.</param>
        private void MIII_Focus_IsEnabled(ref bool IsEnableMIII, ref bool IsEnableFocus)
        {
            // If the flag is already false on entry, both flags are left exactly as they were
            // passed in. No paths are read in that case.
            if (IsEnableMIII)
            {
                List<string> pathList = GetSelectedBrowserFiles<string>("RealFilePath");
                if (pathList != null)
                {
                    string temp;

                    foreach (string path in pathList)
                    {
                        // Extensions are compared in lower case, so ".PNG" and ".png" behave the
                        // same.
                        temp = Path.GetExtension(path).ToLower();

                        switch (temp)
                        {
                            case ".bmp":
                            case ".jpg":
                            case ".jpeg":
                            case ".png":
                            case ".gif":
                            case ".tif":
                            case ".tiff":
                            case ".pcx":
                                IsEnableFocus = false;
                                IsEnableMIII = false;
                                break;

                            case ".cxm":
                                IsEnableFocus = false;
                                break;

                            case ".fcs":
                                IsEnableMIII = false;
                                break;
                        }

                        // Once both buttons are disabled, no later file can re-enable them, so the
                        // remaining paths are skipped.
                        if (IsEnableMIII == false && IsEnableFocus == false)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    // If the selected paths cannot be read, both machine buttons are disabled.
                    IsEnableFocus = false;
                    IsEnableMIII = false;
                }
            }
        }

        /// <summary>
        /// Check the physical file extension in order to enable or not the Export to File toolbar buttons.
        /// </summary>
        /// <returns>True if all selected is an embroidery</returns>
        private bool IsSelectedAllEmbroideries()
        {
            // Returns true only if every selected file name ends in .cxm or .pmu, or in one of the
            // extensions listed in _EmbrTypes. An empty selection returns false.
            bool IsSelectedAllEmbroideries = (_ThumbsListState.SelectedFilesCount > 0);

            if (IsSelectedAllEmbroideries)
            {
                List<string> pathList = GetSelectedBrowserFiles<string>("FileName");
                IsSelectedAllEmbroideries = (pathList != null);
                if (IsSelectedAllEmbroideries)
                {
                    // If the number of names read differs from the selection count, the method
                    // returns false. This avoids approving a selection that was only partly read.
                    IsSelectedAllEmbroideries = (pathList.Count == _ThumbsListState.SelectedFilesCount);
                }
                if (IsSelectedAllEmbroideries)
                {
                    foreach (string path in pathList)
                    {
                        IsSelectedAllEmbroideries = path.ToLower().EndsWith(".cxm", StringComparison.InvariantCultureIgnoreCase);
                        if (!IsSelectedAllEmbroideries)
                        {
                            IsSelectedAllEmbroideries = path.ToLower().EndsWith(".pmu", StringComparison.InvariantCultureIgnoreCase);
                        }
                        if (!IsSelectedAllEmbroideries)
                        {
                            foreach (EmbroideryType embrType in _EmbrTypes.EmbrTypesList)
                            {
                                // Extensions are matched in lower case with a dot added in front.
                                // For example, an Estensione of "ABC" matches "file.abc".
                                IsSelectedAllEmbroideries = path.ToLower().EndsWith("." + embrType.Estensione.ToLower());
                                if (IsSelectedAllEmbroideries)
                                {
                                    break;
                                }
                            }
                        }
                        if (!IsSelectedAllEmbroideries)
                        {
                            break;
                        }
                    }
                }
            }

            return IsSelectedAllEmbroideries;
        }

        /// <summary>
        /// Load the file types selected from Browser.
        /// </summary>
        /// <param name="isSelectedEmbroideries">Set if embroideries are selected.</param>
        /// <param name="isSelectedFcs">Set if FCS files are selected.</param>
        /// <param name="isSelectedOtherFiles">Set if other files are selected.</param>
        private void LoadSelectedBrowserFileTypesInDatabase(ref bool isSelectedEmbroideries, ref bool isSelectedFcs, ref bool isSelectedOtherFiles)
        {
            // The three ref flags are only set when the query succeeds. On any failure, or when
            // nothing is selected, all of them are reset to false at the end.
            bool result = true;

            result = (_ThumbsListState.SelectedFilesCount > 0);
            if (result)
            {
                string connectionString = _SvrCredentialsList.GetCurrentModelConnectionString();
                try
                {
                    if (_IsUsingMySql)
                    {
                        using (var context = new ArchiveWpf.MySql.dboMySqlEntities(connectionString))
                        {
                            // If the database does not exist, the queries are skipped and every
                            // flag is cleared.
                            result = context.Database.Exists();
                            if (result)
                            {
                                // File type IDs are split into three groups: 1 to 26, exactly 36,
                                // and everything else above 26. Only the selected file IDs that
                                // appear in each group set that group's flag.
                                var selriRaFiles = from selriRaFile in context.selrirafiles
                                                    where selriRaFile.FileTypeID >= 1 && selriRaFile.FileTypeID <= 26
                                                    select selriRaFile.FileID;
                                // The query runs when Intersect is evaluated, and it compares the
                                // selected IDs with the matching FileID values.
                                isSelectedEmbroideries = _ThumbsListState.SelectedFileIDs.Intersect(selriRaFiles).Any();
                            }
                            if (result)
                            {
                                var selriRaFiles = from selriRaFile in context.selrirafiles
                                                    where selriRaFile.FileTypeID == 36
                                                    select selriRaFile.FileID;
                                isSelectedFcs = _ThumbsListState.SelectedFileIDs.Intersect(selriRaFiles).Any();
                            }
                            if (result)
                            {
                                var selriRaFiles = from selriRaFile in context.selrirafiles
                                                    where (selriRaFile.FileTypeID > 26 && selriRaFile.FileTypeID < 36) || selriRaFile.FileTypeID > 36
                                                    select selriRaFile.FileID;
                                isSelectedOtherFiles = _ThumbsListState.SelectedFileIDs.Intersect(selriRaFiles).Any();
                            }
                        }
                    }
                    else
                    {
                        // SQL Server gets the same queries as MySQL. Only the context and the
                        // table name casing differ.
                        using (var context = new ArchiveWpf.SqlServer.dboSqlServerEntities(connectionString))
                        {
                            result = context.Database.Exists();
                            if (result)
                            {
                                var selriRaFiles = from selriRaFile in context.SelriRaFiles
                                                    where selriRaFile.FileTypeID >= 1 && selriRaFile.FileTypeID <= 26
                                                    select selriRaFile.FileID;
                                isSelectedEmbroideries = _ThumbsListState.SelectedFileIDs.Intersect(selriRaFiles).Any();
                            }
                            if (result)
                            {
                                var selriRaFiles = from selriRaFile in context.SelriRaFiles
                                                    where selriRaFile.FileTypeID == 36
                                                    select selriRaFile.FileID;
                                isSelectedFcs = _ThumbsListState.SelectedFileIDs.Intersect(selriRaFiles).Any();
                            }
                            if (result)
                            {
                                var selriRaFiles = from selriRaFile in context.SelriRaFiles
                                                    where (selriRaFile.FileTypeID > 26 && selriRaFile.FileTypeID < 36) || selriRaFile.FileTypeID > 36
                                                    select selriRaFile.FileID;
                                isSelectedOtherFiles = _ThumbsListState.SelectedFileIDs.Intersect(selriRaFiles).Any();
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception, such as a connection or query failure, is turned into "no
                    // types selected" instead of being propagated.
                    result = false;
                }
            }

            // This resets the flags so callers never see partial results, for example embroideries
            // set true just before a later query fails.
            if (!result)
            {
                isSelectedEmbroideries = false;
                isSelectedFcs = false;
                isSelectedOtherFiles = false;
            }
        }

        /// <summary>
        /// Load the settings on the Browser controls.
        /// </summary>
        private void LoadControlsSettings()
        {
            // Load sort order checkbox in the file toolbar.
            switch (_ThumbsProps.SortField)
            {
                // An unknown or empty sort field falls back to sorting by name.
                case "FileName":
                    rbOrderByName.IsChecked = true;
                    break;

                case "LastWriteTime":
                    rbOrderByDate.IsChecked = true;
                    break;

                case "Size":
                    rbOrderBySize.IsChecked = true;
                    break;

                case "ColorCount":
                    rbOrderByColors.IsChecked = true;
                    break;

                case "StitchCount":
                    rbOrderByStitches.IsChecked = true;
                    break;

                default:
                    rbOrderByName.IsChecked = true;
                    break;
            }
            // This runs after the radio button is checked so the toolbar images match the restored
            // sort order.
            ChangeSortOrderToolbarImages();

            // Load the full mode checkbox.
            if (_ThumbsProps.SearchFullMode)
            {
                chkPopupSearchFullMode.IsChecked = true;
            }
            else
            {
                chkPopupSearchFullMode.IsChecked = false;
            }

            // Load checkboxes in the Show subreport.
            chkShowSize.IsChecked = _ThumbsProps.IsSizeVisible;
            chkShowStitchCount.IsChecked = _ThumbsProps.IsStitchCountVisible;
            chkShowColorCount.IsChecked = _ThumbsProps.IsColorCountVisible;
            chkShowLastWriteTime.IsChecked = _ThumbsProps.IsLastWriteTimeVisible;
            chkShowCommands.IsChecked = _ThumbsProps.IsCommandsVisible;
            chkShowIcon.IsChecked = !_ThumbsProps.IsGenericThumbnail;
            chkIsShowedSubFolders.IsChecked = (_ThumbsProps.SearchDirOption == SearchOption.AllDirectories);
            
            // Load the controls size.
            int toolBarButtonsSize = WindowProperties.GetToolbarButtonsSizeFromPropertiesSettings();
            ResizeControlsInStackPanel(spSource, toolBarButtonsSize);
            ResizeControlsInStackPanel(spFilters, toolBarButtonsSize);
            // spMainFilters sits inside lstFilters' template, so it can only be found through the
            // visual tree after the template has been applied. Only the first match is resized.
            foreach (var stackPanel in FindVisualChildren<System.Windows.Controls.StackPanel>(lstFilters))
            {
                if (stackPanel.Name == "spMainFilters")
                {
                    ResizeControlsInStackPanel(stackPanel, toolBarButtonsSize);
                    break;
                }
            }
            ResizeControlsInStackPanel(spOrderBy, toolBarButtonsSize);
            ResizeControlsInStackPanel(spShowDetails, toolBarButtonsSize);
            ResizeControlsInStackPanel(spFileOperations, toolBarButtonsSize);
            ResizeControlsInStackPanel(spDatabaseToolbox, toolBarButtonsSize);
            ResizeControlsInStackPanel(spFileExport, toolBarButtonsSize);
        }

        /// <summary>
        /// Resize the controls inside the stack panel
        /// </summary>
        /// <param name="pnl">the stack panel</param>
        /// <param name="ctrlSize">the new size</param>
        private void ResizeControlsInStackPanel(StackPanel pnl, int ctrlSize)
        {
            // Only direct children are resized: check boxes, radio buttons and ButtonExtended
            // controls. Check boxes inside a ListBox are reached through its visual tree instead.
            foreach (var control in pnl.Children.OfType<FrameworkElement>())
            {
                // Resize CheckBoxes.
                if (control is System.Windows.Controls.CheckBox || control is System.Windows.Controls.RadioButton || control is WpfControls.ButtonExtended)
                {
                    control.Width = ctrlSize;
                    control.Height = ctrlSize;
                }

                // Resize CheckBoxes enclosed inside a ListBox.
                if (control is System.Windows.Controls.ListBox)
                {
                    foreach (var childItem in FindVisualChildren<System.Windows.Controls.CheckBox>(control))
                    {
                        childItem.Width = ctrlSize;
                        childItem.Height = ctrlSize;
                    }
                }
            }
        }
        
        /// <summary>
        /// Resize the categories column to fit the page.
        /// </summary>
        private void ResizeCategories()
        {
            // When the column is expanded it is kept at least 230 pixels wide, and when collapsed
            // at least 30. This happens before the width mismatch is corrected.
            if (this.defCategories.Visible)
            {
                if (this.expCategories.IsExpanded)
                {
                    if (this.brdCategories.ActualWidth < 230)
                    {
                        this.defCategories.Width = new GridLength(230, GridUnitType.Pixel);
                    }
                }
                else
                {
                    if (this.brdCategories.ActualWidth < 30)
                    {
                        this.defCategories.Width = new GridLength(30, GridUnitType.Pixel);
                    }
                }

                // Any difference between the grid width and the dock panel width is taken out of
                // the categories column. For example, a 1000-pixel grid and a 980-pixel panel give
                // resWidth 20, so the column shrinks by 20, but never below MinWidth.
                int resWidth = (int)(this.MainGrid.ActualWidth - this.dpMain.ActualWidth);
                if (resWidth != 0)
                {
                    double newCategoriesWidth = this.defCategories.ActualWidth - resWidth;
                    if (newCategoriesWidth < this.defCategories.MinWidth)
                    {
                        newCategoriesWidth = this.defCategories.MinWidth;
                    }
                    this.defCategories.Width = new GridLength(newCategoriesWidth, GridUnitType.Pixel);
                    // The grid width is pinned to the panel width so that the next call starts
                    // with no difference.
                    this.MainGrid.Width = this.dpMain.ActualWidth;
                }
            }
        }
        #endregion

        /// <summary>
        /// Return all the visual children of the given type.
        /// </summary>
        private IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            // Searches depth first and yields each match before its descendants, so a parent check
            // box comes before any nested ones. The search is lazy, so callers that stop early
            // skip the rest of the tree. A null root yields nothing.
            if (depObj != null)
            {
                for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

    }

}
