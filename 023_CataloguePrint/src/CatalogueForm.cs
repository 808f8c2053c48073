using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Threading;
using System.Globalization;
using CataloguePrint.Properties;
using M3XmlDataManager;
using Microsoft.Win32;
using ReportEngine;

namespace CataloguePrint
{
	public partial class CatalogueForm : Form
	{
		// ============================================================
		// Delegati
		// ============================================================
		public delegate void NotifyHandler(object thisObj);


		// ============================================================
		// Variabili private
		// ============================================================
		private const int CATALOGUE_FORM_BASE_RESOURCE = 100;

		private const string TMP_IMAGE_CATALOGUE_NAME = "tmpCatalogue";

		public event NotifyHandler PreviewEvent = null;
		public event NotifyHandler PrintEvent = null;

		private LanguageManager m_LanguageManager = null;

		private XmlDocument xmlDoc = new XmlDocument();
		private CatalogueReportMaker catalogueReportMaker = null;
		private ReportDocument catalogueReportDocument = null;
		private bool previewMode = false;
		private string m_CatalogueReportPath = null;
		private string m_FilePath = null;
		private string m_ImageFilePath = null;
		private CultureInfo currentCulture = null;


		// ============================================================
		// Proprieta' pubbliche
		// ============================================================
		public string FilePath
		{
			get { return m_FilePath; }
			set { m_FilePath = value; }
		}

		public string ImageFilePath
		{
			get { return m_ImageFilePath; }
			set { m_ImageFilePath = value; }
		}

		public bool PrintToBmpFile
		{
			// Reports false/0 until the report document exists, which is only during the
			// constructor.
			get { return (catalogueReportDocument != null) ? catalogueReportDocument.printToBmpFile : false; }
		}

		public int TotalPages
		{
			get { return (catalogueReportDocument != null) ? catalogueReportDocument.TotalPages : 0; }
		}

		public bool IsEnabledRealView
		{
			get { return RealViewCheckBox.Checked; }
		}

		public string FontName
		{
			get { return FontNameComboBox.Text; }
		}

		public float FontSize
		{
			get { return (float)FontSizeUpDown.Value; }
		}

		public float IconSizeInMm
		{
			get { return (float)IconSizeUpDown.Value; }
		}

		public float IconHorizontalSpacingInMm
		{
			get { return (float)HorizontalSpacingUpDown.Value; }
		}

		public float IconVerticalSpacingInMm
		{
			get { return (float)VerticalSpacingUpDown.Value; }
		}

		public int ResolutionFactor
		{
			get { return (int)ResolutionFactorUpDown.Value; }
		}
		 
		public bool IsEnabledIconInformation
		{
			get { return InformationCheckBox.Checked; }
		}

		public bool IsEnabledStitchCount
		{
			get { return StitchCountCheckBox.Checked; }
		}
	

		// ============================================================
		// Costruttore
		// ============================================================
		public CatalogueForm()
		{
			// Gestione ResourceManager
			m_LanguageManager = new LanguageManager(Resources.ResourceManager, CATALOGUE_FORM_BASE_RESOURCE);

			// Recupero parametri di registro per la lingua
			string lang = "";
			lang = GetRegistryOption("SOFTWARE\\Bellario_UD", "Language");
			string langCulture = "en-US";
			// Any value not listed, including an empty one when the registry entry is missing,
			// keeps "en-US".
			if (lang.Equals("English"))
			{
				langCulture = "en-US";
			}
			else if (lang.Equals("Italian"))
			{
				langCulture = "it-IT";
			}
			else if (lang.Equals("French"))
			{
				langCulture = "fr-FR";
			}
			else if (lang.Equals("Spanish"))
			{
				langCulture = "es-ES";
			}
			else if (lang.Equals("Portuguese"))
			{
				langCulture = "pt-PT";
			}
			else if (lang.Equals("German"))
			{
				langCulture = "de-DE";
			}
		
			// Imposto la cultura relativa alla lingua
			currentCulture = new CultureInfo(langCulture);
			// The culture is set before InitializeComponent so the designer's ApplyResources loads
			// labels in this language.
			Thread.CurrentThread.CurrentCulture = currentCulture;
			Thread.CurrentThread.CurrentUICulture = currentCulture;

			InitializeComponent();

			// Definisco il path del file di configurazione
			string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			// The configuration lives under the roaming application-data folder. Every Read/Save
			// method loads it again, so the file must exist before the dialog is built.
			m_CatalogueReportPath = documentsPath + "\\SelriRa\\Config\\Catalogue.xml";

			m_FilePath = string.Empty;
			m_ImageFilePath = string.Empty;

			//
			// Popolo la combo box contenente i nomi dei font installati sul sistema
			//
			foreach (FontFamily family in FontFamily.Families)
			{
				FontNameComboBox.Items.Add(family.Name);
			}

			//
			// Istanzio l'oggetto che gestisce il documento di stampa
			//
			catalogueReportMaker = new CatalogueReportMaker();
			catalogueReportMaker.catalogueReportPath = m_CatalogueReportPath;
			catalogueReportMaker.culture = langCulture;

			//
			// Istanzio il documento di stampa a cui assegno l'oggetto
			// che crea il documento
			//
			catalogueReportDocument = new ReportDocument();
			catalogueReportDocument.ReportMaker = catalogueReportMaker;

			//
			// Leggo l'xml e valorizzo i controlli con i valori dettati dall'utente
			//
			ReadUserDefaults();

			//
			// Aggiorno il documento di stampa in funzione delle scelte dell'utente sui controlli
			//
			UpdateDocument();

			//
			// Leggo l'xml e valorizzo i controlli con i valori dettati dall'utente
			// a partire dalla stampante e dal tipo di carta selezionati
			//
			ReadPrinterDefaults(catalogueReportDocument.PrinterSettings.PrinterName, FormatCombo.Text);

			//
			// Leggo l'xml e valorizzo i controlli con i valori dettati dall'utente
			//
			ReadCatalogueDefaults();
		}
		 

