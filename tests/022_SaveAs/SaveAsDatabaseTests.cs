/*
 * Drives SaveAsInterface against a live MySQL-protocol server. Each test writes a
 * ServerSettings.xml naming the server and its databases, then calls the interface. Two tests also
 * create a uniquely named database seeded by CreateArchive, check the rows through
 * ArchiveDataTests.Sql, and drop the database in a finally block even when an assertion fails. The
 * dialog test runs the form through SaveAsTests.Show, using timers to answer the modal login
 * dialog and message boxes that its callbacks trigger.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Archive_SelriRa;
using ArchiveWpf.MySql;
using SaveAs;
using Xunit;
using Timer = System.Windows.Forms.Timer;
using SQL = Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE;

namespace Embroidery.Tests
{
    /// <summary>
    /// 022's archive bookkeeping (SaveAsInterface.cs: save, look up, lock and update a file in the current archive
    /// database) on the MariaDB server that .ci/test starts on 127.0.0.1 (port MARIADB_PORT, login archive/archive).
    /// </summary>
    public class SaveAsDatabaseTests
    {
        // An archive as 011 creates it, with its file types: one extension, a numbered range, and files without one.
        private static void CreateArchive(ServerCredentials server, string database)
        {
            // CreateIfNotExists returns true only when it actually creates the database, so the
            // assert fails if the name is already taken.
            using (dboMySqlEntities db = new dboMySqlEntities(server.GetModelConnectionString(database)))
            {
                Assert.True(db.Database.CreateIfNotExists());
                // Options 1 is the flag that later gives files of this type an
                // embroideryproperties row.
                db.filetypes.Add(new filetypes { FileTypeID = 7, Description = "Design", Code = "PMU", ExtensionFrom = "PMU", Options = 1 });
                // The test's b.d05 falls in this D01 to D99 range and maps to type 8, even though
                // its extension is lower case.
                db.filetypes.Add(new filetypes { FileTypeID = 8, Description = "Numbered", Code = "D", ExtensionFrom = "D01", ExtensionTo = "D99", Options = 0 });
                // An empty ExtensionFrom marks the type for files without an extension.
                db.filetypes.Add(new filetypes { FileTypeID = 9, Description = "No extension", Code = "-", ExtensionFrom = "", Options = 0 });
                db.SaveChanges();
            }
        }

        [Fact]
        public void SaveLockAndUpdateFilesInTheCurrentArchiveDatabase()
        {
            // Eight hex characters of a new Guid keep parallel or leftover databases apart.
            string database = "saveas_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ServerCredentials server = ArchiveDataTests.MySqlServer();
            string root = TestFiles.NewFolder();
            try
            {
                CreateArchive(server, database);
                // The host's server settings: this server and database are the current ones.
                string settings = Path.Combine(TestFiles.NewFolder(), "ServerSettings.xml");
                ServerCredentialsList list = new ServerCredentialsList(settings);
                Assert.True(list.AddServer(SQL.MYSQL, ArchiveDataTests.Server(), "archive", "archive",
                    new List<DatabaseInfo> { new DatabaseInfo(Environment.MachineName, database, root, "", true) }));
                Assert.True(list.SetCurrentServer(ArchiveDataTests.Server()));
                // The file must be written, because SaveAsInterface reads the settings from the
                // path and not from this object.
                Assert.True(list.SaveServersToDataFile());

                string design = Path.Combine(root, "designs", "a.pmu");
                string numbered = Path.Combine(root, "designs", "b.d05");
                SaveAsInterface host = new SaveAsInterface(settings);
                Assert.False(host.ExistsFileInCurrentDatabase(design));
                // A file the database does not hold yet cannot be locked.
                Assert.False(host.LockFileInDatabase(design, true));

                Assert.True(host.SaveFileInDatabase(design, false));
                Assert.True(host.ExistsFileInCurrentDatabase(design));
                Assert.True(host.ExistsFileInDatabase(design, ArchiveDataTests.Server(), database));
                // CONCAT_WS joins the four columns with spaces: type 7, not locked, version 1 of
                // 1.
                Assert.Equal("7 0 1 1", ArchiveDataTests.Sql(database,
                    "SELECT CONCAT_WS(' ', FileTypeID, IsLocked, CurrentVersion, VersionCount) FROM selrirafiles WHERE FileName = 'a.pmu'"));
                Assert.True(host.SaveFileInDatabase(numbered));
                // Convert.ToInt64 accepts whatever integer type the driver returns for the column.
                Assert.Equal(8L, Convert.ToInt64(ArchiveDataTests.Sql(database, "SELECT FileTypeID FROM selrirafiles WHERE FileName = 'b.d05'")));
                // Only the design's type (Options 1) gets embroidery properties.
                Assert.Equal(1L, Convert.ToInt64(ArchiveDataTests.Sql(database, "SELECT COUNT(*) FROM embroideryproperties")));

                // Unknown type, or a file outside the archive's root: not recorded.
                Assert.False(host.SaveFileInDatabase(Path.Combine(root, "c.abc")));
                // A known extension is still refused when the file lies outside the archive's
                // root.
                Assert.False(host.SaveFileInDatabase(Path.Combine(TestFiles.NewFolder(), "d.pmu")));
                // The lookup matches the path within the root, not just the name: an a.pmu in
                // another folder is not found.
                Assert.False(host.ExistsFileInDatabase(Path.Combine(TestFiles.NewFolder(), "a.pmu"), ArchiveDataTests.Server(), database));

                Assert.True(host.LockFileInDatabase(design, true));
                Assert.Equal(1L, Convert.ToInt64(ArchiveDataTests.Sql(database, "SELECT IsLocked FROM selrirafiles WHERE FileName = 'a.pmu'")));
                // Saved again: a new version, unlocked as asked.
                Assert.True(host.SaveFileInDatabase(design, false));
                // The lock gave version 1, the save makes 2 and the update makes 3, hence "7 0 3
                // 3"; the false argument clears IsLocked again.
                Assert.True(host.UpdateFileInDatabase(design, false));
                Assert.Equal("7 0 3 3", ArchiveDataTests.Sql(database,
                    "SELECT CONCAT_WS(' ', FileTypeID, IsLocked, CurrentVersion, VersionCount) FROM selrirafiles WHERE FileName = 'a.pmu'"));
                // Only two rows exist: the rejected files add none, and re-saving a.pmu updates
                // its existing row.
                Assert.Equal(2L, Convert.ToInt64(ArchiveDataTests.Sql(database, "SELECT COUNT(*) FROM selrirafiles")));
            }
            finally
            {
                // An empty database name connects at server level so the test database can be
                // dropped.
                ArchiveDataTests.Sql("", "DROP DATABASE IF EXISTS " + database);
            }
        }
        [Fact]
        public void DatabasesCompatibleWithAPath()
        {
            // Only servers known to be on this machine are looked at; no server is asked. Paths are joined with
            // backslashes, as the dialog joins them.
            string settings = Path.Combine(TestFiles.NewFolder(), "ServerSettings.xml");
            ServerCredentialsList list = new ServerCredentialsList(settings);
            Assert.True(list.AddServer(SQL.MYSQL, ArchiveDataTests.Server(), "archive", "archive",
                new List<DatabaseInfo> { new DatabaseInfo(Environment.MachineName, "elsewhere", "/arc", "") }));
            Assert.True(list.AddServer(SQL.MYSQL, "localhost", "archive", "archive", new List<DatabaseInfo> {
                new DatabaseInfo(Environment.MachineName, "first", "/arc", ""),
                new DatabaseInfo(Environment.MachineName, "second", "/arc\\b", "") }));
            Assert.True(list.SaveServersToDataFile());
            SaveAsInterface host = new SaveAsInterface(settings);

            string serverName, databaseName;
            // The match ignores case ("/ARC" against "/arc") and takes the first database in list
            // order, even though "second" has the longer root.
            Assert.True(host.GetFirstDatabaseCompatibleWithFilePath("/ARC\\b\\a.pmu", out serverName, out databaseName));
            Assert.Equal("localhost first", serverName + " " + databaseName);
            List<string> servers, databases;
            Assert.True(host.GetDatabasesListCompatibleWithFilePath("/arc\\b\\a.pmu", out servers, out databases));
            // Both roots contain the file, so both databases are listed, in the order they were
            // added.
            Assert.Equal(new[] { "first", "second" }, databases);
            // A folder that only starts with the root's name is outside it.
            Assert.False(host.GetFirstDatabaseCompatibleWithFilePath("/arc2\\a.pmu", out serverName, out databaseName));
            // On failure the out server name is an empty string, not null.
            Assert.Equal("", serverName);
        }

        [Fact]
        public void SaveInTheArchiveDatabaseFromTheDialog()
        {
            string database = "saveas_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ServerCredentials server = ArchiveDataTests.MySqlServer();
            string root = TestFiles.NewFolder(), designs = Path.Combine(root, "designs");
            Directory.CreateDirectory(designs);
            // The dialog keeps its servers in the application data folder: a fresh one for this test.
            string appData = TestFiles.NewFolder(), xdg = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // On Mono the application data folder follows XDG_CONFIG_HOME, so the dialog reads its
            // server list from this fresh folder.
            Directory.CreateDirectory(Path.Combine(appData, "SelriRa"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
            try
            {
                CreateArchive(server, database);
                // Records the database and its root on the server itself, so the dialog can list
                // the database even though the settings file names none.
                Assert.True(server.SaveDatabaseInfo(new DatabaseInfo(Environment.MachineName, database, root, "")));
                // The stored login no longer works, and no server is the current one.
                string settings = Path.Combine(appData, "SelriRa", "ServerSettings.xml");
                ServerCredentialsList list = new ServerCredentialsList(settings);
                Assert.True(list.AddServer(SQL.MYSQL, ArchiveDataTests.Server(), "archive", "stale"));
                Assert.True(list.SaveServersToDataFile());

                SaveAsInterface host = new SaveAsInterface(settings);
                host.DatabaseOptEnabled = true;
                string servers = null, databases = null, treeRoot = null;
                bool rootRemoved = true;
                string[] messages = null;
                // Show is given the host, the proposed file and three callbacks that act on the
                // open dialog in turn; the test needs it to return true.
                Assert.True(SaveAsTests.Show(host, Path.Combine(designs, "a.pmu"),
                    dlg =>
                    {
                        SaveAsTests.Get<ComboBox>(dlg, "cboServerType").SelectedItem = "MySQL";
                        servers = string.Join(",", SaveAsTests.Get<ComboBox>(dlg, "cboServerName").Items.Cast<object>());
                        // Choosing the server asks a login until the server accepts one.
                        string[] passwords = { "wrong", "archive" };
                        int tries = 0;
                        // Selecting the server opens the login dialog modally and blocks the
                        // callback, so a 100 ms timer fills it in. The timer waits while a message
                        // box is open so the refusal is answered first, and it stops after both
                        // passwords are used.
                        Timer answer = new Timer { Interval = 100 };
                        answer.Tick += (s, e) =>
                        {
                            ServerCredentialsDialog credentials = Application.OpenForms.OfType<ServerCredentialsDialog>().FirstOrDefault();
                            if (credentials == null || tries == passwords.Length || Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm"))
                                return;
                            SaveAsTests.Get<TextBox>(credentials, "txtLoginId").Text = "archive";
                            SaveAsTests.Get<TextBox>(credentials, "txtPassword").Text = passwords[tries++];
                            ((Button)credentials.AcceptButton).PerformClick();
                        };
                        answer.Start();
                        // Answers OK to the refusal box and records its text.
                        using (MessageBoxAnswers refused = new MessageBoxAnswers(DialogResult.OK))
                        {
                            // This triggers the login loop: "wrong" is refused with one message,
                            // then "archive" is accepted and the database list is filled.
                            SaveAsTests.Get<ComboBox>(dlg, "cboServerName").SelectedItem = ArchiveDataTests.Server();
                            ComboBox cboDatabaseName = SaveAsTests.Get<ComboBox>(dlg, "cboDatabaseName");
                            databases = string.Join(",", cboDatabaseName.Items.Cast<object>());
                            cboDatabaseName.SelectedItem = database;
                            SaveAsTests.Get<CheckBox>(dlg, "chkSaveInDatabase").Checked = true;
                            // The texts are copied before Dispose stops the answering timer.
                            messages = refused.Texts.ToArray();
                        }
                        answer.Dispose();
                    },
                    dlg =>
                    {
                        FrmExplorerTreeView tree = SaveAsTests.Get<FrmExplorerTreeView>(dlg, "explorerTreeView");
                        // The root node's Name holds the archive's root folder path.
                        treeRoot = tree.Nodes[0].Name;
                        // The archive's folder itself can't be deleted from the tree.
                        tree.SelectedNode = tree.Nodes[0];
                        // RemoveNode reports false for the root, and the node stays.
                        rootRemoved = tree.RemoveNode();
                        SaveAsTests.Get<TextBox>(dlg, "txtCurrentFolder").Text = designs;
                        // Moves the dialog to the designs folder so the saved path ends up there.
                        SaveAsTests.Get<Button>(dlg, "btnGoToFolder").PerformClick();
                    },
                    dlg => SaveAsTests.Get<Button>(dlg, "btnSave").PerformClick()));
                Assert.Equal(ArchiveDataTests.Server(), servers);
                // Exactly one message, for the one wrong password.
                Assert.Equal(new[] { "The server cannot be reached with this login and password." }, messages);
                Assert.Contains(database, databases.Split(','));
                // In the database the tree shows the archive's folder alone.
                Assert.Equal(root, treeRoot);
                Assert.False(rootRemoved);
                Assert.True(host.IsSaveInDatabase);
                // The dialog joins folder and name with a backslash even on Mono.
                Assert.Equal(designs + "\\a.pmu", host.SaveFilePath);
                // The host records the file; the new login was kept.
                Assert.True(host.SaveFileInDatabase(host.SaveFilePath));
                // The settings file the dialog rewrote after login still loads.
                Assert.True(new ServerCredentialsList(settings).LoadServersFromDataFile());
                // The host records exactly one row for the file.
                Assert.Equal(1L, Convert.ToInt64(ArchiveDataTests.Sql(database, "SELECT COUNT(*) FROM selrirafiles WHERE FileName = 'a.pmu'")));
            }
            finally
            {
                // Restores the previous value, which may be null, so later tests see the original
                // configuration folder.
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", xdg);
                ArchiveDataTests.Sql("", "DROP DATABASE IF EXISTS " + database);
            }
        }
    }
}
