// Stand-in for the engine's device options (which devices and laser families a program drives) and for the codes of
// the engine's common library that name the calling program; the engine is not here. The options are handed on to
// IODevicesControlPanel_Managed, which keeps its own native option block.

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
