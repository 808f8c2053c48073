// Stand-in for OptionManager_Managed, the hardware-key (dongle) licence check of the native engine, which is
// not here. No key can be connected to this stand-in: it always answers that none is, so the check stays in force.

public class OptionManager_Managed
{
	public OptionManager_Managed(byte Application, byte Option) { }

	public bool IsKeyConnected() { return false; }

	/// <summary>Whether the key enables an option (FORMATO_*): never, since no key is connected.</summary>
	public bool IsOptionEnabled(int Option) { return IsKeyConnected(); }

	// The key's option codes (import formats and archive modules).
	public const int FORMATO_ARCHIVE = 0;
	public const int FORMATO_BARUDAN = 1;
	public const int FORMATO_CATALOGUE = 2;
	public const int FORMATO_HAPPY = 3;
	public const int FORMATO_JUKI = 4;
	public const int FORMATO_KEYSEARCH = 5;
	public const int FORMATO_MELCO = 6;
	public const int FORMATO_MITSUBISHI = 7;
	public const int FORMATO_PFAFF = 8;
	public const int FORMATO_PUBLISHER = 9;
	public const int FORMATO_TAJIMA = 10;
	public const int FORMATO_TOYOTA = 11;
	public const int FORMATO_ZSK = 12;
}
