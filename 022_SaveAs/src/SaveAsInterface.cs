/*
 * Wraps a modal save dialog and a list of registered database servers behind one object whose
 * private fields hold the last save choice. The ShowSaveDialog overloads load path, filter and
 * request state into a new SaveDialog, read back the chosen folder, file, database flag and common
 * version on OK, and clear them otherwise. Registry helpers read and write a save folder under two
 * current-user keys through the same _SaveFolderPath field. The database methods match a file path
 * against the root path of each local user database and then query, lock, insert or update rows
 * through SqlClient or MySql, depending on the server type. Many methods overwrite shared fields,
 * so results depend on the order of calls.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Archive_SelriRa;
using MySql.Data.MySqlClient;

using EmbroideryRequest;
using System.Collections.Generic;

namespace SaveAs
{

	/// <summary>
	/// One instance keeps the most recent save choice in fields that the dialog, registry and
	/// database methods all read and write, so a call to one group can change what a later call to
	/// another group sees.
	/// </summary>
	public class SaveAsInterface
	{
		#region STATIC_FIELDS

		/// <summary>
		/// Registry subkeys under HKEY_CURRENT_USER; the getter and setter pairs below each use one
		/// of these two paths, and both store the folder under the single value name declared next.
		/// </summary>
		private const string REG_ENTRY_MILLENNIUM_SAVEPATH	= "Software\\Bellario_UD\\AES\\Paths";
		private const string REG_ENTRY_FOCUS_SAVEPATH		= "Software\\Bellario_UD\\Focus2k\\Paths";
		private const string REG_KEYNAME_SAVEPATH			= "SavePath";
        
        #endregion



		#region MEMBERS


        /// <summary>
        /// These fields start as empty strings rather than null, so the parameterless
        /// ShowSaveDialog can call Contains and Path.Combine on a fresh instance.
        /// </summary>
        private string _SaveFolderPath   = string.Empty;
        private string _SaveFileName     = string.Empty;
        private string _SaveFilePath     = string.Empty;
        private string _DialogFilter     = string.Empty;

		/// <summary>
		/// Loaded from its data file by both constructors and reloaded by SaveFileInDatabase;
		/// SetCurrentDatabase writes the current server and database selection back to that file.
		/// </summary>
		private ServerCredentialsList _SvrCredentialsList;
		/// <summary>
		/// Created anew by each ShowSaveDialog call and disposed before that call returns, so it
		/// holds no live dialog between calls.
		/// </summary>
		private SaveDialog            _SaveDialog;
		

		// Informazioni per DB
		private bool         _IsSaveInDatabase;
		/// <summary>
		/// Passed by ref into the SaveDialog constructor, so a request that the dialog assigns
		/// lands in this field; the ref overload of ShowSaveDialog copies it back to its caller.
		/// </summary>
		private EmbrRequest  _EmbReq;


		// NUOVE PROPERTIES
		private bool              _DatabaseOptEnabled;
        /// <summary>
        /// Set to Current by the constructors and on a cancelled dialog, and copied from the dialog
        /// only on OK; IsSaveWithCurrentCommon compares against it.
        /// </summary>
        private SaveDialog.CommonVersion _CommonVerSave;
		/// <summary>
		/// No constructor assigns this, so it stays null until the property is set, and it is
		/// handed to the dialog as it is.
		/// </summary>
		private List<String>      _CommonVerList;


		#endregion



		#region PROPERTIES

        /// <summary>
        /// Setting the folder or the file name does not update SaveFilePath; the parameterless
        /// ShowSaveDialog rebuilds the full path from these two fields.
        /// </summary>
        public string SaveFolderPath
		{
			set
			{
				this._SaveFolderPath = value;
			}
			get
			{
                return this._SaveFolderPath;
			}
		}

        public string SaveFileName
		{
			set
			{
				this._SaveFileName = value;
			}
			get
			{
                return this._SaveFileName;
			}
		}

        /// <summary>
        /// Setting the full path also derives the folder and the name. Example: "C:\\Work\\a.pes"
        /// with an existing C:\\Work gives folder "C:\\Work" and name "a.pes"; if that directory
        /// does not exist, the folder becomes empty but the name is still "a.pes".
        /// </summary>
        public string SaveFilePath
        {
            set
            {
                this._SaveFilePath = value;
                // Folder and name are cleared first, so a null or empty path leaves no folder from
                // an earlier value behind.
                this._SaveFolderPath = string.Empty;
                this._SaveFileName = string.Empty;
                if ( !string.IsNullOrEmpty(this._SaveFilePath) )
                {
                    this._SaveFolderPath = Path.GetDirectoryName(this._SaveFilePath);
                    if ( !Directory.Exists(this._SaveFolderPath) ) this._SaveFolderPath = string.Empty;
                }
                this._SaveFileName = Path.GetFileName(this._SaveFilePath);
            }
            get
            {
                return this._SaveFilePath;
            }
        }

		public string DialogFilter
		{
			set
			{
				this._DialogFilter = value;
			}
			get
			{
				return this._DialogFilter;
			}
		}

		/// <summary>
		/// Used as the starting database choice shown by the dialog; after OK it holds whatever the
		/// user picked there.
		/// </summary>
		public bool IsSaveInDatabase
		{
			set
			{
				this._IsSaveInDatabase = value;
			}
			get
			{
				return this._IsSaveInDatabase;
			}
		}


		public EmbrRequest EmbReq
		{
			set
			{
				this._EmbReq = value;
			}
			get
			{
				return this._EmbReq;
			}
		}

		
		// NUOVE PROPERTIES
		public bool DatabaseOptEnabled
		{
			set
			{
				this._DatabaseOptEnabled = value;
			}
			get
			{
				return this._DatabaseOptEnabled;
			}
		}


		/// <summary>
		/// Overwritten by ShowSaveDialog: it takes the dialog's choice on OK and goes back to
		/// Current on cancel.
		/// </summary>
		public SaveDialog.CommonVersion CommonVersSave
		{
			set
			{
				this._CommonVerSave = value;
			}
			get
			{
				return this._CommonVerSave;
			}
		}

		public List<String> CommonVerList
		{
			set
			{
				this._CommonVerList = value;
			}
			get
			{
				return this._CommonVerList;
			}
		}

		#endregion



		#region CONSTRUCTORS

		/// <summary>
		/// Loads the server list from the data file that ServerCredentialsList uses by default;
		/// DatabaseOptEnabled stays false until it is set.
		/// </summary>
		public SaveAsInterface( )
		{
            this._SaveFolderPath = string.Empty;
            this._SaveFileName = string.Empty;
            this._SaveFilePath = string.Empty;
            this._DialogFilter = string.Empty;
			this._SvrCredentialsList = new ServerCredentialsList( );
			this._SvrCredentialsList.LoadServersFromDataFile( );
			this._IsSaveInDatabase = false;
			this._EmbReq = null;
			this._CommonVerSave = SaveDialog.CommonVersion.Current;
		}

		/// <summary>
		/// Same initial state as the parameterless constructor, but the server list is read from
		/// the data file at dataFilePath.
		/// </summary>
		public SaveAsInterface( string dataFilePath )
		{
            this._SaveFolderPath = string.Empty;
            this._SaveFileName = string.Empty;
            this._SaveFilePath = string.Empty;
            this._DialogFilter = string.Empty;
			this._SvrCredentialsList = new ServerCredentialsList( dataFilePath );
			this._SvrCredentialsList.LoadServersFromDataFile( );
			this._IsSaveInDatabase = false;
			this._EmbReq = null;
			this._CommonVerSave = SaveDialog.CommonVersion.Current;
		}

		#endregion



		#region SAVEAS_DIALOGS_METHODS

		/// <summary>
		/// Central overload, to which the others delegate. It shows the dialog modally, copies the
		/// user's choice into the fields on OK, and clears them on any other result; the return
		/// value is true only for OK.
		/// </summary>
		public bool ShowSaveDialog( string realFilePath, string filter, string rootPath = "",
			bool isSavingInDatabase = false, bool isScanningNetwork = false )
		{
			bool result = true;
			
			// Goes through the property rather than the field, so the folder and name are derived
			// from realFilePath before the dialog is built from them.
			this.SaveFilePath = realFilePath;
			this._DialogFilter = filter;
			this._IsSaveInDatabase = isSavingInDatabase;

			this._SaveDialog = new SaveDialog( this._SaveFilePath, this._DialogFilter, 
				ref this._EmbReq, rootPath, this._IsSaveInDatabase );

			// Options are copied onto the dialog before ShowDialog, because the dialog reads them
			// while it is shown.
			this._SaveDialog.IsScanningNetwork = isScanningNetwork;
			
			// NUOVE PROPRIETÀ
			this._SaveDialog.DatabaseOptEnabled = this.DatabaseOptEnabled;
			this._SaveDialog.CommonVerList = this.CommonVerList;

			this._SaveDialog.ShowDialog( );
			// Only OK counts as a save; Cancel or closing the window gives false.
			result = ( this._SaveDialog.DialogResult == DialogResult.OK );
			if ( result )
			{
				this._SaveFolderPath = this._SaveDialog.SelectedFolder;
                this._SaveFileName = this._SaveDialog.FileName;
                this._SaveFilePath = this._SaveDialog.SavingFilePath;
                this._IsSaveInDatabase = this._SaveDialog.IsSavingInDatabase;
				this._CommonVerSave = this._SaveDialog.CommonVersSave;
			}
			// Its results are read: the dialog's windows are freed now, not by finalizers once the host's X display is gone (Mono).
			this._SaveDialog.Dispose( );

			// A cancelled dialog clears the outputs, so callers reading the properties afterwards
			// see empty paths and not the previous choice; _EmbReq is not reset here.
			if ( !result ) 
			{
				this._SaveFolderPath = string.Empty;
                this._SaveFileName = string.Empty;
                this._SaveFilePath = string.Empty;
				this._IsSaveInDatabase = false;
				this._CommonVerSave = SaveDialog.CommonVersion.Current;
			}

            return result;
		}

		/// <summary>
		/// Stores the caller's request, runs the dialog, then writes _EmbReq back through the ref
		/// parameter, so the caller receives any request the dialog assigned, whether the dialog
		/// ended with OK or not.
		/// </summary>
		public bool ShowSaveDialog( string realFilePath, string filter, ref EmbrRequest embReq, string rootPath = "",
			bool isSavingInDatabase = false, bool isScanningNetwork = false )
		{
			this._EmbReq = embReq;
			bool result = ShowSaveDialog( realFilePath, filter, rootPath, isSavingInDatabase, isScanningNetwork );
			embReq = this._EmbReq;
			return result;
		}


        /// <summary>
        /// Rebuilds the full path from the stored name and folder. Example: name "a.pes" with
        /// folder "D:\\Out" gives "D:\\Out\\a.pes", while a name that holds a backslash, such as
        /// "D:\\Other\\b.pes", is used whole. The stored filter and database flag are reused, with
        /// an empty root path.
        /// </summary>
        public bool ShowSaveDialog( bool isScanningNetwork = false )
        {
            if( this._SaveFileName.Contains('\\') ) {
                this._SaveFilePath = this._SaveFileName;
            }
            else {
                this._SaveFilePath = Path.Combine( this._SaveFolderPath, this._SaveFileName );
            }
			return ShowSaveDialog( this._SaveFilePath, this._DialogFilter, string.Empty, this._IsSaveInDatabase, isScanningNetwork );
		}

		/// <summary>
		/// Unlike the ref overload, this one does not hand a replaced request back to the caller;
		/// the EmbReq property holds whatever the dialog left in the field.
		/// </summary>
		public bool ShowSaveDialog( EmbrRequest embReq, bool isScanningNetwork = false )
		{
			this._EmbReq = embReq;
			return ShowSaveDialog( isScanningNetwork );
		}


		/// <summary>
		/// Clears the shared folder field before reading, so a missing key, a missing value or any
		/// exception returns an empty string. The result stays in _SaveFolderPath for later calls
		/// to read.
		/// </summary>
		public string GetSaveFolderPathForMillennium( )
		{
            this._SaveFolderPath = string.Empty;
			
			try
			{
				RegistryKey kcu = Registry.CurrentUser;
				RegistryKey ksv = kcu.OpenSubKey(REG_ENTRY_MILLENNIUM_SAVEPATH);
				if ( ksv != null )
				{
					// The stored value may be of any registry type; ToString turns it into the
					// folder string.
					object value = ksv.GetValue(REG_KEYNAME_SAVEPATH);
					if ( value != null )
						this._SaveFolderPath = value.ToString( );
					ksv.Close( );
				}
			}
			catch ( Exception )
			{
                this._SaveFolderPath = string.Empty;
			}

            return this._SaveFolderPath;
		}

		/// <summary>
		/// Writes the shared folder field only when that directory exists on disk, so an empty or
		/// missing folder returns false without touching the registry. CreateSubKey opens the key
		/// or creates the missing path, and any exception during the write also returns false.
		/// </summary>
		public bool SetSaveFolderPathForMillennium( )
		{
            bool result = Directory.Exists(this._SaveFolderPath);
			if ( result )
			{
				try
				{
					RegistryKey kcu = Registry.CurrentUser;
					RegistryKey ksv = kcu.CreateSubKey(REG_ENTRY_MILLENNIUM_SAVEPATH);
					ksv.SetValue(REG_KEYNAME_SAVEPATH, this._SaveFolderPath, RegistryValueKind.String);
					ksv.Close( );
				}
				catch ( Exception )
				{
					result = false;
				}
			}
			return result;
		}

		/// <summary>
		/// The folder is stored in the shared field before the write, so it stays there even when
		/// the write returns false.
		/// </summary>
		public bool SetSaveFolderPathForMillennium( string saveFolderPath )
		{
			this._SaveFolderPath = saveFolderPath;
			return SetSaveFolderPathForMillennium( );
		}

        /// <summary>
        /// Same steps as GetSaveFolderPathForMillennium, but it reads the other registry key into
        /// the same shared folder field, overwriting the folder read or set before.
        /// </summary>
        public string GetSaveFolderPathForFocus()
        {
            this._SaveFolderPath = string.Empty;

            try
            {
                RegistryKey kcu = Registry.CurrentUser;
                RegistryKey ksv = kcu.OpenSubKey(REG_ENTRY_FOCUS_SAVEPATH);
                if (ksv != null)
                {
                    object value = ksv.GetValue(REG_KEYNAME_SAVEPATH);
                    if (value != null)
                        this._SaveFolderPath = value.ToString();
                    ksv.Close();
                }
            }
            catch (Exception)
            {
                this._SaveFolderPath = string.Empty;
            }

            return this._SaveFolderPath;
        }

        /// <summary>
        /// Same checks as SetSaveFolderPathForMillennium, written to the other registry key: the
        /// folder must exist, and any exception returns false.
        /// </summary>
        public bool SetSaveFolderPathForFocus()
        {
            bool result = Directory.Exists(this._SaveFolderPath);
            if (result)
            {
                try
                {
                    RegistryKey kcu = Registry.CurrentUser;
                    RegistryKey ksv = kcu.CreateSubKey(REG_ENTRY_FOCUS_SAVEPATH);
                    ksv.SetValue(REG_KEYNAME_SAVEPATH, this._SaveFolderPath, RegistryValueKind.String);
                    ksv.Close();
                }
                catch (Exception)
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Stores the folder in the shared field, whether or not the registry write that follows
        /// succeeds.
        /// </summary>
        public bool SetSaveFolderPathForFocus( string saveFolderPath )
        {
            this._SaveFolderPath = saveFolderPath;
            return SetSaveFolderPathForFocus();
        }

		#endregion


		
		#region DATABASE_OPERATIONS_METHODS

		/// <summary>
		/// Ritorna il primo database compatibile con il file sottostante di cui è fornito il path.
		/// </summary>
		/// <param name="realFilePath">Path globale del file di cui si vuole trovare il database.</param>
		/// <param name="serverName">Variabile di tipo stringa ove riportare il nome del server del primo database
		/// compatibile con il file sottostante.</param>
		/// <param name="databaseName">Variabile di tipo stringa ove riportare il nome del primo database
		/// compatibile con il file sottostante.</param>
		/// <returns>Ritorna true se esiste almeno un database compatibile, false altrimenti.</returns>
        public bool GetFirstDatabaseCompatibleWithFilePath(string realFilePath,
        out string serverName, out string databaseName)
		{
			// The out names are cleared first, so callers get empty strings when no database
			// matches.
			serverName = string.Empty;
			databaseName = string.Empty;
			bool result = false;

			// Servers and their databases are scanned in list order and the first match wins, so
			// when two database roots nest, list order decides which one is reported.
			foreach ( ServerCredentials svr in this._SvrCredentialsList.ServerList )
			{
				// Only servers whose IsLocalSqlServer is non-null are considered; other servers
				// are skipped without any path test.
				bool isLocalServer = svr.IsLocalSqlServer != null;
				if ( isLocalServer )
				{
					foreach ( DatabaseInfo dbnInfo in svr.DatabaseInfoList )
					{
						if ( dbnInfo.IsUserDatabase() )
						{
							string databaseRelativeRootPath = svr.GetDatabaseRealRootPath( dbnInfo.DatabaseName );
							// Case-insensitive prefix test followed by a boundary check. Example:
							// root "C:\\Data\\Emb" matches "C:\\Data\\Emb\\a.pes", where the next
							// character is a backslash, but not "C:\\Data\\Emb2\\a.pes", where it
							// is '2'. A path equal to the root passes, because the boundary check
							// is skipped.
							result = !string.IsNullOrEmpty( databaseRelativeRootPath ) && 
								realFilePath.ToLower().StartsWith( databaseRelativeRootPath.ToLower() );
							if ( result && realFilePath.Length > databaseRelativeRootPath.Length )
								result = realFilePath[ databaseRelativeRootPath.Length ] == '\\';
							if ( result )
							{
								serverName = svr.ServerName;
								databaseName = dbnInfo.DatabaseName;
								// This break leaves only the database loop; the result test after
								// the loop stops the server loop.
								break;
							}
						}
					}
				}
				if ( result )
					break;
			}

			return result;
		}

        /// <summary>
		/// Ritorna la lista dei database compatibili con il file sottostante di cui è fornito il path.
		/// </summary>
		/// <param name="realFilePath">Path globale del file di cui si vuole trovare il database.</param>
		/// <param name="serverNameList">Variabile di tipo List<string> ove riportare i nomi dei server dei database
        /// compatibili con il file sottostante.</param>
		/// <param name="databaseNameList">Variabile di tipo List<string> ove riportare i nomi dei database compatibili con
        /// il file sottostante.</param>
		/// <returns>Ritorna true se esiste almeno un database compatibile, false altrimenti.</returns>
        public bool GetDatabasesListCompatibleWithFilePath(string realFilePath,
        out List<string> serverNameList, out List<string> databaseNameList)
		{
			// Collects every match into two parallel lists: entry i of serverNameList belongs with
			// entry i of databaseNameList, and a server appears once for each of its matching
			// databases.
			serverNameList = new List<string>();
			databaseNameList = new List<string>();
			bool result = false;
			
			foreach ( ServerCredentials svr in this._SvrCredentialsList.ServerList )
			{
				bool isLocalServer = svr.IsLocalSqlServer != null;
				if ( isLocalServer )
				{
					foreach ( DatabaseInfo dbnInfo in svr.DatabaseInfoList )
					{
						if ( dbnInfo.IsUserDatabase() )
						{
							string databaseRelativeRootPath = svr.GetDatabaseRealRootPath( dbnInfo.DatabaseName );
							bool isCompatible = !string.IsNullOrEmpty( databaseRelativeRootPath ) && 
								realFilePath.ToLower().StartsWith( databaseRelativeRootPath.ToLower() );
							if ( isCompatible && realFilePath.Length > databaseRelativeRootPath.Length )
								isCompatible = realFilePath[ databaseRelativeRootPath.Length ] == '\\';
							if ( isCompatible )
							{
								result = true;
								serverNameList.Add( svr.ServerName );
								databaseNameList.Add( dbnInfo.DatabaseName );
							}												
						}
					}
				}
			}
			
			return result;
		}

		/// <summary>
		/// Checks only the current server and the current database of that server; when either is
		/// unset it returns false without querying.
		/// </summary>
		public bool ExistsFileInCurrentDatabase( string realFilePath )
		{
			bool result = false;
			ServerCredentials currSvr = this._SvrCredentialsList.GetCurrentServer();
			result = ( currSvr != null );
			if ( result )
			{
				DatabaseInfo currDbInfo = currSvr.GetCurrentDatabaseInfo();
				result = ( currDbInfo != null );
				if ( result )
					result = ExistsFileInDatabase( realFilePath, currSvr, currDbInfo );
			}
			return result;
		}

		/// <summary>
		/// Ritorna il primo database contenente il file sottostante di cui è fornito il path.
		/// </summary>
		/// <param name="realFilePath">Path globale del file che si vuole trovare in un database.</param>
		/// <param name="serverName">Variabile di tipo stringa ove riportare il nome del server del primo database
		/// contenente il file sottostante.</param>
		/// <param name="databaseName">Variabile di tipo stringa ove riportare il nome del primo database contenente
		/// il file sottostante.</param>
		/// <returns>Ritorna true se il file esiste nel primo database, false altrimenti.</returns>
		public bool GetFirstDatabaseContainingFile( string realFilePath, out string serverName, out string databaseName )
		{
			// A database whose root matches but that lacks the file does not stop the search; the
			// scan goes on to the next candidate.
			serverName = string.Empty;
			databaseName = string.Empty;
			bool result = false;
			
			foreach ( ServerCredentials svr in this._SvrCredentialsList.ServerList )
			{
				bool isLocalServer = svr.IsLocalSqlServer != null;
				if ( isLocalServer )
				{
					foreach ( DatabaseInfo dbnInfo in svr.DatabaseInfoList )
					{
						if ( dbnInfo.IsUserDatabase() )
						{
							string databaseRelativeRootPath = svr.GetDatabaseRealRootPath( dbnInfo.DatabaseName );
							bool isCompatible = !string.IsNullOrEmpty( databaseRelativeRootPath ) && 
								realFilePath.ToLower().StartsWith( databaseRelativeRootPath.ToLower() );
							if ( isCompatible && realFilePath.Length > databaseRelativeRootPath.Length )
								isCompatible = realFilePath[ databaseRelativeRootPath.Length ] == '\\';
							if ( isCompatible )
							{                                
								// Opens one connection for each database whose root matches, until
								// the file is found, so the cost grows with the number of nested
								// or shared roots.
								result = ExistsFileInDatabase( realFilePath, svr, dbnInfo );
                                if (result)
								{
									serverName = svr.ServerName;
									databaseName = dbnInfo.DatabaseName;
									break;
								}
							}
						}
					}
					if ( result )
						break;
				}
			}
			
			return result;
		}

        /// <summary>
		/// Ritorna il primo database disponibile compatibile con la cartella sottostante di cui è fornito il path.
		/// </summary>
		/// <param name="realFolderPath">Path globale della cartella di cui si vuole trovare il database.</param>
		/// <param name="serverName">Variabile di tipo stringa ove riportare il nome del server del primo database
        /// compatibile con la cartella sottostante.</param>
		/// <param name="databaseName">Variabile di tipo stringa ove riportare il nome del primo database compatibile con
        /// la cartella sottostante.</param>
		/// <returns>Ritorna true se esiste almeno un database compatibile, false altrimenti.</returns>
        public bool GetFirstDatabaseCompatibleWithFolderPath(string realFolderPath,
        out string serverName, out string databaseName)
        {
            // Same path match as the file variant, applied to a folder; it then checks that the
            // server is available and that the database exists, instead of looking for a file row.
            serverName = string.Empty;
            databaseName = string.Empty;
            bool result = false;

            foreach (ServerCredentials svr in this._SvrCredentialsList.ServerList)
            {
                bool isLocalServer = svr.IsLocalSqlServer != null;
                if (isLocalServer)
                {
                    foreach (DatabaseInfo dbnInfo in svr.DatabaseInfoList)
                    {
                        if (dbnInfo.IsUserDatabase())
                        {
                            string databaseRelativeRootPath = svr.GetDatabaseRealRootPath(dbnInfo.DatabaseName);
                            result = !string.IsNullOrEmpty(databaseRelativeRootPath) &&
                                realFolderPath.ToLower().StartsWith(databaseRelativeRootPath.ToLower());
                            if (result && realFolderPath.Length > databaseRelativeRootPath.Length)
                                result = realFolderPath[databaseRelativeRootPath.Length] == '\\';
                            if (result)
                                result = svr.IsAvailableServer() && svr.ExistsDatabase(dbnInfo.DatabaseName);
                            if (result)
                            {
                                serverName = svr.ServerName;
                                databaseName = dbnInfo.DatabaseName;
                                break;
                            }
                        }
                    }
                    if (result)
                        break;
                }
            }

            return result;
        }

		/// <summary>
		/// Ritorna la lista dei database contenenti il file sottostante di cui è fornito il path.
		/// </summary>
		/// <param name="realFilePath">Path globale del file che si vuole trovare in un database.</param>
		/// <param name="serverNameList">Variabile di tipo List<string> ove riportare i nomi dei server dei database 
		/// contenenti il file sottostante.</param>
		/// <param name="databaseNameList">Variabile di tipo List<string> ove riportare i nomi dei database contenenti
		/// il file sottostante.</param>
		/// <returns>Ritorna true se esiste almeno un database contente il file sottostante, false altrimenti.</returns>
		public bool GetDatabasesListContainingFile( string realFilePath, 
			out List<string> serverNameList, out List<string> databaseNameList )
		{
            // Unlike GetFirstDatabaseContainingFile, this queries every database whose root
            // matches and records each one holding the file, in the same parallel-list form as
            // GetDatabasesListCompatibleWithFilePath.
            bool result = false;
			serverNameList    = new List<string>();
			databaseNameList  = new List<string>();

			foreach ( ServerCredentials svr in this._SvrCredentialsList.ServerList )
			{
				bool isLocalServer = svr.IsLocalSqlServer != null;
				if ( isLocalServer )
				{
					foreach ( DatabaseInfo dbnInfo in svr.DatabaseInfoList )
					{
						if ( dbnInfo.IsUserDatabase() )
						{
							string databaseRelativeRootPath = svr.GetDatabaseRealRootPath( dbnInfo.DatabaseName );
							bool isCompatible = !string.IsNullOrEmpty( databaseRelativeRootPath ) && 
								realFilePath.ToLower().StartsWith( databaseRelativeRootPath.ToLower() );
							if ( isCompatible && realFilePath.Length > databaseRelativeRootPath.Length )
								isCompatible = realFilePath[ databaseRelativeRootPath.Length ] == '\\';
							if ( isCompatible )
							{
								bool existsFileInDatabase = ExistsFileInDatabase( realFilePath, svr, dbnInfo);
                                if (existsFileInDatabase)
								{
									result = true;
									serverNameList.Add( svr.ServerName );
									databaseNameList.Add( dbnInfo.DatabaseName );
								}
							}
						}
					}
				}
			}
			
			return result;
		}

		/// <summary>
		/// Resolves the names through the server list; an unknown server or database name returns
		/// false without any query.
		/// </summary>
		public bool ExistsFileInDatabase( string realFilePath, string serverName, string databaseName )
		{
			bool result = false;
			ServerCredentials svr = this._SvrCredentialsList.GetServer( serverName );
			result = ( svr != null );
			if ( result )
			{
				DatabaseInfo dbnInfo = svr.GetDatabaseInfo( databaseName );
				result = ( dbnInfo != null );
				if ( result )
					result = ExistsFileInDatabase( realFilePath, svr, dbnInfo );
			}
			return result;
		}

		public bool ExistsFileInDatabase( string realFilePath, ServerCredentials server, DatabaseInfo dbInfo )
		{
			bool result = false;
			
			// An empty relative path means the file lies outside this database's root, so false is
			// returned without connecting.
			string databaseRelativeFilePath = server.GetDatabaseRelativeFilePath( dbInfo.DatabaseName, realFilePath );
			result = !string.IsNullOrEmpty( databaseRelativeFilePath );
			if ( result )
			{
				string databaseConnString = server.GetConnectionString( dbInfo.DatabaseName );
				// The table name differs in schema prefix and case between the SQL Server and
				// MySQL branches; any other server type returns false.
				if ( server.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER )
				{
					try
					{
						using ( SqlConnection conn = new SqlConnection( databaseConnString ) )
						{
							conn.Open();

							// The path is sent as a parameter, so quotes in file names need no
							// escaping; any matching row, including duplicates, counts as present.
							const string SQL_SELECT = "SELECT * FROM dbo.SelriRaFiles WHERE FilePath = @RelativeFilePath";
							SqlCommand cmd = new SqlCommand( SQL_SELECT, conn );
							cmd.Parameters.AddWithValue( "@RelativeFilePath", databaseRelativeFilePath );

							using ( SqlDataReader reader = cmd.ExecuteReader() )
								result = reader.HasRows;

							conn.Close();
						}
					}
					catch ( SqlException )
					{
						result = false;
					}
					catch ( Exception )
					{
						result = false;
					}
				}
				else if ( server.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL )
				{
					try
					{
						using ( MySqlConnection conn = new MySqlConnection( databaseConnString ) )
						{
							conn.Open();

							const string SQL_SELECT = "SELECT * FROM selrirafiles WHERE FilePath = @RelativeFilePath";
							MySqlCommand cmd = new MySqlCommand( SQL_SELECT, conn );
							cmd.Parameters.AddWithValue( "@RelativeFilePath", databaseRelativeFilePath );

							using ( MySqlDataReader reader = cmd.ExecuteReader() )
								result = reader.HasRows;

							conn.Close();
						}
					}
					catch ( MySqlException )
					{
						result = false;
					}
					catch ( Exception )
					{
						result = false;
					}
				}
				else
				{
					result = false;
				}
			}

			return result;
		}


        /// <summary>
        /// First makes the database holding the file current, which can rewrite the server data
        /// file through SetCurrentDatabase, then sets IsLocked on the rows with the file's relative
        /// path. It returns true only when at least one row was affected.
        /// </summary>
        public bool LockFileInDatabase(string realFilePath, bool isLocked)
		{
			bool result = SetCurrentDatabaseForFile( realFilePath );
			if ( result )
			{
				ServerCredentials currSvr = this._SvrCredentialsList.GetCurrentServer();
				DatabaseInfo currDbInfo = this._SvrCredentialsList.GetCurrentDatabase();
				result = ( currSvr != null && currDbInfo != null );
				if ( result )
				{
					string currDatabaseRelativeFilePath = currSvr.GetDatabaseRelativeFilePath( currDbInfo.DatabaseName, realFilePath );
					result = !string.IsNullOrEmpty( currDatabaseRelativeFilePath );
					if ( result )
					{
						string currDatabaseConnString = currSvr.GetConnectionString( currDbInfo.DatabaseName );
						if ( currSvr.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER )
						{
							try
							{
								using ( SqlConnection conn = new SqlConnection( currDatabaseConnString ) )
								{
									conn.Open();

									const string SQL_UPDATE = "UPDATE dbo.SelriRaFiles SET IsLocked = @IsLocked WHERE FilePath = @RelativeFilePath";

									SqlCommand cmd = new SqlCommand( SQL_UPDATE, conn );
									cmd.Parameters.AddWithValue( "@IsLocked", isLocked );
									cmd.Parameters.AddWithValue( "@RelativeFilePath", currDatabaseRelativeFilePath );
									// ExecuteNonQuery returns the affected row count, so zero
									// means no row had this relative path.
									result = cmd.ExecuteNonQuery() > 0;

									conn.Close();
								}
							}
							catch ( SqlException )
							{
								result = false;
							}
							catch ( Exception )
							{
								result = false;
							}
						}
						else if ( currSvr.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL )
						{
							try
							{
								using ( MySqlConnection conn = new MySqlConnection( currDatabaseConnString ) )
								{
									conn.Open();

									const string SQL_UPDATE = "UPDATE selrirafiles SET IsLocked = @IsLocked WHERE FilePath = @RelativeFilePath";

									MySqlCommand cmd = new MySqlCommand( SQL_UPDATE, conn );
									cmd.Parameters.AddWithValue( "@IsLocked", isLocked );
									cmd.Parameters.AddWithValue( "@RelativeFilePath", currDatabaseRelativeFilePath );
									result = cmd.ExecuteNonQuery() > 0;

									conn.Close();
								}
							}
							catch ( MySqlException )
							{
								result = false;
							}
							catch ( Exception )
							{
								result = false;
							}
						}
						else
						{
							result = false;
						}
					}
				}
			}
			return result;
		}

        /// <summary>
        /// Saves with the file locked by default.
        /// </summary>
        public bool SaveFileInDatabase(string realFilePath)
        {
            return this.SaveFileInDatabase(realFilePath, true);
        }

        public bool SaveFileInDatabase(string realFilePath, bool isLocked)
        {
            // Reloads the server list first, so the current server and database are taken from the
            // data file as it is now, not as loaded at construction; the save stops if the load or
            // the check of the current database data fails.
            bool result = this._SvrCredentialsList.LoadServersFromDataFile();
			if ( result )
			{
				result = this._SvrCredentialsList.IsCorrectCurrentDatabaseData();
			}
			if ( result )
			{
				// An existing row is updated and gets new version counters; otherwise a new row is
				// inserted. A query error here also takes the insert path.
				if (ExistsFileInCurrentDatabase(realFilePath))
				{
					result = UpdateFileInDatabase( realFilePath, isLocked );
				}
				else
				{
					
					// These are not null-checked; the code relies on IsCorrectCurrentDatabaseData
					// above having accepted the current selection.
					ServerCredentials currSvr = this._SvrCredentialsList.GetCurrentServer();
					DatabaseInfo currDbInfo = this._SvrCredentialsList.GetCurrentDatabase();
					string currDatabaseConnString = currSvr.GetConnectionString( currDbInfo.DatabaseName );

					int    currEmbFileTypeId = 0;
					int    currEmbFileOptions = 0;
					bool   isEmbFile = false;
					long   insertResult = 0;

					string saveFileName = Path.GetFileName(realFilePath);
					string saveFileExt = Path.GetExtension(realFilePath);
					// Drops the dot: "a.pes" gives "pes", "a.123" gives "123", and a name without
					// an extension gives an empty string.
					saveFileExt = saveFileExt.Replace(".", "");
					string databaseRelativeFilePath = currSvr.GetDatabaseRelativeFilePath(currDbInfo.DatabaseName, realFilePath);

					// A relative path is empty when the file lies outside the current database's
					// root, and then nothing is inserted.
					result = (!string.IsNullOrEmpty(saveFileName) && !string.IsNullOrEmpty(databaseRelativeFilePath));
					if ( result )
					{
						// Columns added by name alone are string columns, which is what the
						// row.Field<string> calls in the range queries below depend on.
						DataTable fileTypesDataTable = new DataTable();
						fileTypesDataTable.Columns.Add("FileTypeID");
						fileTypesDataTable.Columns.Add("ExtensionFrom");
						fileTypesDataTable.Columns.Add("ExtensionTo");
						fileTypesDataTable.Columns.Add("Options");

						// The whole file type table is read into memory once; a read error sets
						// result to false and nothing is inserted.
						if ( currSvr.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER )
						{
							try
							{
								using ( SqlConnection conn = new SqlConnection( currDatabaseConnString ) )
								{
									conn.Open();

									const string SQL_SELECT_FILETYPE_ALL = "SELECT FileTypeID, ExtensionFrom, ExtensionTo, Options FROM dbo.FileTypes";
									SqlCommand fileTypesAllCommand = new SqlCommand( SQL_SELECT_FILETYPE_ALL, conn );

									using ( SqlDataReader fileTypesAllReader = fileTypesAllCommand.ExecuteReader() )
									{
										while ( fileTypesAllReader.Read() )
										{
											DataRow dataRow = fileTypesDataTable.NewRow();
											dataRow["FileTypeID"] = fileTypesAllReader["FileTypeID"];
											dataRow["ExtensionFrom"] = fileTypesAllReader["ExtensionFrom"];
											dataRow["ExtensionTo"] = fileTypesAllReader["ExtensionTo"];
											dataRow["Options"] = fileTypesAllReader["Options"];
											fileTypesDataTable.Rows.Add( dataRow );
										}
									}

									conn.Close();
								}
							}
							catch ( SqlException )
							{
								result = false;
							}
							catch ( Exception )
							{
								result = false;
							}
						}
						else if ( currSvr.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL )
						{
							try
							{
								using ( MySqlConnection conn = new MySqlConnection( currDatabaseConnString ) )
								{
									conn.Open();

									const string SQL_SELECT_FILETYPE_ALL = "SELECT FileTypeID, ExtensionFrom, ExtensionTo, Options FROM filetypes";
									MySqlCommand fileTypesAllCommand = new MySqlCommand( SQL_SELECT_FILETYPE_ALL, conn );

									using ( MySqlDataReader fileTypesAllReader = fileTypesAllCommand.ExecuteReader() )
									{
										while ( fileTypesAllReader.Read() )
										{
											DataRow dataRow = fileTypesDataTable.NewRow();
											dataRow["FileTypeID"] = fileTypesAllReader["FileTypeID"];
											dataRow["ExtensionFrom"] = fileTypesAllReader["ExtensionFrom"];
											dataRow["ExtensionTo"] = fileTypesAllReader["ExtensionTo"];
											dataRow["Options"] = fileTypesAllReader["Options"];
											fileTypesDataTable.Rows.Add( dataRow );
										}
									}

									conn.Close();
								}
							}
							catch ( MySqlException )
							{
								result = false;
							}
							catch ( Exception )
							{
								result = false;
							}
						}
						else
						{
							result = false;
						}

						if ( result )
						{
							// Cerca l'estensione, se la trova non occorrono altre operazioni.
							// Se non trova l'estensione, cerca l'intervallo di estensioni numeriche che la contiene,
							// eventualmente con lo stesso prefisso alfabetico.
							DataRow[] exactFileTypeRows = fileTypesDataTable.Select("ExtensionFrom = '" + saveFileExt.Replace("'", "''") + "'");
							// CopyToDataTable throws on an empty sequence, so an empty clone with
							// the same columns stands in when nothing matches.
							DataTable foundFileTypesDataTable = exactFileTypeRows.Length > 0 ? exactFileTypeRows.CopyToDataTable() : fileTypesDataTable.Clone();
							// Exactly one row is required; zero rows or several exact rows both
							// fall through to the range searches.
							result = ( foundFileTypesDataTable.Rows.Count == 1 );
							if ( !result )
							{
								int minValue    = 0;
								int maxValue    = 0;
								int extValue    = 0;
								int extPrefixValue = 0;
								String prefix;
								String extractedValue;

								// Numeric extension: only rows whose From and To both parse as
								// integers are kept, and the value must lie in that range, bounds
								// included. Example: "105" matches a row with From "100" and To
								// "199"; a row "100" with an empty To is skipped.
								if ( int.TryParse(saveFileExt, out extValue) )
								{
									// minValue and maxValue are captured and overwritten for each
									// row as it is tested, so their values after the query mean
									// nothing.
									List<DataRow> rangeRows = fileTypesDataTable.AsEnumerable().Where(row =>
											int.TryParse(row.Field<string>("ExtensionFrom"), out minValue) &&
											!String.IsNullOrEmpty(row.Field<string>("ExtensionTo")) &&
											int.TryParse(row.Field<string>("ExtensionTo"), out  maxValue) &&
											extValue >= minValue && extValue <= maxValue
										).ToList();
									foundFileTypesDataTable = rangeRows.Count > 0 ? rangeRows.CopyToDataTable() : fileTypesDataTable.Clone();
									result = ( foundFileTypesDataTable.Rows.Count == 1 );
								}
								else if ( saveFileExt.Length > 0 &&
										  int.TryParse(saveFileExt.Substring(0, 1), out extPrefixValue) == false &&
										  int.TryParse(saveFileExt.Substring(1), out extValue) )
								{
									prefix = saveFileExt.Substring(0, 1);
									extractedValue = saveFileExt.Substring(1);

									// Rows with a missing or empty ExtensionFrom are skipped by
									// this query.
									List<DataRow> rangeRows = fileTypesDataTable.AsEnumerable().Where(row =>
											!String.IsNullOrEmpty(row.Field<string>("ExtensionFrom")) &&
											string.Compare(prefix, row.Field<string>("ExtensionFrom").Substring(0, 1), true) == 0 &&
											int.TryParse(row.Field<string>("ExtensionFrom").Substring(1), out  minValue) &&
											!String.IsNullOrEmpty(row.Field<string>("ExtensionTo")) &&
											string.Compare(prefix, row.Field<string>("ExtensionTo").Substring(0, 1), true) == 0 &&
											int.TryParse(row.Field<string>("ExtensionTo").Substring(1), out  maxValue) &&
											extValue >= minValue && extValue <= maxValue
										).ToList();
									foundFileTypesDataTable = rangeRows.Count > 0 ? rangeRows.CopyToDataTable() : fileTypesDataTable.Clone();
									result = ( foundFileTypesDataTable.Rows.Count == 1 );
								}
							}

							if ( result )
							{
								// The FileTypeID of the single row must parse, or the insert is
								// skipped. If Options does not parse, TryParse leaves 0, so only
								// Options values 1 and 3 lead to the extra properties row below.
								result = int.TryParse( foundFileTypesDataTable.Rows[0]["FileTypeID"].ToString(), out currEmbFileTypeId);
								if ( result )
								{
									int.TryParse(foundFileTypesDataTable.Rows[0]["Options"].ToString(), out currEmbFileOptions);
									isEmbFile = ( currEmbFileOptions == 1 || currEmbFileOptions == 3 );
								}
							}
						}
					}

					if ( result )
					{
						if ( currSvr.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER )
						{
							try
							{
								using ( SqlConnection conn = new SqlConnection( currDatabaseConnString ) )
								{
									conn.Open();

									// The insert and the identity query run in one batch; the CAST
									// makes the scalar a boxed long, which is why the direct
									// (long) cast works. A new row starts at version 1 of 1 with
									// IsUpdated set.
									string SQL_INSERT = "INSERT INTO dbo.SelriRaFiles (Name, FileName, FilePath, FileTypeID, IsLocked, IsUpdated, CurrentVersion, VersionCount) " + 
										"VALUES (@Name, @FileName, @RelativeFilePath, @FileTypeID, @IsLocked, @IsUpdated, @CurrentVersion, @VersionCount); SELECT CAST(scope_identity() AS bigint)";

									SqlCommand cmd = new SqlCommand( SQL_INSERT, conn );
									cmd.Parameters.AddWithValue( "@Name", saveFileName );
									cmd.Parameters.AddWithValue( "@FileName", saveFileName );
									cmd.Parameters.AddWithValue( "@RelativeFilePath", databaseRelativeFilePath );
									cmd.Parameters.AddWithValue( "@FileTypeID", currEmbFileTypeId );
									cmd.Parameters.AddWithValue( "@IsLocked", isLocked );
									cmd.Parameters.AddWithValue( "@IsUpdated", true );
									cmd.Parameters.AddWithValue( "@CurrentVersion", 1 );
									cmd.Parameters.AddWithValue( "@VersionCount", 1 );

									insertResult = (long)cmd.ExecuteScalar();
									// A zero id counts as a failed insert. The properties row is
									// inserted on the same connection as a separate statement, so
									// if it fails, the file row stays and false is returned.
									result = ( insertResult != 0);
									if ( result )
									{
										if (isEmbFile)
										{
											SQL_INSERT = "INSERT INTO dbo.EmbroideryProperties (EmbroideryID) VALUES (@EmbroideryID)";

											cmd = new SqlCommand( SQL_INSERT, conn );
											cmd.Parameters.AddWithValue( "@EmbroideryID", insertResult );
											result = ( cmd.ExecuteNonQuery() > 0 );
										}
									}

									conn.Close();
								}
							}
							catch ( SqlException )
							{
								result = false;
							}
							catch ( Exception )
							{
								result = false;
							}
						}
						else if ( currSvr.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL )
						{
							try
							{
								using ( MySqlConnection conn = new MySqlConnection( currDatabaseConnString ) )
								{
									conn.Open();

									string SQL_INSERT = "INSERT INTO selrirafiles (Name, FileName, FilePath, FileTypeID, IsLocked, IsUpdated, CurrentVersion, VersionCount) " + 
										"VALUES (@Name, @FileName, @RelativeFilePath, @FileTypeID, @IsLocked, @IsUpdated, @CurrentVersion, @VersionCount); SELECT LAST_INSERT_ID();";

									MySqlCommand cmd = new MySqlCommand( SQL_INSERT, conn );
									cmd.Parameters.AddWithValue( "@Name", saveFileName );
									cmd.Parameters.AddWithValue( "@FileName", saveFileName );
									cmd.Parameters.AddWithValue( "@RelativeFilePath", databaseRelativeFilePath );
									cmd.Parameters.AddWithValue( "@FileTypeID", currEmbFileTypeId );
									cmd.Parameters.AddWithValue( "@IsLocked", isLocked );
									cmd.Parameters.AddWithValue( "@IsUpdated", true );
									cmd.Parameters.AddWithValue( "@CurrentVersion", 1 );
									cmd.Parameters.AddWithValue( "@VersionCount", 1 );

									// The boxed type of the scalar is not fixed here, so
									// Convert.ToInt64 is used rather than a cast; a failed
									// conversion leaves 0, which counts as a failed insert.
									try
									{
										object lobj = cmd.ExecuteScalar();
										insertResult = System.Convert.ToInt64(lobj);
									}
									catch (Exception )
									{
										insertResult = 0;
									}
									result = ( insertResult != 0);
									if ( result )
									{
										if (isEmbFile)
										{
											SQL_INSERT = "INSERT INTO embroideryproperties (EmbroideryID) VALUES (@EmbroideryID)";

											cmd = new MySqlCommand( SQL_INSERT, conn );
											cmd.Parameters.AddWithValue( "@EmbroideryID", insertResult );
											result = ( cmd.ExecuteNonQuery() > 0 );
										}
									}

									conn.Close();
								}
							}
							catch ( MySqlException )
							{
								result = false;
							}
							catch ( Exception )
							{
								result = false;
							}
						}
						else
						{
							result = false;
						}
					}
				}
			}
			return result;
		}
		
        /// <summary>
        /// Updates with the file locked by default.
        /// </summary>
        public bool UpdateFileInDatabase(string realFilePath)
        {
            return UpdateFileInDatabase( realFilePath, true );
        }

        /// <summary>
        /// Unlike SaveFileInDatabase, this does not reload the server list; it works on the current
        /// selection held in memory. It reads the version counters and then, over a second
        /// connection, writes them back incremented with the new lock state.
        /// </summary>
        public bool UpdateFileInDatabase( string realFilePath, bool isLocked )
        {
            bool result = this._SvrCredentialsList.IsCorrectCurrentDatabaseData();
			if ( result )
			{
				ServerCredentials currSvr = this._SvrCredentialsList.GetCurrentServer();
				DatabaseInfo currDbInfo = this._SvrCredentialsList.GetCurrentDatabase();

				string currDatabaseRelativeFilePath = currSvr.GetDatabaseRelativeFilePath( currDbInfo.DatabaseName, realFilePath );
				result = !string.IsNullOrEmpty( currDatabaseRelativeFilePath );
				if ( result )
				{
					string currDatabaseConnString = currSvr.GetConnectionString( currDbInfo.DatabaseName );

					// Example: a row with CurrentVersion 3 and VersionCount 5 is written back as 4
					// and 6. With no row or a read error, both stay 1, and the UPDATE that follows
					// affects no rows and returns false when no row exists.
					int currCurrentVersion = 1;
					int currVersionCount = 1;
					if ( currSvr.ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER )
					{
						try
						{
							using ( SqlConnection conn = new SqlConnection( currDatabaseConnString ) )
							{
								conn.Open();

								const string SQL_SELECT = "SELECT CurrentVersion, VersionCount FROM dbo.SelriRaFiles WHERE FilePath = @RelativeFilePath";
								SqlCommand cmd = new SqlCommand( SQL_SELECT, conn );
								cmd.Parameters.AddWithValue( "@RelativeFilePath", currDatabaseRelativeFilePath );

								using ( SqlDataReader reader = cmd.ExecuteReader() )
								{
									if ( reader.HasRows && reader.Read() )
									{
										if ( int.TryParse( reader["CurrentVersion"].ToString(), out currCurrentVersion ) )
											currCurrentVersion++;

										if ( int.TryParse( reader["VersionCount"].ToString(), out currVersionCount ) )
											currVersionCount++;
									}
								}

								conn.Close();
							}
						}
						catch ( SqlException )
						{
							currCurrentVersion = 1;
							currVersionCount = 1;
						}
						catch ( Exception )
						{
							currCurrentVersion = 1;
							currVersionCount = 1;
						}

						// The write runs even when the read failed, so a reachable row can be
						// reset to version 1 of 1 after a read error.
						try
						{
							using ( SqlConnection conn = new SqlConnection( currDatabaseConnString ) )
							{
								conn.Open();

								const string SQL_UPDATE = "UPDATE dbo.SelriRaFiles SET IsUpdated = @IsUpdated, IsLocked = @IsLocked, CurrentVersion = @CurrentVersion, VersionCount = @VersionCount WHERE FilePath = @RelativeFilePath";
								SqlCommand cmd = new SqlCommand( SQL_UPDATE, conn );
								cmd.Parameters.AddWithValue( "@IsUpdated", true );       // Parametro aggiuntivo per questo contesto
								cmd.Parameters.AddWithValue( "@IsLocked", isLocked );           // Parametro aggiuntivo per questo contesto
								cmd.Parameters.AddWithValue( "@RelativeFilePath", currDatabaseRelativeFilePath );
								cmd.Parameters.AddWithValue( "@CurrentVersion", currCurrentVersion );
								cmd.Parameters.AddWithValue( "@VersionCount", currVersionCount );
								result = ( cmd.ExecuteNonQuery() > 0 );

								conn.Close();
							}
						}
						catch ( SqlException )
						{
							result = false;
						}
						catch ( Exception )
						{
							result = false;
						}
					}
					else if ( currSvr.ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL )
					{
						try
						{
							using ( MySqlConnection conn = new MySqlConnection( currDatabaseConnString ) )
							{
								conn.Open();

								const string SQL_SELECT = "SELECT CurrentVersion, VersionCount FROM selrirafiles WHERE FilePath = @RelativeFilePath";
								MySqlCommand cmd = new MySqlCommand( SQL_SELECT, conn );
								cmd.Parameters.AddWithValue( "@RelativeFilePath", currDatabaseRelativeFilePath );

								using ( MySqlDataReader reader = cmd.ExecuteReader() )
								{
									if ( reader.HasRows && reader.Read() )
									{
										if ( int.TryParse( reader["CurrentVersion"].ToString(), out currCurrentVersion ) )
											currCurrentVersion++;

										if ( int.TryParse( reader["VersionCount"].ToString(), out currVersionCount ) )
											currVersionCount++;
									}
								}

								conn.Close();
							}
						}
						catch ( MySqlException )
						{
							currCurrentVersion = 1;
							currVersionCount = 1;
						}
						catch ( Exception )
						{
							currCurrentVersion = 1;
							currVersionCount = 1;
						}

						// Same read-then-write order as the SQL Server branch, against the
						// lowercase MySQL table name.
						try
						{
							using ( MySqlConnection conn = new MySqlConnection( currDatabaseConnString ) )
							{
								conn.Open();

								const string SQL_UPDATE = "UPDATE selrirafiles SET IsUpdated = @IsUpdated, IsLocked = @IsLocked, CurrentVersion = @CurrentVersion, VersionCount = @VersionCount WHERE FilePath = @RelativeFilePath";
								MySqlCommand cmd = new MySqlCommand( SQL_UPDATE, conn );
								cmd.Parameters.AddWithValue( "@IsUpdated", true );       // Parametro aggiuntivo per questo contesto
								cmd.Parameters.AddWithValue( "@IsLocked", isLocked );           // Parametro aggiuntivo per questo contesto
								cmd.Parameters.AddWithValue( "@RelativeFilePath", currDatabaseRelativeFilePath );
								cmd.Parameters.AddWithValue( "@CurrentVersion", currCurrentVersion );
								cmd.Parameters.AddWithValue( "@VersionCount", currVersionCount );
								result = ( cmd.ExecuteNonQuery() > 0 );

								conn.Close();
							}
						}
						catch ( MySqlException )
						{
							result = false;
						}
						catch ( Exception )
						{
							result = false;
						}
					}
					else
					{
						result = false;
					}
				}
			}
            return result;
        }


		/// <summary>
		/// Imposta il database corrente per il file sottostante, fra tutti quelli disponibili, con l'opzione di imposta del server
		/// corrispondente di conseguenza. 
		/// </summary>
		/// <param name="realFilePath">Path globale del file di cui occorre trovare il database</param>
		public bool SetCurrentDatabaseForFile( string realFilePath )
		{
			// If the current database already holds the file, nothing changes and the data file is
			// not rewritten. Otherwise the first database holding the file is made current and
			// saved; if no database holds it, false is returned and the current selection is left
			// as it was.
			bool result = ExistsFileInCurrentDatabase( realFilePath );
			if ( !result )
			{
				string serverName;
				string databaseName;
				result = GetFirstDatabaseContainingFile( realFilePath, out serverName, out databaseName );
				if ( result )
				{
					result = SetCurrentDatabase ( serverName, databaseName );
				}
			}

			return result;
		}
		
		public bool SetCurrentDatabase( string serverName, string databaseName )
		{
			// The selection changes in memory first, so when writing the data file fails, the
			// method returns false but the in-memory selection has already changed.
			bool result = this._SvrCredentialsList.SetCurrentDatabase( serverName, databaseName );
			if ( result )
			{
				result = this._SvrCredentialsList.SaveServersToDataFile();
			}

			return result;
		}

		/// <summary>
		/// Il valore ritornato è corretto solo dopo una chiamata a ShowSaveDialog.
		/// </summary>
		public bool IsSaveWithCurrentCommon()
		{
			// Before any dialog, and after a cancelled one, the field holds Current, so this
			// returns true in both of those cases too.
			return ( this._CommonVerSave == SaveDialog.CommonVersion.Current );
		}

		#endregion


    }
}
