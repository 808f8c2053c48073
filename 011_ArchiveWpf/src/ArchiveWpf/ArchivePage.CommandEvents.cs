// Richiama i namespaces necessari
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.VisualBasic;
using EmbroideryRequest;
using Archive_SelriRa;
using CataloguePrint;
using WpfControls;
using ArchiveWpf.MySql;
using ArchiveWpf.SqlServer;

// Dichiara i namespaces necessari
namespace ArchiveWpf
{
	/// <summary>
	/// Definisce la pagina principale dell'Archivio
	/// </summary>
	public partial class ArchivePage : Page
	{
		#region Costants

		/// <summary>
		/// Handles the archive page's toolbar, panel and mouse events, turning each user action
		/// into calls on page state shared across the partial class: the server credentials list,
		/// the thumbnail properties with their source type (folders or database), the thumbnail
		/// list state with its selected-file count, and the cut/copy flags. Settings dialogs run
		/// modally and, when they close, decide whether the page must be reinitialised for a
		/// database or for folders. Cut and copy only set flags; a paste button, or a drag of
		/// thumbnails onto a folder tree item, then performs the paste. Collapsing a side panel
		/// shrinks its column to LATERAL_VISIBLE_WIDTH (30 pixels) and stores the old width in the
		/// expander's Tag so that expanding can restore it.
		/// </summary>
		private const int LATERAL_VISIBLE_WIDTH = 30;

		#endregion

		#region Methods events

		#region Database list
		// Evento SelectionChanged chiamato quando viene selezionato un nuovo database dalla combo
		private void cmbDatabaseList_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// SelectedIndex is -1 when the combo has no selection, and that case is ignored.
			int iSelectedDatabaseIndex = cmbDatabaseList.SelectedIndex;

			if (iSelectedDatabaseIndex < 0)
			{
				return;
			}

			string strNewDatabaseName = cmbDatabaseList.Items[iSelectedDatabaseIndex].ToString();

			// The item's text is used directly as the database name. The page is reinitialised
			// only when SetCurrentDatabase returns true, so a rejected name leaves the page as it
			// was.
			if (_SvrCredentialsList.SetCurrentDatabase(strNewDatabaseName))
			{
				// reimposta inizializzazioni pagina
				ReInitializePagePropertiesForDatabase();
			}
		}

		#endregion

		#region Search file

		private void btnSearch_Click(object sender, RoutedEventArgs e)
		{
			ManageSearchPopup();
		}

		#endregion

		#region Settings

