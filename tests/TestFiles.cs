using System;
using System.IO;

namespace Embroidery.Tests
{
    /// <summary>Fresh folders under the system's temporary folder for the tests' files.</summary>
    public static class TestFiles
    {
        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "embtests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
