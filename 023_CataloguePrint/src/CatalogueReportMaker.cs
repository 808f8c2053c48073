/*
 * Builds a printed catalogue report from an XML description, driving a ReportBuilder against a
 * ReportDocument measured in millimetres. MakeDocument prepares the document and builder, then
 * ProcessParameters reloads the XML from catalogueReportPath. Each /report/datasource child
 * becomes a string-typed DataTable. The /report/layout children are then walked in order: headers,
 * and containers that recurse into tables, text boxes and catalogue images. Tables find their rows
 * by datasource name, so every data source must be parsed before the layout. Catalogue images are
 * placed only when firstPass is false, and an image larger than the printable area is cut into
 * tiles, one page each.
 */
using System.Collections.Generic;
using System.Data;
using Drawing = System.Drawing;
using System.Globalization;
using System.IO;
using R = CataloguePrint.Properties.Resources;
using ReportEngine;
using System.Xml;

namespace CataloguePrint {
    /// <summary>
    /// One image to place, with the size in millimetres of the box it is drawn into; the image is
    /// stretched to that box, not scaled to keep its shape.
    /// </summary>
    public class BitmapInfo {
		public Drawing.Bitmap bmp;
		public float width;
		public float height;
	}

	/// <summary>
	/// A parsed data source: the name that a columns element's datasource attribute is matched
	/// against, its active flag, and a table whose columns are all strings.
	/// </summary>
	public class DataTableInfo
	{
		public string name;
		public bool active;
		public DataTable dt;
	}

	/// <summary>
	/// Title text picked for the current culture, plus the margins applied to the title's own text
	/// section.
	/// </summary>
	public class TableTitleInfo {
		public string title;
		public int fontsize;
		public int marginTop;
		public int marginLeft;
		public int marginBottom;
		public int marginRight;
	}

	public class CatalogueReportMaker : IReportMaker
	{
		private ReportBuilder builder;
		private ReportDocument document;

		private List<BitmapInfo> bitmaps = new List<BitmapInfo>();
		/// <summary>
		/// Filled in XML order; lookups by name take the first match, so duplicate names leave
		/// later tables unreachable.
		/// </summary>
		private List<DataTableInfo> dataTables = new List<DataTableInfo>();
		/// <summary>
		/// Image size in millimetres read from the catalogue XML; kept between calls and not reset
		/// by ProcessParameters.
		/// </summary>
		private float bmpWidth_mm, bmpHeight_mm;
		/// <summary>
		/// Becomes true once any table has produced columns, and decides whether an oversized
		/// catalogue image first gets a page break.
		/// </summary>
		private bool tablePrinted;

		XmlDocument xmlDoc = new XmlDocument();
		
		/// <summary>
		/// While true, catalogue elements are skipped, so the layout is built without images.
		/// </summary>
		public bool firstPass = true;
		/// <summary>
		/// Set by the caller and compared with the catalogue image size to decide on a page break
		/// before the image.
		/// </summary>
		public float availableHeight;
		public float availableWidth;

		public string catalogueReportPath;
		/// <summary>
		/// Element name matched when choosing table and column titles, so a title is written as a
		/// child element named after the culture string.
		/// </summary>
		public string culture;
		/// <summary>
		/// Numbers in the XML are parsed with '.' as the decimal point whatever the machine culture
		/// is.
		/// </summary>
		private CultureInfo usCulture = new CultureInfo("en-US", true);

		public Drawing.Bitmap printedImage;
		public FileStream fileImage;


		/// <summary>
		/// Resets the per-build state and reloads the XML on every call. A missing
		/// /report/datasource or /report/layout element gives a null node and an exception.
		/// </summary>
		public void ProcessParameters()
		{
			bitmaps.Clear();
			dataTables.Clear();
			// Tables get no grid unless a border element set to full assigns a pen.
			builder.DefaultTablePen = null;
			tablePrinted = false;

			xmlDoc.Load(catalogueReportPath);

			XmlNode datasource = xmlDoc.SelectSingleNode("/report/datasource");
			XmlNodeList sources = datasource.ChildNodes;
			foreach (XmlNode source in sources)
			{
				ProcessDataSource(source);
			}

			XmlNode layout = xmlDoc.SelectSingleNode("/report/layout");
			XmlNodeList boxes = layout.ChildNodes;
			// Element names other than header, footer and container are ignored, and so are
			// comment nodes.
			foreach (XmlNode box in boxes)
			{
				string name = box.Name;
				if (name.Equals("header"))
				{
					ProcessHeader(box);
				}
				else if (name.Equals("footer"))
				{
					ProcessFooter(box);
				}
				else if (name.Equals("container"))
				{
					ProcessContainer(box);
				}
			}
		}

