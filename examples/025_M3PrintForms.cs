/*
 * Runs the print dialog and answers its two events by editing the report template named by the
 * registry value ReportPath. Update fills the data rows for the design, and print adds a drawn PNG
 * and its size. EditTemplate loads, edits and saves the template on every call, so each change
 * reaches the file before the dialog goes on. SetRecord adds rows where needed and fills columns
 * by position.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using M3PrintForms;
using M3XmlDataManager;

namespace Examples
{
	public static partial class Example
	{
		/// <summary>
		/// Opens the print dialog as the host program does: on UpdateReportEvent it writes a design's data into
		/// the report template (registry value ReportPath), on PrintEvent it puts the design image, sized to the
		/// space the dialog measured, into the template and calls DoPrintReport.
		/// </summary>
		public static void M3PrintForms()
		{
			string imagePath = Path.Combine(Path.GetTempPath(), "example-design.png");
			PrintForm form = new PrintForm();
			form.UpdateReportEvent += sender => EditTemplate(template =>
			{
				// The null leaves GeneralData's second column with the text it already holds.
				SetRecord(template, "GeneralData", 0, "Rose", null, DateTime.Today.ToShortDateString());
				SetRecord(template, "WorkData", 0, "12500", "3", "80.0", "60.0");
				SetRecord(template, "Colors", 0, "1", "200,30,40", "R-200", "6000");
				SetRecord(template, "Colors", 1, "2", "30,140,60", "G-140", "4500");
				SetRecord(template, "Colors", 2, "3", "250,210,0", "Y-210", "2000");
				SetRecord(template, "ColorSequence", 0, "1", "200,30,40", "1");
				SetRecord(template, "ColorSequence", 1, "2", "30,140,60", "2");
				SetRecord(template, "ColorSequence", 2, "3", "250,210,0", "3");
			});
			form.PrintEvent += sender => 
			{
				EditTemplate(template =>
				{
					XmlNode box = template.SelectSingleNode("//imagebox");
					float width = 80, height = 60;
					// With fitpage true the 80 by 60 image shrinks to fit the available space with
					// a 1% margin, and is never enlarged: for 40 by 60 available, min(0.5, 1) ×
					// 0.99 = 0.495 gives 39.6 by 29.7.
					if (box["fitpage"].InnerText == "true")
					{
						float scale = Math.Min(1, Math.Min(float.Parse(box["availablewidth"].InnerText) / width, float.Parse(box["availableheight"].InnerText) / height) * 0.99f);
						width *= scale;
						height *= scale;
					}
					DrawDesign(imagePath);
					XmlNode image = box["image"];
					image["pathname"].InnerText = imagePath;
					image["width"].InnerText = width.ToString(System.Globalization.CultureInfo.InvariantCulture);
					image["height"].InnerText = height.ToString(System.Globalization.CultureInfo.InvariantCulture);
					image["startx"].InnerText = "5";
					image["starty"].InnerText = "5";
				});
				((PrintForm)sender).DoPrintReport();
			};
			Application.Run(form);
			Console.WriteLine("Pages: " + form.TotalPages + ", image file: " + form.ImageFilePath);
		}

		private static void EditTemplate(Action<XmlDocument> edit)
		{
			RegistryManager registry = new RegistryManager();
			string path = registry.GetConfiguration("ReportPath");
			// A path starting with a backslash is appended to the application config data folder.
			if (path.StartsWith("\\"))
			{
				path = registry.GetApplicationConfigDataFolder() + path;
			}
			XmlDocument template = new XmlDocument();
			template.Load(path);
			edit(template);
			template.Save(path);
		}

		/// <summary>Sets row number index (after the columns node) of a data source, adding it when missing; a null value leaves its field as it is.</summary>
		private static void SetRecord(XmlDocument template, string source, int index, params string[] values)
		{
			XmlNode node = template.SelectSingleNode("/report/datasource/source[@name='" + source + "']");
			// The source's first child is its columns node, so data row index sits at child
			// position index + 1.
			XmlNode columns = node.FirstChild;
			// Records are appended until position index + 1 exists: index 2 on a source holding
			// only columns adds three records, each with one empty element per column in column
			// order.
			while (node.ChildNodes.Count < index + 2)
			{
				XmlNode record = template.CreateElement("record");
				foreach (XmlNode column in columns.ChildNodes)
				{
					record.AppendChild(template.CreateElement(column.Attributes["name"].Value));
				}
				node.AppendChild(record);
			}
			XmlNode row = node.ChildNodes[index + 1];
			for (int i = 0; i < values.Length; i++)
			{
				// Values go to columns by position, and a null leaves that column's text
				// unchanged.
				if (values[i] != null) row.ChildNodes[i].InnerText = values[i];
			}
		}

		private static void DrawDesign(string path)
		{
			using (Bitmap bmp = new Bitmap(400, 300))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.White);
				using (Pen pen = new Pen(Color.FromArgb(200, 30, 40), 6))
				{
					g.DrawEllipse(pen, 60, 40, 280, 220);
				}
				// The drawing uses the first two colours of the Colors rows above, 200,30,40 and
				// 30,140,60.
				g.FillEllipse(new SolidBrush(Color.FromArgb(30, 140, 60)), 150, 100, 100, 100);
				bmp.Save(path, ImageFormat.Png);
			}
		}
	}
}
