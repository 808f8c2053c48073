/*
 * Runs a Windows Forms save-as dialog: the user picks a folder in a tree, sees that folder's files
 * filtered by extension, types a file name, and can limit the target to a database root folder on
 * a SQL Server or MySQL server. The constructor records the starting folder, file name and filter
 * string. Load builds the filter menu and search pattern, then InitializationUI reads saved server
 * settings, may switch to the first local database whose root holds the starting folder, and fills
 * the folder tree. Each tree selection refills the file list on a worker thread in blocks of 1000
 * items, routing every control change through Invoke. Save checks the name, extension, folder and
 * database root before it sets SavingFilePath and closes with OK, and closing stops every worker
 * thread and writes the server settings back to the application data folder.
 */
using System;
using System.Windows.Forms;
using M3XmlDataManager;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Data.SqlClient;
using ArchiveWpf;

namespace SaveAs
{
	public class SaveDialog : System.Windows.Forms.Form
	{

		#region Constructors and Destructor

		/// <summary>
		/// Splits realFilePath into a starting folder and a file name. For "C:\Designs\rose.cxm"
		/// the folder is "C:\Designs" and the name is "rose.cxm". A folder that does not exist, or
		/// the null that GetDirectoryName returns for a drive root, becomes empty, and
		/// StartFoldersListThread later replaces an empty folder with the Desktop or the root path.
		/// </summary>
		public SaveDialog(string realFilePath, string filter, string rootPath = "", bool isSavingInDatabase = false)
		{
			// Sets up the language manager and its UI culture before InitializeComponent applies
			// the form's localized resources.
			InitializeLanguage();
			InitializeComponent();
			// The same settings file is read by InitializationUI and written back by FormClosing.
			_ServerSettingsFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\SelriRa\ServerSettings.xml";

			// Initialize private attributes
			string path = string.Empty;
			if (!string.IsNullOrEmpty(realFilePath))
				path = Path.GetDirectoryName(realFilePath);
			if ((path == null) || !Directory.Exists(path))
				path = string.Empty;
			_SelectedFolder = path;

			string filename = string.Empty;
			if (!string.IsNullOrEmpty(realFilePath))
				filename = Path.GetFileName(realFilePath);
			_FileName = filename;

			_Filter = filter;
			if (string.IsNullOrEmpty(_Filter))
				_Filter = "All files (*.*)|*.*[1]";

			// The order of these items matters, because InitializationUI later sets SelectedIndex
			// from Convert.ToInt32 of a SQL_SERVER_TYPE value, so it must match that enum's
			// numbering.
			cboServerType.Items.Clear();
			cboServerType.Items.Add("SQL Server");
			cboServerType.Items.Add("MySQL");

			_RootPath = rootPath;
			// This list is replaced when InitializationUI loads the settings file during Load.
			_SvrCredentialsList = new Archive_SelriRa.ServerCredentialsList();
			_IsSavingInDatabase = isSavingInDatabase;
			_SavingFilePath = string.Empty;
			_IsEscapeKey = false;
			_CommonVerSave = CommonVersion.Current;
		}
		#endregion


		// This function overloads Constructors only for embroidery
		public SaveDialog(string realFilePath, string filter, ref EmbroideryRequest.EmbrRequest embReq,
						  string rootPath = "", bool isSavingInDatabase = false)
		{
			// Runs the same steps as the other constructor and also stores embReq. A non-null
			// _EmbReq is what turns on thumbnail previews when a file is selected. The field
			// receives a copy of the reference passed in, so if the caller later assigns a new
			// object to its own variable, the dialog does not see it.
			InitializeLanguage();
			InitializeComponent();
			_ServerSettingsFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\SelriRa\ServerSettings.xml";

			// Initialize private attributes
			string path = string.Empty;
			if (!string.IsNullOrEmpty(realFilePath))
				path = Path.GetDirectoryName(realFilePath);
			if ((path == null) || !Directory.Exists(path))
				path = string.Empty;
			_SelectedFolder = path;

			string filename = string.Empty;
			if (!string.IsNullOrEmpty(realFilePath))
				filename = Path.GetFileName(realFilePath);
			_FileName = filename;

			_Filter = filter;
			if (string.IsNullOrEmpty(_Filter))
				_Filter = "All files (*.*)|*.*[1]";

			cboServerType.Items.Clear();
			cboServerType.Items.Add("SQL Server");
			cboServerType.Items.Add("MySQL");

			_EmbReq = embReq;
			_RootPath = rootPath;
			_SvrCredentialsList = new Archive_SelriRa.ServerCredentialsList();
			_IsSavingInDatabase = isSavingInDatabase;
			_SavingFilePath = string.Empty;
			_IsEscapeKey = false;
			_CommonVerSave = CommonVersion.Current;
		}

		#region Attributes

		/// <summary>
		/// Replaced by the root of the current database in database mode; empty means the tree
		/// shows the whole machine.
		/// </summary>
		private string _RootPath = string.Empty;
		private string _ServerName = string.Empty;
		private string _DatabaseName = string.Empty;
		private string _SelectedFolder = string.Empty;
		private string _FileName = string.Empty;
		private string _SavingFilePath = string.Empty;
		/// <summary>
		/// Pipe-separated pairs of menu label and pattern, where each pattern ends with [1]
		/// (checked) or [0] (unchecked).
		/// </summary>
		private string _Filter = string.Empty;
		/// <summary>
		/// Semicolon list of every filter pattern except "*.*", checked or not. The Save handler
		/// accepts a typed extension only if it appears here.
		/// </summary>
		private string _AllowedFilters = string.Empty;
		/// <summary>
		/// Semicolon list of the checked patterns, or just "*.*" when that entry is checked. The
		/// file list and the Save handler's extension completion both read it.
		/// </summary>
		private string _SearchPattern = string.Empty;
		private string _ServerSettingsFilePath = string.Empty;

		#endregion

		#region Properties

		/// <summary>
		/// InitializationUI replaces this list during Load, so a value assigned before the dialog
		/// is shown is not kept.
		/// </summary>
		public Archive_SelriRa.ServerCredentialsList SvrCredentialsList
		{
			get { return _SvrCredentialsList; }
			set { _SvrCredentialsList = value; }
		}

		/// <summary>
		/// When this names an existing folder, the tree is rooted there instead of at the machine
		/// level.
		/// </summary>
		public string RootPath
		{
			get { return _RootPath; }
			set { _RootPath = value; }
		}

		public Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE ServerType
		{
			get { return _ServerType; }
			set { _ServerType = value; }
		}

		public string ServerName
		{
			get { return _ServerName; }
			set { _ServerName = value; }
		}

		public string DatabaseName
		{
			get { return _DatabaseName; }
			set { _DatabaseName = value; }
		}

		/// <summary>
		/// Holds the starting folder before the dialog runs. After OK it holds the chosen folder,
		/// and after Cancel it is empty.
		/// </summary>
		public string SelectedFolder
		{
			get { return _SelectedFolder; }
			set { _SelectedFolder = value; }
		}

		public string FileName
		{
			get { return _FileName; }
			set { _FileName = value; }
		}

		/// <summary>
		/// The Save handler sets this to folder + "\" + file name just before closing with OK.
		/// Cancel clears it.
		/// </summary>
		public string SavingFilePath
		{
			get { return _SavingFilePath; }
			set { _SavingFilePath = value; }
		}

		public string Filter
		{
			get { return _Filter; }
			set { _Filter = value; }
		}

		/// <summary>
		/// Asks the dialog to start in database mode. InitializationUI clears it when no reachable
		/// database root contains the starting folder.
		/// </summary>
		public bool IsSavingInDatabase
		{
			get { return _IsSavingInDatabase; }
			set { _IsSavingInDatabase = value; }
		}

		public bool IsScanningNetwork
		{
			get { return _IsScanningNetwork; }
			set { _IsScanningNetwork = value; }
		}
		public EmbroideryRequest.EmbrRequest EmbReq
		{
			get { return _EmbReq; }
			set { _EmbReq = value; }
		}

		/// <summary>
		/// Must be set before the dialog loads: when false, Load disables the whole server and
		/// database panel.
		/// </summary>
		public bool DatabaseOptEnabled
		{
			get { return _DatabaseOptEnabled; }
			set { _DatabaseOptEnabled = value; }
		}

        /// <summary>
        /// Holds the version chosen through the old-version check box and combo, or Current when
        /// the box is unchecked.
        /// </summary>
        public CommonVersion CommonVersSave
        {
            get { return _CommonVerSave; }
            set { _CommonVerSave = value; }
        }

        /// <summary>
        /// Labels offered in the version combo. The chosen entry is mapped by whether it contains
        /// "6.6" or "6.2". A null or empty list disables the old-version controls.
        /// </summary>
        public List<string> CommonVerList
        {
            get { return _CommonVerList; }
            set { _CommonVerList = value; }
        }
		#endregion

        public enum CommonVersion
        {
            Current = 0,
            V6_6,
            V6_2
        }
		#region Event Handlers

		/// <summary>
		/// Applies the constructor values to the controls and builds the filter menu.
		/// LoadDropDownFilters must come before BuildSearchPattern, because the pattern is read
		/// from the menu items it creates. The save-in-database box and the Save button stay
		/// disabled until a tree node is selected.
		/// </summary>
		private void SaveDialog_Load(object sender, EventArgs e)
		{
			txtFileName.Text = _FileName;

			if (!DatabaseOptEnabled)
			{
				panel1.Enabled = false;
				chkSaveInDatabase.Enabled = false;
				lblSaveInDatabase.Enabled = false;
			}

			LoadDropDownFilters();
			BuildSearchPattern();

			_IsStoppedFoldersThread = false;
			_IsStoppedDatabasesThread = false;
			chkSaveInDatabase.Enabled = false;
			lblSaveInDatabase.Enabled = false;
			btnSave.Enabled = false;

			// Loads settings, may switch to database mode, and fills the folder tree and the
			// server combos before the version controls are set up.
			InitializationUI();

            if (_CommonVerList == null || _CommonVerList.Count == 0)
            {
                cbxCommon.Enabled = false;
                chkOldVersion.Enabled = false;
                lblOldVersion.Enabled = false;
                // The early return skips filling the version combo, whose controls are now
                // disabled.
                return;
            }
            else
            {
                cbxCommon.Items.Clear();
                foreach (string s in _CommonVerList)
                    cbxCommon.Items.Add(s);

                // Selecting index 0 gives chkOldVersion_Click a valid SelectedIndex to read when
                // the box is first ticked.
                cbxCommon.SelectedIndex = 0;
            }
		}

		/// <summary>
		/// A folder selection refills the file list and enables Save and the database check box.
		/// When this runs on the UI thread, Invoke calls each delegate directly.
		/// </summary>
		private void explorerTreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			ShowFilesList();
			lblSaveInDatabase.Invoke(new MethodInvoker(delegate() { lblSaveInDatabase.Enabled = true; }));
			chkSaveInDatabase.Invoke(new MethodInvoker(delegate() { chkSaveInDatabase.Enabled = true; }));
			btnSave.Invoke(new MethodInvoker(delegate() { btnSave.Enabled = true; }));
		}