		/// <summary>
		/// The first child defines the columns through name and type attributes, and every later
		/// child is a row whose cells match the columns by position. There must be at least one
		/// child, and a row with more cells than there are column definitions runs past typeList.
		/// </summary>
		public void ProcessDataSource(XmlNode Source)
		{
			DataTableInfo tableInfo = new DataTableInfo();
			tableInfo.name = Source.Attributes.GetNamedItem("name").Value;
			tableInfo.active = Source.Attributes.GetNamedItem("active").Value.Equals("true");
			tableInfo.dt = new DataTable(tableInfo.name);

			XmlNodeList records = Source.ChildNodes;
			int maxRec = records.Count;
			List<string> typeList = new List<string>();

			XmlNode rec = records.Item(0);
			XmlNodeList cols = rec.ChildNodes;
			foreach (XmlNode col in cols)
			{
				XmlAttribute attrib = (XmlAttribute)col.Attributes.GetNamedItem("name");
				string name = attrib.Value;
				XmlAttribute attrib2 = (XmlAttribute)col.Attributes.GetNamedItem("type");
				string type = attrib2.Value;
				typeList.Add(type);

				tableInfo.dt.Columns.Add(name, typeof(string));
			}			    
			for(int a = 1; a < maxRec; a++)
			{
				XmlNode data = records.Item(a);
				XmlNodeList row = data.ChildNodes;
				int maxCol = row.Count;
				System.Array rowValues = System.Array.CreateInstance(typeof(string), maxCol);

				for(int b = 0; b < maxCol; b++)
				{
					XmlNode col = row.Item(b);
					string value = col.InnerText;
					// Float cells are parsed as en-US and written back in the current culture,
					// e.g. "3.5" becomes "3,5" where the decimal mark is a comma. Text that fails
					// to parse is kept as it is.
					if (typeList[b].Equals("float"))
					{
						float test = 0.0f;
						// NumberStyles.Any also accepts group separators and currency symbols, so
						// "1,234.5" parses to 1234.5.
						if (float.TryParse(value, NumberStyles.Any, usCulture, out test))
							value = test.ToString();
					}
					rowValues.SetValue(value, b);
				}
				// The string[] created above converts to object[] through array covariance.
				tableInfo.dt.Rows.Add((object[])rowValues);
			}
			dataTables.Add(tableInfo);
		}

		/// <summary>
		/// Only runs when active is exactly "true". A pagenum box puts the page-number pattern in
		/// its slot instead of text, and a later box for the same slot overwrites an earlier one.
		/// </summary>
		public void ProcessHeader(XmlNode header)
		{
			string active = header.Attributes.GetNamedItem("active").Value;
			if (!active.Equals("true"))
				return;

			XmlAttribute heightChr = (XmlAttribute)header.Attributes.GetNamedItem("height");
			// Throws if the height attribute is missing or not an integer.
			int height = System.Convert.ToInt32(heightChr.Value);
			string left = string.Empty, center = string.Empty, right = string.Empty;
			
			XmlNodeList boxes = header.ChildNodes;
			foreach (XmlNode box in boxes)
			{
				string n = box.Name;
				string t = box.Attributes.GetNamedItem("type").Value;
				if (n.Equals("left"))
				{
					if (t.Equals("text"))
						left = box.InnerText;
					else if (t.Equals("pagenum"))
						left = "%p / %tp";
				}
				else if (n.Equals("center"))
				{
					if (t.Equals("text"))
						center = box.InnerText;
					else if (t.Equals("pagenum"))
						center = "%p / %tp";
				}
				else if (n.Equals("right"))
				{
					if (t.Equals("text"))
						right = box.InnerText;
					else if (t.Equals("pagenum"))
						right = "%p / %tp";
				}
			}
			builder.AddPageHeader(left, center, right);
			builder.AddPageHeaderLine();
		}

		public void ProcessFooter(XmlNode footer)
		{
		}

