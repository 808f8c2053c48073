/*
 * Checks that IsCorrectXmlFile gives distinct codes: 0 for a well-formed file, 2 for a missing
 * file and 3 for a file that fails to parse, here because an element is left unclosed.
 */
using System.IO;
using InstallShieldUtility;
using Xunit;

namespace Embroidery.Tests
{
    public class XmlParserTests
    {
        [Fact]
        public void IsCorrectXmlFile_TellsGoodMissingAndCorruptFiles()
        {
            string dir = TestFiles.NewFolder();
            string good = Path.Combine(dir, "good.xml"), bad = Path.Combine(dir, "bad.xml");
            File.WriteAllText(good, "<Root><A/></Root>");
            File.WriteAllText(bad, "<Root><A></Root>");
            XmlParser parser = new XmlParser();
            Assert.Equal(0, parser.IsCorrectXmlFile(good));
            Assert.Equal(2, parser.IsCorrectXmlFile(Path.Combine(dir, "none.xml")));
            Assert.Equal(3, parser.IsCorrectXmlFile(bad));
        }
    }
}
