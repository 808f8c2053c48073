/*
 * A WPF dialog for choosing between folder and database sources and between SQL Server and MySQL
 * server types, backed by saved thumbnail properties and a server credentials list. Each
 * constructor loads the properties, fills the explorer folder path and the server and database
 * name boxes, and checks the radio buttons to match the saved values. The two server-type handlers
 * refill or blank the name boxes depending on whether the current server matches the chosen type.
 * On closing, the radio buttons are compared with the loaded properties; if they differ the user
 * is asked whether to save, and on Yes they are written back and DialogResult is set when saving
 * succeeds. SaveToProperties is separate and writes only the credentials list to its data file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Archive_SelriRa;
using UtilityCode;

namespace ArchiveWpf
{
    /// <summary>
    /// Form for Source and Server Type Settings
    /// </summary>
    public partial class SourceSettingsWindow : Window
    {

        /// <summary>
        /// Holds the source type, server type and explorer path loaded in the constructor;
        /// Window_Closing compares the radio buttons against it and writes the new choice back into
        /// it.
        /// </summary>
        private ThumbsProperties _ThumbsProps;

        /// <summary>
        /// List with Server Credentials & Settings
        /// </summary>
        private ServerCredentialsList _SvrCredentialsList;

        /// <summary>
        /// Active Source Type ( Folder / Database )
        /// </summary>
        public UtilityCode.SOURCE_TYPE SourceType 
        {
            get
            { 
                // Returns the loaded or last saved value, not the live radio button state, so it
                // changes only after a confirmed save in Window_Closing.
                return _ThumbsProps.SourceType; 
            } 
        }

        /// <summary>
        /// List with Server Credentials & Settings
        /// </summary>
        public ServerCredentialsList SvrCredentialsList
        {
            get
            {
                return _SvrCredentialsList;
            }
            set
            {
                _SvrCredentialsList = value;
            }
        }


        /// <summary>
        /// Component for Multi Language Support
        /// </summary>
        private BellarioMultiLanguages.LanguageManager _LanguageManager;

        /// <summary>
        /// Constructor
        /// </summary>
        public SourceSettingsWindow()
        {
            // This constructor reads the credentials from the data file and fills the name boxes
            // only if every check in the chain below passes.
            InitializeComponent();

            // Create & Load Source Type
            _LanguageManager = new BellarioMultiLanguages.LanguageManager( Resources );
            _ThumbsProps = new ThumbsProperties();
            _ThumbsProps.Load();
            txtExplorerFolderPath.Text = _ThumbsProps.ExplorerFolderPath;

            // Init Server Credentials List from Data File
            _SvrCredentialsList = new ServerCredentialsList();
            bool results = _SvrCredentialsList.LoadServersFromDataFile();

            if ( results )
            {
                results = _SvrCredentialsList.IsCorrectCurrentDatabaseData();
                if ( results )
                {
                    // Get Current Server
                    ServerCredentials svr = _SvrCredentialsList.GetCurrentServer();
                    results = svr != null;

                    // Check Server Type against the checked Radiobutton
                    if ( results )
                    {
                        // These checks run before the server-type radio buttons are set from
                        // _ThumbsProps further down, so IsChecked here is whatever state
                        // InitializeComponent left.
                        if ( ( svr.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER && rbSqlServerType.IsChecked != null && rbSqlServerType.IsChecked == true ) ||
                             ( svr.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL && rbMySqlType.IsChecked != null && rbMySqlType.IsChecked == true ) )
                        {
                            results = true;
                        }
                        else
                        {
                            results = false;
                        }
                    }

                    // Set Server Name & Database Name
                    if ( results )
                    {
                        txtServerName.Text = _SvrCredentialsList.GetCurrentServerName();
                        txtDatabaseName.Text = _SvrCredentialsList.GetCurrentDatabaseName();
                    }
                }
            }
            // A failure at any step (data file not loaded, invalid current data, no current
            // server, or a type mismatch) leaves results false and blanks both boxes.
            if ( !results )
            {
                txtServerName.Text = string.Empty;
                txtDatabaseName.Text = string.Empty;
            }

            // Set Source
            if ( _ThumbsProps.SourceType == SOURCE_TYPE.DATABASE )
            {
                rbDatabase.IsChecked = true;
            }
            else
            {
                rbFolders.IsChecked = true;
            }

            // Set Server Type
            if ( _ThumbsProps.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL )
            {
                rbMySqlType.IsChecked = true;
            }
            else
            {
                rbSqlServerType.IsChecked = true;
            }
        }

        /// <summary>
        /// Costructor 
        /// </summary>
        /// <param name="svrCredentialsList">List with Server Credentials & Settings</param>
        public SourceSettingsWindow( ServerCredentialsList svrCredentialsList )
        {
            // This constructor copies the given list instead of reading the data file, and fills
            // the name boxes from the current data without checking the server type against the
            // radio buttons.
            InitializeComponent();

            // Create & Load Source Type
            _LanguageManager = new BellarioMultiLanguages.LanguageManager( Resources );
            _ThumbsProps = new ThumbsProperties();
            _ThumbsProps.Load();

            // Set Source
            if ( _ThumbsProps.SourceType == SOURCE_TYPE.DATABASE )
            {
                rbDatabase.IsChecked = true;
            }
            else
            {
                rbFolders.IsChecked = true;
            }

            // Set Explorer Path
            txtExplorerFolderPath.Text = _ThumbsProps.ExplorerFolderPath;

            // Intilize Server Credentials List
            _SvrCredentialsList = new ServerCredentialsList( svrCredentialsList );

            // Set Server Name & Database Name
            if ( _SvrCredentialsList.IsCorrectCurrentDatabaseData() )
            {
                // Filled whenever the current database data is judged correct, even if the
                // server's type differs from the selected radio button.
                txtServerName.Text = _SvrCredentialsList.GetCurrentServerName();
                txtDatabaseName.Text = _SvrCredentialsList.GetCurrentDatabaseName();
            }
            else
            {
                txtServerName.Text = string.Empty;
                txtDatabaseName.Text = string.Empty;
            }

            // Set Source
            if ( _ThumbsProps.SourceType == SOURCE_TYPE.DATABASE )
            {
                rbDatabase.IsChecked = true;
            }
            else
            {
                rbFolders.IsChecked = true;
            }

            // Set Server Type
            if ( _ThumbsProps.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL )
            {
                rbMySqlType.IsChecked = true;
            }
            else
            {
                rbSqlServerType.IsChecked = true;
            }
        }

        /// <summary>
        /// Form Loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded( object sender, RoutedEventArgs e )
        {
            // Set Window Location
            SetWindowLocation();
        }



         /// <summary>
        /// Window Closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing( object sender, System.ComponentModel.CancelEventArgs e )
        {
            // Check for Change
            bool bChanged;
            // Only the source and server type radio buttons count as changes; edited text boxes
            // are not compared. Example: properties loaded as FOLDERS and the user checks
            // Database, so the second clause is true and the save prompt appears.
            if ( ( _ThumbsProps.SourceType == SOURCE_TYPE.DATABASE && rbFolders.IsChecked != null && rbFolders.IsChecked == true ) || 
                 ( _ThumbsProps.SourceType == SOURCE_TYPE.FOLDERS && rbDatabase.IsChecked != null && rbDatabase.IsChecked == true ) ||
                 ( _ThumbsProps.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER && rbMySqlType.IsChecked != null && rbMySqlType.IsChecked == true ) ||
                 ( _ThumbsProps.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL && rbSqlServerType.IsChecked != null && rbSqlServerType.IsChecked == true ) 
               )
            {
                bChanged = true;
            }
            else
            {
                bChanged = false;
            }

            // Ask to Save Changes
            if ( bChanged )
            {
                // No is the default button, so pressing Enter discards the changes and
                // _ThumbsProps stays as loaded.
                MessageBoxResult results = MessageBox.Show( _LanguageManager.GetStringResource("SourceSettingsWindow_ConfirmNewSettingsQuest"), _LanguageManager.GetStringResource("SourceSettingsWindow_Save"), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No );
                if ( results == MessageBoxResult.Yes )
                {
                    // Set Source Type
                    if ( rbDatabase.IsChecked != null && rbDatabase.IsChecked == true )
                    {
                        _ThumbsProps.SourceType = SOURCE_TYPE.DATABASE;
                    }
                    else
                    {
                        _ThumbsProps.SourceType = SOURCE_TYPE.FOLDERS;
                    }

                    // Set Server Type
                    if ( rbMySqlType.IsChecked != null && rbMySqlType.IsChecked == true )
                    {
                        _ThumbsProps.ServerType = ServerCredentials.SQL_SERVER_TYPE.MYSQL;
                    }
                    else
                    {
                        _ThumbsProps.ServerType = ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
                    }

                    // Success -> Close
                    bool bOK = _ThumbsProps.Save();
                    // e.Cancel is never set, so the window closes whether the save succeeds or
                    // not; only DialogResult tells the caller.
                    if ( bOK )
                    {
                        DialogResult = new Nullable<bool>(true);
                    }
                }
            }
        }

        /// <summary>
        /// Set Radiobutton Field Checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbSqlServerType_Checked( object sender, RoutedEventArgs e )
        {
            // Shows the current server's names only when that server is SQL Server; a missing
            // server or a MySQL server blanks both boxes.
            ServerCredentials svr = _SvrCredentialsList.GetCurrentServer();
            bool results = svr != null;
            if ( results )
            {
                results = svr.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
            }
            if ( results )
            {
                txtServerName.Text = _SvrCredentialsList.GetCurrentServerName();
                txtDatabaseName.Text = _SvrCredentialsList.GetCurrentDatabaseName();
            }
            else
            {
                txtServerName.Text = string.Empty;
                txtDatabaseName.Text = string.Empty;
            }
        }

         /// <summary>
        ///  Set Radiobutton Field Checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbMySqlType_Checked( object sender, RoutedEventArgs e )
        {
            // Mirrors rbSqlServerType_Checked for MySQL: names appear only when the current
            // server's type is MYSQL.
            ServerCredentials svr = _SvrCredentialsList.GetCurrentServer();
            bool results = svr != null;
            if ( results )
            {
                results = svr.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL;
            }
            if ( results )
            {
                txtServerName.Text = _SvrCredentialsList.GetCurrentServerName();
                txtDatabaseName.Text = _SvrCredentialsList.GetCurrentDatabaseName();
            }
            else
            {
                txtServerName.Text = string.Empty;
                txtDatabaseName.Text = string.Empty;
            }
        }

        /// <summary>
        /// Set Radiobutton Field Checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SourceType_Checked( object sender, RoutedEventArgs e )
        {
            // The label text is a fixed literal rather than a LanguageManager resource, and it is
            // cleared when neither source button is checked.
            if ( rbDatabase.IsChecked != null && rbDatabase.IsChecked == true )
            {
                lblSourceTypeDescription.Content = "Database";
            }
            else if ( rbFolders.IsChecked != null && rbFolders.IsChecked == true )
            {
                lblSourceTypeDescription.Content = "Explorer";
            }
            else
            {
                lblSourceTypeDescription.Content = "";
            }
        }

        /// <summary>
        /// Save Server Credentials to Data File
        /// </summary>
        public bool SaveToProperties()
        {
            // Writes only the credentials list; the source and server type are saved by
            // Window_Closing through _ThumbsProps.
            return _SvrCredentialsList.SaveServersToDataFile();
        }

        /// <summary>
        /// Set Window Location
        /// </summary>
        private void SetWindowLocation()
        {
            // Runs from Window_Loaded, where ActualWidth and ActualHeight are known. The right
            // edge lines up with the main window's right edge, clipped to screen width, and the
            // dialog is centred on the main window's height, capped at screen height, below its
            // top, clamped at 0. Example: main Left 100, Width 800, Top 50, Height 600 on a
            // 1920x1080 screen with a 300x200 dialog gives Left 900-300=600 and Top
            // 300+50-100=250.
            Window mainWindow = ( Window ) Application.Current.MainWindow;
            double dMaxScreenWidth = SystemParameters.PrimaryScreenWidth;
            double dMaxScreenHeight = SystemParameters.PrimaryScreenHeight;

            double dMax = Math.Min( dMaxScreenWidth, mainWindow.Left + mainWindow.Width );
            double dMin = Math.Max( 0, mainWindow.Top );
            double dMax3 = Math.Min( dMaxScreenHeight, mainWindow.Height );

            this.Left = dMax - this.ActualWidth;
            this.Top = ( dMax3 / 2 ) + dMin - ( this.ActualHeight / 2 );
        }
    }
}
