/*
 * Handles the thumbnail browser of the archive page: reading properties of the selected files from
 * the MySQL catalogue, and loading only a window of thumbnails around the scroll position. A
 * spacer border at the top of the wrap panel is sized to stand in for the rows above that window,
 * and thumbnails for the indexes below it are queued on the dispatcher. Counters of queued and
 * completed loads, together with the IsScrolling, IsReordering, IsChangedFolder and IsRebuilding
 * flags in _ThumbsListState, decide what runs once a batch finishes. Startup applies settings,
 * then source controls and database counts, and then does the first full load.
 */
using ArchiveWpf.MySql;
using ArchiveWpf.SQLSvr;
using ArchiveWpf.Win32;
using ArchiveWpf.Properties;
using BasicCommonR;
using BasicCommonR.BasicStructure;
using BasicWpf;
using CataloguePrint;
using EmbroideryRequest;
using FocusDataR;
using FocusDataR.FocusDbClass;
using FocusPrintForms;
using M3DeviceR;
using M3XmlDataManager;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using SerializedDataR;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using MySql.Data.MySqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using Settings = ArchiveWpf.Properties.Settings;

namespace ArchiveWpf
{
    public partial class ArchivePage : Page
    {
        /// <summary>
        /// Returns one converted value per matched selected file ID, or null when there is no
        /// current server, no folder path, no reachable database, or the query throws. propName
        /// picks the column, and any unrecognised name falls back to FilePath.
        /// </summary>
        private System.Collections.Generic.List<T> GetSelectedMySqlBrowserFiles<T>(string propName)
        {
            System.Collections.Generic.List<T> list = null;
            string realRootPath = string.Empty;
            // With no current server, realRootPath stays empty, so canQuery is false and the
            // method returns null.
            if (!_SvrCredentialsList.IsNullCurrentServer())
            {
                realRootPath = _SvrCredentialsList.GetCurrentDatabaseRealRootPath();
            }

            bool canQuery = !string.IsNullOrEmpty(_ThumbsProps.FolderPath) && !string.IsNullOrEmpty(realRootPath);
            if (canQuery)
            {
                string modelConnectString = _SvrCredentialsList.GetCurrentModelConnectionString();
                Archive_SelriRa.ServerCredentials currentServerObj = _SvrCredentialsList.GetCurrentServer();
                try
                {
                    // The context comes from the current server's model connection string and is
                    // disposed once the chosen query has been turned into a list.
                    using (dboMySqlEntities selriRaEntObj = new dboMySqlEntities(modelConnectString))
                    {
                        canQuery = selriRaEntObj.Database.Exists();
                        if (canQuery)
                        {
                            if (propName == "FileName")
                            {
                                // The inner join keeps the order of SelectedFileIDs and drops any
                                // ID that has no row in selrirafiles, so the list can be shorter
                                // than the selection.
                                list = _ThumbsListState.SelectedFileIDs.Join(selriRaEntObj.selrirafiles, selectedFileID => selectedFileID, selriRaFile => selriRaFile.FileID, (selectedFileID, selriRaFile) => TConverter.ChangeType<T>(selriRaFile.FileName)).ToList<T>();
                            }
                            else if (propName == "FilePath")
                            {
                                list = _ThumbsListState.SelectedFileIDs.Join(selriRaEntObj.selrirafiles, selectedFileID => selectedFileID, selriRaFile => selriRaFile.FileID, (selectedFileID, selriRaFile) => TConverter.ChangeType<T>(selriRaFile.FilePath)).ToList<T>();
                            }
                            else if (propName == "RealFilePath")
                            {
                                // The root path and the stored relative path are joined by plain
                                // concatenation, with no separator added between them.
                                list = _ThumbsListState.SelectedFileIDs.Join(selriRaEntObj.selrirafiles, selectedFileID => selectedFileID, selriRaFile => selriRaFile.FileID, (selectedFileID, selriRaFile) => TConverter.ChangeType<T>(realRootPath + selriRaFile.FilePath)).ToList<T>();
                            }
                            else if (propName == "IsLocked")
                            {
                                list = _ThumbsListState.SelectedFileIDs.Join(selriRaEntObj.selrirafiles, selectedFileID => selectedFileID, selriRaFile => selriRaFile.FileID, (selectedFileID, selriRaFile) => TConverter.ChangeType<T>(selriRaFile.IsLocked)).ToList<T>();
                            }
                            else if (propName == "SizeXY")
                            {
                                // Width and height are packed into one NullableSizeF, and a
                                // separate converter turns it into T.
                                list = _ThumbsListState.SelectedFileIDs.Join(selriRaEntObj.selrirafiles, selectedFileID => selectedFileID, selriRaFile => selriRaFile.FileID, (selectedFileID, selriRaFile) => TConverterNullableSizeF.ChangeType<T>(new NullableSizeF(selriRaFile.SizeX, selriRaFile.SizeY))).ToList<T>();
                            }
                            else if (propName == "StitchCount")
                            {
                                // GroupJoin followed by DefaultIfEmpty makes a left join: a
                                // selected ID with no embroidery properties still gives one
                                // element, whose StitchCount comes out as a converted null.
                                list = _ThumbsListState.SelectedFileIDs.GroupJoin(selriRaEntObj.embroideryproperties, selectedFileID => selectedFileID, embroideryProperty => embroideryProperty.EmbroideryID, (selectedFileID, tmpFileEmbrJoin) => new
                                {
                                    SelectedFileId = selectedFileID,
                                    TmpFileEmbrJoin = tmpFileEmbrJoin
                                }).SelectMany(fileEmbrJoin => fileEmbrJoin.TmpFileEmbrJoin.DefaultIfEmpty(), (fileEmbrJoin, subEmbroideryProperty) => TConverter.ChangeType<T>((subEmbroideryProperty != null) ? subEmbroideryProperty.StitchCount : null)).ToList<T>();
                            }
                            else if (propName == "ColorCount")
                            {
                                // Same left join as StitchCount, so every selected ID yields at
                                // least one ColorCount entry, with null where no embroidery row
                                // exists.
                                list = _ThumbsListState.SelectedFileIDs.GroupJoin(selriRaEntObj.embroideryproperties, selectedFileID => selectedFileID, embroideryProperty => embroideryProperty.EmbroideryID, (selectedFileID, tmpFileEmbrJoin) => new
                                {
                                    SelectedFileId = selectedFileID,
                                    TmpFileEmbrJoin = tmpFileEmbrJoin
                                }).SelectMany(fileEmbrJoin => fileEmbrJoin.TmpFileEmbrJoin.DefaultIfEmpty(), (fileEmbrJoin, subEmbroideryProperty) => TConverter.ChangeType<T>((subEmbroideryProperty != null) ? subEmbroideryProperty.ColorCount : null)).ToList<T>();
                            }
                            else
                            {
                                list = _ThumbsListState.SelectedFileIDs.Join(selriRaEntObj.selrirafiles, selectedFileID => selectedFileID, selriRaFile => selriRaFile.FileID, (selectedFileID, selriRaFile) => TConverter.ChangeType<T>(selriRaFile.FilePath)).ToList<T>();
                            }
                        }
                    }
                }
                catch (System.Exception e)
                {
                    // The failure is not rethrown; list stays null, or holds whatever was assigned
                    // before the exception.
                    canQuery = false;
                }
            }

            return list;
        }

