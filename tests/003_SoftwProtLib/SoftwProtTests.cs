/*
 * Builds station folders on disk and runs SoftwProt's archive and licence calls against them,
 * answering any message box through MessageBoxAnswers and checking both the flags returned and the
 * texts shown.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SoftwProtLib;
using Xunit;

namespace Embroidery.Tests
{
    public class SoftwProtTests
    {
        /// <summary>
        /// A station is a folder holding license.bin, or other.bin when licence is false, whose
        /// content is the station's name so the extracted copy can be matched to its source.
        /// </summary>
        private static string Station(string systems, string name, bool licence)
        {
            string station = Path.Combine(systems, name);
            Directory.CreateDirectory(station);
            File.WriteAllText(Path.Combine(station, licence ? "license.bin" : "other.bin"), name);
            return station;
        }

        /// <summary>
        /// Compress must delete the source folder once zipped; Decompress extracts into exe/Systems
        /// under app, where the listing shows Old gone and the loose file absent, and puts a copy
        /// of exe/config.bin in every station.
        /// </summary>
        [Fact]
        public void CompressThenDecompress_CopiesTheConfigIntoEveryStation()
        {
            string dir = TestFiles.NewFolder(), systems = Path.Combine(dir, "Systems"), zip = Path.Combine(dir, "Systems.zip");
            Station(systems, "Station1", true);
            Station(systems, "Station2", true);
            File.WriteAllText(Path.Combine(systems, "loose.txt"), "dropped");
            string app = Path.Combine(dir, "App");
            Directory.CreateDirectory(Path.Combine(app, "exe", "Systems", "Old"));
            File.WriteAllText(Path.Combine(app, "exe", "config.bin"), "config");

            Assert.True(SoftwProt.Compress(systems, zip));
            Assert.False(Directory.Exists(systems));
            Assert.True(SoftwProt.Decompress(zip, app));

            string unzipped = Path.Combine(app, "exe", "Systems");
            Assert.Equal(new[] { "Station1", "Station2" }, Directory.GetDirectories(unzipped).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Empty(Directory.GetFiles(unzipped));
            foreach (string station in new[] { "Station1", "Station2" })
            {
                Assert.Equal(station, File.ReadAllText(Path.Combine(unzipped, station, "license.bin")));
                Assert.Equal("config", File.ReadAllText(Path.Combine(unzipped, station, "config.bin")));
            }
        }

        /// <summary>
        /// A single station lacking license.bin makes Compress fail: no zip is written and the
        /// source stays in place. An empty folder fails too, and each refusal shows one message,
        /// answered OK.
        /// </summary>
        [Fact]
        public void Compress_RefusesAStationWithoutLicenceAndAnEmptyFolder()
        {
            string dir = TestFiles.NewFolder(), systems = Path.Combine(dir, "Systems"), zip = Path.Combine(dir, "Systems.zip");
            Station(systems, "Station1", true);
            Station(systems, "Station2", false);
            using (MessageBoxAnswers answers = new MessageBoxAnswers(DialogResult.OK))
            {
                Assert.False(SoftwProt.Compress(systems, zip));
                Assert.False(File.Exists(zip));
                Assert.True(Directory.Exists(Path.Combine(systems, "Station2")));

                string empty = Path.Combine(dir, "Empty");
                Directory.CreateDirectory(empty);
                Assert.False(SoftwProt.Compress(empty, zip));
                Assert.Equal(new[] { "Dati Invalidi", "Dati Inesistenti" }, answers.Texts);
            }
        }

        /// <summary>
        /// Each of the five calls is expected to show two messages, the second being the service
        /// error text, ten in all; found and exists end false on refusal.
        /// </summary>
        [Fact]
        public void LicenceJobs_EndInTheirRefusalWhenTheLicenceServiceRefuses()
        {
            string dir = TestFiles.NewFolder(), file = Path.Combine(dir, "usercode.enc");
            File.WriteAllText(file, "code");
            bool found = true, exists = false;
            using (MessageBoxAnswers answers = new MessageBoxAnswers(DialogResult.Cancel))
            {
                Assert.False(SoftwProt.CheckAvailableAuth_Download("user", "PC01", true, ref found, dir, "Millennium"));
                Assert.False(found);
                Assert.False(SoftwProt.UploadSytems("ftp://127.0.0.1/", "user", "PC01", file, true, "user@localhost", "S1", "en"));
                Assert.False(SoftwProt.SendMail("user@localhost", "S1", "en"));
                Assert.False(SoftwProt.ExistSytems("ftp://127.0.0.1/", "user", "PC01", ref exists));
                Assert.False(exists);
                Assert.False(SoftwProt.UploadFileUserCode("user", "PC01", file));
                Assert.Equal(10, answers.Texts.Count);
                for (int i = 1; i < answers.Texts.Count; i += 2)
                    Assert.Equal("[Error Service 3108]", answers.Texts[i]);
            }
        }
    }
}
