/*
 * Holds one shape document: a list of outlines plus two alternative layouts over them, a fill made
 * of cut and slant segments and a list of columns with cut points and slants, each layout with its
 * own entry and exit point. The constructor picks the interface language from the registry, trying
 * the current user first and then the local machine, sets the thread's UI culture, and sets the
 * numeric offset that GetResourceString adds to resource keys. LoadXML reads outlines, the fill
 * and one column per outline from fixed XML paths into the shared lists, then recomputes the
 * bounding area. UpdateXML writes the fill and column data back to the same paths and saves; it
 * does not rewrite outlines and does nothing until LoadXML has run. All stored values are
 * tab-separated numbers, one item per line, written in invariant culture with two decimals.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Globalization;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Xml.XPath;
using PolygonSplitter.Properties;
using Microsoft.Win32;


namespace PolygonSplitter
{
    public class Document
	{
		//----------------------------------------------------------------------
		public enum TypeMode 
		{ 
			/// <summary>
			/// FILL shows the fill layout and COLUMN shows the column layout; Draw chooses its
			/// drawing routine from this value.
			/// </summary>
			FILL, COLUMN 
		};

		public enum DrawMode
		{
			ALL, CUTS, SLANTS	
		};

		//----------------------------------------------------------------------
		private const string subKeyBellario = @"Software\Bellario_UD"; 

		//----------------------------------------------------------------------
		private TypeMode			m_TypeMode;
		private Fill				m_Fill;
		private ColumnsList			m_ColumnsList;
		/// <summary>
		/// Public and also exposed through TheOutlines, so callers can add or remove outlines
		/// directly; m_Area is then stale until UpdateArea runs.
		/// </summary>
		public List<Outline>		m_Outlines;
		/// <summary>
		/// Union of the bounding rectangles of all outlines, rebuilt by UpdateArea.
		/// </summary>
		public RectangleF			m_Area;

		/// <summary>
		/// Stays null until the first LoadXML call; UpdateXML uses null to mean there is nothing to
		/// write into.
		/// </summary>
		private XMLData				m_XMLData;
		private string				m_Culture;
		private int					m_CharCode;	
		private string				m_CharAscii;
		private string				m_FontName;
		private int					m_FontHeight;
		/// <summary>
		/// Offset added to resource numbers in GetResourceString: 100 for English, 200 Italian, 300
		/// French, 400 Spanish, 500 Portuguese.
		/// </summary>
		private int					m_BaseLanguage;

		//----------------------------------------------------------------------
		public Document()
		{
			// The current user key is tried first; the local machine key is read only when that
			// returns an empty string, which also happens when the subkey or value is missing.
			RegistryKey RK = Registry.CurrentUser;
			string RegLanguage = GetRegistryLanguage(RK);
			if (RegLanguage == "")
			{
				RK = Registry.LocalMachine;
				RegLanguage = GetRegistryLanguage(RK);
			}
			// Any name not listed below, including the empty string, falls back to English.
			switch(RegLanguage)
			{
			case "Italian":
				m_Culture = "it-IT";
				m_BaseLanguage = 200;
				break;
			case "French":
				m_Culture = "fr-FR";
				m_BaseLanguage = 300;
				break;
			case "Spanish":
				m_Culture = "es-ES";
				m_BaseLanguage = 400;
				break;
			case "Portuguese":
				m_Culture = "pt-PT";
				m_BaseLanguage = 500;
				break;
			default:
				m_Culture = "en-US";
				m_BaseLanguage = 100;
				break;	
			}
			SetUICulture(m_Culture);

			m_Fill = new Fill();
			m_ColumnsList = new ColumnsList();
			m_Outlines = new List<Outline>();
			m_XMLData  = null;
			m_TypeMode = TypeMode.FILL;
			m_Area = new RectangleF();
			
			// No outlines exist yet, so this leaves m_Area empty.
			UpdateArea();
		}

		//----------------------------------------------------------------------
		public TypeMode TheTypeMode 
		{
			get {  return m_TypeMode; }
			// Switching mode only changes what Draw renders; fill and column data are both kept.
			set { m_TypeMode = value; }
		}

		//----------------------------------------------------------------------
		public Fill TheFill
		{
			get { return m_Fill; }
		}

		//----------------------------------------------------------------------
		public ColumnsList TheColumnsList
		{
			get { return m_ColumnsList; }
		}

		//----------------------------------------------------------------------
		public List<Outline> TheOutlines
		{
			get { return m_Outlines; }
		}

		//----------------------------------------------------------------------
		public RectangleF TheArea
		{
			get { return m_Area; }
		}

		//----------------------------------------------------------------------
		public bool IsEmpty
		{
			// Only outlines are checked; after LoadXML there is exactly one column per outline, so
			// no outlines also means no columns.
			get { return (m_Outlines.Count == 0); }
		}

		//----------------------------------------------------------------------
		public string TheCulture
		{
			get { return m_Culture; }
		}

		//----------------------------------------------------------------------
		public void Draw(Graphics g)
		{
			// Any other mode value draws nothing.
			if (m_TypeMode == TypeMode.COLUMN)
				DrawColumns(g);
			else if (m_TypeMode == TypeMode.FILL)
				DrawFill(g);
		}

		//----------------------------------------------------------------------
		public void DrawFill(Graphics g)
		{
			// Outlines are drawn first so slants and cuts paint on top of them.
			foreach(Outline o in m_Outlines)
				o.Draw(g);
			// A single pen width from MainView.PixToMillimeter(2) is shared by the slant and cut
			// pens.
			float PenWidth = (float)MainView.PixToMillimeter(2);
			Pen cSlantsPen = new Pen(Color.SkyBlue, PenWidth);
			cSlantsPen.DashStyle = DashStyle.Solid;
			foreach (Segment s in m_Fill.TheSlants)
				s.Draw(g, ref cSlantsPen);
			cSlantsPen.Dispose();
			Pen cCutsPen = new Pen(Color.DarkOrange, PenWidth);
			cCutsPen.DashStyle = DashStyle.Solid;
			foreach (Segment s in m_Fill.TheCuts)
				s.Draw(g, ref cCutsPen);
			cCutsPen.Dispose();
			// TheIO holds the entry point at index 0 and the exit point at index 1; a point whose
			// X equals the marker value 9.223372e+18f counts as unset and gets no icon.
			if (m_Fill.TheIO.Count == 2)
			{
				if (m_Fill.TheIO[0].X != 9.223372e+18f)
				{
					// A fresh bitmap is made from the resource for each draw and disposed
					// afterwards; DrawImage places its top-left corner at the point.
					Bitmap bmp = new Bitmap(PolygonSplitter.Properties.Resources.EntryPt);
					PointF p = new PointF(m_Fill.TheIO[0].X, m_Fill.TheIO[0].Y);
					g.DrawImage(bmp, p);
					bmp.Dispose();
				}
				if (m_Fill.TheIO[1].X != 9.223372e+18f)
				{
					Bitmap bmp = new Bitmap(PolygonSplitter.Properties.Resources.ExitPt);
					PointF p = new PointF(m_Fill.TheIO[1].X, m_Fill.TheIO[1].Y);
					g.DrawImage(bmp, p);
					bmp.Dispose();
				}
			}
		}

		//----------------------------------------------------------------------
		public void DrawColumns(Graphics g)
		{
			// i walks the outlines and then the columns in the same order, so the outline and the
			// column at TheIndex are drawn in full colour and all others in light gray.
			int i = 0;
			foreach (Outline o in m_Outlines)
			{
				if (i == m_ColumnsList.TheIndex)
					o.Draw(g, Color.Black);
				else
					o.Draw(g, Color.LightGray);
				i++;
			}
			float PenWidth = (float)MainView.PixToMillimeter(2);
			i = 0;
			foreach (Column c in m_ColumnsList.TheColumns)
			{
				// A new pen is made per column; its colour depends only on whether this column is
				// the selected one, so every segment of one column shares a colour.
				Pen cPen = new Pen(Color.LightGray, PenWidth);
				cPen.DashStyle = DashStyle.Solid;
				foreach (Segment s in c.TheSlants)
				{
					if (i == m_ColumnsList.TheIndex)
						cPen.Color = Color.SkyBlue;
					else
						cPen.Color = Color.LightGray;
					s.Draw(g, ref cPen);
				}
				cPen.Dispose();
				cPen = new Pen(Color.LightGray, PenWidth);
				cPen.DashStyle = DashStyle.Solid;
				foreach (CutPoint t in c.TheCutPoints)
				{
					if (i == m_ColumnsList.TheIndex)
						cPen.Color = Color.DarkOrange;
					else
						cPen.Color = Color.LightGray;
					t.Draw(g, ref cPen);
				}
				cPen.Dispose();
				i++;
			}
			// Same entry and exit rule as in DrawFill, using the column list's own pair of points.
			if (m_ColumnsList.TheIOPoints.Count == 2)
			{
				if (m_ColumnsList.TheIOPoints[0].X != 9.223372e+18f)
				{
					Bitmap bmp = new Bitmap(PolygonSplitter.Properties.Resources.EntryPt);
					g.DrawImage(bmp, m_ColumnsList.TheIOPoints[0]);
					bmp.Dispose();
				}
				if (m_ColumnsList.TheIOPoints[1].X != 9.223372e+18f)
				{
					Bitmap bmp = new Bitmap(PolygonSplitter.Properties.Resources.ExitPt);
					g.DrawImage(bmp, m_ColumnsList.TheIOPoints[1]);
					bmp.Dispose();
				}
			}
		}

		//----------------------------------------------------------------------
		private void UpdateArea()
		{
			// Reset first so that a document with no outlines ends with an empty area.
			m_Area = RectangleF.Empty;
			bool isFirst = true;
			foreach (Outline o in m_Outlines)
			{
				if (isFirst)
				{
					// The first area is taken as is rather than unioned with Empty, because Union
					// with an empty rectangle at the origin would stretch the result to (0,0): a
					// rectangle at (10,10) sized 5x5 would become (0,0) sized 15x15.
					m_Area = o.TheArea;
					isFirst = false;
				}
				else
				{
					m_Area = RectangleF.Union(o.TheArea, m_Area);
				}
			}
		}

		//----------------------------------------------------------------------
		public List<PointF> GetOutlinePoints()
		{
			// Every outline appends its points to the same list in outline order.
			List<PointF> points = new List<PointF>();
			foreach (Outline o in m_Outlines)
				o.GetOutlinePoints(ref points);
			return points;
		}

		//----------------------------------------------------------------------
		public void LoadXML(string FileName)
		{
			// The XMLData object is created once and reused by later loads and by UpdateXML.
			if (m_XMLData == null)
				m_XMLData = new XMLData();
			m_XMLData.LoadXml(FileName);

			m_CharCode		= m_XMLData.Read("Document/Source/Char/Code", 0);
			m_CharAscii		= m_XMLData.Read("Document/Source/Char/Ascii", "");
			m_FontName		= m_XMLData.Read("Document/Source/Font/Name", "");
			m_FontHeight	= m_XMLData.Read("Document/Source/Font/Height", 0);
			m_XMLData.Read("Document/Source/Version", 0);

			// Read Outlines and Fill information 
			int IOutlinesCount = m_XMLData.Read("Document/Source/Outline/ShapesNr", 0);
			for (int i = 0; i < IOutlinesCount; i++)
			{
				// Read outline data
				Outline o = new Outline();
				StringBuilder Sh = new StringBuilder("Document/Source/Outline/Sh");
				Sh.Append(i.ToString());
				string IOutlineString = m_XMLData.Read(Sh.ToString(), "");
				o.ReadData(ref IOutlineString);
				// Outlines are appended to the existing list, not replacing it; FreeData is what
				// empties it.
				m_Outlines.Add(o);
			}
			
			// Read fill: cuts
			StringBuilder SECuts = new StringBuilder("Document/Fill/Cuts");
			string CutsString = m_XMLData.Read(SECuts.ToString(), "");
			List<Segment> Cuts = new List<Segment>();			
			// A missing element falls back to "", which yields an empty segment list.
			ReadSegmentData(ref CutsString, ref Cuts);
			m_Fill.TheCuts = Cuts;

			// Read fill: slants
			StringBuilder SESlants = new StringBuilder("Document/Fill/Slants");
			string SlantsString = m_XMLData.Read(SESlants.ToString(), "");
			List<Segment> Slants = new List<Segment>();			
			ReadSegmentData(ref SlantsString, ref Slants);
			m_Fill.TheSlants = Slants;
			
			StringBuilder SEFillEntryPoint = new StringBuilder("Document/SxDx/Fill/EntryPt");
			string FillEntryPointString = m_XMLData.Read(SEFillEntryPoint.ToString(), "");	
			// The entry and exit points are written in place into TheIO; the read helpers change
			// nothing and return false unless TheIO has exactly two slots.
			ReadSxEntryPointData(ref FillEntryPointString, m_Fill.TheIO);

			StringBuilder SEFillExitPoint = new StringBuilder("Document/SxDx/Fill/ExitPt");
			string FillExitPointString = m_XMLData.Read(SEFillExitPoint.ToString(), "");
			ReadSxExitPointData(ref FillExitPointString, m_Fill.TheIO);

			// Read columns information
			for (int i = 0; i < IOutlinesCount; i++)
			{
				// Selection is reset to the first column; this runs on every iteration but has the
				// same effect each time.
				m_ColumnsList.TheIndex = 0;
				// Read CutPoints
				Column cColumn = new Column();
				// Column i is stored under the same index as outline i, so column data pairs with
				// its outline by position, for example Document/Column/Sh1/CutPoints.
				StringBuilder ESh = new StringBuilder("Document/Column/Sh");
				ESh.Append(i.ToString());

				StringBuilder ECutP = new StringBuilder(ESh.ToString());
				ECutP.Append("/");
				ECutP.Append("CutPoints");
				string CutPointsString = m_XMLData.Read(ECutP.ToString(), "");	
				List<CutPoint> CutPoints = new List<CutPoint>();			
				ReadCutPointsData(ref CutPointsString, ref CutPoints);
				cColumn.TheCutPoints = CutPoints;
				
				// Read slants
				StringBuilder EColSlants = new StringBuilder(ESh.ToString());
				EColSlants.Append("/");
				EColSlants.Append("Slants");
				string ColSlantsString = m_XMLData.Read(EColSlants.ToString(), "");	
				List<Segment> ColSlants = new List<Segment>();			
				ReadSegmentData(ref ColSlantsString, ref ColSlants);
				cColumn.TheSlants = ColSlants;
				m_ColumnsList.TheColumns.Add(cColumn);
			}

			// Column entry and exit points are read only when the document has at least one
			// outline.
			if (IOutlinesCount > 0)
			{
				// Read entry point
				StringBuilder SE = new StringBuilder("Document/SxDx/Column");
				StringBuilder SEEntryP = new StringBuilder(SE.ToString());
				SEEntryP.Append("/");
				SEEntryP.Append("EntryPt");
				string EntryPointString = m_XMLData.Read(SEEntryP.ToString(), "");		
				ReadSxEntryPointData(ref EntryPointString, m_ColumnsList.TheIOPoints);			

				// Read Exit point
				StringBuilder SEExitP = new StringBuilder(SE.ToString());
				SEExitP.Append("/");
				SEExitP.Append("ExitPt");
				string ExitPointString = m_XMLData.Read(SEExitP.ToString(), "");		
				ReadSxExitPointData(ref ExitPointString, m_ColumnsList.TheIOPoints);
			}
			// The area now covers every loaded outline.
			UpdateArea();
		}

		//----------------------------------------------------------------------
		public void UpdateXML()
		{
			// Without a prior LoadXML there is no XML to update, so the call returns silently.
			if (m_XMLData == null)
				return;

			StringBuilder SECuts = new StringBuilder("Document/Fill/Cuts");
			StringBuilder SBCuts = new StringBuilder();
			List<Segment> Cuts = m_Fill.TheCuts;			
			WriteSegmentData(ref SBCuts, ref Cuts);
			m_XMLData.Write(SECuts.ToString(), SBCuts.ToString());

			StringBuilder SESlants = new StringBuilder("Document/Fill/Slants");
			StringBuilder SBSlants = new StringBuilder();
			List<Segment> Slants = m_Fill.TheSlants;			
			WriteSegmentData(ref SBSlants, ref Slants);
			m_XMLData.Write(SESlants.ToString(), SBSlants.ToString());

			StringBuilder SEEntryP = new StringBuilder("Document/SxDx/Fill/EntryPt");
			StringBuilder SBEntryP = new StringBuilder();
			// If the entry point holds the marker value, the write helper appends nothing and an
			// empty string is stored.
			WriteSxEntryPointData(ref SBEntryP, m_Fill.TheIO);			
			m_XMLData.Write(SEEntryP.ToString(), SBEntryP.ToString());

			StringBuilder SEExitP = new StringBuilder("Document/SxDx/Fill/ExitPt");
			StringBuilder SBExitP = new StringBuilder();
			WriteSxExitPointData(ref SBExitP, m_Fill.TheIO);			
			m_XMLData.Write(SEExitP.ToString(), SBExitP.ToString());		

			int ishape = 0;
			// ishape numbers columns in list order, matching the Sh index LoadXML reads them back
			// from.
			foreach (Column c in m_ColumnsList.TheColumns)
			{
				StringBuilder Sh = new StringBuilder("Document/Column/Sh");
				Sh.Append(ishape.ToString());

				// Write Cut Points
				StringBuilder ECP = new StringBuilder(Sh.ToString());
				ECP.Append("/");
				ECP.Append("CutPoints");
				StringBuilder SBCP = new StringBuilder();
				List<CutPoint> CPs = c.TheCutPoints;
				WriteCutPointsData(ref SBCP, ref CPs);
				m_XMLData.Write(ECP.ToString(), SBCP.ToString());

				//Write slants
				StringBuilder ESC = new StringBuilder(Sh.ToString());
				ESC.Append("/");
				ESC.Append("Slants");
				StringBuilder SBSC = new StringBuilder();
				List<Segment> Segs = c.TheSlants;
				WriteSegmentData(ref SBSC, ref Segs);
				m_XMLData.Write(ESC.ToString(), SBSC.ToString());
				ishape++;
			}
			
			// Write entry point
			StringBuilder SE = new StringBuilder("Document/SxDx/Column");
			StringBuilder SEEP = new StringBuilder(SE.ToString());
			SEEP.Append("/");
			SEEP.Append("EntryPt");
			StringBuilder SBEP = new StringBuilder();
			WriteSxEntryPointData(ref SBEP, m_ColumnsList.TheIOPoints);			
			m_XMLData.Write(SEEP.ToString(), SBEP.ToString());

			// Write Exit point
			StringBuilder SEEPE = new StringBuilder(SE.ToString());
			SEEPE.Append("/");
			SEEPE.Append("ExitPt");
			StringBuilder SBEPE = new StringBuilder();
			WriteSxExitPointData(ref SBEPE, m_ColumnsList.TheIOPoints);
			m_XMLData.Write(SEEPE.ToString(), SBEPE.ToString());

			// Save runs once, after every fill and column value has been written.
			m_XMLData.Save();
		}

		//----------------------------------------------------------------------
		public void FreeData()
		{
			// Loaded content is cleared and m_XMLData dropped, so UpdateXML does nothing until the
			// next LoadXML; the type mode and culture are kept.
			m_Area = RectangleF.Empty;
			m_CharAscii = null;
			m_FontHeight = 0;
			m_FontName = null;
			m_Outlines.Clear();
			m_Fill.Clear();
			m_ColumnsList.Clear();
			m_XMLData  = null;
		}

		//----------------------------------------------------------------------
		public bool ReadSxEntryPointData(ref string Desc, List<PointF> IOList)
		{
			// The list must already have two slots; this method fills only index 0, the entry
			// point.
			if (IOList.Count != 2)
				return false;			
			// An empty string leaves IOList[0] as it was.
			if (Desc.Length > 0)
			{
				String[] Separators = {"\t"};
				char[] SeparatorsChar = Separators[0].ToCharArray();
				string[] SxEntryPointsStrings = null;
				// At most two parts are produced, so "3.5\t7" gives x 3.5 and y 7; a third
				// tab-separated field stays in the second part and float.Parse then throws, which
				// nothing here catches.
				SxEntryPointsStrings = Desc.ToString().Split(SeparatorsChar, 2);
				// Text with no tab stores the marker value, meaning the entry point is unset.
				if (SxEntryPointsStrings.Length == 2)
				{
					float x = float.Parse(SxEntryPointsStrings[0], CultureInfo.InvariantCulture);
					float y = float.Parse(SxEntryPointsStrings[1], CultureInfo.InvariantCulture);
					IOList[0] = new PointF(x, y);
				}
				else
					IOList[0] = new PointF(9.223372e+18f, 9.223372e+18f);
			}
			return true;
		}

		//----------------------------------------------------------------------
		public bool WriteSxEntryPointData(ref StringBuilder Desc, List<PointF> IOList)
		{
			// An unset entry point appends nothing and returns false.
			if (IOList[0].X == 9.223372e+18f)
				return false;
			CultureInfo ic = CultureInfo.InvariantCulture;
			// Two fixed decimals in invariant culture: 3.5 and 7 become "3.50\t7.00".
			string x = IOList[0].X.ToString("F2", ic); 
			string y = IOList[0].Y.ToString("F2", ic);
			Desc.AppendFormat("{0}\t{1}", x, y);
			return true;
		}

		//----------------------------------------------------------------------
		public bool ReadSxExitPointData(ref string Desc, List<PointF> IOList)
		{
			if (IOList.Count != 2)
				return false;
			// Unlike the entry reader, an empty string here also sets the exit point to the marker
			// value.
			if (Desc.Length > 0)
			{
				String[] Separators = {"\t"};
				char[] SeparatorsChar = Separators[0].ToCharArray();
				string[] SxExitPointsStrings = null;
				SxExitPointsStrings = Desc.ToString().Split(SeparatorsChar, 2);
				if (SxExitPointsStrings.Length == 2)
				{
					float x = float.Parse(SxExitPointsStrings[0], CultureInfo.InvariantCulture);
					float y = float.Parse(SxExitPointsStrings[1], CultureInfo.InvariantCulture);
					IOList[1] = new PointF(x, y);
				}
				else
					IOList[1] = new PointF(9.223372e+18f, 9.223372e+18f);
			}
			else
			{
				IOList[1] = new PointF(9.223372e+18f, 9.223372e+18f);
			}
			return true;
		}

		//----------------------------------------------------------------------
		public bool WriteSxExitPointData(ref StringBuilder Desc, List<PointF> IOList)
		{
			// An unset exit point appends nothing and returns false.
			if (IOList[1].X == 9.223372e+18f)
				return false;
			CultureInfo ic = CultureInfo.InvariantCulture;
			string x = IOList[1].X.ToString("F2", ic); 
			string y = IOList[1].Y.ToString("F2", ic);
			Desc.AppendFormat("{0}\t{1}", x, y);
			return true;
		}

		//----------------------------------------------------------------------
		public bool ReadSegmentData(ref string Desc, ref List<Segment> Segments)
		{
			// Dropping carriage returns lets both "\r\n" and "\n" line endings split into clean
			// lines.
			StringBuilder SBDesc = new StringBuilder(Desc);
			SBDesc.Replace("\r", "");

			String[] Separators = {"\n"};
			char[] SeparatorsChar = Separators[0].ToCharArray();
			string[] SegsToken = null;
			// Every line becomes its own token, so all segments are read.
			SegsToken = SBDesc.ToString().Split(SeparatorsChar);


			foreach (string CSeg in SegsToken)
			{
				// Empty tokens, such as the one before the leading newline that WriteSegmentData
				// emits, are skipped.
				if (CSeg.Length > 0)
				{
					String[] Parameters = {"\t"};
					char[] ParametersChar = Parameters[0].ToCharArray();
					string[] Params = null;
					Params = CSeg.Split(ParametersChar, 4);

					// Lines with fewer than four fields are skipped silently; values are parsed as
					// double and then narrowed to float.
					if (Params.Length == 4)
					{
						double x1 = double.Parse(Params[0], CultureInfo.InvariantCulture);
						double y1 = double.Parse(Params[1], CultureInfo.InvariantCulture);
						double x2 = double.Parse(Params[2], CultureInfo.InvariantCulture);
						double y2 = double.Parse(Params[3], CultureInfo.InvariantCulture);
						PointF P1 = new PointF((float)x1, (float)y1);
						PointF P2 = new PointF((float)x2, (float)y2);
						Segment cSeg = new Segment(P1, P2);
						Segments.Add(cSeg);
					}
				}
			}
			return true;
		}

		//----------------------------------------------------------------------
		public bool WriteSegmentData(ref StringBuilder Desc, ref List<Segment> Segments)
		{
			CultureInfo ic = CultureInfo.InvariantCulture;
			foreach (Segment cSeg in Segments)
			{
				string x1 = cSeg.m_P1.X.ToString("F2", ic); 
				string y1 = cSeg.m_P1.Y.ToString("F2", ic);
				string x2 = cSeg.m_P2.X.ToString("F2", ic); 
				string y2 = cSeg.m_P2.Y.ToString("F2", ic);
				// Each segment is preceded by a newline, so the text starts with one; a segment
				// from (1,2) to (3.5,4) adds Environment.NewLine followed by
				// "1.00\t2.00\t3.50\t4.00".
				Desc.AppendFormat("{0}{1}\t{2}\t{3}\t{4}", Environment.NewLine, x1, y1, x2, y2);
			}
			return true;
		}

		//----------------------------------------------------------------------
		public bool ReadCutPointsData(ref string Desc, ref List<CutPoint> CutPoints)
		{		
			// Same line handling as ReadSegmentData, but each line holds one x and y pair.
			StringBuilder SBDesc = new StringBuilder(Desc);
			SBDesc.Replace("\r", "");

			String[] Separators = {"\n"};
			char[] SeparatorsChar = Separators[0].ToCharArray();
			string[] CPTToken = null;
			// Every line becomes its own token, so all cut points are read.
			CPTToken = SBDesc.ToString().Split(SeparatorsChar);

			foreach (string CCutPoint in CPTToken)
			{
				if (CCutPoint.Length > 0)
				{
					String[] Parameters = {"\t"};
					char[] ParametersChar = Parameters[0].ToCharArray();
					string[] Params = null;
					Params = CCutPoint.Split(ParametersChar, 2);

					// Lines without a tab are skipped; a line with extra tabs leaves them in the y
					// text and the parse throws.
					if (Params.Length == 2)
					{
						double x = double.Parse(Params[0], CultureInfo.InvariantCulture);
						double y = double.Parse(Params[1], CultureInfo.InvariantCulture);
						CutPoint cCutPoint = new CutPoint((float)x, (float)y);
						CutPoints.Add(cCutPoint);
					}
				}
			}
			return true;
		}

		//----------------------------------------------------------------------
		public bool WriteCutPointsData(ref StringBuilder Desc, ref List<CutPoint> CutPoints)
		{
			CultureInfo ic = CultureInfo.InvariantCulture;
			foreach (CutPoint cCutPoint in CutPoints)
			{
				string x1 = cCutPoint.X.ToString("F2", ic); 
				string y1 = cCutPoint.Y.ToString("F2", ic);
				// Each cut point adds a newline followed by "x\ty", so 3.5 and 7 add "3.50\t7.00"
				// after the newline.
				Desc.AppendFormat("{0}{1}\t{2}", Environment.NewLine, x1, y1);
			}
			return true;
		}
		
		//----------------------------------------------------------------------
		public bool CheckData(bool Correct)
		{
			// With Correct false, returns false at the first slant crossing any cut and changes
			// nothing; with Correct true, removes every slant that crosses any cut and returns
			// true.
			foreach (Segment CutSeg in m_Fill.TheCuts)
			{
				// A copy of the slants is iterated so that removing from TheSlants inside the loop
				// does not break the enumeration.
				foreach (Segment SlantSeg in new List<Segment>(m_Fill.TheSlants))
				{
					if (CutSeg.Intersect(SlantSeg))
					{
						if (Correct)
							m_Fill.TheSlants.Remove(SlantSeg);
						else
							return false;
					}
				}
			}
			return true;
		}

		//----------------------------------------------------------------------
		public string GetResourceString(int OffsetValue)
		{
			string Desc = "";
			try 
			{
				// The key is the language base plus the offset: French (300) with offset 12 looks
				// up "_312". GetString returns null for a missing key instead of throwing.
				int ItemValue = OffsetValue + m_BaseLanguage;
				string ItemName = "_" + ItemValue.ToString();
				Desc = PolygonSplitter.Properties.Resources.ResourceManager.GetString(ItemName);			
			}
			catch(Exception e)
			{	
				// report to debug window			
				Desc = "";
				Debug.Print("GetResourceString " + e.Message.ToString());
			}
			return Desc;
		}

		//----------------------------------------------------------------------
		private string GetRegistryLanguage(RegistryKey LanguageRegistryKey)
		{
			string Desc = "";
			try 
			{
				// OpenSubKey returns null when the subkey does not exist; the next call then
				// throws, and the catch below leaves the result as "".
				RegistryKey KeyRead = LanguageRegistryKey.OpenSubKey(subKeyBellario);
				if (KeyRead.GetValue("Language") != null)
				{
					// The value is turned into text with ToString, whatever type it is stored as.
					Desc = KeyRead.GetValue("Language").ToString();
				}			
				KeyRead.Close();
			}
			catch(Exception e)
			{	
				// report to debug window			
				Debug.Print("GetRegistryLanguage: " + e.Message.ToString());
			}
			return Desc;
		}

		//----------------------------------------------------------------------
		private void SetUICulture(string culture)
		{
			try
			{
				// An unknown culture name throws; the catch shows a message box and the thread
				// culture stays unchanged, while m_Culture still holds the requested name.
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
			}
			catch
			{
				MessageBox.Show("Locale '" + culture + "' isn’t supported", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