        private void UpdateThumbsWrapPanel_Folders()
        {
            try
            {
                // Invoke runs the border resize synchronously on the UI thread and returns its
                // height boxed as an object. A negative result means no border exists or the
                // resize failed, and then nothing is queued.
                double newHeight = System.Convert.ToDouble(this.Dispatcher.Invoke(new ResizeThumbsWrapPanelBorderDelegate(ResizeThumbsWrapPanelBorder)));
                if (newHeight >= 0.0)
                {
                    // Traced: a border of 750 with ThumbHeight 100 gives start row 7. A viewer 620
                    // wide with ThumbWidth 120 gives 5 per row, so loading starts at file index
                    // 35.
                    int startRowIndex = (int)System.Math.Floor(newHeight / _ThumbsProps.ThumbHeight);
                    int thumbsPerRow = (int)(svBrowserThumbs.ActualWidth / _ThumbsProps.ThumbWidth);
                    int startFileIndex = thumbsPerRow * startRowIndex;
                    int firstIndex = startFileIndex;
                    // Continuing the trace with MaxThumbsCount 50 and 200 files: lastIndex is 85,
                    // so indexes 35 to 85 (51 thumbnails) are queued, each told the batch size 51.
                    int lastIndex = System.Math.Min(_ThumbsListState.FilesCount - 1, startFileIndex + _ThumbsProps.MaxThumbsCount);
                    int j = firstIndex;
                    while (j <= lastIndex)
                    {
                        // Each load is queued at Background priority, so it runs after pending
                        // input and rendering work. The invoked counter counts every queued call
                        // and is later compared with the completed counter.
                        this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new ArchivePage.RefreshInsertThumbDelegate(LoadBrowserThumb), j, lastIndex - firstIndex + 1);
                        _ThumbsListState.LoadInvokedThumbsCount = _ThumbsListState.LoadInvokedThumbsCount + 1;
                        j++;
                    }
                }
            }
            catch (System.Exception e)
            {
            }
        }

