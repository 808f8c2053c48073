using System;
using System.Collections.Generic;
using System.IO;
using Archive_SelriRa;
using ArchiveWpf.MySql;
using MySql.Data.MySqlClient;
using SaveAs;
using Xunit;
using SQL = Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE;

namespace Embroidery.Tests
{
    /// <summary>
    /// 022's archive bookkeeping (SaveAsInterface.cs: save, look up, lock and update a file in the current archive
    /// database) on the MariaDB server that .ci/test starts on 127.0.0.1 (port MARIADB_PORT, login archive/archive).
    /// </summary>
    public class SaveAsDatabaseTests
    {
        private static string Server()
        {
            return "(address=127.0.0.1:" + (Environment.GetEnvironmentVariable("MARIADB_PORT") ?? "3307") + ",priority=100)";
        }

        private static object Scalar(ServerCredentials server, string database, string sql)
        {
            using (MySqlConnection conn = new MySqlConnection(server.GetMySqlConnectionString(database)))
            using (MySqlCommand cmd = new MySqlCommand(sql, conn))
            {
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void SaveLockAndUpdateFilesInTheCurrentArchiveDatabase()
        {
            string database = "saveas_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ServerCredentials server = new ServerCredentials(SQL.MYSQL, Server(), "archive", "archive");
            string root = TestFiles.NewFolder();
            try
            {
                // An archive as 011 creates it, with its file types: one extension, and a numbered range.
                using (dboMySqlEntities db = new dboMySqlEntities(server.GetModelConnectionString(database)))
                {
                    Assert.True(db.Database.CreateIfNotExists());
                    db.filetypes.Add(new filetypes { FileTypeID = 7, Description = "Design", Code = "PMU", ExtensionFrom = "PMU", Options = 1 });
                    db.filetypes.Add(new filetypes { FileTypeID = 8, Description = "Numbered", Code = "D", ExtensionFrom = "D01", ExtensionTo = "D99", Options = 0 });
                    db.SaveChanges();
                }
                // The host's server settings: this server and database are the current ones.
                string settings = Path.Combine(TestFiles.NewFolder(), "ServerSettings.xml");
                ServerCredentialsList list = new ServerCredentialsList(settings);
                Assert.True(list.AddServer(SQL.MYSQL, Server(), "archive", "archive",
                    new List<DatabaseInfo> { new DatabaseInfo(Environment.MachineName, database, root, "", true) }));
                Assert.True(list.SetCurrentServer(Server()));
                Assert.True(list.SaveServersToDataFile());

                string design = Path.Combine(root, "designs", "a.pmu");
                string numbered = Path.Combine(root, "designs", "b.d05");
                SaveAsInterface host = new SaveAsInterface(settings);
                Assert.False(host.ExistsFileInCurrentDatabase(design));
                Assert.False(host.LockFileInDatabase(design, true));

                Assert.True(host.SaveFileInDatabase(design, false));
                Assert.True(host.ExistsFileInCurrentDatabase(design));
                Assert.True(host.ExistsFileInDatabase(design, Server(), database));
                Assert.Equal("7 0 1 1", Scalar(server, database,
                    "SELECT CONCAT_WS(' ', FileTypeID, IsLocked, CurrentVersion, VersionCount) FROM selrirafiles WHERE FileName = 'a.pmu'"));
                Assert.True(host.SaveFileInDatabase(numbered));
                Assert.Equal(8L, Convert.ToInt64(Scalar(server, database, "SELECT FileTypeID FROM selrirafiles WHERE FileName = 'b.d05'")));
                // Only the design's type (Options 1) gets embroidery properties.
                Assert.Equal(1L, Convert.ToInt64(Scalar(server, database, "SELECT COUNT(*) FROM embroideryproperties")));

                // Unknown type, or a file outside the archive's root: not recorded.
                Assert.False(host.SaveFileInDatabase(Path.Combine(root, "c.abc")));
                Assert.False(host.SaveFileInDatabase(Path.Combine(TestFiles.NewFolder(), "d.pmu")));
                Assert.False(host.ExistsFileInDatabase(Path.Combine(TestFiles.NewFolder(), "a.pmu"), Server(), database));

                Assert.True(host.LockFileInDatabase(design, true));
                Assert.Equal(1L, Convert.ToInt64(Scalar(server, database, "SELECT IsLocked FROM selrirafiles WHERE FileName = 'a.pmu'")));
                // Saved again: a new version, unlocked as asked.
                Assert.True(host.SaveFileInDatabase(design, false));
                Assert.True(host.UpdateFileInDatabase(design, false));
                Assert.Equal("7 0 3 3", Scalar(server, database,
                    "SELECT CONCAT_WS(' ', FileTypeID, IsLocked, CurrentVersion, VersionCount) FROM selrirafiles WHERE FileName = 'a.pmu'"));
                Assert.Equal(2L, Convert.ToInt64(Scalar(server, database, "SELECT COUNT(*) FROM selrirafiles")));
            }
            finally
            {
                Scalar(server, "", "DROP DATABASE IF EXISTS " + database);
            }
        }
    }
}
