using System;
using System.IO;
using SoftwProtLib;

namespace Examples
{
    public static partial class Example
    {
        /// <summary>Packs a licence folder of two stations (each with its license file) and unpacks it into an application folder.</summary>
        public static void SoftwProtPack()
        {
            string root = Path.Combine(Path.GetTempPath(), "SoftwProtPack");
            if (Directory.Exists(root))
                Directory.Delete(root, true);
            string source = Path.Combine(root, "Systems"), app = Path.Combine(root, "App"), zip = Path.Combine(root, "Systems.zip");
            foreach (string station in new[] { "Station1", "Station2" })
            {
                Directory.CreateDirectory(Path.Combine(source, station));
                File.WriteAllText(Path.Combine(source, station, "license.bin"), station);
            }
            Directory.CreateDirectory(Path.Combine(app, "exe"));
            File.WriteAllText(Path.Combine(app, "exe", "config.bin"), "config");
            Console.WriteLine("Compress: " + SoftwProt.Compress(source, zip));
            Console.WriteLine("Decompress: " + SoftwProt.Decompress(zip, app));
            foreach (string file in Directory.GetFiles(Path.Combine(app, "exe", "Systems"), "*", SearchOption.AllDirectories))
                Console.WriteLine("  " + file);
        }

        /// <summary>The licence jobs ask the licence service first; it refuses, so each ends in its refusal path.</summary>
        public static void SoftwProtLicence()
        {
            bool found = false, exists = false;
            Console.WriteLine("CheckAvailableAuth_Download: " + SoftwProt.CheckAvailableAuth_Download("user", "PC01", false, ref found, Path.GetTempPath(), "Millennium"));
            Console.WriteLine("ExistSytems: " + SoftwProt.ExistSytems("ftp://127.0.0.1/", "user", "PC01", ref exists));
        }
    }
}
