/*
 * Lets the user choose a database server type, a server, a database and a login and password, all
 * kept in this window's own server credentials list. On first render the radio buttons are set
 * from the current server before their Checked handlers are attached. The window then either shows
 * the stored server and database as fixed text (login-only mode, kept only if the stored data
 * checks out) or fills the server combo from the list. Picking a server loads its stored login and
 * known user databases. OK checks the login against the server and loads the current database info
 * before closing with a true DialogResult.
 */
using ArchiveWpf.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for LoginWindow.xaml
    /// </summary>
    public partial class LoginWindow : Window
    {
        #region ==================== Classe propiety

        /// <summary>
        /// Working credentials for this window; callers read them back through SvrCredentialsList
        /// after ShowDialog returns true, as MainWindow does.
        /// </summary>
        private Archive_SelriRa.ServerCredentialsList _SvrCredentialsList;
        public Archive_SelriRa.ServerCredentialsList SvrCredentialsList
        {
            get { return _SvrCredentialsList; }
            set { _SvrCredentialsList = value; }
        }

        #endregion

        #region ==================== Classe variable

        /// <summary>
        /// When true, the window shows fixed server and database text and asks only for login and
        /// password; ContentRendered or Cancel can switch it to false.
        /// </summary>
        private bool _IsOnlyLogin;
        BellarioMultiLanguages.LanguageManager _LanguageManager;

        #endregion

        #region ==================== Constructor

        public LoginWindow()
        {
            InitializeComponent();

            _LanguageManager = new BellarioMultiLanguages.LanguageManager(this.Resources);

            _IsOnlyLogin = false;

            // The result of the file load isn't checked here, so a failed load just leaves the
            // server combo with nothing to show.
            _SvrCredentialsList = new Archive_SelriRa.ServerCredentialsList();
            _SvrCredentialsList.LoadServersFromDataFile();
        }

        public LoginWindow(Archive_SelriRa.ServerCredentialsList svrCredentialsList, bool isOnlyLogin = false)
        {
            InitializeComponent();

            _LanguageManager = new BellarioMultiLanguages.LanguageManager(this.Resources);

            _IsOnlyLogin = isOnlyLogin;
            // Builds a new list object from the passed one; callers read the result through
            // SvrCredentialsList rather than from their own argument.
            _SvrCredentialsList = new Archive_SelriRa.ServerCredentialsList(svrCredentialsList);
        }

        #endregion

        #region ==================== Window Event

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            Archive_SelriRa.ServerCredentials currentServer = _SvrCredentialsList.GetCurrentServer();
            if (currentServer != null)
            {
                // The type is chosen before the Checked handlers are attached below, so this first
                // selection does not reload the server list; the list is loaded once further down
                // instead.
                if (currentServer.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                    rbMySqlType.IsChecked = true;
                else
                    rbSqlServerType.IsChecked = true;
            }
            else
            {
                // With no current server, SQL Server is the default type.
                rbSqlServerType.IsChecked = true;
            }

            rbSqlServerType.Checked += rbSqlServerType_Checked;
            rbMySqlType.Checked += rbMySqlType_Checked;

            if (_IsOnlyLogin)
            {
                // Login-only mode needs stored server and database data that validate; otherwise
                // the window falls back to full selection mode.
                bool isOk = _SvrCredentialsList.IsCorrectCurrentDatabaseData();
                if (isOk)
                {
                    txtServerName.Text = _SvrCredentialsList.GetCurrentServerName();
                    txtDatabaseName.Text = _SvrCredentialsList.GetCurrentDatabaseName();
                    txtLogin.Text = _SvrCredentialsList.GetCurrentLoginId();
                    pwbPassword.Password = _SvrCredentialsList.GetCurrentPassword();
                }

                // Falling back here means the server combo is filled and opened below, as if no
                // server were stored.
                if (!isOk)
                    _IsOnlyLogin = false;
            }

            if (!_IsOnlyLogin)
            {
                LoadServersListFromProperties();
                cboServerName.IsDropDownOpen = true;
            }

            // Must run after _IsOnlyLogin has its final value, because layout order and visibility
            // depend on it.
            SetControlsProperties();
        }

        #endregion

        #region ==================== Control Event

        private void cboServerName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the current server first means an empty selection (index -1, as after
            // Items.Clear) leaves no current server instead of the previous one.
            _SvrCredentialsList.ResetCurrentServer();

            int selectedIndex = cboServerName.SelectedIndex;
            if (selectedIndex >= 0)
            {
                // The combo items are the plain server name strings added by the load methods, so
                // the text maps back to a list entry.
                string serverName = cboServerName.Items[selectedIndex].ToString();
                _SvrCredentialsList.SetCurrentServer(serverName);

                Archive_SelriRa.ServerCredentials currentServer = _SvrCredentialsList.GetCurrentServer();
                // Fills in the login and password stored for the chosen server, which may be
                // empty.
                txtLogin.Text = currentServer.LoginId;
                pwbPassword.Password = currentServer.Password;

                LoadDatabasesListFromProperties();

                // The database drop-down opens on its own only when at least one user database is
                // known and both login and password are filled; for example, a server with two
                // user databases but no stored password keeps it closed, and focus moves to the
                // password box below.
                cboDatabaseName.IsDropDownOpen = currentServer.DatabaseInfoList.Where(d => d.IsUserDatabase()).Count() > 0
                                                 && !String.IsNullOrEmpty(txtLogin.Text)
                                                 && !String.IsNullOrEmpty(pwbPassword.Password);
            }
            else
            {
                txtLogin.Text = String.Empty;
                pwbPassword.Password = String.Empty;
            }

            SetControlsEnabledProperties();

            // Focus goes to the first empty credential field; if both are filled, focus stays
            // where it is.
            if (String.IsNullOrEmpty(txtLogin.Text))
                txtLogin.Focus();
            else if (String.IsNullOrEmpty(pwbPassword.Password))
                pwbPassword.Focus();
        }

        /// <summary>
        /// Stores the chosen database on the current server; an empty selection leaves the previous
        /// database setting unchanged.
        /// </summary>
        private void cboDatabaseName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int selectedIndex = cboDatabaseName.SelectedIndex;
            if (selectedIndex >= 0)
            {
                string databaseName = cboDatabaseName.Items[selectedIndex].ToString();           
                _SvrCredentialsList.SetCurrentDatabase(databaseName);
            }

            SetControlsEnabledProperties();
        }

        /// <summary>
        /// LoadServersListFromNetwork sets the wait cursor, so the exception path clears it; the
        /// server combo is opened either way.
        /// </summary>
        private void btnServerRefresh_Click(object sender, RoutedEventArgs e)
        {
            btnServerRefresh.IsWaiting = true;

            try
            {
                LoadServersListFromNetwork();
            }
            catch (Exception ex)
            {
                this.Cursor = null;
            }

            btnServerRefresh.IsWaiting = false;
            cboServerName.IsDropDownOpen = true;
        }

        private void btnDatabaseRefresh_Click(object sender, RoutedEventArgs e)
        {
            btnDatabaseRefresh.IsWaiting = true;

            try
            {
                // The typed login must be accepted by the current server before its database list
                // is fetched; if it is refused, the current login is reset and the database combo
                // is not touched.
                bool isLoadAdminData = LoadAdminConnectionData();
                if (isLoadAdminData)
                    LoadDatabasesListFromNetwork();
            }
            catch (Exception ex)
            {
                this.Cursor = null;
            }

            btnDatabaseRefresh.IsWaiting = false;
            cboDatabaseName.IsDropDownOpen = true;
        }

        /// <summary>
        /// OK checks three things in order: the credentials are accepted by the current server, a
        /// current server exists, and its current database info loads. Only when all three succeed
        /// does the window close with DialogResult true. Only a refused login shows the warning
        /// box; the later failures leave the window open without a message.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            bool isOk = LoadAdminConnectionData();

            if (!isOk)
                System.Windows.MessageBox.Show(_LanguageManager.GetStringResource("LoginWindow_NoAvailableServer"), _LanguageManager.GetStringResource("LoginWindow_Warning"), MessageBoxButton.OK, MessageBoxImage.Error);

            if (isOk)
                isOk = !_SvrCredentialsList.IsNullCurrentServer();

            if (isOk)
            {
                Archive_SelriRa.ServerCredentials currentServer = _SvrCredentialsList.GetCurrentServer();
                isOk = currentServer.LoadCurrentDatabaseInfo();
            }


            if (isOk)
            {
                DialogResult = true;
                Close();
            }
        }

        /// <summary>
        /// In login-only mode, Cancel switches to full server selection instead of closing;
        /// otherwise the window closes without setting DialogResult, so ShowDialog returns false.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            if (_IsOnlyLogin)
            {
                _IsOnlyLogin = false;
                LoadServersListFromProperties();
                SetControlsProperties();
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Either type change rebuilds the server combo, filtered by the newly checked type.
        /// </summary>
        private void rbSqlServerType_Checked(object sender, RoutedEventArgs e)
        {
            LoadServersListFromProperties();
        }

        private void rbMySqlType_Checked(object sender, RoutedEventArgs e)
        {
            LoadServersListFromProperties();
        }

        #endregion

        #region ==================== Instance Function

        private void SetControlsProperties()
        {
            SetControlsVisibilityProperties();
            SetControlsEnabledProperties();
        }

        /// <summary>
        /// LoginGroup and PasswordGroup are removed first, because an element can be in the panel's
        /// Children only once. They are then reinserted after the database group in login-only
        /// mode, or straight after the server group otherwise.
        /// </summary>
        private void SetControlsVisibilityProperties()
        {
            MainStackPanel.Children.Remove(LoginGroup);
            MainStackPanel.Children.Remove(PasswordGroup);

            if (_IsOnlyLogin)
            {
                // For example, if DatabaseGroup is at index 1, LoginGroup goes to index 2 and
                // PasswordGroup to index 3.
                int index = MainStackPanel.Children.IndexOf(DatabaseGroup);
                MainStackPanel.Children.Insert(index + 1, LoginGroup);
                MainStackPanel.Children.Insert(index + 2, PasswordGroup);

                txtServerName.Visibility = Visibility.Visible;
                cboServerName.Visibility = Visibility.Collapsed;
                btnServerRefresh.Visibility = Visibility.Collapsed;

                txtDatabaseName.Visibility = Visibility.Visible;
                cboDatabaseName.Visibility = Visibility.Collapsed;
                btnDatabaseRefresh.Visibility = Visibility.Collapsed;
            }
            else
            {
                int index = MainStackPanel.Children.IndexOf(ServerGroup);
                MainStackPanel.Children.Insert(index + 1, LoginGroup);
                MainStackPanel.Children.Insert(index + 2, PasswordGroup);

                txtServerName.Visibility = Visibility.Collapsed;
                cboServerName.Visibility = Visibility.Visible;
                btnServerRefresh.Visibility = Visibility.Visible;

                txtDatabaseName.Visibility = Visibility.Collapsed;
                cboDatabaseName.Visibility = Visibility.Visible;
                btnDatabaseRefresh.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Database refresh is allowed only with a server selected, because it works on the current
        /// server.
        /// </summary>
        private void SetControlsEnabledProperties()
        {
            cboServerName.IsEnabled = cboServerName.Items.Count > 0;
            cboDatabaseName.IsEnabled = cboDatabaseName.Items.Count > 0;

            btnDatabaseRefresh.IsEnabled = cboServerName.SelectedIndex == -1 ? false : true;
        }

        /// <summary>
        /// Fills the server combo from the in-memory list without any network access, keeping only
        /// entries whose type matches the checked radio button; if neither button is checked,
        /// nothing is added.
        /// </summary>
        private void LoadServersListFromProperties()
        {
            this.Cursor = Cursors.Wait;

            // Clearing a combo that has a selection moves SelectedIndex to -1, which can raise
            // SelectionChanged and so reset the current server.
            cboServerName.Items.Clear();
            cboDatabaseName.Items.Clear();
            SetControlsEnabledProperties();

            bool isLoad;
            String serverName;

            foreach (Archive_SelriRa.ServerCredentials svrCredentials in _SvrCredentialsList.ServerList)
            {
                isLoad = false;
                // IsChecked is a nullable bool, so null counts as unchecked.
                if (rbMySqlType.IsChecked != null && (bool)rbMySqlType.IsChecked)
                        isLoad = svrCredentials.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL;
                else if (rbSqlServerType.IsChecked != null && (bool)rbSqlServerType.IsChecked)
                        isLoad = svrCredentials.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;

                if (isLoad)
                {
                    serverName = svrCredentials.ServerName;
                    cboServerName.Items.Add(serverName);
                }
            }

            SetControlsEnabledProperties();

            this.Cursor = null;
        }

        /// <summary>
        /// Reloads the data file and, for the SQL Server type only, also searches the network;
        /// MySQL shows only entries from the file. If either load fails, both combos stay empty.
        /// </summary>
        private void LoadServersListFromNetwork()
        {
            this.Cursor = Cursors.Wait;

            cboServerName.Items.Clear();
            cboDatabaseName.Items.Clear();
            SetControlsEnabledProperties();

            // The file is read again before the network search, so the list starts from the stored
            // entries.
            bool isOk = _SvrCredentialsList.LoadServersFromDataFile();
            if (isOk)
            {
                if (rbSqlServerType.IsChecked != null && (bool)rbSqlServerType.IsChecked)
                {
                    isOk = _SvrCredentialsList.LoadSqlServersFromNetwork();
                }
            }

            if (isOk)
            {
                bool isLoad;
                String serverName;
                foreach (Archive_SelriRa.ServerCredentials svrCredentials in _SvrCredentialsList.ServerList)
                {
                    isLoad = false;
                    if (rbMySqlType.IsChecked != null && (bool)rbMySqlType.IsChecked)
                        isLoad = svrCredentials.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.MYSQL;
                    else if (rbSqlServerType.IsChecked != null && (bool)rbSqlServerType.IsChecked)
                        isLoad = svrCredentials.ServerType == Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;

                    if (isLoad)
                    {
                        serverName = svrCredentials.ServerName;
                        cboServerName.Items.Add(serverName);
                    }
                }
            }

            SetControlsEnabledProperties();

            this.Cursor = null;
        }

        /// <summary>
        /// Returns true only when both fields are non-empty, the current server accepts them and
        /// they are stored as its login. On any failure the current login is reset. Because of
        /// short-circuit evaluation, an empty field means the server is never contacted.
        /// </summary>
        private bool LoadAdminConnectionData()
        {
            bool isOk = true;

            string adminLogin = txtLogin.Text;
            string adminPassword = pwbPassword.Password;

            isOk = !String.IsNullOrEmpty(adminLogin) &&
                   !String.IsNullOrEmpty(adminPassword) &&
                   _SvrCredentialsList.IsAvailableCurrentServer(adminLogin, adminPassword);

            if (isOk)
                isOk = _SvrCredentialsList.SetCurrentServerLogin(adminLogin, adminPassword);

            if (!isOk)
                _SvrCredentialsList.ResetCurrentLogin();

            return isOk;
        }


        /// <summary>
        /// Opens a modal login box only when the current server is not already available with its
        /// stored credentials. Cancelling the box, or a login the server refuses, returns false.
        /// </summary>
        private bool LoadAdminConnectionDataWithDialogBox()
        {
            bool isOk = _SvrCredentialsList.IsAvailableCurrentServer();

            if (!isOk)
            {
                WpfControls.LoginBox loginBox = new WpfControls.LoginBox("Admin Login");
                loginBox.Owner = this;
                loginBox.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                bool? result = loginBox.ShowDialog();
                isOk = result != null && (bool)result;

                if (isOk)
                    isOk = _SvrCredentialsList.IsAvailableCurrentServer(loginBox.LoginId, loginBox.Password);

                if (isOk)
                    isOk = _SvrCredentialsList.SetCurrentServerLogin(loginBox.LoginId, loginBox.Password);
            }

            // The login is reset only when a current server exists.
            if (!isOk && !_SvrCredentialsList.IsNullCurrentServer())
                _SvrCredentialsList.ResetCurrentLogin();

            return isOk;
        }

        /// <summary>
        /// Lists the user databases already known for the current server without contacting it;
        /// non-user databases are skipped.
        /// </summary>
        private void LoadDatabasesListFromProperties()
        {
            this.Cursor = Cursors.Wait;
            bool isLoadAdminData = true;

            cboDatabaseName.Items.Clear();
            SetControlsEnabledProperties();

            try
            {
                isLoadAdminData = !_SvrCredentialsList.IsNullCurrentServer();

                if (isLoadAdminData)
                {
                    Archive_SelriRa.ServerCredentials currentServer = _SvrCredentialsList.GetCurrentServer();
                    foreach (Archive_SelriRa.DatabaseInfo databaseInfo in currentServer.DatabaseInfoList)
                    {
                        if (databaseInfo.IsUserDatabase())
                            cboDatabaseName.Items.Add(databaseInfo.DatabaseName);
                    }
                }
            }
            catch (Exception ex)
            {
                isLoadAdminData = false;
            }

            SetControlsEnabledProperties();

            this.Cursor = null;
        }


        /// <summary>
        /// Like LoadDatabasesListFromProperties, but it first asks the current server for its
        /// database list over the network; with no current server, or a failed fetch, the combo
        /// stays empty.
        /// </summary>
        private void LoadDatabasesListFromNetwork()
        {
            this.Cursor = Cursors.Wait;

            cboDatabaseName.Items.Clear();
            SetControlsEnabledProperties();

            bool isOk = !_SvrCredentialsList.IsNullCurrentServer();
            if (isOk)
                isOk = _SvrCredentialsList.LoadCurrentServerDatabaseListFromNetwork();

            if (isOk)
            {
                Archive_SelriRa.ServerCredentials currentServer = _SvrCredentialsList.GetCurrentServer();
                foreach (Archive_SelriRa.DatabaseInfo databaseInfo in currentServer.DatabaseInfoList)
                {
                    if (databaseInfo.IsUserDatabase())
                        cboDatabaseName.Items.Add(databaseInfo.DatabaseName);
                }
            }

            SetControlsEnabledProperties();

            this.Cursor = null;
        }

        #endregion
    }
}