		// ============================================================
		// Lettura utente, stampante e catalogo predefiniti su XML
		// ============================================================
		public void ReadUserDefaults()
		{
			string printerName = "";
			string format = "";

			// Popolo il combo box contenente le stampanti installate
			PopulateInstalledPrintersCombo();

			// Leggo l'xml
			xmlDoc.Load(m_CatalogueReportPath);

			XmlNode userDefaultsNode = xmlDoc.SelectSingleNode("/report/userdefaults");

			// Recupero i valori predefiniti dalla sezione userdefaults
			bool hasUserDefaults = (userDefaultsNode != null);
			bool ret = hasUserDefaults;
			if (ret)
			{
				// Recupero l'eventuale nome della stampante predefinita dettato dall'utente
				XmlNode printerNameNode = userDefaultsNode.SelectSingleNode("PrinterName");
				ret = (printerNameNode != null);
				if (ret)
				{
					// Se il nome della stampante dettata dall'utente esiste ancora nel
					// sistema nella lista delle stampanti installate la prendo come predefinita
					ret = IsComboBoxItem(PrinterCombo, printerNameNode.InnerText);
				}
				if (ret)
				{
					// In questo caso la stampante dettata dall'utente esiste ancora
					printerName = printerNameNode.InnerText;
				}
			}

			// In caso di stampante non dettata dall'utente o non piu' valida prendo quella
			// definita come predefinita nel sistema
			bool isSystemPrinter = false;
			if (!ret)
			{
				isSystemPrinter = true;
				// Before any name is assigned, PrinterSettings holds the system default printer,
				// which becomes the fallback here.
				printerName = catalogueReportDocument.PrinterSettings.PrinterName;
			}

			
			//
			// Imposto la stampante caricata precedentemente
			//
			try
			{
				// Assigning a name can throw or leave IsValid false. Either way the code below
				// ends with an empty printer name and cleared paper combos.
				catalogueReportDocument.PrinterSettings.PrinterName = printerName;

				// Se l'utente ha specificato una sua stampante predefinita
				if (ret)
				{
					// Se la stampante specificata dall'utente e' gia' stata aggiunta alla combo box e definita correttamente
					ret = (catalogueReportDocument.PrinterSettings.IsValid) ? PopulatePaperPropertiesCombos() : false;
				}
				else if (isSystemPrinter)
				{
					// Se la stampante di sistema e' gia' stata aggiunta alla combo box e definita correttamente
					isSystemPrinter = (catalogueReportDocument.PrinterSettings.IsValid) ? PopulatePaperPropertiesCombos() : false;
				}
			}
			catch (Exception /*exc*/)
			{
				printerName = "";
				catalogueReportDocument.PrinterSettings.PrinterName = printerName;
				ret = false;
				isSystemPrinter = false;
			}


			// Recupero il tipo di carta in funzione della stampante scelta
			if (ret)
			{
				// Recupero l'eventuale tipo di carta predefinito dettato dall'utente
				XmlNode printerFormatNode = userDefaultsNode.SelectSingleNode("PrinterFormat");

				// Se il tipo di carta dettato dall'utente esiste ancora nel
				// sistema nella lista dei formati lo prendo come predefinito
				bool formatFound = (printerFormatNode != null);
				if (formatFound)
				{
					formatFound = IsComboBoxItem(FormatCombo, printerFormatNode.InnerText);
				}
				if (formatFound)
				{
					// In questo caso il tipo di carta dettato dall'utente esiste ancora
					format = printerFormatNode.InnerText;
				}
				else
				{
					// Se il tipo di carta dettato dall'utente non esiste ancora nel sistema
					// prendo come predefinito quello della maschini di sistema
					format = catalogueReportDocument.PrinterSettings.DefaultPageSettings.PaperSize.PaperName;
				}
			}
			else if (isSystemPrinter)
			{
				// Se il tipo di carta dettato dall'utente non esiste ancora nel sistema
				// prendo come predefinito quello della maschini di sistema
				format = catalogueReportDocument.PrinterSettings.DefaultPageSettings.PaperSize.PaperName;
			}

			// The handlers are detached while the combos are set in code. Otherwise setting
			// PrinterCombo.Text would run PrinterCombo_SelectedIndexChanged, which replaces the
			// saved format with the printer's default paper.
			PrinterCombo.SelectedIndexChanged -= new System.EventHandler(this.PrinterCombo_SelectedIndexChanged);
			FormatCombo.SelectedIndexChanged -= new System.EventHandler(this.FormatCombo_SelectedIndexChanged);

			// When neither the user's printer nor the system one could be set up, both combos are
			// left without a selection rather than showing a stale name.
			if ((ret) || (isSystemPrinter))
			{
				// Imposto come stampante/tipo carta predefiniti quelli letti dal file XML
				PrinterCombo.Text = printerName;
				FormatCombo.Text = format;
			}
			else
			{
				// Imposto come stampante predefinita nel sistema e tipo carta NON customizzato
				printerName = "";
				format = "";
				catalogueReportDocument.PrinterSettings.PrinterName = printerName;
				PopulatePaperPropertiesCombos();
				PrinterCombo.SelectedIndex = -1;
				FormatCombo.SelectedIndex = -1;
			}

			PrinterCombo.SelectedIndexChanged += new System.EventHandler(this.PrinterCombo_SelectedIndexChanged);
			FormatCombo.SelectedIndexChanged += new System.EventHandler(this.FormatCombo_SelectedIndexChanged);


			// Valorizzo il campo testo di intestazione del documento
			string text = "";
			if (hasUserDefaults)
			{
				XmlNode headerNode = userDefaultsNode.SelectSingleNode("Header");
				if (headerNode != null)
				{
					text = headerNode.InnerText;
				}
			}
			HeaderTextBox.Text = text;

			// Attivo la stampa dell'intestazione
			bool isChecked = false;
			if (hasUserDefaults)
			{
				XmlNode headerCheckedNode = userDefaultsNode.SelectSingleNode("HeaderChecked");
				if (headerCheckedNode != null)
				{
					// Anything other than exactly "0" turns the header on, including an empty
					// element.
					isChecked = (headerCheckedNode.InnerText != "0");
				}
			}
			HeaderCheckBox.Checked = isChecked;

			// Attivo la stampa della real-view dell'immagine del punto
			bool isRealViewChecked = false;
			if (hasUserDefaults)
			{
				XmlNode realviewCheckedNode = userDefaultsNode.SelectSingleNode("RealViewChecked");
				if (realviewCheckedNode != null)
				{
					isRealViewChecked = (realviewCheckedNode.InnerText != "0");
				}
			}
			RealViewCheckBox.Checked = isRealViewChecked;
		}
		 
		public void ReadPrinterDefaults(string Source, string Format)
		{
			string separator = "";

			// Recupero il separatore dei decimali dal CultureInfo relativo alla lingua
			separator = currentCulture.NumberFormat.NumberDecimalSeparator;

			// Forzo al separatore dei decimali al "."
			currentCulture.NumberFormat.NumberDecimalSeparator = ".";

			//
            // Leggo il documento di configurazione XML
            //
			xmlDoc.Load(m_CatalogueReportPath);

			// Istanzio gli oggetti ed i valori da recuperare
			XmlNode defaultsNode = xmlDoc.SelectSingleNode("/report/defaults");
			// Assumes /report/defaults exists, and that every "default" child has both a "printer"
			// and a "paper" attribute. Without them this line and the attribute reads below fail.
			XmlNodeList childNodes = defaultsNode.SelectNodes("default");

			bool ret = false;

			// Cerco il nodo corrispondente alla stampante/formato dettati dall'utente
			foreach (XmlNode childNode in childNodes)
			{
				string printer = childNode.Attributes.GetNamedItem("printer").Value;
				string paper = childNode.Attributes.GetNamedItem("paper").Value;

				// Se il nodo corrisponde
				if ((printer.Equals(Source)) &&
					(paper.Equals(Format)))
				{
					ret = true;

					XmlNodeList grandChildNodes = childNode.ChildNodes;
					
					// Leggo le informazioni lette dal file XML
					foreach (XmlNode grandChildNode in grandChildNodes)
					{
						// Leggo i margini
						if (grandChildNode.Name.Equals("leftmargin"))
						{
							 try
							 {
							 	// Convert.ToInt16 catches only badly formed text. A number outside
							 	// the control's Minimum/Maximum makes NumericUpDown throw
							 	// ArgumentOutOfRangeException, which is not caught here.
							 	LeftUpDown.Value = Convert.ToInt16(grandChildNode.InnerText);
							 }
							 catch (FormatException /*exc*/)
							 {
							 	LeftUpDown.Value = 20;
							 }
						}
						else if (grandChildNode.Name.Equals("rightmargin"))
						{
							 try
							 {
								RightUpDown.Value = Convert.ToInt16(grandChildNode.InnerText);
							 }
							 catch (FormatException /*exc*/)
							 {
							 	RightUpDown.Value = 20;
							 }
						}
						else if (grandChildNode.Name.Equals("topmargin"))
						{
							 try
							 {
								TopUpDown.Value = Convert.ToInt16(grandChildNode.InnerText);
							 }
							 catch (FormatException /*exc*/)
							 {
							 	TopUpDown.Value = 20;
							 }
						}
						else if (grandChildNode.Name.Equals("bottommargin"))
						{
							 try
							 {
								BottomUpDown.Value = Convert.ToInt16(grandChildNode.InnerText);
							 }
							 catch (FormatException /*exc*/)
							 {
							 	BottomUpDown.Value = 20;
							 }
						}
						// Leggo l'orientamento
						else if (grandChildNode.Name.Equals("orientation"))
						{
							// Any orientation text other than exactly "Portrait" selects
							// landscape.
							if (grandChildNode.InnerText.Equals("Portrait"))
							{
								PortraitButton.Checked = true;
							}
							else
							{
								LandscapeButton.Checked = true;
							}
						}
						// Leggo se attivare la stampa dell'intestazione
						else if (grandChildNode.Name.Equals("header"))
						{
							// This section stores flags as "1"/"0", and only "1" counts as
							// checked. The userdefaults section treats anything but "0" as
							// checked, and the catalogue section uses "true".
							HeaderCheckBox.Checked = grandChildNode.InnerText.Equals("1");
						}
						// Leggo se attivare la stampa dell'immagine del punto in reale dimensioni
						else if (grandChildNode.Name.Equals("realview"))
						{
							RealViewCheckBox.Checked = grandChildNode.InnerText.Equals("1");
						}
					}
					break;
				}
			}
			
			// Se non ho trovato alcuna corrispondenza utilizzo valori di default
            if (!ret)
            {
                LeftUpDown.Value = 20;
                RightUpDown.Value = 20;
                TopUpDown.Value = 20;
                BottomUpDown.Value = 20;
                PortraitButton.Checked = true;
                HeaderCheckBox.Checked = false;
                RealViewCheckBox.Checked = false;
            }

			currentCulture.NumberFormat.NumberDecimalSeparator = separator;
		}
		 