        /// <summary>
        /// Works out how many pixels the spacer border must fill above the reloaded rows, applies
        /// that height, and returns it. It returns -1 when there is no border or an exception
        /// occurs.
        /// </summary>
        private double ResizeThumbsWrapPanelBorder()
        {
            double newHeight = 0.0;
            if (_ThumbsWrapPanelBorder != null)
            {
                try
                {
                    double currentVerticalOffset = svBrowserThumbs.VerticalOffset;
                    double maxScrollViewerScrollableHeight = svBrowserThumbs.ScrollableHeight;
                    int insertedThumbsCount = wpBrowserThumbs.Children.Count;

                    if (insertedThumbsCount > 1)
                    {
                        // Every wrap panel child after the first is removed, so the panel is
                        // emptied of thumbnails before a new window is loaded.
                        wpBrowserThumbs.Children.RemoveRange(1, insertedThumbsCount - 1);
                    }

                    int numRowsToAppend = 2;
                    // Within one thumbnail height of the bottom, the window is pinned near the end
                    // of the scrollable range. For example, with ScrollableHeight 5000,
                    // ThumbHeight 100 and MaxVisibleCount 60, the integer division gives
                    // maxNumRows 1, so the height is 5000 - 100 - 200 = 4700.
                    if (currentVerticalOffset >= maxScrollViewerScrollableHeight - _ThumbsProps.ThumbHeight)
                    {
                        int maxNumRows = _ThumbsListState.MaxVisibleCount / _ThumbsProps.ThumbHeight + 1;
                        newHeight = maxScrollViewerScrollableHeight - _ThumbsProps.ThumbHeight * maxNumRows - _ThumbsProps.ThumbHeight * numRowsToAppend;
                        newHeight = ((newHeight > 0.0) ? newHeight : 0.0);
                    }
                    else
                    {
                        Random rand = new Random();
                        // Next excludes its upper bound, so the offset lies between 0 and
                        // ThumbHeight - 2. At offset 1000 with ThumbHeight 100, the height falls
                        // between 702 and 800, leaving two rows of margin above the current view.
                        int randomRowOffset = rand.Next(0, _ThumbsProps.ThumbHeight - 1);
                        newHeight = currentVerticalOffset - randomRowOffset - _ThumbsProps.ThumbHeight * numRowsToAppend;
                        newHeight = ((newHeight > 0.0) ? newHeight : 0.0);
                        rand = null;
                    }
                    _ThumbsWrapPanelBorder.Height = newHeight;
                }
                catch (System.Exception e)
                {
                    newHeight = -1.0;
                }
            }
            else
            {
                newHeight = -1.0;
            }
            return newHeight;
        }

        /// <summary>
        /// Uses the same calculation as ResizeThumbsWrapPanelBorder and also removes the thumbnail
        /// children, but it does not set the border height. The caller applies the result through
        /// SetThumbsWrapPanelBorder.
        /// </summary>
        private double GetThumbsWrapPanelBorder()
        {
            double newHeight = 0.0;
            if (_ThumbsWrapPanelBorder != null)
            {
                try
                {
                    double currentVerticalOffset = svBrowserThumbs.VerticalOffset;
                    double maxScrollViewerScrollableHeight = svBrowserThumbs.ScrollableHeight;
                    int insertedThumbsCount = wpBrowserThumbs.Children.Count;

                    if (insertedThumbsCount > 1)
                    {
                        wpBrowserThumbs.Children.RemoveRange(1, insertedThumbsCount - 1);
                    }

                    int numRowsToAppend = 2;
                    if (currentVerticalOffset >= maxScrollViewerScrollableHeight - _ThumbsProps.ThumbHeight)
                    {
                        int maxNumRows = _ThumbsListState.MaxVisibleCount / _ThumbsProps.ThumbHeight + 1;
                        newHeight = maxScrollViewerScrollableHeight - _ThumbsProps.ThumbHeight * maxNumRows - _ThumbsProps.ThumbHeight * numRowsToAppend;
                        newHeight = ((newHeight > 0.0) ? newHeight : 0.0);
                    }
                    else
                    {
                        Random rand = new Random();
                        int randomRowOffset = rand.Next(0, _ThumbsProps.ThumbHeight - 1);
                        newHeight = currentVerticalOffset - randomRowOffset - _ThumbsProps.ThumbHeight * numRowsToAppend;
                        newHeight = ((newHeight > 0.0) ? newHeight : 0.0);
                        rand = null;
                    }
                }
                catch (System.Exception e)
                {
                    newHeight = -1.0;
                }
            }
            else
            {
                newHeight = -1.0;
            }
            return newHeight;
        }

