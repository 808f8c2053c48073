// Stand-in for the engine's managed thread and laser-power data classes (Thread_Managed, ThreadConsume_Managed,
// DataPowersTable_Managed), defined in native-engine assemblies that are not here. Only what the callers
// in this repository use: the types themselves, handed on between the wrappers and EmbrRequest.

/// <summary>One thread (colour) of a design, as the engine lists them.</summary>
public class Thread_Managed
{
	public string Brand;
	public string PartNumber;
	/// <summary>Colour as 0x00BBGGRR.</summary>
	public int rgbColor;
}

/// <summary>Thread consumption of a design, as the engine computes it.</summary>
public class ThreadConsume_Managed
{
	/// <summary>Thread length of each colour, in millimetres.</summary>
	public System.Collections.Generic.List<float> ThreadConsume = new System.Collections.Generic.List<float>();
}

/// <summary>Laser powers table handed to the laser export.</summary>
public class DataPowersTable_Managed
{
	/// <summary>Loads the powers table file: the stand-in keeps no table, it only tells whether the file is there.</summary>
	public bool LoadData(string FilePath) { return System.IO.File.Exists(FilePath); }
}
