/*
 * Tests EmbrRequest's file queries, filters, thread lists and icon building. NewRequest builds a
 * request over device, config and thread database paths in a fresh folder. NewFile writes 32 zero
 * bytes under a chosen name, so only the extension and size carry meaning. The tests check type
 * and date lookups, and that missing, unknown or directory paths fail without touching the
 * caller's values. They also check how LoadFileInfo splits a name and which extensions are
 * recognised. Further tests cover the data flow manager's filters, the null results of the
 * thread-list calls, and icon sizes and formats.
 */
using System;
using System.Drawing;
using System.IO;
using DataFlowManagerManaged;
using EmbroideryRequest;
using Xunit;

namespace Embroidery.Tests
{
    /// <summary>EmbrRequest built as the host builds it, over 007/009/018 and the native engine's stand-in.</summary>
    public class EmbrRequestTests
    {
        internal static EmbrRequest NewRequest()
        {
            string dir = TestFiles.NewFolder();
            // The same Devices.mdb path goes to the control panel and to EmbrRequest.
            IODevicesControlPanel_Managed CPanel = new IODevicesControlPanel_Managed(Path.Combine(dir, "Devices.mdb"));
            return new EmbrRequest(new DataFlowManager_Managed(CPanel), new OptionManager_Managed(2, 0), new DataPowersTable_Managed(),
                Path.Combine(dir, "Config.mdb"), Path.Combine(dir, "Devices.mdb"), Path.Combine(dir, "Threads.mdb"));
        }

        static string NewFile(string name)
        {
            string path = Path.Combine(TestFiles.NewFolder(), name);
            // The content is 32 zero bytes, which LoadFileInfo reports as Size 32.
            File.WriteAllBytes(path, new byte[32]);
            return path;
        }

        [Fact]
        public void FileInformation_TypeAndDates()
        {
            EmbrRequest req = NewRequest();
            string pmu = NewFile("a.pmu");
            string type = null;
            bool available = false;
            DateTime written = DateTime.MinValue;

            // The type comes from the extension: .pmu gives "FILE_PMU".
            Assert.True(req.GetFileType(pmu, ref type));
            Assert.Equal("FILE_PMU", type);
            Assert.True(req.GetLastWriteDate(pmu, ref available, ref written));
            Assert.True(available);
            Assert.Equal(File.GetLastWriteTime(pmu), written);
        }

        [Fact]
        public void FileInformation_MissingOrUnknownFileFails()
        {
            EmbrRequest req = NewRequest();
            string missing = Path.Combine(TestFiles.NewFolder(), "none.cxm");
            // type and available start at values a failing call must not overwrite; type is
            // checked still "unchanged" after three failures.
            string type = "unchanged";
            bool available = true;
            DateTime date = DateTime.MinValue;
            InfoDataFileEmb_Managed.FileInfo info = new InfoDataFileEmb_Managed.FileInfo();

            Assert.False(req.GetFileType(missing, ref type));
            Assert.False(req.GetFileType(NewFile("a.xyz"), ref type));
            // A directory named d.pmu has a known extension but is not a file, so it fails like a
            // missing file.
            Assert.False(req.GetFileType(Directory.CreateDirectory(Path.Combine(TestFiles.NewFolder(), "d.pmu")).FullName, ref type));
            Assert.Equal("unchanged", type);
            Assert.False(req.GetCreationDate(missing, ref available, ref date));
            Assert.False(EmbrRequest.LoadFileInfo(missing, ref info));
            Assert.False(EmbrRequest.LoadFileInfo(Path.GetDirectoryName(missing), ref info));
            Assert.Null(req.GetInfoThreadList(missing, ref available));
            Assert.False(available);
            // An unknown format name fails even though the source file exists.
            Assert.False(req.ExportFileOnHD(NewFile("a.pmu"), missing, "NO_SUCH_FORMAT"));
        }

        [Fact]
        public void LoadFileInfo_SplitsNameExtensionFolderAndSize()
        {
            // Only the last dot splits the name: "Design.Name" and "CXM", case kept.
            string path = NewFile("Design.Name.CXM");
            InfoDataFileEmb_Managed.FileInfo info = new InfoDataFileEmb_Managed.FileInfo();

            Assert.True(EmbrRequest.LoadFileInfo(path, ref info));
            Assert.Equal("Design.Name", info.Name);
            Assert.Equal("CXM", info.Ext);
            Assert.Equal(Path.GetDirectoryName(path), info.Path);
            Assert.Equal(32u, info.Size);
        }

