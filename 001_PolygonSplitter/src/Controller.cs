/*
 * Sends each window-level action, such as load, save, close and the status queries, to either the
 * fill editor or the columns editor. The constructor builds only the tool that matches the
 * document's type mode, and the other field stays null. Every later call switches on the
 * document's mode again, so that mode is expected to stay what it was at construction.
 */
using System;
using System.Windows.Forms;

namespace PolygonSplitter
{
	public class Controller
	{
		// Attributes
		private Document m_Document;
		internal MainView m_View;

		private FillTool m_FillTool;
		private ColumnsTool m_ColumnsTool;

		// Methods
		public Document TheDocument
		{
			get { return m_Document; }
		}
		public MainView TheView
		{
			get { return m_View; }
		}

		public Controller(MainView View, Document Doc)
		{
			m_Document = Doc;
			m_View = View;
			switch (m_Document.TheTypeMode)
			{
				case Document.TypeMode.FILL:
					// fill's editing is selected
					m_FillTool = new FillTool(m_View, m_Document);
					break;
				case Document.TypeMode.COLUMN:
					// column's editing is selected
					m_ColumnsTool = new ColumnsTool(m_View, m_Document);
					break;
				default:
					break;
			}
		}

		public bool IsWorking()
		{
			// A mode with no tool leaves the default false.
			bool b = false;
			switch (m_Document.TheTypeMode)
			{
				case Document.TypeMode.FILL:
					b = m_FillTool.IsWorking();
					break;
				case Document.TypeMode.COLUMN:
					b = m_ColumnsTool.IsWorking();
					break;
			}
			return b;
		}

		public bool IsChanged()
		{
			bool b = false;
			switch (m_Document.TheTypeMode)
			{
				case Document.TypeMode.FILL:
					b = m_FillTool.IsChanged;
					break;
				case Document.TypeMode.COLUMN:
					b = m_ColumnsTool.IsChanged;
					break;
			}
			return b;
		}

		/// <summary>
		/// A type mode other than FILL or COLUMN loads nothing.
		/// </summary>
		public void LoadDataFile(string FileName)
		{
			switch (m_Document.TheTypeMode)
			{
				case Document.TypeMode.FILL:
					m_FillTool.LoadDataFile(FileName);
					break;
				case Document.TypeMode.COLUMN:
					m_ColumnsTool.LoadDataFile(FileName);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// After the tool writes, its changed flag is cleared, so IsChanged reads false until the
		/// next edit. The tool's own result is ignored, and the method returns true.
		/// </summary>
		public bool SaveDataFile(String FileName)
		{
			switch (m_Document.TheTypeMode)
			{
				case Document.TypeMode.FILL:
					m_FillTool.SaveDataFile(FileName);
					m_FillTool.IsChanged = false;
					break;
				case Document.TypeMode.COLUMN:
					m_ColumnsTool.SaveDataFile(FileName);
					m_ColumnsTool.IsChanged = false;
					break;
			}
			return true;
		}

		public void CloseDocument()
		{
			switch (m_Document.TheTypeMode)
			{
				case Document.TypeMode.FILL:
					m_FillTool.CloseDocument();
					break;
				case Document.TypeMode.COLUMN:
					m_ColumnsTool.CloseDocument();
					break;
				default:
					break;
			}
		}
	}
}
