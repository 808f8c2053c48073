// Stand-in for the engine's device options (which devices and laser families a program drives), the codes of the
// engine's common library that name the calling program, its laser machine flags and its design point; the engine is
// not here. The options are handed on to IODevicesControlPanel_Managed, which keeps its own native option block.

public class DeviceOption { }

/// <summary>The device options of the archive program, from its licence options.</summary>
public class DeviceOption_Archive : DeviceOption
{
	public DeviceOption_Archive(OptionManager_Managed Options) { }
}

public static class EmbrCommonLibrary
{
	public enum APPLICATIONPATH : byte { ARCHIVEFROST }

	public enum APPLICATIONOPTION : byte { GRAPH }
}

/// <summary>The laser machine kinds a program may drive, as the flags DataFlowManager_Managed.GetMachineTypeEnabled
/// returns (none, or plotter 1 | galva 2 | bridge 4).</summary>
public static class LaserMachines
{
	public const int none = 0;
	public const int plotter = 1;
	public const int galva = 2;
	public const int bridge = 4;
}

/// <summary>A point of a design, in millimetres (the engine hands its coordinates into the fields).</summary>
public class PointF_Managed
{
	public float X;
	public float Y;
}