        private void SetThumbsWrapPanelBorder(double newHeight)
        {
            // A negative height is the failure value from the calculation, so it leaves the border
            // unchanged.
            if (newHeight >= 0.0)
            {
                _ThumbsWrapPanelBorder.Height = newHeight;
            }
        }

        /// <summary>
        /// Only one pending action runs per finished batch, checked in this order: scrolling, then
        /// reordering, then folder change, then rebuilding.
        /// </summary>
        private void ArchivePage_FinishedLoadThumbsEvent()
        {
            if (_ThumbsListState.IsScrolling)
            {
                StartScrolling();
            }
            else if (_ThumbsListState.IsReordering)
            {
                StartReordering();
            }
            else if (_ThumbsListState.IsChangedFolder)
            {
                StartChangeFolder();
            }
            else if (_ThumbsListState.IsRebuilding)
            {
                StartRebuilding();
            }
        }

        private void StartScrolling()
        {
            _ThumbsListState.IsScrolling = false;
            _ThumbsListState.LoadCompletedThumbsCount = 0;
            _ThumbsListState.LoadInvokedThumbsCount = 0;

            // The first child of the wrap panel is not a thumbnail, so it is left out of the
            // count.
            int childrenCount = wpBrowserThumbs.Children.Count - 1;
            int realThumbsPerRow = (int)System.Math.Floor(svBrowserThumbs.ActualWidth / _ThumbsProps.ThumbWidth);
            int savedVisibleRowsCount = (int)System.Math.Ceiling(childrenCount / (double)realThumbsPerRow);
            int maxVisibleRows = (int)System.Math.Ceiling(_ThumbsListState.MaxVisibleCount / (double)realThumbsPerRow);
            
            // maxScrollViewerScrollableHeight is the offset where the loaded thumbnails end. When
            // at least a screenful of rows is loaded, the fix subtracts one screen of rows to give
            // the deepest offset whose view is still fully covered.
            double maxScrollViewerScrollableHeight = _ThumbsWrapPanelBorder.Height + _ThumbsProps.ThumbHeight * savedVisibleRowsCount;
            double maxScrollViewerScrollableHeightFix = maxScrollViewerScrollableHeight;
            if (savedVisibleRowsCount >= maxVisibleRows)
            {
                maxScrollViewerScrollableHeightFix -= _ThumbsProps.ThumbHeight * maxVisibleRows;
            }

            int startRowNum = (int)System.Math.Floor(_ThumbsWrapPanelBorder.Height / _ThumbsProps.ThumbHeight);
            int endVisibleFileIndex = realThumbsPerRow * (startRowNum + savedVisibleRowsCount) - 1;
            // && binds before ||, so a reload happens when the view is above the loaded rows, or
            // below the covered range while files remain past the last loaded index. Traced:
            // border 700, ThumbHeight 100, 50 thumbnails, 5 per row and MaxVisibleCount 30 give a
            // fix of 1100 and last index 84. An offset of 1200 with 200 files reloads.
            bool isOutRange = svBrowserThumbs.VerticalOffset < _ThumbsWrapPanelBorder.Height || svBrowserThumbs.VerticalOffset > maxScrollViewerScrollableHeightFix && endVisibleFileIndex < _ThumbsListState.FilesCount - 1;
            if (isOutRange)
            {
                LoadThumbsList(THUMBSLIST_SHOW_TYPE.SCROLLCHANGED);
            }
        }