		/// <summary>
		/// A null Label means the edit left the text unchanged, so the file list is only reloaded
		/// after a real rename.
		/// </summary>
		private void explorerTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			if ((e.Label != null) && !e.CancelEdit)
				ShowFilesList();
		}

		/// <summary>
		/// Ignores the click while the tree or the file list is still loading. Otherwise it runs a
		/// chain of checks, each gated on bContinue, and each failed check shows its own error
		/// message.
		/// </summary>
		private void btnSave_Click(object sender, EventArgs e)
		{
			if ((_FoldersListThread != null) && _FoldersListThread.IsAlive)
				return;
			if ((_FilesListThread != null) && _FilesListThread.IsAlive)
				return;

			bool bContinue;
			string filePath = string.Empty;
			string selectedFolderPath = string.Empty;
			string fileName = txtFileName.Text;
			bContinue = !(string.IsNullOrEmpty(fileName));

			if (bContinue)
			{
				// These are the characters rejected in a file name; the rename path uses the same
				// set.
				char[] invalidChars = new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };
				bContinue = (fileName.IndexOfAny(invalidChars) == -1);
				if (!bContinue)
					MessageBox.Show(m_LanguageManager.GetResourceString(2), m_LanguageManager.GetResourceString(1), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			if (bContinue)
			{
				string fileExtension = Path.GetExtension(fileName);
				// Without an extension, the name is completed only when exactly one pattern is
				// checked and it is not "*.*". With only "*.cxm" checked, "rose" becomes
				// "rose.cxm". With two patterns checked, or with "*.*" checked, a name without an
				// extension is rejected.
				if (string.IsNullOrEmpty(fileExtension))
				{
					// If there is not child element, the user can enter any file name without specifying an extension
					string[] patternList = _SearchPattern.Split(';');
					bContinue = (patternList.Length == 1);
					if (bContinue)
					{
						fileExtension = patternList[0];
						bContinue = string.Compare(fileExtension, "*.*", true) != 0;
						if (bContinue)
						{
							fileExtension = fileExtension.Replace("*", "");
							fileName += fileExtension;
						}
					}
				}
				else
				{
					// If there is one child element, the user must specify one of the following file extensions
					string[] extensions = _AllowedFilters.Split(';');
					bContinue = extensions.Contains("*" + fileExtension, StringComparer.OrdinalIgnoreCase);
				}
				if (!bContinue)
					MessageBox.Show(m_LanguageManager.GetResourceString(3), m_LanguageManager.GetResourceString(1), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			if (bContinue)
			{
				// The target folder comes from the tree selection, not from the text in the folder
				// box.
				selectedFolderPath = GetTreeviewCurrentFolderPath();
				bContinue = Directory.Exists(selectedFolderPath);
				if (!bContinue)
					MessageBox.Show(m_LanguageManager.GetResourceString(16), m_LanguageManager.GetResourceString(1), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			// In database mode, the folder must lie under the current database's root and must not
			// be the root itself. With root "D:\Db1", "D:\Db1\Designs" passes and "D:\Db1" is
			// refused.
			if (bContinue && _IsSavingInDatabase)
			{
				Archive_SelriRa.ServerCredentials currentServer = _SvrCredentialsList.GetCurrentServer();
				bContinue = (currentServer != null);
				if (bContinue)
					bContinue = currentServer.IsCorrectCurrentDatabaseData();
				if (bContinue)
				{
					string currDatabaseRootPath = currentServer.GetCurrentDatabaseRealRootPath();
					// To forbid to save the file at the root of database
					bContinue = (selectedFolderPath.ToLower().StartsWith(currDatabaseRootPath.ToLower())) &&
							(string.Compare(selectedFolderPath, currDatabaseRootPath, true) != 0);
					if (!bContinue)
						MessageBox.Show(m_LanguageManager.GetResourceString(4), m_LanguageManager.GetResourceString(1), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			if (bContinue)
			{
				// Asks before overwriting an existing file, with No as the default button.
				filePath = selectedFolderPath + @"\" + fileName;
				if (File.Exists(filePath))
				{
					DialogResult userResult = MessageBox.Show(m_LanguageManager.GetResourceString(5), m_LanguageManager.GetResourceString(0), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
					bContinue = userResult == DialogResult.Yes;
				}
			}

			if (bContinue)
			{
				// The output properties are written here just before closing with OK.
				_SelectedFolder = selectedFolderPath;
				_FileName = fileName;
				_SavingFilePath = filePath;
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// Clears the output properties. The designer sets this button's DialogResult to Cancel.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			_SelectedFolder = string.Empty;
			_FileName = string.Empty;
			_SavingFilePath = string.Empty;
			Close();
		}

		/// <summary>
		/// Stops the databases, files and folders workers in that order, waiting for each to end
		/// before the settings are written. This keeps SaveServersToDataFile from running while a
		/// worker still uses the list.
		/// </summary>
		private void SaveDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			Cursor = Cursors.WaitCursor;

			StopDatabasesListThread();
			StopFilesListThread();
			StopFoldersListThread();

			_SvrCredentialsList.SaveServersToDataFile(_ServerSettingsFilePath);
			// The preview image is released with the dialog.
			if (pctPreview.Image != null)
				pctPreview.Image.Dispose();

			Cursor = null;
		}

		/// <summary>
		/// Each view menu item swaps the drop-down's icon and switches the file list to the
		/// matching View.
		/// </summary>
		private void largeIconToolStripMenuItem_Click(object sender, EventArgs e)
		{
			tsddDetails.Image = Properties.Resources.LargeIcons16;
			lstFiles.View = View.LargeIcon;
		}

		private void smallIconToolStripMenuItem_Click(object sender, EventArgs e)
		{
			tsddDetails.Image = Properties.Resources.SmallIcons16;
			lstFiles.View = View.SmallIcon;
		}

		private void detailsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			tsddDetails.Image = Properties.Resources.Details16;
			lstFiles.View = View.Details;
		}

		private void listToolStripMenuItem_Click(object sender, EventArgs e)
		{
			tsddDetails.Image = Properties.Resources.List16;
			lstFiles.View = View.List;
		}

		private void tileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			tsddDetails.Image = Properties.Resources.Tile16;
			lstFiles.View = View.Tile;
		}

		private void tsbRefresh_Click(object sender, EventArgs e)
		{
			// Rebuilds the tree from scratch on a new folder worker, which also empties the file
			// list.
			ShowFoldersList();
		}

		/// <summary>
		/// Picks the first free folder name under the selected folder. It tries the base name, then
		/// the base name followed by 1, 2 and so on. If the base name and base1 already exist,
		/// base2 is used. Nothing happens when the selected folder is missing.
		/// </summary>
		private void tsbNewFolder_Click(object sender, EventArgs e)
		{
			string selectedFolderPath = GetTreeviewCurrentFolderPath();
			if (!Directory.Exists(selectedFolderPath))
				return;

			string folderName = m_LanguageManager.GetResourceString(12);
			string currPath = selectedFolderPath;
			if (!currPath.EndsWith(@"\"))
				currPath += @"\";
			bool bFound = false;
			int Index = 0;
			while (!bFound)
			{
				string tmpFolderName = folderName;
				if (Index != 0)
					tmpFolderName += Index.ToString();
				bFound = !Directory.Exists(currPath + tmpFolderName);
				if (bFound)
					folderName = tmpFolderName;
				Index++;
			}

			// A virgin folder can obtained if the AddChildNode method is called followed by the RenameNode method 
			bool bAdded = explorerTreeView.AddChildNode(folderName);
			if (bAdded)
				bAdded = explorerTreeView.RenameNode();
		}

		/// <summary>
		/// Folder rename and delete are handled by the tree control itself.
		/// </summary>
		private void tsbRenameFolder_Click(object sender, EventArgs e)
		{
			explorerTreeView.RenameNode();
		}

		private void tsbDeleteFolder_Click(object sender, EventArgs e)
		{
			explorerTreeView.RemoveNode();
		}

		/// <summary>
		/// Delete sends the selected file to the recycle bin, and F2 starts an in-place rename.
		/// </summary>
		private void lstFiles_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
				RemoveFiles();
			else if (e.KeyCode == Keys.F2)
				RenameFile();
		}

		/// <summary>
		/// A null Label means the rename was abandoned. A failed rename cancels the new text and
		/// reopens the editor on the same item, so the user can try again.
		/// </summary>
		private void lstFiles_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			if ((e.Label != null) && (lstFiles.SelectedItems.Count == 1))
			{
				// Cancels the label edit action if it's unsuccessful
				bool bRenamed = RenameFile(e.Label);
				if (!bRenamed)
				{
					e.CancelEdit = true;
					lstFiles.LabelEdit = true;
					lstFiles.SelectedItems[0].BeginEdit();
				}
				// Otherwise the custom event handler must make: e.CancelEdit = false;
			}
		}

		/// <summary>
		/// Moves the tree to the folder typed in the box. The text is put back to the tree's folder
		/// when the typed folder does not exist, is already selected, or the tree could not select
		/// it, which is found by reading SelectedPath back. Enter then returns to the Save button.
		/// </summary>
		private void btnGoToFolder_Click(object sender, EventArgs e)
		{
			string treeviewFolderPath = GetTreeviewCurrentFolderPath();
			string textboxFolderPath = GetTextBoxCurrentFolderPath();
			bool bContinue = Directory.Exists(textboxFolderPath);
			if (bContinue)
				bContinue = string.Compare(treeviewFolderPath, textboxFolderPath, true) != 0;
			if (bContinue)
			{
				explorerTreeView.SelectedPath = textboxFolderPath;
				bContinue = string.Compare(explorerTreeView.SelectedPath, textboxFolderPath, true) == 0;
			}
			if (!bContinue)
				txtCurrentFolder.Text = treeviewFolderPath;

			btnSave.Focus();
			AcceptButton = btnSave;
		}

		/// <summary>
		/// While the user types a path, Enter triggers Go instead of Save.
		/// </summary>
		private void txtCurrentFolder_KeyPress(object sender, KeyPressEventArgs e)
		{
			AcceptButton = btnGoToFolder;
		}

		/// <summary>
		/// Leaving the box for any control other than Go discards the typed path and restores Save
		/// as the Enter button.
		/// </summary>
		private void txtCurrentFolder_Leave(object sender, EventArgs e)
		{
			// Forbid the user to write heavy folder path
			// Under Mono the Go button (clicked, or Enter) is the active control during this Leave and gets the focus after it.
			if (!btnGoToFolder.ContainsFocus && ActiveControl != btnGoToFolder)
			{
				string treeviewFolderPath = GetTreeviewCurrentFolderPath();
				txtCurrentFolder.Text = treeviewFolderPath;
				AcceptButton = btnSave;
			}
		}

		/// <summary>
		/// Checking or unchecking a filter rebuilds the search pattern and reloads the file list
		/// right away.
		/// </summary>
		private void ToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
		{
			BuildSearchPattern();
			ShowFilesList();
		}

		/// <summary>
		/// Refills the server combo with servers of the chosen type, and the database combo with
		/// the user databases of the current server. Both SelectedValueChanged handlers are
		/// detached during the refill, so clearing and preselecting items do not prompt for
		/// credentials or reload databases. The catch-all makes sure the handlers are attached
		/// again. "MySQL" is compared case-sensitively, and any other text maps to SQL Server.
		/// </summary>
		private void cboServerType_SelectedIndexChanged(object sender, EventArgs e)
		{
			lblSaveInDatabase.Enabled = false;
			chkSaveInDatabase.Enabled = false;

			Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE selServerType = Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
			string currSelectedItem = cboServerType.Items[cboServerType.SelectedIndex].ToString();
			if (string.Compare(currSelectedItem, "MySQL", false) == 0)
				selServerType = Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL;

			cboServerName.SelectedValueChanged -= cboServerName_SelectedValueChanged;
			cboDatabaseName.SelectedValueChanged -= cboDatabaseName_SelectedValueChanged;
			cboServerName.Items.Clear();
			cboDatabaseName.Items.Clear();
			try
			{
				string currServerName = string.Empty;
				string currDatabaseName = string.Empty;
				foreach (var server in _SvrCredentialsList.ServerList)
				{
					if (selServerType == server.ServerType)
                    {
                        cboServerName.Items.Add(server.ServerName);
                        if (server.IsCurrentServer)
						{
                            currServerName = server.ServerName;
							foreach (var dbInfo in server.DatabaseInfoList)
							{
								if (dbInfo.IsUserDatabase())
								{
									cboDatabaseName.Items.Add(dbInfo.DatabaseName);
									if (dbInfo.IsCurrentDatabase)
										currDatabaseName = dbInfo.DatabaseName;
								}
							}
						}
					}
				}
				if (!string.IsNullOrEmpty(currServerName))
				{
					cboServerName.SelectedItem = currServerName;
					if (!string.IsNullOrEmpty(currDatabaseName))
						cboDatabaseName.SelectedItem = currDatabaseName;
				}
			}
			catch { }
			cboServerName.SelectedValueChanged += cboServerName_SelectedValueChanged;
			cboDatabaseName.SelectedValueChanged += cboDatabaseName_SelectedValueChanged;

			EnableDatabaseControls(true);
			lblSaveInDatabase.Enabled = true;
			chkSaveInDatabase.Enabled = true;
		}

		/// <summary>
		/// Clears the current server first, then makes the picked server current. If the server is
		/// not reachable or cannot be made current, ServerCredentialsDialog asks for credentials,
		/// and OK stores them and retries. On success the database list comes from the stored
		/// server data, not from the network. The database drop-down opens only when it has
		/// entries.
		/// </summary>
		private void cboServerName_SelectedValueChanged(object sender, EventArgs e)
		{
			_SvrCredentialsList.ResetCurrentServer();
			int selectedIndex = cboServerName.SelectedIndex;
			bool bContinue = selectedIndex >= 0;
			if (bContinue)
			{
				string currSelectedItem = cboServerName.Items[selectedIndex].ToString();

				bContinue = _SvrCredentialsList.IsAvailableServer(currSelectedItem);
				if (bContinue)
					bContinue = _SvrCredentialsList.SetCurrentServer(currSelectedItem);
				if (!bContinue)
				{
					Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE serverType = _SvrCredentialsList.GetServer(currSelectedItem).ServerType;
					ServerCredentialsDialog serverCredDlg = new ServerCredentialsDialog(serverType, currSelectedItem);
					DialogResult userResult = serverCredDlg.ShowDialog();
					if (userResult == DialogResult.OK)
						bContinue = _SvrCredentialsList.SetServer(serverCredDlg.SvrCredentials) && _SvrCredentialsList.SetCurrentServer(currSelectedItem);
				}
				if (bContinue)
					LoadDatabasesListFromServerData();
			}
			if (!bContinue)
				cboDatabaseName.Items.Clear();

			cboDatabaseName.DroppedDown = cboDatabaseName.Items.Count > 0;
		}

		/// <summary>
		/// Records the picked database as current. Only in database mode does it rebuild the tree
		/// for the new database root and save the settings.
		/// </summary>
		private void cboDatabaseName_SelectedValueChanged(object sender, EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			int selectedIndex = cboDatabaseName.SelectedIndex;
			if (selectedIndex >= 0)
			{
				string currSelectedItem = cboDatabaseName.Items[selectedIndex].ToString();
				bool bSavedDbInfo = _SvrCredentialsList.SetCurrentDatabase(currSelectedItem);
				if (bSavedDbInfo && chkSaveInDatabase.Checked)
				{
					ShowFoldersListForDatabase();
					_SvrCredentialsList.SaveServersToDataFile();
				}
			}
			Cursor = null;
		}

		/// <summary>
		/// Scans the network for servers with the database controls disabled. Exceptions are
		/// swallowed so the controls are always enabled again.
		/// </summary>
		private void cmdServersRefresh_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			EnableDatabaseControls(false);
			try
			{
				LoadServersListFromNetwork();
				cboServerName.DroppedDown = true;
			}
			catch { }
			EnableDatabaseControls(true);
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Reloads the current server's databases from the network, asking for credentials first
		/// when the server is not reachable. Any exception still leaves the controls enabled.
		/// </summary>
		private void cmdDatabasesRefresh_Click(object sender, EventArgs e)
		{
			EnableDatabaseControls(false);
			try
			{
				bool bContinue = _SvrCredentialsList.IsAvailableCurrentServer();
				if (!bContinue)
				{
					string currServerName = _SvrCredentialsList.GetCurrentServerName();
					Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE serverType = _SvrCredentialsList.GetCurrentServer().ServerType;
					ServerCredentialsDialog serverCredDlg = new ServerCredentialsDialog(serverType, currServerName);
					DialogResult userResult = serverCredDlg.ShowDialog();
					if (userResult == DialogResult.OK)
						bContinue = _SvrCredentialsList.SetServer(serverCredDlg.SvrCredentials);
				}
				Cursor.Current = Cursors.WaitCursor;
				if (bContinue)
				{
					LoadDatabasesListFromNetwork();
					cboDatabaseName.DroppedDown = cboDatabaseName.Items.Count > 0;
				}
			}
			catch { }
			EnableDatabaseControls(true);
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// This handler is attached only at the end of InitializationUI, so the check made during
		/// startup does not rebuild the tree.
		/// </summary>
		private void chkSaveInDatabase_CheckedChanged(object sender, EventArgs e)
		{
			ShowFoldersListForDatabase();
		}

		/// <summary>
		/// Mirrors the selected file name into the name box and, when _EmbReq is set, shows a
		/// thumbnail. Deselecting disposes the current preview and clears the name box.
		/// </summary>
		private void lstFiles_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			string fileName = string.Empty;
			Image imgPreview = null;
			if ((e.Item != null) && e.IsSelected)
			{
				fileName = e.Item.Text;
				string selectedFolderPath = GetTreeviewCurrentFolderPath();
				// A embroidery file preview (CXM, CXF etc.) must be made before creating a unique PNG
				if ((_EmbReq != null) && Directory.Exists(selectedFolderPath))
				{
					bool bContinue = true;
					string imgFilePath = string.Empty;
					string srcFilePath = selectedFolderPath + "\\" + fileName;
					// The thumbnail is 20 pixels smaller than the box in each direction, matching
					// the 10-pixel padding on each side. A 200x150 box gives a 180x130 thumbnail.
					int thumbnailWidth = pctPreview.Size.Width - 20;
					int thumbnailHeight = pctPreview.Size.Height - 20;
					UtilityCode.ThumbnailInfoGenerator thumbInfo =
						new UtilityCode.ThumbnailInfoGenerator(srcFilePath, thumbnailWidth, thumbnailHeight, _EmbReq);
					imgFilePath = thumbInfo.GetUniqueThumbImageFilePath();

					// Checks that the preview is more recent than the original file
					bContinue = true;
					bool bGenerate = false;
					// The thumbnail is rebuilt when it is missing or older than the source file. A
					// cached one is used when it is at least as new.
					if (File.Exists(imgFilePath))
					{
						DateTime imgDateLastModified = File.GetLastWriteTime(imgFilePath);
						DateTime srcDateLastModified = File.GetLastWriteTime(srcFilePath);
						TimeSpan dateDiff = imgDateLastModified - srcDateLastModified;
						if (imgDateLastModified < srcDateLastModified)
							bGenerate = true;
					}
					else
						bGenerate = true;

					bool isOldFormatCXM = false;
					if (bGenerate)
					{
                        string sExt = System.IO.Path.GetExtension(srcFilePath).ToLower();

                        // A ".cxm" file in old format gets no thumbnail and shows the placeholder
                        // labelled "Old Format". This check runs only when a thumbnail would be
                        // rebuilt.
                        if (sExt == ".cxm")
                        {
                            FileCXM_Managed NewFile = new FileCXM_Managed(srcFilePath);

                            if (NewFile.IsOldFormat())
                                isOldFormatCXM = true;

                            NewFile.Dispose();
                        }

                        if (!isOldFormatCXM)
						    bContinue = thumbInfo.CreateThumbnailImage(true, true, out imgFilePath);
					}
					if (bContinue && !isOldFormatCXM)
					{
						pctPreview.Padding = new Padding(10);
						lblPreview.Text = "Preview";
						try
						{
							// Reading the bytes first means no file handle stays open after the
							// Image is made. A file that fails to load leaves the preview empty.
							imgPreview = Image.FromStream(new MemoryStream(File.ReadAllBytes(imgFilePath)));
						}
						catch { }
					}
					else
					{
                        if (isOldFormatCXM)
                            lblPreview.Text = "Old Format";

						// The placeholder is centred by equal padding, half the spare space on
						// each axis. A 200-pixel-wide box with a 120-pixel image gets 40 pixels on
						// each side.
						imgPreview = new Bitmap(Properties.Resources.MissingFile128);
						int horizPadding = (pctPreview.Size.Width - imgPreview.Size.Width) / 2;
						int vertPadding = (pctPreview.Size.Height - imgPreview.Size.Height) / 2;
						pctPreview.Padding = new Padding(horizPadding, vertPadding, horizPadding, vertPadding);
					}
				}
			}
			else if ((e.Item != null) && !e.IsSelected && (pctPreview.Image != null))
			{
				pctPreview.Image.Dispose();
				pctPreview.Image = null;
			}

			// Updates current controls
			txtFileName.Text = fileName;
			pctPreview.Image = imgPreview;
		}
		#endregion


		#region Methods

		/// <summary>
		/// SAVEASDLG_CLASS_BASE_RESOURCE is passed with the resource manager; the numbered
		/// GetResourceString calls in this class go through this manager.
		/// </summary>
		private void InitializeLanguage()
		{
			m_LanguageManager = new LanguageManager(Properties.Resources.ResourceManager, SAVEASDLG_CLASS_BASE_RESOURCE);
			m_LanguageManager.SetUICulture();
		}

		/// <summary>
		/// Runs on the UI thread from Load, so each Invoke here executes directly. It loads the
		/// server settings and, in database mode, looks for the first local database whose root
		/// contains the starting folder. That server and database are made current and saved, and
		/// its root becomes _RootPath; if any step fails, _RootPath is cleared and the tree shows
		/// the whole machine. It then fills the tree, sets the server type, and fills the server
		/// and database combos.
		/// </summary>
		private void InitializationUI()
		{
			_SvrCredentialsList = new Archive_SelriRa.ServerCredentialsList();
			bool bCurrSvrAndDbAreExist = _SvrCredentialsList.LoadServersFromDataFile(_ServerSettingsFilePath);
			if (_IsSavingInDatabase)
			{
				// The goal is to show the first database compatible with saving file path
				string firstServerName = string.Empty;
				string firstDatabaseName = string.Empty;
				// Database mode survives only if the settings file named both a current server and
				// a current database.
				_IsSavingInDatabase = bCurrSvrAndDbAreExist;
				if (!_IsStoppedFoldersThread && _IsSavingInDatabase)
					_IsSavingInDatabase = GetFirstDatabaseCompatibleWithFolderPath(_SelectedFolder, out firstServerName, out firstDatabaseName);
				if (!_IsStoppedFoldersThread && _IsSavingInDatabase)
				{
					// Updates current server
					_IsSavingInDatabase = _SvrCredentialsList.SetCurrentServer(firstServerName);

					// Updates current database
					if (_IsSavingInDatabase)
						_IsSavingInDatabase = _SvrCredentialsList.SetCurrentDatabase(firstDatabaseName);

					// Saves modifications
					if (_IsSavingInDatabase)
						_IsSavingInDatabase = _SvrCredentialsList.SaveServersToDataFile();

					if (_IsSavingInDatabase)
					{
						Archive_SelriRa.ServerCredentials currentServer = _SvrCredentialsList.GetCurrentServer();
						_IsSavingInDatabase = (currentServer != null);
						if (_IsSavingInDatabase)
							_RootPath = currentServer.GetCurrentDatabaseRealRootPath();
					}
				}
				// An empty root sends StartFoldersListThread into folder mode.
				if (!_IsSavingInDatabase)
					_RootPath = string.Empty;
			}

			// Folders list (filled on network can take several seconds to start)
			if (!_IsStoppedFoldersThread)
				StartFoldersListThread();
			// Databases list
			if (!_IsStoppedFoldersThread)
			{
				bool isServerAvailable = false;
				cboServerType.Invoke(new MethodInvoker(delegate() { cboServerType.Enabled = false; }));
				cmdServersRefresh.Invoke(new MethodInvoker(delegate() { cmdServersRefresh.Enabled = false; }));
				cboServerName.Invoke(new MethodInvoker(delegate() { cboServerName.Enabled = false; }));
				cmdDatabasesRefresh.Invoke(new MethodInvoker(delegate() { cmdDatabasesRefresh.Enabled = false; }));
				cboDatabaseName.Invoke(new MethodInvoker(delegate() { cboDatabaseName.Enabled = false; }));

				// Verifies if the server is available
				if (!_IsStoppedDatabasesThread)
				{
					Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE currServerType = Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
					Archive_SelriRa.ServerCredentials currServer = _SvrCredentialsList.GetCurrentServer();
					if (currServer != null && !_IsStoppedDatabasesThread)
					{
						if (_IsSavingInDatabase)
						{
							Archive_SelriRa.DatabaseInfo dbInfo = currServer.GetCurrentDatabaseInfo();
							if (dbInfo != null)
							{
								// The server counts as available only when its current database
								// answers. Its type then picks the combo entry.
								isServerAvailable = currServer.IsAvailableServer(dbInfo.DatabaseName);
								if (!_IsStoppedDatabasesThread && isServerAvailable)
								{
									if (currServer.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL)
										currServerType = Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL;
								}
							}
						}
						else if (currServer.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL)
							currServerType = Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL;
						else
							currServerType = Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
					}
					if (!_IsStoppedDatabasesThread)
						cboServerType.Invoke(new MethodInvoker(delegate() { cboServerType.SelectedIndex = Convert.ToInt32(currServerType); }));
				}

				cboServerType.Invoke(new MethodInvoker(delegate() { cboServerType.Enabled = true; }));
				cmdServersRefresh.Invoke(new MethodInvoker(delegate() { cmdServersRefresh.Enabled = true; }));
				cboServerName.Invoke(new MethodInvoker(delegate() { cboServerName.Enabled = true; }));
				cmdDatabasesRefresh.Invoke(new MethodInvoker(delegate() { cmdDatabasesRefresh.Enabled = true; }));
				cboDatabaseName.Invoke(new MethodInvoker(delegate() { cboDatabaseName.Enabled = true; }));

				// The box is checked only when the database answered. Its CheckedChanged handler
				// is not attached yet, so checking it does not rebuild the tree.
				if (isServerAvailable && _IsSavingInDatabase)
					chkSaveInDatabase.Invoke(new MethodInvoker(delegate() { chkSaveInDatabase.Checked = true; }));
				else
					_IsSavingInDatabase = false;
			}

			if (!_IsStoppedFoldersThread)
			{
				// From now on, toggling the box switches between folder and database mode.
				chkSaveInDatabase.Invoke(new MethodInvoker(delegate() { chkSaveInDatabase.CheckedChanged += chkSaveInDatabase_CheckedChanged; }));
				if (bCurrSvrAndDbAreExist)
				{
					cboServerName.Invoke(new MethodInvoker(delegate() { cboServerName.Items.Clear(); }));
					cboDatabaseName.Invoke(new MethodInvoker(delegate() { cboDatabaseName.Items.Clear(); }));

					Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE selServerType = Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
					string selText = string.Empty;
					// Reads the type just selected, which decides which servers are listed below.
					cboServerName.Invoke(new MethodInvoker(delegate () { selText = cboServerType.Items[cboServerType.SelectedIndex].ToString(); }));
					if (string.Compare(selText, "MySQL", false) == 0)
						selServerType = Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL;

					string currentServerName = string.Empty;
					string currentDatabaseName = string.Empty;
					foreach (Archive_SelriRa.ServerCredentials server in _SvrCredentialsList.ServerList)
					{
						if (selServerType == server.ServerType)
						{
							cboServerName.Invoke(new MethodInvoker(delegate() { cboServerName.Items.Add(server.ServerName); }));
							if (server.IsCurrentServer)
							{
								currentServerName = server.ServerName;
								foreach (Archive_SelriRa.DatabaseInfo dbInfo in server.DatabaseInfoList)
								{
									if (dbInfo.IsUserDatabase())
									{
										cboDatabaseName.Invoke(new MethodInvoker(delegate() { cboDatabaseName.Items.Add(dbInfo.DatabaseName); }));
										if (dbInfo.IsCurrentDatabase)
											currentDatabaseName = dbInfo.DatabaseName;
									}
								}
							}
						}
					}
					if (!string.IsNullOrEmpty(currentServerName))
					{
						// Preselects the current server without running its handler, which could
						// open a credentials prompt.
						cboServerName.Invoke(new MethodInvoker(delegate() {
							cboServerName.SelectedValueChanged -= cboServerName_SelectedValueChanged;
							cboServerName.SelectedItem = currentServerName;
							cboServerName.SelectedValueChanged += cboServerName_SelectedValueChanged;
						}));
						if (!string.IsNullOrEmpty(currentDatabaseName))
						{
							cboDatabaseName.Invoke(new MethodInvoker(delegate() {
								cboDatabaseName.SelectedValueChanged -= cboDatabaseName_SelectedValueChanged;
								cboDatabaseName.SelectedItem = currentDatabaseName;
								cboDatabaseName.SelectedValueChanged += cboDatabaseName_SelectedValueChanged;
							}));
						}
					}
				}
			}
		}

		/// <summary>
		/// Reloads the servers through LoadServers and checks whether the current database answers.
		/// The server type combo is set to match, and that availability is returned. The server
		/// controls are disabled meanwhile, and the type is not selected once a stop has been
		/// requested.
		/// </summary>
		private bool StartDatabasesListThread(string filePath = "")
		{
			bool isServerAvailable = false;

			cboServerType.Invoke(new MethodInvoker(delegate() { cboServerType.Enabled = false; }));
			cmdServersRefresh.Invoke(new MethodInvoker(delegate() { cmdServersRefresh.Enabled = false; }));
			cboServerName.Invoke(new MethodInvoker(delegate() { cboServerName.Enabled = false; }));
			cmdDatabasesRefresh.Invoke(new MethodInvoker(delegate() { cmdDatabasesRefresh.Enabled = false; }));
			cboDatabaseName.Invoke(new MethodInvoker(delegate() { cboDatabaseName.Enabled = false; }));

			// Gets servers list
			_SvrCredentialsList = new Archive_SelriRa.ServerCredentialsList();
			_SvrCredentialsList.LoadServers(_ServerSettingsFilePath);

			// Verifies if the server is available
			if (!_IsStoppedDatabasesThread)
			{
				Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE currServerType = Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
				Archive_SelriRa.ServerCredentials currServer = _SvrCredentialsList.GetCurrentServer();
				if (currServer != null)
				{
					Archive_SelriRa.DatabaseInfo dbInfo = currServer.GetCurrentDatabaseInfo();
					if (dbInfo != null)
					{
						isServerAvailable = currServer.IsAvailableServer(dbInfo.DatabaseName);
						if (!_IsStoppedDatabasesThread && isServerAvailable)
						{
							if (currServer.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL)
								currServerType = Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL;
						}
					}
				}
				if (!_IsStoppedDatabasesThread)
					cboServerType.Invoke(new MethodInvoker(delegate() { cboServerType.SelectedIndex = Convert.ToInt32(currServerType); }));
			}

			cboServerType.Invoke(new MethodInvoker(delegate() { cboServerType.Enabled = true; }));
			cmdServersRefresh.Invoke(new MethodInvoker(delegate() { cmdServersRefresh.Enabled = true; }));
			cboServerName.Invoke(new MethodInvoker(delegate() { cboServerName.Enabled = true; }));
			cmdDatabasesRefresh.Invoke(new MethodInvoker(delegate() { cmdDatabasesRefresh.Enabled = true; }));
			cboDatabaseName.Invoke(new MethodInvoker(delegate() { cboDatabaseName.Enabled = true; }));

			return isServerAvailable;
		}

		/// <summary>
		/// Asks the server list and the worker to stop, aborts the worker and waits until it has
		/// ended. It does nothing when no worker is running.
		/// </summary>
		private void StopDatabasesListThread()
		{
			if ((_DatabasesListThread != null) && _DatabasesListThread.IsAlive)
			{
				_SvrCredentialsList.ShouldStopLoading = true;
				_IsStoppedDatabasesThread = true;
				_DatabasesListThread.Abort();
				while (_DatabasesListThread.IsAlive) { }
			}
		}

		/// <summary>
		/// Folder mode (no usable root) roots the tree at the machine and falls back to the Desktop
		/// when the starting folder is missing. Root mode keeps the starting folder only if it lies
		/// under the root. The added "\" stops a near match: with root "D:\Db1", "D:\Db10\A" is
		/// replaced by the root while "D:\Db1\A" is kept. Each step is skipped once a stop has been
		/// requested.
		/// </summary>
		private void StartFoldersListThread()
		{
			lblSaveInDatabase.Invoke(new MethodInvoker(delegate() { lblSaveInDatabase.Enabled = false; }));
			chkSaveInDatabase.Invoke(new MethodInvoker(delegate() { chkSaveInDatabase.Enabled = false; }));
			btnSave.Invoke(new MethodInvoker(delegate() { btnSave.Enabled = false; }));

			bool isFolderMode = (string.IsNullOrEmpty(_RootPath) || !Directory.Exists(_RootPath));
			if (isFolderMode)
			{
				if (!Directory.Exists(_SelectedFolder))
					_SelectedFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
				if (!_IsStoppedFoldersThread)
					explorerTreeView.Invoke(new MethodInvoker(delegate() { explorerTreeView.LoadRootNodes(); }));
				if (!_IsStoppedFoldersThread)
					explorerTreeView.Invoke(new MethodInvoker(delegate() { explorerTreeView.AddRootChildNodes(); }));
			}
			else
			{
				bool bContinue = (_SelectedFolder + @"\").StartsWith(_RootPath + @"\", StringComparison.InvariantCultureIgnoreCase);
				if (bContinue)
					bContinue = Directory.Exists(_SelectedFolder);
				if (!bContinue)
					_SelectedFolder = _RootPath;
				if (!_IsStoppedFoldersThread)
					explorerTreeView.Invoke(new MethodInvoker(delegate() { explorerTreeView.LoadRootNodes(_RootPath); }));
				if (!_IsStoppedFoldersThread)
					explorerTreeView.Invoke(new MethodInvoker(delegate() { explorerTreeView.AddRootChildNodes(_RootPath); }));
			}

			// A starting folder such as "\\PC1\share\x" yields the computer name "PC1". The
			// network node for it is added and its children start loading before the folder is
			// selected.
			bool bIsSelectPathUNC = isFolderMode && (!string.IsNullOrEmpty(_SelectedFolder)) && _SelectedFolder.StartsWith(@"\\");
			if (!_IsStoppedFoldersThread)
			{
				if (bIsSelectPathUNC)
				{
					// Extracts computer name from UNC
					string firstComputerName = _SelectedFolder.Substring(2);
					int numStrPos = firstComputerName.IndexOf('\\');
					if (numStrPos != -1)
						firstComputerName = firstComputerName.Substring(0, numStrPos);
					if (!_IsStoppedFoldersThread)
						explorerTreeView.Invoke(new ClearNetworkNodesDelegate(explorerTreeView.ClearNetworkNodes));
					if (!_IsStoppedFoldersThread)
						explorerTreeView.Invoke(new MethodInvoker(delegate() { explorerTreeView.AddNetworkNode(firstComputerName); }));
					if (!_IsStoppedFoldersThread)
						explorerTreeView.Invoke(new MethodInvoker(delegate() { explorerTreeView.StartAddNetworkChildNodesThread(firstComputerName); }));
				}
			}
			if (!_IsStoppedFoldersThread)
				explorerTreeView.Invoke(new MethodInvoker(delegate() { explorerTreeView.StartSelectFolderThread(_SelectedFolder); }));
		}

		/// <summary>
		/// Stops the tree's own loading threads and waits until all have ended, then aborts and
		/// waits for this dialog's folder worker.
		/// </summary>
		private void StopFoldersListThread()
		{
			explorerTreeView.Invoke(new MethodInvoker(delegate() { explorerTreeView.IsStoppedLoading = true; }));
			explorerTreeView.Invoke(new MethodInvoker(delegate() { explorerTreeView.StopAllThreads(); }));
			while (!explorerTreeView.IsAllThreadsStopped()) { }

			if ((_FoldersListThread != null) && _FoldersListThread.IsAlive)
			{
				_IsStoppedFoldersThread = true;
				_FoldersListThread.Abort();
				while (_FoldersListThread.IsAlive) { }
			}
		}

		/// <summary>
		/// Runs on the files worker and fills the list through Invoke. With "*.*" in the pattern
		/// every file is listed; otherwise each pattern is queried, and a failing pattern empties
		/// the whole list. An empty folder path only updates the text box and resizes the columns.
		/// </summary>
		private void StartFilesListThread(string folderPath)
		{
			txtCurrentFolder.Invoke(new MethodInvoker(delegate() { txtCurrentFolder.Text = folderPath; }));
			if (!string.IsNullOrEmpty(folderPath))
			{
				DirectoryInfo dirInfo = new DirectoryInfo(folderPath);
				bool isUncFolderPath = !string.IsNullOrEmpty(folderPath);
				// A path counts as network when it starts with two backslashes.
				if (isUncFolderPath)
					isUncFolderPath = folderPath.Count(c => c == '\\') >= 2 && folderPath[0] == '\\' && folderPath[1] == '\\';

				bool bIsFirstBlock = true;
				int numMaxFiles = 1000;
				int numCurrFilesCount = 0;
				List<ListViewItem> filesListItems = new List<ListViewItem>();
				string[] patternList = _SearchPattern.Split(';');
				List<FileInfo> filesList = new List<FileInfo>();
				if (patternList.Contains("*.*"))
				{
					try
					{
						filesList.AddRange(dirInfo.GetFiles());
					}
					catch { }
				}
				else
				{
					foreach (string pattern in patternList)
					{
						try
						{
							filesList.AddRange(dirInfo.GetFiles(pattern));
						}
						catch (Exception e)
						{
							filesList.Clear();
							break;
						}
					}
				}
				foreach (FileInfo fileInfo in filesList)
				{
					// Stop the thread if it has been asked to stop
					if (_ShouldStopFilesListThread)
						break;

					Icon iconForFile = SystemIcons.WinLogo;
					ListViewItem item = new ListViewItem(fileInfo.Name, 1);
					// Network files get no icon lookup: they use an icon already cached for their
					// extension, or GenericFile. Local files extract the icon for their first file
					// of each extension and cache it, keyed by extension, in both image lists.
					if (isUncFolderPath)
					{
						if (!imlFilesLargeIcons.Images.ContainsKey(fileInfo.Extension))
							item.ImageKey = "GenericFile";
						else
							item.ImageKey = fileInfo.Extension;
					}
					else
					{
						if (!imlFilesLargeIcons.Images.ContainsKey(fileInfo.Extension))
						{
							iconForFile = Icon.ExtractAssociatedIcon(fileInfo.FullName);
							imlFilesLargeIcons.Images.Add(fileInfo.Extension, iconForFile);
							imlFilesSmallIcons.Images.Add(fileInfo.Extension, iconForFile);
						}
						item.ImageKey = fileInfo.Extension;
					}
					// Adds three subitems after the name: a date, the text "File", and the size in
					// bytes.
					ListViewItem.ListViewSubItem[] subItems = new ListViewItem.ListViewSubItem[]
																  {
																	  new ListViewItem.ListViewSubItem(item, fileInfo.LastAccessTime.ToShortDateString()),
																	  new ListViewItem.ListViewSubItem(item, "File"),
																	  new ListViewItem.ListViewSubItem(item, fileInfo.Length.ToString())
																  };
					item.SubItems.AddRange(subItems);
					filesListItems.Add(item);
					numCurrFilesCount++;
					// Items go to the list in blocks of 1000, and only the first block clears it.
					// 2500 files arrive as 1000 (after clearing), 1000 and 500. A stop request
					// ends the loop, and the items gathered so far are still added below.
					if (numCurrFilesCount == numMaxFiles)
					{
						// Improves performance and user experience by displaying each 1000 items
						lstFiles.Invoke(new AddFilesListItemsDelegate(AddFilesListItems), new object[] { bIsFirstBlock, filesListItems.ToArray() });
						bIsFirstBlock = false;
						filesListItems.Clear();
						numCurrFilesCount = 0;
					}
				}

				if (numCurrFilesCount > 0)
				{
					lstFiles.Invoke(new AddFilesListItemsDelegate(AddFilesListItems), new object[] { bIsFirstBlock, filesListItems.ToArray() });
					filesListItems.Clear();
					numCurrFilesCount = 0;
				}
			}
			lstFiles.Invoke(new MethodInvoker(delegate() { lstFiles.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize); }));
		}

		/// <summary>
		/// Sets the stop flag the files loop polls, aborts the worker and waits until it has ended.
		/// </summary>
		private void StopFilesListThread()
		{
			if ((_FilesListThread != null) && _FilesListThread.IsAlive)
			{
				_ShouldStopFilesListThread = true;
				_FilesListThread.Abort();
				while (_FilesListThread.IsAlive) { }
			}
		}

		/// <summary>
		/// A delegate is used to perform lstFiles.Items.Clear() followed by lstFiles.Items.AddRange(filesListItems) 
		/// </summary>
		private delegate void AddFilesListItemsDelegate(bool isClearing, ListViewItem[] filesListItems);
		private delegate void AddNetworkNodeDelegate(string networkComputerName, int currIndex, int totalCount);
		private delegate void ClearNetworkNodesDelegate();
		/// <summary>
		/// Runs on the UI thread through Invoke. isClearing is true only for the first block of a
		/// listing.
		/// </summary>
		private void AddFilesListItems(bool isClearing, ListViewItem[] filesListItems)
		{
			if (isClearing)
				lstFiles.Items.Clear();
			lstFiles.Items.AddRange(filesListItems);
		}

		/// <summary>
		/// Turns each label/pattern pair of _Filter into a checkable menu item whose Tag is the
		/// pattern without its tag. "CXM (*.cxm)|*.cxm[1]|PNG (*.png)|*.png[0]" gives a checked
		/// "*.cxm", an unchecked "*.png", and _AllowedFilters "*.cxm;*.png". The filter must split
		/// into an even number of parts, each label followed by its pattern.
		/// </summary>
		private void LoadDropDownFilters()
		{
			// Creates a drop down menu with each file extension
			_AllowedFilters = string.Empty;
			tsddFilters.DropDownItems.Clear();
			string[] filterInfoParams = _Filter.Split('|');
			for (int Index = 0; Index < filterInfoParams.Count(); Index += 2)
			{
				ToolStripMenuItem menuFilter = new ToolStripMenuItem(filterInfoParams[Index]);
				menuFilter.CheckOnClick = true;
				// The checked menu has the [1] tag (but not the unchecked menu which has the [0] tag)
				menuFilter.Checked = filterInfoParams[Index + 1].Contains("[1]");
				string fileExt = filterInfoParams[Index + 1].Contains("[1]") ? filterInfoParams[Index + 1].Replace("[1]", "") : filterInfoParams[Index + 1].Replace("[0]", "");
				menuFilter.Tag = fileExt;
				if (string.Compare(fileExt, "*.*", true) != 0)
				{
					if (string.IsNullOrEmpty(_AllowedFilters))
						_AllowedFilters = fileExt;
					else
						_AllowedFilters = _AllowedFilters + ";" + fileExt;
				}
				menuFilter.CheckedChanged += new System.EventHandler(ToolStripMenuItem_CheckedChanged);
				tsddFilters.DropDownItems.Add(menuFilter);
			}
		}

		// This function executes in a work thread according to a hard disk level
		private void ShowFoldersList()
		{
			// Both workers are stopped before the flag is reset, since StopFoldersListThread sets
			// it to true.
			StopFilesListThread();
			StopFoldersListThread();
			lstFiles.Invoke(new MethodInvoker(delegate() { lstFiles.Items.Clear(); }));
			_IsStoppedFoldersThread = false;
			_FoldersListThread = new Thread(StartFoldersListThread);
			_FoldersListThread.Start();
		}

		// This function executes in a work thread (if too many files to load in a folder)
		private void ShowFilesList()
		{
			// A selected node's Name holds its full folder path. A missing or nonexistent folder
			// is passed on as an empty path, which leaves the list empty.
			StopFilesListThread();
			lstFiles.Invoke(new MethodInvoker(delegate() { lstFiles.Items.Clear(); }));
			string selectedFolderPath = string.Empty;
			TreeNodeExt selectedNode = explorerTreeView.SelectedNode as TreeNodeExt;
			bool bContinue = selectedNode != null && !string.IsNullOrEmpty(selectedNode.Name);
			if (bContinue)
				bContinue = Directory.Exists(selectedNode.Name);
			if (bContinue)
				selectedFolderPath = selectedNode.Name;
			_ShouldStopFilesListThread = false;
			_FilesListThread = new Thread(() => StartFilesListThread(selectedFolderPath));
			_FilesListThread.Start();
		}

		private bool IsLogicalDrive(string path)
		{
			// Drive roots come back in the form "C:\", so the caller passes the path with its
			// trailing backslash.
			return Directory.GetLogicalDrives().Contains(path); 
		}

		/// <summary>
		/// Sends each selected file to the recycle bin with the shell's confirmation and progress
		/// dialogs. An item is removed from the list only if its file is really gone, so a
		/// cancelled delete keeps it. The result reports whether a folder and a selection existed,
		/// not whether anything was deleted.
		/// </summary>
		private bool RemoveFiles()
		{
			TreeNodeExt selectedNode = explorerTreeView.SelectedNode as TreeNodeExt;
			bool bContinue = !explorerTreeView.IsNullNode(selectedNode);
			if (bContinue)
				bContinue = lstFiles.SelectedItems.Count > 0;
			if (bContinue)
			{
				string folderPath = selectedNode.Name;
				bContinue = Directory.Exists(folderPath);
				if (bContinue)
				{
					string filePath;
					foreach (ListViewItem item in lstFiles.SelectedItems)
					{
						filePath = folderPath;
						if (!filePath.EndsWith(@"\"))
							filePath += @"\";
						filePath += item.Text;
						if (File.Exists(filePath))
						{
							try
							{
								Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(filePath,
								Microsoft.VisualBasic.FileIO.UIOption.AllDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin,
								Microsoft.VisualBasic.FileIO.UICancelOption.DoNothing);
							}
							catch (System.Exception excep)
							{
								MessageBox.Show(m_LanguageManager.GetResourceString(7) + " '" + item.Text + "'", m_LanguageManager.GetResourceString(0), MessageBoxButtons.OK, MessageBoxIcon.Error);
							}

							if (!File.Exists(filePath))
								lstFiles.Items.Remove(item);
						}
					}
				}
			}
			return bContinue;
		}

		/// <summary>
		/// Puts the single selected item into label edit when its file exists. The new name is
		/// applied later by the AfterLabelEdit handler.
		/// </summary>
		private bool RenameFile()
		{
			TreeNodeExt selectedNode = explorerTreeView.SelectedNode as TreeNodeExt;
			bool bContinue = !explorerTreeView.IsNullNode(selectedNode);
			if (bContinue)
				bContinue = lstFiles.SelectedItems.Count == 1;
			if (bContinue)
			{
				string folderPath = selectedNode.Name;
				bContinue = Directory.Exists(folderPath);
				if (bContinue)
				{
					ListViewItem item = lstFiles.SelectedItems[0];
					string filePath = folderPath;
					if (!filePath.EndsWith(@"\"))
						filePath += @"\";
					filePath += item.Text;
					if (File.Exists(filePath))
					{
						lstFiles.LabelEdit = true;
						item.BeginEdit();
					}
				}
			}
			return bContinue;
		}

		/// <summary>
		/// Renames the selected file on disk after checking the new name. It must be non-empty,
		/// free of the forbidden characters, and keep the same extension, ignoring case: "a.cxm"
		/// may become "b.CXM" but not "b.png". A failing move returns false without a message, and
		/// AfterLabelEdit then reopens the editor.
		/// </summary>
		private bool RenameFile(string newName)
		{
			TreeNodeExt selectedNode = explorerTreeView.SelectedNode as TreeNodeExt;
			bool bContinue = !explorerTreeView.IsNullNode(selectedNode);
			if (bContinue)
				bContinue = lstFiles.SelectedItems.Count == 1;
			if (bContinue)
			{
				bContinue = newName.Length > 0;
				if (!bContinue)
					MessageBox.Show(m_LanguageManager.GetResourceString(8), m_LanguageManager.GetResourceString(1), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			if (bContinue)
			{
				char[] invalidChars = new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };
				bContinue = (newName.IndexOfAny(invalidChars) == -1);
				if (!bContinue)
					MessageBox.Show(m_LanguageManager.GetResourceString(2), m_LanguageManager.GetResourceString(1), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			if (bContinue)
			{
				// Checks if file extension hasn't changed
				string currextension1 = Path.GetExtension(lstFiles.SelectedItems[0].Text);
				string currextension2 = Path.GetExtension(newName);
				bContinue = string.Compare(currextension1, currextension2, true) == 0;
				if (!bContinue)
					MessageBox.Show(m_LanguageManager.GetResourceString(9), m_LanguageManager.GetResourceString(1), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			if (bContinue)
			{
				string folderPath = selectedNode.Name;
				bContinue = Directory.Exists(folderPath);
				if (bContinue)
				{
					string oldFilePath = folderPath;
					string newFilePath = folderPath;
					if (!oldFilePath.EndsWith(@"\"))
						oldFilePath += @"\";
					if (!newFilePath.EndsWith(@"\"))
						newFilePath += @"\";
					oldFilePath += lstFiles.SelectedItems[0].Text;
					newFilePath += newName;
					bContinue = File.Exists(oldFilePath);
					if (bContinue)
					{
						try
						{
							File.Move(oldFilePath, newFilePath);
						}
						catch (Exception ex)
						{
							bContinue = false;
						}
					}
				}
			}
			return bContinue;
		}

		private string GetTreeviewCurrentFolderPath()
		{
			string selectedFolderPath = string.Empty;
			if (explorerTreeView.SelectedNode != null)
				selectedFolderPath = explorerTreeView.SelectedNode.Name;
			return selectedFolderPath;
		}

		/// <summary>
		/// Normalizes the typed path and drops a trailing backslash, but keeps it on a drive root.
		/// "C:\Work\" becomes "C:\Work", while "C:\" becomes "C:" and then "C:\" again. Text that
		/// GetFullPath rejects gives an empty string.
		/// </summary>
		private string GetTextBoxCurrentFolderPath()
		{
			string folderPath = txtCurrentFolder.Text;
			if (!string.IsNullOrEmpty(folderPath))
			{
				try
				{
					folderPath = Path.GetFullPath(folderPath).TrimEnd('\\');
				}
				catch
				{
					return string.Empty;
				}
				if (IsLogicalDrive(folderPath + @"\"))
					folderPath += @"\";
			}
			return folderPath;
		}

		/// <summary>
		/// Joins the checked patterns with ";", giving for example "*.cxm;*.png". A checked "*.*"
		/// replaces everything and ends the scan. With nothing checked the pattern is empty.
		/// </summary>
		private void BuildSearchPattern()
		{
			_SearchPattern = string.Empty;
			foreach (ToolStripItem item in tsddFilters.DropDownItems)
			{
				if (item is ToolStripMenuItem)
				{
					ToolStripMenuItem menuFilter = (ToolStripMenuItem)item;
					if (menuFilter.Checked && (menuFilter.Tag != null))
					{
						string currExt = menuFilter.Tag.ToString();
						if (string.Compare(currExt, "*.*", true) == 0)
						{
							_SearchPattern = currExt;
							break;
						}
						if (string.IsNullOrEmpty(_SearchPattern))
							_SearchPattern = currExt;
						else
							_SearchPattern = _SearchPattern + ";" + currExt;
					}
				}
			}
		}

		/// <summary>
		/// Reloads the server list and shows only servers of the type selected in the type combo.
		/// The database combo is emptied, and the save-in-database box stays disabled until the
		/// type changes again.
		/// </summary>
		private void LoadServersListFromNetwork()
		{
			lblSaveInDatabase.Enabled = false;
			chkSaveInDatabase.Enabled = false;
			cboServerName.Items.Clear();
			cboDatabaseName.Items.Clear();

			bool bIsLoading = _SvrCredentialsList.LoadServers();
			if (bIsLoading)
			{
				Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE selServerType = Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
				string currSelectedItem = cboServerType.Items[cboServerType.SelectedIndex].ToString();
				if (string.Compare(currSelectedItem, "MySQL", false) == 0)
					selServerType = Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL;

				foreach (var server in _SvrCredentialsList.ServerList)
				{
					if (selServerType == server.ServerType)
						cboServerName.Items.Add(server.ServerName);
				}
			}
		}

		/// <summary>
		/// Lists the current server's user databases from the data already held, without contacting
		/// the server.
		/// </summary>
		private void LoadDatabasesListFromServerData()
		{
			cboDatabaseName.Items.Clear();

			Archive_SelriRa.ServerCredentials currentServer = _SvrCredentialsList.GetCurrentServer();
			bool bInfoExists = currentServer != null;
			if (bInfoExists)
			{
				foreach (Archive_SelriRa.DatabaseInfo dbInfo in currentServer.DatabaseInfoList)
				{
					if (dbInfo.IsUserDatabase())
						cboDatabaseName.Items.Add(dbInfo.DatabaseName);
				}
			}
		}

		/// <summary>
		/// Refreshes the current server's database list from the network first and lists its user
		/// databases only if that succeeds.
		/// </summary>
		private void LoadDatabasesListFromNetwork()
		{
			cboDatabaseName.Items.Clear();

			Archive_SelriRa.ServerCredentials currentServer = _SvrCredentialsList.GetCurrentServer();
			bool bCompleted = currentServer != null;
			if (bCompleted)
				bCompleted = _SvrCredentialsList.LoadCurrentServerDatabaseListFromNetwork();
			if (bCompleted)
			{
				foreach (Archive_SelriRa.DatabaseInfo dbInfo in currentServer.DatabaseInfoList)
				{
					if (dbInfo.IsUserDatabase())
						cboDatabaseName.Items.Add(dbInfo.DatabaseName);
				}
			}
		}

		/// <summary>
		/// Enables or disables every server and database control together.
		/// </summary>
		private void EnableDatabaseControls(bool isEnabled)
		{
			cboServerType.Enabled = isEnabled;
			cmdServersRefresh.Enabled = isEnabled;
			cboServerName.Enabled = isEnabled;
			cmdDatabasesRefresh.Enabled = isEnabled;
			cboDatabaseName.Enabled = isEnabled;
		}

		/// <summary>
		/// Used when we go from save1 to save2 mode so RootPath is changing
		/// </summary>
		private bool ShowFoldersListForDatabase()
		{
			bool bContinue;

			lblSaveInDatabase.Invoke(new MethodInvoker(delegate() { lblSaveInDatabase.Enabled = false; }));
			chkSaveInDatabase.Invoke(new MethodInvoker(delegate() { chkSaveInDatabase.Enabled = false; }));
			btnSave.Invoke(new MethodInvoker(delegate() { btnSave.Enabled = false; }));
			StopFilesListThread();
			StopFoldersListThread();
			// Memory optimization --> Free memory
			StopDatabasesListThread();
			lstFiles.Invoke(new MethodInvoker(delegate() { lstFiles.Items.Clear(); }));

			bContinue = chkSaveInDatabase.Checked;
			if (bContinue)
			{
				lblInfoDatabase.Invoke(new MethodInvoker(
						delegate()
						{
							lblInfoDatabase.Text = m_LanguageManager.GetResourceString(13);
							lblInfoDatabase.Visible = true;
							lblInfoDatabase.Refresh();
						}));

				Cursor.Current = Cursors.WaitCursor;
				string msgInfoBoxDlg = string.Empty;
				bContinue = _SvrCredentialsList.IsAvailableCurrentServer();
				if (!bContinue)
					msgInfoBoxDlg = m_LanguageManager.GetResourceString(10);
				if (bContinue)
				{
					Archive_SelriRa.ServerCredentials currentServer = _SvrCredentialsList.GetCurrentServer();
					bContinue = currentServer.IsCorrectCurrentDatabaseData();
					if (bContinue)
						_RootPath = currentServer.GetCurrentDatabaseRealRootPath();
					if (!bContinue)
						msgInfoBoxDlg = m_LanguageManager.GetResourceString(11);
				}
				lblInfoDatabase.Invoke(new MethodInvoker(delegate() { lblInfoDatabase.Visible = false; }));

				if (!bContinue)
				{
					chkSaveInDatabase.Invoke(new MethodInvoker(delegate() { chkSaveInDatabase.CheckedChanged -= chkSaveInDatabase_CheckedChanged; chkSaveInDatabase.Checked = false; chkSaveInDatabase.CheckedChanged += chkSaveInDatabase_CheckedChanged; }));
					Cursor.Current = Cursors.Default;
					if (!string.IsNullOrEmpty(msgInfoBoxDlg))
						MessageBox.Show(msgInfoBoxDlg, m_LanguageManager.GetResourceString(1), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			if (!bContinue)
				_RootPath = string.Empty;

			txtCurrentFolder.Text = string.Empty;
			_SelectedFolder = string.Empty;
			_IsSavingInDatabase = chkSaveInDatabase.Checked;
			ShowFoldersList();
			Cursor.Current = Cursors.Default;
			return bContinue;
		}

		/// <summary>
		/// Walks the servers whose IsLocalSqlServer has a value and their user databases. It stops
		/// at the first database whose root contains realFolderPath and whose server answers. The
		/// character after the root must be a backslash: with root "D:\Db1", "D:\Db1\x" matches and
		/// "D:\Db10\x" does not, and a path equal to the root also matches. Escape, seen through
		/// _IsEscapeKey, ends the search with no result.
		/// </summary>
		private bool GetFirstDatabaseCompatibleWithFolderPath(string realFolderPath, out string serverName, out string databaseName)
		{
			serverName = string.Empty;
			databaseName = string.Empty;
			bool bContinue = false;
			_IsEscapeKey = false;
			lblInfoDatabase.Invoke(new MethodInvoker(
					delegate()
					{
						lblInfoDatabase.Text = m_LanguageManager.GetResourceString(13) + Environment.NewLine +
											   m_LanguageManager.GetResourceString(15);
						lblInfoDatabase.Visible = true;
					}));

			foreach (var server in _SvrCredentialsList.ServerList)
			{
				// If the user has pressed the Esc key
				if (_IsEscapeKey)
					break;

				// Checks if it's a local server (localhost, 127.0.0.1)
				var bIsLocalServer = server.IsLocalSqlServer.HasValue;
				if (bIsLocalServer)
				{
					foreach (var dbInfo in server.DatabaseInfoList)
					{
						// If the user has pressed the Esc key
						if (_IsEscapeKey)
							break;

						// Checks all databases
						if (dbInfo.IsUserDatabase())
						{
							string dbRealRootPath = server.GetDatabaseRealRootPath(dbInfo.DatabaseName);
							bContinue = !string.IsNullOrEmpty(dbRealRootPath) && realFolderPath.ToLower().StartsWith(dbRealRootPath.ToLower());
							if (bContinue && (realFolderPath.Length > dbRealRootPath.Length))
								bContinue = realFolderPath[dbRealRootPath.Length] == '\\';
							if (bContinue)
								bContinue = server.IsAvailableServer(dbInfo.DatabaseName);
							if (bContinue)
							{
								serverName = server.ServerName;
								databaseName = dbInfo.DatabaseName;
								break;
							}
						}
						if (_IsEscapeKey)
							break;
					}
					if (bContinue)
						break;
				}
				if (_IsEscapeKey)
					break;
			}
			lblInfoDatabase.Invoke(new MethodInvoker(delegate() { lblInfoDatabase.Visible = false; }));
			_IsEscapeKey = false;
			return bContinue;
		}

		/// <summary>
		/// Escape is consumed only while the database info label is visible. It then sets the
		/// cancel flag and changes the label text instead of closing the dialog.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				if (lblInfoDatabase.Visible)
				{
					// Esc must cancel operation currently executed by SaveDialog
					_IsEscapeKey = true;
					lblInfoDatabase.Invoke(new MethodInvoker(delegate() { lblInfoDatabase.Text = m_LanguageManager.GetResourceString(14); }));
					return true;
				}
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion

        /// <summary>
        /// Ticking the box enables the version combo and maps its entry to V6_6 or V6_2; an entry
        /// with neither text leaves the version unchanged. Unticking restores Current.
        /// </summary>
        private void chkOldVersion_Click(object sender, EventArgs e)
        {
            if (chkOldVersion.Checked)
            {
                cbxCommon.Enabled = true;
                string selectedItem = (string)cbxCommon.Items[cbxCommon.SelectedIndex];
                if (selectedItem.Contains("6.6"))
                    _CommonVerSave = CommonVersion.V6_6;
                else if (selectedItem.Contains("6.2"))
                    _CommonVerSave = CommonVersion.V6_2;
            }
            else
            {
                cbxCommon.Enabled = false;
                _CommonVerSave = CommonVersion.Current;
            }
        }

        /// <summary>
        /// A selection change counts only while the combo is enabled, which happens when the
        /// old-version box is ticked.
        /// </summary>
        private void cbxCommon_SelChanged(object sender, EventArgs e)
        {
            if (cbxCommon.Enabled)
            {
                string selectedItem = (string)cbxCommon.Items[cbxCommon.SelectedIndex];
                if (selectedItem.Contains("6.6"))
                    _CommonVerSave = CommonVersion.V6_6;
                else if (selectedItem.Contains("6.2"))
                    _CommonVerSave = CommonVersion.V6_2;
            }
            else
            {
                _CommonVerSave = CommonVersion.Current;
            }
        }
		#region Windows Forms Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed disposal releases the components container.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveDialog));
			this.splitBrowser = new System.Windows.Forms.SplitContainer();
			this.explorerTreeView = new SaveAs.FrmExplorerTreeView();
			this.imlFolders = new System.Windows.Forms.ImageList(this.components);
			this.lstFiles = new System.Windows.Forms.ListView();
			this.colName = new System.Windows.Forms.ColumnHeader();
			this.colLastModified = new System.Windows.Forms.ColumnHeader();
			this.colType = new System.Windows.Forms.ColumnHeader();
			this.colSize = new System.Windows.Forms.ColumnHeader();
			this.imlFilesLargeIcons = new System.Windows.Forms.ImageList(this.components);
			this.imlFilesSmallIcons = new System.Windows.Forms.ImageList(this.components);
			this.lblPreview = new System.Windows.Forms.Label();
			this.lblCurrentFolder = new System.Windows.Forms.Label();
			this.txtCurrentFolder = new System.Windows.Forms.TextBox();
			this.tsMain = new System.Windows.Forms.ToolStrip();
			this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbNewFolder = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbRenameFolder = new System.Windows.Forms.ToolStripButton();
			this.tsddDetails = new System.Windows.Forms.ToolStripDropDownButton();
			this.largeIconToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.smallIconToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.detailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.listToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.tsddFilters = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbDeleteFolder = new System.Windows.Forms.ToolStripButton();
			this.txtFileName = new System.Windows.Forms.TextBox();
			this.lblFileName = new System.Windows.Forms.Label();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblInfoDatabase = new System.Windows.Forms.Label();
			this.cboServerType = new System.Windows.Forms.ComboBox();
			this.lblServerType = new System.Windows.Forms.Label();
			this.cmdDatabasesRefresh = new System.Windows.Forms.Button();
			this.cmdServersRefresh = new System.Windows.Forms.Button();
			this.lblDatabase = new System.Windows.Forms.Label();
			this.cboDatabaseName = new System.Windows.Forms.ComboBox();
			this.lblDatabaseName = new System.Windows.Forms.Label();
			this.cboServerName = new System.Windows.Forms.ComboBox();
			this.lblServerName = new System.Windows.Forms.Label();
			this.btnGoToFolder = new System.Windows.Forms.Button();
			this.pctPreview = new System.Windows.Forms.PictureBox();
			this.chkSaveInDatabase = new System.Windows.Forms.CheckBox();
			this.lblSaveInDatabase = new System.Windows.Forms.Label();
			this.lblOldVersion = new System.Windows.Forms.Label();
			this.chkOldVersion = new System.Windows.Forms.CheckBox();
			this.cbxCommon = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.splitBrowser)).BeginInit();
			this.splitBrowser.Panel1.SuspendLayout();
			this.splitBrowser.Panel2.SuspendLayout();
			this.splitBrowser.SuspendLayout();
			this.tsMain.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pctPreview)).BeginInit();
			this.SuspendLayout();
			// 
			// splitBrowser
			// 
			resources.ApplyResources(this.splitBrowser, "splitBrowser");
			this.splitBrowser.Name = "splitBrowser";
			// 
			// splitBrowser.Panel1
			// 
			this.splitBrowser.Panel1.Controls.Add(this.explorerTreeView);
			// 
			// splitBrowser.Panel2
			// 
			this.splitBrowser.Panel2.Controls.Add(this.lstFiles);
			// 
			// explorerTreeView
			// 
			resources.ApplyResources(this.explorerTreeView, "explorerTreeView");
			this.explorerTreeView.ImageList = this.imlFolders;
			this.explorerTreeView.IsStoppedLoading = false;
			this.explorerTreeView.Name = "explorerTreeView";
			this.explorerTreeView.NetworkNode = null;
			this.explorerTreeView.SelectedPath = "";
			this.explorerTreeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.explorerTreeView_AfterLabelEdit);
			this.explorerTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.explorerTreeView_AfterSelect);
			// 
			// imlFolders
			// 
			this.imlFolders.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlFolders.ImageStream")));
			this.imlFolders.TransparentColor = System.Drawing.Color.Transparent;
			this.imlFolders.Images.SetKeyName(0, "Desktop");
			this.imlFolders.Images.SetKeyName(1, "Drive");
			this.imlFolders.Images.SetKeyName(2, "Folder");
			this.imlFolders.Images.SetKeyName(3, "MyComputer");
			this.imlFolders.Images.SetKeyName(4, "Network");
			this.imlFolders.Images.SetKeyName(5, "GenericFile");
			// 
			// lstFiles
			// 
			this.lstFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colLastModified,
            this.colType,
            this.colSize});
			resources.ApplyResources(this.lstFiles, "lstFiles");
			this.lstFiles.LargeImageList = this.imlFilesLargeIcons;
			this.lstFiles.MultiSelect = false;
			this.lstFiles.Name = "lstFiles";
			this.lstFiles.SmallImageList = this.imlFilesSmallIcons;
			this.lstFiles.UseCompatibleStateImageBehavior = false;
			this.lstFiles.View = System.Windows.Forms.View.Details;
			this.lstFiles.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lstFiles_AfterLabelEdit);
			this.lstFiles.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lstFiles_ItemSelectionChanged);
			this.lstFiles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstFiles_KeyDown);
			// 
			// colName
			// 
			resources.ApplyResources(this.colName, "colName");
			// 
			// colLastModified
			// 
			resources.ApplyResources(this.colLastModified, "colLastModified");
			// 
			// colType
			// 
			resources.ApplyResources(this.colType, "colType");
			// 
			// colSize
			// 
			resources.ApplyResources(this.colSize, "colSize");
			// 
			// imlFilesLargeIcons
			// 
			this.imlFilesLargeIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlFilesLargeIcons.ImageStream")));
			this.imlFilesLargeIcons.TransparentColor = System.Drawing.Color.Transparent;
			this.imlFilesLargeIcons.Images.SetKeyName(0, "GenericFile");
			// 
			// imlFilesSmallIcons
			// 
			this.imlFilesSmallIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlFilesSmallIcons.ImageStream")));
			this.imlFilesSmallIcons.TransparentColor = System.Drawing.Color.Transparent;
			this.imlFilesSmallIcons.Images.SetKeyName(0, "GenericFile");
			// 
			// lblPreview
			// 
			resources.ApplyResources(this.lblPreview, "lblPreview");
			this.lblPreview.Name = "lblPreview";
			// 
			// lblCurrentFolder
			// 
			resources.ApplyResources(this.lblCurrentFolder, "lblCurrentFolder");
			this.lblCurrentFolder.Name = "lblCurrentFolder";
			// 
			// txtCurrentFolder
			// 
			resources.ApplyResources(this.txtCurrentFolder, "txtCurrentFolder");
			this.txtCurrentFolder.Name = "txtCurrentFolder";
			this.txtCurrentFolder.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCurrentFolder_KeyPress);
			this.txtCurrentFolder.Leave += new System.EventHandler(this.txtCurrentFolder_Leave);
			// 
			// tsMain
			// 
			resources.ApplyResources(this.tsMain, "tsMain");
			this.tsMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbRefresh,
            this.toolStripSeparator1,
            this.tsbNewFolder,
            this.toolStripSeparator2,
            this.tsbRenameFolder,
            this.tsddDetails,
            this.toolStripSeparator3,
            this.tsddFilters,
            this.toolStripSeparator4,
            this.tsbDeleteFolder});
			this.tsMain.Name = "tsMain";
			// 
			// tsbRefresh
			// 
			this.tsbRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbRefresh.Image = global::SaveAs.Properties.Resources.Refresh16;
			resources.ApplyResources(this.tsbRefresh, "tsbRefresh");
			this.tsbRefresh.Name = "tsbRefresh";
			this.tsbRefresh.Click += new System.EventHandler(this.tsbRefresh_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// tsbNewFolder
			// 
			this.tsbNewFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			resources.ApplyResources(this.tsbNewFolder, "tsbNewFolder");
			this.tsbNewFolder.Name = "tsbNewFolder";
			this.tsbNewFolder.Click += new System.EventHandler(this.tsbNewFolder_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// tsbRenameFolder
			// 
			this.tsbRenameFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			resources.ApplyResources(this.tsbRenameFolder, "tsbRenameFolder");
			this.tsbRenameFolder.Name = "tsbRenameFolder";
			this.tsbRenameFolder.Click += new System.EventHandler(this.tsbRenameFolder_Click);
			// 
			// tsddDetails
			// 
			this.tsddDetails.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tsddDetails.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.largeIconToolStripMenuItem,
            this.smallIconToolStripMenuItem,
            this.detailsToolStripMenuItem,
            this.listToolStripMenuItem,
            this.tileToolStripMenuItem});
			this.tsddDetails.Image = global::SaveAs.Properties.Resources.Details16;
			resources.ApplyResources(this.tsddDetails, "tsddDetails");
			this.tsddDetails.Name = "tsddDetails";
			// 
			// largeIconToolStripMenuItem
			// 
			this.largeIconToolStripMenuItem.Image = global::SaveAs.Properties.Resources.LargeIcons16;
			this.largeIconToolStripMenuItem.Name = "largeIconToolStripMenuItem";
			resources.ApplyResources(this.largeIconToolStripMenuItem, "largeIconToolStripMenuItem");
			this.largeIconToolStripMenuItem.Click += new System.EventHandler(this.largeIconToolStripMenuItem_Click);
			// 
			// smallIconToolStripMenuItem
			// 
			this.smallIconToolStripMenuItem.Image = global::SaveAs.Properties.Resources.SmallIcons16;
			this.smallIconToolStripMenuItem.Name = "smallIconToolStripMenuItem";
			resources.ApplyResources(this.smallIconToolStripMenuItem, "smallIconToolStripMenuItem");
			this.smallIconToolStripMenuItem.Click += new System.EventHandler(this.smallIconToolStripMenuItem_Click);
			// 
			// detailsToolStripMenuItem
			// 
			this.detailsToolStripMenuItem.Image = global::SaveAs.Properties.Resources.Details16;
			this.detailsToolStripMenuItem.Name = "detailsToolStripMenuItem";
			resources.ApplyResources(this.detailsToolStripMenuItem, "detailsToolStripMenuItem");
			this.detailsToolStripMenuItem.Click += new System.EventHandler(this.detailsToolStripMenuItem_Click);
			// 
			// listToolStripMenuItem
			// 
			this.listToolStripMenuItem.Image = global::SaveAs.Properties.Resources.List16;
			this.listToolStripMenuItem.Name = "listToolStripMenuItem";
			resources.ApplyResources(this.listToolStripMenuItem, "listToolStripMenuItem");
			this.listToolStripMenuItem.Click += new System.EventHandler(this.listToolStripMenuItem_Click);
			// 
			// tileToolStripMenuItem
			// 
			this.tileToolStripMenuItem.Image = global::SaveAs.Properties.Resources.Tile16;
			this.tileToolStripMenuItem.Name = "tileToolStripMenuItem";
			resources.ApplyResources(this.tileToolStripMenuItem, "tileToolStripMenuItem");
			this.tileToolStripMenuItem.Click += new System.EventHandler(this.tileToolStripMenuItem_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// tsddFilters
			// 
			this.tsddFilters.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.tsddFilters.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsddFilters.Image = global::SaveAs.Properties.Resources.GenericFile16;
			resources.ApplyResources(this.tsddFilters, "tsddFilters");
			this.tsddFilters.Name = "tsddFilters";
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			// 
			// tsbDeleteFolder
			// 
			this.tsbDeleteFolder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			resources.ApplyResources(this.tsbDeleteFolder, "tsbDeleteFolder");
			this.tsbDeleteFolder.Name = "tsbDeleteFolder";
			this.tsbDeleteFolder.Click += new System.EventHandler(this.tsbDeleteFolder_Click);
			// 
			// txtFileName
			// 
			resources.ApplyResources(this.txtFileName, "txtFileName");
			this.txtFileName.Name = "txtFileName";
			// 
			// lblFileName
			// 
			resources.ApplyResources(this.lblFileName, "lblFileName");
			this.lblFileName.Name = "lblFileName";
			// 
			// btnSave
			// 
			resources.ApplyResources(this.btnSave, "btnSave");
			this.btnSave.Name = "btnSave";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// panel1
			// 
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.lblInfoDatabase);
			this.panel1.Controls.Add(this.cboServerType);
			this.panel1.Controls.Add(this.lblServerType);
			this.panel1.Controls.Add(this.cmdDatabasesRefresh);
			this.panel1.Controls.Add(this.cmdServersRefresh);
			this.panel1.Controls.Add(this.lblDatabase);
			this.panel1.Controls.Add(this.cboDatabaseName);
			this.panel1.Controls.Add(this.lblDatabaseName);
			this.panel1.Controls.Add(this.cboServerName);
			this.panel1.Controls.Add(this.lblServerName);
			this.panel1.Name = "panel1";
			// 
			// lblInfoDatabase
			// 
			resources.ApplyResources(this.lblInfoDatabase, "lblInfoDatabase");
			this.lblInfoDatabase.ForeColor = System.Drawing.Color.Red;
			this.lblInfoDatabase.Name = "lblInfoDatabase";
			// 
			// cboServerType
			// 
			this.cboServerType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboServerType.FormattingEnabled = true;
			resources.ApplyResources(this.cboServerType, "cboServerType");
			this.cboServerType.Name = "cboServerType";
			this.cboServerType.SelectedIndexChanged += new System.EventHandler(this.cboServerType_SelectedIndexChanged);
			// 
			// lblServerType
			// 
			resources.ApplyResources(this.lblServerType, "lblServerType");
			this.lblServerType.Name = "lblServerType";
			// 
			// cmdDatabasesRefresh
			// 
			resources.ApplyResources(this.cmdDatabasesRefresh, "cmdDatabasesRefresh");
			this.cmdDatabasesRefresh.Name = "cmdDatabasesRefresh";
			this.cmdDatabasesRefresh.UseVisualStyleBackColor = true;
			this.cmdDatabasesRefresh.Click += new System.EventHandler(this.cmdDatabasesRefresh_Click);
			// 
			// cmdServersRefresh
			// 
			resources.ApplyResources(this.cmdServersRefresh, "cmdServersRefresh");
			this.cmdServersRefresh.Name = "cmdServersRefresh";
			this.cmdServersRefresh.UseVisualStyleBackColor = true;
			this.cmdServersRefresh.Click += new System.EventHandler(this.cmdServersRefresh_Click);
			// 
			// lblDatabase
			// 
			resources.ApplyResources(this.lblDatabase, "lblDatabase");
			this.lblDatabase.Name = "lblDatabase";
			// 
			// cboDatabaseName
			// 
			this.cboDatabaseName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboDatabaseName.FormattingEnabled = true;
			resources.ApplyResources(this.cboDatabaseName, "cboDatabaseName");
			this.cboDatabaseName.Name = "cboDatabaseName";
			// 
			// lblDatabaseName
			// 
			resources.ApplyResources(this.lblDatabaseName, "lblDatabaseName");
			this.lblDatabaseName.Name = "lblDatabaseName";
			// 
			// cboServerName
			// 
			this.cboServerName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboServerName.FormattingEnabled = true;
			resources.ApplyResources(this.cboServerName, "cboServerName");
			this.cboServerName.Name = "cboServerName";
			// 
			// lblServerName
			// 
			resources.ApplyResources(this.lblServerName, "lblServerName");
			this.lblServerName.Name = "lblServerName";
			// 
			// btnGoToFolder
			// 
			resources.ApplyResources(this.btnGoToFolder, "btnGoToFolder");
			this.btnGoToFolder.Image = global::SaveAs.Properties.Resources.Goto16;
			this.btnGoToFolder.Name = "btnGoToFolder";
			this.btnGoToFolder.UseVisualStyleBackColor = true;
			this.btnGoToFolder.Click += new System.EventHandler(this.btnGoToFolder_Click);
			// 
			// pctPreview
			// 
			resources.ApplyResources(this.pctPreview, "pctPreview");
			this.pctPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pctPreview.Name = "pctPreview";
			this.pctPreview.TabStop = false;
			// 
			// chkSaveInDatabase
			// 
			resources.ApplyResources(this.chkSaveInDatabase, "chkSaveInDatabase");
			this.chkSaveInDatabase.Name = "chkSaveInDatabase";
			this.chkSaveInDatabase.UseVisualStyleBackColor = true;
			// 
			// lblSaveInDatabase
			// 
			resources.ApplyResources(this.lblSaveInDatabase, "lblSaveInDatabase");
			this.lblSaveInDatabase.Name = "lblSaveInDatabase";
			// 
			// lblOldVersion
			// 
			resources.ApplyResources(this.lblOldVersion, "lblOldVersion");
			this.lblOldVersion.Name = "lblOldVersion";
			// 
			// chkOldVersion
			// 
			resources.ApplyResources(this.chkOldVersion, "chkOldVersion");
			this.chkOldVersion.Name = "chkOldVersion";
			this.chkOldVersion.UseVisualStyleBackColor = true;
			this.chkOldVersion.Click += new System.EventHandler(this.chkOldVersion_Click);
			// 
			// cbxCommon
			// 
			resources.ApplyResources(this.cbxCommon, "cbxCommon");
			this.cbxCommon.FormattingEnabled = true;
			this.cbxCommon.Name = "cbxCommon";
			this.cbxCommon.SelectedIndexChanged += new System.EventHandler(this.cbxCommon_SelChanged);
			// 
			// SaveDialog
			// 
			this.AcceptButton = this.btnSave;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cbxCommon);
			this.Controls.Add(this.lblOldVersion);
			this.Controls.Add(this.chkOldVersion);
			this.Controls.Add(this.lblSaveInDatabase);
			this.Controls.Add(this.chkSaveInDatabase);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnGoToFolder);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.txtFileName);
			this.Controls.Add(this.lblFileName);
			this.Controls.Add(this.tsMain);
			this.Controls.Add(this.txtCurrentFolder);
			this.Controls.Add(this.lblCurrentFolder);
			this.Controls.Add(this.lblPreview);
			this.Controls.Add(this.pctPreview);
			this.Controls.Add(this.splitBrowser);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SaveDialog";
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SaveDialog_FormClosing);
			this.Load += new System.EventHandler(this.SaveDialog_Load);
			this.splitBrowser.Panel1.ResumeLayout(false);
			this.splitBrowser.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitBrowser)).EndInit();
			this.splitBrowser.ResumeLayout(false);
			this.tsMain.ResumeLayout(false);
			this.tsMain.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pctPreview)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Constants

		/// <summary>
		/// Passed with the resource manager to LanguageManager in InitializeLanguage.
		/// </summary>
		private const int SAVEASDLG_CLASS_BASE_RESOURCE = 100;

		#endregion

		#region Attributes

		private LanguageManager m_LanguageManager;
		private Archive_SelriRa.ServerCredentialsList _SvrCredentialsList;
		private Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE _ServerType;
		private bool _IsSavingInDatabase;
		private bool _IsScanningNetwork;
		private EmbroideryRequest.EmbrRequest _EmbReq;
		private bool _DatabaseOptEnabled;
		/// <summary>
		/// The stop flags are volatile because the UI thread writes them while worker threads poll
		/// them.
		/// </summary>
		private volatile bool _IsStoppedDatabasesThread;
		private Thread _DatabasesListThread;
		private volatile bool _IsStoppedFoldersThread;
		private Thread _FoldersListThread;
		private volatile bool _ShouldStopFilesListThread;
		private Thread _FilesListThread;
		/// <summary>
		/// Starts as Current and changes only through the old-version controls or the property
		/// setter.
		/// </summary>
		private CommonVersion _CommonVerSave;
        private List<string> _CommonVerList;
		/// <summary>
		/// Set by ProcessCmdKey and polled by GetFirstDatabaseCompatibleWithFolderPath, which
		/// clears it before and after its search.
		/// </summary>
		private bool _IsEscapeKey;
		private IContainer components;
		private SplitContainer splitBrowser;
		private ImageList imlFilesLargeIcons;
		private FrmExplorerTreeView explorerTreeView;
		private ImageList imlFolders;
		private PictureBox pctPreview;
		private Label lblPreview;
		private ListView lstFiles;
		private ColumnHeader colName;
		private ColumnHeader colType;
		private ColumnHeader colLastModified;
		private Label lblCurrentFolder;
		private TextBox txtCurrentFolder;
		private ToolStrip tsMain;
		private ToolStripButton tsbNewFolder;
		private ToolStripDropDownButton tsddDetails;
		private TextBox txtFileName;
		private Label lblFileName;
		private Button btnSave;
		private Button btnCancel;
		private ColumnHeader colSize;
		private ToolStripMenuItem largeIconToolStripMenuItem;
		private ToolStripMenuItem smallIconToolStripMenuItem;
		private ToolStripMenuItem detailsToolStripMenuItem;
		private ToolStripMenuItem listToolStripMenuItem;
		private ToolStripMenuItem tileToolStripMenuItem;
		private ImageList imlFilesSmallIcons;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton tsbRefresh;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton tsbRenameFolder;
		private ToolStripDropDownButton tsddFilters;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripButton tsbDeleteFolder;
		private Button btnGoToFolder;
		private Panel panel1;
		private ComboBox cboDatabaseName;
		private Label lblDatabaseName;
		private ComboBox cboServerName;
		private Label lblServerName;
		private Label lblDatabase;
		private Button cmdDatabasesRefresh;
		private Button cmdServersRefresh;
		private CheckBox chkSaveInDatabase;
		private ToolStripSeparator toolStripSeparator4;
		private Label lblSaveInDatabase;
		private ComboBox cboServerType;
		private Label lblServerType;
		private Label lblOldVersion;
        private CheckBox chkOldVersion;
        private ComboBox cbxCommon;

        #endregion

        /// <summary>
        /// Shown while database work is running, and its visibility decides whether Escape is
        /// treated as a cancel.
        /// </summary>
        private Label lblInfoDatabase;
    }

}
