/*
 * Tests the report maker, its print logic and the print form, and holds the template fragments and
 * bitmap checks the catalogue tests share. A template is written as XML from the fragments here, a
 * maker lays it out into a ReportDocument on A4 paper, and PrintLogic measures, previews or prints
 * it, optionally into one bitmap file a page. Page files are found with
 * ReportDocument.PageFilePath and searched pixel by pixel. Dialogs sets a registry value for a run
 * and closes each modal form the code opens, so handlers invoked by reflection can show dialogs
 * without blocking.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using M3CustomControls;
using M3PrintForms;
using Microsoft.Win32;
using ReportEngine;
using Xunit;

namespace Embroidery.Tests
{
	public class PrintFormTests
	{
		/// <summary>
		/// A table bound to the Data source with a Name column and an RGB colour column;
		/// TableThenEmptyTable replaces 'Data' and top='0' in it to build a second table.
		/// </summary>
		internal const string Table =
			"<table><title><en-US>T</en-US></title><columns datasource='Data'>" +
			"<column name='Name' width='60' align='left' type='string'><en-US>Name</en-US></column>" +
			"<column name='Color' width='20' align='center' type='rgb'><en-US>Colour</en-US></column></columns>" +
			"<border>full</border><margins top='0' left='0' bottom='2' right='0' /></table>";

		/// <summary>
		/// A header 10 high with text on the left and the page number on the right; HeaderHasText
		/// looks for its dark pixels.
		/// </summary>
		internal const string Header = "<header active='true' height='10'><left type='text'>Sheet</left><right type='pagenum' /></header>";

		internal static string Source(string rows)
		{
			// One source named Data, marked active, with the two fields the table reads; rows are
			// inserted as given.
			return "<source name='Data' active='true'><columns><field name='Name' type='string' /><field name='Color' type='rgb' /></columns>" + rows + "</source>";
		}

		/// <summary>A blank image file of the given pixel size.</summary>
		internal static string Image(string dir, int width, int height)
		{
			// Always the same name, so a second call in one folder replaces the first image.
			string path = Path.Combine(dir, "design.png");
			using (Bitmap bmp = new Bitmap(width, height))
			{
				// Pure blue, so tests can find the image on a page by colour.
				using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.Blue);
				bmp.Save(path, ImageFormat.Png);
			}
			return path;
		}

		internal static ReportDocument A4Document(IReportMaker maker)
		{
			ReportDocument doc = new ReportDocument { ReportMaker = maker };
			// PaperSize and Margins are in hundredths of an inch: 827 by 1169 is A4, and 79 is
			// about 20 mm.
			doc.DefaultPageSettings.PaperSize = new PaperSize("A4", 827, 1169);
			doc.DefaultPageSettings.Margins = new Margins(79, 79, 79, 79);
			return doc;
		}

		internal static List<string> PageFiles(string bmp)
		{
			List<string> pages = new List<string>();
			// Counts page 1, 2, and so on up to the first missing file; a gap ends the list.
			for (int i = 1; File.Exists(ReportDocument.PageFilePath(bmp, i, 2)); i++) pages.Add(ReportDocument.PageFilePath(bmp, i, 2));
			return pages;
		}

		/// <summary>Whether the header of a page file (A4, margins 79, 50 dpi) has text: dark pixels above its rule.</summary>
		internal static bool HeaderHasText(string page)
		{
			using (Bitmap bmp = new Bitmap(page))
			using (Bitmap header = bmp.Clone(new Rectangle(40, 40, 333, 14), bmp.PixelFormat))
			{
				// Any pixel with red under 128 counts as dark.
				return Has(header, c => c.R < 128);
			}
		}

		[Fact]
		public void ReportMaker_LaysOutTableAndOversizedImageOnPages_AndSavesPageBitmaps()
		{
			string dir = TestFiles.NewFolder();
			string image = Image(dir, 10, 40);
			string template = Path.Combine(dir, "report.xml");
			// 60 red rows in a horizontal container inside the vertical one, then a 10 by 40 px
			// image drawn 100 by 300.
			File.WriteAllText(template, "<report><datasource>" + Source(string.Concat(Enumerable.Repeat("<record><Name>Rose</Name><Color>255,0,0</Color></record>", 60))) +
				"</datasource><layout>" + Header + "<container direction='vertical'><container direction='horizontal'>" + Table +
				"</container><imagebox active='true'><image><pathname>" + image +
				"</pathname><width>100</width><height>300</height></image></imagebox></container></layout></report>");
			ReportMaker maker = new ReportMaker { reportPath = template, culture = "en-US" };
			ReportDocument doc = A4Document(maker);
			PrintLogic logic = new PrintLogic { document = doc };

			// The measuring pass leaves images out: the 60 rows of the side-by-side table go on over two pages.
			logic.TestPrint(null, null);
			Assert.Equal(2, doc.TotalPages);
			// The preview leaves the document's own print controller on it, so a later Print prints.
			Dialogs.Run("Software\\Bellario_UD", "Language", "English", dialog => { }, () => logic.Preview(null, null));
			Assert.False(doc.PrintController.IsPreview);

			// 300 mm is higher than the area (247 mm): a page break after the table's two pages, then 2 pieces.
			maker.firstPass = false;
			doc.printToBmpFile = true;
			// Named after the unique test folder, so runs do not share page files.
			doc.bmpFilePath = Path.Combine(dir, Path.GetFileName(dir) + ".bmp");
			doc.bmpFileResolution = 50;
			logic.Print(null, null);
			Assert.Equal(4, doc.TotalPages);
			List<string> pages = PageFiles(doc.bmpFilePath);
			Assert.Equal(4, pages.Count);
			Assert.All(pages, page => Assert.True(HeaderHasText(page)));
			using (Bitmap first = new Bitmap(pages[0]), third = new Bitmap(pages[2]))
			{
				// 827 and 1169 hundredths of an inch at 50 dpi give 413.5 and 584.5 px, truncated
				// to 413 by 584.
				Assert.Equal(new Size(413, 584), first.Size);
				// Red from the rows on the table's first page, blue from the image's first piece
				// on the third.
				Assert.True(Has(first, c => c.R > 200 && c.G < 50 && c.B < 50));
				Assert.True(Has(third, c => c.B > 200 && c.R < 50 && c.G < 50));
			}

			// Saved as an attachment, every page goes to the temporary folder's _print, the first one shown before.
			SaveFileForm save = new SaveFileForm(doc.bmpFilePath, pages.Count, true);
			Assert.NotNull(((ImagePanel)save.Controls.Find("ipImage", true)[0]).Image);
			Dialogs.Click(save, "btnSave_Click");
			// The page file's name kept under _print in the temporary folder.
			Assert.Equal(Path.Combine(Path.GetTempPath(), "_print", Path.GetFileName(doc.bmpFilePath)), save.ImageFilePath);
			Assert.Equal(4, PageFiles(save.ImageFilePath).Count);
			Assert.All(PageFiles(save.ImageFilePath), page => Assert.Equal("BM", File.ReadAllText(page).Substring(0, 2)));
		}

		[Fact]
		public void ReportMaker_FitToPage_SkipsImageLargerThanTheSpaceAndInactiveTables()
		{
			string dir = TestFiles.NewFolder();
			string template = Path.Combine(dir, "report.xml");
			// The only source is made inactive, so the table is left out.
			File.WriteAllText(template, "<report><datasource>" + Source("<record><Name>Rose</Name><Color>1,2,3</Color></record>").Replace("'true'", "'false'") +
				"</datasource><layout><container direction='vertical'>" + Table + "<imagebox active='true'><image><pathname>" + Image(dir, 40, 10) +
				"</pathname><width>100</width><height>50</height></image></imagebox></container></layout></report>");
			ReportMaker maker = new ReportMaker { reportPath = template, culture = "en-US", firstPass = false, fitToPage = true, availableWidth = 90, availableHeight = 200 };
			ReportDocument doc = A4Document(maker);
			// 90 wide is less than the image's 100, so nothing fits and the result is 0.
			Assert.Equal(0f, new PrintLogic { document = doc }.TestPrint(null, null));
			maker.availableWidth = 170;
			// At 170 the image fits and the result follows its height of 50, within one.
			Assert.Equal(50f, new PrintLogic { document = doc }.TestPrint(null, null), 1);
		}

		/// <summary>A template with a table of the given record, then a table of an empty source with other margins.</summary>
		internal static string TableThenEmptyTable(string record)
		{
			// The second source is renamed Empty and has no rows; its table has top='9', so the
			// margins tell which table was laid out.
			return "<report><datasource>" + Source(record) + Source("").Replace("'Data'", "'Empty'") +
				"</datasource><layout><container direction='vertical'>" + Table +
				Table.Replace("'Data'", "'Empty'").Replace("top='0'", "top='9'") + "</container></layout></report>";
		}

		/// <summary>The sections the maker put in the first container of the document's body.</summary>
		internal static List<Section> Body(ReportDocument doc)
		{
			// Both fields are private: the document's Body, its first section (the vertical
			// container), then that container's sections.
			FieldInfo sections = typeof(LinearContainer).GetField("Sections", BindingFlags.NonPublic | BindingFlags.Instance);
			object body = typeof(ReportDocument).GetField("Body", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(doc);
			return (List<Section>)sections.GetValue(((List<Section>)sections.GetValue(body))[0]);
		}

		[Fact]
		public void ReportMaker_TableTitleStandsAboveItsTable_AnEmptyTableLeavesTheTableBeforeIt()
		{
			string dir = TestFiles.NewFolder();
			string template = Path.Combine(dir, "report.xml");
			File.WriteAllText(template, TableThenEmptyTable("<record><Name>Rose</Name><Color>1,2,3</Color></record>"));
			ReportMaker maker = new ReportMaker { reportPath = template, culture = "en-US" };
			ReportDocument doc = A4Document(maker);
			maker.MakeDocument(doc);
			List<Section> body = Body(doc);
			// The title and the first table; the empty table adds nothing.
			Assert.Equal(2, body.Count);
			Assert.Equal("T", ((SectionText)body[0]).Text);
			Assert.Equal(0f, body[1].MarginTop);
		}

		internal static bool Has(Bitmap bmp, Func<Color, bool> match)
		{
			// Scans row by row with GetPixel and returns at the first match.
			for (int y = 0; y < bmp.Height; y++)
				for (int x = 0; x < bmp.Width; x++)
					if (match(bmp.GetPixel(x, y))) return true;
			return false;
		}

		[Fact]
		public void PrintForm_SaveToFile_RunsTheHostEventsAndShowsThePages()
		{
			string dir = TestFiles.NewFolder();
			string template = Path.Combine(dir, "Report.xml");
			File.Copy(TestFiles.Config("appdata/SelriRa/Millennium/Config/Report/Report.xml"), template);
			string shownPages = null;
			// The dialog showing the pages gives its page count as the udPage maximum.
			Dialogs.Run("Software\\Bellario_UD\\Millennium3", "ReportPath", template, dialog => shownPages = ((NumericUpDown)dialog.Controls["udPage"]).Maximum.ToString(), () =>
			{
				PrintForm form = new PrintForm();
				int updates = 0;
				form.UpdateReportEvent += sender => updates++;
				form.PrintEvent += sender => ((PrintForm)sender).DoPrintReport();
				// The handler raises UpdateReportEvent once and PrintEvent, whose handler prints
				// into the bitmap file.
				Dialogs.Click(form, "SaveFileButton_Click");
				Assert.Equal(1, updates);
				Assert.Equal(1, form.TotalPages);
				Assert.True(form.PrintToBmpFile);
			});
			Assert.Equal("1", shownPages);
			// The template is left as it was copied.
			Assert.Equal(File.ReadAllText(TestFiles.Config("appdata/SelriRa/Millennium/Config/Report/Report.xml")), File.ReadAllText(template));
		}

		[Fact]
		public void PrintForm_Print_TakesWideMarginsThatFit_RefusesBadMarginsAndAMissingPrinter()
		{
			string dir = TestFiles.NewFolder();
			string template = Path.Combine(dir, "Report.xml");
			File.Copy(TestFiles.Config("appdata/SelriRa/Millennium/Config/Report/Report.xml"), template);
			List<string> messages = new List<string>();
			// Each modal box adds one entry; only the count is checked.
			Dialogs.Run("Software\\Bellario_UD\\Millennium3", "ReportPath", template, dialog => messages.Add(dialog.Controls.Count > 0 ? dialog.Text : ""), () =>
			{
				PrintForm form = new PrintForm();
				bool printed = false;
				form.PrintEvent += sender => printed = true;
				form.UpdateReportEvent += sender => { };
				Control page = form.Controls["tabControl"].Controls["tabPage1"].Controls["MarginsGroupBox"];
				// 50 + 50 mm leave over 100 mm of the paper's width: printed.
				((NumericUpDown)page.Controls["LeftUpDown"]).Value = 50;
				((NumericUpDown)page.Controls["RightUpDown"]).Value = 50;
				Dialogs.Click(form, "PrintButton_Click");
				Assert.True(printed);
				printed = false;
				((NumericUpDown)page.Controls["LeftUpDown"]).Value = 100;
				((NumericUpDown)page.Controls["RightUpDown"]).Value = 100;
				// 100 + 100 mm does not print and raises a box.
				Dialogs.Click(form, "PrintButton_Click");
				// A printer that can't be loaded is refused when chosen, then printing refuses the empty printer.
				ComboBox printers = (ComboBox)form.Controls["tabControl"].Controls["tabPage1"].Controls["PaperGroup"].Controls["PrinterCombo"];
				// The name is added and selected at once; the change handler is then run by hand.
				printers.SelectedIndex = printers.Items.Add("missing printer");
				Dialogs.Click(form, "PrinterCombo_SelectedIndexChanged");
				Assert.Equal(-1, printers.SelectedIndex);
				Dialogs.Click(form, "PrintButton_Click");
				Assert.False(printed);
			});
			// Three boxes: the margins, the printer that can't be loaded, and printing with no
			// printer.
			Assert.Equal(3, messages.Count);
		}
	}

	/// <summary>Runs code with a registry value set, closing each modal dialog it opens (handing it to a callback first).</summary>
	internal static class Dialogs
	{
		public static void Run(string key, string name, string value, Action<Form> onDialog, Action body)
		{
			// Set under HKEY_LOCAL_MACHINE for the body's run, then put back, or deleted if it did
			// not exist before.
			RegistryKey k = Registry.LocalMachine.CreateSubKey(key);
			object old = k.GetValue(name);
			k.SetValue(name, value);
			// Each 200 ms the first open modal form is handed to onDialog and closed; one form a
			// tick, so nested dialogs close over several ticks.
			Timer timer = new Timer { Interval = 200 };
			timer.Tick += (s, e) =>
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f.Modal)
					{
						onDialog(f);
						// Closed even when the callback has already closed it, for example by
						// clicking Save.
						f.Close();
						break;
					}
				}
			};
			timer.Start();
			try
			{
				// Runs on this thread; its modal dialogs pump messages, which lets the timer tick
				// while they are open.
				body();
			}
			finally
			{
				// Timer disposed and value restored even when the body throws.
				timer.Dispose();
				if (old == null) k.DeleteValue(name, false); else k.SetValue(name, old);
				k.Close();
			}
		}

		public static void Click(Form form, string handler)
		{
			// Found by name alone and called with the form as sender and empty event arguments,
			// the shape of a Click handler.
			form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
		}
	}
}
