using System;
using Archive_SelriRa;

namespace Examples
{
    public static partial class Example
    {
        /// <summary>
        /// The archive's server list as the archive window and the Save As dialog use it: reads ServerSettings.xml (default:
        /// the user's application data \SelriRa\ServerSettings.xml), adds a MySQL server given as args (server login password,
        /// e.g. "(address=127.0.0.1:3307,priority=100)" archive archive) and saves the list, then checks each MySQL server and
        /// lists its archive databases. Never scans the network.
        /// </summary>
        public static void ArchiveServers(string[] args)
        {
            ServerCredentialsList servers = new ServerCredentialsList();
            Console.WriteLine(servers.ServerSettingsFilePath + (servers.LoadServersFromDataFile() ? "" : ": not readable"));
            if (args.Length >= 3)
            {
                servers.RemoveServer(args[0]);
                servers.AddServer(ServerCredentials.SQL_SERVER_TYPE.MYSQL, args[0], args[1], args[2]);
                Console.WriteLine(servers.SaveServersToDataFile() ? "saved " + args[0] : "not saved");
            }
            foreach (ServerCredentials server in servers.ServerList)
            {
                if (server.ServerType != ServerCredentials.SQL_SERVER_TYPE.MYSQL)
                {
                    Console.WriteLine(server.ServerName + ": SQL Server, not reachable here");
                    continue;
                }
                bool available = server.IsAvailableServer();
                Console.WriteLine(server.ServerName + (available ? ": answers" : ": does not answer"));
                if (available && server.LoadDatabaseList())
                {
                    foreach (DatabaseInfo db in server.DatabaseInfoList)
                    {
                        Console.WriteLine("  " + db.DatabaseName + "  PC " + db.PcName + "  local " + db.LocalPath + "  remote " + db.RemotePath
                            + "  folder " + server.GetDatabaseRealRootPath(db.DatabaseName));
                    }
                }
            }
        }
    }
}
