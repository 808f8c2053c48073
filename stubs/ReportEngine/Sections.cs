// Stand-in for ReportEngine (third-party, not served): the sections a report is made of, written from the
// callers in 025_M3PrintForms and 023_CataloguePrint. Sizes and margins are in the document unit (mm).
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ReportEngine
{
	public enum HorizontalAlignment { Left, Center, Right }

	public enum VerticalAlignment { Top, Middle, Bottom }

	/// <summary>Down and Vertical, Right and Horizontal name the same direction.</summary>
	public enum Direction { Down, Right, Vertical = Down, Horizontal = Right }

	public class TextStyle
	{
		public static TextStyle Normal, TableHeader, TableRow, PageHeader;
		public string FontFamily = "Sans Serif";
		public float Size;
		public bool Bold;

		static TextStyle() { ResetStyles(); }

		public TextStyle(float size, bool bold)
		{
			Size = size;
			Bold = bold;
		}

		/// <summary>Puts the shared styles back to their defaults.</summary>
		public static void ResetStyles()
		{
			Normal = new TextStyle(10, false);
			TableHeader = new TextStyle(9, true);
			TableRow = new TextStyle(9, false);
			PageHeader = new TextStyle(9, false);
		}

		/// <summary>
		/// Text is laid out in hundredths of the world unit (the document unit): libgdiplus measures and places
		/// glyphs at whole world units, too coarse in millimetres.
		/// </summary>
		private const float Fine = 100;

		/// <summary>The style's font in the given style: Size points, in hundredths of the world unit.</summary>
		private Font CreateFont(FontStyle style)
		{
			return new Font(FontFamily, Size * ReportDocument.WorldPerInch / 72 * Fine, (Bold ? FontStyle.Bold : 0) | style, GraphicsUnit.World);
		}

		/// <summary>The font's line spacing in world units, the same on every surface (a print job's GetHeight is not).</summary>
		internal float LineHeight()
		{
			using (Font font = CreateFont(FontStyle.Regular))
			{
				return font.Size * font.FontFamily.GetLineSpacing(font.Style) / font.FontFamily.GetEmHeight(font.Style) / Fine;
			}
		}

		internal SizeF Measure(Graphics g, string text, float maxWidth)
		{
			GraphicsState state = g.Save();
			g.ScaleTransform(1 / Fine, 1 / Fine);
			using (Font font = CreateFont(FontStyle.Regular))
			{
				SizeF s = g.MeasureString(text, font, new SizeF(maxWidth * Fine, 10000 * Fine));
				g.Restore(state);
				return new SizeF(s.Width / Fine, s.Height / Fine);
			}
		}

		internal void Draw(Graphics g, string text, RectangleF bounds, StringFormat format, FontStyle style = FontStyle.Regular)
		{
			GraphicsState state = g.Save();
			g.ScaleTransform(1 / Fine, 1 / Fine);
			using (Font font = CreateFont(style))
			{
				g.DrawString(text, font, Brushes.Black, new RectangleF(bounds.X * Fine, bounds.Y * Fine, bounds.Width * Fine, bounds.Height * Fine), format);
			}
			g.Restore(state);
		}
	}

	public abstract class Section
	{
		public float MarginLeft, MarginTop, MarginRight, MarginBottom;

		/// <summary>Size of the content, margins left out, within the given width.</summary>
		internal abstract SizeF Measure(Graphics g, float maxWidth);

		internal abstract void Draw(Graphics g, RectangleF bounds);

		internal SizeF MeasureOuter(Graphics g, float maxWidth)
		{
			SizeF s = Measure(g, maxWidth - MarginLeft - MarginRight);
			return new SizeF(s.Width + MarginLeft + MarginRight, s.Height + MarginTop + MarginBottom);
		}
	}

	internal class PageBreak : Section
	{
		internal override SizeF Measure(Graphics g, float maxWidth) { return SizeF.Empty; }
		internal override void Draw(Graphics g, RectangleF bounds) { }
	}

	public class SectionText : Section
	{
		public string Text;
		public TextStyle TextStyle;

		public SectionText(string text, TextStyle style)
		{
			Text = text;
			TextStyle = style;
		}

		internal override SizeF Measure(Graphics g, float maxWidth)
		{
			SizeF s = TextStyle.Measure(g, Text, Math.Max(maxWidth, 1));
			return new SizeF(s.Width, Math.Max(s.Height, TextStyle.LineHeight()));
		}

		internal override void Draw(Graphics g, RectangleF bounds)
		{
			TextStyle.Draw(g, Text, bounds, null);
		}
	}

	/// <summary>A box of fixed size holding other sections (an image), aligned in the width it is given.</summary>
	public class SectionBox : Section
	{
		public float Width, Height;
		public HorizontalAlignment HorizontalAlignment;
		public VerticalAlignment VerticalAlignment;
		private List<Section> sections = new List<Section>();

		public void AddSection(Section section)
		{
			sections.Add(section);
		}

		internal override SizeF Measure(Graphics g, float maxWidth) { return new SizeF(Width, Height); }

		internal override void Draw(Graphics g, RectangleF bounds)
		{
			foreach (Section s in sections)
			{
				s.Draw(g, new RectangleF(bounds.X + s.MarginLeft, bounds.Y + s.MarginTop,
					bounds.Width - s.MarginLeft - s.MarginRight, bounds.Height - s.MarginTop - s.MarginBottom));
			}
		}
	}

	/// <summary>
	/// An image filling its bounds. EmbStartX/Y and EmbEndX/Y (mm from the top left corner, -1 = none) mark
	/// where the embroidery starts (green circle) and ends (red cross).
	/// </summary>
	public class SectionImage : Section
	{
		public Image Image;
		public bool PreserveAspectRatio = true;
		public float EmbStartX = -1, EmbStartY = -1, EmbEndX = -1, EmbEndY = -1;

		public SectionImage(Image image)
		{
			Image = image;
		}

		internal override SizeF Measure(Graphics g, float maxWidth)
		{
			float perInch = ReportDocument.WorldPerInch;
			return new SizeF(Image.Width / Image.HorizontalResolution * perInch, Image.Height / Image.VerticalResolution * perInch);
		}

		internal override void Draw(Graphics g, RectangleF bounds)
		{
			RectangleF r = bounds;
			if (PreserveAspectRatio)
			{
				float scale = Math.Min(bounds.Width / Image.Width, bounds.Height / Image.Height);
				r.Size = new SizeF(Image.Width * scale, Image.Height * scale);
			}
			g.DrawImage(Image, r);
			float d = 1.5f;
			if (EmbStartX >= 0 && EmbStartY >= 0)
			{
				using (Pen pen = new Pen(Color.Green, 0.3f))
				{
					g.DrawEllipse(pen, r.X + EmbStartX - d, r.Y + EmbStartY - d, 2 * d, 2 * d);
				}
			}
			if (EmbEndX >= 0 && EmbEndY >= 0)
			{
				using (Pen pen = new Pen(Color.Red, 0.3f))
				{
					g.DrawLine(pen, r.X + EmbEndX - d, r.Y + EmbEndY - d, r.X + EmbEndX + d, r.Y + EmbEndY + d);
					g.DrawLine(pen, r.X + EmbEndX - d, r.Y + EmbEndY + d, r.X + EmbEndX + d, r.Y + EmbEndY - d);
				}
			}
		}
	}

	/// <summary>Sections one after another, downwards or to the right.</summary>
	public class LinearContainer : Section
	{
		public Direction Direction;
		public bool UseFullWidth, UseFullHeight;
		internal List<Section> Sections = new List<Section>();

		public LinearContainer(Direction direction)
		{
			Direction = direction;
		}

		internal override SizeF Measure(Graphics g, float maxWidth)
		{
			float w = 0, h = 0;
			foreach (Section s in Sections)
			{
				SizeF o = s.MeasureOuter(g, Direction == Direction.Down ? maxWidth : maxWidth - w);
				if (Direction == Direction.Down)
				{
					w = Math.Max(w, o.Width);
					h += o.Height;
				}
				else
				{
					w += o.Width;
					h = Math.Max(h, o.Height);
				}
			}
			return new SizeF(UseFullWidth ? maxWidth : w, h);
		}

		internal override void Draw(Graphics g, RectangleF bounds)
		{
			float x = bounds.X, y = bounds.Y;
			foreach (Section s in Sections)
			{
				SizeF o = s.MeasureOuter(g, Direction == Direction.Down ? bounds.Width : bounds.Right - x);
				s.Draw(g, new RectangleF(x + s.MarginLeft, y + s.MarginTop, o.Width - s.MarginLeft - s.MarginRight, o.Height - s.MarginTop - s.MarginBottom));
				if (Direction == Direction.Down)
				{
					y += o.Height;
				}
				else
				{
					x += o.Width;
				}
			}
		}
	}

	public class TableColumn
	{
		public string Field, Title;
		public float Width;
		public bool Bold, Italic;
		public HorizontalAlignment Alignment;
		/// <summary>The cell holds a colour ("r,g,b", "#rrggbb" or a colour name) drawn as a swatch.</summary>
		public bool IsColor;
	}

	/// <summary>A table of a DataView's rows: one line per row, the column titles on top of each page part.</summary>
	public class SectionTable : Section
	{
		public DataView DataView;
		public bool ShowHeader;
		public List<TableColumn> Columns = new List<TableColumn>();
		public TextStyle HeaderTextStyle = TextStyle.TableHeader;
		public TextStyle DetailRowTextStyle = TextStyle.TableRow;
		public Pen InnerPen;
		public Pen OuterPens;
		private const float Padding = 0.5f;

		public SectionTable(DataView dataView, bool showHeader)
		{
			DataView = dataView;
			ShowHeader = showHeader;
		}

		internal float Width
		{
			get
			{
				float w = 0;
				foreach (TableColumn c in Columns) w += c.Width;
				return w;
			}
		}

		internal float HeaderHeight(Graphics g)
		{
			return ShowHeader ? LineHeight(g, HeaderTextStyle) : 0;
		}

		internal float RowHeight(Graphics g)
		{
			return LineHeight(g, DetailRowTextStyle);
		}

		private static float LineHeight(Graphics g, TextStyle style)
		{
			return style.LineHeight() + 2 * Padding;
		}

		internal override SizeF Measure(Graphics g, float maxWidth)
		{
			return new SizeF(Width, HeaderHeight(g) + DataView.Count * RowHeight(g));
		}

		internal override void Draw(Graphics g, RectangleF bounds)
		{
			DrawRows(g, bounds, 0, DataView.Count);
		}

		/// <summary>Draws the header and rows first..first+count-1 from the top left of bounds.</summary>
		internal void DrawRows(Graphics g, RectangleF bounds, int first, int count)
		{
			float y = bounds.Y;
			float rowHeight = RowHeight(g);
			if (ShowHeader)
			{
				float h = HeaderHeight(g);
				DrawLine(g, bounds.X, y, h, null);
				y += h;
			}
			for (int r = first; r < first + count; r++)
			{
				DrawLine(g, bounds.X, y, rowHeight, DataView[r]);
				y += rowHeight;
			}
			if (OuterPens != null)
			{
				g.DrawRectangle(OuterPens, bounds.X, bounds.Y, Width, y - bounds.Y);
			}
		}

		private void DrawLine(Graphics g, float x, float y, float height, DataRowView row)
		{
			TextStyle style = row == null ? HeaderTextStyle : DetailRowTextStyle;
			foreach (TableColumn c in Columns)
			{
				FontStyle fs = (row != null && c.Bold ? FontStyle.Bold : 0) | (row != null && c.Italic ? FontStyle.Italic : 0);
				RectangleF cell = new RectangleF(x, y, c.Width, height);
				string text = row == null ? c.Title : Convert.ToString(row[c.Field]);
				if (row != null && c.IsColor)
				{
					using (Brush brush = new SolidBrush(ParseColor(text)))
					{
						g.FillRectangle(brush, cell.X + Padding, cell.Y + Padding, cell.Width - 2 * Padding, cell.Height - 2 * Padding);
					}
				}
				else
				{
					StringAlignment a = c.Alignment == HorizontalAlignment.Center ? StringAlignment.Center
						: c.Alignment == HorizontalAlignment.Right ? StringAlignment.Far : StringAlignment.Near;
					using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap) { Alignment = a, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
					{
						style.Draw(g, text, RectangleF.Inflate(cell, -Padding, 0), sf, fs);
					}
				}
				if (InnerPen != null)
				{
					g.DrawRectangle(InnerPen, cell.X, cell.Y, cell.Width, cell.Height);
				}
				x += c.Width;
			}
		}

		internal static Color ParseColor(string text)
		{
			try
			{
				string[] rgb = text.Split(',', ';');
				if (rgb.Length == 3)
				{
					return Color.FromArgb(int.Parse(rgb[0].Trim()), int.Parse(rgb[1].Trim()), int.Parse(rgb[2].Trim()));
				}
				return ColorTranslator.FromHtml(text.Trim());
			}
			catch (Exception)
			{
				return Color.Transparent;
			}
		}
	}
}
