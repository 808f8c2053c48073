using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Resources;
using System.Threading;
using System.Data.SqlClient;

using Microsoft.Win32;

using EmbroideryPreview;
using WpfControls;

using M3PrintForms;
using FocusPrintForms;

using BellarioMultiLanguages;

using UtilityCode;

namespace ArchiveWpf
{
	public partial class ArchivePage : Page
	{
        #region ENUMS ------------------------------------------------------
        #endregion ---------------------------------------------------------

        #region CONSTANTS --------------------------------------------------
        // The number of the new Thumbs loaded in a step
		private const int THUMBS_COUNT_PER_CYCLE = 20;
        // The number of maximum visible thumbs selected
		private const int MAX_VISIBLE_SELECTED_THUMBS_COUNT = 4;
        // The offset to show if there are more thumbs selected than the visible ones
		private const float SELECTED_THUMBS_OFFSET = 0.03F;

        // the number of visible rows that is not shown
		private const int HIDDEN_TOP_ROWS = 2;

        // The size of the treeview item icons
		private const int TREEVIEW_ITEM_ICON_WIDTH = 30;
		private const int TREEVIEW_ITEM_ICON_HEIGHT = 30;

        // Registry keys and config folders of the installed software
		private const string _RegKeyFocus = "HKEY_LOCAL_MACHINE\\Software\\Bellario_UD\\Focus2K";
		private const string _FolderConfigFocus = "\\SelriRa\\Focus2000\\Config";
		/// <summary>
		/// The Millennium key and folder are read through the public static properties below to
		/// check whether Millennium is installed.
		/// </summary>
		private const string _RegKeyMillennium = "HKEY_LOCAL_MACHINE\\Software\\Bellario_UD\\Millennium3";
		private const string _FolderConfigMillennium = "\\SelriRa\\Millennium\\Config";
        #endregion ---------------------------------------------------------

        #region TREEVIEW PROPERTIES ----------------------------------------
		/// <summary>
		/// These flags are static, so every page instance shares them and they keep their values
		/// after a page is gone.
		/// </summary>
		private static bool _IsInstalledM3;
		private static bool _IsInstalledFocus;
		private static bool _MustRegM3;
		private static bool _MustRegFocus;
		private static bool _OpenfromM3;
		private static bool _OpenfromFocus;

        // Registry and folders of the installed software
        /// <summary>
        /// Key to check Focus is installed
        /// </summary>
        public static string RegKeyFocus
        {
            get { return _RegKeyFocus; }
        }
        /// <summary>
        /// Folder path to check Focus is installed
        /// </summary>
        public static string FolderConfigFocus
        {
            get { return _FolderConfigFocus; }
        }
        /// <summary>
        /// Key to check Millennium is installed
        /// </summary>
        public static string RegKeyMillennium
        {
            get { return _RegKeyMillennium; }
        }
        /// <summary>
        /// Folder path to check Millennium is installed
        /// </summary>
        public static string FolderConfigMillennium
        {
            get { return _FolderConfigMillennium; }
        }
        /// <summary>
        /// Defines if Millennium is installed
        /// </summary>
        public static bool IsInstalledM3
        {
            get { return _IsInstalledM3; }
            set { _IsInstalledM3 = value; }
        }
        /// <summary>
        /// Defines if Focus is installed
        /// </summary>
        public static bool IsInstalledFocus
        {
            get { return _IsInstalledFocus; }
            set { _IsInstalledFocus = value; }
        }
        /// <summary>
        /// Defines if Millennium must be registered.
        /// </summary>
        public static bool MustRegM3
        {
            get { return _MustRegM3; }
            set { _MustRegM3 = value; }
            
        }
        /// <summary>
        /// Defines if Focus must be registered.
        /// </summary>
        public static bool MustRegFocus
        {
            get { return _MustRegFocus; }
            set { _MustRegFocus = value; }
            
        }
        public static bool OpenfromM3
        {
            get { return _OpenfromM3; }
            set { _OpenfromM3 = value; }
        }
        public static bool OpenfromFocus
        {
            get { return _OpenfromFocus; }
            set { _OpenfromFocus = value; }
        }
        #endregion ---------------------------------------------------------

        #region THUMBS PROPERTIES ------------------------------------------
        // General thumbs properties
        public event SelectionChangedHandler SelectionChanged;

        /// <summary>
        /// Private event; it can be raised and handled only inside this class.
        /// </summary>
        private event FinishedLoadThumbsEventDelegate FinishedLoadThumbsEvent;

		private Border _ThumbsWrapPanelBorder;
        #endregion ---------------------------------------------------------

