using System;
using System.IO;

namespace Embroidery.Tests
{
    /// <summary>Fresh folders under the system's temporary folder for the tests' files, the repository's config files, and the application-data folder pointed at one.</summary>
    public static class TestFiles
    {
        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "embtests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>A file of the repository's config folder (tests run from tests/bin/Debug).</summary>
        public static string Config(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "config", name);
        }

        /// <summary>Runs the test with the application-data folder (XDG_CONFIG_HOME under Mono) set to this folder, then sets it back.</summary>
        public static void WithConfigHome(string folder, Action test)
        {
            string old = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            try { test(); }
            finally { Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", old); }
        }
    }
}
