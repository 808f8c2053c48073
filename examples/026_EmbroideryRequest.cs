using System;
using System.IO;
using EmbroideryRequest;

namespace Examples
{
    public static partial class Example
    {
        /// <summary>
        /// Builds EmbrRequest as the host does (devices control panel, data flow manager, option manager,
        /// powers table, the three database paths) and asks it for a design file's information and icon.
        /// Args: design file (default: a new empty sample.pmu in the temporary folder), icon file (default beside it).
        /// </summary>
        public static void EmbroideryRequest(string[] args)
        {
            string FileName = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "sample.pmu");
            if (args.Length == 0)
                File.WriteAllBytes(FileName, new byte[16]);
            string IconFileName = args.Length > 1 ? args[1] : Path.ChangeExtension(FileName, ".icon.bmp");
            EmbrRequest EmbrReq = NewEmbrRequest();

            string FileType = null;
            bool IsAvailable = false;
            DateTime Date = DateTime.MinValue;
            Console.WriteLine("File:           " + FileName);
            Console.WriteLine("Type:           " + (EmbrReq.GetFileType(FileName, ref FileType) ? FileType : "not recognised"));
            Console.WriteLine("Last written:   " + (EmbrReq.GetLastWriteDate(FileName, ref IsAvailable, ref Date) && IsAvailable ? Date.ToString("yyyy-MM-dd HH:mm:ss") : "not available"));
            System.Drawing.SizeF Dim = System.Drawing.SizeF.Empty;
            Console.WriteLine("Dimensions:     " + (EmbrReq.GetDimensions(FileName, ref IsAvailable, ref Dim) && IsAvailable ? Dim.ToString() : "not available"));
            EmbrReq.GetInfoThreadList(FileName, ref IsAvailable);
            Console.WriteLine("Thread list:    " + (IsAvailable ? "read" : "not available"));
            Console.WriteLine("Icon:           " + (EmbrReq.BuildIcon(64, 64, true, FileName, IconFileName) ? IconFileName : "not built"));
        }

        /// <summary>EmbrRequest built as the host builds it, on the databases in the user's application data.</summary>
        internal static EmbrRequest NewEmbrRequest()
        {
            string DataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string DatabaseDevicesFile = DataPath + "\\SelriRa\\Config\\SelriRa_Devices.mdb";
            string DatabaseConfigFile = DataPath + "\\SelriRa\\Millennium\\Config\\AES_DatiConfigurazione.mdb";
            string ThreadsFile = DataPath + "\\SelriRa\\Config\\Filati.mdb";

            OptionManager_Managed Options = new OptionManager_Managed(2, 0);
            DataPowersTable_Managed DataPowers = new DataPowersTable_Managed();
            IODevicesControlPanel_Managed CPanel = new IODevicesControlPanel_Managed(DatabaseDevicesFile);
            DataFlowManagerManaged.DataFlowManager_Managed DFowMgr = new DataFlowManagerManaged.DataFlowManager_Managed(CPanel);
            return new EmbrRequest(DFowMgr, Options, DataPowers, DatabaseConfigFile, DatabaseDevicesFile, ThreadsFile);
        }
    }
}
