// Stand-in for OptionManager_Managed, the hardware-key (dongle) licence check of the native engine, which is
// not here. No key can be connected to this stand-in: it always answers that none is, so the check stays in force.

public class OptionManager_Managed
{
	public OptionManager_Managed(byte Application, byte Option) { }

	public bool IsKeyConnected() { return false; }
}