		public void ReadCatalogueDefaults()
		{
			string separator = "";

			// Recupero il separatore dei decimali dal CultureInfo relativo alla lingua
			separator = currentCulture.NumberFormat.NumberDecimalSeparator;

			// Forzo al separatore dei decimali al "."
			currentCulture.NumberFormat.NumberDecimalSeparator = ".";

			//
			// Leggo il documento di configurazione XML
			//
			xmlDoc.Load(m_CatalogueReportPath);

			// Valori di defaults
			HorizontalSpacingUpDown.Value = 8;
			VerticalSpacingUpDown.Value = 8;
			ResolutionFactorUpDown.Value = 4;
			IconSizeUpDown.Value = 32;
			// Needs at least one installed font family in the combo; otherwise index 0 throws.
			FontNameComboBox.SelectedIndex = 0;
			FontSizeUpDown.Value = 6;
			RealViewCheckBox.Checked = false;
			InformationCheckBox.Checked = true;
			StitchCountCheckBox.Checked = false;

			// Leggo i valori predefiniti dall'XML
			XmlNode layoutNode = xmlDoc.SelectSingleNode("/report/layout/container/catalogue");
			// Assumes /report/layout/container/catalogue exists; a missing node makes layoutNode
			// null.
			XmlNodeList childNodes = layoutNode.ChildNodes;
			foreach (XmlNode childNode in childNodes)
			{
				if (childNode.Name.Equals("horizontalspacing"))
				{
					 try
					 {
						HorizontalSpacingUpDown.Value = Convert.ToInt16(childNode.InnerText);
					 }
					 catch (FormatException /*exc*/)
					 {
						HorizontalSpacingUpDown.Value = 8;
					 }
				}
				else if (childNode.Name.Equals("verticalspacing"))
				{
					 try
					 {
						VerticalSpacingUpDown.Value = Convert.ToInt16(childNode.InnerText);
					 }
					 catch (FormatException /*exc*/)
					 {
						VerticalSpacingUpDown.Value = 8;
					 }
				}
				else if (childNode.Name.Equals("resolutionfactor"))
				{
					 try
					 {
						ResolutionFactorUpDown.Value = Convert.ToInt16(childNode.InnerText);
					 }
					 catch (FormatException /*exc*/)
					 {
						ResolutionFactorUpDown.Value = 4;
					 }
				}
				else if (childNode.Name.Equals("imagesize"))
				{
					 try
					 {
						IconSizeUpDown.Value = Convert.ToInt16(childNode.InnerText);
					 }
					 catch (FormatException /*exc*/)
					 {
						IconSizeUpDown.Value = 32;
					 }
				}
				else if (childNode.Name.Equals("fontname"))
				{
					 try
					 {
						// Setting Text on a DropDownList combo never throws FormatException. A
						// font name that is not installed leaves the selection from the line above
						// unchanged instead of reaching the catch.
						FontNameComboBox.Text = childNode.InnerText;
					 }
					 catch (FormatException /*exc*/)
					 {
						FontNameComboBox.SelectedIndex = 0;
					 }
				}
				else if (childNode.Name.Equals("fontsize"))
				{
					 try
					 {
						FontSizeUpDown.Value = Convert.ToInt16(childNode.InnerText);
					 }
					 catch (FormatException /*exc*/)
					 {
						FontSizeUpDown.Value = 6;
					 }
				}
				else if (childNode.Name.Equals("realview"))
				{
					// Catalogue flags are written as "true"/"false" by the bool overload of
					// EnableLayoutElement, so only the exact lowercase "true" turns them on.
					RealViewCheckBox.Checked = childNode.InnerText.Equals("true");
				}
				else if (childNode.Name.Equals("information"))
				{
					InformationCheckBox.Checked = childNode.InnerText.Equals("true");
				}
				else if (childNode.Name.Equals("stitchcount"))
				{
					StitchCountCheckBox.Checked = childNode.InnerText.Equals("true");
				}
			}

			currentCulture.NumberFormat.NumberDecimalSeparator = separator;
		}


		// ============================================================
		// Stampa
		// ============================================================
		public void PrintTestReport(bool printToBmpFile = false)
		{
			// Imposto la modalita' di stampa per il ReportMaker (stampa di prova)
			catalogueReportMaker.firstPass = true;

			// Definizione del PrintLogic (logica di stampa)
			PrintLogic pl = new PrintLogic();

			//
			// Configuro oltre che per la stampa anche per la generazione dell'immagine su file
			//
			catalogueReportDocument.printToBmpFile = printToBmpFile;
			catalogueReportDocument.bmpFilePath = string.Empty;
			if (printToBmpFile)
			{
				// The bitmap is written to the temp folder, named after the design file without
				// its extension, or "tmpCatalogue" when no file is set. Example: "C:\x\rose.dst"
				// gives "<temp>\rose.bmp".
				string fileName = TMP_IMAGE_CATALOGUE_NAME;
				if (!string.IsNullOrEmpty(m_FilePath))
				{
					fileName = Path.GetFileNameWithoutExtension(m_FilePath);
				}
				fileName += ".bmp";
				catalogueReportDocument.bmpFilePath = Path.GetTempPath() + fileName;
				// The resolution comes from udImageDpi, limited by the designer to 50 to 800 dpi
				// in steps of 50.
				catalogueReportDocument.bmpFileResolution = Convert.ToInt32(udImageDpi.Value);
			}

			// Imposto il documento da elaborare
			pl.document = catalogueReportDocument;

			// Eseguo un test di stampa per ricevere le dimensioni del contenitore Catalogo
			float fCatalogueWidthInCm = pl.TestPrint(null, null);

			// Recupero l'area di stampa
			float fAreaWidthInCm = 0, fAreaHeightInCm = 0;
			catalogueReportMaker.GetArea(catalogueReportDocument, ref fAreaWidthInCm, ref fAreaHeightInCm);

			// Recupero l'area inizio stampa dalle dimensioni del contenitore Catalogo
			fAreaHeightInCm -= fCatalogueWidthInCm;

			// Al report maker riporto l'area disponibile
			catalogueReportMaker.availableWidth = fAreaWidthInCm;
			catalogueReportMaker.availableHeight = fAreaHeightInCm;

			// Salvo l'area disponibile per il report
			SaveAvailableSpace(fAreaWidthInCm, fAreaHeightInCm);

			// Notifico la fine della stampa di prova
			ExecuteNotifyEvent();
		}
		 
