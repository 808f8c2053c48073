// Stand-in for ReportEngine (third-party, not served): the builder a report maker fills a document with, and
// the pagination of the result. Written from the callers in 025_M3PrintForms and 023_CataloguePrint.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace ReportEngine
{
	public class ReportBuilder
	{
		private ReportDocument document;
		private Stack<LinearContainer> containers = new Stack<LinearContainer>();
		private Pen defaultTablePen;

		public ReportBuilder(ReportDocument document)
		{
			this.document = document;
			if (document.Body == null)
			{
				document.Body = new LinearContainer(Direction.Down);
			}
			containers.Push(document.Body);
		}

		public LinearContainer CurrentContainer { get { return containers.Peek(); } }

		/// <summary>The last section added to the current container, or null when it has none.</summary>
		public Section CurrentSection
		{
			get
			{
				List<Section> list = CurrentContainer.Sections;
				for (int i = list.Count - 1; i >= 0; i--)
				{
					if (!(list[i] is PageBreak)) return list[i];
				}
				return null;
			}
		}

		/// <summary>The table added last.</summary>
		public SectionTable Table { get; private set; }

		/// <summary>The pen of the inner lines of the current table and of tables added later (null = none).</summary>
		public Pen DefaultTablePen
		{
			get { return defaultTablePen; }
			set
			{
				defaultTablePen = value;
				if (Table != null) Table.InnerPen = value;
			}
		}

		public void AddPageHeader(string left, string center, string right)
		{
			document.Header = new[] { left ?? "", center ?? "", right ?? "" };
		}

		public void AddPageHeaderLine()
		{
			document.HeaderLine = true;
		}

		public void StartLinearLayout(Direction direction)
		{
			LinearContainer c = new LinearContainer(direction);
			CurrentContainer.Sections.Add(c);
			containers.Push(c);
		}

		public void FinishLinearLayout()
		{
			if (containers.Count > 1) containers.Pop();
		}

		public void AddSection(Section section)
		{
			CurrentContainer.Sections.Add(section);
		}

		public void AddText(string text)
		{
			AddSection(new SectionText(text, TextStyle.Normal));
		}

		public void AddPageBreak()
		{
			AddSection(new PageBreak());
		}

		public void AddTable(DataView dataView, bool showHeader)
		{
			Table = new SectionTable(dataView, showHeader);
			Table.InnerPen = defaultTablePen;
			AddSection(Table);
		}

		/// <summary>Adds a column of the current table; width is in document units.</summary>
		public void AddColumn(string field, string title, float width, bool bold, bool italic, HorizontalAlignment alignment, bool isColor)
		{
			Table.Columns.Add(new TableColumn { Field = field, Title = title, Width = width, Bold = bold, Italic = italic, Alignment = alignment, IsColor = isColor });
		}
	}

	/// <summary>A section, or the rows of a table, at its place on a page (relative to the content corner).</summary>
	internal class Placed
	{
		public Section Section;
		public RectangleF Bounds;
		public int FirstRow, RowCount;
	}

	internal static class Paginator
	{
		/// <summary>
		/// Flows the body downwards over pages of the given content size. Vertical containers are opened
		/// into the flow, a horizontal one is one line (split at its page breaks), a table of the flow splits
		/// between rows. A line with a table that does not fit the room left stands from here on: its tables'
		/// rows go on over the following pages. A page break starts a new page unless the page is still empty.
		/// </summary>
		public static List<List<Placed>> Paginate(Graphics g, LinearContainer body, float width, float height, out float contentHeight)
		{
			List<Section> flow = new List<Section>();
			Flatten(body, flow);
			List<List<Placed>> pages = new List<List<Placed>>();
			int page = -1;
			float y = 0;
			void NewPage()
			{
				pages.Add(new List<Placed>());
				page = pages.Count - 1;
				y = 0;
			}
			// Places the table's rows at x from height top of page p on, over the following pages as they need.
			void PlaceTable(SectionTable table, float x, ref int p, ref float top)
			{
				float header = table.HeaderHeight(g), row = table.RowHeight(g);
				int first = 0;
				while (first < table.DataView.Count)
				{
					int fit = (int)Math.Floor((height - top - table.MarginTop - table.MarginBottom - header) / row);
					if (fit < 1 && pages[p].Count > 0)
					{
						if (++p == pages.Count) pages.Add(new List<Placed>());
						top = 0;
						continue;
					}
					int count = Math.Min(Math.Max(fit, 1), table.DataView.Count - first);
					float h = header + count * row;
					pages[p].Add(new Placed { Section = table, Bounds = new RectangleF(x + table.MarginLeft, top + table.MarginTop, table.Width, h), FirstRow = first, RowCount = count });
					top += h + table.MarginTop + table.MarginBottom;
					first += count;
				}
			}
			Placed Whole(Section s, float x, float top, SizeF o)
			{
				return new Placed { Section = s, Bounds = new RectangleF(x + s.MarginLeft, top + s.MarginTop, o.Width - s.MarginLeft - s.MarginRight, o.Height - s.MarginTop - s.MarginBottom) };
			}
			NewPage();
			foreach (Section s in flow)
			{
				if (s is PageBreak)
				{
					if (pages[page].Count > 0)
					{
						NewPage();
					}
					continue;
				}
				SectionTable table = s as SectionTable;
				if (table != null)
				{
					PlaceTable(table, 0, ref page, ref y);
					continue;
				}
				SizeF o = s.MeasureOuter(g, width);
				LinearContainer line = s as LinearContainer;
				if (line != null && y + o.Height > height && line.Sections.Exists(c => c is SectionTable))
				{
					int last = page;
					float bottom = y, x = line.MarginLeft;
					foreach (Section c in line.Sections)
					{
						SizeF co = c.MeasureOuter(g, width - x);
						int p = page;
						float top = y + line.MarginTop;
						if (c is SectionTable)
						{
							PlaceTable((SectionTable)c, x, ref p, ref top);
						}
						else
						{
							pages[p].Add(Whole(c, x, top, co));
							top += co.Height;
						}
						if (p > last || (p == last && top > bottom))
						{
							last = p;
							bottom = top;
						}
						x += co.Width;
					}
					page = last;
					y = bottom + line.MarginBottom;
					continue;
				}
				if (pages[page].Count > 0 && y + o.Height > height)
				{
					NewPage();
				}
				float shift = 0;
				SectionBox box = s as SectionBox;
				if (box != null && box.HorizontalAlignment != HorizontalAlignment.Left)
				{
					shift = (width - o.Width) / (box.HorizontalAlignment == HorizontalAlignment.Center ? 2 : 1);
				}
				pages[page].Add(Whole(s, shift, y, o));
				y += o.Height;
			}
			if (pages[page].Count == 0 && pages.Count > 1)
			{
				pages.RemoveAt(page);
				y = height;
			}
			contentHeight = (pages.Count - 1) * height + y;
			return pages;
		}

		private static void Flatten(LinearContainer container, List<Section> flow)
		{
			if (container.Direction == Direction.Down)
			{
				foreach (Section s in container.Sections)
				{
					LinearContainer c = s as LinearContainer;
					if (c != null) Flatten(c, flow);
					else flow.Add(s);
				}
				return;
			}
			LinearContainer line = null;
			foreach (Section s in container.Sections)
			{
				if (s is PageBreak)
				{
					if (line != null) flow.Add(line);
					flow.Add(s);
					line = null;
					continue;
				}
				if (line == null)
				{
					line = new LinearContainer(Direction.Right) { MarginLeft = container.MarginLeft, MarginTop = container.MarginTop, MarginRight = container.MarginRight, MarginBottom = container.MarginBottom };
				}
				line.Sections.Add(s);
			}
			if (line != null) flow.Add(line);
		}
	}
}