        [Fact]
        public void RecognizeFileType_ByExtensionWithOrWithoutDotInAnyCase()
        {
            // The extension is matched with or without a leading dot and in any case; unsupported
            // or empty extensions give null.
            Assert.Equal(DeviceFile_Managed.Get_FILE_CXM(), EmbrRequest.RecognizeFileType("cxm"));
            Assert.Equal(DeviceFile_Managed.Get_FILE_PMU(), EmbrRequest.RecognizeFileType(".PMU"));
            Assert.Equal(DeviceFile_Managed.Get_FILE_LMU(), EmbrRequest.RecognizeFileType("Lmu"));
            Assert.Equal(DeviceFile_Managed.Get_FILE_LAM(), EmbrRequest.RecognizeFileType("lam"));
            Assert.Equal(DeviceFile_Managed.Get_FILE_FCS(), EmbrRequest.RecognizeFileType("FCS"));
            Assert.Null(EmbrRequest.RecognizeFileType("dst"));
            Assert.Null(EmbrRequest.RecognizeFileType(""));
        }

        [Fact]
        public void Filters_EmbroideryAndShapesWithOrWithoutLmu()
        {
            DataFlowManager_Managed dfm = NewRequest().DataFlowManager;
            string pmu = "Embroideries Files (*.pmu)", lmu = "Embroideries Files (*.lmu)";

            // The bool decides whether lmu is offered: with false the embroidery filters hold only
            // pmu and the shape filters are empty.
            Assert.Equal(new[] { pmu, lmu }, dfm.GetFilters());
            Assert.Equal(new[] { pmu }, dfm.GetEmbroideryFilters(false));
            Assert.Equal(new[] { pmu, lmu }, dfm.GetEmbroideryFilters(true));
            Assert.Empty(dfm.GetShapeFilters(false));
            Assert.Equal(new[] { lmu }, dfm.GetShapeFilters(true));
            // The format is found from the path's extension whatever its case; dst has none.
            Assert.Equal("FILE_LMU", dfm.GetFileFormatFromPath("x.LMU").GetOpName());
            Assert.Null(dfm.GetFileFormatFromPath("x.dst"));
        }

        [Fact]
        public void ThreadLists_OnlyForThreadFormatsAndResetWhenNotRead()
        {
            EmbrRequest req = NewRequest();
            bool available = true;

            // FCS holds no threads: no list, not available.
            Assert.Null(req.GetInfoThreadList(NewFile("a.fcs"), ref available));
            Assert.False(available);
            // PMU is read through the engine; nothing read resets the caller's flag.
            available = true;
            Assert.Null(req.GetInfoThreadList(NewFile("a.pmu"), ref available));
            Assert.False(available);
            available = true;
            // Thread consumption likewise gives null for a format without threads and clears the
            // flag.
            Assert.Null(req.CalcThreadConsume(NewFile("a.fcs"), 0.5f, ref available));
            Assert.False(available);
            Assert.Null(req.GetUsedThreads(NewFile("a.dst")));
            Assert.Null(req.GetSequenceThreads(NewFile("a.cxm"), ref available));
            Assert.False(available);
            Assert.Equal(0, req.GetMachineTypeEnabled());
        }

        [Fact]
        public void Icons_SizeJpegAndRotation()
        {
            EmbrRequest req = NewRequest();
            string design = NewFile("a.pmu"), dir = Path.GetDirectoryName(design);
            string icon = Path.Combine(dir, "i.bmp"), jpg = Path.Combine(dir, "i.jpg"), rot = Path.Combine(dir, "r.png");

            Assert.True(req.BuildIcon(64, 32, true, design, icon));
            using (Image img = Image.FromFile(icon))
                Assert.Equal(new Size(64, 32), img.Size);
            Assert.True(req.BuildJPGIcon(64, 32, 80, true, design, jpg, false));
            using (Image img = Image.FromFile(jpg))
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg.Guid, img.RawFormat.Guid);
            // A 90-degree rotation swaps the sides: 64 by 32 asked, 32 by 64 written.
            Assert.True(req.BuildRotIcon(64, 32, 90, true, design, rot, false, false, false, true, false, false, true, true));
            using (Image img = Image.FromFile(rot))
                Assert.Equal(new Size(32, 64), img.Size);
            // A design that does not exist makes icon building fail.
            Assert.False(req.BuildIcon(64, 32, true, Path.Combine(dir, "none.pmu"), icon));
        }
    }
}
