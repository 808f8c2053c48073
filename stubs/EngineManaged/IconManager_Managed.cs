// Stand-in for IconManager_Managed, the engine's thumbnail renderer of design files (not here; a renderer is not
// rebuilt). For an existing file of a type the engine recognises it writes a blank picture of the asked size in the
// background colour, so the callers' icon jobs run through; for a missing file, or one of a type the engine does not
// recognise, it fails as the renderer would.
using System;
using System.Drawing;
using DataFlowManagerManaged;

public class IconManager_Managed : IDisposable
{
	public bool Extract_Icon(string FileName, short Width, short Height, bool TrueView, string IconFileName,
		DataFlowManager_Managed DataFlowManager, Color BackgroundColor, bool bBeginEndCross, bool bFunctions,
		bool bPaillettes, bool bTransparentPaillettes, bool bConnections, int EmbPartitionICON_LINE,
		bool bGenericShapes, bool bMaintainProportion, bool ShowDebugMessage)
	{
		using (InfoDataFileEmb_Managed Info = new InfoDataFileEmb_Managed(FileName, DataFlowManager))
			if (!Info.IsFileInfoOK || Width <= 0 || Height <= 0)
				return false;
		try
		{
			using (Bitmap Icon = new Bitmap(Width, Height))
			{
				using (Graphics g = Graphics.FromImage(Icon))
					g.Clear(BackgroundColor);
				Icon.Save(IconFileName, System.Drawing.Imaging.ImageFormat.Bmp);
			}
			return true;
		}
		catch (Exception)
		{
			return false;
		}
	}

	public bool BuildIcon(string FileName, short Width, short Height, bool TrueView, string IconFileName, DataFlowManager_Managed DataFlowManager)
	{
		return Extract_Icon(FileName, Width, Height, TrueView, IconFileName, DataFlowManager, Color.White,
			false, false, true, false, false, 256, true, true, false);
	}

	public void Dispose() { }
}