		// Vera e propria stampa
		public void DoPrintReport()
        {
			// Imposto la modalita' di stampa per il ReportMaker (stampa vera e propria)
			catalogueReportMaker.firstPass = false;

			// Definizione delle classi per la stampa
			PrintLogic printLogic = new PrintLogic();
			// previewMode is set by the button handlers. This method uses whatever the last
			// Preview, Print or Save click left.
			catalogueReportDocument.ForPreview = previewMode;

			// Imposto il documento da elaborare
			printLogic.document = catalogueReportDocument;

			// Avvio la generazione del documento
			if (previewMode)
			{
				printLogic.Preview(null, null);
			}
			else
			{
				printLogic.Print(null, null);
			}

			// Se la stampa e' anche su bitmap salvo l'immagine sul file
			if (catalogueReportDocument.printToBmpFile)
			{
				SaveFile();
			}

			// Elimino il bitmap dalla memoria
			if (catalogueReportMaker.printedImage != null)
			{
				catalogueReportMaker.printedImage.Dispose();
			}

			// Chiudo e dealloco il file stampa bitmap
			if (catalogueReportMaker.fileImage != null)
			{
				catalogueReportMaker.fileImage.Close();
				catalogueReportMaker.fileImage.Dispose();
				// Cleared so the next run's check does not close a disposed stream.
				catalogueReportMaker.fileImage = null;
			}
		}

        
		// ============================================================
		// Gestione eventi
		// ============================================================
		private void PreviewButton_Click(System.Object sender, System.EventArgs e)
		{
            // Verifico se la stampante e' valida
			if (catalogueReportDocument.PrinterSettings.IsValid == false)
			{
				MessageBox.Show(this, m_LanguageManager.GetResourceString(1), m_LanguageManager.GetResourceString(0), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// Preview, Print and Save all write the XML (SavePrinterDefaults, SaveAvailableSpace)
			// to drive this run, then restore the copy. Only the Default button keeps settings in
			// the file. On the early return below, nothing has been written yet, and the "_copy"
			// file stays on disk until the next backup overwrites it.
			BackupReportFile();

			previewMode = true;

			//
			// Aggiorno il documento di stampa in funzione delle scelte dell'utente sui controlli
			//
			UpdateDocument();

			// Verifico che i margini scelti siano compatibili con la stampante/formato
			if (ValidMargins() == false)
			{
				MessageBox.Show(this, m_LanguageManager.GetResourceString(2), m_LanguageManager.GetResourceString(0), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			//
			// Salvo i parametri scelti dall'utente nell'XML
			//
			SavePrinterDefaults();

			//
			// Eseguo la stampa di prova
			//
			PrintTestReport();

			// Restore must come after PrintTestReport, because the test pass and the notified
			// handlers read the temporary values from the XML.
			RestoreReportFile();
		}

		private void PrintButton_Click(System.Object sender, System.EventArgs e)
		{
			// Verifico se la stampante e' valida
			if (catalogueReportDocument.PrinterSettings.IsValid == false)
			{
				MessageBox.Show(this, m_LanguageManager.GetResourceString(1), m_LanguageManager.GetResourceString(0), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			BackupReportFile();

			previewMode = false;

			//
			// Aggiorno il documento di stampa in funzione delle scelte dell'utente sui controlli
			//
			UpdateDocument();

			// Verifico che i margini scelti siano compatibili con la stampante/formato
			if (ValidMargins() == false)
			{
				MessageBox.Show(this, m_LanguageManager.GetResourceString(2), m_LanguageManager.GetResourceString(0), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			//
			// Salvo i parametri scelti dall'utente nell'XML
			//
			SavePrinterDefaults();

			//
			// Eseguo la stampa di prova
			//
			PrintTestReport();

			RestoreReportFile();
		}
        
		private void SaveFileButton_Click(System.Object sender, System.EventArgs e)
		{
			BackupReportFile();

			previewMode = false;

			//
			// Aggiorno il documento di stampa in funzione delle scelte dell'utente sui controlli
			//
			UpdateDocument();

			// Verifico che i margini scelti siano compatibili con la stampante/formato
			if (ValidMargins() == false)
			{
				MessageBox.Show(this, m_LanguageManager.GetResourceString(2), m_LanguageManager.GetResourceString(0), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			//
			// Salvo i parametri scelti dall'utente nell'XML
			//
			SavePrinterDefaults();

			//
			// Eseguo la stampa di prova
			//
			PrintTestReport(true);

			RestoreReportFile();
		}

       
		// ============================================================
		// Gestione eventi
		// ============================================================
		private void LeftUpDown_Enter(object sender, System.EventArgs e)
		{
		    // Selects the first three characters on entry, enough for the largest margin value, so
		    // typing replaces the number.
		    LeftUpDown.Select(0, 3);
		}
		 
		private void RightUpDown_Enter(object sender, System.EventArgs e)
		{
		    RightUpDown.Select(0, 3);
		}
		 
		private void TopUpDown_Enter(object sender, System.EventArgs e)
		{
		    TopUpDown.Select(0, 3);
		}
		 
		private void BottomUpDown_Enter(object sender, System.EventArgs e)
		{
		    BottomUpDown.Select(0, 3);
		}
		
		private void HeaderCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			TitleLabel.Enabled = HeaderCheckBox.Checked;
			HeaderTextBox.Enabled = HeaderCheckBox.Checked;
		}
		 
		private void CloseFormButton_Click(System.Object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnDefault_Click(object sender, System.EventArgs e)
		{
		    // Verifico se la stampante e' valida
		    if (catalogueReportDocument.PrinterSettings.IsValid == true)
		    {
		    	SaveUserDefaults();
		    	SavePrinterDefaults();
		    }
		    else
		    {
		        MessageBox.Show(this, m_LanguageManager.GetResourceString(1), m_LanguageManager.GetResourceString(0), MessageBoxButtons.OK, MessageBoxIcon.Error);
		    }
		}

		private void btnProperties_Click(object sender, System.EventArgs e)
		{
			// Aggiorno il documento
			UpdateDocument();
		
			try
			{
				// Recupero i parametri relativi ai paramentri di stampa per poi sull di sponibilita della stampante/formato
				IntPtr ptrDevMode = catalogueReportDocument.PrinterSettings.GetHdevmode(catalogueReportDocument.DefaultPageSettings);
				IntPtr pDevMode = GlobalLock(ptrDevMode);
			
				// Ottengo la quantita di memoria che dovro' avere per contenere i parametri di stampa
				int nBytesNeeded = DocumentProperties(Handle, IntPtr.Zero, catalogueReportDocument.PrinterSettings.PrinterName, pDevMode, pDevMode, 0);

				// Alloco in memoria non managed
				IntPtr ptrDeviceMode = Marshal.AllocHGlobal(nBytesNeeded);
	
				// Richiamo la funzione per ottenere la configurazione di stampa (quella dell'utente) piu' aggiornata
				int nResult = DocumentProperties(Handle, IntPtr.Zero, catalogueReportDocument.PrinterSettings.PrinterName, ptrDeviceMode, pDevMode, 14);
				// The locked pointer is also passed as input to the second call, so unlocking has
				// to wait until that call returns.
				GlobalUnlock(ptrDevMode);

				// 1 = successo
				if (nResult == 1)
				{
					// Imposta gli hDEVMODE attachati al gestore di report
					catalogueReportDocument.PrinterSettings.SetHdevmode(ptrDeviceMode);
					catalogueReportDocument.PrinterSettings.DefaultPageSettings.SetHdevmode(ptrDeviceMode);

					// Aggiorno i combo box di tipo carta e source
					FormatCombo.Text = catalogueReportDocument.PrinterSettings.DefaultPageSettings.PaperSize.PaperName;
					SourceCombo.Text = catalogueReportDocument.PrinterSettings.DefaultPageSettings.PaperSource.SourceName;

					// Aggiorna i radio button dell'orientamento
					PortraitButton.Checked = !catalogueReportDocument.PrinterSettings.DefaultPageSettings.Landscape;
					LandscapeButton.Checked = catalogueReportDocument.PrinterSettings.DefaultPageSettings.Landscape;
				}

				GlobalFree(ptrDevMode);
				Marshal.FreeHGlobal(ptrDeviceMode);
			}
			catch (System.Exception /*exc*/)
			{
				MessageBox.Show(this, m_LanguageManager.GetResourceString(3), m_LanguageManager.GetResourceString(0), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}


		private void CatalogueForm_Load(object sender, EventArgs e)
		{
			// ToolTip per la stampante selezionata
			PrinterComboToolTip();
		}

		private void PrinterCombo_DropDownClosed(object sender, EventArgs e)
		{
			// ToolTip per la stampante selezionata
			PrinterComboToolTip();
		}

		private void CatalogueForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				Close();
			}
		}

		private void PrinterCombo_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			bool ret = true;
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				// Recupero la stampante
				string printername = PrinterCombo.Text;

				// Imposto la stampante
				catalogueReportDocument.PrinterSettings.PrinterName = printername;
				ret = catalogueReportDocument.PrinterSettings.IsValid;
				if (ret)
				{
					// Popolo il combo box del formato
					ret = PopulatePaperPropertiesCombos();
				}
				if (ret)
				{
					// Recupero il nome della carta predefinita della stampante
					string formatname = catalogueReportDocument.PrinterSettings.DefaultPageSettings.PaperSize.PaperName;

					// Imposto la carta di default di sistema sulla form
					FormatCombo.Text = formatname;
				}
			}
			catch (Exception /*exc*/)
			{
				ret = false;
			}

			// Imposto il cursore standard
			Cursor.Current = Cursors.Default;

			if (!ret)
			{
				PrinterCombo.SelectedIndexChanged -= new System.EventHandler(this.PrinterCombo_SelectedIndexChanged);
				FormatCombo.SelectedIndexChanged -= new System.EventHandler(this.FormatCombo_SelectedIndexChanged);

				// Imposto come stampante predefinita nel sistema e tipo carta NON customizzato
				catalogueReportDocument.PrinterSettings.PrinterName = "";
				PopulatePaperPropertiesCombos();
				PrinterCombo.SelectedIndex = -1;
				FormatCombo.SelectedIndex = -1;

				PrinterCombo.SelectedIndexChanged += new System.EventHandler(this.PrinterCombo_SelectedIndexChanged);
				FormatCombo.SelectedIndexChanged += new System.EventHandler(this.FormatCombo_SelectedIndexChanged);

				MessageBox.Show(this, m_LanguageManager.GetResourceString(1), m_LanguageManager.GetResourceString(0), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Nothing else is done here, so switching paper does not call UpdateDocument; the page
		/// settings follow the combos only at the next action.
		/// </summary>
		private void FormatCombo_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			// ============================================================
			// Richiamo la lettura dei defaults dall'xml
			// ============================================================
			ReadPrinterDefaults(catalogueReportDocument.PrinterSettings.PrinterName, FormatCombo.Text);
		}


		// ============================================================
		// Funzioni di Utilita generale
		// ============================================================
		private string GetRegistryOption(string key, string option)
		{
			// Variabili locali
			RegistryKey theKey;
			object theObj;
			string value = "";

			// ============================================================
			// Prendo il valore dal registro dell'utente corrente
			// ============================================================
			theKey = Registry.CurrentUser.OpenSubKey(key);
			if (theKey != null)
			{
				// Looks in the current user's hive first and falls back to the machine hive only
				// when the user value is missing or empty. An empty string is returned when
				// neither exists.
				theObj = theKey.GetValue(option);
				if (theObj != null)
				{
					value = theObj.ToString();
				}
				theKey.Close();
			}

			// ============================================================
			// Se non esiste prendo il valore dal registro della macchina
			// ============================================================
			if (value.Equals(""))
			{
				theKey = Registry.LocalMachine.OpenSubKey(key);
				if (theKey != null)
				{
					theObj = theKey.GetValue(option);
					if (theObj != null)
					{
						value = theObj.ToString();
					}
					theKey.Close();
				}
			}

			return value;
		}

		// ============================================================
		// Carico la lista delle stampanti installate
		// ============================================================
		private void PopulateInstalledPrintersCombo()
		{
		    //
			// Aggiorno l'elenco delle stampanti installate
			//
			PrinterCombo.Items.Clear();
			for (int i = 0; i < PrinterSettings.InstalledPrinters.Count; i++)
			{
				string name = PrinterSettings.InstalledPrinters[i];
				PrinterCombo.Items.Add(name);
			}
		}

		// ============================================================
		// Popola i combo box relativi al tipo carta e source
		// ============================================================
		private bool PopulatePaperPropertiesCombos()
		{
			// Verifico se e' stata selezionata una stampante valida
			bool ret = !string.IsNullOrEmpty(catalogueReportDocument.PrinterSettings.PrinterName);
			// An empty printer name counts as "no printer" and leads straight to emptying and
			// disabling both combos.
			if (ret)
			{
				try
				{
					FormatCombo.Enabled = false;
					SourceCombo.Enabled = false;

				    //
				    // Carico la combo del  "Paper size"
				    //
				    FormatCombo.BeginUpdate();
				    FormatCombo.Items.Clear();
				    foreach (PaperSize ps in catalogueReportDocument.PrinterSettings.PaperSizes)
				    {
				        FormatCombo.Items.Add(ps.PaperName);
				    }
				    FormatCombo.EndUpdate();
					if (catalogueReportDocument.PrinterSettings.PaperSizes.Count > 0)
					{
						// Setting Text here triggers FormatCombo_SelectedIndexChanged when it is
						// attached, which loads that paper's stored defaults.
						FormatCombo.Text = catalogueReportDocument.PrinterSettings.DefaultPageSettings.PaperSize.PaperName;
					}
				    // The combo is left disabled when the printer reports no paper sizes, and
				    // likewise for sources below.
				    FormatCombo.Enabled = (catalogueReportDocument.PrinterSettings.PaperSizes.Count > 0);

				    //
				    // Carico la combo del  "Paper source"
				    //
				    SourceCombo.BeginUpdate();
				    SourceCombo.Items.Clear();
				    foreach (PaperSource ps in catalogueReportDocument.PrinterSettings.PaperSources)
				    {
				        SourceCombo.Items.Add(ps.SourceName);
				    }
				    SourceCombo.EndUpdate();
					if (catalogueReportDocument.PrinterSettings.PaperSources.Count > 0)
					{
						SourceCombo.Text = catalogueReportDocument.PrinterSettings.DefaultPageSettings.PaperSource.SourceName;
					}
				    SourceCombo.Enabled = (catalogueReportDocument.PrinterSettings.PaperSources.Count > 0);
				}
				catch (Exception /*exc*/)
				{
					ret = false;
				}
			}


			// Altrimenti svuoto i combo box relativi
			if (!ret)
			{
				FormatCombo.Enabled = false;
				FormatCombo.Items.Clear();
				SourceCombo.Enabled = false;
				SourceCombo.Items.Clear();
			}

			return ret;
		}

		// ============================================================
		// Aggiorna documento di stampa
		// ============================================================
		private void UpdateDocument()
		{
		    // ============================================================
		    // Aggiorno i margini (da mm a centesimi di pollice)
		    // ============================================================
		    catalogueReportDocument.DefaultPageSettings.Margins.Left = (int)((Convert.ToInt32(LeftUpDown.Value) / 0.254f) + 0.5f);
		    catalogueReportDocument.DefaultPageSettings.Margins.Right = (int)((Convert.ToInt32(RightUpDown.Value) / 0.254f) + 0.5f);
		    catalogueReportDocument.DefaultPageSettings.Margins.Top = (int)((Convert.ToInt32(TopUpDown.Value) / 0.254f) + 0.5f);
		    catalogueReportDocument.DefaultPageSettings.Margins.Bottom = (int)((Convert.ToInt32(BottomUpDown.Value) / 0.254f) + 0.5f);
		
		    // ============================================================
		    // Imposto il tipo di carta
		    // ============================================================
		    foreach (PaperSize paper in catalogueReportDocument.PrinterSettings.PaperSizes)
		    {
		        // When no paper name matches the combo text, for instance after the combo was
		        // cleared, the previous PaperSize stays in place.
		        if (paper.PaperName == FormatCombo.Text)
		        {
		            catalogueReportDocument.DefaultPageSettings.PaperSize = paper;
		            break;
		        }
		    }
		
		    // ============================================================
		    // Imposto il Source del Documento
		    // ============================================================
		    foreach (PaperSource source in catalogueReportDocument.PrinterSettings.PaperSources)
		    {
		        if (source.SourceName == SourceCombo.Text)
		        {
		            catalogueReportDocument.DefaultPageSettings.PaperSource = source;
		            break;
		        }
		    }
		    
		    // ============================================================
		    // Oriento le pagine
		    // ============================================================
		    catalogueReportDocument.DefaultPageSettings.Landscape = LandscapeButton.Checked;
		}
		
		// ============================================================
		// Salva parametri dell'utente su XML
		// ============================================================
		private void SaveUserDefaults()
		{
			XmlElement attrElement = null;
			string separator = "";

			// Recupero il separatore dei decimali dal CultureInfo relativo alla lingua
			separator = currentCulture.NumberFormat.NumberDecimalSeparator;

			// Forzo al separatore dei decimali al "."
			currentCulture.NumberFormat.NumberDecimalSeparator = ".";

			//
			// Leggo il documento di configurazione XML
			//
			xmlDoc.Load(m_CatalogueReportPath);

			// Istanzio gli oggetti ed i valori da recuperare
			XmlNode reportNode = xmlDoc.SelectSingleNode("report");

			// Recupero la sezione userdefaults
			XmlNode userDefaultsNode = reportNode.SelectSingleNode("userdefaults");

			// Verifica se ci sono valori predefiniti
			bool ret = (userDefaultsNode != null);

			// Se non ho trovato alcuna corrispondenza devo aggiungere un nuovo nodo
			if (!ret)
			{
				 // AppendChild returns the node it added, so userDefaultsNode refers to the
				 // element now in the document.
				 userDefaultsNode = xmlDoc.CreateElement("userdefaults");
				 userDefaultsNode = reportNode.AppendChild(userDefaultsNode);
			}

			// ============================================================
			// Salvo il valore della stampante scelta
			// ============================================================
			XmlNode printerNameNode = userDefaultsNode.SelectSingleNode("PrinterName");
		
			// Se esite un'impostazione precedente la modifico
			ret = (printerNameNode != null);
			if (ret)
			{
				// The texts saved here are those shown in the combos, which may be empty when no
				// valid printer is selected.
				printerNameNode.InnerText = PrinterCombo.Text;
			}
			// Altrimenti la creo
			else
			{
				attrElement = xmlDoc.CreateElement("PrinterName");
				attrElement.InnerText = PrinterCombo.Text;
				userDefaultsNode.AppendChild(attrElement);
			}

			// ============================================================
			// Salvo il valore del tipo di carta scelto
			// ============================================================
			XmlNode printerFormatNode = userDefaultsNode.SelectSingleNode("PrinterFormat");

			// Se esite un'impostazione precedente la modifico
			ret = (printerFormatNode != null);
			if (ret)
			{
				printerFormatNode.InnerText = FormatCombo.Text;
			}
			// Altrimenti la creo
			else
			{
				attrElement = xmlDoc.CreateElement("PrinterFormat");
				attrElement.InnerText = FormatCombo.Text;
				userDefaultsNode.AppendChild(attrElement);
			}

			// ============================================================
			// Salvo il testo di intestazione
			// ============================================================
			XmlNode headerNode = userDefaultsNode.SelectSingleNode("Header");
		
			// Se esite un'impostazione precedente la modifico
			ret = (headerNode != null);
			if (ret)
			{
				headerNode.InnerText = HeaderTextBox.Text;
			}
			// Altrimenti la creo
			else
			{
				attrElement = xmlDoc.CreateElement("Header");
				attrElement.InnerText = HeaderTextBox.Text;
				userDefaultsNode.AppendChild(attrElement);
			}

			// ============================================================
			// Salvo il valore dell'intestazione scelto
			// ============================================================
			XmlNode headerCheckedNode = userDefaultsNode.SelectSingleNode("HeaderChecked");
		
			// Se esite un'impostazione precedente la modifico
			ret = (headerCheckedNode != null);
			if (ret)
			{
				headerCheckedNode.InnerText = HeaderCheckBox.Checked ? "1" : "0";
			}
			// Altrimenti la creo
			else
			{
				attrElement = xmlDoc.CreateElement("HeaderChecked");
				attrElement.InnerText = HeaderCheckBox.Checked ? "1" : "0";
				userDefaultsNode.AppendChild(attrElement);
			}

			// ============================================================
			// Salvo il valore dell'immagine del punto in reale grandezza
			// ============================================================
			XmlNode realviewCheckedNode = userDefaultsNode.SelectSingleNode("RealViewChecked");
		
			// Se esite un'impostazione precedente la modifico
			ret = (realviewCheckedNode != null);
			if (ret)
			{
				realviewCheckedNode.InnerText = RealViewCheckBox.Checked ? "1" : "0";
			}
			// Altrimenti la creo
			else
			{
				attrElement = xmlDoc.CreateElement("RealViewChecked");
				attrElement.InnerText = RealViewCheckBox.Checked ? "1" : "0";
				userDefaultsNode.AppendChild(attrElement);
			}

			//
			// Salvo su file XML
			//
			xmlDoc.Save(m_CatalogueReportPath);

			currentCulture.NumberFormat.NumberDecimalSeparator = separator;
		}
				
		// ============================================================
		// Salva parametri stampante su XML
		// ============================================================
		private void SavePrinterDefaults()
		{
			string separator = "";

			// Recupero il separatore dei decimali dal CultureInfo relativo alla lingua
			separator = currentCulture.NumberFormat.NumberDecimalSeparator;

			// Forzo al separatore dei decimali al "."
			currentCulture.NumberFormat.NumberDecimalSeparator = ".";

		
			//
			// Leggo il documento di configurazione XML
			//
			xmlDoc.Load(m_CatalogueReportPath);

			// Recupero l'area della mascherina
			float x = 0.0f, y = 0.0f;
			catalogueReportMaker.GetArea(catalogueReportDocument, ref x, ref y);

			// Salvo sul file XML l'area della pagina
			EnableLayoutElement("/report/layout", "page", "area_x", x.ToString("N2"));
			EnableLayoutElement("/report/layout", "page", "area_y", y.ToString("N2"));

			// Attivo nel file XML i contenitori da stampare
			EnableLayoutElement("/report/layout", "header", HeaderCheckBox.Checked);
			// The catalogue container is always switched on; only the header depends on the
			// checkbox.
			EnableLayoutElement("/report/layout", "catalogue", true);

			// Salvo le caratteristiche del Catalogo
			EnableLayoutElement("/report/layout", "catalogue", "horizontalspacing", HorizontalSpacingUpDown.Value.ToString());
			EnableLayoutElement("/report/layout", "catalogue", "verticalspacing", VerticalSpacingUpDown.Value.ToString());
			EnableLayoutElement("/report/layout", "catalogue", "imagesize", IconSizeUpDown.Value.ToString());
			EnableLayoutElement("/report/layout", "catalogue", "resolutionfactor", ResolutionFactorUpDown.Value.ToString());
			EnableLayoutElement("/report/layout", "catalogue", "fontname", FontNameComboBox.Text);
			EnableLayoutElement("/report/layout", "catalogue", "fontsize", FontSizeUpDown.Value.ToString());
			EnableLayoutElement("/report/layout", "catalogue", "realview", RealViewCheckBox.Checked);
			EnableLayoutElement("/report/layout", "catalogue", "information", InformationCheckBox.Checked);
			EnableLayoutElement("/report/layout", "catalogue", "stitchcount", StitchCountCheckBox.Checked);
		
			// Salvo nella sezione Header il testo di intestazione
			EnableLayoutElement("/report/layout", "header", "left", HeaderTextBox.Text);

			// ============================================================
			// Prima di apportare la modifica mi assicuro che ci siano
			// i nodi XML pronti per la stampa selezionata
			// altimenti ne creo uno ex-novo
			// ============================================================
			XmlNode defaultsNode = xmlDoc.SelectSingleNode("/report/defaults");
			XmlNodeList childNodes = defaultsNode.SelectNodes("default");

			bool ret = false;

			// Cerco il nodo corrispondente alla stampante/formato dettati dall'utente
			foreach (XmlNode childNode in childNodes)
			{
				// Each "default" entry must have both attributes, as in ReadPrinterDefaults.
				string printer = childNode.Attributes.GetNamedItem("printer").Value;
				string paper = childNode.Attributes.GetNamedItem("paper").Value;

				//
				// Se trovo un nodo XML corrispondente aggiorno i valori di quel nodo
				//
				if ((printer.Equals(catalogueReportDocument.PrinterSettings.PrinterName)) &&
					(paper.Equals(FormatCombo.Text)))
				{
					ret = true;

					// Recupero i valori da inserire
					XmlNodeList grandChildNodes = childNode.ChildNodes;

					// Scrivo le informazioni nel file XML
					foreach (XmlNode grandChildNode in grandChildNodes)
					{
						// Scrivo i margini
						if (grandChildNode.Name.Equals("leftmargin"))
						{
							grandChildNode.InnerText = LeftUpDown.Value.ToString();
						}
						else if (grandChildNode.Name.Equals("rightmargin"))
						{
							grandChildNode.InnerText = RightUpDown.Value.ToString();
						}
						else if (grandChildNode.Name.Equals("topmargin"))
						{
							grandChildNode.InnerText = TopUpDown.Value.ToString();
						}
						else if (grandChildNode.Name.Equals("bottommargin"))
						{
							grandChildNode.InnerText = BottomUpDown.Value.ToString();
						}
						// Scrivo l'orientamento
						else if (grandChildNode.Name.Equals("orientation"))
						{
							grandChildNode.InnerText = PortraitButton.Checked ? "Portrait" : "Landscape";
						}
						// Scrivo se attivare la stampa dell'intestazione
						else if (grandChildNode.Name.Equals("header"))
						{
							grandChildNode.InnerText = HeaderCheckBox.Checked ? "1" : "0";
						}
						// Scrivo se attivare la stampa dell'immagine reale
						else if (grandChildNode.Name.Equals("realview"))
						{
							grandChildNode.InnerText = RealViewCheckBox.Checked ? "1" : "0";
						}
					}
					break;
				}
			}

			// Se non ho trovato alcuna corrispondenza devo aggiungere un nuovo nodo
			if (!ret)
			{
				// Creao un nuovo nodo
				XmlElement defaultNode = xmlDoc.CreateElement("default");
			
				// Assegno al nodo printer e paper
				defaultNode.SetAttribute("printer", catalogueReportDocument.PrinterSettings.PrinterName);
				defaultNode.SetAttribute("paper", FormatCombo.Text);

				// Creo i nodi figli caratteristici dei parametri di stampa
				XmlElement leftMarginNode = xmlDoc.CreateElement("leftmargin");
				XmlText leftMarginValue = xmlDoc.CreateTextNode(LeftUpDown.Value.ToString());
				defaultNode.AppendChild(leftMarginNode);
				leftMarginNode.AppendChild(leftMarginValue);
				
				XmlElement rightMarginNode = xmlDoc.CreateElement("rightmargin");
				XmlText rightMarginValue = xmlDoc.CreateTextNode(RightUpDown.Value.ToString());
				defaultNode.AppendChild(rightMarginNode);
				rightMarginNode.AppendChild(rightMarginValue);

				XmlElement topMarginNode = xmlDoc.CreateElement("topmargin");
				XmlText topMarginValue = xmlDoc.CreateTextNode(TopUpDown.Value.ToString());
				defaultNode.AppendChild(topMarginNode);
				topMarginNode.AppendChild(topMarginValue);

				XmlElement bottomMarginNode = xmlDoc.CreateElement("bottommargin");
				XmlText bottomMarginValue = xmlDoc.CreateTextNode(BottomUpDown.Value.ToString());
				defaultNode.AppendChild(bottomMarginNode);
				bottomMarginNode.AppendChild(bottomMarginValue);

				XmlElement orientationNode = xmlDoc.CreateElement("orientation");
				string orientationText = PortraitButton.Checked ? "Portrait" : "Landscape";
				XmlText orientationValue = xmlDoc.CreateTextNode(orientationText);
				defaultNode.AppendChild(orientationNode);
				orientationNode.AppendChild(orientationValue);

				XmlElement realViewNode = xmlDoc.CreateElement("realview");
				string realViewText = RealViewCheckBox.Checked ? "1" : "0";
				XmlText realViewValue = xmlDoc.CreateTextNode(realViewText);
				defaultNode.AppendChild(realViewNode);
				realViewNode.AppendChild(realViewValue);

				XmlElement headerNode = xmlDoc.CreateElement("header");
				string headerText = HeaderCheckBox.Checked ? "1" : "0";
				XmlText headerValue = xmlDoc.CreateTextNode(headerText);
				defaultNode.AppendChild(headerNode);
				headerNode.AppendChild(headerValue);

			    // Lo appendo al nodo XML
				defaultsNode.AppendChild(defaultNode);
			}

			//
			// Salvo su file XML
			//
			xmlDoc.Save(m_CatalogueReportPath);

			currentCulture.NumberFormat.NumberDecimalSeparator = separator;
		}

		// ============================================================
		// Salvataggio della copia del file di configurazione
		// ============================================================
		private void BackupReportFile()
		{
			// Definizione del file e path di copia del documento (solo per backup)
			string copyFile = GetCopyReportFilePath();

			try
			{
				// Se il file esiste lo salvo il copia
				if (File.Exists(m_CatalogueReportPath) == true)
				{
					 // Overwrites any earlier copy, so a copy left by an interrupted run is
					 // replaced rather than restored.
					 File.Copy(m_CatalogueReportPath, copyFile, true);
				}
			}
			catch (Exception /*e*/)
			{
			}
		}

		// ============================================================
		// Ripristino della copia del file di configurazione
		// ============================================================
		private void RestoreReportFile()
		{
			// Definizione del file e path di copia del documento (solo per backup)
			string copyFile = GetCopyReportFilePath();

			try
			{
				// e se esiste la copia lo copio nella locazione originale
				if (File.Exists(copyFile))
				{
					// The copy is deleted after being put back, so calling this a second time does
					// nothing.
					File.Copy(copyFile, m_CatalogueReportPath, true);
					File.Delete(copyFile);
				}
			}
			catch (Exception /*e*/)
			{
			}
		}
	
		// ============================================================
		// Path della copia del file di configurazione
		// ============================================================
		private string GetCopyReportFilePath()
		{
			// Definizione del file e path di copia del documento (solo per backup)
			string extension = Path.GetExtension(m_CatalogueReportPath);
			string fileName = Path.GetFileNameWithoutExtension(m_CatalogueReportPath);
			string filePath = Path.GetDirectoryName(m_CatalogueReportPath);
			// Example: "...\Config\Catalogue.xml" gives "...\Config\Catalogue_copy.xml" in the
			// same folder.
			string copyFile = filePath + @"\" + fileName + "_copy" + extension;
			
			return copyFile;
		}
        
		// ============================================================
		// Salva sull'XML l'area disponibile per la stampa
		// ============================================================
		private void SaveAvailableSpace(float x, float y)
		{
            //
            // Leggo il documento di configurazione XML
            //
            xmlDoc.Load(m_CatalogueReportPath);

			// ============================================================
			// OUTPUT X
			// ============================================================
			EnableLayoutElement("/report/layout", "catalogue", "availablewidth", x);

			// ============================================================
			// OUTPUT Y
			// ============================================================
			EnableLayoutElement("/report/layout", "catalogue", "availableheight", y);

            //
            // Salvo su file XML
            //
            xmlDoc.Save(m_CatalogueReportPath);
		}

		private void EnableLayoutElement(string parentNode, string elementName, bool active)
		{
			// Searches parentNode and, recursively, every "container" child for the first element
			// called elementName. The matched element must carry an "active" attribute.
			XmlNode layoutNode = xmlDoc.SelectSingleNode(parentNode);
			if (layoutNode == null)
				return;
			
			// Recupero la sezione richiesta
			XmlNodeList childNodes = layoutNode.ChildNodes;
			foreach (XmlNode childNode in childNodes)
			{
				string childName = childNode.Name;
				if (childName.Equals("container"))
				{
					string evalNextNode = parentNode + @"/" + childName;
					EnableLayoutElement(evalNextNode, elementName, active);
				}
				else if (childName.Equals(elementName))
				{
					if (active)
					{
						childNode.Attributes.GetNamedItem("active").Value = "true";
					}
					else
					{
						childNode.Attributes.GetNamedItem("active").Value = "false";
					}
					// This break ends only the current level. Sibling containers already searched
					// by recursion may also have been updated, so duplicate names in different
					// containers can all change.
					break;
				}
			}
		}       

		private void EnableLayoutElement(string parentNode, string elementName, string tag, bool active)
		{
			XmlNode layoutNode = xmlDoc.SelectSingleNode(parentNode);
			if (layoutNode == null)
				return;
			
			// Recupero la sezione richiesta
			XmlNodeList childNodes = layoutNode.ChildNodes;
			foreach (XmlNode childNode in childNodes)
			{
				string childName = childNode.Name;
				if (childName.Equals("container"))
				{
					string evalNextNode = parentNode + @"/" + childName;
					EnableLayoutElement(evalNextNode, elementName, tag, active);
				}
				else if (childName.Equals(elementName))
				{
					// Recupero le voci della tabella
					XmlNodeList grandChildNodes = childNode.ChildNodes;
					foreach (XmlNode grandChildNode in grandChildNodes)
					{
						if (grandChildNode.Name.Equals(tag))
						{
							if (active)
							{
								grandChildNode.InnerText = "true";
							}
							else
							{
								grandChildNode.InnerText = "false";
							}
							// Returns at the first tag found at this level. Matches inside nested
							// containers are handled by the recursive calls.
							return;
						}
					}
				}
			}
		}       

		private void EnableLayoutElement(string parentNode, string elementName, string tag, string value)
		{
			XmlNode layoutNode = xmlDoc.SelectSingleNode(parentNode);
			if (layoutNode == null)
				return;
							
			// Recupero la sezione richiesta
			XmlNodeList childNodes = layoutNode.ChildNodes;
			foreach (XmlNode childNode in childNodes)
			{
				string childName = childNode.Name;
				if (childName.Equals("container"))
				{
					string evalNextNode = parentNode + @"/" + childName;
					EnableLayoutElement(evalNextNode, elementName, tag, value);
				}
				else if (childName.Equals(elementName))
				{
					// Recupero le voci della tabella
					XmlNodeList grandChildNodes = childNode.ChildNodes;
					foreach (XmlNode grandChildNode in grandChildNodes)
					{
						if (grandChildNode.Name.Equals(tag))
						{
							grandChildNode.InnerText = value;
							return;
						}
					}
				}
			}
		}       

		// ============================================================
		// Imposta il valore con il "." come separatore dei decimali
		// ============================================================
		private void EnableLayoutElement(string parentNode, string elementName, string tag, float value)
		{
			// Turns the culture-formatted number into dot-decimal text with no thousands grouping,
			// so the XML reads the same in any language. Example in it-IT: 1234.5 formats as
			// "1234,5" and becomes "1234.5"; with a grouped "1.234,5" the dot is dropped first,
			// then the comma becomes a dot.
			string valueToSet = value.ToString();
			if (IsCommaSeparator())
			{
				valueToSet = valueToSet.Replace(".", "");
				valueToSet = valueToSet.Replace(",", ".");
			}
			else
			{
				valueToSet = valueToSet.Replace(",", "");
			}
			EnableLayoutElement(parentNode, elementName, tag, valueToSet);
			return;
		}

		// ============================================================
		// Imposta il valore con il "." come separatore dei decimali
		// ============================================================
		private void EnableLayoutElement(string parentNode, string elementName, string tag, decimal value)
		{
			string valueToSet = value.ToString();
			if (IsCommaSeparator())
			{
				valueToSet = valueToSet.Replace(".", "");
				valueToSet = valueToSet.Replace(",", ".");
			}
			else
			{
				valueToSet = valueToSet.Replace(",", "");
			}
			EnableLayoutElement(parentNode, elementName, tag, valueToSet);
			return;
		}

		// ============================================================
		// Valida la coerenza tra la scelta dei margini
		// e le dimensioni dell'area utile
		// ============================================================
		private bool ValidMargins()
		{
			// ============================================================
			// Verifico se e' rispettato il limite di area minimo
			// ============================================================
			Rectangle pageBounds = CatalogueReportMaker.PageBounds(catalogueReportDocument.DefaultPageSettings);
			Margins pageMargins = catalogueReportDocument.DefaultPageSettings.Margins;

			float hardMarginX = catalogueReportDocument.DefaultPageSettings.PrintableArea.X;
			float hardMarginY = catalogueReportDocument.DefaultPageSettings.PrintableArea.Y;
			// PrintableArea.X/Y is the hard margin the printer cannot print on, in hundredths of
			// an inch. The control is raised to that value in whole millimetres, rounded up, so
			// the next attempt passes this check. Example: X = 25 gives 6.35 mm, shown as 7.
			if (pageMargins.Left < hardMarginX)
			{
				LeftUpDown.Value = Math.Ceiling(Convert.ToDecimal(hardMarginX * 0.254f));
				return false;
			}
			else if (pageMargins.Top < hardMarginY)
			{
				TopUpDown.Value = Math.Ceiling(Convert.ToDecimal(hardMarginY * 0.254f));
				return false;
			}
		
			float marginX, marginY;
			// In landscape, PrintableArea keeps the portrait width and height while Bounds are
			// rotated, so height and width are swapped to get the unprintable strip on the right
			// and bottom.
			if (catalogueReportDocument.DefaultPageSettings.Landscape)
			{
				marginX = (pageBounds.Width - catalogueReportDocument.DefaultPageSettings.PrintableArea.Height - catalogueReportDocument.DefaultPageSettings.PrintableArea.X);
			}
			else
			{
				marginX = (pageBounds.Width - catalogueReportDocument.DefaultPageSettings.PrintableArea.Width - catalogueReportDocument.DefaultPageSettings.PrintableArea.X);
			}
			
			if (catalogueReportDocument.DefaultPageSettings.Landscape)
			{
				marginY = (pageBounds.Height - catalogueReportDocument.DefaultPageSettings.PrintableArea.Width - catalogueReportDocument.DefaultPageSettings.PrintableArea.Y);
			}
			else
			{
				marginY = (pageBounds.Height - catalogueReportDocument.DefaultPageSettings.PrintableArea.Height - catalogueReportDocument.DefaultPageSettings.PrintableArea.Y);
			}

			// Mono leaves PrintableArea empty: no hard margins then.
			if (catalogueReportDocument.DefaultPageSettings.PrintableArea.IsEmpty) marginX = marginY = 0;
			if (pageMargins.Right < marginX)
			{
				RightUpDown.Value = Math.Ceiling(Convert.ToDecimal(marginX * 0.254f));
				return false;
			}
			else if (pageMargins.Bottom < marginY)
			{
				BottomUpDown.Value = Math.Ceiling(Convert.ToDecimal(marginY * 0.254f));
				return false;
			}
            
			// Recupero l'area disponibile
			int totalX = pageBounds.Width - (pageMargins.Left + pageMargins.Right);
			int totalY = pageBounds.Height - (pageMargins.Top + pageMargins.Bottom) - 39;

			if ((totalX > 200) &&
				(totalY > 200))
			{
				return true;
			}
			return false;
		}

		// ============================================================
		// Salva su file l'immagine stampata
		// ============================================================
		private bool SaveFile()
		{
			// The dialog gets the temporary bitmap path and page count. ImageFilePath is updated
			// only when the user confirms with OK.
			SaveFileForm saveForm = new SaveFileForm(catalogueReportDocument.bmpFilePath, catalogueReportDocument.TotalPages);
			DialogResult res = saveForm.ShowDialog(this);
			
			bool ret = (res == DialogResult.OK);
			if (ret)
			{
				// Recupero il file immagine
				m_ImageFilePath = saveForm.ImageFilePath;
			}

			return ret;
		}

		// ============================================================
		// Notifica all’evento
		// ============================================================
		private bool ExecuteNotifyEvent()
		{
			bool ret = true;
			
			//
			// Se ci sono sottoscrittori invio la notifica
			//
			ret = (PrintEvent != null);
			if (ret)
			{
				PrintEvent.Invoke(this);
			}
			
			return ret;
		}
		
		private bool IsComboBoxItem(ComboBox cbo, string itemTextToFind)
		{
			bool ret = false;
			// Comparison ignores case and stops at the first match; an empty combo returns false.
			for (int i = 0; i < cbo.Items.Count; i++)
			{
				string itemText = cbo.Items[i].ToString();
				ret = (string.Compare(itemText, itemTextToFind, true) == 0);
				if (ret)
				{
					break;
				}
			}
			return ret;
		}

		/// <summary>
		/// Tests the thread culture by formatting 0.1. While a Read/Save method has forced the
		/// separator to ".", this returns false.
		/// </summary>
		private bool IsCommaSeparator()
		{
			double te = 0.1;
			string ss = te.ToString();

			bool ret = ss.Contains(",");
        	return ret;
		}

		private void PrinterComboToolTip()
		{
			// ToolTip per la stampante selezionata
			System.Windows.Forms.ToolTip toolTip1 = new System.Windows.Forms.ToolTip();
			toolTip1.SetToolTip(PrinterCombo, PrinterCombo.Text);
		}

		#region Metodi DLL Esterne

		// ============================================================
		// Richiamo alla DLL di stampa (winspool.drv) per le impostazioni di stampa
		// ============================================================
		[DllImport("winspool.Drv", EntryPoint="DocumentPropertiesW", SetLastError=true, ExactSpelling=true, CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall)]
		private static extern int DocumentProperties(IntPtr hwnd, IntPtr hPrinter, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string pDeviceName, IntPtr pDevModeOutput, IntPtr pDevModeInput, int fMode);

		// ============================================================
		// Richiamo alla DLL kernel32 per bloccare la memoria del device
		// ============================================================
		[DllImport("kernel32.dll")]
		private static extern IntPtr GlobalLock(IntPtr hMem);
			
		// ============================================================
		// Richiamo alla DLL kernel32 per sbloccare la memoria del device
		// ============================================================
		[DllImport("kernel32.dll")]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		private static extern bool GlobalUnlock(IntPtr hMem);

		// ============================================================
		// Richiamo alla DLL kernel32 per liberare il puntatore
		// ============================================================
		[DllImport("kernel32.dll")]
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
		private static extern bool GlobalFree(IntPtr hMem);

		#endregion
	}
}
