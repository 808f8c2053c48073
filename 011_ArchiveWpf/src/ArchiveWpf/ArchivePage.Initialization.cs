/*
 * Sets up and tears down the archive page: saves toolbar positions, builds the two extension
 * filter lists, attaches and detaches event handlers, resets the thumbnail-list state and turns
 * controls on or off. InitializePageProperties is the shared base. The folder and database
 * variants call it, then replace the server credentials list and set the source type. The
 * ReInitialize methods need a fixed order: detach handlers, save the source type and server list,
 * rebuild the properties, then InitControls and InitEvents; two of them first stop the network
 * thread. The open-dialog mode and the M3/Focus flags decide which filters are preset, whether
 * properties are saved and which controls are hidden.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MySql.Data.MySqlClient;

using ArchiveWpf.Properties;
using SS = ArchiveWpf.Properties.Settings;
using FRW = FocusPrintForms.FormsManager;
	
using Archive_SelriRa;
using DvlData;
using WpfControls;

using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using MD = Microsoft.SqlServer.Management;

using UTC = UtilityCode;

namespace ArchiveWpf
{
	public partial class ArchivePage : Page
	{
        /// <summary>
        /// For each of the seven toolbars, stores Band (the toolbar's row in the tray) as the
        /// RowIndex setting and BandIndex (its position within that row) as the ColIndex setting.
        /// </summary>
        void SaveToolbarLocations()
        {
            ArchiveWpf.Properties.Settings.Default.ToolBarSourceRowIndex = tbSource.Band;
            ArchiveWpf.Properties.Settings.Default.ToolBarSourceColIndex = tbSource.BandIndex;

            ArchiveWpf.Properties.Settings.Default.ToolBarFiltersRowIndex = tbFilters.Band;
            ArchiveWpf.Properties.Settings.Default.ToolBarFiltersColIndex = tbFilters.BandIndex;

            ArchiveWpf.Properties.Settings.Default.ToolBarOrderByRowIndex = tbOrderBy.Band;
            ArchiveWpf.Properties.Settings.Default.ToolBarOrderByColIndex = tbOrderBy.BandIndex;

            ArchiveWpf.Properties.Settings.Default.ToolBarShowDetailsRowIndex = tbShowDetails.Band;
            ArchiveWpf.Properties.Settings.Default.ToolBarShowDetailsColIndex = tbShowDetails.BandIndex;

            ArchiveWpf.Properties.Settings.Default.ToolBarFileOperationsRowIndex = tbFileOperations.Band;
            ArchiveWpf.Properties.Settings.Default.ToolBarFileOperationsColIndex = tbFileOperations.BandIndex;

            ArchiveWpf.Properties.Settings.Default.ToolBarDatabaseToolboxRowIndex = tbDatabaseToolbox.Band;
            ArchiveWpf.Properties.Settings.Default.ToolBarDatabaseToolboxColIndex = tbDatabaseToolbox.BandIndex;

            ArchiveWpf.Properties.Settings.Default.ToolBarFileExportRowIndex = tbFileExport.Band;
            ArchiveWpf.Properties.Settings.Default.ToolBarFileExportColIndex = tbFileExport.BandIndex;


            // The assignments above only change the in-memory settings; this call writes them all
            // to the user settings store in one go.
            ArchiveWpf.Properties.Settings.Default.Save();
        }
		
		/// <summary>
		/// Matches the check state of each filter row to _ThumbsProps.Filters and attaches
		/// handlers. In open-dialog mode it also hides rows the caller did not ask for. It then
		/// builds lstMoreFilters from the leftover requested extensions, or from the embedded
		/// request's filters.
		/// </summary>
		void InitFiltersList() 
		{
			// Stays null unless open-dialog mode is on and lstFilters has rows; it is later used
			// as the source for the more-filters list.
			System.Collections.Generic.List<string> filtersFromOpenWindow = null;
                                    
            if (lstFilters.Items.Count > 0) {
                for (int i = 0; i < lstFilters.Items.Count; i++) {  
                   // Every row, including the last, gets its check box found and its handlers
                   // attached.
                   System.Windows.Controls.CheckBox chk = GetFilterCheckBoxInFiltersListBox(lstFilters, i);
                  
                   if (i != (lstFilters.Items.Count - 1)) {
                       System.Windows.Controls.TextBox txtExtension = GetExtensionTextBoxInFiltersListBox(lstFilters, i);
                       // Filters is a single string, so this is a substring test; for example,
                       // with Filters "*.dst;*.cxm", a row whose text is "*.cxm" is checked.
                       chk.IsChecked = _ThumbsProps.Filters.Contains(txtExtension.Text);
                   }
                   
                   // IsChecked is set before these handlers are attached, so on a row's first pass
                   // the assignment above does not raise chkFilter_CheckedChanged. Checked and
                   // Unchecked share one handler, so any toggle reaches it.
                   chk.Checked += chkFilter_CheckedChanged;
                   chk.Unchecked += chkFilter_CheckedChanged;                                                                               
                }

				// Disabled the specific filters from Save
				if (_OpenDialogMode == OPEN_DIALOG_MODE.OPEN) {
					// In open-dialog mode, only extensions that the opening program asked for stay
					// visible. Every other row is unchecked, disabled and collapsed; the last row has no
					// extension text box and is left as it is.
					filtersFromOpenWindow = CreateFiltersOpenWindow();

					// Stops one short of the last row, so only rows with an extension text box are
					// compared.
					for (int j = 0; j < lstFilters.Items.Count - 1; j++) {		                        
						
						System.Windows.Controls.CheckBox chk = GetFilterCheckBoxInFiltersListBox(lstFilters, j);
						System.Windows.Controls.TextBox txtExtension = GetExtensionTextBoxInFiltersListBox(lstFilters, j);
						
						bool isFuondExtension = false;
						// A requested entry matches when it contains the row's extension text;
						// only the first matching entry is used.
						foreach (string str in filtersFromOpenWindow) {
							if (str.Contains(txtExtension.Text)) {
								isFuondExtension = true;
								// Removing the matched entry means that, after the loop, the list
								// holds only requested extensions that have no fixed row. For
								// example, requested ["*.dst", "*.xyz"] with a "*.dst" row leaves
								// ["*.xyz"]. The break right after Remove stops the foreach before
								// it would go on over the changed list.
								filtersFromOpenWindow.Remove(str);
								break;
							}
						}

						// Rows with a match keep the check state set in the first loop; only rows
						// with no match are forced off and hidden.
						if (!isFuondExtension) {
							chk.IsChecked = false;
							chk.IsEnabled = false;
							chk.Visibility = System.Windows.Visibility.Collapsed;                       
						}			
					}                    
				}
			}


            // Picks the extra filters: the leftovers in open-dialog mode; otherwise the embedded
            // request's filters when m_EmbReq is set; otherwise null, which gives an empty
            // collection.
            List<string> moreFilters = null;

            if (_OpenDialogMode == OPEN_DIALOG_MODE.OPEN)
                moreFilters = filtersFromOpenWindow;
            else if (m_EmbReq != null)
                moreFilters = m_EmbReq.DataFlowManager.GetFilters();

            
			OtherFiltersCollection otherFilters = new OtherFiltersCollection();
            if (moreFilters != null)
            {
                foreach (string s in moreFilters)
                {
                    OtherFilter otherFilter = new OtherFilter(s);
                    otherFilters.Add(otherFilter);
                }
            }
            // Sorted before being bound, so the popup shows entries in the collection's own sort
            // order rather than the order they were requested in.
            otherFilters.Sort();
			
			lstMoreFilters.ItemsSource = otherFilters;
			
			// Expande list from first load				
			chkPopupMoreFilters.IsChecked = true;
			// Opening and then closing the popup lets the list lay out once. The loop below still
			// checks each check box for null, because a row may have no generated container.
			chkPopupMoreFilters.IsChecked = false;
				                        
			if (lstMoreFilters.Items.Count > 0) {
				for (int i = 0; i < lstMoreFilters.Items.Count; i++) {		                        					    
				    System.Windows.Controls.CheckBox chk = GetFilterCheckBoxInFiltersListBox(lstMoreFilters, i);	 
					if (chk != null) {
						System.Windows.Controls.TextBox txtExtension = GetExtensionTextBoxInFiltersListBox(lstMoreFilters, i);
					
						// Same substring test against _ThumbsProps.Filters as the fixed rows use.
						chk.IsChecked = _ThumbsProps.Filters.Contains(txtExtension.Text);       
						
						// De init and further Init events
						chk.Checked -= chkMoreFilter_CheckedChanged;
						chk.Unchecked -= chkMoreFilter_CheckedChanged;
						chk.Checked += chkMoreFilter_CheckedChanged;
						// Removing before adding leaves exactly one subscription per check box,
						// even when this method runs again over the same containers; removing a
						// handler that is not attached does nothing.
						chk.Unchecked += chkMoreFilter_CheckedChanged;
					}			
				}                    
			}		
  		}	

        /// <summary>
        /// Attaches every page, toolbar, tree and ThumbsProperties handler. It starts with
        /// DeInitEvents so that repeated calls never attach a handler twice.
        /// </summary>
        void InitEvents() 
		{
			DeInitEvents();

            // RADIO BUTTONS-----------------
			rbDatabase.Checked += rbDatabase_Checked; 
			rbFolders.Checked += rbFolders_Checked;

			// Popup Options
            chkPopupSearchFullMode.Checked += chkPopupSearchFullMode_ChangeChecked;
			chkPopupSearchFullMode.Unchecked += chkPopupSearchFullMode_ChangeChecked;
			
			// TOOLBAR
			// Show details			
			chkShowSize.Checked += chkShowSize_ChangeChecked;
			chkShowSize.Unchecked += chkShowSize_ChangeChecked;

			chkShowStitchCount.Checked += chkShowStitchCount_ChangeChecked;
			chkShowStitchCount.Unchecked += chkShowStitchCount_ChangeChecked;

			chkShowColorCount.Checked += chkShowColorCount_ChangeChecked;
			chkShowColorCount.Unchecked += chkShowColorCount_ChangeChecked;

			chkShowLastWriteTime.Checked += chkShowLastWriteTime_ChangeChecked;
			chkShowLastWriteTime.Unchecked += chkShowLastWriteTime_ChangeChecked;
			
			chkShowCommands.Checked += chkShowCommands_ChangeChecked;
			chkShowCommands.Unchecked += chkShowCommands_ChangeChecked;                    

            chkShowIcon.Checked += chkShowIcon_ChangeChecked;
            chkShowIcon.Unchecked += chkShowIcon_ChangeChecked;

			// Database Toolbox
			chkIsShowedSubFolders.Checked += chkIsShowedSubFolders_ChangeChecked;
			chkIsShowedSubFolders.Unchecked += chkIsShowedSubFolders_ChangeChecked;
			
			
            // Only SelectionChanged is handled here; the combo's items are filled elsewhere.
            cmbDatabaseList.SelectionChanged += cmbDatabaseList_SelectionChanged;

            // Events for Folder Explorer
            tvFolders.PreviewMouseLeftButtonDown += tvFolders_PreviewMouseLeftButtonDown;
			tvFolders.PreviewMouseRightButtonDown += tvFolders_PreviewMouseRightButtonDown;       
            tvFolders.SelectedItemChanged += tvFolders_SelectedItemChanged;
			tvFolders.ExpandingNetwork += tvFolders_ExpandingNetwork;
			
			// Events for Categories Explorer
			tvCategories.CategoryCheckChanged += tvCategories_CategoryCheckChanged;
			tcCategories.SelectionChanged += tcCategories_SelectionChanged;

            // Events for the main toolbar
            tbSource.PreviewMouseMove += Toolbar_PreviewMouseMove;
            tbSource.PreviewMouseUp += Toolbar_PreviewMouseUp;

            tbFilters.PreviewMouseMove += Toolbar_PreviewMouseMove;
            tbFilters.PreviewMouseUp += Toolbar_PreviewMouseUp;
            // tbFilters is the one toolbar that also reacts to its own size changes, besides the
            // shared drag handlers.
            tbFilters.SizeChanged += tbFilters_SizeChanged;

            tbOrderBy.PreviewMouseMove += Toolbar_PreviewMouseMove;
            tbOrderBy.PreviewMouseUp += Toolbar_PreviewMouseUp;

            tbShowDetails.PreviewMouseMove += Toolbar_PreviewMouseMove;
            tbShowDetails.PreviewMouseUp += Toolbar_PreviewMouseUp;

            tbFileOperations.PreviewMouseMove += Toolbar_PreviewMouseMove;
            tbFileOperations.PreviewMouseUp += Toolbar_PreviewMouseUp;

            tbDatabaseToolbox.PreviewMouseMove += Toolbar_PreviewMouseMove;
            tbDatabaseToolbox.PreviewMouseUp += Toolbar_PreviewMouseUp;

            tbFileExport.PreviewMouseMove += Toolbar_PreviewMouseMove;
            tbFileExport.PreviewMouseUp += Toolbar_PreviewMouseUp;
						
			
			// Events for ThumbsProperties
			_ThumbsProps.SourceChanged += ThumbsProps_SourceServerChanged;
			_ThumbsProps.ServerChanged += ThumbsProps_SourceServerChanged;
			_ThumbsProps.FolderPathChanged += ThumbsProps_FolderPathChanged;
			_ThumbsProps.FilterChanged += ThumbsProps_FilterChanged;
			_ThumbsProps.SortChanged += ThumbsProps_SortChanged;
			_ThumbsProps.ValueChanged += ThumbsProps_ValueChanged;
            _ThumbsProps.ThumbChanged += ThumbsProps_ThumbChanged;     
		}

        /// <summary>
        /// Mirror of InitEvents. It must run before _ThumbsProps is replaced, because the old
        /// instance would otherwise still hold delegates to this page's handlers.
        /// </summary>
        void DeInitEvents() 
		{
			rbDatabase.Checked -= rbDatabase_Checked; 
			rbFolders.Checked -= rbFolders_Checked;

			// Popup Options
			chkPopupSearchFullMode.Checked -= chkPopupSearchFullMode_ChangeChecked;
			chkPopupSearchFullMode.Unchecked -= chkPopupSearchFullMode_ChangeChecked;
			
			// TOOLBAR
			// Show details			
			chkShowSize.Checked -= chkShowSize_ChangeChecked;
			chkShowSize.Unchecked -= chkShowSize_ChangeChecked;

			chkShowStitchCount.Checked -= chkShowStitchCount_ChangeChecked;
			chkShowStitchCount.Unchecked -= chkShowStitchCount_ChangeChecked;

			chkShowColorCount.Checked -= chkShowColorCount_ChangeChecked;
			chkShowColorCount.Unchecked -= chkShowColorCount_ChangeChecked;

			chkShowLastWriteTime.Checked -= chkShowLastWriteTime_ChangeChecked;
			chkShowLastWriteTime.Unchecked -= chkShowLastWriteTime_ChangeChecked;
			
			chkShowCommands.Checked -= chkShowCommands_ChangeChecked;
			chkShowCommands.Unchecked -= chkShowCommands_ChangeChecked;

            chkShowIcon.Checked -= chkShowIcon_ChangeChecked;
            chkShowIcon.Unchecked -= chkShowIcon_ChangeChecked;

			// Database Toolbox
			chkIsShowedSubFolders.Checked -= chkIsShowedSubFolders_ChangeChecked;
			chkIsShowedSubFolders.Unchecked -= chkIsShowedSubFolders_ChangeChecked;                    
			
			
			cmbDatabaseList.SelectionChanged -= cmbDatabaseList_SelectionChanged;

            // Events for the main toolbar
            tbSource.PreviewMouseMove -= Toolbar_PreviewMouseMove;
            tbSource.PreviewMouseUp -= Toolbar_PreviewMouseUp;

            tbFilters.PreviewMouseMove -= Toolbar_PreviewMouseMove;
            tbFilters.PreviewMouseUp -= Toolbar_PreviewMouseUp;
            tbFilters.SizeChanged -= tbFilters_SizeChanged;

            tbOrderBy.PreviewMouseMove -= Toolbar_PreviewMouseMove;
            tbOrderBy.PreviewMouseUp -= Toolbar_PreviewMouseUp;

            tbShowDetails.PreviewMouseMove -= Toolbar_PreviewMouseMove;
            tbShowDetails.PreviewMouseUp -= Toolbar_PreviewMouseUp;

            tbFileOperations.PreviewMouseMove -= Toolbar_PreviewMouseMove;
            tbFileOperations.PreviewMouseUp -= Toolbar_PreviewMouseUp;

            tbDatabaseToolbox.PreviewMouseMove -= Toolbar_PreviewMouseMove;
            tbDatabaseToolbox.PreviewMouseUp -= Toolbar_PreviewMouseUp;

            tbFileExport.PreviewMouseMove -= Toolbar_PreviewMouseMove;
            tbFileExport.PreviewMouseUp -= Toolbar_PreviewMouseUp;

			// Events for Folder Explorer                      
			tvFolders.PreviewMouseLeftButtonDown -= tvFolders_PreviewMouseLeftButtonDown;
			tvFolders.PreviewMouseRightButtonDown -= tvFolders_PreviewMouseRightButtonDown;       
            tvFolders.SelectedItemChanged -= tvFolders_SelectedItemChanged;
			tvFolders.ExpandingNetwork -= tvFolders_ExpandingNetwork;

			// Events for Categories Explorer
			tvCategories.CategoryCheckChanged -= tvCategories_CategoryCheckChanged;
			tcCategories.SelectionChanged -= tcCategories_SelectionChanged;

            

			// Events for ThumbsProperties
			_ThumbsProps.SourceChanged -= ThumbsProps_SourceServerChanged;
			_ThumbsProps.ServerChanged -= ThumbsProps_SourceServerChanged;
			_ThumbsProps.FolderPathChanged -= ThumbsProps_FolderPathChanged;
			_ThumbsProps.FilterChanged -= ThumbsProps_FilterChanged;
			_ThumbsProps.SortChanged -= ThumbsProps_SortChanged;
			_ThumbsProps.ValueChanged -= ThumbsProps_ValueChanged;
            _ThumbsProps.ThumbChanged -= ThumbsProps_ThumbChanged;     
		}  
					
		/// <summary>
		/// Resets the thumbnail-list counters and flags, creates and loads a new ThumbsProperties,
		/// and applies the open-dialog and M3/Focus rules to it. It then allocates empty browser
		/// file lists and enables the controls.
		/// </summary>
		void InitializePageProperties(string openDialogFolderPath = "", string openFilters = "") 
		{
			// Initialize page properties
			_ThumbsListState.RefreshType = THUMB_REFRESH_TYPE.INFOCONTROLS_IMAGE;						
			_ThumbsListState.ShowType = THUMBSLIST_SHOW_TYPE.FULL_OPTIMIZED;
            
			_ThumbsListState.LoadInvokedThumbsCount = 0;
			_ThumbsListState.LoadCompletedThumbsCount = 0;
			_ThumbsListState.IsRebuilding = false;
			_ThumbsListState.IsReordering = false;
			_ThumbsListState.IsChangedFolder = false;
			_ThumbsListState.IsScrolling = false;
			_ThumbsListState.LoadDataCount = 0;
			
			_ThumbsListState.MaxVisibleCount = 0; 
			_ThumbsListState.ScrollOffset = 0;
			_ThumbsListState.DatabaseTotalFilesCount = 0;
			
			// Replaces the previous instance, so any handlers still attached to the old one no
			// longer reach this page's current state.
			_ThumbsProps = new ThumbsProperties();
			_ThumbsProps.Load();

            // Saving stays on only in mode NONE or OPEN with neither the M3 nor the Focus flag;
            // any other mode, or either flag, turns it off.
            _ThumbsProps.IsPropertiesSavingEnabled = (_OpenDialogMode == OPEN_DIALOG_MODE.NONE || _OpenDialogMode == OPEN_DIALOG_MODE.OPEN) && !_OpenfromM3 && !_OpenfromFocus;

            if (_OpenDialogMode == OPEN_DIALOG_MODE.NONE)
            {
                // open from M3 and offer or modify
                if (_OpenfromM3)
                {                    
                    // When opened from M3 or Focus, the page is forced to the database source,
                    // whatever source type was loaded.
                    _ThumbsProps.SourceType = UTC.SOURCE_TYPE.DATABASE; 

                    // add the cxm filter
					if (!_ThumbsProps.Filters.Contains("*.cxm")) {
                        if (String.IsNullOrEmpty(_ThumbsProps.Filters))
                            _ThumbsProps.Filters = "*.cxm";
                        else
                            _ThumbsProps.Filters += ";*.cxm";
                    }

                }

                // open from Focus and offer or modify
                else if (_OpenfromFocus)
                {
                    _ThumbsProps.SourceType = UTC.SOURCE_TYPE.DATABASE;

                    // add the fcs filter
					if (!_ThumbsProps.Filters.Contains("*.fcs")) {
                        if (String.IsNullOrEmpty(_ThumbsProps.Filters))
                            _ThumbsProps.Filters = "*.fcs";
                        else
                            _ThumbsProps.Filters += ";*.fcs";
                    }
                }


            }
            else
            {
                // In any dialog mode the commands column is turned off in the properties; the
                // chkShowCommands control is also hidden further down.
                _ThumbsProps.IsCommandsVisible = false;
            }
            
            
            // The passed folder is used only in a dialog mode and only if the directory exists;
            // otherwise the loaded FolderPath stays.
            if (_OpenDialogMode != OPEN_DIALOG_MODE.NONE && !String.IsNullOrEmpty(openDialogFolderPath) && Directory.Exists(openDialogFolderPath)) {
				_ThumbsProps.FolderPath = openDialogFolderPath;
            }
            
            // In OPEN mode the passed filters replace the loaded ones completely. The M3/Focus
            // additions above run only in mode NONE, so the two never mix.
            if (_OpenDialogMode == OPEN_DIALOG_MODE.OPEN && !String.IsNullOrEmpty(openFilters)) {
				_ThumbsProps.Filters = openFilters;
            }

            _SqlServerBrowserFilesList = null;		
            _SqlServerBrowserFilesList = new List<SqlServerBrowserFile>();            
			
			_MySqlBrowserFilesList = null;		
            _MySqlBrowserFilesList = new List<MySqlBrowserFile>();
            
			// Initialize display properties
            _ThumbsListState.FilesCount = 0; 
            // Selection starts empty, with LastSelectedFileID reset to -1 along with it.
            _ThumbsListState.SelectedFileIDs = new List<long>();
            _ThumbsListState.SelectedFilesCount = 0;
			_ThumbsListState.LastSelectedFileID = -1;

            if (_OpenDialogMode != OPEN_DIALOG_MODE.NONE)
            {
                // Hidden, unlike Collapsed, keeps the layout space of these controls, so the rest
                // of the toolbar does not shift in dialog mode.
                tbSource.Visibility = System.Windows.Visibility.Hidden;
                chkShowCommands.Visibility = System.Windows.Visibility.Hidden;

                btnMillennium.Visibility = System.Windows.Visibility.Hidden;
                btnFocusCut.Visibility = System.Windows.Visibility.Hidden;
            }
			
						
			// Runs last, after _ThumbsProps is loaded, so the enabled state and the order-by
			// choices are set for the new properties.
			SetControlsState(true);
            
		}

        /// <summary>
        /// Shows a wait cursor while it runs and resets it to null afterwards.
        /// </summary>
        void InitializePagePropertiesForFolders(string openDialogFolderPath = "", string openFilters = "")
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;

            InitializePageProperties(openDialogFolderPath, openFilters);   
            
            // The server list is loaded even for the folder source, because the ReInitialize
            // methods call SaveServersToDataFile on it and need a non-null list.
            _SvrCredentialsList = null;
            _SvrCredentialsList = new ServerCredentialsList();
            _SvrCredentialsList.LoadServersFromDataFile();
            // Set after the base call on purpose: with _OpenfromM3 or _OpenfromFocus,
            // InitializePageProperties has just set DATABASE, and this line overrides it to
            // FOLDERS.
            _ThumbsProps.SourceType = UTC.SOURCE_TYPE.FOLDERS;       

            this.Cursor = null;
        }

		/// <summary>
		/// Builds the credentials list from the caller's list instead of the data file. The folder
		/// path is taken from the current database's real root, or left empty when there is no
		/// current server.
		/// </summary>
		void InitializePagePropertiesForDatabase(ServerCredentialsList svrCredentialsList)
		{			
			this.Cursor = System.Windows.Input.Cursors.Wait;
			
			InitializePageProperties("", "");
			
			_SvrCredentialsList = null;
			// The page keeps its own ServerCredentialsList built from the argument, rather than
			// holding the caller's instance.
			_SvrCredentialsList = new ServerCredentialsList(svrCredentialsList);
			
			_ThumbsProps.SourceType = UTC.SOURCE_TYPE.DATABASE; 
			if (!_SvrCredentialsList.IsNullCurrentServer()) {
				_ThumbsProps.FolderPath = _SvrCredentialsList.GetCurrentDatabaseRealRootPath();
			}
			else {
				_ThumbsProps.FolderPath = string.Empty;
			}
		   
			this.Cursor = null;		
		}

        /// <summary>
        /// Same as the overload above, but loads the server list from the data file.
        /// </summary>
        void InitializePagePropertiesForDatabase()
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;

            InitializePageProperties("", "");

            _SvrCredentialsList = null;
            _SvrCredentialsList = new ServerCredentialsList();
            _SvrCredentialsList.LoadServersFromDataFile();

            _ThumbsProps.SourceType = UTC.SOURCE_TYPE.DATABASE;
            if (!_SvrCredentialsList.IsNullCurrentServer())
            {
                _ThumbsProps.FolderPath = _SvrCredentialsList.GetCurrentDatabaseRealRootPath();
            }
            else
            {
                _ThumbsProps.FolderPath = String.Empty;
            }
            this.Cursor = null;
        }

        /// <summary>
        /// Switches to the folder source. In-memory server changes are saved before
        /// InitializePagePropertiesForFolders reloads the list from that same file; if the order
        /// were reversed, unsaved changes would be lost.
        /// </summary>
        void ReInitializePagePropertiesForFolders()         
        {            
            StopNetworkThread();

            DeInitEvents();

            // Written to the current _ThumbsProps and saved before InitializePageProperties
            // replaces that instance with a freshly loaded one.
            _ThumbsProps.SourceType = UTC.SOURCE_TYPE.FOLDERS;
            _ThumbsProps.SaveSourceType();

            _SvrCredentialsList.SaveServersToDataFile();
            InitializePagePropertiesForFolders();
            
            // InitControls comes before InitEvents, so setting up the controls does not raise the
            // page's handlers.
            InitControls();            
            InitEvents();
        }

        /// <summary>
        /// Database counterpart of ReInitializePagePropertiesForFolders, with the same stop,
        /// detach, save, rebuild, reattach order.
        /// </summary>
        void ReInitializePagePropertiesForDatabase() 
        {
            StopNetworkThread();
            
            DeInitEvents();
            
            _ThumbsProps.SourceType = UTC.SOURCE_TYPE.DATABASE;
            _ThumbsProps.SaveSourceType();

            _SvrCredentialsList.SaveServersToDataFile();                                   
            InitializePagePropertiesForDatabase();
                        
            InitControls();
            InitEvents();
        }

        /// <summary>
        /// Unlike the other two, it does not stop the network thread. The current list is saved to
        /// the file and then replaced by one built from svrCredentialsList.
        /// </summary>
        void ReInitializePagePropertiesForDatabase(ServerCredentialsList svrCredentialsList) 
        {           
            DeInitEvents();

            _ThumbsProps.SourceType = UTC.SOURCE_TYPE.DATABASE;
            _ThumbsProps.SaveSourceType();

            _SvrCredentialsList.SaveServersToDataFile();
            InitializePagePropertiesForDatabase(svrCredentialsList);
            
            InitControls();
            InitEvents();
        }

        
		
		/// <summary>
		/// Enables or disables the source, filter, order-by, details and database toolbox groups
		/// together. When the database source is selected and controls are enabled, btnDatabase
		/// takes the place of the radio button. chkShowIcon stays enabled whatever isEnabled is.
		/// </summary>
		void SetControlsState(bool isEnabled)
		{
  			// lblInfo is hidden on every call, whether enabling or disabling.
  			lblInfo.Visibility = System.Windows.Visibility.Hidden;                    

			grbSource.IsEnabled = isEnabled;
			// IsChecked is a nullable bool, so the comparison with true treats null the same as
			// false.
			if (rbDatabase.IsChecked == true) {
				if (isEnabled) {
					rbDatabase.Visibility = System.Windows.Visibility.Hidden;
                    btnDatabase.Visibility = System.Windows.Visibility.Visible;
				}
				else {
					rbDatabase.Visibility = System.Windows.Visibility.Visible;
                    btnDatabase.Visibility = System.Windows.Visibility.Hidden;
				}
			} 
			else {
				rbDatabase.Visibility = System.Windows.Visibility.Visible;
				btnDatabase.Visibility = System.Windows.Visibility.Hidden;
			}
			
			// TOOLBAR
			grbFilters.IsEnabled = isEnabled;
			lstFilters.IsEnabled = isEnabled;

			grbOrderBy.IsEnabled = isEnabled;
			
			chkShowSize.IsEnabled = isEnabled;
			chkShowStitchCount.IsEnabled = isEnabled;
			chkShowColorCount.IsEnabled = isEnabled;
			chkShowLastWriteTime.IsEnabled = isEnabled;
			chkShowCommands.IsEnabled = isEnabled;            
            chkShowIcon.IsEnabled = true;
		
			grbDatabaseToolbox.IsEnabled = isEnabled;

            // Folder operations
            grdFoldersOperations.IsEnabled = isEnabled;

			// The stitch and color sort options appear only when IsOnlyEmbroideryFilterEnabled
			// returns true; otherwise they are hidden.
			if (IsOnlyEmbroideryFilterEnabled()) {
				rbOrderByStitches.Visibility = System.Windows.Visibility.Visible;
				rbOrderByColors.Visibility = System.Windows.Visibility.Visible;
			}
			else {
				rbOrderByStitches.Visibility = System.Windows.Visibility.Hidden;           
				rbOrderByColors.Visibility = System.Windows.Visibility.Hidden;           
			}

		}

        /// <summary>
        /// Passing false means a rebuild is running: folder buttons and Refresh are disabled and
        /// btnStop is shown and enabled. Passing true reverses this. Unlike SetControlsState,
        /// chkShowIcon follows isEnabled, and grdFoldersOperations is left unchanged.
        /// </summary>
        void SetControlsStateRebuilding(bool isEnabled)
        {
            btnAddFolder.IsEnabled = isEnabled;
            btnRenameFolder.IsEnabled = isEnabled;
            btnDeleteFolder.IsEnabled = isEnabled;
            btnRefresh.IsEnabled = isEnabled;
            
            // btnStop is always the opposite of the other buttons, so only one of Refresh and Stop
            // can be used at a time.
            btnStop.IsEnabled = !isEnabled;            
            if (isEnabled) {
                btnStop.Visibility = System.Windows.Visibility.Hidden;
            }
            else {
                btnStop.Visibility = System.Windows.Visibility.Visible;
            }
            
            lblInfo.Visibility = System.Windows.Visibility.Hidden;
             
            
            // SOURCE
			grbSource.IsEnabled = isEnabled;
			if (rbDatabase.IsChecked == true) {
				if (isEnabled) {
					rbDatabase.Visibility = System.Windows.Visibility.Hidden;
                    btnDatabase.Visibility = System.Windows.Visibility.Visible;
				}
				else {
					rbDatabase.Visibility = System.Windows.Visibility.Visible;
					btnDatabase.Visibility = System.Windows.Visibility.Hidden;
				}
			} 
			else {
				rbDatabase.Visibility = System.Windows.Visibility.Visible;
				btnDatabase.Visibility = System.Windows.Visibility.Hidden;
			}
			
			// TOOLBAR
			grbFilters.IsEnabled = isEnabled;
			lstFilters.IsEnabled = isEnabled;

			grbOrderBy.IsEnabled = isEnabled;
			
			chkShowSize.IsEnabled = isEnabled;
			chkShowStitchCount.IsEnabled = isEnabled;
			chkShowColorCount.IsEnabled = isEnabled;
			chkShowLastWriteTime.IsEnabled = isEnabled;
			chkShowCommands.IsEnabled = isEnabled;
            chkShowIcon.IsEnabled = isEnabled;
            grbDatabaseToolbox.IsEnabled = isEnabled;

			// Same rule as in SetControlsState, applied again here so that the order-by options
			// stay correct during a rebuild.
			if (IsOnlyEmbroideryFilterEnabled()) {
				rbOrderByStitches.Visibility = System.Windows.Visibility.Visible;
				rbOrderByColors.Visibility = System.Windows.Visibility.Visible;
			}
			else {
				rbOrderByStitches.Visibility = System.Windows.Visibility.Hidden;           
				rbOrderByColors.Visibility = System.Windows.Visibility.Hidden;           
			}
        }
				
	}
}
