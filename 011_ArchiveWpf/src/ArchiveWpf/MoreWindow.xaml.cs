using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Archive_SelriRa;
using BellarioMultiLanguages;

using MySql.Data;
using MySql.Data.MySqlClient;

using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;

namespace ArchiveWpf
{
	/// <summary>
	/// Interaction logic for MoreWindow.xaml
	/// </summary>
	public partial class MoreWindow : Window
	{
		/// <summary>
		/// Connection details are passed in once by the constructor and reused for both listing and
		/// deleting, so every operation in this window targets the same server and login.
		/// </summary>
		private LanguageManager					_LanguageManager;
		private ServerCredentials.SQL_SERVER_TYPE _ServerType;
		private string							_ServerName = String.Empty;
		private string							_LoginId = String.Empty;
		private string							_Password = String.Empty;
		
		public MoreWindow( ServerCredentials.SQL_SERVER_TYPE serverType, string serverName, string loginId, string password )
		{
			InitializeComponent();
			_LanguageManager = new LanguageManager( this.Resources );
			
			_ServerType = serverType;
			_ServerName = serverName;
			_LoginId = loginId;
			_Password = password;
		}
		
		/// <summary>
		/// Funzione richiamata alla pressione del tasto per eliminare un database
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnDelete_Click( object sender, RoutedEventArgs e )
		{
			string sDatabaseToDelete = String.Empty;
			// Nothing happens when no database is selected; the confirmation below defaults to No,
			// so dismissing the dialog also cancels the deletion.
			bool bOk = (cboDatabaseName.SelectedItem != null);
			
			if( bOk )
			{
				sDatabaseToDelete = cboDatabaseName.SelectedItem.ToString();
				bOk = MessageBox.Show(_LanguageManager.GetStringResource("AdminWindow_DeleteDatabaseWarning") + " '" + sDatabaseToDelete + "'?",
				                _LanguageManager.GetStringResource("AdminWindow_Warning"),
				                MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No) == MessageBoxResult.Yes;
			}
			
			
			// Database da eliminare definito
			if( bOk )
			{
				// Any server type other than SQL Server or MySQL counts as a failure, and any
				// exception escaping the delete helpers is treated the same way, so the user
				// always gets the error message.
				try
				{
					if( _ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER )
					{
						bOk = DeleteSqlServerDatabase( sDatabaseToDelete );
					}
					else if( _ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL )
					{
						bOk = DeleteMySqlDatabase( sDatabaseToDelete );
					}
					else
					{
						bOk = false;
					}
				}
				catch( Exception )
				{
					bOk = false;
				}
				
				if( !bOk )
				{
					MessageBox.Show( _LanguageManager.GetStringResource("AdminWindow_ErrorDeleteDatabase") +
					                " '" + sDatabaseToDelete + "'",
					               _LanguageManager.GetStringResource("AdminWindow_Warning"), MessageBoxButton.OK, MessageBoxImage.Error );
				}
			}
			
			
			// The entry is removed from the combo box only after a confirmed, successful drop, so
			// a failed delete leaves the list unchanged.
			if( bOk )
			{
				// Elimino il database appena eliminato dalla comboBox
				cboDatabaseName.Items.Remove( sDatabaseToDelete );
			}
		}
		
		/// <summary>
		/// Funzione richiamata per uscire dalla finestra
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnExit_Click( object sender, RoutedEventArgs e )
		{
			this.Close();
		}
		
		/// <summary>
		/// Funzione che carica la lista dei database per SQL Server
		/// </summary>
		/// <param name="lstCorrectDatabases">lista dei database da non visualizzare perchè corretti</param>
		/// <returns>true se non ci sono errori, false se ci sono errori</returns>
		private bool LoadSqlServerDatabaseList( List<string> lstCorrectDatabases )
		{
			bool bRetVal = true;
			
			try
			{
				// The list is cleared first so a repeated load does not duplicate names; if the
				// server cannot be reached the combo box stays empty and false is returned.
				cboDatabaseName.Items.Clear();
				
				// Prendo la lista dei database sul server
				ServerConnection	conn = new ServerConnection( _ServerName, _LoginId, _Password );
				Server				server = new Server( conn );

				foreach( Database db in server.Databases )
				{					
					// System databases, snapshots, names starting with ReportServer and names in
					// the caller's list are hidden, so only the remaining databases can be chosen
					// for deletion.
					if( !db.IsSystemObject &&
					   !db.IsDatabaseSnapshot &&
					   !db.Name.StartsWith("ReportServer") &&
					   !lstCorrectDatabases.Contains(db.Name) )
					{
						cboDatabaseName.Items.Add( db.Name );
					}
				}
			}
			catch( Exception )
			{
				bRetVal = false;
			}
			
			return bRetVal;
		}
		