		/// <summary>
		/// The vertical and horizontal directions open a layout sized to its content instead of the
		/// full page. Children are handled in document order, and nested containers recurse into
		/// nested layouts.
		/// </summary>
		public void ProcessContainer(XmlNode container)
		{
			XmlAttribute attrib = (XmlAttribute)container.Attributes.GetNamedItem("direction");
			string direction = attrib.Value;
			if (direction.Equals("vertical"))
			{
				builder.StartLinearLayout(Direction.Vertical);
				builder.CurrentContainer.UseFullWidth = false;
				builder.CurrentContainer.UseFullHeight = false;
			}
			else if (direction.Equals("horizontal"))
			{
				builder.StartLinearLayout(Direction.Horizontal);
				builder.CurrentContainer.UseFullWidth = false;
				builder.CurrentContainer.UseFullHeight = false;
			}

			XmlNodeList items = container.ChildNodes;
			foreach (XmlNode item in items)
			{
				string name = item.Name;
				if (name.Equals("table"))
				{
					ProcessTable(item);
				}
				else if (name.Equals("catalogue"))
				{
					if (!firstPass)
						ProcessCatalogue(item);
				}
				else if (name.Equals("textbox"))
				{
					ProcessText(item);
				}
				else if (name.Equals("container"))
				{
					ProcessContainer(item);
				}
			}
			builder.FinishLinearLayout();
		}

		/// <summary>
		/// Skipped when its datasource is inactive or unknown. Children apply in order: font sizes
		/// and margins act on builder.Table and CurrentSection as they stand at that moment, so the
		/// title must come before columns.
		/// </summary>
		public void ProcessTable(XmlNode table)
		{
			if (InactiveTable(table))
				return;

			bool externborder = false;
			TableTitleInfo titleInfo = new TableTitleInfo();

			XmlNodeList items = table.ChildNodes;
			foreach (XmlNode item in items)
			{
				string name = item.Name;
				if (name.Equals("title"))
				{
					GetTableTitle(item, ref titleInfo);
				}
				else if (name.Equals("columns"))
				{
					Section lastSection = builder.CurrentSection;
					ProcessColumns(item, titleInfo);
					// ProcessColumns adds a section only when it builds a table, so an unchanged
					// section means nothing was added and the remaining settings are skipped.
					if (builder.CurrentSection == lastSection)					// no valid columns
						break;
					tablePrinted = true;
				}
				else if (name.Equals("headerfontsize"))
				{
					int fontsize = System.Convert.ToInt32(item.InnerText);
					builder.Table.HeaderTextStyle.Size = fontsize;
				}
				else if (name.Equals("border"))
				{ 
					if(item.InnerText.Equals("full"))
						builder.DefaultTablePen = document.ThinPen;
					else if(item.InnerText.Equals("extern"))
					{
						externborder = true;
					}
				}
				else if (name.Equals("rowfontsize"))
				{
					int fontsize = System.Convert.ToInt32(item.InnerText);
					builder.Table.DetailRowTextStyle.Size = fontsize;
				}
				else if (name.Equals("margins"))
				{
					ProcessMargins(item);
				}
			}

			// tablePrinted covers the whole build, not just this table.
			if (tablePrinted)
			{
				if (externborder)
					builder.Table.OuterPens = document.ThinPen;
			}
		}

		/// <summary>
		/// The title is the text of the child element named after the culture, and stays empty if
		/// there is none. The margins element needs all four attributes. The info object passed in
		/// is filled and returned.
		/// </summary>
		public TableTitleInfo GetTableTitle(XmlNode box, ref TableTitleInfo info)
		{
			XmlNodeList lines = box.ChildNodes;
			info.title = "";
			foreach(XmlNode line in lines)
			{
				string name = line.Name;
				if (name.Equals(culture))
					info.title = line.InnerText;
				if(name.Equals("fontsize"))
					info.fontsize = System.Convert.ToInt32(line.InnerText);
				else if (name.Equals("margins"))
				{
					XmlAttribute attrib1 = (XmlAttribute)line.Attributes.GetNamedItem("top");
					info.marginTop = System.Convert.ToInt32(attrib1.Value);
					XmlAttribute attrib2 = (XmlAttribute)line.Attributes.GetNamedItem("left");
					info.marginLeft = System.Convert.ToInt32(attrib2.Value);
					XmlAttribute attrib3 = (XmlAttribute)line.Attributes.GetNamedItem("bottom");
					info.marginBottom = System.Convert.ToInt32(attrib3.Value);
					XmlAttribute attrib4 = (XmlAttribute)line.Attributes.GetNamedItem("right");
					info.marginRight = System.Convert.ToInt32(attrib4.Value);
				}
			}
			return info;
		}

