using System.IO;
using DataFlowManagerManaged;
using Xunit;

namespace Embroidery.Tests
{
    /// <summary>Device rules of DataFlowManager_Managed, read from the native control panel the engine fills.</summary>
    public unsafe class DataFlowManagerTests
    {
        [Fact]
        public void MachineTypesAndLaserData_FromConfiguredDevices()
        {
            IODevicesControlPanel_Managed CPanel = new IODevicesControlPanel_Managed(Path.Combine(TestFiles.NewFolder(), "Devices.mdb"));
            DataFlowManager_Managed dfm = new DataFlowManager_Managed(CPanel);
            CIODevicesControlPanel* IO = CPanel.GetControlPanel_Unmanaged();

            // No device options, plotter or galvo: nothing enabled, no laser.
            Assert.Equal(0, dfm.GetMachineTypeEnabled());
            Assert.Null(dfm.GetLaserName("Plotter"));
            Assert.Equal(0f, dfm.GetVector_MarkSpeed("Galva"));

            // A flag counts only when exactly 1.
            IO->DeviceOption = Module1.New<CM3DeviceOption>();
            IO->DeviceOption->Plotter = 1;
            IO->DeviceOption->Galva = 2;
            IO->DeviceOption->Bridge = 1;
            Assert.Equal(5, dfm.GetMachineTypeEnabled());

            // Machine types match in any case; only the galvo has a mark speed.
            IO->Galvo = Module1.New<CDeviceGalvaLaserMachine>();
            Module1.SetText(&IO->Galvo->Description.Name, "G1");
            IO->Galvo->Description.MarkSpeed = 1500f;
            Assert.Equal("G1", dfm.GetLaserName("GALVA"));
            Assert.Equal(1500f, dfm.GetVector_MarkSpeed("galva"));
            Assert.Equal(0f, dfm.GetVector_MarkSpeed("Plotter"));
            Assert.Null(dfm.GetLaserName("Bridge"));
        }
    }
}
