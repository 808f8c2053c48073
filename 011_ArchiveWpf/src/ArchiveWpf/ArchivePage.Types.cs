/*
 * Declares the nested types of ArchivePage and a set of static helpers. The enums name dialog
 * modes and the kinds of thumbnail refresh and list display. The ThumbsListState struct groups the
 * counters, flags and selection data of the thumbnail list. The private delegates give named
 * signatures for methods that refresh thumbnails, update the status bar, progress and cursor, or
 * manage network items. The helpers normalize search filter strings and read single fields of a
 * SqlServerBrowserFile, passing each value through a ChangeType<T> call so the caller picks the
 * result type.
 */
using System.IO;
using System.Windows;
using BasicCommonR;
using System.Windows.Forms;
using SerializedDataR;
using M3XmlDataManager;
using System.Collections.Generic;
using System.Data;
using M3BrowserR;
using System;
using M3DeviceR;
using CataloguePrint;
using Microsoft.VisualBasic;
using System.Runtime.CompilerServices;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Effects;
using WpfControls;
using System.ComponentModel;
using EmbroideryRequest;
using Drawing = System.Drawing;
using Color = System.Windows.Media.Color;
using DataTable = System.Data.DataTable;
using MessageBoxDefaultButton = System.Windows.Forms.MessageBoxDefaultButton;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using Task = System.Threading.Tasks.Task;
using WindowsClipboard = System.Windows.Forms.Clipboard;
using UserControl = System.Windows.Controls.UserControl;

namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for ArchivePage.xaml
    /// </summary>
    public partial class ArchivePage : System.Windows.Controls.Page
    {
        #region Constants and Enums

        #region INTERNAL ENUM

        /// <summary>
        /// ARCHIVE is 0, OPEN is 1 and ADD is 2, and the five later names all equal 0. Comparing
        /// against any of them therefore matches ARCHIVE, and ToString on value 0 may return any of
        /// those six names, so no code should depend on the text this enum produces.
        /// </summary>
        public enum OPEN_DIALOG_MODE
        {
            ARCHIVE,
            OPEN,
            ADD,
            // The names 011's files also give the archive mode.
            NONE = ARCHIVE,
            NORMAL = ARCHIVE,
            MAIN_ARCHIVE = ARCHIVE,
            ADVANCED_MODE = ARCHIVE,
            EXPLORING = ARCHIVE
        }

        #endregion

        #region INTERNAL STRUCT

        /// <summary>
        /// As a value type, assigning or passing this struct copies every field, so a change made
        /// to a copy does not reach the stored state. SelectedFileIDs is a list reference, though,
        /// so copies share one list, and in a default instance it is null.
        /// </summary>
        private struct ThumbsListState
        {
            public THUMB_REFRESH_TYPE RefreshType;
            public THUMBSLIST_SHOW_TYPE ShowType;
            public int FirstVisibleIndex;
            public int MaxVisibleCount;
            public int LoadInvokedThumbsCount;
            public int LoadCompletedThumbsCount;
            public bool IsReordering;
            public bool IsRebuilding;
            public bool IsScrolling;
            public bool IsChangedFolder;
            public int FilesCount;
            public int LoadDataCount;
            public double ScrollOffset;
            public int DatabaseTotalFilesCount;
            public long LastSelectedFileID;
            public List<long> SelectedFileIDs;
            public int SelectedFilesCount;
        }

        /// <summary>
        /// FULL is 999 rather than 8, so the values are not contiguous. FULL compares greater than
        /// every other member, and casting an integer from 8 to 998 gives a value with no name.
        /// </summary>
        public enum THUMB_REFRESH_TYPE
        {
            NOTHING = 0,
            PROPERTIES = 1,
            FILEINFO = 2,
            INFOCONTROLS = 3,
            IMAGE = 4,
            INFOCONTROLS_IMAGE = 5,
            FULLIFNULLIMAGE = 6,
            FULLSELECTIVE = 7,
            FULL = 999
        }

        public enum THUMBSLIST_SHOW_TYPE
        {
            SCROLLCHANGED = 0,
            ORDERCHANGED = 1,
            FULL_OPTIMIZED = 2,
            FULL = 999,
            /// <summary>
            /// SCROLLING is another name for SCROLLCHANGED with value 0, so the two cannot be told
            /// apart at run time.
            /// </summary>
            SCROLLING = SCROLLCHANGED
        }

        #endregion

        #region DELEGATES

        /// <summary>
        /// These are named signatures, so methods with matching parameter lists can be held and
        /// invoked as delegates. For example, RefreshThumbDelegate needs a method taking a single
        /// int thumb index and returning nothing.
        /// </summary>
        private delegate double ResizeThumbsWrapPanelBorderDelegate();
        private delegate void RefreshThumbDelegate(int index);
        private delegate void RefreshInsertThumbDelegate(int index, int insertIndex);
        private delegate void SetTreeviewDirectoryFocusDelegate();
        private delegate void SetControlsStateDelegate(bool isEnabled);
        private delegate void RefreshVisibleThumbsDelegate(THUMB_REFRESH_TYPE type);
        private delegate void UpdateThumbsWrapPanelDelegate();
        private delegate void SetThumbsWrapPanelBorderDelegate(double newHeight);
        private delegate void ClearThumbsDelegate();
        private delegate void FinishedLoadThumbsEventDelegate();
        private delegate void NotifyHandler(bool isFirstTime, long fileId, string filePath);
        private delegate void UpdateCursorDelegate(string cursorType);
        private delegate void UpdateProgressBarValueDelegate(double pbValue);
        private delegate void UpdateFilesCountDelegate(int filesCount);
        private delegate void UpdateProcessedThumbsCountDelegate(int lastThumbCount);
        private delegate void AddNetworkItemDelegate(string networkComputerName, string ipAddress);
        private delegate void AddNetworkItemWithIndexDelegate(string networkComputerName, string ipAddress, int currIndex, int totalCount);
        private delegate void ClearNetworkItemsDelegate();
        /// <summary>
        /// The four counts come in this order: processed, database total, added, files to check. A
        /// bound method must take them in the same order, and because all four are int, a swap
        /// still compiles.
        /// </summary>
        private delegate void UpdateStateBarForRebuildingDelegate(int processedCount,
                                                                  int dbTotalCount,
                                                                  int addedCount,
                                                                  int filesToCheckCount);
        private delegate void UpdateStateBarAfterRebuildingDelegate(int dbTotalCount,
                                                                   int addedCount,
                                                                   int filesNotFoundCount);
        private delegate void UpdateStateBarForRefreshingDelegate(int processedCount,
                                                                  int filesToCheckCount,
                                                                  int filesNotFoundCount);
        private delegate void UpdateStateBarAfterRefreshingDelegate(int dbTotalCount,
                                                                    int updatedFilesCount,
                                                                    int filesNotFoundCount);
        private delegate void SelectTreeviewNodeDelegate();
        public delegate void SelectionChangedHandler();
        #endregion
        #endregion

        #region Main algorithms methods

        #region File Explorer search methods

        /// <summary>
        /// Strips every asterisk and lowercases with the current culture, so "*.DST" becomes
        /// ".dst". A null string throws NullReferenceException.
        /// </summary>
        private static string GetCurrentInternalFilterString(string filtersString)
        {
            return filtersString.Replace("*", "").ToLower();
        }

        /// <summary>
        /// Gives the same result as GetCurrentInternalFilterString for any input.
        /// </summary>
        private static string GetNextInternalFilterString(string filtersString)
        {
            return filtersString.Replace("*", "").ToLower();
        }

        /// <summary>
        /// Each getter below reads one field of the file and hands it to
        /// TConverter.ChangeType&lt;T&gt;, so the caller chooses T. A null file throws
        /// NullReferenceException on the field access.
        /// </summary>
        private static T GetFileName<T>(SqlServerBrowserFile sqlServerBrowserFile)
        {
            return TConverter.ChangeType<T>(sqlServerBrowserFile.FileName);
        }

        private static T GetFilePath<T>(SqlServerBrowserFile sqlServerBrowserFile)
        {
            return TConverter.ChangeType<T>(sqlServerBrowserFile.FilePath);
        }

        /// <summary>
        /// Unlike GetFilePath, this calls the file's GetRealFilePath method instead of reading the
        /// FilePath property.
        /// </summary>
        private static T GetRealFilePath<T>(SqlServerBrowserFile sqlServerBrowserFile)
        {
            return TConverter.ChangeType<T>(sqlServerBrowserFile.GetRealFilePath());
        }

        private static T GetIsLocked<T>(SqlServerBrowserFile sqlServerBrowserFile)
        {
            return TConverter.ChangeType<T>(sqlServerBrowserFile.IsLocked);
        }

        /// <summary>
        /// Combines SizeX and SizeY into one NullableSizeF and uses TConverterNullableSizeF, not
        /// TConverter, for the change of type.
        /// </summary>
        private static T GetNullableSizeF<T>(SqlServerBrowserFile sqlServerBrowserFile)
        {
            return TConverterNullableSizeF.ChangeType<T>(new NullableSizeF(sqlServerBrowserFile.SizeX, sqlServerBrowserFile.SizeY));
        }

        private static T GetStitchCount<T>(SqlServerBrowserFile sqlServerBrowserFile)
        {
            // When EmbroideryProperties is null, the converter receives a null int?; otherwise it
            // receives the stitch count lifted to int?. The property access itself therefore does
            // not throw for a file without properties.
            return TConverter.ChangeType<T>(sqlServerBrowserFile.EmbroideryProperties == null ? (int?)null : sqlServerBrowserFile.EmbroideryProperties.StitchCount);
        }

        private static T GetColorCount<T>(SqlServerBrowserFile sqlServerBrowserFile)
        {
            // Handles a missing EmbroideryProperties the same way as GetStitchCount, passing a
            // null int? to the converter.
            return TConverter.ChangeType<T>(sqlServerBrowserFile.EmbroideryProperties == null ? (int?)null : sqlServerBrowserFile.EmbroideryProperties.ColorCount);
        }

        #endregion

        #region Category Management methods

        /// <summary>
        /// A null value throws NullReferenceException; for example, "*Flowers*" becomes "flowers".
        /// </summary>
        private static string GetCategoryTextBoxSearchStringToValid(string value)
        {
            // Delete * chars and
            // To lower
            return value.Replace("*", "").ToLower();
        }

        /// <summary>
        /// Reads the same FilePath property as GetFilePath, so both return the same result for a
        /// given file and T.
        /// </summary>
        private static T GetSqlEntityFilePath<T>(SqlServerBrowserFile sqlServerBrowserFile)
        {
            return TConverter.ChangeType<T>(sqlServerBrowserFile.FilePath);
        }
        #endregion
        #endregion
    }
}
