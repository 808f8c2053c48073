/*
 * Configures this page for either a folder source or a database source and drives the background
 * loading of its thumbnail list. A worker thread lists or reorders the files, then creates
 * thumbnails for the first visible batch, checking _IsStoppedBrowserThumbsListThread between steps
 * and posting every control update through the Dispatcher. It then hands off to a second worker,
 * CompleteBrowserFilesList, which loads the remaining items starting at
 * _ThumbsListState.LoadDataCount. StopThumbsThreads and StopNetworkThread set the stop flags and
 * wait for the workers to end, and LoadThumbsList calls StopThumbsThreads before it starts a new
 * worker. The workers share _ThumbsListState, _ThumbsProps and the SQL Server and MySQL file
 * lists.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Drawing;
using System.Threading;
using System.Data.SqlClient;
using ArchiveWpf.SqlServer;
using ArchiveWpf.SqlServer.Embird;
using WpfControls;
using Imaging;
using Microsoft.Win32;
using Archive_SelriRa;
using System.Collections.Generic;
using System.ComponentModel;
using MySqlSource;
using System.Drawing.Drawing2D;
using SelriRa.Shared;
using SelriRa.Data;
using Archive_SqlServer;
using System.Runtime.InteropServices;
using BellarioMultiLanguages;
using System.Management;

namespace ArchiveWpf
{
	public partial class ArchivePage : Page
	{
		/// <summary>
		/// Stops every worker first, so no thread reads the file lists or touches the tree while
		/// the controls are reconfigured. A source type other than FOLDERS or DATABASE gets only
		/// this common reset and tab selection.
		/// </summary>
		private void LoadControlsForSource()
		{
			StopThumbsThreads();
			StopNetworkThread();

			ResetStateLabels();

			tiCategoriesSearch.IsSelected = true;
			tiCategoriesInfo.Visibility = Visibility.Hidden;

			if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.FOLDERS)
			{
				// source file explorer
				lblDbTotalFilesCount.Visibility = Visibility.Hidden;

				rbFolders.IsChecked = true;

				txbLateralFileExplorerDescription.Text = _LanguageManager.GetStringResource("ArchivePage_FileExplorer");
				lblFileExplorer.Content = _LanguageManager.GetStringResource("ArchivePage_FileExplorer");

				InitializeToolbarButtons();

				tvFolders.LoadRootNodes(30, 30);
				tvFolders.AddRootChildNodes();

				// The network scan starts only for a UNC path that exists. A missing UNC path
				// drops to the default root below, with no scan.
				bool bPathFound = Directory.Exists(_ThumbsProps.FolderPath);
				// The host part is the text between the leading backslashes and the next
				// backslash, for example "\\host\share\dir" becomes "host". If there is no further
				// backslash, the whole remainder is used.
				if ((bPathFound) && (_ThumbsProps.FolderPath.StartsWith(@"\\")))
				{
					// Ends any scan from an earlier load before the network items are reset, so
					// two scans never fill the same list.
					StopNetworkThread();

					string _sIpAddress = _ThumbsProps.FolderPath.Substring(2);
					int _nPos = _sIpAddress.IndexOf(@"\");
					if (_nPos != -1)
					{
						_sIpAddress = _sIpAddress.Substring(0, _nPos);
					}

					// The host is added as the only network item and the first computer name, so
					// the selected path has a node before the scan thread adds the rest.
					tvFolders.ClearNetworkItems();
					_ComputerNamesList.Clear();

					tvFolders.WaitingForNetworkChildNodes(true);
					tvFolders.AddNetworkItem(_sIpAddress, "");
					_ComputerNamesList.Add(_sIpAddress);

					// The scan thread is not kept in a field. It is stopped only through
					// _IpAddressManager.KillThreads in StopNetworkThread.
					Thread netwokThread = new Thread(_IpAddressManager.StartScanNetworkComputers);
					netwokThread.Start();
				}

				if (!bPathFound)
				{
#region Set default FolderPath
					_ThumbsProps.FolderPath = GetRootPath();
#endregion
				}

				txtFileExplorerPath.Text = _ThumbsProps.FolderPath;
				tvFolders.SelectedPath = _ThumbsProps.FolderPath;

				// The check box of the last entry in lstFilters is shown for folders and hidden
				// for databases. The code assumes the list has at least one item.
				CheckBox catfil = GetFilterCheckBoxInFiltersListBox(this.lstFilters, this.lstFilters.Items.Count - 1);
				catfil.Visibility = Visibility.Visible;

				// The file operation and export toolbars appear only in advanced open mode.
				if (_OpenDialogMode == OPEN_DIALOG_MODE.ADVANCED_MODE)
				{
					tbFileOperations.Visibility = Visibility.Visible;
					tbFileExport.Visibility = Visibility.Visible;
				}
				else
				{
					tbFileOperations.Visibility = Visibility.Hidden;
					tbFileExport.Visibility = Visibility.Hidden;
				}
				tbDatabaseToolbox.Visibility = Visibility.Hidden;

				lblCurrentFolderName.Visibility = Visibility.Visible;
				txtCurrentFolderName.Visibility = Visibility.Visible;

				// Database controls
				lblDatabaseName.Visibility = Visibility.Hidden;
				cmbDatabaseList.Visibility = Visibility.Hidden;
				cmbDatabaseList.Items.Clear();

				// Category controls
				defSplitterCategories.Visible = false;
				defCategories.Visible = false;
				tvCategories.Items.Clear();
			}

			else if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
			{
				lblDbTotalFilesCount.Visibility = Visibility.Visible;
				// source database
				rbDatabase.IsChecked = true;

				txbLateralFileExplorerDescription.Text = _LanguageManager.GetStringResource("ArchivePage_DBExplorer");
				lblFileExplorer.Content = _LanguageManager.GetStringResource("ArchivePage_DBExplorer");

				InitializeToolbarButtons();

				// For a database, the tree is rooted at FolderPath itself instead of the drive
				// roots used for folders.
				tvFolders.LoadRootNodes(_ThumbsProps.FolderPath, 30, 30);
				tvFolders.AddRootChildNodes(_ThumbsProps.FolderPath);

				txtFileExplorerPath.Text = _ThumbsProps.FolderPath;
				tvFolders.SelectedPath = _ThumbsProps.FolderPath;

				CheckBox catfil = GetFilterCheckBoxInFiltersListBox(this.lstFilters, this.lstFilters.Items.Count - 1);
				catfil.Visibility = Visibility.Hidden;

				tbFileOperations.Visibility = Visibility.Hidden;
				tbDatabaseToolbox.Visibility = Visibility.Visible;

				lblCurrentFolderName.Visibility = Visibility.Hidden;
				txtCurrentFolderName.Visibility = Visibility.Hidden;

				// Database controls
				lblDatabaseName.Visibility = Visibility.Visible;
				cmbDatabaseList.Visibility = Visibility.Visible;
				cmbDatabaseList.Items.Clear();

				ServerCredentials _CurrentServer = null;
				// The combo is filled only with user databases of the current server. If no
				// current server is set, the list stays empty and _CurrentServer stays null.
				if (!_SvrCredentialsList.IsNullCurrentServer())
				{
					// get current server
					_CurrentServer = _SvrCredentialsList.GetCurrentServer();

					foreach (DatabaseInfo _DatabaseInfo in _CurrentServer.DatabaseInfoList)
					{
						if (_DatabaseInfo.IsUserDatabase())
						{
							cmbDatabaseList.Items.Add(_DatabaseInfo.DatabaseName);
						}
					}

					cmbDatabaseList.SelectedItem = _SvrCredentialsList.GetCurrentDatabaseName();
				}
				else
				{
					cmbDatabaseList.SelectedItem = string.Empty;
				}

				// Category controls
				if ((Application.Current != null) && (Application.Current as App).IsKeySearchEnabled)
				{
					defSplitterCategories.Visible = true;
					defCategories.Visible = true;

					tvCategories.LoadCategoriesFromSource(_CurrentServer);
				}
				else
				{
					defSplitterCategories.Visible = false;
					defCategories.Visible = false;
					tvCategories.Items.Clear();
				}
			}
		}

		/// <summary>
		/// Stops the thumbnail workers before the network scan, the same order
		/// LoadControlsForSource uses.
		/// </summary>
		private void StopAllThreads()
		{
			StopThumbsThreads();
			StopNetworkThread();
		}

		/// <summary>
		/// The files worker is stopped first because it reads the same lists and counters as the
		/// thumbs worker. Join blocks the caller until the thumbs worker sees the flag and returns.
		/// </summary>
		private void StopThumbsThreads()
		{
			StopBrowserFilesThread();
			
			if ((_BrowserThumbsListThread != null) && (_BrowserThumbsListThread.IsAlive))
			{
				_IsStoppedBrowserThumbsListThread = true;

				_BrowserThumbsListThread.Join();
			}

			// Every handler is removed and then re-added, so each stays attached exactly once
			// however often this runs. Removing a handler that is not attached does nothing.
			svBrowserThumbs.PreviewMouseDown -= new MouseButtonEventHandler(svBrowserThumbs_PreviewMouseDown);
			svBrowserThumbs.PreviewMouseUp -= new MouseButtonEventHandler(svBrowserThumbs_PreviewMouseUp);
			FinishedLoadThumbsEvent -= new FinishedLoadThumbsEventDelegate(ArchivePage_FinishedLoadThumbsEvent);
			svBrowserThumbs.ScrollChanged -= new ScrollChangedEventHandler(svBrowserThumbs_ScrollChanged);
			svBrowserThumbs.PreviewMouseWheel -= new MouseWheelEventHandler(svBrowserThumbs_PreviewMouseWheel);

			svBrowserThumbs.PreviewMouseDown += new MouseButtonEventHandler(svBrowserThumbs_PreviewMouseDown);
			svBrowserThumbs.PreviewMouseUp += new MouseButtonEventHandler(svBrowserThumbs_PreviewMouseUp);
			FinishedLoadThumbsEvent += new FinishedLoadThumbsEventDelegate(ArchivePage_FinishedLoadThumbsEvent);
			svBrowserThumbs.ScrollChanged += new ScrollChangedEventHandler(svBrowserThumbs_ScrollChanged);
			svBrowserThumbs.PreviewMouseWheel += new MouseWheelEventHandler(svBrowserThumbs_PreviewMouseWheel);

			// The flag is cleared only after the Join, so the next worker does not start already
			// stopped.
			_IsStoppedBrowserThumbsListThread = false;
		}

		/// <summary>
		/// KillThreads is followed by a spin until IsRunning turns false. The caller stays blocked
		/// until every scan thread has ended.
		/// </summary>
		private void StopNetworkThread()
		{
			if ((_IpAddressManager != null) && (_IpAddressManager.IsRunning))
			{
				_IpAddressManager.KillThreads();
				do
				{
				} while (_IpAddressManager.IsRunning);
			}

			// The tree is told to stop loading, then the caller waits until all of its threads
			// report stopped. The flag is then cleared so later tree loads can run. Both
			// assignments go through the Dispatcher.
			Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.SystemIdle, (Action)(() => tvFolders.IsStoppedLoading = true));
			do
			{
			} while (!tvFolders.IsAllThreadsStopped());
			Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.SystemIdle, (Action)(() => tvFolders.IsStoppedLoading = false));
		}

		/// <summary>
		/// An empty SortField leaves the order and the icons unchanged. A different field, compared
		/// without case, switches to that field ascending. The same field toggles the direction, so
		/// "Size" ascending clicked as "size" becomes descending.
		/// </summary>
		private void ChangeSortOrder(string keyField)
		{
			if (string.IsNullOrEmpty(_ThumbsProps.SortField))
			{
				return;
			}

			if (string.Compare(_ThumbsProps.SortField, keyField, true) != 0)
			{
				_ThumbsProps.SortField = keyField;
				_ThumbsProps.SortDirection = ListSortDirection.Ascending;
			}
			else if (_ThumbsProps.SortDirection == ListSortDirection.Ascending)
			{
				_ThumbsProps.SortDirection = ListSortDirection.Descending;
			}
			else
			{
				_ThumbsProps.SortDirection = ListSortDirection.Ascending;
			}

			ChangeSortOrderToolbarImages();
		}

		/// <summary>
		/// All five tags are reset to their plain icons, and then only the checked button gets an
		/// arrow icon. When none of size, stitches, colors or date is checked, the name button gets
		/// the arrow whether or not it is checked.
		/// </summary>
		private void ChangeSortOrderToolbarImages()
		{
			rbOrderByName.Tag = "Resources/OrderByName64.png";
			rbOrderBySize.Tag = "Resources/OrderBySize64.png";
			rbOrderByStitches.Tag = "Resources/OrderByStitches64.png";
			rbOrderByColors.Tag = "Resources/OrderByColors64.png";
			rbOrderByDate.Tag = "Resources/OrderByDate64.png";

			if (rbOrderBySize.IsChecked == true)
			{
				if (_ThumbsProps.SortDirection == ListSortDirection.Descending)
				{
					rbOrderBySize.Tag = "Resources/OrderBySizeDesc64.png";
				}
				else
				{
					rbOrderBySize.Tag = "Resources/OrderBySizeAsc64.png";
				}
			}
			else if (rbOrderByStitches.IsChecked == true)
			{
				if (_ThumbsProps.SortDirection == ListSortDirection.Descending)
				{
					rbOrderByStitches.Tag = "Resources/OrderByStitchesDesc64.png";
				}
				else
				{
					rbOrderByStitches.Tag = "Resources/OrderByStitchesAsc64.png";
				}
			}
			else if (rbOrderByColors.IsChecked == true)
			{
				if (_ThumbsProps.SortDirection == ListSortDirection.Descending)
				{
					rbOrderByColors.Tag = "Resources/OrderByColorsDesc64.png";
				}
				else
				{
					rbOrderByColors.Tag = "Resources/OrderByColorsAsc64.png";
				}
			}
			else if (rbOrderByDate.IsChecked == true)
			{
				if (_ThumbsProps.SortDirection == ListSortDirection.Descending)
				{
					rbOrderByDate.Tag = "Resources/OrderByDateDesc64.png";
				}
				else
				{
					rbOrderByDate.Tag = "Resources/OrderByDateAsc64.png";
				}
			}
			else
			{
				if (_ThumbsProps.SortDirection == ListSortDirection.Descending)
				{
					rbOrderByName.Tag = "Resources/OrderByNameDesc64.png";
				}
				else
				{
					rbOrderByName.Tag = "Resources/OrderByNameAsc64.png";
				}
			}
		}

		/// <summary>
		/// Stopping first keeps at most one files worker alive, since both would advance the same
		/// LoadDataCount.
		/// </summary>
		private void StartBrowserFilesThread()
		{
			StopBrowserFilesThread();

			_BrowserFilesListThread = new Thread(CompleteBrowserFilesList);
			_BrowserFilesListThread.Start();
		}

		private void StopBrowserFilesThread()
		{
			if ((_BrowserFilesListThread != null) && (_BrowserFilesListThread.IsAlive))
			{
				_IsStoppedBrowserFilesListThread = true;

				_BrowserFilesListThread.Join();
			}

			_IsStoppedBrowserFilesListThread = false;
		}

		/// <summary>
		/// Resumes at LoadDataCount and loads thumb info up to FilesCount, counting each item. A
		/// stopped run therefore lets the next run continue where it left off. Reordering,
		/// rebuilding, a changed folder or a stop request ends the run before the next item.
		/// </summary>
		private void CompleteBrowserFilesList()
		{
			string _RealRootPath = string.Empty;
			// The real root path is used only for a database source with a current server. Folder
			// sources pass an empty root.
			if ((_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
			    && (!_SvrCredentialsList.IsNullCurrentServer())
			    )
			{
				_RealRootPath = _SvrCredentialsList.GetCurrentDatabaseRealRootPath();
			}

			// _IsUsingMySql chooses which list is indexed. FilesCount must not exceed that list's
			// count.
			if (_IsUsingMySql)
			{
				for (int i = _ThumbsListState.LoadDataCount; i < _ThumbsListState.FilesCount; i++)
				{
					if ((_ThumbsListState.IsReordering) || (_ThumbsListState.IsRebuilding))
					{
						break;
					}
					if (_ThumbsListState.IsChangedFolder)
					{
						return;
					}

					if (_IsStoppedBrowserFilesListThread)
					{
						return;
					}

					MySqlBrowserFile _MySqlBrowserFile = _MySqlBrowserFilesList[i];
					_MySqlBrowserFile.LoadThumbInfo(_ThumbsProps, _RealRootPath);
					_ThumbsListState.LoadDataCount++;
				}
			}
			else
			{
				for (int i = _ThumbsListState.LoadDataCount; i < _ThumbsListState.FilesCount; i++)
				{
					if ((_ThumbsListState.IsReordering) || (_ThumbsListState.IsRebuilding))
					{
						break;
					}
					if (_ThumbsListState.IsChangedFolder)
					{
						return;
					}

					if (_IsStoppedBrowserFilesListThread)
					{
						return;
					}

					SqlServerBrowserFile _SqlServerBrowserFile = _SqlServerBrowserFilesList[i];
					_SqlServerBrowserFile.LoadThumbInfo(_ThumbsProps, _RealRootPath);
					_ThumbsListState.LoadDataCount++;
				}
			}
		}

		/// <summary>
		/// The handler is detached around the assignment, so any FolderPathChanged raised by it
		/// does not reach ThumbsProps_FolderPathChanged. ReInitializePagePropertiesForDatabase then
		/// performs the reload explicitly.
		/// </summary>
		private void LoadFoldersRootForDatabase()
		{
			// get folderpath for a database
			string _FolderPath = GetRootPath();

			// load root of a database
			_ThumbsProps.FolderPathChanged -= ThumbsProps_FolderPathChanged;
			_ThumbsProps.FolderPath = _FolderPath;
			_ThumbsProps.FolderPathChanged += ThumbsProps_FolderPathChanged;

			ReInitializePagePropertiesForDatabase();
		}

		/// <summary>
		/// This method loads all thumbs
		/// </summary>
		private void LoadThumbsList(THUMBSLIST_SHOW_TYPE showType)
		{
			// Waits for the previous worker to end before ShowType and the panels change under it.
			StopThumbsThreads();

			_ThumbsListState.ShowType = showType;

			// Only the full, full-optimized and order-changed loads clear the thumbs and reset the
			// selected count to 0. Other show types keep the current thumbs.
			if ((showType == THUMBSLIST_SHOW_TYPE.FULL)
			    || (showType == THUMBSLIST_SHOW_TYPE.FULL_OPTIMIZED)
			    || (showType == THUMBSLIST_SHOW_TYPE.ORDERCHANGED))
			{
				spSelectedThumbs.Children.Clear();

				ClearBrowserThumbs();

				Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateSelectedFileCount), 0);
			}

			_BrowserThumbsListThread = new Thread(StartBrowserThumbsListThread);
			_BrowserThumbsListThread.Start();
		}

		/// <summary>
		/// Each step first checks the stop flag, so StopThumbsThreads can end this method between
		/// steps without leaving half-posted updates.
		/// </summary>
		private void LoadThumbsList_ChangingOrder_Folders()
		{
			Dispatcher.BeginInvoke(new UpdateCursorDelegate(UpdateCursor), "Reordering");

			#region Calculate Maximum Visible Thumbs Count
			if (!_IsStoppedBrowserThumbsListThread)
			{
				CalculateMaxVisibleThumbsCount();
			}
			#endregion

			#region Load Files In Order
			// _SqlServerBrowserFilesList contains information about all files from the current folder (result of LoadFilesFromFolder())
			// _SqlServerBrowserFileInfo has fields which no longer contain information after ordering and have to be updated

			// loading information accordingly to the corresponding requested field
			if (!_IsStoppedBrowserThumbsListThread)
			{
				_ThumbsListState.FirstVisibleIndex = 0;

				DataType sortFlag = DataType.FileName;

				// Maps the sort field to the DataType bit it needs. An unknown field sorts by file
				// name.
				switch (_ThumbsProps.SortField)
				{
					case "FileName":
						sortFlag = DataType.FileName;
						break;
					case "LastWriteTime":
						sortFlag = DataType.LastWriteTime;
						break;
					case "Size":
						sortFlag = DataType.Size;
						break;
					case "ColorCount":
						sortFlag = DataType.ColorCount;
						break;
					case "StitchCount":
						sortFlag = DataType.StitchCount;
						break;
					default:
						sortFlag = DataType.FileName;
						break;
				}
				string s = _ThumbsProps.SortField;
				foreach (SqlServerBrowserFile _SqlServerBrowserFile in _SqlServerBrowserFilesList)
				{
					// LoadedInfo is a bit mask, so only files missing the bit for the sort field
					// read it from disk. LoadFieldInfoFromFile receives the field name string, not
					// the flag.
					if ((_SqlServerBrowserFile.LoadedInfo & (int)sortFlag) == 0)
					{
						_SqlServerBrowserFile.LoadFieldInfoFromFile(s);
					}

					if (_IsStoppedBrowserThumbsListThread)
					{
						break;
					}
				}
			}

			if (!_IsStoppedBrowserThumbsListThread)
			{
				// Reorders the list in place through ref, so later index-based access follows the
				// new order.
				ChangeSqlServerFileListOrder(ref _SqlServerBrowserFilesList);
			}

			if (!_IsStoppedBrowserThumbsListThread)
			{
				// The processed counters are reset to 0 and the folder total is shown before the
				// thumbs are rebuilt.
				Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateProcessedFilesCount), 0);
				Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new UpdateProcessedThumbsCountDelegate(UpdateProcessedThumbsCount), 0);
				Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateFolderFilesCount), _ThumbsListState.FilesCount);
			}
			#endregion

			#region Create the thumbs for visible (or just the first) files
			// _SqlServerBrowserFilesList - all file items

			if (!_IsStoppedBrowserThumbsListThread)
			{
				if (_ThumbsListState.FilesCount == 0)
				{
					// An empty folder also discards both lists and resets LoadDataCount.
					Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new ClearThumbsDelegate(FullClearBrowserThumbs));
				}
				else
				{
					// create thumbnails
					long loadItemsTime = 0;
					// Only min(FilesCount, MaxThumbsCount) thumbs are built here. For example, 250
					// files with a maximum of 40 gives 40, and CompleteBrowserFilesList continues
					// the rest from LoadDataCount.
					int visibleThumbsCount = Math.Min(_ThumbsListState.FilesCount, _ThumbsProps.MaxThumbsCount);
					for (int i = 0; i < visibleThumbsCount; i++)
					{
						SqlServerBrowserFile _SqlServerBrowserFile = _SqlServerBrowserFilesList[i];
						_SqlServerBrowserFile.LoadThumbInfo(_ThumbsProps, "");
						_ThumbsListState.LoadDataCount++;

						if (_IsStoppedBrowserThumbsListThread)
						{
							break;
						}

						Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateProcessedFilesCount), i + 1);

						if (_IsStoppedBrowserThumbsListThread) 
						{
							break;
						}

						// The thumb control is queued at Background priority, one step above the
						// SystemIdle counter updates. LoadInvokedThumbsCount counts queued thumbs,
						// not finished ones.
						Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new RefreshThumbDelegate(LoadBrowserThumb), i);

						_ThumbsListState.LoadInvokedThumbsCount++;

						if (_IsStoppedBrowserThumbsListThread)
						{
							break;
						}

						Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new UpdateProcessedThumbsCountDelegate(UpdateProcessedThumbsCount), i + 1);

						loadItemsTime++;

						if (_IsStoppedBrowserThumbsListThread)
						{
							break;
						}
					}
				}

				if (!_IsStoppedBrowserThumbsListThread)
				{
					StartBrowserFilesThread();
				}
			}
			#endregion
		}

		/// <summary>
		/// Loads no data. It either clears everything for an empty list or posts the wrap panel
		/// refresh to the UI thread at normal priority.
		/// </summary>
		private void LoadThumbsList_AfterScrolling_Folders()
		{
			// create thumbnails
			if (_ThumbsListState.FilesCount == 0)
			{
				Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new ClearThumbsDelegate(FullClearBrowserThumbs));
				return;
			}

			Dispatcher.BeginInvoke(new UpdateThumbsWrapPanelDelegate(UpdateThumbsWrapPanel_Folders));
		}

		/// <summary>
		/// Follows the same steps as the reorder path, except that LoadFilesFromFolder refills the
		/// list instead of reordering the existing one.
		/// </summary>
		private void LoadThumbsList_FullyOptimized_Folders()
		{
			#region Calculate Maximum Visible Thumbs Count
			Dispatcher.BeginInvoke(new UpdateCursorDelegate(UpdateCursor), "Waiting");

			if (!_IsStoppedBrowserThumbsListThread)
			{
				CalculateMaxVisibleThumbsCount();
			}
			#endregion

			#region Load Files From Folder
			if (!_IsStoppedBrowserThumbsListThread)
			{
				_ThumbsListState.FirstVisibleIndex = 0;
			}

			if (!_IsStoppedBrowserThumbsListThread)
			{
				LoadFilesFromFolder();
			}

			if (!_IsStoppedBrowserThumbsListThread)
			{
				Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateProcessedFilesCount), 0);
				Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new UpdateProcessedThumbsCountDelegate(UpdateProcessedThumbsCount), 0);
				Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateFolderFilesCount), _ThumbsListState.FilesCount);
			}
			#endregion

			#region Create the thumbs for visible (or just the first) files
			// _SqlServerBrowserFilesList - all file items

			if (!_IsStoppedBrowserThumbsListThread)
			{
				if (_ThumbsListState.FilesCount == 0)
				{
					Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new ClearThumbsDelegate(FullClearBrowserThumbs));
				}
				else
				{
					// create thumbnails
					long loadItemsTime = 0;
					int visibleThumbsCount = Math.Min(_ThumbsListState.FilesCount, _ThumbsProps.MaxThumbsCount);
					for (int i = 0; i < visibleThumbsCount; i++)
					{
						SqlServerBrowserFile _SqlServerBrowserFile = _SqlServerBrowserFilesList[i];
						_SqlServerBrowserFile.LoadThumbInfo(_ThumbsProps, "");
						_ThumbsListState.LoadDataCount++;

						if (_IsStoppedBrowserThumbsListThread)
						{
							break;
						}

						Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateProcessedFilesCount), i + 1);

						if (_IsStoppedBrowserThumbsListThread)
						{
							break;
						}

						Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new RefreshThumbDelegate(LoadBrowserThumb), i);

						_ThumbsListState.LoadInvokedThumbsCount++;

						if (_IsStoppedBrowserThumbsListThread) 
						{
							break;
						}

						Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new UpdateProcessedThumbsCountDelegate(UpdateProcessedThumbsCount), i + 1);

						loadItemsTime++;

						if (_IsStoppedBrowserThumbsListThread)
						{
							break;
						}
					}
				}

				if (!_IsStoppedBrowserThumbsListThread)
				{
					StartBrowserFilesThread();
				}
			}
			#endregion
		}

		/// <summary>
		/// Database loading can start below the top. For a full show, the panel border is read
		/// synchronously from the UI thread, and the hidden rows times the tiles per row give the
		/// first index.
		/// </summary>
		private void LoadThumbsList_FullyOptimized_Database()
		{
			#region Calculate Maximum Visible Thumbs Count
			bool isSizeFound = true;
			int _FirstVisibleIndex = 0;
			// Read before CalculateMaxVisibleThumbsCount runs, so LoadFilesInDatabase receives the
			// maximum in effect when this method began.
			int visibleThumbsCount = _ThumbsProps.MaxThumbsCount;
			double thumbsWrapPanelBorder = 0;

			Dispatcher.BeginInvoke(new UpdateCursorDelegate(UpdateCursor), "Waiting");

			if (_ThumbsListState.ShowType == THUMBSLIST_SHOW_TYPE.FULL)
			{
				try
				{
					#region Didn't find a solution to make this :( , have to use this complicated way; Can't use DispatcherPriority.Background lowest priority
					thumbsWrapPanelBorder = Convert.ToDouble(
						Dispatcher.Invoke(new ResizeThumbsWrapPanelBorderDelegate(GetThumbsWrapPanelBorder))
						);
					#endregion

					if (thumbsWrapPanelBorder >= 0)
					{
						// compute optimized zero index
						int tilesCount = (int)Math.Floor(thumbsWrapPanelBorder / _ThumbsProps.ThumbHeight); // height
						// For example, a border of 450 and a thumb height of 150 give 3 rows, and
						// a width of 800 over a thumb width of 180 truncates to 4, so the first
						// index is 12.
						int tilesCountPerLine = (int)(svBrowserThumbs.ActualWidth / _ThumbsProps.ThumbWidth); // width
						int tilesCount1 = tilesCountPerLine * tilesCount;
						_FirstVisibleIndex = tilesCount1;
					}
				}
				catch (Exception)
				{
					isSizeFound = false;
				}
			}

			if (!isSizeFound)
			{
				return;
			}

			if (!_IsStoppedBrowserThumbsListThread)
			{
				CalculateMaxVisibleThumbsCount();
			}
			#endregion

			#region Load files                   

			if (!_IsStoppedBrowserThumbsListThread)
			{
				// The state index is reset to 0, while the computed index is passed as the load
				// offset.
				_ThumbsListState.FirstVisibleIndex = 0;
				LoadFilesInDatabase(_FirstVisibleIndex, visibleThumbsCount);
			}

			if (!_IsStoppedBrowserThumbsListThread)
			{
				Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateProcessedFilesCount), 0);
				Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new UpdateProcessedThumbsCountDelegate(UpdateProcessedThumbsCount), 0);
				Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateFolderFilesCount), _ThumbsListState.FilesCount);
			}
			#endregion

			#region Create the thumbs for visible (or just the first) files
			// _SqlServerBrowserFilesList - all file items

			if (!_IsStoppedBrowserThumbsListThread)
			{
				if (_ThumbsListState.FilesCount == 0)
				{
					Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new ClearThumbsDelegate(FullClearBrowserThumbs));
				}
				else
				{
					// create thumbnails
					long loadItemsTime = 0;
					// For example, 100 files from index 12 with 40 visible give 40, and 30 files
					// give 18. A negative result skips the loop. The lists are indexed from 0.
					int itemsCount = Math.Min(_ThumbsListState.FilesCount - _FirstVisibleIndex, visibleThumbsCount);
					string _RealRootPath = string.Empty;
					if (!_SvrCredentialsList.IsNullCurrentServer())
					{
						_RealRootPath = _SvrCredentialsList.GetCurrentDatabaseRealRootPath();
					}

					for (int i = 0; i < itemsCount; i++)
					{
						if (_IsUsingMySql)
						{
							MySqlBrowserFile _MySqlBrowserFile = _MySqlBrowserFilesList[i];
							_MySqlBrowserFile.LoadThumbInfo(_ThumbsProps, _RealRootPath);
						}
						else
						{
							SqlServerBrowserFile _SqlServerBrowserFile = _SqlServerBrowserFilesList[i];
							_SqlServerBrowserFile.LoadThumbInfo(_ThumbsProps, _RealRootPath);
						}
						_ThumbsListState.LoadDataCount++;

						if (_IsStoppedBrowserThumbsListThread)
						{
							break;
						}

						Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateProcessedFilesCount), i + 1);

						if (_IsStoppedBrowserThumbsListThread)
						{
							break;
						}

						// If queueing fails, the invoked count is not raised and the loop goes on
						// with the next file.
						try
						{
							Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new RefreshThumbDelegate(LoadBrowserThumb), i);

							_ThumbsListState.LoadInvokedThumbsCount++;
						}
						catch (Exception)
						{
						}

						if (_IsStoppedBrowserThumbsListThread)
						{
							break;
						}

						Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new UpdateProcessedThumbsCountDelegate(UpdateProcessedThumbsCount), i + 1);

						loadItemsTime++;

						if (_IsStoppedBrowserThumbsListThread)
						{
							break;
						}
					}

					// resize lower panel
					if ((!_IsStoppedBrowserThumbsListThread) 
					    && (_ThumbsListState.ShowType == THUMBSLIST_SHOW_TYPE.FULL))
					{
						// Restores the border value read at the start, which applies only to full
						// shows.
						Dispatcher.BeginInvoke(new SetThumbsWrapPanelBorderDelegate(SetThumbsWrapPanelBorder), thumbsWrapPanelBorder);
					}
				}
			}
			#endregion
		}

		private void SetTreeviewDirectoryFocus()
		{
			tvFolders.Focus();
		}

		/// <summary>
		/// Must run on the UI thread because it empties wpBrowserThumbs. It resets the thumb
		/// counters and flags but keeps the file lists and LoadDataCount, so a reorder can reuse
		/// loaded data.
		/// </summary>
		private void ClearBrowserThumbs()
		{
			wpBrowserThumbs.Children.Clear();

			_ThumbsListState.LoadInvokedThumbsCount = 0;
			_ThumbsListState.LoadCompletedThumbsCount = 0;
			_ThumbsListState.IsReordering = false;
			_ThumbsListState.IsRebuilding = false;
			_ThumbsListState.IsChangedFolder = false;
			_ThumbsListState.IsScrolling = false;
			_ThumbsListState.ScrollOffset = 0;

			Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "null");
		}

		/// <summary>
		/// Also replaces both lists with new empty ones and resets LoadDataCount to 0, so the next
		/// files worker starts from the first item.
		/// </summary>
		private void FullClearBrowserThumbs()
		{
			ClearBrowserThumbs();

			_SqlServerBrowserFilesList = null;
			_SqlServerBrowserFilesList = new List<SqlServerBrowserFile>();
			_MySqlBrowserFilesList = null;
			_MySqlBrowserFilesList = new List<MySqlBrowserFile>();

			_ThumbsListState.LoadDataCount = 0;
		}
	}
}
