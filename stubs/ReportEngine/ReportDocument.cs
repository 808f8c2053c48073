// Stand-in for ReportEngine, a third-party report-printing library that no package registry serves.
// Written from its callers (025_M3PrintForms ReportMaker/PrintForm, 023_CataloguePrint CatalogueReportMaker/
// CatalogueForm): only the members they call. ReportDocument lays the sections a report maker builds onto
// pages, counts them, prints them through PrintDocument and writes one bitmap per page.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;

namespace ReportEngine
{
	/// <summary>Builds the content of a report document (called each time the document is laid out).</summary>
	public interface IReportMaker
	{
		void MakeDocument(ReportDocument reportDocument);
	}

	public class ReportDocument : PrintDocument
	{
		public IReportMaker ReportMaker;
		public GraphicsUnit DocumentUnit = GraphicsUnit.Millimeter;
		public bool CountPages;
		public bool ForPreview;
		public bool printToBmpFile;
		public string bmpFilePath = string.Empty;
		public int bmpFileResolution = 300;
		public Pen ThinPen = new Pen(Color.Black, 0.1f);

		internal LinearContainer Body;
		internal string[] Header;
		internal bool HeaderLine;
		private List<List<Placed>> pages = new List<List<Placed>>();
		private float contentHeight;
		private int printedPage;

		/// <summary>Document units per inch of the document drawn or laid out last: the world unit of its pages and fonts.</summary>
		internal static float WorldPerInch = 25.4f;

		public int TotalPages { get { return pages.Count; } }

		/// <summary>Height of all content as one flow: full pages plus the part used on the last one.</summary>
		public float ContentHeight { get { return contentHeight; } }

		internal float ToUnits(float hundredthsOfInch)
		{
			return hundredthsOfInch / 100f * UnitsPerInch(DocumentUnit);
		}

		internal static float UnitsPerInch(GraphicsUnit unit)
		{
			switch (unit)
			{
				case GraphicsUnit.Millimeter: return 25.4f;
				case GraphicsUnit.Inch: return 1f;
				case GraphicsUnit.Point: return 72f;
				case GraphicsUnit.Document: return 300f;
				default: return 100f;
			}
		}

		/// <summary>The paper, turned for landscape, in hundredths of an inch (Mono's PageSettings.Bounds leaves the margins out).</summary>
		internal Rectangle PaperBounds
		{
			get
			{
				PaperSize p = DefaultPageSettings.PaperSize;
				return DefaultPageSettings.Landscape ? new Rectangle(0, 0, p.Height, p.Width) : new Rectangle(0, 0, p.Width, p.Height);
			}
		}

		internal float HeaderHeight { get { return Header == null ? 0 : ToUnits(39); } }

		/// <summary>
		/// Makes the world unit the document unit, through a scale over a page unit of unitsPerInch: libgdiplus draws
		/// no DrawString into a rectangle unless the page unit is the surface's own (pixels of a bitmap, 1/100 inch
		/// of a preview page, points of a print job, whose pages share one Graphics).
		/// </summary>
		internal void Prepare(Graphics g, GraphicsUnit unit, float unitsPerInch)
		{
			WorldPerInch = UnitsPerInch(DocumentUnit);
			g.PageUnit = unit;
			g.ResetTransform();
			g.ScaleTransform(unitsPerInch / WorldPerInch, unitsPerInch / WorldPerInch);
		}

		/// <summary>Asks the report maker for the content and lays it out onto pages.</summary>
		public void Layout()
		{
			Body = new LinearContainer(Direction.Down);
			Header = null;
			HeaderLine = false;
			if (ReportMaker != null)
			{
				ReportMaker.MakeDocument(this);
			}
			Rectangle bounds = PaperBounds;
			Margins m = DefaultPageSettings.Margins;
			float width = ToUnits(bounds.Width - m.Left - m.Right);
			float height = ToUnits(bounds.Height - m.Top - m.Bottom) - HeaderHeight;
			using (Bitmap bmp = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				Prepare(g, GraphicsUnit.Pixel, g.DpiX);
				pages = Paginator.Paginate(g, Body, width, height, out contentHeight);
			}
		}

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			base.OnBeginPrint(e);
			Layout();
			printedPage = 0;
		}