        #region BROWSER PROPERTIES -----------------------------------------
		private static bool _IsUsingMySql;
		private ThumbsProperties _ThumbsProps;
		private List<SqlServerBrowserFile> _SqlServerBrowserFilesList;
		private List<MySqlBrowserFile> _MySqlBrowserFilesList;

        // The database type property
        public static bool IsUsingMySql
        {
            get { return _IsUsingMySql; }
        }
        // The browser properties object
        public ThumbsProperties ThumbsProps
		{
			get { return _ThumbsProps; }
			set { _ThumbsProps = value; }
		}
        // The list used to load the BrowserFile loaded list from the MSSQL database if necessary
		public List<SqlServerBrowserFile> SqlServerBrowserFilesList
		{
			get { return _SqlServerBrowserFilesList; }
			set { _SqlServerBrowserFilesList = value; }
		}
        // The list used to load the BrowserFile loaded list from the MySQL database if necessary
		public List<MySqlBrowserFile> MySqlBrowserFilesList
		{
			get { return _MySqlBrowserFilesList; }
			set { _MySqlBrowserFilesList = value; }
		}
		#endregion ---------------------------------------------------------

        #region AUTOMATIC THUMBS CREATION PROPERTIES -----------------------
        // Threads used to load the thumbs from the database
		private Thread _BrowserThumbsListThread;
		private bool _IsStoppedBrowserThumbsListThread;

        // Threads used to load the BrowserFiles from folders
		private Thread _BrowserFilesListThread;
		private bool _IsStoppedBrowserFilesListThread;

        // Defines that the thumbs thread was stopped or is to stop
		private ThumbsListState _ThumbsListState;

        // The database server credentials
		private Archive_SelriRa.ServerCredentialsList _SvrCredentialsList;
        #endregion ---------------------------------------------------------

        #region OPEN DIALOG PROPERTIES -------------------------------------
        // The operation that is about to start, usefull to refresh only the needed thumbs
		private OPEN_DIALOG_MODE _OpenDialogMode;
		private BrowserOperation _OpenOperation;
        #endregion ---------------------------------------------------------

        #region DEVICES PROPERTIES -----------------------------------------
        // The embroidery request object
		private EmbroideryRequest.EmbrRequest m_EmbReq;

        // The devices control panel
		private IODevicesControlPanel_Managed m_ControlPanel;

        // The object used to know how execute the command line to use the HeadID flag
		private static CodeManager_Managed_.CodeManager_Managed m_CodeManager;
        #endregion ---------------------------------------------------------

        #region BUSY THREAD PROPERTIES -------------------------------------
        // Handled Variable to stop all threads when the Thumber has to be reinizialized
		public static bool _BlckThread = false;
        #endregion ---------------------------------------------------------

        #region MOUSE CONTROL PROPERTIES -----------------------------------
        // Stores the mouse start position on left button down
		private Point _MouseLeftButtonDownStartPoint = new Point();

        // Checks if the left mouse button is down
		private bool _IsSelectedMouseLeftButtonDown = false;
		private bool _IsManualSelection = false;

		private TreeViewItemWithIcon _PrevMouseMouseTreeviewItem;
        #endregion ---------------------------------------------------------

        #region MULTILANGUAGE PROPERTIES -----------------------------------
        private LanguageManager _LanguageManager;
        #endregion ---------------------------------------------------------

        #region CATEGORIES PROPERTIES --------------------------------------
        // Defines if it's necessary to update a thumb
		private bool _IsChangedFileCategories;
        #endregion ---------------------------------------------------------

        #region COPY AND CUT PROPERTIES ------------------------------------
        private bool _IsCutPressed, _IsCopyPressed;
        #endregion ---------------------------------------------------------

        #region FORMATS PROPERTIES -----------------------------------------
        // The support of the file formats
		private EmbroideryTypesList _EmbrTypes;
        #endregion ---------------------------------------------------------

        #region PRINT PROPERTIES -------------------------------------------
        // The object used to print all the file with their names
		private CataloguePrint.CatalogueForm m_CatalogueForm;
        #endregion ---------------------------------------------------------

        #region CONTROL PANEL PROPERTIES -----------------------------------
        // Defines if the thumb attributes can be shown
		private bool _IsCatalogueEnabled = false;
        // Defines if the key search can be shown
		private bool _IsKeySearchEnabled = false;
        // Defines if the publisher can be shown
		private bool _IsPublisherEnabled = false;
        #endregion ---------------------------------------------------------

        #region SCROLLVIEWER PROPERTIES ------------------------------------
        // used to move the scrollviewer
		private bool _IsScrollViewerMouseDown = false;
		private bool _IsMovingToolbar = false;
        #endregion ---------------------------------------------------------

        #region NETWORK PROPERTIES -----------------------------------------
        private List<string> _ComputerNamesList;
		private Archive_SelriRa.NetworkBrowserWithIpAddress _IpAddressManager;
		#endregion

