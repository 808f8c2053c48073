// Stand-in for FileCXM_Managed, the engine's reader of CXM design files (not here; a whole format reader is
// not rebuilt). It answers what it can without reading the design: nothing is read, so the calls report failure
// and the document and embroidery data stay empty.
using System;

public class FileCXM_Managed : IDisposable
{
	string m_FileName;
	DocumentCXM_Managed m_Document;

	public FileCXM_Managed(string FileName)
	{
		m_FileName = FileName;
	}

	public FileCXM_Managed(string FileName, DocumentCXM_Managed Document, string Language)
	{
		m_FileName = FileName;
		m_Document = Document;
	}

	/// <summary>Telling the old format from the new needs the reader: the file counts as new-format.</summary>
	public bool IsOldFormat()
	{
		return false;
	}

	public unsafe bool ReadFileData()
	{
		return Module1.FileCXM_Read(m_FileName, null);
	}

	public unsafe void ReadFileInfo(DataEmbroidery_Managed Embroidery, ref bool Status)
	{
		Status = Module1.FileCXM_Read(m_FileName, Embroidery.GetDataEmbroidery_Unmanaged());
	}

	public void Dispose() { }
}
