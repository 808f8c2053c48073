// Stand-in for Pipe_Lmu_Embroidery_Managed, the engine's LMU embroidery pipe (not here); only the call that
// EmbrRequest makes, which silences the pipe's error and warning message boxes: the stand-in shows none.

public class Pipe_Lmu_Embroidery_Managed
{
	public static void DisableErrorWarningMessage()
	{
	}
}
