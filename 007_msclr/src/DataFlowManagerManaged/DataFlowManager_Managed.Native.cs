/*
 * Bridges a native data-flow manager that is built on a control panel's native object. It turns
 * the native list of file formats into dialog filter strings and format wrappers, looks up
 * embroidery machines, and runs transfers to a path or into a CXM or FCS document. The static
 * setters write database paths and the device language into Module1, where every instance shares
 * them. Wrappers handed back are new objects, and each one's finalizer frees its own native
 * object.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DataFlowManagerManaged
{
    public partial class DataFlowManager_Managed
    {
        /// <summary>
        /// The control panel stays owned by its wrapper, which is kept alive while this object refers to it.
        /// </summary>
        IODevicesControlPanel_Managed m_ControlPanel;

        /// <summary>
        /// ControlPanel must not be null: its native object is read here, so a null argument throws
        /// before any native manager is created.
        /// </summary>
        public unsafe DataFlowManager_Managed(IODevicesControlPanel_Managed ControlPanel)
        {
            m_ControlPanel = ControlPanel;
            m_pDataFlowManager = Module1.DataFlowManager_Create(ControlPanel.GetControlPanel_Unmanaged());
        }

        /// <summary>
        /// Runs when the collector finalizes this object, and passes false to Dispose.
        /// </summary>
        ~DataFlowManager_Managed()
        {
            Dispose(false);
        }

        /// <summary>
        /// Holds no managed resources of its own, so releasing managed state comes down to freeing
        /// the native manager.
        /// </summary>
        void ReleaseManaged()
        {
            ReleaseUnmanaged();
        }

        unsafe void ReleaseUnmanaged()
        {
            // Only the manager is freed here; the control panel it was built on is not touched and
            // stays with its own wrapper.
            Module1.Delete(m_pDataFlowManager);
            m_pDataFlowManager = null;
        }

        /// <summary>
        /// The path is static and lives in Module1, so it applies to every DataFlowManager_Managed
        /// rather than to this one; nothing here checks that the path exists.
        /// </summary>
        public static void SetPathDBM3Configuration(string PathDB)
        {
            Module1.PathDBM3Configuration = PathDB;
        }

        public static void SetPathDBM3Devices(string PathDB)
        {
            Module1.PathDBM3Devices = PathDB;
        }

        public static void SetPathDBM3Threads(string PathDB)
        {
            Module1.PathDBM3Threads = PathDB;
        }

        /// <summary>
        /// Like the path setters, this sets one process-wide value in Module1 that is shared by all
        /// instances.
        /// </summary>
        public static void SetLanguageM3Device(string Language)
        {
            Module1.LanguageM3Device = Language;
        }

        /// <summary>
        /// One entry per format, "Description (*.ext)", in the list's order.
        /// </summary>
        private unsafe List<string> GetFilters(NativeFilterList* PFormats)
        {
            // Example: a format with Description "Stitches" and Extension "abc" yields "Stitches
            // (*.abc)". An empty format list gives an empty list, never null.
            List<string> pRet = new List<string>();

            for (int i = 0; i < PFormats->Count; i++)
                pRet.Add(GetFilter(PFormats->Items[i]));

            return pRet;
        }

        /// <summary>
        /// Formats that are not shapes files; the LMU format only when AddLmuFilter is set.
        /// </summary>
        private unsafe List<string> GetEmbroideryFilters(NativeFilterList* PFormats, bool AddLmuFilter)
        {
            List<string> pRet = new List<string>();

            for (int i = 0; i < PFormats->Count; i++)
            {
                CDeviceFile* DevFile = PFormats->Items[i];
                // Trace with AddLmuFilter false: an LMU format whose ann is not 1 fails this test
                // and also fails GetShapeFilters' test, so it lands in neither list. With
                // AddLmuFilter true, the same format appears in both lists.
                if (Module1.ann(DevFile) != 1 && (AddLmuFilter || !IsLmu(DevFile)))
                    pRet.Add(GetFilter(DevFile));
            }

            return pRet;
        }

        /// <summary>
        /// Shapes files, and the LMU format (embroidery with shapes) when AddLmuFilter is set.
        /// </summary>
        private unsafe List<string> GetShapeFilters(NativeFilterList* PFormats, bool AddLmuFilter)
        {
            List<string> pRet = new List<string>();

            for (int i = 0; i < PFormats->Count; i++)
            {
                CDeviceFile* DevFile = PFormats->Items[i];
                // Mirror of the embroidery test: an LMU format whose ann is 1 is included here
                // whatever AddLmuFilter says.
                if (Module1.ann(DevFile) == 1 || (AddLmuFilter && IsLmu(DevFile)))
                    pRet.Add(GetFilter(DevFile));
            }

            return pRet;
        }

        private static unsafe string GetFilter(CDeviceFile* DevFile)
        {
            // Builds only the display text of a dialog filter; no "|*.ext" pattern part is
            // appended.
            return Module1.ToStr(&DevFile->Description) + " (*." + Module1.ToStr(&DevFile->Extension) + ")";
        }

        private static unsafe bool IsLmu(CDeviceFile* DevFile)
        {
            // String == compares ordinally and case-sensitively, unlike FindFormat's
            // case-insensitive lookup, so OpName must match Get_FILE_LMU() exactly.
            return Module1.ToStr(&DevFile->OpName) == DeviceFile_Managed.Get_FILE_LMU();
        }

        private unsafe NativeFilterList* GetFormats()
        {
            CIODevicesControlPanel* IO = *(CIODevicesControlPanel**)((byte*)m_pDataFlowManager + 44);
            return (NativeFilterList*)((byte*)IO + 680);
        }

        /// <summary>
        /// The format whose operation name is Format (case-insensitive), or null.
        /// </summary>
        public DeviceFile_Managed GetFileFormat(string Format)
        {
            // Matches on OpName, so Format is an operation name and not an extension.
            return FindFormat(Format, false);
        }

        /// <summary>
        /// The format whose extension is the path's (case-insensitive), or null.
        /// </summary>
        public DeviceFile_Managed GetFileFormatFromPath(string FilePath)
        {
            // Path.GetExtension("dir\\file.ABC") gives ".ABC", which is trimmed to "ABC" and then
            // matches a format whose Extension is "abc". A null FilePath makes GetExtension return
            // null, and TrimStart then throws.
            return FindFormat(Path.GetExtension(FilePath).TrimStart('.'), true);
        }

        /// <summary>
        /// A copy of the first format whose operation name, or extension when ByExtension, is Value (case-insensitive), or null.
        /// </summary>
        private unsafe DeviceFile_Managed FindFormat(string Value, bool ByExtension)
        {
            NativeFilterList* PFormats = GetFormats();

            for (int i = 0; i < PFormats->Count; i++)
            {
                CDeviceFile* DevFile = PFormats->Items[i];
                // string.Compare with ignoreCase true uses the current culture. The loop returns
                // on the first match, so a later format with the same name is never returned.
                if (string.Compare(Module1.ToStr(ByExtension ? &DevFile->Extension : &DevFile->OpName), Value, true) == 0)
                {
                    // A new wrapper, holding the native CDeviceFile its constructor allocated,
                    // receives the entry's data through ConvertFromUnmanaged.
                    DeviceFile_Managed pRet = new DeviceFile_Managed();
                    pRet.ConvertFromUnmanaged(DevFile);
                    return pRet;
                }
            }

            return null;
        }

        public unsafe DeviceEmbMachine_Managed GetEmbMachine(string Machine)
        {
            CDeviceEmbMachine* EmbMachine = Module1.DataFlowManager_GetEmbMachine(m_pDataFlowManager, Machine);
            // A machine name the native side does not resolve yields null rather than an empty
            // wrapper.
            if (EmbMachine == null)
                return null;

            DeviceEmbMachine_Managed pRet = new DeviceEmbMachine_Managed();
            pRet.ConvertFromUnmanaged(EmbMachine);
            return pRet;
        }

        public unsafe bool Transfer(string ObjSrc, string PathSrc, string ObjDst, string PathDst, bool ShowMessages)
        {
            // Path destination: the document argument is null. The two overloads below pass a null
            // path and a native document instead, all through one native entry point.
            return Module1.DataFlowManager_Transfer(m_pDataFlowManager, ObjSrc, PathSrc, ObjDst, PathDst, null, ShowMessages);
        }

        public unsafe bool Transfer(string ObjSrc, string PathSrc, string ObjDst, DeviceDocumentCXM_Managed DocDst, bool ShowMessages)
        {
            // DocDst must not be null, because its native document is fetched before the call; the
            // result is the native transfer's own bool.
            return Module1.DataFlowManager_Transfer(m_pDataFlowManager, ObjSrc, PathSrc, ObjDst, null, DocDst.GetDeviceDocumentCXM_Unmanaged(), ShowMessages);
        }

        public unsafe bool Transfer(string ObjSrc, string PathSrc, string ObjDst, DeviceDocumentFcs_Managed DocDst, bool ShowMessages)
        {
            return Module1.DataFlowManager_Transfer(m_pDataFlowManager, ObjSrc, PathSrc, ObjDst, null, DocDst.GetDeviceDocumentFcs_Unmanaged(), ShowMessages);
        }
    }
}