		/// <summary>
		/// Applies to the builder's current section, which is the last table or text added. All
		/// four attributes must be present integers.
		/// </summary>
		public void ProcessMargins(XmlNode node)
		{
			XmlAttribute attrib1 = (XmlAttribute)node.Attributes.GetNamedItem("top");
			int mTop	 = System.Convert.ToInt32(attrib1.Value);
			XmlAttribute attrib2 = (XmlAttribute)node.Attributes.GetNamedItem("left");
			int mLeft = System.Convert.ToInt32(attrib2.Value);
			XmlAttribute attrib3 = (XmlAttribute)node.Attributes.GetNamedItem("bottom");
			int mBottom = System.Convert.ToInt32(attrib3.Value);
			XmlAttribute attrib4 = (XmlAttribute)node.Attributes.GetNamedItem("right");
			int mRight = System.Convert.ToInt32(attrib4.Value);

			builder.CurrentSection.MarginTop = mTop;
			builder.CurrentSection.MarginBottom = mBottom;
			builder.CurrentSection.MarginLeft = mLeft;
			builder.CurrentSection.MarginRight = mRight;
		}

		/// <summary>
		/// Sums the printable width from bounds in hundredths of an inch, e.g. 827 wide with
		/// margins of 100 each gives 627 * 0.254 ≈ 159.3 mm. Needs at least one parsed data source,
		/// because dataTables[0] is read before the name lookup.
		/// </summary>
		public void ProcessColumns(XmlNode columns, TableTitleInfo info)
		{
			// Get available width
			Drawing.Rectangle rect = PageBounds(document.DefaultPageSettings);
			Drawing.Printing.Margins margins = document.DefaultPageSettings.Margins;
			int w = rect.Width - (margins.Left + margins.Right);
			float totalWidth = (float)(w * 0.254);                     // 0.254 mm / 1/100 inch

			// Get source data
			XmlAttribute attrib = (XmlAttribute)columns.Attributes.GetNamedItem("datasource");
			bool active = false;
			DataView dv = dataTables[0].dt.DefaultView;
			for(int a = 0; a < dataTables.Count; a++)
			{
				if (dataTables[a].name.Equals(attrib.Value))
				{
					dv = dataTables[a].dt.DefaultView;
					active = dataTables[a].active;
					break;
				}
			}
			// An unmatched name leaves active false, so no table is built from the fallback view.
			if (dv.Count == 0 || !active)
				return;

			// The title becomes its own text section before the table, carrying the title margins.
			if (!string.IsNullOrEmpty(info.title))
			{
				builder.AddText(info.title);
				builder.CurrentSection.MarginTop = info.marginTop;
				builder.CurrentSection.MarginBottom = info.marginBottom;
				builder.CurrentSection.MarginLeft = info.marginLeft;
				builder.CurrentSection.MarginRight = info.marginRight;
			}

			builder.AddTable(dv, true);
			XmlNodeList cols = columns.ChildNodes;
			int maxCols = cols.Count;
			foreach (XmlNode col in cols)
			{
				string field = col.Attributes.GetNamedItem("name").Value;
				string width = col.Attributes.GetNamedItem("width").Value;
				string align = col.Attributes.GetNamedItem("align").Value;
				string type = col.Attributes.GetNamedItem("type").Value;

				// Convert values
				HorizontalAlignment colAlign = HorizontalAlignment.Left;				// default align
				if (align.Equals("left"))
					colAlign = HorizontalAlignment.Left;
				else if (align.Equals("center"))
					colAlign = HorizontalAlignment.Center;
				else if (align.Equals("right"))
					colAlign = HorizontalAlignment.Right;
				// Widths must be integers, in the same millimetres as totalWidth.
				int colWidth = System.Convert.ToInt32(width);

				// Only a single column is shrunk, e.g. a width of 200 against 159.3 mm becomes
				// 157.
				if (maxCols == 1 && colWidth > totalWidth)			// truncate column width
				{
					colWidth = (int)totalWidth - 2;
				}
				
				// Add Column
				string title = GetColumnTitle(col);
				bool allowRGB = type.Equals("rgb");
				builder.AddColumn(field, title, colWidth, false, false, colAlign, allowRGB);
			}
		}

		/// <summary>
		/// Returns the text of the first child named after the culture, or an empty string.
		/// </summary>
		public string GetColumnTitle(XmlNode node)
		{
			XmlNodeList titles = node.ChildNodes;
			foreach(XmlNode title in titles)
			{
				string name = title.Name;
				if (name.Equals(culture))
					return title.InnerText;
			}
			return string.Empty;
		}

