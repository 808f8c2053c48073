/*
 * Builds a small folder tree and checks that SearchManager collects the files matching a pattern
 * below a root, then hands them out one at a time through GetFirstFile and GetNextFile.
 * FindAllFiles and SearchAllFiles both return the match count. They differ in the order of the
 * results and in how they treat a missing root.
 */
using System.IO;
using UtilityCode;
using Xunit;

namespace Embroidery.Tests
{
    public class SearchManagerTests
    {
        static string NewTree()
        {
            string root = TestFiles.NewFolder();
            // Two xml files, one at the root and one two levels down, and a txt file the *.xml
            // pattern must skip, so each search expects a count of 2.
            Directory.CreateDirectory(Path.Combine(root, "sub", "deep"));
            File.WriteAllText(Path.Combine(root, "a.xml"), "");
            File.WriteAllText(Path.Combine(root, "b.txt"), "");
            File.WriteAllText(Path.Combine(root, "sub", "deep", "c.xml"), "");
            return root;
        }

        [Fact]
        public void FindAllFiles_ThenFirstAndNextWalkTheMatches()
        {
            string root = NewTree();
            SearchManager search = new SearchManager();
            Assert.Equal(2, search.FindAllFiles(root, "*.xml"));
            string first = search.GetFirstFile();
            string second = search.GetNextFile();
            // Once the matches run out, GetNextFile keeps returning null and does not wrap around;
            // GetFirstFile rewinds to the start.
            Assert.Null(search.GetNextFile());
            Assert.Null(search.GetNextFile());
            Assert.Equal(new[] { "a.xml", "c.xml" }, new[] { Path.GetFileName(first), Path.GetFileName(second) });
            Assert.Equal(first, search.GetFirstFile());
        }

        [Fact]
        public void SearchAllFiles_PutsDeeperMatchesFirstAndSkipsMissingFolders()
        {
            string root = NewTree();
            SearchManager search = new SearchManager();
            Assert.Equal(2, search.SearchAllFiles(root, "*.xml"));
            Assert.Equal("c.xml", Path.GetFileName(search.GetFirstFile()));
            Assert.Equal("a.xml", Path.GetFileName(search.GetNextFile()));
            // A missing root gives a count of 0 and an empty walk with SearchAllFiles, while
            // FindAllFiles throws instead.
            Assert.Equal(0, search.SearchAllFiles(Path.Combine(root, "none"), "*.xml"));
            Assert.Null(search.GetFirstFile());
            Assert.Throws<DirectoryNotFoundException>(() => search.FindAllFiles(Path.Combine(root, "none"), "*.xml"));
        }
    }
}
