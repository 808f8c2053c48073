/*
 * Drives column editing by hooking the view's toolbar and mouse events. It keeps a working record,
 * m_WD, holding the selected column index, that column and its outline points, and hands those
 * lists to three sub-editors: slants, cut points and entry/exit points. The current ToolMode
 * decides which sub-editor gets its event handlers enabled, and all three stay disabled while the
 * document has no selected column. Choosing a column takes two steps: MouseDown picks the nearest
 * outline within 25 pixels and disables the editors, then MouseUp writes that index into the
 * document's columns list and rebinds the editors to the new data.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;

using RenmeZo;

namespace PolygonSplitter
{
	internal class ColumnsTool
	{
		// Constant
		const int m_SearchDist = 25;
		// Attributes
		private Document m_Document;
        internal MainView m_View;

		// Data
		public struct WorkingData
		{
			/// <summary>
			/// -1 means no column is selected; Reset puts it back to -1.
			/// </summary>
			public int Index;                       // Slot
			public Column Col;						// The column being edited
			public ArrayList OutlinePoints;			// Outline's Points associated with column

			/// <summary>
			/// Assigns new, empty objects instead of clearing the old ones, so any list the
			/// document still shares is left untouched.
			/// </summary>
			public void Reset()
			{
				Index = -1;
                Col = new Column();
				OutlinePoints = new ArrayList();
			}
			/// <summary>
			/// Copies each OutlinePt's point into a new list. The slant editor receives this copy,
			/// while the cut-point editor receives the ArrayList itself. An element that is not an
			/// OutlinePt makes the foreach cast throw InvalidCastException.
			/// </summary>
			public List<PointF> GetOutlinePoints()
			{
				List<PointF> ptList = new List<PointF>();
				foreach (OutlinePt op in OutlinePoints)
					ptList.Add(op.m_Pt);
				return ptList;
			}
		}
        /// <summary>
        /// m_WD is a struct kept in a field, so Reset and the assignments made through m_WD change
        /// this field in place rather than a copy.
        /// </summary>
        private WorkingData m_WD;

		public enum ToolMode
		{
			SLANTS,
			CUTPOINTS,
            IOPOINTS
		}
        /// <summary>
        /// Starts as CUTPOINTS. Only the sub-editor that matches this mode gets live handlers.
        /// </summary>
        private ToolMode m_WorkMode;
        private SegmentsTool m_SlantsTool;                  // Slanting lines editor
        private CutPointsTool m_CutPointsTool;              // Cut points editor
        private PointsTool m_ToolPoints;                    // Entry-exit points editor
        private bool m_IsChanged;                           // This tool has been modified 

		#region Methods
		public Document TheDocument
		{
			get { return m_Document; }
		}
		public MainView TheView
		{
			get { return m_View; }
		}
		public bool IsChanged
		{
            get {
                // Reading recomputes the flag from the three sub-editors, so a value set on this
                // tool alone lasts only until the next read. Writing pushes the same value to all
                // three; Controller sets false after a save, which clears every editor.
                m_IsChanged = (m_SlantsTool.IsChanged || m_CutPointsTool.IsChanged || m_ToolPoints.IsChanged);
                return m_IsChanged; }
			set { m_IsChanged = value;
                m_SlantsTool.IsChanged = value;
                m_CutPointsTool.IsChanged = value;
                m_ToolPoints.IsChanged = value;
            }
		}
		#endregion

		#region Constructor
		public ColumnsTool(MainView View, Document Doc)
		{
			m_Document = Doc;
			m_View = View;

			m_View.MainToolBar.ItemClicked += new ToolStripItemClickedEventHandler(this.MainToolBar_ItemClicked);
			m_View.MouseDown += new MouseEventHandler(this.MouseDown);
			m_View.MouseUp += new MouseEventHandler(this.MouseUp);

			m_WorkMode = ToolMode.CUTPOINTS;
			// The working data must exist before the sub-editors below are built, because each one
			// is handed m_WD's lists.
			SetWorkingData(TheDocument.TheColumnsList.TheIndex);

			m_SlantsTool = new SegmentsTool(m_View, m_WD.Col.TheSlants, m_WD.GetOutlinePoints());
			m_SlantsTool.TheExtensionMode = false;
			m_SlantsTool.TheSnapMode = false;
 
			m_CutPointsTool = new CutPointsTool(m_View, m_WD.Col.TheCutPoints, m_WD.OutlinePoints);
            m_ToolPoints = new PointsTool(m_View, m_Document.TheColumnsList.TheIOPoints);
			m_IsChanged = false;

			// This call comes after all three sub-editors are created because it calls each of
			// them.
			SetEventHandlers();

			// Brings the toolbar in line with the starting CUTPOINTS mode: Cutter is checked and
			// Insert is unchecked. A button that isn't found is simply skipped.
			ToolStripItem[] TheItems = m_View.MainToolBar.Items.Find("tsb_Cutter", true);
			if (TheItems.GetLength(0) != 0) {
				ToolStripButton TheButton = (ToolStripButton)TheItems[0];
				TheButton.Checked = true;
			}
			TheItems = m_View.MainToolBar.Items.Find("tsb_Insert", true);
			if (TheItems.GetLength(0) != 0) {
				ToolStripButton TheButton = (ToolStripButton)TheItems[0];
				TheButton.Checked = false;
			}
		}
		#endregion

		#region Public Methods
		public bool IsWorking()
		{
			// Each clause applies only to its own mode, so the result is the active editor's
			// IsWorking. For example, in SLANTS mode the second and third clauses pass because the
			// mode differs, and the first needs the slant editor to be working.
			if ((m_WorkMode != ToolMode.SLANTS || m_SlantsTool.IsWorking()) &&
				(m_WorkMode != ToolMode.CUTPOINTS || m_CutPointsTool.IsWorking()) &&
				(m_WorkMode != ToolMode.IOPOINTS || m_ToolPoints.IsWorking()) )
				return true;
			return false;
		}

		public void LoadDataFile(String FileName)
		{
			// The editors drop their data before Document.FreeData, then load the XML, and only
			// after that does SetWorkingData rebind to the document's selected index. The
			// entry/exit editor is refreshed but not reset beforehand.
			m_SlantsTool.DataReset();
			m_CutPointsTool.DataReset();
            m_Document.FreeData();
			// Load the outline
			m_Document.LoadXML(FileName);
			// select the active data
			SetWorkingData(m_Document.TheColumnsList.TheIndex);
			m_SlantsTool.DataUpdate(m_WD.Col.TheSlants, m_WD.GetOutlinePoints());
			m_CutPointsTool.DataUpdate(m_WD.Col.TheCutPoints, m_WD.OutlinePoints);
            m_ToolPoints.DataUpdate(m_Document.TheColumnsList.TheIOPoints);

			ToolStripItem[] TheItems = m_View.MainToolBar.Items.Find("tsb_Cutter", true);
			if (TheItems.GetLength(0) != 0) {
				ToolStripButton TheButton = (ToolStripButton)TheItems[0];
				TheButton.Checked = true;
			}
			TheItems = m_View.MainToolBar.Items.Find("tsb_Insert", true);
			if (TheItems.GetLength(0) != 0) {
				ToolStripButton TheButton = (ToolStripButton)TheItems[0];
				TheButton.Checked = false;
			}

			SetEventHandlers();
		}

		public bool SaveDataFile(String FileName)
		{
			// Reset the slanting lines and cut points editors
			m_SlantsTool.Reset();
			m_CutPointsTool.Reset();
			// Write the updated file
			m_Document.UpdateXML();
			return true;
		}

		public void CloseDocument()
		{
			// m_WD is not reset here, so after FreeData the editors are rebound to whatever lists
			// m_WD still holds.
			m_SlantsTool.DataReset();
			m_CutPointsTool.DataReset();
            m_Document.FreeData();
			m_SlantsTool.DataUpdate(m_WD.Col.TheSlants, m_WD.GetOutlinePoints());
			m_CutPointsTool.DataUpdate(m_WD.Col.TheCutPoints, m_WD.OutlinePoints);
		}

		internal void MouseDown(object sender, MouseEventArgs e)
		{
			if (m_Document.TheColumnsList.TheColumns == null)
				return;

            // In IOPOINTS mode a click never changes the selected column.
            if (m_WorkMode == ToolMode.IOPOINTS)
                return;

			// load and show the selected column 
			double SearchDist = MainView.PixToMillimeter (m_SearchDist);
			PointF[] ptf = new PointF[1];
			ptf[0] = (PointF)e.Location;// Get the Clipping coordinates
			m_View.TransformPointsDevToWorld(ptf);
			int hookIndex = SearchNearestColumn(ptf[0], SearchDist);
			// Only a different column reacts. The old one is redrawn and the new one highlighted,
			// every editor drops its data with handlers off, and m_WD.Index is set. The document's
			// index is left unchanged, so MouseUp can see the two differ.
			if (hookIndex != -1 && hookIndex != m_WD.Index)
			{
				if (m_WD.Index != -1)
					DrawColumn(m_WD.Index, false);
				DrawColumn(hookIndex, true);
				ResetEventHandlers();
				m_SlantsTool.DataReset();
				m_CutPointsTool.DataReset();
                m_ToolPoints.DataReset();
				m_WD.Index = hookIndex;
			}
		}
		
		internal void MouseUp(object sender, MouseEventArgs e)
		{
			if (m_Document.TheColumnsList.TheColumns == null)
				return;

			// Finish the edit process
			if (m_WD.Index != -1 && m_WD.Index != m_Document.TheColumnsList.TheIndex) {
				m_Document.TheColumnsList.TheIndex = m_WD.Index;
				SetWorkingData(m_Document.TheColumnsList.TheIndex);
				m_SlantsTool.DataUpdate(m_WD.Col.TheSlants, m_WD.GetOutlinePoints());
				m_CutPointsTool.DataUpdate(m_WD.Col.TheCutPoints, m_WD.OutlinePoints);
				m_SlantsTool.SetEventHandlers(m_WorkMode == ToolMode.SLANTS);
				m_CutPointsTool.SetEventHandlers(m_WorkMode == ToolMode.CUTPOINTS);
				m_View.Invalidate();
			}
		}

		internal void MainToolBar_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			ToolStrip ob = (ToolStrip)sender;
			// Items are told apart by name, and names that aren't listed fall through to default
			// with no effect.
			switch (e.ClickedItem.Name)
			{
				case "tsnud_Zoom":
					System.Windows.Forms.MessageBox.Show("ARGH");
					break;
				// Cutter and Slanter uncheck each other, switch the mode and re-enable the
				// handlers that go with it.
				case "tsb_Cutter":
					ToolStripItem[] TheItems = ob.Items.Find("tsb_Slanter", true);
					if (TheItems.GetLength(0) != 0) {
						ToolStripButton TheButton = (ToolStripButton)TheItems[0];
						TheButton.Checked = false;
					}
					m_WorkMode = ToolMode.CUTPOINTS;
					SetEventHandlers();
					m_View.Invalidate();
					break;
				case "tsb_Slanter":
					TheItems = ob.Items.Find("tsb_Cutter", true);
					if (TheItems.GetLength(0) != 0) {
						ToolStripButton TheButton = (ToolStripButton)TheItems[0];
						TheButton.Checked = false;
					}
					m_WorkMode = ToolMode.SLANTS;
					SetEventHandlers();
					m_View.Invalidate();
					break;
				case "tsb_Insert":
					// Both editors are reset first. A button that reads checked at this point puts
					// them in MODIFY; otherwise they go to INSERT.
					m_SlantsTool.Reset();
					m_CutPointsTool.Reset();
					TheItems = ob.Items.Find(e.ClickedItem.Name, true);
					if (TheItems.GetLength(0) != 0) {
						ToolStripButton TheButton = (ToolStripButton)TheItems[0];
						if (TheButton.Checked) {
							m_SlantsTool.TheWorkMode = SegmentsTool.ToolMode.MODIFY;
							m_CutPointsTool.TheWorkMode = CutPointsTool.ToolMode.MODIFY;
						}
						else {
							m_SlantsTool.TheWorkMode = SegmentsTool.ToolMode.INSERT;
							m_CutPointsTool.TheWorkMode = CutPointsTool.ToolMode.INSERT;
						}
					}
					SetEventHandlers();
					m_View.Invalidate();
					break;
				case "tsb_DeleteAll":
					// Only the active mode's editor is cleared; in IOPOINTS mode nothing is
					// deleted, but the view is still repainted.
					if (m_WorkMode == ToolMode.SLANTS) {
						// Cancella tutte le rette
						m_SlantsTool.DeleteAll();
					} else {
						if (m_WorkMode == ToolMode.CUTPOINTS) {
							// Cancella tutti i punti di taglio
							m_CutPointsTool.DeleteAll();
						}
					}
					m_View.Invalidate();
					break;
				case "tsb_EntryPt":
                    // The mode and handlers are switched, the document's two-slot entry/exit list
                    // is reloaded, and then the slot to edit is chosen; tsb_ExitPt does the same
                    // for the exit slot.
                    m_WorkMode = ToolMode.IOPOINTS;
                    SetEventHandlers();
                    m_ToolPoints.DataUpdate(m_Document.TheColumnsList.TheIOPoints);
                    m_ToolPoints.SetEntryWorkMode();
					m_View.Invalidate();
					break;
				case "tsb_ExitPt":
                    m_WorkMode = ToolMode.IOPOINTS;
                    SetEventHandlers();
                    m_ToolPoints.DataUpdate(m_Document.TheColumnsList.TheIOPoints);
                    m_ToolPoints.SetExitWorkMode();
					m_View.Invalidate();
					break;
				default:
					break;
			}
		}

		// Set the working data from columns list
		private void SetWorkingData(int ColumnIndex)
		{
			// With -1 the record stays empty. Otherwise Col and OutlinePoints are the document's
			// own objects at that index, so the columns and outlines lists must line up by index,
			// and an index out of range throws ArgumentOutOfRangeException.
			m_WD.Reset();
			if (ColumnIndex != -1)
			{
				m_WD.Index = ColumnIndex;
				m_WD.Col = m_Document.TheColumnsList.TheColumns[ColumnIndex];
				m_WD.OutlinePoints = m_Document.TheOutlines[ColumnIndex].ThePoints;
			}
		}
		/// <summary>
		/// Draws m_WD.Col's slants, then its cut points, with 2-pixel pens converted to world
		/// units. When enabled, slants are sky blue and cut points dark orange; otherwise both are
		/// light gray. Because a non-null pen is passed, CutPoint.Draw leaves it alone, and each
		/// pen is disposed here after its loop.
		/// </summary>
		private void DrawColumn(int ColumnIndex, bool IsEnabled)
		{
			// Definisco larghezza e colori delle pens per disegnare
			float myFloat = (float)MainView.PixToMillimeter (2);
			Color TheBrushColor = Color.LightGray;
			Color ThePenColor = Color.LightGray;
			if (IsEnabled)
			{
				TheBrushColor = Color.SkyBlue;
				ThePenColor = Color.DarkOrange;
			}
			Pen TheDrawPen = new Pen(TheBrushColor, myFloat);
			TheDrawPen.DashStyle = DashStyle.Solid;
			foreach (Segment s in m_WD.Col.TheSlants)
			{
				s.Draw(m_View.TheDrawGrfx, ref TheDrawPen);
			}
			TheDrawPen.Dispose();
			TheDrawPen = new Pen(ThePenColor, myFloat);
			TheDrawPen.DashStyle = DashStyle.Solid;
			foreach(CutPoint cp in m_WD.Col.TheCutPoints)
			{
				cp.Draw(m_View.TheDrawGrfx, ref TheDrawPen);
			}
			TheDrawPen.Dispose();
		}

		/// Search the column's outline points nearest the mouse pointer
		private int SearchNearestColumn(PointF ptIn, double SearchDistance)
		{
			// Search by computing all the distances
			// Initialize to a big distance
			double MinDistance = Int64.MaxValue;
			// Slot on the outlines list
			int FoundIndex = -1;

			// Squared distances are compared with the squared radius, so no square root is needed.
			// For example, with a 5 mm radius the limit is 25: a point at squared distance 24.9 is
			// a hit and one at 25 is not. The strict < keeps the first outline found on ties, and
			// having no outlines returns -1.
			for (int i = 0; i < m_Document.TheOutlines.Count; i++) {
				// Ottengo la lista dei punti da analizzare
				List<PointF> l_pt = new List<PointF>();
				m_Document.TheOutlines[i].GetOutlinePoints(ref l_pt);
				// Analisi delle singole distanze
				foreach (PointF pt in l_pt) {
					double D = BasicGraphics.PointFDistanceSquare (ptIn, pt);
					if (D < MinDistance) {
						MinDistance = D;
						FoundIndex = i;
					}
				}
			}
			// Check the expected distance
			if (MinDistance >= SearchDistance * SearchDistance)
				FoundIndex = -1;
			return FoundIndex;
		}

		private void SetEventHandlers()
		{
			// Every editor is switched off first, then only the editor for the current mode is
			// switched on, and only while the document has a selected column.
			ResetEventHandlers();

			if (m_Document.TheColumnsList.TheIndex != -1) {
				m_SlantsTool.SetEventHandlers(m_WorkMode == ToolMode.SLANTS);
				m_CutPointsTool.SetEventHandlers(m_WorkMode == ToolMode.CUTPOINTS);
                m_ToolPoints.SetEventHandlers(m_WorkMode == ToolMode.IOPOINTS);
			}
		}

		private void ResetEventHandlers()
		{
			m_SlantsTool.SetEventHandlers(false);
			m_CutPointsTool.SetEventHandlers(false);
            m_ToolPoints.SetEventHandlers(false);
		}
		#endregion
	}
}
