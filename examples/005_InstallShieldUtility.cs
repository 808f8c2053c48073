using System;
using InstallShieldUtility;

namespace Examples
{
    public static partial class Example
    {
        /// <summary>
        /// What the installer does with 005: check that a configuration file is well-formed XML
        /// (0 ok, 1 error, 2 not found, 3 corrupt). Usage: InstallShieldUtility [file.xml ...]
        /// </summary>
        public static void InstallShieldUtility(string[] args)
        {
            string[] files = args.Length > 0 ? args : new[] { "001_PolygonSplitter/sample.xml", "missing.xml" };
            XmlParser parser = new XmlParser();
            foreach (string file in files)
                Console.WriteLine("{0}: {1}", file, parser.IsCorrectXmlFile(file));
        }
    }
}
