/*
 * Lets the user register a new database server for the given server type and, if the entry is
 * accepted, adds it to a working copy of the server list. The constructor adjusts hint labels for
 * MySQL and builds that list from the one passed in. OK runs a chain of checks: required fields,
 * duplicate name, server reachability and database listing. A waiting window stays up during the
 * chain, and the dialog closes with a true result only if every step, including saving the list,
 * succeeds.
 */
using System.Data.Common;
using System.Windows;
using Archive_SelriRa;
using BellarioMultiLanguages;
using System;
using System.Windows.Threading;

namespace ArchiveWpf
{
    public partial class NewServerWindow : Window
    {

        private delegate void NoArgDelegate();

        private ServerCredentials.SQL_SERVER_TYPE _CurrServerType;
        /// <summary>
        /// Built in the constructor from the caller's list; servers added here go into this
        /// instance, which callers read back through SvrCredentialsList.
        /// </summary>
        private ServerCredentialsList _SvrCredentialsList;
        private LanguageManager _LanguageManager;

        public ServerCredentialsList SvrCredentialsList
        {
            get { return _SvrCredentialsList; }
            set { _SvrCredentialsList = value; }
        }

        public NewServerWindow(ServerCredentials.SQL_SERVER_TYPE currServerType, ServerCredentialsList svrCredentialsList)
            : base()
        {
            InitializeComponent();

            _LanguageManager = new LanguageManager(this.Resources);

            _CurrServerType = currServerType;
            // Only MySQL replaces the name hints; every other server type keeps the label text
            // defined in the XAML.
            if (_CurrServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL)
            {
                lblServerNameSuggests.Content = _LanguageManager.GetStringResource("NewServerWindow_ServerNameSuggestsMySQL");

                lblServerNameSample1.Content = (_LanguageManager.GetStringResource("NewServerWindow_ServerNameSample1MySQL"));
                lblServerNameSample2.Content = (_LanguageManager.GetStringResource("NewServerWindow_ServerNameSample2MySQL"));
                lblServerNameSample3.Content = (_LanguageManager.GetStringResource("NewServerWindow_ServerNameSample3MySQL"));
            }
            _SvrCredentialsList = new ServerCredentialsList(svrCredentialsList);
        }

        /// <summary>
        /// If loading fails the window stays open so the user can correct the input; the failure
        /// message has already been shown.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            bool res = LoadAdminConnectionData();
            if (res == true)
            {
                this.DialogResult = true;
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Each stage runs only while res is still true, so the first failing stage sets errMsg and
        /// later stages are skipped. All the work runs on the UI thread, which the waiting window
        /// covers.
        /// </summary>
        private bool LoadAdminConnectionData()
        {
            string msg = _LanguageManager.GetStringResource("AdminWindow_PleaseWait") + System.Environment.NewLine + _LanguageManager.GetStringResource("AdminWindow_OperationSeveralSeconds");
            WaitingWindow waitWindow = new WaitingWindow(msg);
            waitWindow.Owner = this;
            waitWindow.Show();
            // Shows the waiting window before the blocking checks start.
            Refresh(waitWindow);

            bool res = true;
            string errMsg = string.Empty;

            string server = txtServerName.Text;
            string login = txtLogin.Text;
            string password = pwbPassword.Password;

            res = !string.IsNullOrEmpty(server) && !string.IsNullOrEmpty(login) && !string.IsNullOrEmpty(password);
            if (!res) { errMsg = _LanguageManager.GetStringResource("NewServerWindow_ServerCredentialsWrong"); }

            //verify if there is no server already with such params
            if (res)
            {
                foreach (ServerCredentials item in _SvrCredentialsList.ServerList)
                {
                    // Compares names ignoring case, so "SRV01" and "srv01" count as the same
                    // server and the loop stops at the first match.
                    res = !(String.Compare(item.ServerName, server, true) == 0);
                    if (!res) { errMsg = _LanguageManager.GetStringResource("NewServerWindow_ServerAlreadyExists"); break; }
                }
            }

            if (res)
            {
                try
                {
                    //verify if connection is possible
                    res = ServerCredentialsList.IsAvailableServer(server, _CurrServerType, login, password);
                }
                catch (Exception)
                {
                    res = false;
                }
                if (!res) { errMsg = _LanguageManager.GetStringResource("NewServerWindow_NoAvailableServer"); }

                if (res)
                {
                    ServerCredentials svrCred = new ServerCredentials(_CurrServerType, server, login, password);
                    res = svrCred.LoadDatabaseList();
                    if (!res) { errMsg = _LanguageManager.GetStringResource("NewServerWindow_NoAvailableDatabases"); }

                    if (res)
                    {
                        // Adding, making the entry current and saving are chained, and a failure
                        // in any of them shows the same wrong-credentials message.
                        res = _SvrCredentialsList.AddServer(svrCred);
                        if (res)
                        {
                            res = _SvrCredentialsList.SetCurrentServer(svrCred.ServerName);
                        }
                        if (res)
                        {
                            res = _SvrCredentialsList.SaveServersToDataFile();
                        }
                        if (!res) { errMsg = _LanguageManager.GetStringResource("NewServerWindow_ServerCredentialsWrong"); }
                    }
                }
            }

            waitWindow.Hide();
            waitWindow = null;

            // Only failures that set a message produce a dialog box.
            if (res == false && !string.IsNullOrEmpty(errMsg))
            {
                MessageBox.Show(errMsg, _LanguageManager.GetStringResource("NewServerWindow_Warning"), MessageBoxButton.OK, MessageBoxImage.Error);
            }

            return res;
        }

        /// <summary>
        /// Synchronously invokes an empty delegate at ApplicationIdle priority, which returns only
        /// after the dispatcher has handled pending higher-priority work such as layout and
        /// rendering.
        /// </summary>
        private static void Refresh(DependencyObject obj)
        {
            obj.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new NoArgDelegate(delegate { }));
        }
    }
}