		#region BEG - INITIALIZATION METHODS -------------------------------
		public ArchivePage(OPEN_DIALOG_MODE openDialogMode = OPEN_DIALOG_MODE.ARCHIVE, string openDialogFolderPath = "", string openFilters = "", BrowserOperation openOperation = BrowserOperation.NoneSelected, EmbroideryRequest.EmbrRequest EmbrReq = null)
		{
			InitializeComponent();
			_LanguageManager = new LanguageManager(this.Resources);
			_ComputerNamesList = new List<string>();
			_IpAddressManager = new Archive_SelriRa.NetworkBrowserWithIpAddress();

			// The handler is attached before the toolbars and folder properties are set up.
			_IpAddressManager.IpAddressRangeCompleted += new Archive_SelriRa.NetworkBrowserWithIpAddress.IpAddressRangeCompletedHandler(IpAddressManager_IpAddressRangeCompleted);

			InitializeToolbarLocations();

			_IsChangedFileCategories = false;
			_IsCutPressed = false;
			_IsCopyPressed = false;

			// Minimum widths of the categories panel in its expanded and collapsed states.
			defCategories.ExpandedMinWidth = 230;
			defCategories.CollapsedMinWidth = 30;

			_OpenDialogMode = openDialogMode;
			_OpenOperation = openOperation;
			txtFileExplorerPath.TextChanged += new TextChangedEventHandler(txtFileExplorerPath_TextChanged);

			InitializePagePropertiesForFolders(openDialogFolderPath, openFilters);

			// A request passed in by the caller is used as given; devices are set up only when
			// none is passed.
			if (EmbrReq == null)
			{
				InitializeDevices(true, ref m_ControlPanel, ref m_EmbReq);
			}
			else
			{
				m_EmbReq = EmbrReq;
			}

			// The file formats are loaded last in both constructors, after the folder or database
			// properties and the devices.
			_EmbrTypes = new EmbroideryTypesList();
			_EmbrTypes.LoadFileFormats();
		}

		// Costruttore x Database
		public ArchivePage(Archive_SelriRa.ServerCredentialsList svrCredentialsList, short openFrom = 0)
		{
			InitializeComponent();
			_LanguageManager = new LanguageManager(this.Resources);
			_ComputerNamesList = new List<string>();
			_IpAddressManager = new Archive_SelriRa.NetworkBrowserWithIpAddress();

			_IpAddressManager.IpAddressRangeCompleted += new Archive_SelriRa.NetworkBrowserWithIpAddress.IpAddressRangeCompletedHandler(IpAddressManager_IpAddressRangeCompleted);

			InitializeToolbarLocations();

			_IsChangedFileCategories = false;
			_IsCutPressed = false;
			_IsCopyPressed = false;

			defCategories.ExpandedMinWidth = 230;
			defCategories.CollapsedMinWidth = 30;

			_OpenDialogMode = OPEN_DIALOG_MODE.ARCHIVE;
			txtFileExplorerPath.TextChanged += new TextChangedEventHandler(txtFileExplorerPath_TextChanged);

			// openFrom 1 marks a start from Millennium and 2 a start from Focus; any other value
			// leaves both static flags as they are, and they are never reset to false here.
			if (openFrom == 1) { _OpenfromM3 = true; }
			if (openFrom == 2) { _OpenfromFocus = true; }

			// The database constructor always sets up its own devices and has no way to receive a
			// request from outside.
			InitializePagePropertiesForDatabase(svrCredentialsList);
			InitializeDevices(true, ref m_ControlPanel, ref m_EmbReq);
			_EmbrTypes = new EmbroideryTypesList();
			_EmbrTypes.LoadFileFormats();
		}


		private void Page_Loaded(object sender, RoutedEventArgs e)
		{
			Keyboard.Focus(tvFolders);

			InitControls();
			InitEvents();
			InitFiltersList();


		}

		private void Page_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// An open settings popup is closed on resize rather than moved with the page.
			if (popSettings.IsOpen)
				popSettings.IsOpen = false;

			if (chkPopupMoreFilters.IsChecked == true)
			{
				// Nudging the offsets makes the open popup position itself again after the page
				// resizes.
				popMoreFilters.HorizontalOffset += 0.01;
				popMoreFilters.VerticalOffset += 0.01;
			}


			ResizeThumbsContainerHeight();
			ResizeCategories();
		}

