/*
 * Exercises the archive's server and database layer against a live test server: the
 * server-settings XML round trip, availability checks, validation of a database's configuration
 * before it is saved, creating, listing, reading and updating archive databases through the entity
 * model, and the comparers used to sort design records. Server and MySqlServer build the
 * connection data from the port environment variable, and Sql runs setup or cleanup statements
 * directly, outside the code under test. The database test gives its databases random names and
 * drops them in finally, so runs cannot collide or leave databases behind. The tests share nothing
 * but the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Archive_SelriRa;
using ArchiveWpf;
using ArchiveWpf.MySql;
using MySql.Data.MySqlClient;
using Xunit;
using SQL = Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE;

namespace Embroidery.Tests
{
    /// <summary>
    /// 011's data layer against the MariaDB server that .ci/test starts on 127.0.0.1 (port MARIADB_PORT, login archive/archive).
    /// </summary>
    public class ArchiveDataTests
    {
        // MySql.Data's form of a server name with a port.
        internal static string Server()
        {
            return "(address=127.0.0.1:" + (Environment.GetEnvironmentVariable("MARIADB_PORT") ?? "3307") + ",priority=100)";
        }

        /// <summary>
        /// The default password matches the test login; the tests pass "wrong" or "" to get
        /// credentials the server must refuse.
        /// </summary>
        internal static ServerCredentials MySqlServer(string password = "archive")
        {
            return new ServerCredentials(SQL.MYSQL, Server(), "archive", password);
        }

        // Runs SQL of the test's own on the test server; the first column of the first row it reads, if any.
        internal static object Sql(string database, string sql)
        {
            // An empty database name gives a server-level connection, which the tests use for
            // CREATE DATABASE and DROP DATABASE.
            using (MySqlConnection conn = new MySqlConnection(MySqlServer().GetMySqlConnectionString(database)))
            using (MySqlCommand cmd = new MySqlCommand(sql, conn))
            {
                // The connection must be open before ExecuteScalar; both using blocks dispose it
                // even when the SQL throws, so the exception still reaches the test.
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void ServerSettingsFileKeepsTheServersWithTheirPasswordEncrypted()
        {
            // Each test gets a new folder, so the settings file does not exist until
            // SaveServersToDataFile writes it.
            string path = Path.Combine(TestFiles.NewFolder(), "ServerSettings.xml");
            ServerCredentialsList list = new ServerCredentialsList(path);
            Assert.True(list.AddServer(SQL.MYSQL, Server(), "archive", "pass word",
                new List<DatabaseInfo> { new DatabaseInfo("PC1", "designs", @"C:\Designs", @"\\PC1\Designs", true) }));
            // A second entry with the same server name is refused, even with no login or databases
            // given.
            Assert.False(list.AddServer(SQL.MYSQL, Server()));
            // A current server must be set before GetCurrentPassword and GetCurrentDatabaseName on
            // the reloaded list can return anything.
            Assert.True(list.SetCurrentServer(Server()));
            Assert.True(list.SaveServersToDataFile());

            // The raw file must contain the database name but not the plain password, so only the
            // password is stored encrypted.
            string xml = File.ReadAllText(path);
            Assert.DoesNotContain("pass word", xml);
            Assert.Contains("designs", xml);

            ServerCredentialsList read = new ServerCredentialsList(path);
            Assert.True(read.LoadServersFromDataFile());
            // Two separate instances are expected to be equal here, so == compares their contents
            // rather than their references.
            Assert.True(read == list);
            // The password decrypts back to its plain form, space included.
            Assert.Equal("pass word", read.GetCurrentPassword());
            Assert.Equal("designs", read.GetCurrentDatabaseName());
        }

        [Fact]
        public void CheckServer()
        {
            Assert.True(MySqlServer().IsAvailableServer());
            // Given a database name, the check also fails when that database is missing, although
            // the login is correct.
            Assert.False(MySqlServer().IsAvailableServer("no_such_archive"));
            Assert.False(MySqlServer("wrong").IsAvailableServer());
            // No password: refused without asking the server.
            Assert.False(MySqlServer("").IsAvailableServer());
        }

        [Fact]
        public void ServerThatDoesNotAnswer()
        {
            // This machine (localhost, 127.0.0.1) on MySQL's own port, where nothing listens: the test server takes a port
            // from 3307. Named as localhost, since MySql.Data takes an address it failed to reach as down for the process.
            ServerCredentials silent = new ServerCredentials(SQL.MYSQL, "localhost", "archive", "archive");
            // Every call fails quietly instead of throwing: false, an empty list and null.
            Assert.False(silent.IsAvailableServer());
            Assert.False(silent.LoadDatabaseList());
            Assert.Empty(silent.DatabaseInfoList);
            Assert.Null(silent.LoadDatabaseInfo("designs"));
        }

        [Fact]
        public void DatabaseDataIsCheckedBeforeItIsSaved()
        {
            // Each case pairs a bad DatabaseInfo with the error code the validator must report.
            ServerCredentials server = MySqlServer();
            string remote = TestFiles.NewFolder();
            // The info itself is valid, so the empty password is the only cause: the credentials
            // are checked as well as the fields.
            Check(ServerCredentials.DATABASE_ERRORS.CREDENTIALS_INVALID, MySqlServer(""), new DatabaseInfo("PC2", "designs", "", remote));
            Check(ServerCredentials.DATABASE_ERRORS.DBINFO_NULL, server, null);
            Check(ServerCredentials.DATABASE_ERRORS.PCNAME_NULL, server, new DatabaseInfo("", "designs", "", remote));
            // With this machine's name and both paths empty, the missing local path is the error
            // reported.
            Check(ServerCredentials.DATABASE_ERRORS.LOCALPATH_NULL, server, new DatabaseInfo(Environment.MachineName, "designs", "", ""));
            // The local path is empty here as well, yet the error reported is the remote folder
            // that does not exist.
            Check(ServerCredentials.DATABASE_ERRORS.REMOTEPATH_NOTEXISTS, server, new DatabaseInfo(Environment.MachineName, "designs", "", remote + "-missing"));
            // Another PC's database needs its shared folder; its local path does not count here.
            Check(ServerCredentials.DATABASE_ERRORS.REMOTEPATH_NULL, server, new DatabaseInfo("PC2", "designs", remote, ""));
            // Every field passes and the remote folder exists, so the check reaches the server and
            // fails on the missing database.
            Check(ServerCredentials.DATABASE_ERRORS.UPD_DB_ERROR, server, new DatabaseInfo("PC2", "no_such_archive", "", remote));
        }

        /// <summary>
        /// SaveDatabaseInfo must refuse the same info, so nothing that fails the check is written.
        /// </summary>
        private static void Check(ServerCredentials.DATABASE_ERRORS expected, ServerCredentials server, DatabaseInfo info)
        {
            ServerCredentials.DATABASE_ERRORS error;
            Assert.False(server.IsCorrectDatabaseData(info, out error));
            Assert.Equal(expected, error);
            Assert.False(server.SaveDatabaseInfo(info));
        }

        [Fact]
        public void CreateListReadAndUpdateArchiveDatabases()
        {
            // Eight hex characters of a new GUID make the three names unique to this run; finally
            // drops all three.
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            string archive = "archive_" + suffix, older = "older_" + suffix, other = "other_" + suffix;
            ServerCredentials server = MySqlServer();
            try
            {
                // As AdminWindow.CreateNewMySqlDatabase: the model creates the database, a second time it reports it exists.
                using (dboMySqlEntities db = new dboMySqlEntities(server.GetModelConnectionString(archive)))
                {
                    // CreateIfNotExists returns true only when it created the database; the seed
                    // rows are then written through the model.
                    Assert.True(db.Database.CreateIfNotExists());
                    db.filetypes.Add(new filetypes { FileTypeID = 1, Description = "Barudan FDR", Code = "Barudan FDR", ExtensionFrom = "FDR", Options = 1 });
                    db.categories.Add(new categories { CategoryName = "Logos" });
                    db.SaveChanges();
                }
                using (dboMySqlEntities db = new dboMySqlEntities(server.GetModelConnectionString(archive)))
                {
                    // A new context on the same name finds the database and returns false.
                    Assert.False(db.Database.CreateIfNotExists());
                    Assert.Equal("FDR", db.filetypes.Single(t => t.FileTypeID == 1).ExtensionFrom);
                    // The category was added without a ParentID and reads back with 0.
                    Assert.Equal(1, db.categories.Count(c => c.CategoryName == "Logos" && c.ParentID == 0));
                }
                string folder = TestFiles.NewFolder();
                // This machine's entry needs only its local folder; the remote path is left empty.
                Assert.True(server.SaveDatabaseInfo(new DatabaseInfo(Environment.MachineName, archive, folder, "")));

                // An archive of an older schema (categories without ParentID) and a database that is no archive.
                Sql("", "CREATE DATABASE " + older + "; CREATE DATABASE " + other);
                // The doubled backslashes unescape twice: the C# literal gives \\\\PC2\\Designs,
                // and the SQL string literal halves that again to \\PC2\Designs, the value the
                // asserts below expect.
                Sql(older, "CREATE TABLE categories (CategoryID BIGINT PRIMARY KEY, CategoryName VARCHAR(255));" +
                    "CREATE TABLE selrirafiles (FileID BIGINT PRIMARY KEY);" +
                    "CREATE TABLE configuration (ConfigID INT AUTO_INCREMENT PRIMARY KEY, Description VARCHAR(255), ConfigValue VARCHAR(255));" +
                    "INSERT INTO configuration (Description, ConfigValue) VALUES ('PcName', 'PC2'), ('RemotePath', '\\\\\\\\PC2\\\\Designs')");
                // This database has a configuration table but none of the archive tables, and must
                // not be listed.
                Sql(other, "CREATE TABLE configuration (ConfigID INT PRIMARY KEY)");

                // LoadDatabaseList reads the server's databases and keeps the archives, each with
                // its stored configuration.
                Assert.True(server.LoadDatabaseList());
                Assert.False(server.ExistsDatabase(other));
                // The entry returned is the listed object itself: the edits to listed.LocalPath
                // below reach SaveDatabaseInfo(archive), and LoadCurrentDatabaseInfo later writes
                // into it.
                DatabaseInfo listed = server.GetDatabaseInfo(archive);
                Assert.Equal(Environment.MachineName, listed.PcName);
                Assert.Equal(folder, listed.LocalPath);
                Assert.Equal(@"\\PC2\Designs", server.GetDatabaseInfo(older).RemotePath);
                // The older archive belongs to PC2, so its real root is the shared folder and not
                // a local path.
                Assert.Equal(@"\\PC2\Designs", server.GetDatabaseRealRootPath(older));
                using (dboMySqlEntities db = new dboMySqlEntities(server.GetModelConnectionString(older)))
                {
                    // The query must run on the old table that has no ParentID column; that table
                    // has no rows, so the count is 0.
                    Assert.Equal(0, db.categories.Count(c => c.ParentID == 0));
                }

                // Update the configuration: a folder that exists is saved, one that doesn't is refused.
                string moved = TestFiles.NewFolder();
                listed.LocalPath = moved;
                // Saving by name writes the listed entry, which now holds the moved folder.
                Assert.True(server.SaveDatabaseInfo(archive));
                // The local root is stripped from the full path ignoring case, so the upper-cased
                // prefix still leaves @"\a\b.pmu".
                Assert.Equal(@"\a\b.pmu", server.GetDatabaseRelativeFilePath(archive, moved.ToUpperInvariant() + @"\a\b.pmu"));
                listed.LocalPath = moved + "-missing";
                ServerCredentials.DATABASE_ERRORS error;
                Assert.False(server.IsCorrectDatabaseData(listed, out error));
                Assert.Equal(ServerCredentials.DATABASE_ERRORS.LOCALPATH_NOTEXISTS, error);
                // The refused save writes nothing, so the stored local path stays moved, as the
                // next read shows.
                Assert.False(server.SaveDatabaseInfo(archive));
                // LoadDatabaseInfo reads the stored configuration into a new object, leaving the
                // listed entry with its "-missing" path.
                DatabaseInfo read = server.LoadDatabaseInfo(archive);
                Assert.Equal(moved, read.LocalPath);
                Assert.Equal(Environment.MachineName, read.PcName);
                // As LoginWindow's OK: reloading the current database puts the stored settings back into the listed entry.
                Assert.True(server.LoadCurrentDatabaseInfo(archive));
                // The in-memory "-missing" path has been replaced by the stored one.
                Assert.Equal(moved, listed.LocalPath);
                using (dboMySqlEntities db = new dboMySqlEntities(server.GetModelConnectionString(archive)))
                {
                    Assert.Equal(3, db.configuration.Count());
                }
            }
            finally
            {
                // All three are dropped even when the test fails part way; IF EXISTS covers any
                // that were never created.
                Sql("", "DROP DATABASE IF EXISTS " + archive + "; DROP DATABASE IF EXISTS " + older + "; DROP DATABASE IF EXISTS " + other);
            }
        }

        // The archive window sorts its own subclass of the record (MySqlBrowserFile) with these comparers.
        private sealed class BrowserFile : selrirafiles
        {
        }

        [Fact]
        public void SortingComparers()
        {
            // Dates, sizes and counts: undated has no date, no size, 5 stitches and 9 colours; old
            // is 2020, 2×8, no stitch count and 3 colours; recent is 2024, 4×4, 7 stitches and no
            // colour count.
            BrowserFile undated = Design(null, null, null, 5, 9);
            BrowserFile old = Design(new DateTime(2020, 1, 1), 2f, 8f, null, 3);
            BrowserFile recent = Design(new DateTime(2024, 1, 1), 4f, 4f, 7, null);
            List<BrowserFile> files = new List<BrowserFile> { recent, undated, old };

            files.Sort(new LastWriteTimeAscendingComparer<selrirafiles>());
            // A missing date sorts before any date when ascending.
            Assert.Equal(new[] { undated, old, recent }, files);
            files.Sort(new LastWriteTimeDescendingComparer<selrirafiles>());
            Assert.Equal(new[] { recent, old, undated }, files);
            // Same area: the narrower first; a missing side makes the area 0.
            files.Sort(new SizeAscendingComparer<selrirafiles>());
            // Areas are undated 0, old 2×8 = 16 and recent 4×4 = 16; old and recent tie, so SizeX
            // decides, 2 before 4.
            Assert.Equal(new[] { undated, old, recent }, files);
            files.Sort(new SizeDescendingComparer<selrirafiles>());
            Assert.Equal(new[] { recent, old, undated }, files);
            // Unknown counts sort first ascending, last descending.
            files.Sort(new StitchAscendingComparer<selrirafiles>());
            // By stitch count: old (none), then undated 5, then recent 7; descending reverses
            // this.
            Assert.Equal(new[] { old, undated, recent }, files);
            files.Sort(new StitchDescendingComparer<selrirafiles>());
            Assert.Equal(new[] { recent, undated, old }, files);
            // By colour count: recent (none), then old 3, then undated 9; descending reverses
            // this.
            files.Sort(new ColorAscendingComparer<selrirafiles>());
            Assert.Equal(new[] { recent, old, undated }, files);
            files.Sort(new ColorDescendingComparer<selrirafiles>());
            Assert.Equal(new[] { undated, old, recent }, files);
        }

        /// <summary>
        /// Only the fields the comparers read are set; the counts sit in the embroideryproperties
        /// object.
        /// </summary>
        private static BrowserFile Design(DateTime? lastWrite, float? sizeX, float? sizeY, int? stitches, int? colors)
        {
            return new BrowserFile
            {
                LastWriteTime = lastWrite, SizeX = sizeX, SizeY = sizeY,
                embroideryproperties = new embroideryproperties { StitchCount = stitches, ColorCount = colors }
            };
        }
    }
}
