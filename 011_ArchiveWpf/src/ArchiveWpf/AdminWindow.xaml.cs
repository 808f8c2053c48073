/*
 * Drives an administration window for two kinds of database server, SQL Server and MySQL, whose
 * entries live in a shared ServerCredentialsList that tracks a current server and, for that
 * server, a current database. Radio buttons pick the server kind, the server combo box lists the
 * stored servers of that kind, and choosing one fills the database combo box from stored entries
 * or, when none are stored, from the network. Button handlers then create or drop databases,
 * create, drop, enable, disable or re-password logins, and edit a database's folder settings. Each
 * handler branches on the current server's type to a SQL Server or MySQL helper that opens its own
 * connection from the stored credentials. Outcomes go to a status label that plays a success or
 * failure storyboard, and slow steps show a waiting window that is painted before the blocking
 * work starts.
 */
using Archive_SelriRa;
using ArchiveWpf.MySql;
using ArchiveWpf.SqlServer;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using MySql.Data.MySqlClient;
using BellarioMultiLanguages;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using WpfControls;

namespace ArchiveWpf
{
	/// <summary>
	/// Interaction logic for AdminWindow.xaml
	/// </summary>
	public partial class AdminWindow : Window
	{
		/// <summary>
		/// Holds every known server together with which one is current and which of its databases
		/// is current; nearly every handler reads or changes this shared state, and
		/// btnNewServer_Click replaces it with a copy of the list edited in the new-server dialog.
		/// </summary>
		private ServerCredentialsList _SvrCredentialsList;

		/// <summary>
		/// Supplies every localized text in this window, looked up by keys such as
		/// AdminWindow_Warning, and is built over this window's own resource dictionary.
		/// </summary>
		private LanguageManager _LanguageManager;

		#region Public Properties
		/// <summary>
		/// Exposes the live list: the getter returns the field itself, so changes made through it
		/// are seen here, and the setter swaps the list without reloading either combo box or
		/// updating the controls.
		/// </summary>
		public ServerCredentialsList SvrCredentialsList
		{
			get { return _SvrCredentialsList; }
			set { _SvrCredentialsList = value; }
		}
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="AdminWindow"/> class.
		/// </summary>
		public AdminWindow()
		{
			InitializeComponent();

			// The language manager is given this.Resources only after InitializeComponent has
			// loaded the XAML, so the resources it reads are in place.
			_LanguageManager = new LanguageManager(this.Resources);

			_SvrCredentialsList = new ServerCredentialsList();
			// With no list passed in, the servers are read from the data file;
			// SaveServersToDataFile calls elsewhere in this window write it back after refreshes,
			// deletions and folder changes.
			_SvrCredentialsList.LoadServersFromDataFile();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AdminWindow"/> class.
		/// </summary>
		/// <param name="svrCredentialsList">The SVR credentials list.</param>
		public AdminWindow(ServerCredentialsList svrCredentialsList)
		{
			InitializeComponent();

			_LanguageManager = new LanguageManager(this.Resources);

			// The window works on a list built by the copy constructor rather than on the caller's
			// instance, so callers that want the changes made here read them back through
			// SvrCredentialsList.
			_SvrCredentialsList = new ServerCredentialsList(svrCredentialsList);
		}
		#endregion

		#region Window

		/// <summary>
		/// Handles the 'Loaded' event of the Window control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
		}

		/// <summary>
		/// Handles the ContentRendered event of the Window control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void Window_ContentRendered(object sender, EventArgs e)
		{
			// Invoke is called on the UI thread, so UpdateCursor runs at once; the matching call
			// at the end passes "null", which falls to UpdateCursor's default case and clears the
			// cursor.
			this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "Waiting");

			// The radio button for the current server's type is checked first; with no current
			// server, or any type other than MySQL, SQL Server is checked.
			ServerCredentials currSvr = _SvrCredentialsList.GetCurrentServer();
			if (currSvr != null)
			{
				if (currSvr.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL)
				{
					rbMySqlType.IsChecked = true;
				}
				else
				{
					rbSqlServerType.IsChecked = true;
				}
			}
			else
			{
				rbSqlServerType.IsChecked = true;
			}

			// The Checked handlers are attached only after the initial check, so that check
			// reaches no handler through these subscriptions and the server list is loaded once,
			// by the call below.
			rbSqlServerType.Checked += new RoutedEventHandler(rbSqlServerType_Checked);
			rbMySqlType.Checked += new RoutedEventHandler(rbMySqlType_Checked);

			// Fills the server combo box for the checked type and then selects the current server
			// in it; that selection change is what cboServerName_SelectionChanged reacts to by
			// loading the databases.
			LoadServersListFromProperties();
			LoadComboBoxCurrentServer();