		private void Page_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				if (SelectionChanged != null && e.OriginalSource != txtPopupSearch)
				{
					SelectionChanged();
				}
			}
			else if (e.Key == Key.Delete)
			{
				// Delete depends on the source: in a database the entries are removed from the
				// database, otherwise the selected files themselves are deleted.
				if (_ThumbsProps.SourceType == SOURCE_TYPE.DATABASE)
					RemoveFilesInDatabase(true);
				else
					DeleteSelectedFiles();
			}
			else
				if (e.Key == Key.C && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
				{
					if (_OpenDialogMode == OPEN_DIALOG_MODE.ARCHIVE)
					{
						// Copy and cut only record the request and whether any thumbs were
						// selected at that moment; nothing moves until paste.
						_IsManualSelection = _ThumbsListState.SelectedFilesCount > 0;

						// Copy and cut exclude each other, so the last key pressed decides how the
						// next paste behaves.
						_IsCutPressed = false;
						_IsCopyPressed = true;
					}
				}
				else
					if (e.Key == Key.X && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                    {
						if (_OpenDialogMode == OPEN_DIALOG_MODE.ARCHIVE)
						{
							_IsManualSelection = _ThumbsListState.SelectedFilesCount > 0;

							_IsCutPressed = true;
							_IsCopyPressed = false;
						}
                    }
					else
						if (e.Key == Key.V && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
						{
							// Copy, cut and paste work only in archive mode; in the other
							// open-dialog modes these keys do nothing.
							if (_OpenDialogMode == OPEN_DIALOG_MODE.ARCHIVE)
							{
								// The paste target is always the folder currently shown, taken
								// from the thumbs properties.
								if (_ThumbsProps.SourceType == SOURCE_TYPE.DATABASE)
									PasteSelectedFilesInDatabase(_ThumbsProps.FolderPath);
								else
								{
									PasteSelectedFiles(_ThumbsProps.FolderPath);
								}
							}
						}
						else
							if (e.Key == Key.Escape)
							{
								// Escape stops the loading threads first and then restores the
								// controls at system-idle priority, after the dispatcher has
								// handled other pending work.
								StopThumbsThreads();

								this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new SetControlsStateDelegate(SetControlsState), true);
							}
		}

		private void Page_Unloaded(object sender, RoutedEventArgs e)
		{
		}

		private void wpBrowserThumbs_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			if (_ThumbsWrapPanelBorder != null)
			{
				// The border follows the wrap panel's actual width and is set only once it has
				// been created.
				_ThumbsWrapPanelBorder.Width = wpBrowserThumbs.ActualWidth;
			}
		}

		private void btnStop_Click(object sender, RoutedEventArgs e)
		{
			// Stop only clears the rebuilding flag.
			if (_ThumbsListState.IsRebuilding)
				_ThumbsListState.IsRebuilding = false;
		}

		private void popMoreFilters_MouseLeave(object sender, MouseEventArgs e)
		{
			// Leaving the popup unchecks its toggle.
			chkPopupMoreFilters.IsChecked = false;
		}

		/// <summary>
		/// MouseLeave is attached only while the popup is open and detached when it closes, so the
		/// popup's mouse-leave handling runs only while it is open.
		/// </summary>
		private void popMoreFilters_Opened(object sender, EventArgs e)
		{
			popMoreFilters.MouseLeave += new MouseEventHandler(popMoreFilters_MouseLeave);
		}

		private void popMoreFilters_Closed(object sender, EventArgs e)
		{
			popMoreFilters.MouseLeave -= new MouseEventHandler(popMoreFilters_MouseLeave);
		}


		private void ThumbsProps_FolderPathChanged()
		{
			// The path box is updated before the folder change starts, and the constructors attach
			// a TextChanged handler to this box.
			txtFileExplorerPath.Text = _ThumbsProps.FolderPath;
			StartChangingFolder();
		}

		private void ThumbsProps_SortChanged()
		{
			RefreshBrowserFileListOrder();
		}

		private void ThumbsProps_FilterChanged()
		{
			// Colour count and stitch count exist only for embroidery files, so when other file
			// types are allowed the sort falls back to file name.
			if (IsOnlyEmbroideryFilterEnabled() == false &&
					(_ThumbsProps.SortField == "ColorCount" || _ThumbsProps.SortField == "StitchCount")
			  )
			{
				rbOrderByName.IsChecked = true;
				String param = "FileName";
				
				// In this branch the folder is not reloaded here; the sort change takes its place.
				ChangeSortOrder(param);
			}
			else
			{
				StartChangingFolder();
			}
		}

		private void ThumbsProps_SourceServerChanged()
		{
			// The database type is read again on each server change, so the static flag follows
			// the server last selected.
			_IsUsingMySql = GetIsUsingMySql();

			RefreshVisibleThumbs(THUMB_REFRESH_TYPE.PROPERTIES);
		}
		#endregion END - PROPERTY DECLARATIONS METHODS

	}
}