		/// <summary>
		/// Reads the path and size from child elements and places nothing if the path is empty or
		/// either size is under 1 mm. A catalogue without a size element reuses the size read by
		/// the previous call.
		/// </summary>
		public void ProcessCatalogue(XmlNode catalogue)
		{
			string path = "";
			XmlNodeList bitmapdata = catalogue.ChildNodes;
			foreach (XmlNode data in bitmapdata)
			{
				string name = data.Name;
				if (name.Equals("BitmapPagePath"))
				{
					path = data.InnerText;
				}
				else if (name.Equals("BitmapWidth"))
				{
					string wText = data.InnerText;
					bmpWidth_mm = System.Convert.ToSingle(wText, usCulture);
				}
				else if (name.Equals("BitmapHeight"))
				{
					string hText = data.InnerText;
					bmpHeight_mm = System.Convert.ToSingle(hText, usCulture);
				}
			}

			if (path.Equals(""))
				return;
			if (bmpWidth_mm < 1 || bmpHeight_mm < 1)
				return;

			// A page break comes first only when a table was printed before the image.
			if (bmpHeight_mm > availableHeight || bmpWidth_mm > availableWidth)
			{
				if(tablePrinted)
					builder.AddPageBreak();
			}

			try
			{
				// The previous stream is released before a new one is opened, so each catalogue
				// keeps at most one image file open. The printed image is a copy of the bitmap read
				// from the stream, so releasing the stream later leaves earlier images intact.
				if (fileImage != null)
				{
					fileImage.Dispose();
					fileImage.Close();
					fileImage = null;
				}

				// FileShare.Delete lets the file be deleted or renamed while open. A file that
				// cannot be opened or read as an image adds nothing.
				fileImage = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Delete);
				using (Drawing.Bitmap streamImage = new System.Drawing.Bitmap(fileImage))
					printedImage = new System.Drawing.Bitmap(streamImage);
			}
			catch (System.Exception)
			{
				return;
			}
				// Cleared so only this catalogue's images are placed.
				bitmaps.Clear();
				float maxWidth = 0, maxHeight = 0;

				// Get available data ares
				GetArea(document, ref maxWidth, ref maxHeight);

				float w = bmpWidth_mm;
				float h = bmpHeight_mm;
				// An image that fits becomes one box at its stated size; otherwise it is cut into
				// tiles sized from the printable area.
				if (w < maxWidth && h < maxHeight)
				{
					BitmapInfo info = new BitmapInfo();
					info.bmp = printedImage;
					info.width = bmpWidth_mm;
					info.height = bmpHeight_mm;
					bitmaps.Add(info);
				}
				else
				{
					BuildBitmaps(printedImage, maxWidth, maxHeight);
				}


				// Each box is centred and top-aligned, and page breaks go between tiles but not
				// after the last one.
				int z = 1;
				foreach (BitmapInfo bmpInfo in bitmaps)
				{
					SectionBox box = new SectionBox();
					box.Width = bmpInfo.width;
					box.Height = bmpInfo.height;
					box.HorizontalAlignment = HorizontalAlignment.Center;
					box.VerticalAlignment = VerticalAlignment.Top;

					SectionImage bmp = new SectionImage(bmpInfo.bmp);
					bmp.PreserveAspectRatio = false;
					box.AddSection(bmp);
					builder.AddSection(box);

					if (z < bitmaps.Count)
						builder.AddPageBreak();
					z++;
				}
		}

		public void ProcessText(XmlNode box)
		{
			XmlNodeList lines = box.ChildNodes;
			foreach(XmlNode line in lines)
			{
				string name = line.Name;
				if (name.Equals("text"))
				{
					builder.AddText(line.InnerText);
				}
				else if (name.Equals("margins"))
				{
					ProcessMargins(line);
				}
			}
		}