		private void btnSettings_PreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			popSettings.IsOpen = !popSettings.IsOpen;
		}

		private void btnSettings_Click(object sender, RoutedEventArgs e)
		{
			popSettings.IsOpen = !popSettings.IsOpen;
		}

		/// <summary>
		/// Shows the application settings dialog modally, owned by the main window. After it
		/// closes, the language is changed only if the chosen one differs from the current one. The
		/// comparison ignores case, so "it-IT" and "IT-it" count as the same language.
		/// </summary>
		private void btnApplicationSettings_Click(object sender, RoutedEventArgs e)
		{
			AppSettingsWindow appSettingsWnd = new AppSettingsWindow();
			Window mainWnd = System.Windows.Application.Current.MainWindow;
			appSettingsWnd.Owner = mainWnd;
			appSettingsWnd.ShowDialog();
			// Check whether the language must be changed
			if (string.Compare(_LanguageManager.CurrentLanguage, appSettingsWnd.CurrentLanguage, true) != 0)
			{
				// Change the language
				_LanguageManager.ChangeLanguage(appSettingsWnd.CurrentLanguage, false);
			}
			appSettingsWnd = null;
		}

		/// <summary>
		/// Shows the source settings dialog and passes it the page's current credentials list.
		/// </summary>
		private void btnSourceSettings_Click(object sender, RoutedEventArgs e)
		{
			SourceSettingsWindow sourceSettingsWnd = new SourceSettingsWindow(this._SvrCredentialsList);
			Window mainWnd = System.Windows.Application.Current.MainWindow;
			sourceSettingsWnd.Owner = mainWnd;
			sourceSettingsWnd.ShowDialog();

			// Nothing changes unless the dialog result is true and the chosen source type differs
			// from the current one. Picking the same source type again does not reinitialise the
			// page here, even if other settings changed.
			if (sourceSettingsWnd.DialogResult.HasValue && sourceSettingsWnd.DialogResult.Value == true)
			{
				bool bResourceTypeChanged = (this._ThumbsProps.SourceType != sourceSettingsWnd.SourceType);

				if (bResourceTypeChanged)
				{
					if (sourceSettingsWnd.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
					{
						// This is a reference comparison. When the dialog hands back a different
						// list instance, the page is reinitialised with that list. When it is the
						// same instance, the page reinitialises from its own list.
						if (sourceSettingsWnd.SvrCredentialsList != this._SvrCredentialsList)
						{
							// reimposta inizializzazioni pagina
							ReInitializePagePropertiesForDatabase(sourceSettingsWnd.SvrCredentialsList);
						}
						else
						{
							// reimposta inizializzazioni pagina
							ReInitializePagePropertiesForDatabase();
						}
					}
					else if (sourceSettingsWnd.SourceType == UtilityCode.SOURCE_TYPE.FOLDERS)
					{
						// reimposta inizializzazioni pagina
						ReInitializePagePropertiesForFolders();
					}
				}
			}

			sourceSettingsWnd = null;
		}

		/// <summary>
		/// Shows the server administration dialog, then builds a new ServerCredentialsList from the
		/// list the dialog exposes and works on that new list.
		/// </summary>
		private void btnServerAdminSettings_Click(object sender, RoutedEventArgs e)
		{
			AdminWindow adminWnd = new AdminWindow(this._SvrCredentialsList);
			Window mainWnd = System.Windows.Application.Current.MainWindow;
			adminWnd.Owner = mainWnd;
			adminWnd.ShowDialog();

			ServerCredentialsList newSvrCredentialsList = new ServerCredentialsList(adminWnd.SvrCredentialsList);

			ServerCredentials newSvrCredentials = newSvrCredentialsList.GetCurrentServer();
			DatabaseInfo newDatabaseInfo = newSvrCredentialsList.GetCurrentDatabase();

			// The rest runs only when the new list has both a current server and a current
			// database. Otherwise the folders radio button is checked instead.
			if (newSvrCredentials != null && newDatabaseInfo != null)
			{
				// When the new current database is not a user database, the code tries to keep the
				// page's previous server and database selected. If that is not possible, the
				// current server is cleared.
				if (newDatabaseInfo.IsUserDatabase() == false)
				{
					bool bCheckCurrentServerValid = false;

					ServerCredentials prevSvrCredentials = _SvrCredentialsList.GetCurrentServer();
					DatabaseInfo prevDatabaseInfo = _SvrCredentialsList.GetCurrentDatabase();

					// This is true only when a previous selection exists and its server name or
					// database name differs from the new one, ignoring case. With no previous
					// selection it stays false, so the check below stays false and the current
					// server is cleared.
					bool bNewCurrentServerIsChanged = (prevSvrCredentials != null && prevDatabaseInfo != null &&
						(string.Compare(prevSvrCredentials.ServerName, newSvrCredentials.ServerName, true) != 0 ||
						string.Compare(prevDatabaseInfo.DatabaseName, newDatabaseInfo.DatabaseName, true) != 0));

					if (bNewCurrentServerIsChanged)
					{
						// The previous selection is kept only if the new list still holds the
						// previous server, that server still has the previous database, and that
						// database is a user database. Each lookup stops at null. Example:
						// previous "SRV1"/"Designs" still present as a user database is restored;
						// if "Designs" was removed from SRV1, the current server is cleared.
						ServerCredentials dummySvrCredentials = newSvrCredentialsList.GetServer(prevSvrCredentials.ServerName);
						bCheckCurrentServerValid = (dummySvrCredentials != null);
						if (bCheckCurrentServerValid)
						{
							DatabaseInfo dummyDatabaseInfo = dummySvrCredentials.GetDatabaseInfo(prevDatabaseInfo.DatabaseName);
							bCheckCurrentServerValid = (dummyDatabaseInfo != null);
							if (bCheckCurrentServerValid)
							{
								bCheckCurrentServerValid = dummyDatabaseInfo.IsUserDatabase();
							}
						}
					}

					if (bCheckCurrentServerValid)
					{
						// set server an database curent if exists
						newSvrCredentialsList.SetCurrentServer(prevSvrCredentials.ServerName);
						newSvrCredentialsList.SetCurrentDatabase(prevDatabaseInfo.DatabaseName);
					}
					else
					{
						// to avoid exceptions
						newSvrCredentialsList.SetCurrentServerNull();
					}
				}

				// With a database source, the page is reinitialised with the new list. With a
				// folder source, the list is only stored in _SvrCredentialsList as a further new
				// instance.
				if (this._ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
				{
					// reimposta inizializzazioni pagina
					ReInitializePagePropertiesForDatabase(newSvrCredentialsList);
				}
				else if (this._ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.FOLDERS)
				{
					// set new db credentials list
					this._SvrCredentialsList = new ServerCredentialsList(newSvrCredentialsList);
				}
			}
			else
			{
				// select folder radio button to avoid exceptions
				rbFolders.IsChecked = true;
			}

			newSvrCredentialsList = null;
			adminWnd = null;
		}

		/// <summary>
		/// Shows the thumbnail settings dialog modally and passes it this page.
		/// </summary>
		private void btnThumbnailSettings_Click(object sender, RoutedEventArgs e)
		{
			ThumbSettingsWindow thumbSettingsWnd = new ThumbSettingsWindow(this);
			Window mainWnd = System.Windows.Application.Current.MainWindow;
			thumbSettingsWnd.Owner = mainWnd;
			thumbSettingsWnd.ShowDialog();
			thumbSettingsWnd = null;
		}
		#endregion

		#region Devices control panel
		private void btnDevicesControlPanel_Click(object sender, RoutedEventArgs e)
		{
			ShowControlPanel();
		}
		#endregion

		#region File Explorer

		/// <summary>
		/// Restores the explorer column after expansion. width starts as ActualWidth, but TryParse
		/// overwrites it with the width saved in Tag by the collapse handler, or with 0 if that
		/// text does not parse; in that case MinWidth 290 still keeps the column at least 290
		/// pixels wide. Example: collapsed at 350, Tag holds "350", and the column returns to 350
		/// pixels.
		/// </summary>
		private void expFileExplorer_Expanded(object sender, RoutedEventArgs e)
		{
			if (bdFileExplorer != null)
			{
				double width = defFileExplorer.ActualWidth;
				double.TryParse(expFileExplorer.Tag.ToString(), out width);

				defFileExplorer.MinWidth = 290;
				defFileExplorer.Width = new GridLength(width, GridUnitType.Pixel);

				// Hides the narrow lateral strip and shows the splitter, so the expanded column
				// can be resized by dragging.
				grdLateralFileExplorer.Visibility = Visibility.Hidden;
				grdSplitter.Visibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// Saves the column's current ActualWidth as text in the expander's Tag for the expand
		/// handler, then shrinks the column to the 30-pixel lateral width.
		/// </summary>
		private void expFileExplorer_Collapsed(object sender, RoutedEventArgs e)
		{
			if (bdFileExplorer != null)
			{
				double savedWidth = defFileExplorer.ActualWidth;
				expFileExplorer.Tag = savedWidth.ToString();

				double width = ArchivePage.LATERAL_VISIBLE_WIDTH;

				// MinWidth has to drop to 30 too. With the 290 minimum set on expansion still in
				// place, the column could not shrink below 290 pixels.
				defFileExplorer.MinWidth = width;
				defFileExplorer.Width = new GridLength(width, GridUnitType.Pixel);

				// Shows the lateral strip and hides the splitter, so the collapsed column cannot
				// be dragged wider.
				grdLateralFileExplorer.Visibility = Visibility.Visible;
				grdSplitter.Visibility = Visibility.Hidden;
			}
		}

		/// <summary>
		/// The show and hide buttons only change IsExpanded; the Expanded and Collapsed handlers do
		/// the resizing.
		/// </summary>
		private void btnShowFileExplorer_Click(object sender, RoutedEventArgs e)
		{
			if (bdFileExplorer != null)
			{
				expFileExplorer.IsExpanded = true;
			}
		}

		private void btnHideFileExplorer_Click(object sender, RoutedEventArgs e)
		{
			if (bdFileExplorer != null)
			{
				expFileExplorer.IsExpanded = false;
			}
		}
		#endregion

		#region Lateral Categories Explorer

		/// <summary>
		/// Uses the same save-and-restore scheme as the file explorer, with expCategories.Tag. Here
		/// the column's own Expand and Collapse calls are used instead of setting MinWidth
		/// directly. A Tag that does not parse gives a width of 0.
		/// </summary>
		private void bdCategories_Expanded(object sender, RoutedEventArgs e)
		{
			if (bdCategories != null)
			{
				double width = defCategories.ActualWidth;
				double.TryParse(expCategories.Tag.ToString(), out width);

				defCategories.Expand();
				defCategories.Width = new GridLength(width, GridUnitType.Pixel);

				grdLateralCategories.Visibility = Visibility.Hidden;
				grdSplitterCategories.Visibility = Visibility.Visible;
			}
		}

		private void bdCategories_Collapsed(object sender, RoutedEventArgs e)
		{
			if (bdCategories != null)
			{
				double width = defCategories.ActualWidth;
				expCategories.Tag = width.ToString();

				// width is reused for the 30-pixel lateral width only after its previous value has
				// been saved to the Tag.
				width = ArchivePage.LATERAL_VISIBLE_WIDTH;

				defCategories.Collapse();
				defCategories.Width = new GridLength(width, GridUnitType.Pixel);

				grdLateralCategories.Visibility = Visibility.Visible;
				grdSplitterCategories.Visibility = Visibility.Hidden;
			}
		}

		private void btnShowCategories_Click(object sender, RoutedEventArgs e)
		{
			if (bdCategories != null)
			{
				expCategories.IsExpanded = true;
			}
		}

		private void btnHideCategories_Click(object sender, RoutedEventArgs e)
		{
			if (bdCategories != null)
			{
				expCategories.IsExpanded = false;
			}
		}
		#endregion

		#region Delete, Copy, Cut, Paste, Select & Deselect Files

		#region Folder

		private void btnDelete_Click(object sender, RoutedEventArgs e)
		{
			DeleteSelectedFiles();
		}

		/// <summary>
		/// Cut and copy only record intent, and only when no open-dialog mode is active. Each sets
		/// exactly one of _IsCutPressed and _IsCopyPressed, so the last one pressed wins.
		/// _IsManualSelection records whether any file was selected at that moment.
		/// </summary>
		private void btnCut_Click(object sender, RoutedEventArgs e)
		{
			if (_OpenDialogMode == OPEN_DIALOG_MODE.NONE)
			{
				_IsManualSelection = (_ThumbsListState.SelectedFilesCount > 0);
				_IsCutPressed = true;
				_IsCopyPressed = false;
			}
		}
		private void btnCopy_Click(object sender, RoutedEventArgs e)
		{
			if (_OpenDialogMode == OPEN_DIALOG_MODE.NONE)
			{
				_IsManualSelection = (_ThumbsListState.SelectedFilesCount > 0);
				_IsCutPressed = false;
				_IsCopyPressed = true;
			}
		}

		/// <summary>
		/// Pastes into the folder currently shown, taken from _ThumbsProps.FolderPath.
		/// </summary>
		private void btnPaste_Click(object sender, RoutedEventArgs e)
		{
			// paste items only in Normal mode
			if (_OpenDialogMode == OPEN_DIALOG_MODE.NONE)
			{
				PasteSelectedFiles(_ThumbsProps.FolderPath);
			}
		}
		#endregion

		#region Database

		/// <summary>
		/// Flag handling matches the folder cut and copy buttons; only the paste differs, going
		/// through PasteSelectedFilesInDatabase.
		/// </summary>
		private void btnCutFilesInDatabase_Click(object sender, RoutedEventArgs e)
		{
			if (_OpenDialogMode == OPEN_DIALOG_MODE.NONE)
			{
				_IsManualSelection = (_ThumbsListState.SelectedFilesCount > 0);
				_IsCutPressed = true;
				_IsCopyPressed = false;
			}
		}

		private void btnCopyFilesInDatabase_Click(object sender, RoutedEventArgs e)
		{
			if (_OpenDialogMode == OPEN_DIALOG_MODE.NONE)
			{
				_IsManualSelection = (_ThumbsListState.SelectedFilesCount > 0);
				_IsCutPressed = false;
				_IsCopyPressed = true;
			}
		}

		private void btnPasteFilesInDatabase_Click(object sender, RoutedEventArgs e)
		{
			// paste items only in Normal mode
			if (_OpenDialogMode == OPEN_DIALOG_MODE.NONE)
			{
				PasteSelectedFilesInDatabase(_ThumbsProps.FolderPath);
			}
		}

		#endregion

		#region Folder/Database (Select & Deselect files)

		/// <summary>
		/// The count update is queued at SystemIdle priority, so it runs after the dispatcher's
		/// higher-priority work. The count argument is read now, after SelectAllThumbs has
		/// returned.
		/// </summary>
		private void btnSelectAll_Click(object sender, RoutedEventArgs e)
		{
			// mark all checkboxes
			SelectAllThumbs(true);

			// update selected files count
			this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateSelectedFileCount), _ThumbsListState.SelectedFilesCount);
		}

		/// <summary>
		/// Passes 0 as the count because clearing leaves no file selected.
		/// </summary>
		private void btnUnselectAll_Click(object sender, RoutedEventArgs e)
		{
			// eliminate all checkboxes
			ClearSelectedThumbs(true);

			// update selected files count
			this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateSelectedFileCount), 0);
		}

		/// <summary>
		/// The database variants do the same as the folder ones, then call SearchByCategories. The
		/// queued count update runs only after this handler, including that search call, has
		/// returned.
		/// </summary>
		private void btnSelectAllInDatabase_Click(object sender, RoutedEventArgs e)
		{
			// mark all checkboxes
			SelectAllThumbs(true);

			// update selected files count
			this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateSelectedFileCount), _ThumbsListState.SelectedFilesCount);

			// search by categories
			SearchByCategories(true, _IsChangedFileCategories);
		}

		private void btnUnselectAllInDatabase_Click(object sender, RoutedEventArgs e)
		{
			// eliminate all checkboxes
			ClearSelectedThumbs(true);

			// update selected files count
			this.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new UpdateFilesCountDelegate(UpdateSelectedFileCount), 0);

			// search by categories
			SearchByCategories(true, _IsChangedFileCategories);
		}
		#endregion

		#endregion

		#region Machine Type

		/// <summary>
		/// An empty file list means nothing else happens. Otherwise the static _IsUsingMySql flag
		/// picks the MySQL or SQL Server helper, which is told whether the source is a database.
		/// The selection is cleared afterwards.
		/// </summary>
		private void btnMillennium_Click(object sender, RoutedEventArgs e)
		{
			List<string> thumbnails = GetOpenFilesListWithWarningMessage();

			if (thumbnails.Count > 0)
			{
				if (ArchivePage._IsUsingMySql)
				{
					MySqlBrowserFile.OpenMIIFile(thumbnails, _ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE);
				}
				else
				{
					SqlServerBrowserFile.OpenMIIFile(thumbnails, _ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE);
				}

				ClearSelectedThumbs(true);
			}
		}

		/// <summary>
		/// Works like the handler above, but calls BrowserThumb_SetOperation before gathering the
		/// file list and uses the focus-file helper.
		/// </summary>
		private void btnFocusCut_Click(object sender, RoutedEventArgs e)
		{
			this.BrowserThumb_SetOperation();

			List<string> thumbnails = GetOpenFilesListWithWarningMessage();

			if (thumbnails.Count > 0)
			{
				if (ArchivePage._IsUsingMySql)
				{
					MySqlBrowserFile.OpenFocusFile(thumbnails, _ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE);
				}
				else
				{
					SqlServerBrowserFile.OpenFocusFile(thumbnails, _ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE);
				}

				ClearSelectedThumbs(true);
			}
		}
		#endregion

		#region File/Folder path edit box

		/// <summary>
		/// Mirrors the path box into the other path labels. In folder mode, a path ending in a
		/// backslash is shown whole, so "C:\" stays "C:\"; any other path is cut to its last
		/// segment, so "C:\Designs\Roses" becomes "Roses". The lateral strip gets the full text.
		/// </summary>
		private void txtFileExplorerPath_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.FOLDERS)
			{
				string path = txtFileExplorerPath.Text;
				if (!path.EndsWith(@"\"))
				{
					path = Path.GetFileName(path);
				}
				txtCurrentFolderName.Text = path;
				txbLateralFileExplorerPath.Text = txtFileExplorerPath.Text;
			}
			else if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
			{
				// In database mode there is no folder name. The lateral strip shows the database
				// label's text, a space and the current database name, or nothing when no current
				// server is set.
				txtCurrentFolderName.Text = string.Empty;

				if (!_SvrCredentialsList.IsNullCurrentServer())
				{
					txbLateralFileExplorerPath.Text = lblDatabaseName.Content.ToString() + " " + _SvrCredentialsList.GetCurrentDatabaseName();
				}
				else
				{
					txbLateralFileExplorerPath.Text = string.Empty;
				}
			}
		}

		#endregion

		#region Mouse drag & drop icons to explorer folders

		/// <summary>
		/// Runs only while the left button is held and _IsSelectedMouseLeftButtonDown is set. The
		/// floating stack of selected thumbnails appears only once the pointer has moved farther
		/// than the system drag threshold on either axis from the press point.
		/// </summary>
		private void MainGrid_MouseMove(object sender, MouseEventArgs e)
		{
			// per lo spostamento dell'icona
			if (e.LeftButton == MouseButtonState.Pressed && _IsSelectedMouseLeftButtonDown)
			{
				Point oCurrentMousePosition = Mouse.GetPosition(MainGrid);

				// Get the dragged distance.
				Vector oDiff = _MouseLeftButtonDownStartPoint - oCurrentMousePosition;

				// Check whether the mouse moved, if so invoke the drag
				// operation
				if (Math.Abs(oDiff.X) > SystemParameters.MinimumHorizontalDragDistance ||
					Math.Abs(oDiff.Y) > SystemParameters.MinimumVerticalDragDistance)
				{
					// These fixed offsets place the dragged stack slightly left of and above the
					// pointer.
					double extraOffsetX = -10;
					double extraOffsetY = -30;

					int itemsShown = Math.Min(4, _ThumbsListState.SelectedFilesCount);

					double stackOffsetX = extraOffsetX;
					// The stack moves down by 3% of the thumbnail height for each shown item after
					// the first, capped at 4 items. Example: 3 selected files with ThumbHeight 100
					// give -30 + 100 × 0.03 × 2 = -24.
					double stackOffsetY = extraOffsetY + _ThumbsProps.ThumbHeight * 0.03f * (itemsShown - 1);

					double left = oCurrentMousePosition.X + stackOffsetX;
					double top = oCurrentMousePosition.Y + stackOffsetY;

					Canvas.SetLeft(spSelectedThumbs, left);
					Canvas.SetTop(spSelectedThumbs, top);

					// The label is measured with unlimited space, so DesiredSize holds its natural
					// size for centring it over a thumbnail-sized area. Example: ThumbWidth 100
					// and a label 40 wide give stackLabelOffsetX = -10 + 50 - 20 = 20.
					lblCopyCut.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
					Size size = lblCopyCut.DesiredSize;

					double stackLabelOffsetX = extraOffsetX + _ThumbsProps.ThumbWidth / 2.0 - size.Width / 2.0;
					double stackLabelOffsetY = extraOffsetY + _ThumbsProps.ThumbHeight / 2.0 - size.Height / 2.0;

					left = oCurrentMousePosition.X + stackLabelOffsetX;
					top = oCurrentMousePosition.Y + stackLabelOffsetY;

					Canvas.SetLeft(brdCopyCut, left);
					Canvas.SetTop(brdCopyCut, top);

					cvSelectedThumbs.Visibility = Visibility.Visible;
				}

				// The previous highlight is reset to transparent on every move before hit-testing
				// again, so only the item under the pointer stays highlighted.
				if (_PrevMouseMouseTreeviewItem != null)
				{
					_PrevMouseMouseTreeviewItem.Background = new SolidColorBrush(Colors.Transparent);
				}

				// cambia colore di sfondo a treeviewitem
				System.Windows.Point treeviewRelPoint = e.GetPosition(tvFolders);
				IInputElement hitTestResult = tvFolders.InputHitTest(treeviewRelPoint);
				if (hitTestResult != null)
				{
					TreeViewItemWithIcon treeviewItem = FindAncestor<TreeViewItemWithIcon>((DependencyObject)hitTestResult);

					bool bCheckTreeviewItem = (treeviewItem != null);

					if (bCheckTreeviewItem && _ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
					{
						// In database mode the first top-level tree item is not highlighted; this
						// compares references against tvFolders.Items[0].
						bCheckTreeviewItem = ((object)treeviewItem != tvFolders.Items[0]);
					}

					if (bCheckTreeviewItem)
					{
						treeviewItem.Background = new SolidColorBrush(Colors.LightSteelBlue);
					}

					// The item is remembered even when it was not highlighted, so the next move
					// only resets it to transparent.
					_PrevMouseMouseTreeviewItem = treeviewItem;
				}
				else
				{
					_PrevMouseMouseTreeviewItem = null;
				}
			}
		}

		private void MainGrid_MouseLeave(object sender, MouseEventArgs e)
		{
			if (e.LeftButton == MouseButtonState.Pressed && _IsSelectedMouseLeftButtonDown)
			{
				cvSelectedThumbs.Visibility = Visibility.Hidden;
			}
		}

		private void MainGrid_MouseEnter(object sender, MouseEventArgs e)
		{
			if (e.LeftButton == MouseButtonState.Pressed && _IsSelectedMouseLeftButtonDown)
			{
				cvSelectedThumbs.Visibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// Ends a drag. The flag is cleared and the stack hidden first, so both happen even when
		/// the drop target is rejected.
		/// </summary>
		private void MainGrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			// per lo spostamento dell'icona
			if (_IsSelectedMouseLeftButtonDown)
			{
				_IsSelectedMouseLeftButtonDown = false;

				cvSelectedThumbs.Visibility = Visibility.Hidden;

				// incolla icona in treeview
				System.Windows.Point treeviewRelPoint = e.GetPosition(tvFolders);
				IInputElement hitTestResult = tvFolders.InputHitTest(treeviewRelPoint);
				if (hitTestResult != null)
				{
					TreeViewItemWithIcon treeviewItem = FindAncestor<TreeViewItemWithIcon>((DependencyObject)hitTestResult);
					string destFolder = string.Empty;

					bool bPasteFiles = (treeviewItem != null);

					if (bPasteFiles)
					{
						// The target item's Tag holds the folder path. The drop goes ahead only
						// when that directory exists and differs from the folder being shown,
						// ignoring case, so dropping onto the current folder does nothing.
						destFolder = treeviewItem.Tag.ToString();
						bPasteFiles = (Directory.Exists(destFolder));

						if (bPasteFiles)
						{
							bPasteFiles = (string.Compare(destFolder, _ThumbsProps.FolderPath, true) != 0);
						}
					}


					if (bPasteFiles)
					{
						// Holding either Ctrl key at release copies; otherwise the files are cut.
						// This overrides any earlier cut or copy button choice.
						bool bCut = !(Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl));

						_IsCutPressed = bCut;
						_IsCopyPressed = !bCut;
						if (_ThumbsProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
						{
							PasteSelectedFilesInDatabase(destFolder);
						}
						else
						{
							PasteSelectedFiles(destFolder);
						}
					}
				}

				// Clears the last highlight; _PrevMouseMouseTreeviewItem keeps its reference.
				if (_PrevMouseMouseTreeviewItem != null)
				{
					_PrevMouseMouseTreeviewItem.Background = new SolidColorBrush(Colors.Transparent);
				}
			}
		}
		#endregion

		#region Categories Tab Control changed
		/// <summary>
		/// SelectionChanged is a routed event that bubbles up from selectors nested inside the
		/// tabs, so e.Source is checked to react only to the tab control's own change. Switching to
		/// the search tab clears the selection and reruns the category search.
		/// </summary>
		private void tcCategories_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// click su categoria
			if (e.Source is TabControl && tiCategoriesSearch.IsSelected)
			{
				ClearSelectedThumbs(true);
				SearchByCategories(true, _IsChangedFileCategories);
			}
		}
		#endregion

		#region Buttons Export

		/// <summary>
		/// Exports use the real file paths of the selected thumbnails. A null list stops here, and
		/// a list whose length differs from the selected count opens no window, so the export does
		/// not cover only part of the selection. The window receives m_EmbReq and the list by
		/// reference.
		/// </summary>
		private void btnExportToFile_Click(object sender, RoutedEventArgs e)
		{
			List<string> files = GetSelectedBrowserFiles<string>("RealFilePath");
			if (files == null)
			{
				return;
			}

			if (files.Count == _ThumbsListState.SelectedFilesCount)
			{
				ExportToFileWindow exportToFileWnd = new ExportToFileWindow(ref m_EmbReq, ref files);
				exportToFileWnd.ShowDialog();

				exportToFileWnd = null;
			}
		}

		/// <summary>
		/// Applies the same null and count checks as the file export, then opens the machine export
		/// window.
		/// </summary>
		private void btnExportToMachine_Click(object sender, RoutedEventArgs e)
		{
			List<string> files = GetSelectedBrowserFiles<string>("RealFilePath");
			if (files == null)
			{
				return;
			}

			if (files.Count == _ThumbsListState.SelectedFilesCount)
			{
				ExportToMachineWindow exportTomachineWnd = new ExportToMachineWindow(ref m_EmbReq, ref files);
				exportTomachineWnd.ShowDialog();

				exportTomachineWnd = null;
			}
		}

		/// <summary>
		/// Applies the same null and count checks as the file export, then opens the mail export
		/// window.
		/// </summary>
		private void btnExportToMail_Click(object sender, RoutedEventArgs e)
		{
			List<string> files = GetSelectedBrowserFiles<string>("RealFilePath");
			if (files == null)
			{
				return;
			}

			if (files.Count == _ThumbsListState.SelectedFilesCount)
			{
				ExportToMailWindow exportToMailWnd = new ExportToMailWindow(ref m_EmbReq, ref files);
				exportToMailWnd.ShowDialog();

				exportToMailWnd = null;
			}
		}

		/// <summary>
		/// Collects five parallel per-file lists: name, real path, XY size, stitch count and colour
		/// count. Each must be non-null and as long as the selection before the next is fetched, so
		/// index i means the same file in all of them. The first failure skips the rest, and the
		/// form is not shown.
		/// </summary>
		private void btnCatalogue_Click(object sender, RoutedEventArgs e)
		{
			bool bOperationAccepted = true;
			List<CatalogueIconInfo> catalogueIconInfo = new List<CatalogueIconInfo>();
			List<string> fileNames = new List<string>();
			List<string> filePaths = new List<string>();
			List<NullableSizeF> dimXY = new List<NullableSizeF>();
			List<int?> stitches = new List<int?>();
			List<int?> colors = new List<int?>();

			fileNames = GetSelectedBrowserFiles<string>("FileName");
			bOperationAccepted = (fileNames != null);
			if (bOperationAccepted)
			{
				bOperationAccepted = (fileNames.Count == _ThumbsListState.SelectedFilesCount);
			}

			if (bOperationAccepted)
			{
				filePaths = GetSelectedBrowserFiles<string>("RealFilePath");
				bOperationAccepted = (filePaths != null);
				if (bOperationAccepted)
				{
					bOperationAccepted = (filePaths.Count == _ThumbsListState.SelectedFilesCount);
				}
			}

			if (bOperationAccepted)
			{
				dimXY = GetSelectedBrowserFiles<NullableSizeF>("SizeXY");
				bOperationAccepted = (dimXY != null);
				if (bOperationAccepted)
				{
					bOperationAccepted = (dimXY.Count == _ThumbsListState.SelectedFilesCount);
				}
			}

			if (bOperationAccepted)
			{
				stitches = GetSelectedBrowserFiles<int?>("StitchCount");
				bOperationAccepted = (stitches != null);
				if (bOperationAccepted)
				{
					bOperationAccepted = (stitches.Count == _ThumbsListState.SelectedFilesCount);
				}
			}

			if (bOperationAccepted)
			{
				colors = GetSelectedBrowserFiles<int?>("ColorCount");
				bOperationAccepted = (colors != null);
				if (bOperationAccepted)
				{
					bOperationAccepted = (colors.Count == _ThumbsListState.SelectedFilesCount);
				}
			}

			if (bOperationAccepted)
			{
				string realRootPath = _SvrCredentialsList.GetCurrentDatabaseRealRootPath();
				// Nullable values are copied only when present, so a file with no size, stitch
				// count or colour count keeps the CatalogueIconInfo default for that field.
				for (int i = 0; i < _ThumbsListState.SelectedFilesCount; i++)
				{
					CatalogueIconInfo catalogueIconItem = new CatalogueIconInfo();

					catalogueIconItem.FilePath = filePaths[i];
					catalogueIconItem.FileName = fileNames[i];
					if (dimXY[i].SizeX.HasValue)
					{
						catalogueIconItem.DimX = dimXY[i].SizeX.Value;
					}
					if (dimXY[i].SizeY.HasValue)
					{
						catalogueIconItem.DimY = dimXY[i].SizeY.Value;
					}
					if (stitches[i].HasValue)
					{
						catalogueIconItem.StitchCount = stitches[i].Value;
					}
					if (colors[i].HasValue)
					{
						catalogueIconItem.ColorCount = colors[i].Value;
					}

					catalogueIconInfo.Add(catalogueIconItem);
				}

				// The backend flag picks CatalogueManager's type argument. The form opens only if
				// saving the icon data returns true.
				if (ArchivePage._IsUsingMySql)
				{
					bOperationAccepted = CatalogueManager<selrirafiles>.SaveCatalogueIconsData(catalogueIconInfo);
				}
				else
				{
					bOperationAccepted = CatalogueManager<SelriRaFiles>.SaveCatalogueIconsData(catalogueIconInfo);
				}
			}

			if (bOperationAccepted)
			{
				m_CatalogueForm = new CatalogueForm();
				// The handlers are attached before ShowDialog, so print and preview requests
				// raised while the modal form is open reach this page.
				m_CatalogueForm.PrintEvent += new CatalogueForm.NotifyHandler(m_CatalogueForm_PrintEvent);
				m_CatalogueForm.PreviewEvent += new CatalogueForm.NotifyHandler(m_CatalogueForm_PreviewEvent);

				m_CatalogueForm.CreateControl();

				// s apre la form
				m_CatalogueForm.ShowDialog();
			}

			catalogueIconInfo = null;
		}

		/// <summary>
		/// Preview only shows a message box.
		/// </summary>
		private void m_CatalogueForm_PreviewEvent(object thisObj)
		{
			System.Windows.MessageBox.Show("Preview");
		}

		/// <summary>
		/// Builds a CatalogueManager from the form's current settings (resolution, icon size,
		/// spacing, display options, font). It then runs three dependent steps: create icons from
		/// m_EmbReq, compose the page image, print. Each step runs only if the previous one
		/// returned true, and an exception stops the remaining steps. The two branches differ only
		/// in the entity type.
		/// </summary>
		private void m_CatalogueForm_PrintEvent(object thisObj)
		{
			try
			{
				// aggiorna proprietà di stampa
				if (ArchivePage._IsUsingMySql)
				{
					CatalogueManager<selrirafiles> catalogueManager = new CatalogueManager<selrirafiles>(m_CatalogueForm.ResolutionFactor, m_CatalogueForm.IconSizeInMm, m_CatalogueForm.IconHorizontalSpacingInMm, m_CatalogueForm.IconVerticalSpacingInMm, m_CatalogueForm.IsEnabledIconInformation, m_CatalogueForm.IsEnabledRealView, m_CatalogueForm.IsEnabledStitchCount, m_CatalogueForm.FontName, m_CatalogueForm.FontSize);
					bool bOperationAccepted = catalogueManager.CreateCatalogueIcons(ref m_EmbReq);
					if (bOperationAccepted)
					{
						bOperationAccepted = catalogueManager.CreateCataloguePageImage();
					}
					if (bOperationAccepted)
					{
						m_CatalogueForm.DoPrintReport();
					}
				}
				else
				{
					CatalogueManager<SelriRaFiles> catalogueManager = new CatalogueManager<SelriRaFiles>(m_CatalogueForm.ResolutionFactor, m_CatalogueForm.IconSizeInMm, m_CatalogueForm.IconHorizontalSpacingInMm, m_CatalogueForm.IconVerticalSpacingInMm, m_CatalogueForm.IsEnabledIconInformation, m_CatalogueForm.IsEnabledRealView, m_CatalogueForm.IsEnabledStitchCount, m_CatalogueForm.FontName, m_CatalogueForm.FontSize);
					bool bOperationAccepted = catalogueManager.CreateCatalogueIcons(ref m_EmbReq);
					if (bOperationAccepted)
					{
						bOperationAccepted = catalogueManager.CreateCataloguePageImage();
					}
					if (bOperationAccepted)
					{
						m_CatalogueForm.DoPrintReport();
					}
				}
			}
			catch (Exception)
			{
			}
		}

		#endregion

		#region Thumbs scrolling
		/// <summary>
		/// Records whether the press fell on the vertical scroll bar strip at the right edge: X
		/// between ActualWidth minus VerticalScrollBarWidth and ActualWidth, with Y inside the
		/// height. Example: width 800 and a 17-pixel scroll bar accept X from 783 to 800.
		/// </summary>
		private void svBrowserThumbs_PreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			Point relPoint = e.GetPosition(svBrowserThumbs);
			_IsScrollViewerMouseDown = (relPoint.X >= svBrowserThumbs.ActualWidth - SystemParameters.VerticalScrollBarWidth) && (relPoint.X <= svBrowserThumbs.ActualWidth);
			if (_IsScrollViewerMouseDown)
			{
				_IsScrollViewerMouseDown = (relPoint.Y >= 0 && relPoint.Y <= svBrowserThumbs.ActualHeight);
			}
		}

		/// <summary>
		/// After a scroll-bar press, thumbnail threads are stopped and the list is marked as
		/// scrolling. StartScrolling is called here only when completed loads equal invoked loads.
		/// </summary>
		private void svBrowserThumbs_PreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			if (_IsScrollViewerMouseDown)
			{
				_IsScrollViewerMouseDown = false;

				// waits for all Thumbs to be loaded
				StopThumbsThreads();

				// changes state
				_ThumbsListState.IsScrolling = true;

				if (_ThumbsListState.LoadCompletedThumbsCount == _ThumbsListState.LoadInvokedThumbsCount)
				{
					StartScrolling();
				}
			}
		}

		/// <summary>
		/// Marking the preview handled keeps the wheel event from reaching the ScrollViewer, so the
		/// wheel does not scroll the thumbnails.
		/// </summary>
		private void svBrowserThumbs_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			// disabilita il preview dell'evento sottostante MouseWheel
			e.Handled = true;
		}

		#endregion

		#region Search and Filters popup methods

		#region MouseMove & MouseUp

		/// <summary>
		/// While the left button drags over the toolbar, the search popup canvas is hidden if popup
		/// search is on. On release it is repositioned through ChangeSearchPopupPosition and shown
		/// again.
		/// </summary>
		private void Toolbar_PreviewMouseMove(object sender, MouseEventArgs e)
		{
			if (e.LeftButton == MouseButtonState.Pressed)
			{
				// mouse is moving on toolbar
				_IsMovingToolbar = true;
				// IsChecked is a nullable bool, so a null value is treated like unchecked.
				if (this.chkPopupSearch.IsChecked.HasValue)
				{
					if (this.chkPopupSearch.IsChecked.Value == true)
					{
						this.cvSearch.Visibility = Visibility.Hidden;
					}
				}
			}
		}

		private void Toolbar_PreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			if (_IsMovingToolbar)
			{
				// end mouse is moving on toolbar
				_IsMovingToolbar = false;
				if (this.chkPopupSearch.IsChecked.HasValue)
				{
					if (this.chkPopupSearch.IsChecked.Value == true)
					{
						// set popup search position
						ChangeSearchPopupPosition();

						// visible popup search
						this.cvSearch.Visibility = Visibility.Visible;
					}
				}
			}
		}
		#endregion

		#region SizeChanged Event

		/// <summary>
		/// The Tag holds the widest toolbar width seen so far, and this handler only raises it.
		/// When the current width falls below it, the search popup is closed, its text cleared and
		/// any active search string reset. Example: widths 600, 650 and 620 leave the Tag at 600,
		/// 650 and 650, and the third change closes the popup.
		/// </summary>
		private void tbFilters_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			double refSize = 0;
			double actSize = tbFilters.ActualWidth;

			if (tbFilters.Tag == null)
			{
				refSize = actSize;
			}
			else
			{
				double curRefSize = Convert.ToDouble(tbFilters.Tag);
				refSize = (curRefSize < actSize) ? actSize : curRefSize;
			}

			tbFilters.Tag = refSize;

			// se la toolbar si restringe chiude il popup di ricerca
			if (actSize < refSize)
			{
				if (this.chkPopupSearch.IsChecked.HasValue)
				{
					if (this.chkPopupSearch.IsChecked.Value == true)
					{
						this.cvSearch.Visibility = Visibility.Hidden;
						this.chkPopupSearch.IsChecked = false;

						// clear popup search text
						this.txtPopupSearch.Text = string.Empty;

						// The search string is assigned only when it is not already empty.
						if (!string.IsNullOrEmpty(_ThumbsProps.SearchString))
						{
							_ThumbsProps.SearchString = string.Empty;
						}
					}
				}
			}
		}
		#endregion

		#endregion

		#region Categories size changed

		/// <summary>
		/// Every size change of the categories border triggers ResizeCategories.
		/// </summary>
		private void brdCategories_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			ResizeCategories();
		}

		#endregion

		#endregion
	}
}
