/*
 * Exercises helpers of the archive application that need no WPF window. One test builds the extra
 * filter list from the data flow manager's formats plus two entries of its own and checks the sort
 * order. One reads the embedded file-type list through reflection and checks each entry. One loads
 * a bitmap's details into a browser file relative to a root folder. One checks the converters used
 * for selected-file properties. Tests that touch files or a devices database each get their own
 * folder from TestFiles.NewFolder.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using ArchiveWpf;
using DataFlowManagerManaged;
using Xunit;

namespace Embroidery.Tests
{
    /// <summary>
    /// 011's archive application: the helpers its pages use that touch no WPF type (WPF does not run under Mono).
    /// </summary>
    public class ArchiveAppTests
    {
        [Fact]
        public void MoreFilters_FromTheEngineFormats_SortedByExtension()
        {
            // As ArchivePage.InitFiltersList builds the "more filters" list from the data flow manager.
            IODevicesControlPanel_Managed CPanel = new IODevicesControlPanel_Managed(Path.Combine(TestFiles.NewFolder(), "Devices.mdb"));
            DataFlowManager_Managed dfm = new DataFlowManager_Managed(CPanel);
            OtherFiltersCollection otherFilters = new OtherFiltersCollection();
            // With the two entries added below, the expected list leaves exactly .lmu and .pmu
            // coming from the engine on a fresh devices database.
            foreach (string s in dfm.GetFilters())
            {
                otherFilters.Add(new OtherFilter(s));
            }
            otherFilters.Add(new OtherFilter("Tajima (*.dst)"));
            // This description has no "(*.ext)" part, so its Extension is empty and sorts first:
            // "" comes before ".dst".
            otherFilters.Add(new OtherFilter("No extension"));
            otherFilters.Sort();

            // Cast<OtherFilter> gives LINQ typed items from the collection.
            string[] extensions = otherFilters.Cast<OtherFilter>().Select(filter => filter.Extension).ToArray();
            Assert.Equal(new[] { "", ".dst", ".lmu", ".pmu" }, extensions);
            // Single throws if .dst appeared twice, so the engine's formats must not also contain
            // it.
            OtherFilter tajima = otherFilters.Cast<OtherFilter>().Single(filter => filter.Extension == ".dst");
            Assert.Equal("*.dst", tajima.ExtensionWithStar);
            Assert.Equal("Tajima (*.dst)", tajima.Description);
        }

        [Fact]
        public void FileTypeList_EveryTypeHasDescriptionAndExtension_AllFilesLast()
        {
            // ThumbsProperties.Load and ArchivePage.GetExtensionsFilter read Properties.Resources.Filters (Data/Filters.xml)
            // and skip the last entry; an entry without Extension makes the load fail.
            PropertyInfo filters = typeof(OtherFilter).Assembly.GetType("ArchiveWpf.Properties.Resources")
                .GetProperty("Filters", BindingFlags.Static | BindingFlags.NonPublic);
            // The Resources class and its Filters property are non-public, so reflection is the
            // only way to reach the XML text from here.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml((string)filters.GetValue(null));
            XmlNodeList nodes = doc.DocumentElement.SelectNodes("Filter");

            Assert.True(nodes.Count > 1);
            foreach (XmlNode node in nodes)
            {
                Assert.StartsWith("*.", node.SelectSingleNode("Extension").InnerText);
                Assert.NotEmpty(node.SelectSingleNode("Description").InnerText);
            }
            // The last entry must be the catch-all "*.*", because the callers drop the last entry.
            Assert.Equal("*.*", nodes[nodes.Count - 1].SelectSingleNode("Extension").InnerText);
        }

        [Fact]
        public void BrowserFile_LoadInfoFromFile_RelativeToTheDatabaseRoot()
        {
            // ArchivePage adds a folder's files to the database through MySqlBrowserFile.LoadInfoFromFile; a generic
            // thumbnail makes no image.
            string root = TestFiles.NewFolder();
            string filePath = Path.Combine(root, "photo.bmp");
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(4, 3))
            {
                bitmap.Save(filePath, System.Drawing.Imaging.ImageFormat.Bmp);
            }
            // Passing the root makes the stored path relative to it.
            MySqlBrowserFile browserFile = new MySqlBrowserFile(root, null);

            Assert.True(browserFile.LoadInfoFromFile(filePath, true));
            Assert.Equal("photo.bmp", browserFile.FileName);
            // Only the root prefix is cut, so the separator stays: root "/tmp/x" gives
            // "/photo.bmp".
            Assert.Equal(filePath.Substring(root.Length), browserFile.FilePath);
            Assert.Equal(4, browserFile.SizeX);
            Assert.Equal(3, browserFile.SizeY);
            // With the generic-thumbnail flag set to true, no thumbnail file path is recorded.
            Assert.Equal(string.Empty, browserFile.ThumbnailImageFilePath);
            Assert.False(browserFile.LoadInfoFromFile(Path.Combine(root, "missing.bmp"), true));
        }

        [Fact]
        public void SelectedFilesProperty_Conversions()
        {
            // The values ArchivePage.GetSelectedFilesProperty hands back: names, lock flags, sizes with missing sides.
            Assert.Equal("a.pmu", TConverter.ChangeType<string>("a.pmu"));
            Assert.True(TConverter.ChangeType<bool>(true));
            // The conversion casts and does not parse, so the string "true" throws instead of
            // becoming true.
            Assert.Throws<System.InvalidCastException>(() => TConverter.ChangeType<bool>("true"));
            // A missing side stays null through the conversion instead of becoming 0.
            NullableSizeF size = TConverterNullableSizeF.ChangeType<NullableSizeF>(new NullableSizeF(12.5f, null));
            Assert.Equal(12.5f, size.SizeX);
            Assert.Null(size.SizeY);
        }
    }
}