		/// <summary>
		/// Tile counts are floor(size / area) + 1, e.g. 400 mm over 180 mm gives 3 columns. Pixel
		/// sizes use integer division and the last row and column take the remainder, e.g. 1000 px
		/// gives 333, 333 and 334. Each tile's printed size is its share of the full size, e.g.
		/// 334/1000 * 400 mm = 133.6 mm. Tiles are appended row by row, left to right.
		/// </summary>
		public void BuildBitmaps(Drawing.Bitmap bitmap, float w_mm, float h_mm)
		{
			// Calculate the number of available rows and columns
			int columns = (int)(bmpWidth_mm / w_mm + 1);
			int rows = (int)(bmpHeight_mm /h_mm + 1);
			int wPixel = bitmap.Width/columns;
			int hPixel = bitmap.Height/rows;

			int r = 1;
			for (int y = 0; y < bitmap.Height; r++)
			{
				int height;
				if(r < rows)
				{
					height = hPixel;
				}
				else
				{
					height = bitmap.Height - hPixel * (rows - 1);
				}
				int c = 1;
				for (int x = 0; x < bitmap.Width; c++)
				{
					int width;
					if (c < columns)
					{
						width = wPixel;
					}
					else
					{
						width = bitmap.Width - wPixel * (columns - 1);
					}

					Drawing.Rectangle rect = new Drawing.Rectangle(x, y, width, height);

					Drawing.Bitmap b2 = bitmap.Clone(rect, Drawing.Imaging.PixelFormat.Undefined);
					BitmapInfo info = new BitmapInfo();
					info.bmp = b2;
					float w2Ratio = (float)width / bitmap.Width;
					float h2Ratio = (float)height / bitmap.Height;
					info.width = bmpWidth_mm * w2Ratio;
					info.height = bmpHeight_mm * h2Ratio;
					bitmaps.Add(info);

					x = x + width;
				}
				y = y + height;
			}
		}

		/// <summary>
		/// Entry point for each build. ResetStyles clears styles shared by earlier builds, and a
		/// new builder is created for every document before the XML is processed.
		/// </summary>
		public void MakeDocument(ReportEngine.ReportDocument reportDocument)
		{
			document = reportDocument;
			document.DocumentUnit = Drawing.GraphicsUnit.Millimeter;
			document.CountPages = true;

			TextStyle.ResetStyles();
			builder = new ReportBuilder(document);
			builder.DefaultTablePen = document.ThinPen;

			// build report
			ProcessParameters();
		}

		// The page's bounds, margins included. Mono's PageSettings.Bounds has the margins taken off already:
		// there it is the paper's own size, turned for landscape.
		internal static Drawing.Rectangle PageBounds(Drawing.Printing.PageSettings settings)
		{
			// Mono is recognised by the presence of the Mono.Runtime type; elsewhere Bounds is
			// used as it is.
			if (System.Type.GetType("Mono.Runtime") == null) return settings.Bounds;
			Drawing.Printing.PaperSize paper = settings.PaperSize;
			return settings.Landscape ? new Drawing.Rectangle(0, 0, paper.Height, paper.Width) : new Drawing.Rectangle(0, 0, paper.Width, paper.Height);
		}

		// Get area available for data
		public void GetArea(ReportEngine.ReportDocument doc, ref float area_x_mm, ref float area_y_mm)
		{
			// Width matches ProcessColumns, and height also subtracts the header. E.g. 827 x 1169
			// with margins of 100 gives 159.3 mm x (1169 - 200 - 39) * 0.254 ≈ 236.2 mm.
			Drawing.Rectangle rect = PageBounds(doc.DefaultPageSettings);
			Drawing.Printing.Margins margins = doc.DefaultPageSettings.Margins;
			float w = rect.Width - (margins.Left + margins.Right);
			float h = rect.Height - (margins.Top + margins.Bottom) - 39; 	// page header height = 39
			area_x_mm = (float)(w * 0.254);                     // 0.254 mm / 1/100 inch
			area_y_mm = (float)(h * 0.254);
		}

		/// <summary>
		/// Checks only the first columns child. A table without one counts as active, so its other
		/// children are still processed.
		/// </summary>
		public bool InactiveTable(XmlNode table)
		{
			XmlNodeList items = table.ChildNodes;
			foreach (XmlNode item in items)
			{
				string name = item.Name;
				if (name.Equals("columns"))
				{
					XmlAttribute attrib = (XmlAttribute)item.Attributes.GetNamedItem("datasource");
					string sourceName = attrib.Value;
					return InactiveSource(sourceName);
				}
			}
			return false;
		}

		/// <summary>
		/// Unknown names count as inactive, and the first table with a matching name decides.
		/// </summary>
		public bool InactiveSource(string name)
		{
			for(int a = 0; a < dataTables.Count; a++)
			{
				if(dataTables[a].name.Equals(name))
				{
					bool isInactive = (!dataTables[a].active);
					return isInactive;
				}
			}
			return true;
		}
	}
}