        private void StartReordering()
        {
            _ThumbsListState.IsReordering = false;
            _ThumbsListState.LoadCompletedThumbsCount = 0;
            _ThumbsListState.LoadInvokedThumbsCount = 0;

            // A database source is reloaded in full after a reorder, while other sources use the
            // lighter ORDERCHANGED reload.
            if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
            {
                LoadThumbsList(THUMBSLIST_SHOW_TYPE.FULL_OPTIMIZED);
            }
            else
            {
                LoadThumbsList(THUMBSLIST_SHOW_TYPE.ORDERCHANGED);
            }
        }

        private void StartChangingFolder()
        {
            // The flag is set before background loading stops. If queued loads are still
            // outstanding, the flag stays set so ArchivePage_FinishedLoadThumbsEvent can start the
            // folder change after they finish.
            _ThumbsListState.IsChangedFolder = true;
            StopThumbsThreads();
            // When the counts already match, no load is in flight and the change runs at once.
            if (_ThumbsListState.LoadCompletedThumbsCount == _ThumbsListState.LoadInvokedThumbsCount)
            {
                StartChangeFolder();
            }
        }

        private void StartChangeFolder()
        {
            _ThumbsListState.IsChangedFolder = false;
            _ThumbsListState.LoadCompletedThumbsCount = 0;
            _ThumbsListState.LoadInvokedThumbsCount = 0;

            // While a copy or cut is pending, the selection is kept and only the toolbar buttons
            // are reinitialised. Otherwise the selection is cleared.
            if (!(_IsCopyPressed || _IsCutPressed))
            {
                ClearSelectedThumbs(true);
            }
            else
            {
                InitializeToolbarButtons();
            }
            if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
            {
                // A database source is refreshed through the category search, and other sources do
                // a full thumbnail reload.
                SearchByCategories(true, true);
            }
            else
            {
                LoadThumbsList(THUMBSLIST_SHOW_TYPE.FULL_OPTIMIZED);
            }
        }

        /// <summary>
        /// Only the load counters are reset here; no reload is started.
        /// </summary>
        private void StartRebuilding()
        {
            _ThumbsListState.LoadCompletedThumbsCount = 0;
            _ThumbsListState.LoadInvokedThumbsCount = 0;
        }

        private void InitControls()
        {
            // The MySQL flag is determined before settings and source controls are loaded.
            _IsUsingMySql = GetIsUsingMySql();
            LoadControlsSettings();
            LoadControlsForSource();
            if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
            {
                int databaseFilecount = 0;
                int databaseSizeFilecount = 0;
                // The file counts are received through ref locals and not used afterwards.
                UpdateDatabaseFiles(ref databaseFilecount, ref databaseSizeFilecount, false);
                UpdateDatabaseTotalFilesCount();
            }
            LoadThumbsList(THUMBSLIST_SHOW_TYPE.FULL_OPTIMIZED);
        }

        private void InitializeToolbarLocations()
        {
            InitToolbarLocation(tbSource, Settings.Default.ToolBarSourceRowIndex, Settings.Default.ToolBarSourceColIndex);
            InitToolbarLocation(tbFilters, Settings.Default.ToolBarFiltersRowIndex, Settings.Default.ToolBarFiltersColIndex);
            InitToolbarLocation(tbOrderBy, Settings.Default.ToolBarOrderByRowIndex, Settings.Default.ToolBarOrderByColIndex);
            InitToolbarLocation(tbShowDetails, Settings.Default.ToolBarShowDetailsRowIndex, Settings.Default.ToolBarShowDetailsColIndex);
            InitToolbarLocation(tbFileOperations, Settings.Default.ToolBarFileOperationsRowIndex, Settings.Default.ToolBarFileOperationsColIndex);
            InitToolbarLocation(tbDatabaseToolbox, Settings.Default.ToolBarDatabaseToolboxRowIndex, Settings.Default.ToolBarDatabaseToolboxColIndex);
            InitToolbarLocation(tbFileExport, Settings.Default.ToolBarFileExportRowIndex, Settings.Default.ToolBarFileExportColIndex);
        }

        private void InitToolbarLocation(ToolBar tb, int rowIndex, int colIndex)
        {
            // A stored -1 in either index leaves the toolbar's existing Band and BandIndex in
            // place.
            if ((rowIndex != -1) && (colIndex != -1))
            {
                tb.Band = rowIndex;
                tb.BandIndex = colIndex;
            }
        }
    }
}
