/*
 * Checks that the user's application data holds a Catalogue.xml and, if it is missing, copies the
 * one from the config folder under the working directory, then runs the catalogue dialog. On each
 * print request it draws a 4 by 6 page of circles sized from the dialog's millimetre settings and
 * saves it as a PNG. It then writes the image path and the page size into Catalogue.xml and has
 * the dialog print.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using CataloguePrint;

namespace Examples
{
	public static partial class Example
	{
		/// <summary>
		/// Opens the catalogue print dialog as the host program does: installs config/appdata/SelriRa/Config/Catalogue.xml in the user's
		/// application data when missing; on PrintEvent it draws the catalogue page (a grid of design icons with
		/// the dialog's icon size, spacing and font), puts it into Catalogue.xml and calls DoPrintReport.
		/// </summary>
		public static void CataloguePrint()
		{
			string config = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SelriRa", "Config");
			string catalogueXml = Path.Combine(config, "Catalogue.xml");
			// The copy source is a relative path, so it depends on the working directory; an
			// existing Catalogue.xml is never replaced.
			if (!File.Exists(catalogueXml))
			{
				Directory.CreateDirectory(config);
				File.Copy(Path.Combine("config", "appdata", "SelriRa", "Config", "Catalogue.xml"), catalogueXml);
			}
			string pagePath = Path.Combine(Path.GetTempPath(), "example-catalogue.png");
			CatalogueForm form = new CatalogueForm();
			form.PrintEvent += sender =>
			{
				CatalogueForm dialog = (CatalogueForm)sender;
				int columns = 4, rows = 6;
				// Page size in millimetres: with 20 mm icons and 5 mm horizontal spacing, 4 × 25 =
				// 100 mm wide.
				float width = columns * (dialog.IconSizeInMm + dialog.IconHorizontalSpacingInMm);
				float height = rows * (dialog.IconSizeInMm + dialog.IconVerticalSpacingInMm);
				const float pixelsPerMm = 4;
				// At 4 pixels per mm, that 100 mm page is 400 pixels wide; the int casts drop any
				// fraction.
				using (Bitmap page = new Bitmap((int)(width * pixelsPerMm), (int)(height * pixelsPerMm)))
				using (Graphics g = Graphics.FromImage(page))
				using (Font font = new Font(dialog.FontName, dialog.FontSize))
				{
					g.Clear(Color.White);
					for (int i = 0; i < columns * rows; i++)
					{
						// Cell i sits in column i % 4 and row i / 4, so cell 4, the fifth icon,
						// starts the second row at x 0.
						float x = (i % columns) * (dialog.IconSizeInMm + dialog.IconHorizontalSpacingInMm) * pixelsPerMm;
						float y = (i / columns) * (dialog.IconSizeInMm + dialog.IconVerticalSpacingInMm) * pixelsPerMm;
						float size = dialog.IconSizeInMm * pixelsPerMm;
						g.DrawEllipse(Pens.DarkRed, x, y, size, size);
						if (dialog.IsEnabledIconInformation)
						{
							// Captions are drawn just below each circle, and only when icon
							// information is enabled.
							g.DrawString("design" + (i + 1), font, Brushes.Black, x, y + size);
						}
					}
					page.Save(pagePath, ImageFormat.Png);
				}
				XmlDocument xml = new XmlDocument();
				xml.Load(catalogueXml);
				XmlNode catalogue = xml.SelectSingleNode("//catalogue");
				catalogue["BitmapPagePath"].InnerText = pagePath;
				// Width and height are written in millimetres, not pixels, with a point as the
				// decimal separator.
				catalogue["BitmapWidth"].InnerText = width.ToString(System.Globalization.CultureInfo.InvariantCulture);
				catalogue["BitmapHeight"].InnerText = height.ToString(System.Globalization.CultureInfo.InvariantCulture);
				xml.Save(catalogueXml);
				dialog.DoPrintReport();
			};
			Application.Run(form);
			Console.WriteLine("Pages: " + form.TotalPages + ", image file: " + form.ImageFilePath);
		}
	}
}
