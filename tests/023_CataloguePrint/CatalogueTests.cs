/*
 * Checks the catalogue report maker and form. A catalogue page image taller than the printable
 * area is cut into page-high tiles after the table, and an empty table adds no section. The
 * catalogue form prints the page the host describes in its PrintEvent. Templates are built from
 * PrintFormTests' fragments, and file and message dialogs are worked through Dialogs.Run.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CataloguePrint;
using M3CustomControls;
using ReportEngine;
using Xunit;

namespace Embroidery.Tests
{
	public class CatalogueTests
	{
		[Fact]
		public void CatalogueReportMaker_TilesAPageImageLargerThanTheArea_AndSavesPageBitmaps()
		{
			string dir = TestFiles.NewFolder();
			string template = Path.Combine(dir, "Catalogue.xml");
			// One green row in the table, then a 40 by 60 px blue image drawn 100 by 600.
			File.WriteAllText(template, "<report><datasource>" + PrintFormTests.Source("<record><Name>Folder</Name><Color>#00FF00</Color></record>") +
				"</datasource><layout>" + PrintFormTests.Header + "<container direction='vertical'>" + PrintFormTests.Table + "<catalogue active='true'><BitmapPagePath>" +
				PrintFormTests.Image(dir, 40, 60) + "</BitmapPagePath><BitmapWidth>100</BitmapWidth><BitmapHeight>600</BitmapHeight></catalogue></container></layout></report>");
			CatalogueReportMaker maker = new CatalogueReportMaker { catalogueReportPath = template, culture = "en-US", firstPass = false };
			ReportDocument doc = PrintFormTests.A4Document(maker);
			doc.printToBmpFile = true;
			doc.bmpFilePath = Path.Combine(dir, "catalogue.bmp");
			// Pages go to one bitmap file each at 50 dpi, the resolution HeaderHasText is measured
			// for.
			doc.bmpFileResolution = 50;
			new PrintLogic { document = doc }.Print(null, null);
			// 600 mm on a 247 mm high area: 3 tiles, one a page, after the table's page.
			Assert.Equal(4, doc.TotalPages);
			Assert.Equal(4, PrintFormTests.PageFiles(doc.bmpFilePath).Count);
			Assert.All(PrintFormTests.PageFiles(doc.bmpFilePath), page => Assert.True(PrintFormTests.HeaderHasText(page)));
			using (Bitmap first = new Bitmap(PrintFormTests.PageFiles(doc.bmpFilePath)[0]))
			{
				// The green of the row's colour cell shows on the table's page.
				Assert.True(PrintFormTests.Has(first, c => c.G > 200 && c.R < 50 && c.B < 50));
			}

			// Saved as the user does, through the file dialog: one file a page, the first one shown before. A folder
			// that is not there shows the error box first.
			SaveFileForm save = new SaveFileForm(doc.bmpFilePath, 4);
			// The form shows the first page as soon as it is built.
			Assert.NotNull(((ImagePanel)save.Controls.Find("ipImage", true)[0]).Image);
			int errors = 0;
			// The first name points into a folder that does not exist, the second into the test
			// folder; each pass opens the save dialog again.
			foreach (string name in new[] { Path.Combine(dir, "none", "saved"), Path.Combine(dir, "saved") })
			{
				Dialogs.Run("Software\\Bellario_UD", "Language", "English", dialog =>
				{
					// The error box is only counted; Run closes it after the callback.
					if (dialog.GetType().Name == "MessageBoxForm") { errors++; return; }
					// The combo box is found by the default name it shows, then the path is typed
					// over it.
					BackupToolTests.FindAll<ComboBox>(dialog).First(c => c.Text == "catalogue").Text = name;
					BackupToolTests.FindAll<Button>(dialog).First(b => b.Text == "Save").PerformClick();
				}, () => Dialogs.Click(save, "btnSave_Click"));
			}
			Assert.Equal(1, errors);
			Assert.Equal(4, PrintFormTests.PageFiles(Path.Combine(dir, "saved.bmp")).Count);
			// Every saved file starts with BM, the bitmap file signature.
			Assert.All(PrintFormTests.PageFiles(Path.Combine(dir, "saved.bmp")), page => Assert.Equal("BM", File.ReadAllText(page).Substring(0, 2)));
		}

		[Fact]
		public void CatalogueReportMaker_AnEmptyTableLeavesTheTableBeforeIt()
		{
			string template = Path.Combine(TestFiles.NewFolder(), "Catalogue.xml");
			File.WriteAllText(template, PrintFormTests.TableThenEmptyTable("<record><Name>Folder</Name><Color>#00FF00</Color></record>"));
			CatalogueReportMaker maker = new CatalogueReportMaker { catalogueReportPath = template, culture = "en-US" };
			ReportDocument doc = PrintFormTests.A4Document(maker);
			// Laying out is enough; nothing is printed.
			maker.MakeDocument(doc);
			// The last section is the first table with top margin 0; a laid-out empty table would
			// have added one with top 9.
			Assert.Equal(0f, PrintFormTests.Body(doc).Last().MarginTop);
		}

		[Fact]
		public void CatalogueForm_SaveToFile_PrintsThePageTheHostMade()
		{
			string dir = TestFiles.NewFolder();
			string config = Path.Combine(dir, "SelriRa", "Config");
			Directory.CreateDirectory(config);
			// The form's template is this copy under the config home WithConfigHome sets for the
			// run.
			File.Copy(TestFiles.Config("appdata/SelriRa/Config/Catalogue.xml"), Path.Combine(config, "Catalogue.xml"));
			string image = PrintFormTests.Image(dir, 30, 20);
			string shownPages = null;
			TestFiles.WithConfigHome(dir, () =>
			{
				Dialogs.Run("Software\\Bellario_UD", "Language", "English", dialog => shownPages = dialog.Controls["txtTotalPages"].Text, () =>
				{
					CatalogueForm form = new CatalogueForm();
					// Margins of 50 + 50 mm leave over 100 mm of the paper's width, room for the 60 mm page.
					((NumericUpDown)form.Controls.Find("LeftUpDown", true)[0]).Value = 50;
					((NumericUpDown)form.Controls.Find("RightUpDown", true)[0]).Value = 50;
					// Rewrites the template's catalogue entry to the 60 by 40 blue image and then
					// prints, as the host does in this event.
					form.PrintEvent += sender =>
					{
						XmlDocument xml = new XmlDocument();
						xml.Load(Path.Combine(config, "Catalogue.xml"));
						XmlNode catalogue = xml.SelectSingleNode("//catalogue");
						catalogue["BitmapPagePath"].InnerText = image;
						catalogue["BitmapWidth"].InnerText = "60";
						catalogue["BitmapHeight"].InnerText = "40";
						xml.Save(Path.Combine(config, "Catalogue.xml"));
						((CatalogueForm)sender).DoPrintReport();
					};
					Dialogs.Click(form, "SaveFileButton_Click");
					Assert.Equal(1, form.TotalPages);
					// The page is drawn into a fixed file in the temporary folder; its blue pixels
					// come from the image.
					using (Bitmap page = new Bitmap(Path.Combine(Path.GetTempPath(), "tmpCatalogue.bmp")))
					{
						Assert.True(PrintFormTests.Has(page, c => c.B > 200 && c.R < 50 && c.G < 50));
					}
				});
			});
			// The page count box, closed by Run, showed one page.
			Assert.Equal("1", shownPages);
		}
	}
}