		/// <summary>
		/// Funzione che carica la lista dei database per MySQL
		/// </summary>
		/// <param name="lstCorrectDatabases">lista dei database da non visualizzare perchè corretti</param>
		/// <returns>true se non ci sono errori, false se ci sono errori</returns>
		private bool LoadMySqlDatabaseList( List<string> lstCorrectDatabases )
		{
			bool bRetVal = true;
			
			try
			{
				// These schema names are never offered for deletion on MySQL, in addition to the
				// caller's list.
				List<string> lstSystemDbNames = new List<string>() { "information_schema", "mysql", "performance_schema", "new_schema" };
				
				string connectionString = "SERVER=" + _ServerName + ";UID='" + _LoginId + "';PASSWORD='" + _Password + "';";
					
				MySqlConnection mySqlConnection = new MySqlConnection( connectionString );
				
				// Only schemas that hold at least one table appear in information_schema.tables,
				// so an empty database is not listed here.
				string sql = ("SELECT DISTINCT table_schema FROM information_schema.tables");
				
				MySqlCommand mySqlCommand = new MySqlCommand( sql, mySqlConnection );
				mySqlConnection.Open();
				MySqlDataReader reader = mySqlCommand.ExecuteReader();
				
				while (reader.Read())
				{
					string sDbName = reader.GetString(0);
					if( !lstCorrectDatabases.Contains(sDbName) &&
					   !lstSystemDbNames.Contains(sDbName))
					{
						cboDatabaseName.Items.Add( sDbName );
					}
				}
				
				mySqlConnection.Close();
			}
			catch( Exception )
			{
				bRetVal = false;
			}
			
			return bRetVal;
		}
		
		/// <summary>
		/// Funzione che elimina un database per SQL Server
		/// </summary>
		/// <param name="databaseName">il nome del databae da eliminare</param>
		/// <returns>true se non ci sono errori, false se ci sono errori</returns>
		private bool DeleteSqlServerDatabase( string databaseName )
		{
			bool bRetVal = true;
			
			try
			{
				// The connection opens on master because a database cannot be dropped while the
				// session is using it.
				string sConnectionString = @"Data Source={0};Initial Catalog={1};User id={2};Password={3};";
				sConnectionString = String.Format( sConnectionString,  _ServerName, "master", _LoginId, _Password);
				SqlConnection sqlConnection = new SqlConnection( sConnectionString );
				// Brackets quote the name and a closing bracket is doubled, so a name such as a]b
				// becomes [a]]b].
				string sQuotedName = "[" + databaseName.Replace( "]", "]]" ) + "]";
					
				try
				{
					sqlConnection.Open();
					
					string sSql = "USE master;";
					SqlCommand sqlCommand = new SqlCommand( sSql, sqlConnection );
					sqlCommand.ExecuteNonQuery();
					
					// Single-user mode with immediate rollback disconnects other sessions first;
					// without it DROP fails while anyone else is connected.
					sSql = "ALTER DATABASE " + sQuotedName + " SET SINGLE_USER WITH ROLLBACK IMMEDIATE;";
					sqlCommand = new SqlCommand( sSql, sqlConnection );
					sqlCommand.ExecuteNonQuery();
					
					sSql = "DROP DATABASE " + sQuotedName + ";";
					sqlCommand = new SqlCommand( sSql, sqlConnection );
					sqlCommand.ExecuteNonQuery();
				}
				catch( System.Data.SqlClient.SqlException ex )
				{
					bRetVal = false;
					// SQL errors show their server error number so the specific failure can be
					// identified; the caller then shows its own generic error as well.
					MessageBox.Show( ex.Number.ToString() + ": " + ex.Message );
				}
				catch(Exception ex)
				{
					bRetVal = false;
					MessageBox.Show( ex.Message );
				}
				finally
				{
					sqlConnection.Close();
				}
			}
			catch( Exception ex )
			{
				bRetVal = false;
				MessageBox.Show( ex.Message );
				return false;
			}
			
			return bRetVal;
		}
		
		/// <summary>
		/// Funzione che elimina un database per MySQL
		/// </summary>
		/// <param name="databaseName">il nome del databae da eliminare</param>
		/// <returns>true se non ci sono errori, false se ci sono errori</returns>
		private bool DeleteMySqlDatabase( string databaseName )
		{
			bool bRetVal = true;
			
			try
			{
				string sConnectionString = @"SERVER={0};UID='{1}';PASSWORD='{2}';";
				sConnectionString = String.Format( sConnectionString, _ServerName, _LoginId, _Password );
				MySqlConnection mySqlConnection = new MySqlConnection( sConnectionString );
					
				try
				{
					mySqlConnection.Open();
					
					// Backticks quote the name and an embedded backtick is doubled; IF EXISTS
					// makes dropping a database that is already gone succeed rather than fail.
					string sSql = "DROP DATABASE IF EXISTS `" + databaseName.Replace( "`", "``" ) + "`;";
					MySqlCommand mySqlCommand = new MySqlCommand( sSql, mySqlConnection );
					mySqlCommand.ExecuteNonQuery();
				}
				catch( MySqlException ex )
				{
					bRetVal = false;
					MessageBox.Show( ex.Number.ToString() + ": " + ex.Message );
				}
				catch(Exception ex)
				{
					bRetVal = false;
					MessageBox.Show( ex.Message );
				}
				finally
				{
					mySqlConnection.Close();
				}
			}
			catch( Exception ex )
			{
				bRetVal = false;
				MessageBox.Show( ex.Message );
				return false;
			}
			
			return bRetVal;
		}
		
		/// <summary>
		/// Funzione per caricare la comboBox con i nomi dei database esistenti
		/// </summary>
		public void LoadDatabaseList( List<string> lstCorrectDatabases )
		{
			// The wait cursor is restored unconditionally because both loaders catch their own
			// exceptions; their success result is ignored here.
			this.Cursor = System.Windows.Input.Cursors.Wait;
			
			if( _ServerType == ServerCredentials.SQL_SERVER_TYPE.SQLSERVER )
			{
				LoadSqlServerDatabaseList( lstCorrectDatabases );
			}
			else if( _ServerType == ServerCredentials.SQL_SERVER_TYPE.MYSQL )
			{
				LoadMySqlDatabaseList( lstCorrectDatabases );
			}
			
			this.Cursor = null;
		}
	}
}
