/*
 * Wraps a native CDataFlowManager and reads the I/O device panel it points to, using raw byte
 * offsets. Each query reaches the panel pointer at offset 44, then either the filter list at
 * offset 680 or a per-machine device pointer. String queries return null and numeric ones return
 * zero when the requested machine type does not match or its device pointer is null. This means
 * the managed results depend on the native memory layout staying the same.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using DataFlowManagerManaged;

namespace DataFlowManagerManaged
{
    public partial class DataFlowManager_Managed : IDisposable
    {
        unsafe CDataFlowManager* m_pDataFlowManager;

        public unsafe void* GetDataFlowManager_Unmanaged()
        {
            return m_pDataFlowManager;
        }

        public unsafe List<string> GetFilters()
        {
            // The panel pointer is stored at byte 44 of the data flow manager, and its format list
            // sits inline at byte 680 of the panel; it is reached by address, not read as a
            // pointer.
            CIODevicesControlPanel* IO = *(CIODevicesControlPanel**)((byte*)m_pDataFlowManager + 44);
            NativeFilterList* PFormats = (NativeFilterList*)((byte*)IO + 680);
            return GetFilters(PFormats);
        }

        public unsafe List<string> GetEmbroideryFilters(bool AddLmuFilter)
        {
            CIODevicesControlPanel* IO = *(CIODevicesControlPanel**)((byte*)m_pDataFlowManager + 44);
            NativeFilterList* PFormats = (NativeFilterList*)((byte*)IO + 680);
            return GetEmbroideryFilters(PFormats, AddLmuFilter);
        }

        public unsafe List<string> GetShapeFilters(bool AddLmuFilter)
        {
            CIODevicesControlPanel* IO = *(CIODevicesControlPanel**)((byte*)m_pDataFlowManager + 44);
            NativeFilterList* PFormats = (NativeFilterList*)((byte*)IO + 680);
            return GetShapeFilters(PFormats, AddLmuFilter);
        }

        /// <summary>
        /// Forwards to a static native call, so it needs no instance and touches no panel state.
        /// </summary>
        public static void SetResourceHandleM3Device()
        {
            Module1.SetResourceHandleDLLM3Device();
        }

        public unsafe float GetVector_MarkSpeed(string MachineType)
        {
            float fRet = 0f;

            CIODevicesControlPanel* IO = *(CIODevicesControlPanel**)((byte*)m_pDataFlowManager + 44);

            // The comparison ignores case, so "galva" also matches. Any other machine type skips
            // the lookup and returns 0.
            if (string.Compare(MachineType, "Galva", true) == 0)
            {
                CDeviceGalvaLaserMachine* Galvo = *(CDeviceGalvaLaserMachine**)((byte*)IO + 452);
                if (Galvo != null)
                {
                    CGalvaLaserDescription* DevFile = Module1.alu(Galvo);
                    // Reads the mark speed as a float at byte 204 of the description that
                    // Module1.alu returns for the galva device.
                    fRet = *(float*)((byte*)DevFile + 204);
                }
            }

            return fRet;
        }

        public unsafe string GetLaserName(string MachineType)
        {
            string sRet = null;

            CIODevicesControlPanel* IO = *(CIODevicesControlPanel**)((byte*)m_pDataFlowManager + 44);

            // Plotter reads its device at panel offset 388 and Galva reads its device at 452. Both
            // then take the name text from byte 4 of their description.
            if (string.Compare(MachineType, "Plotter", true) == 0)
            {
                CDeviceLaserMachine* PlotterMachine = *(CDeviceLaserMachine**)((byte*)IO + 388);
                if (PlotterMachine != null)
                {
                    CLaserDescription* DevFile = Module1.alt(PlotterMachine);
                    // Module1.ant turns the inline buffer into a null-terminated character
                    // pointer, and the String constructor copies those characters into a managed
                    // string.
                    sRet = new String(Module1.ant((ATL.NativeCharBuffer*)((byte*)DevFile + 4)));
                }
            }
            else if (string.Compare(MachineType, "Galva", true) == 0)
            {
                CDeviceGalvaLaserMachine* Galvo = *(CDeviceGalvaLaserMachine**)((byte*)IO + 452);
                if (Galvo != null)
                {
                    CGalvaLaserDescription* DevFile = Module1.alu(Galvo);
                    sRet = new String(Module1.ant((ATL.NativeCharBuffer*)((byte*)DevFile + 4)));
                }
            }

            return sRet;
        }

        // 0x00 --> No device
        // 0x01 --> Plotter
        // 0x02 --> Galva
        // 0x04 --> Bridge
        // 0x07 --> Plotter / Galva / Bridge 
        public unsafe int GetMachineTypeEnabled()
        {
            // Each device option flag at offsets 44, 52 and 72 adds one bit only when it equals
            // exactly 1. For example, flags 1, 0, 1 give 1 | 4 = 5.
            int iRet = 0;
            CM3DeviceOption* OBj;

            CIODevicesControlPanel* IO = *(CIODevicesControlPanel**)((byte*)m_pDataFlowManager + 44);
            OBj = *(CM3DeviceOption**)((byte*)IO + 116);

            // With no option object, the method returns 0, meaning no device is enabled.
            if (OBj != null)
            {
                if (*(int*)((byte*)OBj + 44) == 1)
                    iRet |= 1;

                if (*(int*)((byte*)OBj + 52) == 1)
                    iRet |= 2;

                if (*(int*)((byte*)OBj + 72) == 1)
                    iRet |= 4;
            }

            return iRet;
        }

        /// <summary>
        /// Dispose(true) releases the managed side and Dispose(false) releases the unmanaged side.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                ReleaseManaged();
            else
                ReleaseUnmanaged();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