			this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "null");
		}

		/// <summary>
		/// Handles the SelectionChanged event of the cboServerName control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
		private void cboServerName_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// The waiting text is two localized lines joined by the platform newline.
			string waitText = _LanguageManager.GetStringResource("AdminWindow_PleaseWait") +
							  System.Environment.NewLine +
							  _LanguageManager.GetStringResource("AdminWindow_OperationSeveralSeconds");

			// The waiting window is shown without blocking, and Refresh lets the dispatcher reach
			// idle so the window is painted before the synchronous loading below holds the UI
			// thread.
			WaitingWindow wc = new WaitingWindow(waitText);
			wc.Owner = this;
			wc.Show();

			Refresh(wc);

			try
			{
				// Reset the current server before to modify the selected item
				_SvrCredentialsList.ResetCurrentServer();

				// With no selection, index -1 as right after the combo box is cleared, the current
				// server stays reset, so the loads below find no current server and the database
				// list stays empty.
				int selIdx = cboServerName.SelectedIndex;
				if (selIdx >= 0)
				{
					// The combo box holds plain server-name strings, so the selected item's text
					// is the name looked up in the stored list.
					string selServerName = cboServerName.Items[selIdx].ToString();
					_SvrCredentialsList.SetCurrentServer(selServerName);
				}

				// Stored database entries take precedence; only when the current server has none
				// stored is the network queried, which may open an admin login dialog through
				// LoadDatabasesListFromNetwork.
				int dbCount = LoadDatabasesListFromProperties();
				if (dbCount == 0)
				{
					dbCount = LoadDatabasesListFromNetwork();
				}

				// Reselects the current database if it is in the refreshed combo box; otherwise
				// the drop-down opens, or a no-database message appears when the list is empty.
				LoadComboBoxCurrentDatabase();
			}
			catch (Exception) { }

			// The login grid shows the previous database's logins, so it is emptied on every
			// server change.
			this.grdLoginList.Children.Clear();
			this.SetControlsEnabledProperties();

			wc.Hide();
			wc = null;
		}

		/// <summary>
		/// Handles the SelectionChanged event of the cboDatabaseName control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
		private void cboDatabaseName_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				// A negative index, as right after the combo box is cleared, skips the comparison
				// but the settings text boxes are still reloaded below.
				int selIdx = cboDatabaseName.SelectedIndex;
				if (selIdx >= 0)
				{
					string currDbName = string.Empty;
					DatabaseInfo currDb = _SvrCredentialsList.GetCurrentDatabase();
					if (currDb != null)
					{
						currDbName = currDb.DatabaseName;
					}

					string selDbName = cboDatabaseName.Items[selIdx].ToString();
					// The current database is changed only when the selected name differs
					// case-insensitively, e.g. current "Sales" and selected "sales" leaves it as
					// it is.
					if (string.Compare(currDbName, selDbName, true) != 0)
					{
						_SvrCredentialsList.SetCurrentDatabase(selDbName);
					}
				}

				// Shows the current database's computer name and folder paths in the text boxes,
				// or blanks all three when no database is current.
				LoadDatabaseSettings();
			}
			catch (Exception) { }

			this.SetControlsEnabledProperties();
		}

		/// <summary>
		/// Handles the Click event of the btnServerRefresh control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void btnServerRefresh_Click(object sender, RoutedEventArgs e)
		{
			// Open drop-downs are closed so they do not stay over the waiting window while both
			// lists are rebuilt.
			cboServerName.IsDropDownOpen = false;
			cboDatabaseName.IsDropDownOpen = false;

			string waitText = _LanguageManager.GetStringResource("AdminWindow_PleaseWait") +
							  System.Environment.NewLine +
							  _LanguageManager.GetStringResource("AdminWindow_OperationSeveralSeconds");

			WaitingWindow wc = new WaitingWindow(waitText);
			wc.Owner = this;
			wc.Show();

			Refresh(wc);

			// The button's own waiting state is set after the waiting window is painted and
			// cleared after the work, whether or not it threw.
			btnServerRefresh.IsWaiting = true;

			try
			{
				// Load Server to the CURRENT SERVER List
				LoadServersListFromNetwork();
				// Reselects the current server if the refreshed list still contains it; otherwise
				// the drop-down opens so a server can be chosen.
				LoadComboBoxCurrentServer();

				// Load Databases to the CURRENT SERVER NAME
				LoadDatabasesListFromNetwork();
				// Selects the current database among the freshly queried names, or opens the
				// drop-down when it is missing.
				LoadComboBoxCurrentDatabase();

				// The refreshed list is written to the data file only when every step above
				// finished without throwing; on an exception the cursor is cleared and nothing is
				// saved.
				_SvrCredentialsList.SaveServersToDataFile();
			}
			catch (Exception)
			{
				this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "null");
			}

			btnServerRefresh.IsWaiting = false;

			wc.Hide();
			wc = null;
		}

		/// <summary>
		/// Handles the Click event of the btnDatabaseRefresh control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void btnDatabaseRefresh_Click(object sender, RoutedEventArgs e)
		{
			cboServerName.IsDropDownOpen = false;
			cboDatabaseName.IsDropDownOpen = false;

			string waitText = _LanguageManager.GetStringResource("AdminWindow_PleaseWait") +
							  System.Environment.NewLine +
							  _LanguageManager.GetStringResource("AdminWindow_OperationSeveralSeconds");

			WaitingWindow wc = new WaitingWindow(waitText);
			wc.Owner = this;
			wc.Show();

			Refresh(wc);

			// Unlike the server refresh, this handler leaves the server list alone and only
			// reloads the databases of the current server.
			btnDatabaseRefresh.IsWaiting = true;

			try
			{
				// Load the admin login of the CURRENT SERVER
				bool isLoggedOrLoaded = LoadAdminConnectionData();
				// The network query runs only after a working admin login exists; if the login
				// dialog is cancelled or its credentials fail, the combo box is still reselected
				// below from whatever it holds.
				if (isLoggedOrLoaded)
				{
					// Load Databases to the CURRENT SERVER NAME
					LoadDatabasesListFromNetwork();
				}
			}
			catch (Exception)
			{
				this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "null");
			}

			btnDatabaseRefresh.IsWaiting = false;

			// Runs after the try block, so the database combo box is reselected even when the
			// refresh threw.
			LoadComboBoxCurrentDatabase();

			wc.Hide();
			wc = null;
		}

		/// <summary>
		/// Handles the Click event of the btnCreateNewDatabase control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void btnCreateNewDatabase_Click(object sender, RoutedEventArgs e)
		{
			// Database creation is a chain of steps sharing one flag, IsCorrect, with ErrorMsg
			// holding the text of the first failure: name input, folder wizard, current server
			// check, engine-specific creation, making it current, and an optional import; each
			// later step runs only while the flag is still true.
			btnCreateNewDatabase.IsWaiting = true;

			bool IsCorrect = true;
			string ErrorMsg = string.Empty;
			// Starts as empty wizard data and is replaced by a copy of the wizard's data only when
			// the wizard finishes, so the later steps read computer name, paths and edit type from
			// that copy.
			WizardDatabaseFolderData Wizard = new WizardDatabaseFolderData();

			// The server name is read before any dialog opens and is passed to the wizard.
			string svrName = _SvrCredentialsList.GetCurrentServerName();
			string newDbName = string.Empty;
			try
			{
				// Input BOX an modal dialog, Create a window for taking input from user
				InputBox InBox = new InputBox();
				// Setting various properties of InBox
				InBox.WindowTitle = _LanguageManager.GetStringResource("AdminWindow_NewDatabaseTitle");
				InBox.Owner = this;
				InBox.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
				InBox.ShowDialog();
				// get New Database Name
				newDbName = InBox.ReturnValue;
				InBox = null;
				// A null or empty return value from the input box stops the chain here with the
				// wrong-database-name message.
				IsCorrect = (newDbName != null) && !string.IsNullOrEmpty(newDbName);
				if (!IsCorrect)
				{
					ErrorMsg = _LanguageManager.GetStringResource("AdminWindow_WrongDatabaseName");
				}

				if (IsCorrect)
				{
					// Wizard Show ...
					WizardDatabaseFolderData wzData = new WizardDatabaseFolderData();
					// The wizard opens in create mode for the entered name; its data may come back
					// with another edit type, and Import is the type that triggers the archive
					// import further down.
					wzData.EditType = WizardEditType.Create;
					wzData.ServerName = svrName;
					wzData.DatabaseName = newDbName;

					// WIZARD DATABASE FOLDER
					WizardDatabaseFolderWindow wdfWnd = new WizardDatabaseFolderWindow(wzData);
					wdfWnd.Owner = this;
					wdfWnd.WindowStartupLocation = WindowStartupLocation.CenterScreen;
					wdfWnd.ShowDialog();
					// Only the Finished state continues; any other state ends the chain with the
					// operation-cancelled message.
					IsCorrect = wdfWnd.WizardData.WizardState == WizardResult.Finished;
					if (IsCorrect)
					{
						Wizard = new WizardDatabaseFolderData(wdfWnd.WizardData);
					}
					if (!IsCorrect)
					{
						ErrorMsg = _LanguageManager.GetStringResource("AdminWindow_OperationCancelled");
					}
					wzData = null;
					wdfWnd = null;
				}

				if (IsCorrect)
				{
					string waitText = _LanguageManager.GetStringResource("AdminWindow_PleaseWait") +
									  System.Environment.NewLine +
									  _LanguageManager.GetStringResource("AdminWindow_OperationSeveralSeconds");

					// This waiting window exists only in the branch where the wizard finished, and
					// it is hidden at the end of the same branch.
					WaitingWindow wc = new WaitingWindow(waitText);
					wc.Owner = this;
					wc.Show();

					Refresh(wc);

					ServerCredentials currSvr = _SvrCredentialsList.GetCurrentServer();
					// The previously current database is captured before creation so a failed
					// import can make it current again.
					DatabaseInfo currDb = _SvrCredentialsList.GetCurrentDatabase();
					DatabaseInfo newDb = null;

					IsCorrect = currSvr != null;
					if (!IsCorrect)
					{
						ErrorMsg = _LanguageManager.GetStringResource("AdminWindow_ServerNotAvailable");
					}

					if (IsCorrect)
					{
						try
						{
							// The creation helper is chosen by server type; any type that is
							// neither SQL Server nor MySQL counts as a failed creation.
							if (currSvr.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
							{
								IsCorrect = CreateNewSqlServerDatabase(currSvr, Wizard.ComputerName, newDbName, Wizard.LocalPath, Wizard.RemotePath);
							}
							else if (currSvr.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL)
							{
								IsCorrect = CreateNewMySqlDatabase(currSvr, Wizard.ComputerName, newDbName, Wizard.LocalPath, Wizard.RemotePath);
							}
							else
							{
								IsCorrect = false;
							}

							if (!IsCorrect)
							{
								ErrorMsg = _LanguageManager.GetStringResource("AdminWindow_ErrorDatabaseCreation");
							}

							if (IsCorrect)
							{
								// Aggiungere il nuovo Database alla Lista dei Database del Server corrente
								newDb = new DatabaseInfo(Wizard.ComputerName, newDbName, Wizard.LocalPath, Wizard.RemotePath, false);
								currSvr.DatabaseInfoList.Add(newDb);

								// Setta come corrente il nuovo database appena creato
								IsCorrect = _SvrCredentialsList.SetCurrentDatabase(newDbName);

								if (!IsCorrect)
								{
									ErrorMsg = _LanguageManager.GetStringResource("AdminWindow_ErrorSetCurrentDatabase");
								}
							}
						}
						catch (Exception)
						{
							IsCorrect = false;
							// The "General" prefix marks a creation that threw, as opposed to a
							// helper that returned false.
							ErrorMsg = "General " + _LanguageManager.GetStringResource("AdminWindow_ErrorDatabaseCreation");
						}
					}

					// Only if the database is just created then import data
					if (IsCorrect && Wizard.EditType == WizardEditType.Import)
					{
						// The import gets the current server and the language manager; when it
						// fails, the steps below undo the creation in order: restore or clear the
						// current database, drop the new database on the server, then remove its
						// stored entry.
						IsCorrect = Wizard.ImportArchiveMdb(currSvr, _LanguageManager);
						if (!IsCorrect)
						{
							ErrorMsg = _LanguageManager.GetStringResource("AdminWindow_ErrorArchiveImport");

							// Reinstate previous database
							if (currDb != null)
							{
								// The database that was current before creation becomes current
								// again; when there was none, the server's current database is
								// cleared.
								_SvrCredentialsList.SetCurrentDatabase(currDb.DatabaseName);
							}
							else
							{
								// Remove current database
								currSvr.SetNullCurrentDatabase();
							}

							// Delete Database
							bool isFoundDel = false;
							try
							{
								if (currSvr.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
								{
									this.DeleteSqlServerDatabase(currSvr, newDbName, ref isFoundDel);
								}
								else if (currSvr.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL)
								{
									this.DeleteMySqlDatabase(currSvr, newDbName, ref isFoundDel);
								}
							}
							catch (Exception ex)
							{
								ErrorMsg += (System.Environment.NewLine + _LanguageManager.GetStringResource("AdminWindow_ErrorDeleteDatabase") + ": " + ex.Message);
							}

							// Remove new database
							if (newDb != null)
							{
								// The stored entry is removed last, after the server-side drop has
								// been attempted, whatever that attempt returned.
								currSvr.DatabaseInfoList.Remove(newDb);
							}
						}
					}

					// Only once the newDatabase is setted like current new database is reloaded
					//	1. remove all database loaded
					//	2. load all database from property - loadDatabasesListFromProperties
					//	3. select the current database - loadComboBoxCurrentDatabase
					if (IsCorrect)
					{
						// The combo box is rebuilt from the stored entries, which now include the
						// new database, and the new name is then selected, so the combo box and
						// the current database agree.
						this.LoadDatabasesListFromProperties();
						this.LoadComboBoxCurrentDatabase(newDbName);
					}

					wc.Hide();
					wc = null;
				}
			}
			catch (Exception ex)
			{
				// An exception from any step not caught more locally, such as a dialog or wizard
				// error, clears the cursor and reports the exception text.
				this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "null");

				IsCorrect = false;
				ErrorMsg = ex.Message;
			}

			// The status line is written on every path; when the input box returned nothing the
			// name part is left out of the message.
			ShowStatusMessage("Create New Database", newDbName, IsCorrect);

			btnCreateNewDatabase.IsWaiting = false;
			if (!IsCorrect)
			{
				// Every failed step, including a cancelled wizard, ends with this error box, shown
				// after the button has stopped waiting.
				MessageBox.Show(ErrorMsg, _LanguageManager.GetStringResource("AdminWindow_Warning"), MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		/// <summary>
		/// Handles the Click event of the btnDeleteDatabase control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void btnDeleteDatabase_Click(object sender, RoutedEventArgs e)
		{
			// Deletion asks for confirmation, drops the database on its server, and removes its
			// stored entry; when the drop fails or the database is not found, the user is asked
			// whether to remove the entry anyway.
			btnDeleteDatabase.IsWaiting = true;

			ServerCredentials.DATABASE_ERRORS error = ServerCredentials.DATABASE_ERRORS.NO_ERROR;
			string delDbName = string.Empty;

			DatabaseInfo currDb = _SvrCredentialsList.GetCurrentDatabase();
			// With no current database nothing happens beyond toggling the button's waiting state,
			// and no status is written.
			bool IsCorrect = currDb != null;
			if (IsCorrect)
			{
				delDbName = currDb.DatabaseName;

				// When the stored data fails the list's consistency check, the same confirmation
				// is offered with the returned error code appended, so an inconsistent entry can
				// still be deleted.
				IsCorrect = _SvrCredentialsList.IsCorrectCurrentDatabaseData(out error);
				if (IsCorrect)
				{
					// The confirmation defaults to No, so only an explicit Yes continues.
					var confirmResult = MessageBox.Show(_LanguageManager.GetStringResource("AdminWindow_DeleteDatabaseWarning") + " '" + delDbName + "'?",
														_LanguageManager.GetStringResource("AdminWindow_Warning"),
														MessageBoxButton.YesNo,
														MessageBoxImage.Warning,
														MessageBoxResult.No);
					IsCorrect = confirmResult == MessageBoxResult.Yes;
				}
				else
				{
					var confirmResult = MessageBox.Show(_LanguageManager.GetStringResource("AdminWindow_DeleteDatabaseWarning") +
														" '" + delDbName + "'?" +
														System.Environment.NewLine +
														"Error Code: " + error.ToString(),
														_LanguageManager.GetStringResource("AdminWindow_Warning"),
														MessageBoxButton.YesNo,
														MessageBoxImage.Warning,
														MessageBoxResult.No);

					IsCorrect = confirmResult == MessageBoxResult.Yes;
				}
			}

			if (IsCorrect)
			{
				ServerCredentials currSvr = _SvrCredentialsList.GetCurrentServer();
				// The current database is cleared before the drop, so from here on the database
				// being deleted is no longer current, whatever the outcome.
				currSvr.SetNullCurrentDatabase();

				bool isFound = false;
				try
				{
					if (currSvr.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
					{
						IsCorrect = this.DeleteSqlServerDatabase(currSvr, delDbName, ref isFound);
					}
					else if (currSvr.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL)
					{
						IsCorrect = this.DeleteMySqlDatabase(currSvr, delDbName, ref isFound);
					}
					else
					{
						IsCorrect = false;
					}
				}
				catch (Exception)
				{
					IsCorrect = false;
				}

				// isFound is false both when the database does not exist and when the existence
				// check threw, and either case leads to the remove-from-list question; a found
				// database whose drop failed gets its own question with the delete-error text.
				if (!isFound)
				{
					var confirmResult = MessageBox.Show("Database '" + delDbName + "' " + _LanguageManager.GetStringResource("AdminWindow_DatabaseNotFound") +
														System.Environment.NewLine +
														_LanguageManager.GetStringResource("AdminWindow_RemoveFromDatabasesListQuest"),
														_LanguageManager.GetStringResource("AdminWindow_Warning"),
														MessageBoxButton.YesNo,
														MessageBoxImage.Warning,
														MessageBoxResult.No);
					IsCorrect = confirmResult == MessageBoxResult.Yes;
				}
				else if (!IsCorrect)
				{
					var confirmResult = MessageBox.Show(_LanguageManager.GetStringResource("AdminWindow_ErrorDeleteDatabase") + " '" + delDbName + "'" +
														System.Environment.NewLine +
														_LanguageManager.GetStringResource("AdminWindow_RemoveFromDatabasesListQuest"),
														_LanguageManager.GetStringResource("AdminWindow_Warning"),
														MessageBoxButton.YesNo,
														MessageBoxImage.Warning,
														MessageBoxResult.No);
					IsCorrect = confirmResult == MessageBoxResult.Yes;
				}

				if (IsCorrect)
				{
					// Names are matched case-insensitively; the loop breaks right after removing
					// the first match, so enumeration does not continue over the changed list, and
					// the data file is written only when an entry was removed.
					foreach (DatabaseInfo currDbInfo in currSvr.DatabaseInfoList)
					{
						if (string.Compare(delDbName, currDbInfo.DatabaseName, true) == 0)
						{
							currSvr.DatabaseInfoList.Remove(currDbInfo);

							this.SaveToProperties();
							break;
						}
					}

					// The combo box is rebuilt from the stored entries and the selection
					// recomputed; since no database is current now, the drop-down opens or the
					// no-database message appears.
					this.LoadDatabasesListFromProperties();
					this.LoadComboBoxCurrentDatabase();
				}

				// The status uses the name captured before deletion and reports whether the stored
				// entry was removed.
				ShowStatusMessage("Delete Database", currDb.DatabaseName, IsCorrect);
			}

			btnDeleteDatabase.IsWaiting = false;
		}

		/// <summary>
		/// Handles the Click event of the btnCreateNewLogin control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void btnCreateNewLogin_Click(object sender, RoutedEventArgs e)
		{
			// Creates a server login and a matching database user through SMO, using the current
			// server's stored name, login and password and the current database name.
			btnCreateNewLogin.IsWaiting = true;

			// The handler starts only when the list reports the current server as available with
			// its stored credentials.
			bool IsCorrect = _SvrCredentialsList.IsAvailableCurrentServer();
			if (IsCorrect)
			{
				string newLoginId = string.Empty;
				string newLoginPassword = string.Empty;

				#region SMO

				Server svr = null;
				Database dbSql = null;
				try
				{
					// The connection and database lookup sit in their own try, so an unreachable
					// server shows its message and leaves dbSql null, which skips the login
					// dialog.
					ServerConnection conn = new ServerConnection(
							_SvrCredentialsList.GetCurrentServerName(),
							_SvrCredentialsList.GetCurrentLoginId(),
							_SvrCredentialsList.GetCurrentPassword());

					svr = new Server(conn);
					dbSql = svr.Databases[_SvrCredentialsList.GetCurrentDatabaseName()];
				}
				catch (Exception ex)
				{
					dbSql = null;
					System.Windows.MessageBox.Show(ex.Message);
				}

				IsCorrect = dbSql != null;
				if (IsCorrect)
				{
					LoginBox lg = new LoginBox("New Login");
					lg.Owner = this;
					lg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

					var dialogResult = lg.ShowDialog();
					// ShowDialog returns a nullable bool; only an explicit true continues, so
					// closing the dialog any other way ends with a failed status.
					IsCorrect = dialogResult.HasValue && dialogResult.Value;
					if (IsCorrect)
					{
						newLoginId = lg.LoginId;
						newLoginPassword = lg.Password;

						try
						{
							// The login gets the current database as its default database, which
							// is the filter LoadSqlServerLoginList uses to list logins; it is
							// created with the entered password and then enabled.
							Login logSql = new Login(svr, newLoginId);
							logSql.DefaultDatabase = _SvrCredentialsList.GetCurrentDatabaseName();
							logSql.LoginType = LoginType.SqlLogin;
							logSql.Create(newLoginPassword);
							logSql.Enable();

							// A database user with the same name as the login is created in the
							// current database and mapped to the login by name.
							User userSql = new User(dbSql, newLoginId);
							userSql.UserType = UserType.SqlLogin;
							userSql.Login = logSql.Name;
							userSql.Create();
						}
						catch (SqlException sqlEx)
						{
							IsCorrect = false;

							// The three listed error numbers each get a localized message; any
							// other number is shown together with the server's own text.
							if (sqlEx.Number == 15151)
							{
								System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("AdminWindow_LoginNotExistsError"));
							}
							else if (sqlEx.Number == 18470)
							{
								System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("AdminWindow_AccountDisabledError"));
							}
							else if (sqlEx.Number == 15007)
							{
								System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("AdminWindow_LoginAlreadyLoggedError"));
							}
							else
							{
								System.Windows.MessageBox.Show(sqlEx.Number.ToString() + ": " + sqlEx.Message);
							}
						}
						catch (Exception ex)
						{
							IsCorrect = false;
							System.Windows.MessageBox.Show(ex.Message);
						}
					}
				}

				#endregion ..........................................................................................

				// Written only when a server was available; the name part is empty when the dialog
				// was not confirmed.
				ShowStatusMessage("Create New Login", newLoginId, IsCorrect);
			}

			btnCreateNewLogin.IsWaiting = false;
		}

		/// <summary>
		/// Handles the Click event of the btnDeleteLogin control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void btnDeleteLogin_Click(object sender, RoutedEventArgs e)
		{
			btnDeleteLogin.IsWaiting = true;

			// Without a current server nothing happens beyond toggling the button's waiting state;
			// the flag is then reused to hold the outcome of each later step.
			bool isThereCurrentServer = !_SvrCredentialsList.IsNullCurrentServer();
			if (isThereCurrentServer)
			{
				string delLoginId = string.Empty;
				InputBox InBox = new InputBox();
				InBox.WindowTitle = _LanguageManager.GetStringResource("AdminWindow_DeleteLoginTitle");
				InBox.Owner = this;
				InBox.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
				InBox.ShowDialog();
				delLoginId = InBox.ReturnValue;

				// A null or empty name skips the server call, and the status then reports a
				// failure without a name.
				isThereCurrentServer = (delLoginId != null) && !string.IsNullOrEmpty(delLoginId);
				if (isThereCurrentServer)
				{
					ServerCredentials currSvr = _SvrCredentialsList.GetCurrentServer();
					try
					{
						// The drop helper is chosen by server type; any other type counts as a
						// failure, and any exception is reduced to a failed status.
						if (currSvr.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
						{
							isThereCurrentServer = DeleteSqlServerLogin(currSvr, delLoginId);
						}
						else if (currSvr.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL)
						{
							isThereCurrentServer = DeleteMySqlLogin(currSvr, delLoginId);
						}
						else
						{
							isThereCurrentServer = false;
						}
					}
					catch (Exception)
					{
						isThereCurrentServer = false;
					}
				}

				ShowStatusMessage("Delete Login", delLoginId, isThereCurrentServer);
			}

			btnDeleteLogin.IsWaiting = false;
		}

		/// <summary>
		/// Handles the Click event of the btnEnableLogin control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void btnEnableLogin_Click(object sender, RoutedEventArgs e)
		{
			btnEnableLogin.IsWaiting = true;

			bool IsCorrect = true;
			string updLoginId = string.Empty;
			InputBox InBox = new InputBox();
			InBox.WindowTitle = _LanguageManager.GetStringResource("AdminWindow_EnableLoginTitle");
			InBox.Owner = this;
			InBox.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
			InBox.ShowDialog();
			// The entered name is the only input; it is quoted or escaped inside the engine
			// helper, not here.
			updLoginId = InBox.ReturnValue;

			// A null or empty name skips the server call but still writes a failed status below.
			IsCorrect = (updLoginId != null) && !string.IsNullOrEmpty(updLoginId);
			if (IsCorrect)
			{
				ServerCredentials currSvr = _SvrCredentialsList.GetCurrentServer();
				try
				{
					if (currSvr.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
					{
						// Enabling dispatches by server type like the other login handlers; an
						// exception in either helper is reduced to a false result.
						IsCorrect = EnableSqlServerLogin(currSvr, updLoginId);
					}
					else if (currSvr.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL)
					{
						IsCorrect = EnableMySqlLogin(currSvr, updLoginId);
					}
					else
					{
						IsCorrect = false;
					}
				}
				catch (Exception)
				{
					IsCorrect = false;
				}
			}

			ShowStatusMessage("Enable Login", updLoginId, IsCorrect);

			btnEnableLogin.IsWaiting = false;
		}

		/// <summary>
		/// Handles the Click event of the btnDisableLogin control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void btnDisableLogin_Click(object sender, RoutedEventArgs e)
		{
			btnDisableLogin.IsWaiting = true;

			bool IsCorrect = true;
			string updLoginId = string.Empty;
			InputBox InBox = new InputBox();
			InBox.WindowTitle = _LanguageManager.GetStringResource("AdminWindow_DisableLoginTitle");
			InBox.Owner = this;
			InBox.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
			InBox.ShowDialog();
			// Same input flow as enabling: one name from the input box, checked for null or empty
			// before any server call.
			updLoginId = InBox.ReturnValue;

			IsCorrect = (updLoginId != null) && !string.IsNullOrEmpty(updLoginId);
			if (IsCorrect)
			{
				ServerCredentials currSvr = _SvrCredentialsList.GetCurrentServer();
				try
				{
					if (currSvr.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
					{
						// Disabling maps to ALTER LOGIN for SQL Server and to revoking privileges
						// for MySQL, in the matching helpers.
						IsCorrect = DisableSqlServerLogin(currSvr, updLoginId);
					}
					else if (currSvr.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL)
					{
						IsCorrect = DisableMySqlLogin(currSvr, updLoginId);
					}
					else
					{
						IsCorrect = false;
					}
				}
				catch (Exception)
				{
					IsCorrect = false;
				}
			}

			ShowStatusMessage("Disable Login", updLoginId, IsCorrect);

			btnDisableLogin.IsWaiting = false;
		}

		/// <summary>
		/// Handles the Click event of the btnChangeLoginPassword control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void btnChangeLoginPassword_Click(object sender, RoutedEventArgs e)
		{
			btnChangeLoginPassword.IsWaiting = true;

			bool IsCorrect = true;
			string updLoginId = string.Empty;
			string updLoginPassword = string.Empty;

			// LoginBox supplies both the login name and the new password, and both go unchanged to
			// the engine helper, which escapes them itself.
			LoginBox lg = new LoginBox("New Login Password");
			lg.Owner = this;
			lg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

			var dialogResult = lg.ShowDialog();
			// Only an explicit true from the dialog continues; otherwise the status reports a
			// failure with an empty name.
			IsCorrect = dialogResult.HasValue && dialogResult.Value;
			if (IsCorrect)
			{
				updLoginId = lg.LoginId;
				updLoginPassword = lg.Password;

				ServerCredentials currSvr = _SvrCredentialsList.GetCurrentServer();
				try
				{
					if (currSvr.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
					{
						IsCorrect = this.ChangeSqlServerLoginPassword(currSvr, updLoginId, updLoginPassword);
					}
					else if (currSvr.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL)
					{
						IsCorrect = this.ChangeMySqlLoginPassword(currSvr, updLoginId, updLoginPassword);
					}
					else
					{
						IsCorrect = false;
					}
				}
				catch (Exception)
				{
					IsCorrect = false;
				}
			}

			ShowStatusMessage("Change Login Password", updLoginId, IsCorrect);

			btnChangeLoginPassword.IsWaiting = false;
		}

		/// <summary>
		/// Handles the Click event of the btnChangeDatabaseFolder control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void btnChangeDatabaseFolder_Click(object sender, RoutedEventArgs e)
		{
			// Edits where the current database keeps its files: the wizard opens in update mode
			// prefilled from the three text boxes, and a finished wizard with changed values
			// updates the current DatabaseInfo, the server entry, the data file and the text
			// boxes.
			btnChangeDatabaseFolder.IsWaiting = true;

			bool IsCorrect = !_SvrCredentialsList.IsNullCurrentServer();
			if (IsCorrect)
			{
				string svrName = _SvrCredentialsList.GetCurrentServerName();
				// The database name is taken from the combo box text rather than from the stored
				// current database.
				string dbName = this.cboDatabaseName.Text;

				string pcName = this.txtDatabaseComputerName.Text;
				string localPath = this.txtDatabaseLocalFolderPath.Text;
				string remotePath = this.txtDatabaseRemoteFolderPath.Text;

				string newPcName = string.Empty;
				string newLocalPath = string.Empty;
				string newRemotePath = string.Empty;

				#region WizardDatabaseFolder

				WizardDatabaseFolderData wzData = new WizardDatabaseFolderData();
				wzData.EditType = WizardEditType.Update;
				wzData.ServerName = svrName;
				wzData.DatabaseName = dbName;
				wzData.ComputerName = pcName;
				wzData.LocalPath = localPath;
				wzData.RemotePath = remotePath;
				// The local-folder and sharing options start checked exactly when the matching
				// text box is not empty.
				wzData.IsLocalFolder = !string.IsNullOrEmpty(localPath);
				wzData.IsSharing = !string.IsNullOrEmpty(remotePath);

				WizardDatabaseFolderWindow wdfWnd = new WizardDatabaseFolderWindow(wzData);
				wdfWnd.Owner = this;
				wdfWnd.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
				wdfWnd.ShowDialog();
				// A wizard that does not finish leaves everything unchanged, and the status still
				// reports completed because the flag is still true.
				if (wdfWnd.WizardData.WizardState == WizardResult.Finished)
				{
					newPcName = wdfWnd.WizardData.ComputerName;
					newLocalPath = wdfWnd.WizardData.LocalPath;
					newRemotePath = wdfWnd.WizardData.RemotePath;

					// True when any of the three values changed, compared case-insensitively; e.g.
					// a path edited only from "c:\data" to "C:\Data" counts as unchanged, so
					// nothing is saved and the status reports completed.
					bool isSameData = ((string.Compare(newLocalPath, localPath, true) != 0)
										|| (string.Compare(newRemotePath, remotePath, true) != 0)
										|| (string.Compare(newPcName, pcName, true) != 0));
					if (isSameData)
					{
						DatabaseInfo currDbInfo = _SvrCredentialsList.GetCurrentDatabase();

						// The DatabaseInfo returned by the list is changed directly and then
						// handed to SaveDatabaseInfo on the server entry.
						currDbInfo.PcName = newPcName;
						currDbInfo.LocalPath = newLocalPath;
						currDbInfo.RemotePath = newRemotePath;

						ServerCredentials currSvr = _SvrCredentialsList.GetCurrentServer();
						IsCorrect = currSvr.SaveDatabaseInfo(currDbInfo);
						if (IsCorrect)
						{
							// The data file is written only when the server entry accepted the
							// change, and the text boxes are updated only when both saves succeed.
							IsCorrect = _SvrCredentialsList.SaveServersToDataFile();
						}

						if (IsCorrect)
						{
							this.txtDatabaseComputerName.Text = newPcName;
							this.txtDatabaseLocalFolderPath.Text = newLocalPath;
							this.txtDatabaseRemoteFolderPath.Text = newRemotePath;
						}
					}
				}

				#endregion

				ShowStatusMessage("Change Database Folder Path", dbName, IsCorrect);
			}

			btnChangeDatabaseFolder.IsWaiting = false;
		}
		#endregion

		#region Server Type
		/// <summary>
		/// Handles the Checked event of the rbSqlServerType control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void rbSqlServerType_Checked(object sender, RoutedEventArgs e)
		{
			// Switching type rebuilds the server list from stored entries only, which also empties
			// the database list; no server is reselected here.
			LoadServersListFromProperties();
		}

		/// <summary>
		/// Handles the Checked event of the rbMySqlType control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void rbMySqlType_Checked(object sender, RoutedEventArgs e)
		{
			// Same rebuild as for the SQL Server button, now keeping only MySQL entries.
			LoadServersListFromProperties();
		}
		#endregion

		#region Buttons
		/// <summary>
		/// Handles the Click event of the btnNewServer control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
		private void btnNewServer_Click(object sender, RoutedEventArgs e)
		{
			// The type defaults to MySQL; a checked SQL Server button switches it, and the MySQL
			// button, tested last, wins if both report checked.
			ServerCredentials.SQL_SERVER_TYPE svrType = ServerCredentials.SQL_SERVER_TYPE.MYSQL;
			if (rbSqlServerType.IsChecked != null)
			{
				if (rbSqlServerType.IsChecked.Value)
				{
					svrType = ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
				}
			}
			if (rbMySqlType.IsChecked != null)
			{
				if (rbMySqlType.IsChecked.Value)
				{
					svrType = ServerCredentials.SQL_SERVER_TYPE.MYSQL;
				}
			}

			// The dialog receives the chosen type and the current list and is shown modally
			// without an owner set here.
			NewServerWindow NewSvrWnd = new NewServerWindow(svrType, _SvrCredentialsList);
			NewSvrWnd.ShowDialog();

			bool? isResultValid = NewSvrWnd.DialogResult;
			// Only a DialogResult of true brings the dialog's list back; false or null leaves this
			// window's list as it was.
			bool isOk = isResultValid.HasValue && isResultValid.Value;
			if (isOk)
			{
				// The window then works on a copy of the dialog's list, and the server combo box
				// is rebuilt and the current server reselected from it.
				_SvrCredentialsList = new ServerCredentialsList(NewSvrWnd.SvrCredentialsList);

				LoadServersListFromProperties();
				LoadComboBoxCurrentServer();
			}
		}

		private void btnMore_Click(object sender, RoutedEventArgs e)
		{
			// The wait cursor is shown only while the database names are collected and is cleared
			// before the dialog opens.
			this.Cursor = System.Windows.Input.Cursors.Wait;

			List<string> lstDbNames = new List<string>();

			ServerCredentials currSvr = _SvrCredentialsList.GetCurrentServer();
			// Names come from the current server's stored list in list order, not from the
			// network.
			foreach (var dbInfo in currSvr.DatabaseInfoList)
			{
				lstDbNames.Add(dbInfo.DatabaseName);
			}

			this.Cursor = null;

			// The extra window gets the server's type, name and stored credentials, and then the
			// collected database names before it is shown modally.
			MoreWindow mwWnd = new MoreWindow(currSvr.ServerType, currSvr.ServerName, currSvr.LoginId, currSvr.Password);
			mwWnd.Owner = this;

			mwWnd.LoadDatabaseList(lstDbNames);
			mwWnd.ShowDialog();
		}

		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+A makes the More button visible; the bitwise test also accepts Ctrl together
			// with other modifiers, such as Ctrl+Shift+A, and nothing here hides the button again.
			if (e.Key == Key.A && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
			{
				this.btnMore.Visibility = System.Windows.Visibility.Visible;
			}
		}
		#endregion

		/// <summary>
		/// Saves to properties.
		/// </summary>
		/// <returns></returns>
		public bool SaveToProperties()
		{
			// Writes the whole server list, not only the current entry, to the data file and
			// passes on its success flag.
			return _SvrCredentialsList.SaveServersToDataFile();
		}

		/// <summary>
		/// Sets the location of the window beside the right edge of the main window, vertically centered on it.
		/// </summary>
		private void SetWindowLocation()
		{
			// Reads the application's main window and this window's actual size, so it needs the
			// main window to exist and this one to have been measured.
			Window mainWnd = Application.Current.MainWindow;

			// Aligns this window's right edge with the main window's right edge and centres it
			// vertically on the main window, with values clamped to the primary screen: a main
			// window at Left 100, Width 800, Top -20, Height 600 gives right 900 and top 0, so a
			// 300 by 200 window goes to Left 600 and Top 600/2 + 0 - 100 = 200.
			double mainRight = Math.Min(SystemParameters.PrimaryScreenWidth, mainWnd.Left + mainWnd.Width);
			double mainTop = Math.Max(0d, mainWnd.Top);
			double mainHeight = Math.Min(SystemParameters.PrimaryScreenHeight, mainWnd.Height);

			this.Left = mainRight - this.ActualWidth;
			this.Top = mainHeight / 2d + mainTop - this.ActualHeight / 2d;
		}

		/// <summary>
		/// Sets the properties of the controls to enabled.
		/// </summary>
		private void SetControlsEnabledProperties()
		{
			// Recomputes every enabled state from the two combo boxes alone, so it is called after
			// each change to their items or selection; an empty combo box is disabled.
			this.cboServerName.IsEnabled = cboServerName.Items.Count > 0;
			this.cboDatabaseName.IsEnabled = cboDatabaseName.Items.Count > 0;

			// The database refresh button's waiting state is cleared here as well, so any caller
			// recomputing the controls also ends that spinner.
			this.btnDatabaseRefresh.IsWaiting = false;
			// Refreshing databases needs a selected server; the folder button and the delete and
			// login buttons below need a selected database.
			this.btnDatabaseRefresh.IsEnabled = (this.cboServerName.SelectedIndex != -1);
			this.btnChangeDatabaseFolder.IsEnabled = (this.cboDatabaseName.SelectedIndex != -1);

			// Creating a database needs a selected server that the list reports as available by
			// name.
			bool isLocalServer = (this.cboServerName.SelectedIndex != -1);
			if(isLocalServer)
			{
				int selIdx = this.cboServerName.SelectedIndex;
				isLocalServer = (selIdx >= 0);
				if (isLocalServer)
				{
					string selSvrName = this.cboServerName.Items[selIdx].ToString();
					isLocalServer = _SvrCredentialsList.IsAvailableServer(selSvrName);
				}
			}

			this.btnCreateNewDatabase.IsEnabled = isLocalServer;
			this.btnDeleteDatabase.IsEnabled = (this.cboDatabaseName.SelectedIndex != -1);

			this.btnCreateNewLogin.IsEnabled = (this.cboDatabaseName.SelectedIndex != -1);
			this.btnDeleteLogin.IsEnabled = (this.cboDatabaseName.SelectedIndex != -1);
			this.btnEnableLogin.IsEnabled = (this.cboDatabaseName.SelectedIndex != -1);
			this.btnDisableLogin.IsEnabled = (this.cboDatabaseName.SelectedIndex != -1);
			this.btnChangeLoginPassword.IsEnabled = (this.cboDatabaseName.SelectedIndex != -1);

			// The login area is collapsed when no database is selected or the list is empty and
			// shown otherwise; this changes visibility only and does not fill the grid.
			if ((this.cboDatabaseName.SelectedIndex == -1) || (this.cboDatabaseName.Items.Count == 0))
			{
				this.brdLoginList.Visibility = System.Windows.Visibility.Collapsed;
				this.lblLoginList.Visibility = System.Windows.Visibility.Collapsed;
				this.grdLoginList.Visibility = System.Windows.Visibility.Collapsed;
			}
			else
			{
				this.brdLoginList.Visibility = System.Windows.Visibility.Visible;
				this.lblLoginList.Visibility = System.Windows.Visibility.Visible;
				this.grdLoginList.Visibility = System.Windows.Visibility.Visible;
			}
		}

		/// <summary>
		/// Updates the cursor.
		/// </summary>
		/// <param name="cursorType">Type of the cursor.</param>
		private void UpdateCursor(string cursorType)
		{
			// Maps a cursor name to the cursor of the TextBlock stored under the matching resource
			// key; each of those resources must be a TextBlock, or the cast throws.
			switch (cursorType)
			{
				case "Rebuilding":
					{
						this.Cursor = ((TextBlock)this.Resources["RebuildingCursor"]).Cursor;
						break;
					}

				case "Reordering":
					{
						this.Cursor = ((TextBlock)this.Resources["ReorderingCursor"]).Cursor;
						break;
					}

				case "Loading":
					{
						this.Cursor = ((TextBlock)this.Resources["LoadingCursor"]).Cursor;
						break;
					}

				case "Switching":
					{
						this.Cursor = ((TextBlock)this.Resources["SwitchingCursor"]).Cursor;
						break;
					}

				case "Waiting":
					{
						this.Cursor = ((TextBlock)this.Resources["WaitingCursor"]).Cursor;
						break;
					}

				// Any other string, including the "null" passed after each long step, clears the
				// window's own cursor so the inherited one shows again.
				default:
					{
						this.Cursor = null;
						break;
					}
			}
		}

		/// <summary>
		/// Loads the servers list from properties.
		/// </summary>
		/// <returns></returns>
		private int LoadServersListFromProperties()
		{
			// Rebuilds the server combo box from the stored list, keeping only servers of the
			// checked type, and empties the database combo box; the result is the number listed,
			// e.g. two SQL Server entries and one MySQL entry with MySQL checked gives 1.
			this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "Waiting");

			cboServerName.Items.Clear();
			cboDatabaseName.Items.Clear();

			// Called once after clearing, so the controls reflect the empty lists, and once more
			// after filling.
			SetControlsEnabledProperties();

			foreach (var currSvrCred in _SvrCredentialsList.ServerList)
			{
				bool isSelected = false;
				// With neither radio button checked, isSelected stays false for every entry and
				// the combo box stays empty.
				if ((rbMySqlType.IsChecked != null) && rbMySqlType.IsChecked.Value)
				{
					isSelected = currSvrCred.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL;
				}
				else if ((rbSqlServerType.IsChecked != null) && rbSqlServerType.IsChecked.Value)
				{
					isSelected = currSvrCred.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
				}

				if (isSelected)
				{
					// Only the server name is listed; later code finds the entry again by this
					// name.
					string item = currSvrCred.ServerName;

					cboServerName.Items.Add(item);
				}
			}

			SetControlsEnabledProperties();

			this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "null");

			// A zero count means no stored server of the checked type, and the server combo box is
			// then disabled.
			return cboServerName.Items.Count;
		}

		/// <summary>
		/// Loads the servers list from network.
		/// </summary>
		/// <returns></returns>
		private int LoadServersListFromNetwork()
		{
			// Clears both lists, refreshes the stored server list from the network when SQL Server
			// is checked, and lists the servers of the checked type; the result is the number
			// listed.
			this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "Waiting");

			cboServerName.Items.Clear();
			cboDatabaseName.Items.Clear();

			SetControlsEnabledProperties();

			bool IsCorrect = true;
			if (rbSqlServerType.IsChecked != null)
			{
				if (rbSqlServerType.IsChecked.Value)
				{
					// Only the SQL Server type triggers a network scan; for MySQL the flag stays
					// true and the stored MySQL servers are listed unchanged.
					IsCorrect = _SvrCredentialsList.LoadSqlServersFromNetwork();
				}
			}
			// A failed scan leaves the combo box empty and reports a failed refresh in the status
			// line.
			if (IsCorrect)
			{
				foreach (var currSvrCred in _SvrCredentialsList.ServerList)
				{
					bool isSelected = false;
					if ((rbMySqlType.IsChecked != null) && rbMySqlType.IsChecked.Value)
					{
						isSelected = currSvrCred.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL;
					}
					else if ((rbSqlServerType.IsChecked != null) && rbSqlServerType.IsChecked.Value)
					{
						isSelected = currSvrCred.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
					}

					if (isSelected)
					{
						string item = currSvrCred.ServerName;

						cboServerName.Items.Add(item);
					}
				}
			}

			this.ShowStatusMessage("Refresh Server List", IsCorrect);

			SetControlsEnabledProperties();

			this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "Waiting");

			return cboServerName.Items.Count;
		}

		/// <summary>
		/// Loads the combo box servers list.
		/// </summary>
		/// <param name="currServerName">Name of the current server.</param>
		/// <returns></returns>
		private bool LoadComboBoxCurrentServer(string currServerName = "")
		{
			// Selects a server in the combo box and reports whether it did; on failure the
			// drop-down opens so the user can choose one.
			bool IsOk = false;
			ServerCredentials currSvr = _SvrCredentialsList.GetCurrentServer();

			if (string.IsNullOrEmpty(currServerName))
			{
				// Select the current server if there is one
				IsOk = (currSvr != null);
				if (IsOk)
				{
					// With no name given, the list's current server is used, and it must appear
					// among the items listed for the checked type.
					currServerName = currSvr.ServerName;
					IsOk = cboServerName.Items.IndexOf(currServerName) >= 0;
				}
			}
			else
			{
				// Select server passed by parameter
				IsOk = string.Compare(currSvr.ServerName, currServerName, true) == 0;
				if (!IsOk)
				{
					IsOk = cboServerName.Items.IndexOf(currServerName) >= 0;
					if (IsOk)
					{
						IsOk = _SvrCredentialsList.SetCurrentServer(currServerName);
					}
				}
			}

			if (IsOk)
			{
				cboServerName.IsDropDownOpen = false;
				// The drop-down is closed before selecting, so a selection made here does not
				// leave it open over the window.
				cboServerName.SelectedItem = currServerName;
			}
			else
			{
				cboServerName.IsDropDownOpen = true;
			}

			return IsOk;
		}

		/// <summary>
		/// Loads the admin connection data.
		/// </summary>
		/// <returns></returns>
		private bool LoadAdminConnectionData()
		{
			// Makes sure the current server has working admin credentials: when the stored ones
			// work nothing is asked; otherwise a login dialog asks, the entered pair is tested,
			// and a working pair is stored as the server's login.
			bool IsCorrect = _SvrCredentialsList.IsAvailableCurrentServer();
			if (!IsCorrect)
			{
				LoginBox lg = new LoginBox("Admin Login");
				lg.Owner = this;
				lg.WindowStartupLocation = WindowStartupLocation.CenterOwner;

				var dialogResult = lg.ShowDialog();
				// Only an explicit true from the dialog continues; the entered credentials are
				// tested before they are stored.
				IsCorrect = dialogResult.HasValue && dialogResult.Value;
				if (IsCorrect)
				{
					IsCorrect = _SvrCredentialsList.IsAvailableCurrentServer(lg.LoginId, lg.Password);
				}

				if (IsCorrect)
				{
					IsCorrect = _SvrCredentialsList.SetCurrentServerLogin(lg.LoginId, lg.Password);
				}
			}

			// Any failure resets the current server's login, which is done only when a server is
			// current.
			if (!IsCorrect && !_SvrCredentialsList.IsNullCurrentServer())
			{
				_SvrCredentialsList.ResetCurrentLogin();
			}

			// The status reports this step separately, so a database refresh that needed a login
			// writes two status lines in turn.
			ShowStatusMessage("Load Admin Connection Data", IsCorrect);

			return IsCorrect;
		}

		/// <summary>
		/// Loads the databases list from properties.
		/// </summary>
		/// <returns></returns>
		private int LoadDatabasesListFromProperties()
		{
			// Lists the names of the current server's stored databases in list order, or nothing
			// when no server is current, and returns the count; cboServerName_SelectionChanged
			// falls back to the network on zero.
			this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "Waiting");

			cboDatabaseName.Items.Clear();

			SetControlsEnabledProperties();

			bool IsCorrect = !_SvrCredentialsList.IsNullCurrentServer();
			if (IsCorrect)
			{
				ServerCredentials currSvr = _SvrCredentialsList.GetCurrentServer();
				foreach (DatabaseInfo newDbName in currSvr.DatabaseInfoList)
				{
					cboDatabaseName.Items.Add(newDbName.DatabaseName);
				}
			}

			SetControlsEnabledProperties();

			this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "null");

			return cboDatabaseName.Items.Count;
		}

		/// <summary>
		/// Loads the databases list from network.
		/// </summary>
		/// <returns></returns>
		private int LoadDatabasesListFromNetwork()
		{
			// Steps run in order and each needs the previous one: a current server, working
			// credentials, asking through LoadAdminConnectionData when the stored ones fail, then
			// the network query that refreshes the server's stored list, which is copied into the
			// combo box.
			btnDatabaseRefresh.IsWaiting = true;

			this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "Waiting");

			bool IsCorrect = true;

			cboDatabaseName.Items.Clear();

			SetControlsEnabledProperties();

			try
			{
				IsCorrect = !_SvrCredentialsList.IsNullCurrentServer();
				if (IsCorrect)
				{
					IsCorrect = _SvrCredentialsList.IsAvailableCurrentServer();
					if (!IsCorrect)
					{
						IsCorrect = LoadAdminConnectionData();
					}
				}

				if (IsCorrect)
				{
					// The query replaces the current server's stored database list; the combo box
					// is then filled from that stored list, not from a separate result.
					IsCorrect = _SvrCredentialsList.LoadCurrentServerDatabaseListFromNetwork();
				}

				if (IsCorrect)
				{
					ServerCredentials currSvr = _SvrCredentialsList.GetCurrentServer();
					foreach (DatabaseInfo newDbName in currSvr.DatabaseInfoList)
					{
						cboDatabaseName.Items.Add(newDbName.DatabaseName);
					}
				}
			}
			catch (Exception)
			{
				// Any exception becomes a failed status; the combo box was cleared first, so it
				// stays empty.
				IsCorrect = false;
			}

			SetControlsEnabledProperties();

			this.ShowStatusMessage("Refresh Database List", IsCorrect);

			this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "null");

			btnDatabaseRefresh.IsWaiting = false;

			// The count is zero on any failure, since the combo box was cleared before the query.
			return cboDatabaseName.Items.Count;
		}

		/// <summary>
		/// Loads the combo box databases list.
		/// </summary>
		/// <param name="currDatabaseName">Name of the current database.</param>
		/// <returns></returns>
		private bool LoadComboBoxCurrentDatabase(string currDatabaseName = "")
		{
			// Selects a database of the current server in the combo box and reports whether it
			// did; with no current server the drop-down stays closed.
			bool IsOk = false;
			ServerCredentials currSvr = _SvrCredentialsList.GetCurrentServer();

			IsOk = currSvr != null;
			if (IsOk)
			{
				if (string.IsNullOrEmpty(currDatabaseName))
				{
					// Select the current database to select if there is one
					DatabaseInfo currDb = currSvr.GetCurrentDatabaseInfo();

					// With no name given, the server's current database is used if there is one
					// and it is listed.
					IsOk = currDb != null;
					if (IsOk)
					{
						currDatabaseName = currDb.DatabaseName;
						IsOk = cboDatabaseName.Items.IndexOf(currDatabaseName) >= 0;
					}
				}
				else
				{
					// Select the database to select if passed by parameter
					IsOk = string.Compare(currSvr.GetCurrentDatabaseInfo().DatabaseName, currDatabaseName, true) == 0;
					if (!IsOk)
					{
						// With a name given and different from the current database, a listed name
						// is first made current in the stored list and then selected.
						IsOk = cboDatabaseName.Items.IndexOf(currDatabaseName) >= 0;
						if (IsOk)
						{
							IsOk = _SvrCredentialsList.SetCurrentDatabase(currDatabaseName);
						}
					}
				}
			}

			if (IsOk)
			{
				cboDatabaseName.IsDropDownOpen = false;
				cboDatabaseName.SelectedItem = currDatabaseName;
			}
			else if (currSvr != null)
			{
				if (cboDatabaseName.Items.Count > 0)
				{
					// A failed selection with a non-empty list opens the drop-down; with an empty
					// list a no-database-found error box appears instead.
					cboDatabaseName.IsDropDownOpen = true;
				}
				else
				{
					cboDatabaseName.IsDropDownOpen = false;

					System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("AdminWindow_NoDatabaseFound"),
													_LanguageManager.GetStringResource("AdminWindow_Warning"),
													System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
				}
			}
			else
			{
				cboDatabaseName.IsDropDownOpen = false;
			}

			return IsOk;
		}

		/// <summary>
		/// Loads the database settings.
		/// </summary>
		private void LoadDatabaseSettings()
		{
			// Copies the current database's computer name and folder paths into the three text
			// boxes; with no current server or database all three are cleared, so they never keep
			// values from a previous database.
			bool IsOk = !_SvrCredentialsList.IsNullCurrentServer();
			if (IsOk)
			{
				ServerCredentials currSvr = _SvrCredentialsList.GetCurrentServer();
				IsOk = currSvr != null;
				if (IsOk)
				{
					DatabaseInfo currDatabase = _SvrCredentialsList.GetCurrentDatabase();
					IsOk = currDatabase != null;
					if (IsOk)
					{
						this.txtDatabaseComputerName.Text = currDatabase.PcName;

						this.txtDatabaseLocalFolderPath.Text = currDatabase.LocalPath;

						this.txtDatabaseRemoteFolderPath.Text = currDatabase.RemotePath;
					}
				}
			}

			if (!IsOk)
			{
				this.txtDatabaseComputerName.Text = string.Empty;

				this.txtDatabaseLocalFolderPath.Text = string.Empty;

				this.txtDatabaseRemoteFolderPath.Text = string.Empty;
			}
		}

		/// <summary>
		/// Loads the login list.
		/// </summary>
		private void LoadLoginList()
		{
			// Fills the login grid for the current database: the engine helper returns a DataSet
			// whose first table has name and is_disabled columns, or null on failure, which leaves
			// the grid empty and reports a failed status.
			bool IsCorrect = !_SvrCredentialsList.IsNullCurrentServer();
			if (IsCorrect)
			{
				this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "Waiting");

				// Existing labels are removed before new ones are added, so repeated loads do not
				// stack labels.
				grdLoginList.Children.Clear();
				DataSet ds = new DataSet();
				ServerCredentials svrCur = _SvrCredentialsList.GetCurrentServer();

				try
				{
					if (svrCur.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER)
					{
						ds = LoadSqlServerLoginList(svrCur);
						IsCorrect = ds != null;
					}
					else if (svrCur.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL)
					{
						ds = LoadMySqlLoginList(svrCur);
						IsCorrect = ds != null;
					}
					else
					{
						IsCorrect = false;
					}
				}
				catch (Exception)
				{
					IsCorrect = false;
				}

				if (IsCorrect)
				{
					// DEFINE 3 COLUMNS
					System.Windows.Controls.ColumnDefinition gridColumn1 = new System.Windows.Controls.ColumnDefinition();
					// Names get 70 star units, a fixed 2-pixel gap follows, and statuses get 30
					// star units, so in a 500-pixel grid the name column is about 348 pixels and
					// the status column about 149.
					gridColumn1.Width = new GridLength(70, GridUnitType.Star);
					grdLoginList.ColumnDefinitions.Add(gridColumn1);

					System.Windows.Controls.ColumnDefinition gridColumn2 = new System.Windows.Controls.ColumnDefinition();
					gridColumn2.Width = new GridLength(2);
					grdLoginList.ColumnDefinitions.Add(gridColumn2);

					System.Windows.Controls.ColumnDefinition gridColumn3 = new System.Windows.Controls.ColumnDefinition();
					gridColumn3.Width = new GridLength(30, GridUnitType.Star);
					grdLoginList.ColumnDefinitions.Add(gridColumn3);

					int i = 0;
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						// The header labels are added while handling the first data row, so an
						// empty result shows neither header nor rows; the header sits in grid row
						// 0 and data row i in grid row i + 1, e.g. three logins fill rows 1 to 3.
						if (i == 0)
						{
							// HEADER ROW
							System.Windows.Controls.RowDefinition rowDef1 = new System.Windows.Controls.RowDefinition();
							rowDef1.Height = GridLength.Auto;
							grdLoginList.RowDefinitions.Add(rowDef1);

							System.Windows.Controls.Label lblName = new System.Windows.Controls.Label();
							lblName.FontWeight = FontWeights.Bold;
							lblName.FontStyle = FontStyles.Italic;
							lblName.Content = _LanguageManager.GetStringResource("AdminWindow_LoginName");
							grdLoginList.Children.Add(lblName);
							Grid.SetColumn(lblName, 0);
							Grid.SetRow(lblName, i);

							System.Windows.Controls.RowDefinition rowDef2 = new System.Windows.Controls.RowDefinition();
							rowDef2.Height = GridLength.Auto;
							grdLoginList.RowDefinitions.Add(rowDef2);

							System.Windows.Controls.Label lblStatus = new System.Windows.Controls.Label();
							lblStatus.FontWeight = FontWeights.Bold;
							lblStatus.FontStyle = FontStyles.Italic;
							lblStatus.Content = _LanguageManager.GetStringResource("AdminWindow_Status");
							grdLoginList.Children.Add(lblStatus);
							Grid.SetColumn(lblStatus, 2);
							Grid.SetRow(lblStatus, i);
						}

						// ROW
						System.Windows.Controls.RowDefinition rowDef = new System.Windows.Controls.RowDefinition();
						rowDef.Height = GridLength.Auto;
						grdLoginList.RowDefinitions.Add(rowDef);

						System.Windows.Controls.Label lblLoginName = new System.Windows.Controls.Label();
						// The name column is read as text; both engine queries return their first
						// column under the name "name".
						lblLoginName.Content = row["name"].ToString();
						grdLoginList.Children.Add(lblLoginName);
						Grid.SetColumn(lblLoginName, 0);
						Grid.SetRow(lblLoginName, i + 1);

						System.Windows.Controls.Label lblLoginStat = new System.Windows.Controls.Label();
						bool isDisabled = false;
						// is_disabled arrives as something bool.TryParse can read: a SQL Server
						// bit converts to "True" or "False", and the MySQL query yields those
						// words directly, e.g. Select_priv 'Y' gives "False" and shows Enabled;
						// anything unparsable shows Unknown.
						if (bool.TryParse(row["is_disabled"].ToString(), out isDisabled))
						{
							if (isDisabled)
							{
								lblLoginStat.Content = _LanguageManager.GetStringResource("AdminWindow_Disabled");
							}
							else
							{
								lblLoginStat.Content = _LanguageManager.GetStringResource("AdminWindow_Enabled");
							}
						}
						else
						{
							lblLoginStat.Content = _LanguageManager.GetStringResource("AdminWindow_Unknown");
						}
						grdLoginList.Children.Add(lblLoginStat);
						Grid.SetColumn(lblLoginStat, 2);
						Grid.SetRow(lblLoginStat, i + 1);

						i++;
					}
				}

				SetControlsEnabledProperties();

				this.ShowStatusMessage("Load Login List", IsCorrect);

				this.Dispatcher.Invoke(new UpdateCursorDelegate(UpdateCursor), "null");
			}
		}

		/// <summary>
		/// Shows the status message.
		/// </summary>
		/// <param name="operationDescription">The operation description.</param>
		/// <param name="objName">Name of the obj.</param>
		/// <param name="isCompleted">if set to <c>true</c> [is completed].</param>
		private void ShowStatusMessage(string operationDescription, string objName, bool isCompleted)
		{
			// Builds text such as "Delete Database 'Sales': " followed by the localized completed
			// or failed word; a null or empty name leaves out the quoted part.
			string message = operationDescription;

			if (!string.IsNullOrEmpty(objName))
			{
				message += " '" + objName + "'";
			}

			message += ": ";

			if (isCompleted)
			{
				message += _LanguageManager.GetStringResource("AdminWindow_OperationCompleted");

				// The opposite storyboard is stopped before the matching one begins, so only the
				// animation for this outcome runs; both are looked up by key in this window's
				// resources.
				Storyboard isFailedSb = (Storyboard)this.Resources["IsFailedStoryboard"];
				isFailedSb.Stop();

				Storyboard isCompletedSb = (Storyboard)this.Resources["IsCompletedStoryboard"];
				isCompletedSb.Begin();
			}
			else
			{
				message += _LanguageManager.GetStringResource("AdminWindow_OperationFailed");

				Storyboard isCompletedSb = (Storyboard)this.Resources["IsCompletedStoryboard"];
				isCompletedSb.Stop();

				Storyboard isFailedSb = (Storyboard)this.Resources["IsFailedStoryboard"];
				isFailedSb.Begin();
			}

			// This is the window's status label; the local lblStatus in LoadLoginList is a
			// separate header label.
			lblStatus.Content = message;
		}

		/// <summary>
		/// Shows the status message.
		/// </summary>
		/// <param name="operationDescription">The operation description.</param>
		/// <param name="isCompleted">if set to <c>true</c> [is completed].</param>
		private void ShowStatusMessage(string operationDescription, bool isCompleted)
		{
			// Writes the status with no object name, for operations that act on a list or a login
			// step rather than on one named item.
			this.ShowStatusMessage(operationDescription, string.Empty, isCompleted);
		}

		/// <summary>
		/// Creates the new SQL server database.
		/// </summary>
		/// <param name="currServer">The current server.</param>
		/// <param name="databaseName">Name of the database.</param>
		private bool CreateNewSqlServerDatabase(ServerCredentials currServer, string pcName, string databaseName, string localPath, string remotePath)
		{
			// Creates the database through the SQL Server entity model and seeds its lookup
			// tables; it returns false for an entry of another type, when the database already
			// exists, or on any exception.
			bool IsOk = (currServer.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER);
			if (IsOk)
			{
				try
				{
					// The model connection string is built for the new database's name, so the
					// context targets that database.
					string connString = currServer.GetModelConnectionString(databaseName);
					using (dboSqlServerEntities mySqlDb = new dboSqlServerEntities(connString))
					{
						// CreateIfNotExists returns true only when it had to create the database,
						// so an existing database with this name is left as it is and no seed rows
						// are added.
						IsOk = mySqlDb.Database.CreateIfNotExists();

						if (IsOk)
						{
							// Three configuration rows, keyed by their description, store the
							// computer name and the two folder paths chosen in the wizard.
							SqlServer.Configuration newRec = new SqlServer.Configuration();
							newRec.Description = "PcName";
							newRec.ConfigValue = pcName;
							mySqlDb.Configuration.Add(newRec);
							newRec = new SqlServer.Configuration();
							newRec.Description = "LocalPath";
							newRec.ConfigValue = localPath;
							mySqlDb.Configuration.Add(newRec);
							newRec = new SqlServer.Configuration();
							newRec.Description = "RemotePath";
							newRec.ConfigValue = remotePath;
							mySqlDb.Configuration.Add(newRec);

							// Forty-five file type rows follow with explicit IDs 1 to 45; each has
							// an extension in ExtensionFrom, an optional ExtensionTo that closes a
							// range such as U01 to U99, an optional ExtensionHeader, and an
							// Options value of 1, 3, 5 or 7.
							FileTypes ftRec = new FileTypes();

							ftRec.FileTypeID = 1;
							ftRec.Description = "Barudan FDR";
							ftRec.Code = "Barudan FDR";
							ftRec.ExtensionFrom = "FDR";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 2;
							ftRec.Description = "Barudan FMC";
							ftRec.Code = "Barudan FMC";
							ftRec.ExtensionFrom = "FMC";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 3;
							ftRec.Description = "Barudan";
							ftRec.Code = "Barudan Ultramatic";
							ftRec.ExtensionFrom = "U01";
							ftRec.ExtensionTo = "U99";
							ftRec.ExtensionHeader = null;
							ftRec.Options = 3;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 4;
							ftRec.Description = "Barudan Tajima";
							ftRec.Code = "Barudan Eltac";
							ftRec.ExtensionFrom = "E01";
							ftRec.ExtensionTo = "E99";
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 5;
							ftRec.Description = "Barudan ZSK";
							ftRec.Code = "Barudan Fortron";
							ftRec.ExtensionFrom = "F01";
							ftRec.ExtensionTo = "F99";
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							// Some descriptions and codes repeat under different IDs and
							// extensions, so rows are told apart by ID and ExtensionFrom rather
							// than by their text.
							ftRec.FileTypeID = 6;
							ftRec.Description = "Barudan FMC";
							ftRec.Code = "Barudan FMC";
							ftRec.ExtensionFrom = "DAT";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 7;
							ftRec.Description = "Happy";
							ftRec.Code = "Happy";
							ftRec.ExtensionFrom = "TAP";
							ftRec.ExtensionTo = null;
							// One of the two rows that also carry a header extension next to the
							// main one.
							ftRec.ExtensionHeader = "MON";
							ftRec.Options = 3;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 8;
							ftRec.Description = "Juki B";
							ftRec.Code = "Juki B";
							ftRec.ExtensionFrom = "M3";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 9;
							ftRec.Description = "Melco Condensed";
							ftRec.Code = "Melco Condensed";
							ftRec.ExtensionFrom = "CND";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 10;
							ftRec.Description = "Melco Expanded";
							ftRec.Code = "Melco Expanded";
							ftRec.ExtensionFrom = "EXP";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 3;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 11;
							ftRec.Description = "Mitsubishi";
							ftRec.Code = "Mitsubishi";
							// Extensions here are digits, and the range runs from 100 to 249.
							ftRec.ExtensionFrom = "100";
							ftRec.ExtensionTo = "249";
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 12;
							ftRec.Description = "Pfaff";
							ftRec.Code = "Pfaff";
							ftRec.ExtensionFrom = "KSM";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 13;
							ftRec.Description = "Prowin LMU";
							ftRec.Code = "Prowin LMU";
							ftRec.ExtensionFrom = "LMU";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 14;
							ftRec.Description = "Prowin PMU";
							ftRec.Code = "Prowin PMU";
							ftRec.ExtensionFrom = "PMU";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 15;
							ftRec.Description = "Tajima Barudan";
							ftRec.Code = "Tajima Barudan";
							ftRec.ExtensionFrom = "DSB";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 16;
							ftRec.Description = "Tajima";
							ftRec.Code = "Tajima";
							ftRec.ExtensionFrom = "DST";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 3;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 17;
							ftRec.Description = "Toyota";
							ftRec.Code = "Toyota";
							ftRec.ExtensionFrom = "10o";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = "00o";
							ftRec.Options = 3;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 18;
							ftRec.Description = "Wilcom Tajima";
							ftRec.Code = "Wilcom Tajima";
							ftRec.ExtensionFrom = "T01";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 19;
							ftRec.Description = "Wilcom Eltac";
							ftRec.Code = "Wilcom Eltac";
							ftRec.ExtensionFrom = "T02";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 20;
							ftRec.Description = "Wilcom Barudan";
							ftRec.Code = "Wilcom Barudan";
							ftRec.ExtensionFrom = "T03";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 21;
							ftRec.Description = "Wilcom Zsk";
							ftRec.Code = "Wilcom Zsk";
							ftRec.ExtensionFrom = "T05";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 22;
							ftRec.Description = "Wilcom Pfaff";
							ftRec.Code = "Wilcom Pfaff";
							ftRec.ExtensionFrom = "T09";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 23;
							ftRec.Description = "Millennium";
							ftRec.Code = "Millennium CXM";
							ftRec.ExtensionFrom = "CXM";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 24;
							ftRec.Description = "Tajima Zsk";
							ftRec.Code = "Tajima Zsk";
							ftRec.ExtensionFrom = "DSZ";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 3;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 25;
							ftRec.Description = "Tajima TBF";
							ftRec.Code = "Tajima TBF";
							ftRec.ExtensionFrom = "TBF";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 3;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 26;
							ftRec.Description = "Wilcom Marco";
							ftRec.Code = "Wilcom Marco";
							ftRec.ExtensionFrom = "T04";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 27;
							ftRec.Description = "HPGL";
							ftRec.Code = "HPGL";
							ftRec.ExtensionFrom = "PLT";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 7;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 28;
							ftRec.Description = "Windows Meta File";
							ftRec.Code = "MetaFile";
							ftRec.ExtensionFrom = "WMF";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 29;
							ftRec.Description = "Enhanced Meta File";
							ftRec.Code = "MetaFile";
							ftRec.ExtensionFrom = "EMF";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 30;
							ftRec.Description = "AutoDesk";
							ftRec.Code = "AutoDesk";
							ftRec.ExtensionFrom = "DXF";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 31;
							ftRec.Description = "AutoDesk";
							ftRec.Code = "AutoDesk";
							ftRec.ExtensionFrom = "DWG";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 32;
							ftRec.Description = "Adobe Illustrator";
							ftRec.Code = "AdobeIll_PostScript";
							ftRec.ExtensionFrom = "AI";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 33;
							ftRec.Description = "Post Script";
							ftRec.Code = "AdobeIll_PostScript";
							ftRec.ExtensionFrom = "EPS";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 34;
							ftRec.Description = "Proflex LAM";
							ftRec.Code = "Proflex LAM";
							ftRec.ExtensionFrom = "LAM";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 35;
							ftRec.Description = "Proflex PUM";
							ftRec.Code = "Proflex PUM";
							ftRec.ExtensionFrom = "PUM";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 36;
							ftRec.Description = "Focus";
							ftRec.Code = "Focus FCS";
							ftRec.ExtensionFrom = "FCS";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 37;
							ftRec.Description = "FocusCUT";
							ftRec.Code = "Focus TGL";
							ftRec.ExtensionFrom = "TGL";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 38;
							ftRec.Description = "Bellario CUT 2005";
							ftRec.Code = "File CUT 2005";
							ftRec.ExtensionFrom = "CU7";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 39;
							ftRec.Description = "Image BMP";
							ftRec.Code = "Image BMP";
							ftRec.ExtensionFrom = "BMP";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 40;
							ftRec.Description = "Image JPG";
							ftRec.Code = "Image JPG";
							ftRec.ExtensionFrom = "JPG";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 41;
							ftRec.Description = "Image JPG";
							ftRec.Code = "Image JPG";
							ftRec.ExtensionFrom = "JPEG";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 42;
							ftRec.Description = "Image GIF";
							ftRec.Code = "Image GIF";
							ftRec.ExtensionFrom = "GIF";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 43;
							ftRec.Description = "Image PNG";
							ftRec.Code = "Image PNG";
							ftRec.ExtensionFrom = "PNG";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 44;
							ftRec.Description = "Image TIF";
							ftRec.Code = "Image TIF";
							ftRec.ExtensionFrom = "TIF";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.FileTypes.Add(ftRec);
							ftRec = new FileTypes();

							ftRec.FileTypeID = 45;
							ftRec.Description = "Image TIF";
							ftRec.Code = "Image TIF";
							ftRec.ExtensionFrom = "TIFF";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.FileTypes.Add(ftRec);

							// Four note types with IDs 1 to 4 complete the seed data.
							NoteTypes nRec = new NoteTypes();
							nRec.NoteTypeID = 1;
							nRec.NoteName = "Comment";
							mySqlDb.NoteTypes.Add(nRec);
							nRec = new NoteTypes();
							nRec.NoteTypeID = 2;
							nRec.NoteName = "AddNew";
							mySqlDb.NoteTypes.Add(nRec);
							nRec = new NoteTypes();
							nRec.NoteTypeID = 3;
							nRec.NoteName = "Update";
							mySqlDb.NoteTypes.Add(nRec);
							nRec = new NoteTypes();
							nRec.NoteTypeID = 4;
							nRec.NoteName = "ChangeVersion";
							mySqlDb.NoteTypes.Add(nRec);

							try
							{
								// All seed rows are written by this single SaveChanges; if it
								// throws, the method returns false even though the database was
								// already created above.
								mySqlDb.SaveChanges();
							}
							catch (Exception) { IsOk = false; }
						}
					}
				}
				catch (Exception)
				{
					IsOk = false;
				}
			}

			return IsOk;
		}

		/// <summary>
		/// Creates the new MySql database.
		/// </summary>
		/// <param name="currServer">The current server.</param>
		/// <param name="pcName">Name of the pc.</param>
		/// <param name="databaseName">Name of the database.</param>
		/// <param name="localPath">The local path.</param>
		/// <param name="remotePath">The remote path.</param>
		/// <returns></returns>
		private bool CreateNewMySqlDatabase(ServerCredentials currServer, string pcName, string databaseName, string localPath, string remotePath)
		{
			// Mirrors CreateNewSqlServerDatabase through the MySQL entity model, whose entity and
			// set names are lower case; it writes the same configuration, file type and note type
			// rows with the same IDs and values.
			bool IsOk = (currServer.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL);
			if (IsOk)
			{
				try
				{
					string connString = currServer.GetModelConnectionString(databaseName);
					using (dboMySqlEntities mySqlDb = new dboMySqlEntities(connString))
					{
						// As in the SQL Server version, a database that already exists returns
						// false and receives no seed rows.
						IsOk = mySqlDb.Database.CreateIfNotExists();

						if (IsOk)
						{
							configuration newRec = new configuration();
							newRec.Description = "PcName";
							newRec.ConfigValue = pcName;
							mySqlDb.configuration.Add(newRec);
							newRec = new configuration();
							newRec.Description = "LocalPath";
							newRec.ConfigValue = localPath;
							mySqlDb.configuration.Add(newRec);
							newRec = new configuration();
							newRec.Description = "RemotePath";
							newRec.ConfigValue = remotePath;
							mySqlDb.configuration.Add(newRec);

							filetypes ftRec = new filetypes();

							ftRec.FileTypeID = 1;
							ftRec.Description = "Barudan FDR";
							ftRec.Code = "Barudan FDR";
							ftRec.ExtensionFrom = "FDR";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 2;
							ftRec.Description = "Barudan FMC";
							ftRec.Code = "Barudan FMC";
							ftRec.ExtensionFrom = "FMC";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 3;
							ftRec.Description = "Barudan";
							ftRec.Code = "Barudan Ultramatic";
							ftRec.ExtensionFrom = "U01";
							ftRec.ExtensionTo = "U99";
							ftRec.ExtensionHeader = null;
							ftRec.Options = 3;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 4;
							ftRec.Description = "Barudan Tajima";
							ftRec.Code = "Barudan Eltac";
							ftRec.ExtensionFrom = "E01";
							ftRec.ExtensionTo = "E99";
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 5;
							ftRec.Description = "Barudan ZSK";
							ftRec.Code = "Barudan Fortron";
							ftRec.ExtensionFrom = "F01";
							ftRec.ExtensionTo = "F99";
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 6;
							ftRec.Description = "Barudan FMC";
							ftRec.Code = "Barudan FMC";
							ftRec.ExtensionFrom = "DAT";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 7;
							ftRec.Description = "Happy";
							ftRec.Code = "Happy";
							ftRec.ExtensionFrom = "TAP";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = "MON";
							ftRec.Options = 3;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 8;
							ftRec.Description = "Juki B";
							ftRec.Code = "Juki B";
							ftRec.ExtensionFrom = "M3";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 9;
							ftRec.Description = "Melco Condensed";
							ftRec.Code = "Melco Condensed";
							ftRec.ExtensionFrom = "CND";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 10;
							ftRec.Description = "Melco Expanded";
							ftRec.Code = "Melco Expanded";
							ftRec.ExtensionFrom = "EXP";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 3;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 11;
							ftRec.Description = "Mitsubishi";
							ftRec.Code = "Mitsubishi";
							ftRec.ExtensionFrom = "100";
							ftRec.ExtensionTo = "249";
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 12;
							ftRec.Description = "Pfaff";
							ftRec.Code = "Pfaff";
							ftRec.ExtensionFrom = "KSM";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 13;
							ftRec.Description = "Prowin LMU";
							ftRec.Code = "Prowin LMU";
							ftRec.ExtensionFrom = "LMU";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 14;
							ftRec.Description = "Prowin PMU";
							ftRec.Code = "Prowin PMU";
							ftRec.ExtensionFrom = "PMU";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 15;
							ftRec.Description = "Tajima Barudan";
							ftRec.Code = "Tajima Barudan";
							ftRec.ExtensionFrom = "DSB";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 16;
							ftRec.Description = "Tajima";
							ftRec.Code = "Tajima";
							ftRec.ExtensionFrom = "DST";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 3;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 17;
							ftRec.Description = "Toyota";
							ftRec.Code = "Toyota";
							ftRec.ExtensionFrom = "10o";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = "00o";
							ftRec.Options = 3;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 18;
							ftRec.Description = "Wilcom Tajima";
							ftRec.Code = "Wilcom Tajima";
							ftRec.ExtensionFrom = "T01";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 19;
							ftRec.Description = "Wilcom Eltac";
							ftRec.Code = "Wilcom Eltac";
							ftRec.ExtensionFrom = "T02";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 20;
							ftRec.Description = "Wilcom Barudan";
							ftRec.Code = "Wilcom Barudan";
							ftRec.ExtensionFrom = "T03";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 21;
							ftRec.Description = "Wilcom Zsk";
							ftRec.Code = "Wilcom Zsk";
							ftRec.ExtensionFrom = "T05";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 22;
							ftRec.Description = "Wilcom Pfaff";
							ftRec.Code = "Wilcom Pfaff";
							ftRec.ExtensionFrom = "T09";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 23;
							ftRec.Description = "Millennium";
							ftRec.Code = "Millennium CXM";
							ftRec.ExtensionFrom = "CXM";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 24;
							ftRec.Description = "Tajima Zsk";
							ftRec.Code = "Tajima Zsk";
							ftRec.ExtensionFrom = "DSZ";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 3;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 25;
							ftRec.Description = "Tajima TBF";
							ftRec.Code = "Tajima TBF";
							ftRec.ExtensionFrom = "TBF";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 3;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 26;
							ftRec.Description = "Wilcom Marco";
							ftRec.Code = "Wilcom Marco";
							ftRec.ExtensionFrom = "T04";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 27;
							ftRec.Description = "HPGL";
							ftRec.Code = "HPGL";
							ftRec.ExtensionFrom = "PLT";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 7;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 28;
							ftRec.Description = "Windows Meta File";
							ftRec.Code = "MetaFile";
							ftRec.ExtensionFrom = "WMF";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 29;
							ftRec.Description = "Enhanced Meta File";
							ftRec.Code = "MetaFile";
							ftRec.ExtensionFrom = "EMF";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 30;
							ftRec.Description = "AutoDesk";
							ftRec.Code = "AutoDesk";
							ftRec.ExtensionFrom = "DXF";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 31;
							ftRec.Description = "AutoDesk";
							ftRec.Code = "AutoDesk";
							ftRec.ExtensionFrom = "DWG";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 32;
							ftRec.Description = "Adobe Illustrator";
							ftRec.Code = "AdobeIll_PostScript";
							ftRec.ExtensionFrom = "AI";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 33;
							ftRec.Description = "Post Script";
							ftRec.Code = "AdobeIll_PostScript";
							ftRec.ExtensionFrom = "EPS";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 34;
							ftRec.Description = "Proflex LAM";
							ftRec.Code = "Proflex LAM";
							ftRec.ExtensionFrom = "LAM";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 35;
							ftRec.Description = "Proflex PUM";
							ftRec.Code = "Proflex PUM";
							ftRec.ExtensionFrom = "PUM";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 1;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 36;
							ftRec.Description = "Focus";
							ftRec.Code = "Focus FCS";
							ftRec.ExtensionFrom = "FCS";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 37;
							ftRec.Description = "FocusCUT";
							ftRec.Code = "Focus TGL";
							ftRec.ExtensionFrom = "TGL";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 38;
							ftRec.Description = "Bellario CUT 2005";
							ftRec.Code = "File CUT 2005";
							ftRec.ExtensionFrom = "CU7";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 39;
							ftRec.Description = "Image BMP";
							ftRec.Code = "Image BMP";
							ftRec.ExtensionFrom = "BMP";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 40;
							ftRec.Description = "Image JPG";
							ftRec.Code = "Image JPG";
							ftRec.ExtensionFrom = "JPG";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 41;
							ftRec.Description = "Image JPG";
							ftRec.Code = "Image JPG";
							ftRec.ExtensionFrom = "JPEG";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 42;
							ftRec.Description = "Image GIF";
							ftRec.Code = "Image GIF";
							ftRec.ExtensionFrom = "GIF";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 43;
							ftRec.Description = "Image PNG";
							ftRec.Code = "Image PNG";
							ftRec.ExtensionFrom = "PNG";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 44;
							ftRec.Description = "Image TIF";
							ftRec.Code = "Image TIF";
							ftRec.ExtensionFrom = "TIF";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.filetypes.Add(ftRec);
							ftRec = new filetypes();

							ftRec.FileTypeID = 45;
							ftRec.Description = "Image TIF";
							ftRec.Code = "Image TIF";
							ftRec.ExtensionFrom = "TIFF";
							ftRec.ExtensionTo = null;
							ftRec.ExtensionHeader = null;
							ftRec.Options = 5;
							mySqlDb.filetypes.Add(ftRec);

							notetypes nRec = new notetypes();
							nRec.NoteTypeID = 1;
							nRec.NoteName = "Comment";
							mySqlDb.notetypes.Add(nRec);
							nRec = new notetypes();
							nRec.NoteTypeID = 2;
							nRec.NoteName = "AddNew";
							mySqlDb.notetypes.Add(nRec);
							nRec = new notetypes();
							nRec.NoteTypeID = 3;
							nRec.NoteName = "Update";
							mySqlDb.notetypes.Add(nRec);
							nRec = new notetypes();
							nRec.NoteTypeID = 4;
							nRec.NoteName = "ChangeVersion";
							mySqlDb.notetypes.Add(nRec);
							try
							{
								// One save writes every MySQL seed row; an exception turns the
								// result to false after the database already exists.
								mySqlDb.SaveChanges();
							}
							catch (Exception) { IsOk = false; }
						}
					}
				}
				catch (Exception)
				{
					IsOk = false;
				}
			}

			return IsOk;
		}

		/// <summary>
		/// Deletes the SQL server database.
		/// </summary>
		/// <param name="currServer">The current server.</param>
		/// <param name="databaseName">Name of the database.</param>
		private bool DeleteSqlServerDatabase(ServerCredentials currServer, string databaseName, ref bool isFound)
		{
			// isFound is reset first, so the caller sees false whenever the existence check throws
			// or is not reached; a database that does not exist returns true with isFound false
			// and nothing dropped.
			isFound = false;

			bool IsOk = (currServer.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER);
			if (IsOk)
			{
				try
				{
					#region CONNECTION - USE database
					string connString = currServer.GetModelConnectionString(databaseName);
					try
					{
						using (dboSqlServerEntities sqlSrvDb = new dboSqlServerEntities(connString))
						{
							// Existence is checked through the entity model's connection string
							// for that database; an exception here sets the result to false and
							// leaves isFound false.
							isFound = sqlSrvDb.Database.Exists();
						}
					}
					catch (Exception)
					{
						// Nothing at the moment: erro can be caused from non existence database, and in this case
						// this exception is not informative
						IsOk = false;
					}
					#endregion .........................

					if (IsOk)
					{
						if (isFound)
						{
							#region CONNECTION - USE master
							// The drop runs from a connection to master, since SQL Server refuses
							// to drop a database that the dropping connection is using.
							connString = currServer.GetConnectionString("master");

							SqlConnection cnMaster = new SqlConnection(connString);
							try
							{
								cnMaster.Open();
								// ---------

								string useCmd = "USE master;";
								SqlCommand cmdUse = new SqlCommand(useCmd, cnMaster);
								cmdUse.ExecuteNonQuery();

								// Close all the previous connection on the database
								string cmdSingle = "ALTER DATABASE " + QuoteSqlServerName(databaseName) + " SET SINGLE_USER WITH ROLLBACK IMMEDIATE;";
								// ROLLBACK IMMEDIATE rolls back the open transactions of other
								// sessions instead of waiting for them, so the DROP that follows
								// is not blocked by other connections.
								SqlCommand cmdSetSingleUser = new SqlCommand(cmdSingle, cnMaster);
								cmdSetSingleUser.ExecuteNonQuery();

								// Drop the database definitely
								string cmdDrop = "DROP DATABASE " + QuoteSqlServerName(databaseName) + ";";
								SqlCommand cmdDropDb = new SqlCommand(cmdDrop, cnMaster);
								cmdDropDb.ExecuteNonQuery();
							}
							catch (SqlException sqlEx)
							{
								IsOk = false;

								// SQL errors are shown here with their number and text, so a
								// caller's own failure dialog follows this one.
								System.Windows.MessageBox.Show(sqlEx.Number.ToString() + ": " + sqlEx.Message);
							}
							catch (Exception ex)
							{
								IsOk = false;

								System.Windows.MessageBox.Show(ex.Message);
							}
							finally
							{
								// ---------
								cnMaster.Close();
							}
							#endregion .........................
						}
					}
				}
				catch (Exception)
				{
					IsOk = false;
				}
			}

			return IsOk;
		}

		/// <summary>
		/// Deletes the my SQL database.
		/// </summary>
		/// <param name="currServer">The current server.</param>
		/// <param name="databaseName">Name of the database.</param>
		/// <param name="isFound">if set to <c>true</c> [is found].</param>
		/// <returns></returns>
		private bool DeleteMySqlDatabase(ServerCredentials currServer, string databaseName, ref bool isFound)
		{
			// Follows the SQL Server flow: check existence through the model, then drop from a
			// connection to the server's mysql system database, with the name backtick-quoted.
			isFound = false;

			bool IsOk = (currServer.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL);
			if (IsOk)
			{
				try
				{
					#region CONNECTION - DEFINE CONNECTION MySqlDatabase PARAM - CREATE SQL DATABASE
					string connString = currServer.GetModelConnectionString(databaseName);
					try
					{
						using (dboMySqlEntities mySqlDb = new dboMySqlEntities(connString))
						{
							isFound = mySqlDb.Database.Exists();
						}
					}
					catch (Exception)
					{
						// Nothing at the moment: erro can be caused from non existence database, and in this case
						// this exception is not informative
						IsOk = false;
					}
					#endregion .................

					if (IsOk)
					{
						if (isFound)
						{
							#region CONNECTION - DEFINE CONNECTION MySqlDatabase PARAM
							connString = currServer.GetConnectionString("mysql");

							MySqlConnection cnMaster = new MySqlConnection(connString);
							try
							{
								cnMaster.Open();
								// ---------

								string cmdDrop = "DROP DATABASE IF EXISTS " + QuoteMySqlName(databaseName) + ";";
								// IF EXISTS keeps a database that disappeared after the existence
								// check from raising an error.
								MySqlCommand cmdDropDb = new MySqlCommand(cmdDrop, cnMaster);
								cmdDropDb.ExecuteNonQuery();
							}
							catch (MySqlException mySqlEx)
							{
								IsOk = false;

								System.Windows.MessageBox.Show(mySqlEx.Number.ToString() + ": " + mySqlEx.Message);
							}
							catch (Exception ex)
							{
								IsOk = false;

								System.Windows.MessageBox.Show(ex.Message);
							}
							finally
							{
								// ---------
								cnMaster.Close();
							}
							#endregion .................
						}
					}
				}
				catch (Exception)
				{
					IsOk = false;
				}
			}

			return IsOk;
		}

		/// <summary>
		/// Deletes the SQL server login.
		/// </summary>
		/// <param name="currServer">The current server.</param>
		/// <param name="delLoginId">The login id to delete.</param>
		/// <returns></returns>
		private bool DeleteSqlServerLogin(ServerCredentials currServer, string delLoginId)
		{
			bool IsOk = (currServer.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER);
			if (IsOk)
			{
				try
				{
					string connString = currServer.GetConnectionString();
					SqlConnection myConn = new SqlConnection(connString);
					// One batch switches to the current database, drops the database user, then
					// drops the server login; each name is bracket-quoted.
					SqlCommand myCmd = new SqlCommand("USE " + QuoteSqlServerName(_SvrCredentialsList.GetCurrentDatabaseName()) + "; DROP USER " + QuoteSqlServerName(delLoginId) + "; DROP LOGIN " + QuoteSqlServerName(delLoginId) + ";", myConn);
					try
					{
						myConn.Open();
						myCmd.ExecuteNonQuery();
					}
					catch (SqlException sqlEx)
					{
						IsOk = false;

						// The localized messages cover two error numbers here; any other number is
						// shown with the server's text.
						if (sqlEx.Number == 15151)
						{
							System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("AdminWindow_LoginNotExistsError"));
						}
						else if (sqlEx.Number == 15007)
						{
							System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("AdminWindow_LoginAlreadyLoggedError"));
						}
						else
						{
							System.Windows.MessageBox.Show(sqlEx.Number.ToString() + ": " + sqlEx.Message);
						}
					}
					catch (Exception ex)
					{
						IsOk = false;
						System.Windows.MessageBox.Show(ex.Message);
					}
					finally
					{
						//---------------------
						myConn.Close();
					}
				}
				catch (Exception)
				{
					IsOk = false;
				}
			}

			return IsOk;
		}

		/// <summary>
		/// Deletes the my SQL login.
		/// </summary>
		/// <param name="currServer">The current server.</param>
		/// <param name="delLoginId">The login id to delete.</param>
		/// <returns></returns>
		private bool DeleteMySqlLogin(ServerCredentials currServer, string delLoginId)
		{
			bool IsOk = (currServer.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL);
			if (IsOk)
			{
				try
				{
					string connString = currServer.GetConnectionString();
					MySqlConnection myConn = new MySqlConnection(connString);
					// The account is addressed as login@host with the server's name as host, e.g.
					// login "user1" on server "db01" drops 'user1'@'db01'; both parts are escaped
					// for single-quoted literals.
					MySqlCommand myCmd = new MySqlCommand("DROP USER '" + EscapeMySqlString(delLoginId) + "'@'" + EscapeMySqlString(currServer.ServerName) + "';", myConn);
					try
					{
						myConn.Open();
						myCmd.ExecuteNonQuery();
					}
					catch (MySqlException mySqlEx)
					{
						IsOk = false;

						System.Windows.MessageBox.Show(mySqlEx.Number.ToString() + ": " + mySqlEx.Message);
					}
					catch (Exception ex)
					{
						IsOk = false;
						System.Windows.MessageBox.Show(ex.Message);
					}
					finally
					{
						myConn.Close();
					}
				}
				catch (Exception)
				{
					IsOk = false;
				}
			}

			return IsOk;
		}

		/// <summary>
		/// Enables the SQL server login.
		/// </summary>
		/// <param name="currServer">The current server.</param>
		/// <param name="updLoginId">The updated login id.</param>
		/// <returns></returns>
		private bool EnableSqlServerLogin(ServerCredentials currServer, string updLoginId)
		{
			bool IsOk = (currServer.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER);
			if (IsOk)
			{
				try
				{
					string connString = currServer.GetConnectionString();
					SqlConnection myConn = new SqlConnection(connString);
					// ALTER LOGIN ... ENABLE on the bracket-quoted name; the error numbers get the
					// same messages as in btnCreateNewLogin.
					SqlCommand myCmd = new SqlCommand("ALTER LOGIN " + QuoteSqlServerName(updLoginId) + " ENABLE;", myConn);
					try
					{
						myConn.Open();
						myCmd.ExecuteNonQuery();
					}
					catch (SqlException sqlEx)
					{
						IsOk = false;

						if (sqlEx.Number == 15151)
						{
							System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("AdminWindow_LoginNotExistsError"));
						}
						else if (sqlEx.Number == 18470)
						{
							System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("AdminWindow_AccountDisabledError"));
						}
						else if (sqlEx.Number == 15007)
						{
							System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("AdminWindow_LoginAlreadyLoggedError"));
						}
						else
						{
							System.Windows.MessageBox.Show(sqlEx.Number.ToString() + ": " + sqlEx.Message);
						}
					}
					catch (Exception ex)
					{
						IsOk = false;
						System.Windows.MessageBox.Show(ex.Message);
					}
					finally
					{
						//---------------------
						myConn.Close();
					}
				}
				catch (Exception)
				{
					IsOk = false;
				}
			}

			return IsOk;
		}

		/// <summary>
		/// Enables the my SQL login.
		/// </summary>
		/// <param name="currServer">The current server.</param>
		/// <param name="updLoginId">The updated login id.</param>
		/// <returns></returns>
		private bool EnableMySqlLogin(ServerCredentials currServer, string updLoginId)
		{
			bool IsOk = (currServer.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL);
			if (IsOk)
			{
				try
				{
					string connString = currServer.GetConnectionString();
					MySqlConnection myConn = new MySqlConnection(connString);
					// Enabling grants all privileges on every database and table (*.*) to the
					// account login@server-name; DisableMySqlLogin revokes the same set.
					MySqlCommand myCmd = new MySqlCommand("GRANT ALL PRIVILEGES ON *.* TO '" + EscapeMySqlString(updLoginId) + "'@'" + EscapeMySqlString(currServer.ServerName) + "';", myConn);
					try
					{
						myConn.Open();
						myCmd.ExecuteNonQuery();
					}
					catch (MySqlException mySqlEx)
					{
						IsOk = false;

						System.Windows.MessageBox.Show(mySqlEx.Number.ToString() + ": " + mySqlEx.Message);
					}
					catch (Exception ex)
					{
						IsOk = false;
						System.Windows.MessageBox.Show(ex.Message);
					}
					finally
					{
						myConn.Close();
					}
				}
				catch (Exception)
				{
					IsOk = false;
				}
			}

			return IsOk;
		}

		/// <summary>
		/// Disables the SQL server login.
		/// </summary>
		/// <param name="currServer">The current server.</param>
		/// <param name="updLoginId">The updated login id.</param>
		/// <returns></returns>
		private bool DisableSqlServerLogin(ServerCredentials currServer, string updLoginId)
		{
			bool IsOk = (currServer.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER);
			if (IsOk)
			{
				try
				{
					string connString = currServer.GetConnectionString();
					SqlConnection myConn = new SqlConnection(connString);
					// The DISABLE counterpart of EnableSqlServerLogin, with the same error-number
					// messages.
					SqlCommand myCmd = new SqlCommand("ALTER LOGIN " + QuoteSqlServerName(updLoginId) + " DISABLE;", myConn);
					try
					{
						myConn.Open();
						myCmd.ExecuteNonQuery();
					}
					catch (SqlException sqlEx)
					{
						IsOk = false;

						if (sqlEx.Number == 15151)
						{
							System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("AdminWindow_LoginNotExistsError"));
						}
						else if (sqlEx.Number == 18470)
						{
							System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("AdminWindow_AccountDisabledError"));
						}
						else if (sqlEx.Number == 15007)
						{
							System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("AdminWindow_LoginAlreadyLoggedError"));
						}
						else
						{
							System.Windows.MessageBox.Show(sqlEx.Number.ToString() + ": " + sqlEx.Message);
						}
					}
					catch (Exception ex)
					{
						IsOk = false;
						System.Windows.MessageBox.Show(ex.Message);
					}
					finally
					{
						//---------------------
						myConn.Close();
					}
				}
				catch (Exception)
				{
					IsOk = false;
				}
			}

			return IsOk;
		}

		/// <summary>
		/// Disables the my SQL login.
		/// </summary>
		/// <param name="currServer">The current server.</param>
		/// <param name="updLoginId">The updated login id.</param>
		/// <returns></returns>
		private bool DisableMySqlLogin(ServerCredentials currServer, string updLoginId)
		{
			bool IsOk = (currServer.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL);
			if (IsOk)
			{
				try
				{
					string connString = currServer.GetConnectionString();
					MySqlConnection myConn = new MySqlConnection(connString);
					// Disabling revokes all privileges on *.* from the same login@server-name
					// account that enabling grants them to.
					MySqlCommand myCmd = new MySqlCommand("REVOKE ALL PRIVILEGES ON *.* FROM '" + EscapeMySqlString(updLoginId) + "'@'" + EscapeMySqlString(currServer.ServerName) + "';", myConn);
					try
					{
						myConn.Open();
						myCmd.ExecuteNonQuery();
					}
					catch (MySqlException mySqlEx)
					{
						IsOk = false;

						System.Windows.MessageBox.Show(mySqlEx.Number.ToString() + ": " + mySqlEx.Message);
					}
					catch (Exception ex)
					{
						IsOk = false;
						System.Windows.MessageBox.Show(ex.Message);
					}
					finally
					{
						myConn.Close();
					}
				}
				catch (Exception)
				{
					IsOk = false;
				}
			}

			return IsOk;
		}

		/// <summary>
		/// Changes the SQL server login password.
		/// </summary>
		/// <param name="currServer">The current server.</param>
		/// <param name="updLoginId">The updated login id.</param>
		/// <param name="newPassword">The new password.</param>
		/// <returns></returns>
		private bool ChangeSqlServerLoginPassword(ServerCredentials currServer, string updLoginId, string newPassword)
		{
			bool IsOk = (currServer.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER);
			if (IsOk)
			{
				try
				{
					string connString = currServer.GetConnectionString();
					SqlConnection myConn = new SqlConnection(connString);
					// The login keeps its own name through WITH NAME and gets the new password as
					// a Unicode literal with single quotes doubled, e.g. the password It's1 is
					// sent as N'It''s1'.
					SqlCommand myCmd = new SqlCommand("ALTER LOGIN " + QuoteSqlServerName(updLoginId) + " WITH NAME = " + QuoteSqlServerName(updLoginId) + ", PASSWORD = N'" + EscapeSqlServerString(newPassword) + "';", myConn);
					try
					{
						myConn.Open();
						myCmd.ExecuteNonQuery();
					}
					catch (SqlException sqlEx)
					{
						IsOk = false;

						if (sqlEx.Number == 15151)
						{
							System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("AdminWindow_LoginNotExistsError"));
						}
						else if (sqlEx.Number == 18470)
						{
							System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("AdminWindow_AccountDisabledError"));
						}
						else
						{
							System.Windows.MessageBox.Show(sqlEx.Number.ToString() + ": " + sqlEx.Message);
						}
					}
					catch (Exception ex)
					{
						IsOk = false;
						System.Windows.MessageBox.Show(ex.Message);
					}
					finally
					{
						//---------------------
						myConn.Close();
					}
				}
				catch (Exception)
				{
					IsOk = false;
				}
			}

			return IsOk;
		}

		/// <summary>
		/// Changes the my SQL login password.
		/// </summary>
		/// <param name="currServer">The current server.</param>
		/// <param name="updLoginId">The updated login id.</param>
		/// <param name="newPassword">The new password.</param>
		/// <returns></returns>
		private bool ChangeMySqlLoginPassword(ServerCredentials currServer, string updLoginId, string newPassword)
		{
			bool IsOk = (currServer.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL);
			if (IsOk)
			{
				try
				{
					string connString = currServer.GetConnectionString();
					MySqlConnection myConn = new MySqlConnection(connString);
					// The new password is passed through the server's PASSWORD() function; login,
					// host and password are each escaped, e.g. a\b is sent as a\\b inside the
					// quotes.
					MySqlCommand myCmd = new MySqlCommand("SET PASSWORD FOR '" + EscapeMySqlString(updLoginId) + "'@'" + EscapeMySqlString(currServer.ServerName) + "' = PASSWORD('" + EscapeMySqlString(newPassword) + "');", myConn);
					try
					{
						myConn.Open();
						myCmd.ExecuteNonQuery();
					}
					catch (MySqlException mySqlEx)
					{
						IsOk = false;

						System.Windows.MessageBox.Show(mySqlEx.Number.ToString() + ": " + mySqlEx.Message);
					}
					catch (Exception ex)
					{
						IsOk = false;
						System.Windows.MessageBox.Show(ex.Message);
					}
					finally
					{
						myConn.Close();
					}
				}
				catch (Exception)
				{
					IsOk = false;
				}
			}

			return IsOk;
		}

		/// <summary>
		/// Loads the SQL server login list.
		/// </summary>
		/// <param name="currServer">The current server.</param>
		/// <returns></returns>
		private DataSet LoadSqlServerLoginList(ServerCredentials currServer)
		{
			// Returns a DataSet whose first table lists name and is_disabled for server principals
			// whose default database is the current database, sorted by name, or null on any
			// failure or for another server type.
			DataSet dSet = new DataSet();

			bool IsOk = currServer.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
			if (IsOk)
			{
				try
				{
					string connString = currServer.GetConnectionString();
					using (SqlConnection myConn = new SqlConnection(connString))
					{
						try
						{
							SqlDataAdapter myAdapter = new SqlDataAdapter("SELECT name, is_disabled FROM sys.server_principals WHERE default_database_name = @DatabaseName ORDER BY name;", myConn);
							// The database name goes in as a parameter rather than into the SQL
							// text, and an empty string is passed when the name is null.
							myAdapter.SelectCommand.Parameters.AddWithValue("@DatabaseName", currServer.GetCurrentDatabaseInfo().DatabaseName ?? string.Empty);
							// Fill opens and closes the connection itself, and the using block
							// disposes it afterwards.
							myAdapter.Fill(dSet);
						}
						catch (Exception)
						{
							IsOk = false;
						}
					}
				}
				catch (Exception)
				{
					IsOk = false;
				}
			}

			if (IsOk)
			{
				return dSet;
			}

			// Null rather than an empty DataSet signals failure, which is what LoadLoginList
			// tests.
			return null;
		}

		/// <summary>
		/// Loads the my SQL login list.
		/// </summary>
		/// <param name="currServer">The current server.</param>
		/// <returns></returns>
		private DataSet LoadMySqlLoginList(ServerCredentials currServer)
		{
			DataSet dSet = new DataSet();

			bool IsOk = currServer.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL;
			if (IsOk)
			{
				try
				{
					string connString = currServer.GetConnectionString();
					using (MySqlConnection myConn = new MySqlConnection(connString))
					{
						try
						{
							// Reads per-database grants from the mysql.db table: each distinct
							// user with a row for the current database is listed, and is_disabled
							// is 'False' when Select_priv is 'Y' and 'True' otherwise, with the
							// same column names as the SQL Server query so LoadLoginList handles
							// both alike.
							MySqlDataAdapter myAdapter = new MySqlDataAdapter("SELECT DISTINCT User AS name, IF(Select_priv = 'Y', 'False', 'True') AS is_disabled FROM mysql.db WHERE Db = @DatabaseName ORDER BY name;", myConn);
							myAdapter.SelectCommand.Parameters.AddWithValue("@DatabaseName", currServer.GetCurrentDatabaseInfo().DatabaseName ?? string.Empty);
							myAdapter.Fill(dSet);
						}
						catch (Exception)
						{
							IsOk = false;
						}
					}
				}
				catch (Exception)
				{
					IsOk = false;
				}
			}

			if (IsOk)
			{
				return dSet;
			}

			return null;
		}

		/// <summary>
		/// Quotes a SQL Server identifier between square brackets.
		/// </summary>
		/// <param name="name">The identifier.</param>
		/// <returns></returns>
		private static string QuoteSqlServerName(string name)
		{
			// Wraps the name in square brackets and doubles each closing bracket so it cannot end
			// the identifier early, e.g. a]b becomes [a]]b]; null becomes [].
			return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
		}

		/// <summary>
		/// Escapes a value to be placed inside a SQL Server string literal.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		private static string EscapeSqlServerString(string value)
		{
			// Doubles single quotes, e.g. It's becomes It''s; null becomes an empty string, and
			// the caller adds the surrounding quotes.
			return (value ?? string.Empty).Replace("'", "''");
		}

		/// <summary>
		/// Quotes a MySql identifier between backticks.
		/// </summary>
		/// <param name="name">The identifier.</param>
		/// <returns></returns>
		private static string QuoteMySqlName(string name)
		{
			// Wraps the name in backticks and doubles each backtick inside it, e.g. a`b becomes
			// `a``b`; null becomes ``.
			return "`" + (name ?? string.Empty).Replace("`", "``") + "`";
		}

		/// <summary>
		/// Escapes a value to be placed inside a MySql string literal.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		private static string EscapeMySqlString(string value)
		{
			// Doubles backslashes, which MySQL treats as escapes inside string literals by
			// default, and then doubles single quotes, e.g. a\b'c becomes a\\b''c.
			return (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "''");
		}

		/// <summary>
		/// Refreshes the specified obj.
		/// </summary>
		/// <param name="obj">The obj.</param>
		private static void Refresh(DependencyObject obj)
		{
			// Queues an empty delegate at ApplicationIdle priority and waits for it; since Invoke
			// blocks until the dispatcher gets down to that low priority, pending layout and
			// render work, such as drawing a newly shown waiting window, is done first.
			obj.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new NoArgDelegate(delegate () { return; }));
		}

		/// <summary>
		/// Signature of the empty delegate Refresh queues on the dispatcher.
		/// </summary>
		private delegate void NoArgDelegate();

		/// <summary>
		/// Signature through which UpdateCursor is passed to Dispatcher.Invoke, with the cursor
		/// name as its one argument.
		/// </summary>
		private delegate void UpdateCursorDelegate(string cursorType);
	}
}