		/// <summary>Mono's preview sizes its pages from PaperSize alone: a preview page gets the paper turned for landscape.</summary>
		protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
		{
			base.OnQueryPageSettings(e);
			if (PrintController.IsPreview && e.PageSettings.Landscape)
			{
				e.PageSettings.PaperSize = new PaperSize(e.PageSettings.PaperSize.PaperName, PaperBounds.Width, PaperBounds.Height);
				e.PageSettings.Landscape = false;
			}
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);
			if (pages.Count > 0)
			{
				if (PrintController.IsPreview)
				{
					Prepare(e.Graphics, GraphicsUnit.Display, 100);
				}
				else
				{
					Prepare(e.Graphics, GraphicsUnit.Point, 72);
				}
				DrawPage(e.Graphics, printedPage);
			}
			printedPage++;
			e.HasMorePages = printedPage < pages.Count;
		}

		/// <summary>Draws one page; the graphics' world unit is the document unit (Prepare), origin at the paper corner.</summary>
		internal void DrawPage(Graphics g, int index)
		{
			Margins m = DefaultPageSettings.Margins;
			float left = ToUnits(m.Left), top = ToUnits(m.Top);
			float width = ToUnits(PaperBounds.Width - m.Left - m.Right);
			if (Header != null)
			{
				float h = HeaderHeight;
				StringAlignment[] aligns = { StringAlignment.Near, StringAlignment.Center, StringAlignment.Far };
				for (int i = 0; i < 3; i++)
				{
					string text = Header[i].Replace("%tp", pages.Count.ToString()).Replace("%p", (index + 1).ToString());
					using (StringFormat sf = new StringFormat { Alignment = aligns[i], LineAlignment = StringAlignment.Center })
					{
						TextStyle.PageHeader.Draw(g, text, new RectangleF(left, top, width, h * 0.8f), sf);
					}
				}
				if (HeaderLine)
				{
					g.DrawLine(ThinPen, left, top + h * 0.85f, left + width, top + h * 0.85f);
				}
				top += h;
			}
			foreach (Placed p in pages[index])
			{
				RectangleF r = p.Bounds;
				r.Offset(left, top);
				if (p.Section is SectionTable)
				{
					((SectionTable)p.Section).DrawRows(g, r, p.FirstRow, p.RowCount);
				}
				else
				{
					p.Section.Draw(g, r);
				}
			}
		}

		/// <summary>
		/// Writes every page to a bitmap at bmpFileResolution dpi: bmpFilePath itself for a single page,
		/// "name-pageN.ext" beside it for several.
		/// </summary>
		public void SaveBitmaps()
		{
			Layout();
			Rectangle bounds = PaperBounds;
			int dpi = bmpFileResolution > 0 ? bmpFileResolution : 300;
			for (int i = 0; i < pages.Count; i++)
			{
				using (Bitmap bmp = new Bitmap((int)(bounds.Width / 100f * dpi), (int)(bounds.Height / 100f * dpi)))
				{
					bmp.SetResolution(dpi, dpi);
					using (Graphics g = Graphics.FromImage(bmp))
					{
						g.Clear(Color.White);
						Prepare(g, GraphicsUnit.Pixel, dpi);
						DrawPage(g, i);
					}
					bmp.Save(PageFilePath(bmpFilePath, i + 1, pages.Count), ImageFormat.Bmp);
				}
			}
		}

		public static string PageFilePath(string path, int page, int totalPages)
		{
			if (totalPages <= 1)
			{
				return path;
			}
			return Path.Combine(Path.GetDirectoryName(path),
				Path.GetFileNameWithoutExtension(path) + "-page" + page + Path.GetExtension(path));
		}
	}

	/// <summary>Runs a document: a measuring pass, a preview or a print.</summary>
	public class PrintLogic
	{
		public ReportDocument document;

		/// <summary>Lays the document out without output; returns the height of its content in document units.</summary>
		public float TestPrint(object sender, EventArgs e)
		{
			document.Layout();
			return document.ContentHeight;
		}

		public void Preview(object sender, EventArgs e)
		{
			// Mono's preview leaves its preview controller on the document, which a later Print would print into.
			PrintController controller = document.PrintController;
			using (System.Windows.Forms.PrintPreviewDialog dialog = new System.Windows.Forms.PrintPreviewDialog())
			{
				dialog.Document = document;
				dialog.ShowDialog();
			}
			document.PrintController = controller;
		}

		/// <summary>Prints to the selected printer, or to page bitmaps when printToBmpFile is set.</summary>
		public void Print(object sender, EventArgs e)
		{
			if (document.printToBmpFile)
			{
				document.SaveBitmaps();
			}
			else
			{
				document.Print();
			}
		}
	}
}
