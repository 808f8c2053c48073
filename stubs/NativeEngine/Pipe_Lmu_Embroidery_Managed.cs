// Stand-in for Pipe_Lmu_Embroidery_Managed, the engine's LMU embroidery pipe (not here); only the call that
// EmbrRequest makes: it silences the pipe's error and warning message boxes.

public class Pipe_Lmu_Embroidery_Managed
{
	public static void DisableErrorWarningMessage()
	{
		Module1.ErrorWarningMessageDisabled = true;
	}
}
