using System;
using UtilityCode;

namespace Examples
{
    public static partial class Example
    {
        /// <summary>
        /// What a file browser does with 021: search a folder tree for a pattern, then walk the
        /// matches with first/next. Usage: UtilityCode [folder [pattern]] (default: . *.xml)
        /// </summary>
        public static void UtilityCode(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : ".";
            string pattern = args.Length > 1 ? args[1] : "*.xml";
            SearchManager search = new SearchManager();
            Console.WriteLine("{0} files match {1} under {2}", search.SearchAllFiles(folder, pattern), pattern, folder);
            for (string file = search.GetFirstFile(); file != null; file = search.GetNextFile())
                Console.WriteLine("  " + file);
        }
    }
}
