using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Xml;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Globalization;
using M3XmlDataManager;
using ReportEngine;

namespace M3PrintForms
{
	public class PrintForm : Form
	{

		//{ language resource base

		private const int PRINT_FORM_BASE_RESOURCE = 100;

		//} language resource base

		//{ TMP image worksheet name
		private const string TMP_IMAGE_WORKSHEET_NAME = "tmpWorksheet";

		//} TMP image worksheet name

		private Boolean m_IsLocked;
		private string m_ReportPath;

		//{ attachment file path
		private string m_FilePath;
		//} attachment file path

		//{ file path to save image
		private string m_ImageFilePath;
		//} file path to save image

		//{ bool valorizzato a true se il file è in allegato
		private bool m_IsFileInAttachment;
		//} bool valorizzato a true se il file è in allegato

		private ReportMaker reportMaker;
		private ReportDocument reportDocument;
		private bool previewMode;
		private M3XmlDataManager.LanguageManager m_LanguageManager;
		private CultureInfo currentCulture;

		private System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument() { XmlResolver = null };

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button CloseFormButton;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.GroupBox OrientationGroup;
		private System.Windows.Forms.RadioButton LandscapeButton;
		private System.Windows.Forms.RadioButton PortraitButton;
		private System.Windows.Forms.GroupBox PaperGroup;
		private System.Windows.Forms.Label SourceLabel;
		private System.Windows.Forms.ComboBox SourceCombo;
		private System.Windows.Forms.Label FormatLabel;
		private System.Windows.Forms.ComboBox FormatCombo;
		private System.Windows.Forms.GroupBox MarginsGroupBox;
		private System.Windows.Forms.NumericUpDown BottomUpDown;
		private System.Windows.Forms.Label BottomLabel;
		private System.Windows.Forms.NumericUpDown TopUpDown;
		private System.Windows.Forms.Label TopBottom;
		private System.Windows.Forms.NumericUpDown RightUpDown;
		private System.Windows.Forms.Label RightLabel;
		private System.Windows.Forms.NumericUpDown LeftUpDown;
		private System.Windows.Forms.Label LeftLabel;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox InformationCheckBox;
		private System.Windows.Forms.CheckBox FitCheckBox;
		private System.Windows.Forms.CheckBox GenericCheckBox;
		private System.Windows.Forms.CheckBox BackgroundCheckBox;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox EmbroideryCheckBox;
		private System.Windows.Forms.CheckBox StartEndCheckBox;
		private System.Windows.Forms.CheckBox ListCheckBox;
		private System.Windows.Forms.CheckBox NotesCheckBox;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.TextBox HeaderTextBox;
		private System.Windows.Forms.Label HeaderLabel;
		private System.Windows.Forms.TextBox CustomerTextBox;
		private System.Windows.Forms.Label CustomerLabel;
		private System.Windows.Forms.TextBox Note5TextBox;
		private System.Windows.Forms.CheckBox Note5CheckBox;
		private System.Windows.Forms.TextBox Note4TextBox;
		private System.Windows.Forms.CheckBox Note4CheckBox;
		private System.Windows.Forms.TextBox Note3TextBox;
		private System.Windows.Forms.CheckBox Note3CheckBox;
		private System.Windows.Forms.TextBox Note2TextBox;
		private System.Windows.Forms.CheckBox Note2CheckBox;
		private System.Windows.Forms.TextBox Note1TextBox;
		private System.Windows.Forms.CheckBox Note1CheckBox;
		private System.Windows.Forms.Button PreviewButton;
		private System.Windows.Forms.Button PrintButton;
		private System.Windows.Forms.CheckBox ColorsCheckBox;
		private System.Windows.Forms.GroupBox CorrectionGroup;
		private System.Windows.Forms.Label VerticalLabel;
		private System.Windows.Forms.Label HorizontalLabel;
		private System.Windows.Forms.NumericUpDown VerticalUpDown;
		private System.Windows.Forms.NumericUpDown HorizontalUpDown;
		private System.Windows.Forms.CheckBox ConnectionsCheckBox;
		private System.Windows.Forms.CheckBox TransparentCheckBox;
		private System.Windows.Forms.CheckBox SequinsCheckBox;
		private System.Windows.Forms.CheckBox FunctionsCheckBox;
		private System.Windows.Forms.CheckBox RealCheckBox;
		private System.Windows.Forms.RadioButton OperationListButton;
		private System.Windows.Forms.RadioButton ColorSequenceButton;
		private System.Windows.Forms.CheckBox HeaderCheckBox;
		private System.Windows.Forms.Label PrinterLabel;
		private System.Windows.Forms.ComboBox PrinterCombo;
		private System.Windows.Forms.Button btnDefault;
		private System.Windows.Forms.Button btnProperties;
		private System.Windows.Forms.Button SaveFileButton;
		private System.Windows.Forms.NumericUpDown udImageDpi;
		private System.Windows.Forms.Label lblImageDpi;
		private System.Windows.Forms.GroupBox gbImage;

		public event NotifyHandler PreviewEvent;
		public event NotifyHandler PrintEvent;
		public event NotifyHandler UpdateReportEvent;

		public delegate void NotifyHandler(object thisObj);

		//{ metodo per restituire i valori di chiavi di registro
		private string GetRegistryOption(string key, string option)
		{
			Microsoft.Win32.RegistryKey mkey;
			Object obj;      // object to get value from registry
			string sVal = "";

			// read key from non user's section
			mkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key);
			// The current user's value overrides the local machine's. An empty value in either
			// hive counts as not found.
			if (mkey != null)
			{
				obj = mkey.GetValue(option);
				if (obj != null)
				{
					sVal = obj.ToString();
				}
				mkey.Close();
			}
			// if not found, then read key from local computer's section
			if (sVal.Equals(""))
			{
				mkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key);
				if (mkey != null)
				{
					obj = mkey.GetValue(option);
					if (obj != null)
					{
						sVal = obj.ToString();
					}
					mkey.Close();
				}
			}

			return sVal;
		}
		//} metodo per restituire i valori di chiavi di registro


		public Boolean IsLocked
		{
			get
			{
				return m_IsLocked;
			}
			set
			{
				m_IsLocked = value;
				// Locking disables the whole form and so every control on it.
				Enabled = !m_IsLocked;
			}
		}

		//{ file path parameter
		public string FilePath
		{
			get
			{
				return m_FilePath;
			}
			set
			{
				m_FilePath = value;
			}
		}
		//} file path parameter

		//{ image file path parameter
		public string ImageFilePath
		{
			get
			{
				return m_ImageFilePath;
			}
			set
			{
				m_ImageFilePath = value;
			}
		}
		//} image file path parameter

		//{ bool di restituzione
		public bool PrintToBmpFile
		{
			get
			{
				// This is false before the document exists and after a normal print or preview.
				return (reportDocument != null) && reportDocument.printToBmpFile;
			}
		}
		//} bool di restituzione

		//{ property to set the text of the save to file button
		public bool IsFileInAttachment
		{
			get
			{
				return m_IsFileInAttachment;
			}
			set
			{
				m_IsFileInAttachment = value;

				// The save button caption switches between two resource strings depending on
				// whether the image will be attached.
				if (m_IsFileInAttachment)
				{
					this.SaveFileButton.Text = m_LanguageManager.GetResourceString(6);
				}
				else
				{
					this.SaveFileButton.Text = m_LanguageManager.GetResourceString(5);
				}
			}
		}
		//} property to set the text of the save to file button

		public int TotalPages
		{
			get
			{
				if (reportDocument != null)
				{
					// The page count is only meaningful after a print or preview run and is 0
					// without a document.
					return reportDocument.TotalPages;
				}
				return 0;
			}
		}


		public PrintForm()
		{
			this.m_LanguageManager = new M3XmlDataManager.LanguageManager(
				global::M3PrintForms.Properties.Resources.ResourceManager,
				PRINT_FORM_BASE_RESOURCE);

			string culture = "";

			// The language is read from the current user's registry first, then from the local
			// machine. Any unknown or missing value falls back to en-US.
			culture = GetRegistryOption("SOFTWARE\\Bellario_UD", "Language");
			string Cult = "en-US";
			if (culture.Equals("English"))
			{
				Cult = "en-US";
			}
			else if (culture.Equals("Italian"))
			{
				Cult = "it-IT";
			}
			else if (culture.Equals("French"))
			{
				Cult = "fr-FR";
			}
			else if (culture.Equals("Spanish"))
			{
				Cult = "es-ES";
			}
			else if (culture.Equals("Portuguese"))
			{
				Cult = "pt-PT";
			}
			currentCulture = new CultureInfo(Cult);
			//Modifico la cultura globale del thread corrente
			//così modifico anche la cultura corrente dei control inizializzati dagli stessi
			Thread.CurrentThread.CurrentCulture = currentCulture;
			Thread.CurrentThread.CurrentUICulture = currentCulture;
			InitializeComponent();

			RegistryManager rm = new RegistryManager();
			m_ReportPath = rm.GetConfiguration("ReportPath");
			// A report path starting with a backslash is relative to the application configuration
			// data folder.
			if (m_ReportPath.StartsWith("\\"))
			{
				m_ReportPath = rm.GetApplicationConfigDataFolder() + m_ReportPath;
			}

			m_FilePath = string.Empty;
			m_ImageFilePath = string.Empty;
			m_IsFileInAttachment = false;

			//{ report maker
			reportMaker = new ReportMaker();
			reportMaker.reportPath = m_ReportPath;
			reportMaker.culture = Cult;
			//} report maker

			//{ report document
			reportDocument = new ReportDocument();
			reportDocument.ReportMaker = reportMaker;
			//} report document

			ReadUserDefaults();

			UpdateDocument();

			ReadPrinterDefaults(reportDocument.PrinterSettings.PrinterName, FormatCombo.Text);
		}


		private void PopulateInstalledPrintersCombo()
		{
			PrinterCombo.Items.Clear();
			for (int i = 0; i < PrinterSettings.InstalledPrinters.Count; i++)
			{
				String printer = PrinterSettings.InstalledPrinters[i];
				PrinterCombo.Items.Add(printer);
			}
		}

		private Boolean PopulatePaperPropertiesCombos()
		{
			// An empty printer name means no printer is selected. The combos are then emptied and
			// disabled, and false is returned.
			Boolean result = !String.IsNullOrEmpty(reportDocument.PrinterSettings.PrinterName);
			if (result)
			{
				try
				{
					FormatCombo.Enabled = false;
					SourceCombo.Enabled = false;

					FormatCombo.BeginUpdate();
					FormatCombo.Items.Clear();
					foreach (PaperSize size in reportDocument.PrinterSettings.PaperSizes)
					{
						FormatCombo.Items.Add(size.PaperName);
					}
					FormatCombo.EndUpdate();
					if (reportDocument.PrinterSettings.PaperSizes.Count > 0)
					{

						// The printer's default paper and source are preselected only when the
						// lists are not empty. The combos stay disabled while empty.
						string defPaperName = reportDocument.PrinterSettings.DefaultPageSettings.PaperSize.PaperName;
						FormatCombo.Text = defPaperName;
					}
					FormatCombo.Enabled = reportDocument.PrinterSettings.PaperSizes.Count > 0;



					SourceCombo.BeginUpdate();
					SourceCombo.Items.Clear();
					foreach (PaperSource source in reportDocument.PrinterSettings.PaperSources)
					{
						SourceCombo.Items.Add(source.SourceName);
					}
					SourceCombo.EndUpdate();
					if (reportDocument.PrinterSettings.PaperSources.Count > 0)
					{
						SourceCombo.Text = reportDocument.PrinterSettings.DefaultPageSettings.PaperSource.SourceName;
					}
					SourceCombo.Enabled = reportDocument.PrinterSettings.PaperSources.Count > 0;
				}
				catch (Exception)
				{
					result = false;
				}
			}
			if (!result)
			{
				FormatCombo.Enabled = false;
				FormatCombo.Items.Clear();
				SourceCombo.Enabled = false;
				SourceCombo.Items.Clear();
			}
			return result;
		}

		//{ Aggiorna il report document con i valori correnti
		private void UpdateDocument()
		{
			reportDocument.DefaultPageSettings.Margins.Left = (int)(Convert.ToInt32(LeftUpDown.Value) / 0.254f + 0.5f);
			reportDocument.DefaultPageSettings.Margins.Right = (int)(Convert.ToInt32(RightUpDown.Value) / 0.254f + 0.5f);
			reportDocument.DefaultPageSettings.Margins.Top = (int)(Convert.ToInt32(TopUpDown.Value) / 0.254f + 0.5f);
			reportDocument.DefaultPageSettings.Margins.Bottom = (int)(Convert.ToInt32(BottomUpDown.Value) / 0.254f + 0.5f);

			// Paper and source are matched by display name against the current printer's lists. If
			// no name matches, the previous setting is kept.
			foreach (PaperSize paperSize in reportDocument.PrinterSettings.PaperSizes)
			{
				if (paperSize.PaperName == FormatCombo.Text)
				{
					reportDocument.DefaultPageSettings.PaperSize = paperSize;
					break;
				}
			}


			foreach (PaperSource paperSource in reportDocument.PrinterSettings.PaperSources)
			{
				if (paperSource.SourceName == SourceCombo.Text)
				{
					reportDocument.DefaultPageSettings.PaperSource = paperSource;
					break;
				}
			}

			reportDocument.DefaultPageSettings.Landscape = LandscapeButton.Checked;
			reportMaker.fitToPage = FitCheckBox.Checked;
			reportMaker.m_StartEnd = StartEndCheckBox.Checked;
		}
		//} Aggiorna il report document con i valori correnti

		//{ Aggiorna il file delle memorizzazioni relative all'utente
		private void SaveUserDefaults()
		{
			// currentCulture is the same object installed as the thread culture in the
			// constructor. Forcing "." here makes every ToString("N2") or ToString("N3") below
			// write dot decimals into the XML, and the original separator is put back at the end
			// of the method.
			string sep = "";
			sep = currentCulture.NumberFormat.NumberDecimalSeparator;
			currentCulture.NumberFormat.NumberDecimalSeparator = ".";

			//{ accede al nodo root del file delle memorizzazioni
			xmlDoc.Load(m_ReportPath);
			System.Xml.XmlNode node = xmlDoc.SelectSingleNode("report");
			System.Xml.XmlNode child = node.SelectSingleNode("userdefaults");
			Boolean found = child != null;
			if (!found)
			{
				System.Xml.XmlElement elem = xmlDoc.CreateElement("userdefaults");
				child = node.AppendChild(elem);
			}
			//} accede al nodo root del file delle memorizzazioni

			string sElement = "PrinterName";
			System.Xml.XmlNode sNode = child.SelectSingleNode(sElement);
			found = sNode != null;
			if (found)
			{
				sNode.InnerText = PrinterCombo.Text;
			}
			else
			{
				System.Xml.XmlElement elem = xmlDoc.CreateElement(sElement);
				elem.InnerText = PrinterCombo.Text;
				child.AppendChild(elem);
			}

			sElement = "PrinterFormat";
			sNode = child.SelectSingleNode(sElement);
			found = sNode != null;
			if (found)
			{
				sNode.InnerText = FormatCombo.Text;
			}
			else
			{
				System.Xml.XmlElement elem = xmlDoc.CreateElement(sElement);
				elem.InnerText = FormatCombo.Text;
				child.AppendChild(elem);
			}

			sElement = "Header";
			sNode = child.SelectSingleNode(sElement);
			found = sNode != null;
			if (found)
			{
				sNode.InnerText = HeaderTextBox.Text;
			}
			else
			{
				System.Xml.XmlElement elem = xmlDoc.CreateElement(sElement);
				elem.InnerText = HeaderTextBox.Text;
				child.AppendChild(elem);
			}

			sElement = "Note1";
			sNode = child.SelectSingleNode(sElement);
			found = sNode != null;
			if (found)
			{
				sNode.InnerText = Note1TextBox.Text;
			}
			else
			{
				System.Xml.XmlElement elem = xmlDoc.CreateElement(sElement);
				elem.InnerText = Note1TextBox.Text;
				child.AppendChild(elem);
			}
			sElement = "Note1Checked";
			sNode = child.SelectSingleNode(sElement);
			found = sNode != null;
			if (found)
			{
				if (Note1CheckBox.Checked)
				{
					sNode.InnerText = "1";
				}
				else
				{
					sNode.InnerText = "0";
				}
			}
			else
			{
				System.Xml.XmlElement elem = xmlDoc.CreateElement(sElement);
				if (Note1CheckBox.Checked)
				{
					elem.InnerText = "1";
				}
				else
				{
					elem.InnerText = "0";
				}
				child.AppendChild(elem);
			}

			sElement = "Note2";
			sNode = child.SelectSingleNode(sElement);
			found = sNode != null;
			if (found)
			{
				sNode.InnerText = Note2TextBox.Text;
			}
			else
			{
				System.Xml.XmlElement elem = xmlDoc.CreateElement(sElement);
				elem.InnerText = Note2TextBox.Text;
				child.AppendChild(elem);
			}
			sElement = "Note2Checked";
			sNode = child.SelectSingleNode(sElement);
			found = sNode != null;
			if (found)
			{
				if (Note2CheckBox.Checked)
				{
					sNode.InnerText = "1";
				}
				else
				{
					sNode.InnerText = "0";
				}
			}
			else
			{
				System.Xml.XmlElement elem = xmlDoc.CreateElement(sElement);
				if (Note2CheckBox.Checked)
				{
					elem.InnerText = "1";
				}
				else
				{
					elem.InnerText = "0";
				}
				child.AppendChild(elem);
			}

			sElement = "Note3";
			sNode = child.SelectSingleNode(sElement);
			found = sNode != null;
			if (found)
			{
				sNode.InnerText = Note3TextBox.Text;
			}
			else
			{
				System.Xml.XmlElement elem = xmlDoc.CreateElement(sElement);
				elem.InnerText = Note3TextBox.Text;
				child.AppendChild(elem);
			}
			sElement = "Note3Checked";
			sNode = child.SelectSingleNode(sElement);
			found = sNode != null;
			if (found)
			{
				if (Note3CheckBox.Checked)
				{
					sNode.InnerText = "1";
				}
				else
				{
					sNode.InnerText = "0";
				}
			}
			else
			{
				System.Xml.XmlElement elem = xmlDoc.CreateElement(sElement);
				if (Note3CheckBox.Checked)
				{
					elem.InnerText = "1";
				}
				else
				{
					elem.InnerText = "0";
				}
				child.AppendChild(elem);
			}

			sElement = "Note4";
			sNode = child.SelectSingleNode(sElement);
			found = sNode != null;
			if (found)
			{
				sNode.InnerText = Note4TextBox.Text;
			}
			else
			{
				System.Xml.XmlElement elem = xmlDoc.CreateElement(sElement);
				elem.InnerText = Note4TextBox.Text;
				child.AppendChild(elem);
			}
			sElement = "Note4Checked";
			sNode = child.SelectSingleNode(sElement);
			found = sNode != null;
			if (found)
			{
				if (Note4CheckBox.Checked)
				{
					sNode.InnerText = "1";
				}
				else
				{
					sNode.InnerText = "0";
				}
			}
			else
			{
				System.Xml.XmlElement elem = xmlDoc.CreateElement(sElement);
				if (Note4CheckBox.Checked)
				{
					elem.InnerText = "1";
				}
				else
				{
					elem.InnerText = "0";
				}
				child.AppendChild(elem);
			}

			sElement = "Note5";
			sNode = child.SelectSingleNode(sElement);
			found = sNode != null;
			if (found)
			{
				sNode.InnerText = Note5TextBox.Text;
			}
			else
			{
				System.Xml.XmlElement elem = xmlDoc.CreateElement(sElement);
				elem.InnerText = Note5TextBox.Text;
				child.AppendChild(elem);
			}
			sElement = "Note5Checked";
			sNode = child.SelectSingleNode(sElement);
			found = sNode != null;
			if (found)
			{
				if (Note5CheckBox.Checked)
				{
					sNode.InnerText = "1";
				}
				else
				{
					sNode.InnerText = "0";
				}
			}
			else
			{
				System.Xml.XmlElement elem = xmlDoc.CreateElement(sElement);
				if (Note5CheckBox.Checked)
				{
					elem.InnerText = "1";
				}
				else
				{
					elem.InnerText = "0";
				}
				child.AppendChild(elem);
			}

			xmlDoc.Save(m_ReportPath);

			currentCulture.NumberFormat.NumberDecimalSeparator = sep;

		}
		//} Aggiorna il file delle memorizzazioni relative all'utente

		//{ Aggiorna il file delle memorizzazioni relative al tipo di stampante/carta
		private void SavePrinterDefaults()
		{
			// The separator is forced to "." for the same reason as when saving user defaults:
			// area sizes and corrections written with N2 and N3 must be culture-neutral in the
			// template.
			string sep = "";
			sep = currentCulture.NumberFormat.NumberDecimalSeparator;
			currentCulture.NumberFormat.NumberDecimalSeparator = ".";

			// Aggiorno il file modello con le impostazioni del report (stampante/carta) salvate
			// per poi creare il nuovo file in funzione delle scelte fatte nella print form
			xmlDoc.Load(m_ReportPath);

			//{ aggiorna i valori relativi alle dimensioni dell'area di stampa del report
			float printableWidth = 0;
			float printableHeight = 0;

			reportMaker.GetArea(reportDocument, ref printableWidth, ref printableHeight);
			EnableLayoutElement("/report/layout", "page", "area_x", printableWidth.ToString("N2"));
			EnableLayoutElement("/report/layout", "page", "area_y", printableHeight.ToString("N2"));
			//} aggiorna i valori relativi alle dimensioni dell'area di stampa del report

			// Abilito o meno la visualizzazione dei dati disponibili in funzione delle scelte dell'utente
			if (InformationCheckBox.Checked)
			{
				EnableSource("GeneralData", true);
				// With the information section on, the general, work and colour/sequin sources are
				// always active, and the optional sources follow their own boxes. The sequence and
				// operation lists are mutually exclusive through the radio pair.
				EnableSource("WorkData", true);
				EnableSource("ColorsSequins", true);
				EnableSource("Colors", ColorsCheckBox.Checked);
				EnableSource("ColorSequence", ListCheckBox.Checked && ColorSequenceButton.Checked);
				EnableSource("OperationList", ListCheckBox.Checked && OperationListButton.Checked);
				EnableSource("DocumentNote", NotesCheckBox.Checked);
			}
			else
			{
				EnableSource("GeneralData", false);
				EnableSource("WorkData", false);
				EnableSource("ColorsSequins", false);
				EnableSource("Colors", false);
				EnableSource("ColorSequence", false);
				EnableSource("OperationList", false);
				EnableSource("DocumentNote", false);
			}

			EnableLayoutElement("/report/layout", "header", HeaderCheckBox.Checked);

			if (EmbroideryCheckBox.Checked)
			{
				EnableLayoutElement("/report/layout", "imagebox", true);
				EnableLayoutElement("/report/layout", "imagebox", "beginend", StartEndCheckBox.Checked);
				EnableLayoutElement("/report/layout", "imagebox", "fitpage", FitCheckBox.Checked);
				EnableLayoutElement("/report/layout", "imagebox", "trueview", RealCheckBox.Checked);
				EnableLayoutElement("/report/layout", "imagebox", "backgroundcolor", BackgroundCheckBox.Checked);
				EnableLayoutElement("/report/layout", "imagebox", "functions", FunctionsCheckBox.Checked);
				EnableLayoutElement("/report/layout", "imagebox", "paillettes", SequinsCheckBox.Checked);
				EnableLayoutElement("/report/layout", "imagebox", "transparentpaillettes", TransparentCheckBox.Checked);
				EnableLayoutElement("/report/layout", "imagebox", "connections", ConnectionsCheckBox.Checked);
				EnableLayoutElement("/report/layout", "imagebox", "genericshapes", GenericCheckBox.Checked);
				EnableLayoutElement("/report/layout", "imagebox", "correction_x", HorizontalUpDown.Value);
				EnableLayoutElement("/report/layout", "imagebox", "correction_y", VerticalUpDown.Value);
			}
			else
			{
				EnableLayoutElement("/report/layout", "imagebox", false);
				EnableLayoutElement("/report/layout", "imagebox", "beginend", false);
				EnableLayoutElement("/report/layout", "imagebox", "fitpage", false);
				EnableLayoutElement("/report/layout", "imagebox", "trueview", false);
				EnableLayoutElement("/report/layout", "imagebox", "backgroundcolor", false);
				EnableLayoutElement("/report/layout", "imagebox", "functions", false);
				EnableLayoutElement("/report/layout", "imagebox", "paillettes", false);
				EnableLayoutElement("/report/layout", "imagebox", "transparentpaillettes", false);
				EnableLayoutElement("/report/layout", "imagebox", "connections", false);
				EnableLayoutElement("/report/layout", "imagebox", "genericshapes", false);
				// When the embroidery image is off, the corrections are cleared to empty text and
				// not written as numbers.
				EnableLayoutElement("/report/layout", "imagebox", "correction_x", "");
				EnableLayoutElement("/report/layout", "imagebox", "correction_y", "");
			}

			//{ abilito la sorgente dati relativa alle note varianti e l'elenco delle note abilitate
			List<string> notes = new List<string>();
			if (Note1CheckBox.Checked && !Note1TextBox.Text.Equals(""))
			{
				notes.Add(Note1TextBox.Text);
			}
			if (Note2CheckBox.Checked && !Note2TextBox.Text.Equals(""))
			{
				notes.Add(Note2TextBox.Text);
			}
			if (Note3CheckBox.Checked && !Note3TextBox.Text.Equals(""))
			{
				notes.Add(Note3TextBox.Text);
			}
			if (Note4CheckBox.Checked && !Note4TextBox.Text.Equals(""))
			{
				notes.Add(Note4TextBox.Text);
			}
			if (Note5CheckBox.Checked && !Note5TextBox.Text.Equals(""))
			{
				notes.Add(Note5TextBox.Text);
			}
			UpdateCustomNotes(notes);
			// The custom notes source is enabled only when at least one note is both checked and
			// non-empty, so the report never shows an empty notes block.
			EnableSource("CustomNotes", notes.Count > 0);  //attivo la sorgente dati delle note varianti se ce ne sono
			//} abilito la sorgente dati relativa alle note varianti e l'elenco delle note abilitate


			UpdateCustomer("GeneralData", CustomerTextBox.Text);

			EnableLayoutElement("/report/layout", "header", "left", HeaderTextBox.Text);

			// Se le impostazioni di stampante/carta fanno parte dei valori di default del file 
			// vengono presi gli stessi altrimenti sono quelli ottenuti dalla form
			System.Xml.XmlNode defaults = xmlDoc.SelectSingleNode("/report/defaults");
			System.Xml.XmlNodeList defs = defaults.SelectNodes("default");

			// Flag memoria velocità per impostazioni default report
			Boolean bFastWayFound = false;

			foreach (System.Xml.XmlNode defItem in defs)
			{
				string printer = defItem.Attributes.GetNamedItem("printer").Value;
				string paper = defItem.Attributes.GetNamedItem("paper").Value;
				// The same printer and paper match rule as ReadPrinterDefaults is used, so an
				// existing entry is updated in place. A new default element is appended only when
				// none matches, which keeps one entry per pair as long as the file started that
				// way.
				if (printer.Equals(reportDocument.PrinterSettings.PrinterName) && paper.Equals(FormatCombo.Text))
				{
					bFastWayFound = true;

					System.Xml.XmlNodeList defItems = defItem.ChildNodes;
					// Only child elements already present in the matching entry are updated. A tag
					// missing from an older entry is not added here.
					foreach (System.Xml.XmlNode defItemValue in defItems)
					{
						if (defItemValue.Name.Equals("xcorrection"))
						{
							defItemValue.InnerText = HorizontalUpDown.Value.ToString("N3");
						}
						else if (defItemValue.Name.Equals("ycorrection"))
						{
							defItemValue.InnerText = VerticalUpDown.Value.ToString("N3");
						}
						else if (defItemValue.Name.Equals("leftmargin"))
						{
							defItemValue.InnerText = LeftUpDown.Value.ToString();
						}
						else if (defItemValue.Name.Equals("rightmargin"))
						{
							defItemValue.InnerText = RightUpDown.Value.ToString();
						}
						else if (defItemValue.Name.Equals("topmargin"))
						{
							defItemValue.InnerText = TopUpDown.Value.ToString();
						}
						else if (defItemValue.Name.Equals("bottommargin"))
						{
							defItemValue.InnerText = BottomUpDown.Value.ToString();
						}
						else if (defItemValue.Name.Equals("orientation"))
						{
							defItemValue.InnerText = PortraitButton.Checked ? "Portrait" : "Landscape";
						}
						else if (defItemValue.Name.Equals("embroidery"))
						{
							defItemValue.InnerText = EmbroideryCheckBox.Checked ? "1" : "0";
						}
						else if (defItemValue.Name.Equals("startend"))
						{
							defItemValue.InnerText = StartEndCheckBox.Checked ? "1" : "0";
						}
						else if (defItemValue.Name.Equals("fit"))
						{
							defItemValue.InnerText = FitCheckBox.Checked ? "1" : "0";
						}
						else if (defItemValue.Name.Equals("realview"))
						{
							defItemValue.InnerText = RealCheckBox.Checked ? "1" : "0";
						}
						else if (defItemValue.Name.Equals("background"))
						{
							defItemValue.InnerText = BackgroundCheckBox.Checked ? "1" : "0";
						}
						else if (defItemValue.Name.Equals("functions"))
						{
							defItemValue.InnerText = FunctionsCheckBox.Checked ? "1" : "0";
						}
						else if (defItemValue.Name.Equals("sequins"))
						{
							defItemValue.InnerText = SequinsCheckBox.Checked ? "1" : "0";
						}
						else if (defItemValue.Name.Equals("transparent"))
						{
							defItemValue.InnerText = TransparentCheckBox.Checked ? "1" : "0";
						}
						else if (defItemValue.Name.Equals("connections"))
						{
							defItemValue.InnerText = ConnectionsCheckBox.Checked ? "1" : "0";
						}
						else if (defItemValue.Name.Equals("generic"))
						{
							defItemValue.InnerText = GenericCheckBox.Checked ? "1" : "0";
						}
						else if (defItemValue.Name.Equals("header"))
						{
							defItemValue.InnerText = HeaderCheckBox.Checked ? "1" : "0";
						}
						else if (defItemValue.Name.Equals("informations"))
						{
							defItemValue.InnerText = InformationCheckBox.Checked ? "1" : "0";
						}
						else if (defItemValue.Name.Equals("usedcolors"))
						{
							defItemValue.InnerText = ColorsCheckBox.Checked ? "1" : "0";
						}
						else if (defItemValue.Name.Equals("list"))
						{
							defItemValue.InnerText = ListCheckBox.Checked ? "1" : "0";
						}
						else if (defItemValue.Name.Equals("typelist"))
						{
							// typelist stores only which radio button is chosen. The list on/off
							// state is kept separately under "list".
							defItemValue.InnerText = ColorSequenceButton.Checked ? "Color" : "Operation";
						}
						else if (defItemValue.Name.Equals("notes"))
						{
							defItemValue.InnerText = NotesCheckBox.Checked ? "1" : "0";
						}
					}
					break;
				}
			}

			if (!bFastWayFound)
			{
				System.Xml.XmlElement elementDefault, child;

				elementDefault = xmlDoc.CreateElement("default");
				elementDefault.SetAttribute("printer", reportDocument.PrinterSettings.PrinterName);
				elementDefault.SetAttribute("paper", FormatCombo.Text);

				child = xmlDoc.CreateElement("xcorrection");
				System.Xml.XmlText xcorrectionText = xmlDoc.CreateTextNode(HorizontalUpDown.Value.ToString("N3"));
				elementDefault.AppendChild(child);
				child.AppendChild(xcorrectionText);

				child = xmlDoc.CreateElement("ycorrection");
				System.Xml.XmlText ycorrectionText = xmlDoc.CreateTextNode(VerticalUpDown.Value.ToString("N3"));
				elementDefault.AppendChild(child);
				child.AppendChild(ycorrectionText);

				child = xmlDoc.CreateElement("leftmargin");
				System.Xml.XmlText leftText = xmlDoc.CreateTextNode(LeftUpDown.Value.ToString());
				elementDefault.AppendChild(child);
				child.AppendChild(leftText);

				child = xmlDoc.CreateElement("rightmargin");
				System.Xml.XmlText rightText = xmlDoc.CreateTextNode(RightUpDown.Value.ToString());
				elementDefault.AppendChild(child);
				child.AppendChild(rightText);

				child = xmlDoc.CreateElement("topmargin");
				System.Xml.XmlText topText = xmlDoc.CreateTextNode(TopUpDown.Value.ToString());
				elementDefault.AppendChild(child);
				child.AppendChild(topText);

				child = xmlDoc.CreateElement("bottommargin");
				System.Xml.XmlText bottomText = xmlDoc.CreateTextNode(BottomUpDown.Value.ToString());
				elementDefault.AppendChild(child);
				child.AppendChild(bottomText);

				child = xmlDoc.CreateElement("orientation");
				string orientation = PortraitButton.Checked ? "Portrait" : "Landscape";
				System.Xml.XmlText orientationText = xmlDoc.CreateTextNode(orientation);
				elementDefault.AppendChild(child);
				child.AppendChild(orientationText);

				child = xmlDoc.CreateElement("embroidery");
				string embroidery = EmbroideryCheckBox.Checked ? "1" : "0";
				System.Xml.XmlText embroideryText = xmlDoc.CreateTextNode(embroidery);
				elementDefault.AppendChild(child);
				child.AppendChild(embroideryText);

				child = xmlDoc.CreateElement("startend");
				string startEnd = StartEndCheckBox.Checked ? "1" : "0";
				System.Xml.XmlText startEndText = xmlDoc.CreateTextNode(startEnd);
				elementDefault.AppendChild(child);
				child.AppendChild(startEndText);

				child = xmlDoc.CreateElement("fit");
				string fit = FitCheckBox.Checked ? "1" : "0";
				System.Xml.XmlText fitText = xmlDoc.CreateTextNode(fit);
				elementDefault.AppendChild(child);
				child.AppendChild(fitText);

				child = xmlDoc.CreateElement("realview");
				string realview = RealCheckBox.Checked ? "1" : "0";
				System.Xml.XmlText realviewText = xmlDoc.CreateTextNode(realview);
				elementDefault.AppendChild(child);
				child.AppendChild(realviewText);

				child = xmlDoc.CreateElement("background");
				string background = BackgroundCheckBox.Checked ? "1" : "0";
				System.Xml.XmlText backgroundText = xmlDoc.CreateTextNode(background);
				elementDefault.AppendChild(child);
				child.AppendChild(backgroundText);

				child = xmlDoc.CreateElement("functions");
				string functions = FunctionsCheckBox.Checked ? "1" : "0";
				System.Xml.XmlText functionsText = xmlDoc.CreateTextNode(functions);
				elementDefault.AppendChild(child);
				child.AppendChild(functionsText);

				child = xmlDoc.CreateElement("sequins");
				string sequins = SequinsCheckBox.Checked ? "1" : "0";
				System.Xml.XmlText sequinsText = xmlDoc.CreateTextNode(sequins);
				elementDefault.AppendChild(child);
				child.AppendChild(sequinsText);

				child = xmlDoc.CreateElement("transparent");
				string transparent = TransparentCheckBox.Checked ? "1" : "0";
				System.Xml.XmlText transparentText = xmlDoc.CreateTextNode(transparent);
				elementDefault.AppendChild(child);
				child.AppendChild(transparentText);

				child = xmlDoc.CreateElement("connections");
				string connections = ConnectionsCheckBox.Checked ? "1" : "0";
				System.Xml.XmlText connectionsText = xmlDoc.CreateTextNode(connections);
				elementDefault.AppendChild(child);
				child.AppendChild(connectionsText);

				child = xmlDoc.CreateElement("generic");
				string generic = GenericCheckBox.Checked ? "1" : "0";
				System.Xml.XmlText genericText = xmlDoc.CreateTextNode(generic);
				elementDefault.AppendChild(child);
				child.AppendChild(genericText);

				child = xmlDoc.CreateElement("header");
				string header = HeaderCheckBox.Checked ? "1" : "0";
				System.Xml.XmlText headerText = xmlDoc.CreateTextNode(header);
				elementDefault.AppendChild(child);
				child.AppendChild(headerText);

				child = xmlDoc.CreateElement("informations");
				string information = InformationCheckBox.Checked ? "1" : "0";
				System.Xml.XmlText informationText = xmlDoc.CreateTextNode(information);
				elementDefault.AppendChild(child);
				child.AppendChild(informationText);

				child = xmlDoc.CreateElement("usedcolors");
				string usedColors = ColorsCheckBox.Checked ? "1" : "0";
				System.Xml.XmlText usedColorsText = xmlDoc.CreateTextNode(usedColors);
				elementDefault.AppendChild(child);
				child.AppendChild(usedColorsText);

				child = xmlDoc.CreateElement("list");
				string list = ListCheckBox.Checked ? "1" : "0";
				System.Xml.XmlText listText = xmlDoc.CreateTextNode(list);
				elementDefault.AppendChild(child);
				child.AppendChild(listText);

				child = xmlDoc.CreateElement("typelist");
				string typelist = ColorSequenceButton.Checked ? "Color" : "Operation";
				System.Xml.XmlText typelistText = xmlDoc.CreateTextNode(typelist);
				elementDefault.AppendChild(child);
				child.AppendChild(typelistText);

				child = xmlDoc.CreateElement("notes");
				string a_notes = NotesCheckBox.Checked ? "1" : "0";
				System.Xml.XmlText notesText = xmlDoc.CreateTextNode(a_notes);
				elementDefault.AppendChild(child);
				child.AppendChild(notesText);

				defaults.AppendChild(elementDefault);
			}

			xmlDoc.Save(m_ReportPath);

			currentCulture.NumberFormat.NumberDecimalSeparator = sep;
		}
		//} Aggiorna il file delle memorizzazioni relative al tipo di stampante/carta

		//{ Backup del file della maschera modello
		private void BackupReportFile()
		{
			string copyReportPath = GetCopyReportFilePath();
			try
			{
				if (File.Exists(m_ReportPath))
				{
					// Errors are swallowed so a failed backup never blocks printing. The matching
					// restore then simply finds no copy.
					File.Copy(m_ReportPath, copyReportPath, true);
				}
			}
			catch (Exception)
			{
			}
		}
		//} Backup del file della maschera modello

		//{ Restore del file della maschera modello
		private void RestoreReportFile()
		{
			string copyReportPath = GetCopyReportFilePath();
			try
			{
				if (File.Exists(copyReportPath))
				{
					// The copy is deleted only after it has been written back, so a failed copy
					// leaves the backup in place for the next run.
					File.Copy(copyReportPath, m_ReportPath, true);
					File.Delete(copyReportPath);
				}
			}
			catch (Exception)
			{
			}
		}
		//} Restore del file della maschera modello

		//{ Path of the backup file
		private string GetCopyReportFilePath()
		{
			string extension = Path.GetExtension(m_ReportPath);
			string reportName = Path.GetFileNameWithoutExtension(m_ReportPath);
			string reportPath = Path.GetDirectoryName(m_ReportPath);
			// The backup sits beside the template with "_copy" added to its name. For example,
			// C:\rep\sheet.xml becomes C:\rep\sheet_copy.xml. A later backup overwrites an earlier
			// one.
			string copyReportPath = reportPath + @"\" + reportName + @"_copy" + extension;
			return copyReportPath;
		}
		//} Path of the backup file

		private void SaveAvailableSpace(float x, float y)
		{
			xmlDoc.Load(m_ReportPath);

			EnableLayoutElement("/report/layout", "imagebox", "availablewidth", x);
			EnableLayoutElement("/report/layout", "imagebox", "availableheight", y);

			xmlDoc.Save(m_ReportPath);
		}

		private void EnableSource(string sourceName, bool active)
		{
			System.Xml.XmlNode source = xmlDoc.SelectSingleNode("/report/datasource");

			if (source == null)
			{
				return;
			}

			System.Xml.XmlNodeList datasources = source.ChildNodes;

			foreach (System.Xml.XmlNode datasource in datasources)
			{
				// Every child of /report/datasource must carry a name attribute, and a matching
				// one must carry an active attribute.
				string name = datasource.Attributes.GetNamedItem("name").Value;

				if (name.Equals(sourceName))
				{
					if (active)
					{
						datasource.Attributes.GetNamedItem("active").Value = "true";
					}
					else
					{
						datasource.Attributes.GetNamedItem("active").Value = "false";
					}
					break;
				}
			}
		}

		private void UpdateCustomer(string sourceName, string customer)
		{
			System.Xml.XmlNode source = xmlDoc.SelectSingleNode("/report/datasource");

			if (source == null)
			{
				return;
			}

			System.Xml.XmlNodeList datasources = source.ChildNodes;

			foreach (System.Xml.XmlNode datasource in datasources)
			{
				string name = datasource.Attributes.GetNamedItem("name").Value;

				if (name.Equals(sourceName))
				{
					if (datasource.ChildNodes.Count <= 1)
					{
						break;
					}

					// Only the record at child index 1 is edited. When the source has one child or
					// fewer, the customer text is not written at all.
					System.Xml.XmlNode record = datasource.ChildNodes[1];
					System.Xml.XmlNodeList fields = record.ChildNodes;
					foreach (System.Xml.XmlNode field in fields)
					{
						if (field.Name.Equals("Customer"))
						{
							field.InnerText = customer;
							// Returning here stops after the first Customer field found, including
							// the outer loop over sources.
							return;
						}
					}
				}
			}
		}

		private void EnableLayoutElement(string parentNode, string elementName, bool active)
		{
			System.Xml.XmlNode layout = xmlDoc.SelectSingleNode(parentNode);

			if (layout == null)
			{
				return;
			}

			System.Xml.XmlNodeList elements = layout.ChildNodes;

			foreach (System.Xml.XmlNode element in elements)
			{
				string name = element.Name;

				if (name.Equals("container"))
				{
					string pNode = parentNode + "/" + name;
					// Elements can sit inside nested "container" nodes, so the search recurses
					// with the extended path. A path such as /report/layout/container selects only
					// the first container at that level.
					EnableLayoutElement(pNode, elementName, active);
				}
				else if (name.Equals(elementName))
				{
					if (active)
					{
						element.Attributes.GetNamedItem("active").Value = "true";
					}
					else
					{
						element.Attributes.GetNamedItem("active").Value = "false";
					}
					// break ends the search only at the current nesting level. An enclosing
					// level's loop keeps going, so a matching element later in a parent can also
					// be set.
					break;
				}
			}
		}

		private void EnableLayoutElement(string parentNode, string elementName, string tag, bool active)
		{
			System.Xml.XmlNode layout = xmlDoc.SelectSingleNode(parentNode);

			if (layout == null)
			{
				return;
			}

			System.Xml.XmlNodeList elements = layout.ChildNodes;

			foreach (System.Xml.XmlNode element in elements)
			{
				string name = element.Name;

				if (name.Equals("container"))
				{
					string pNode = parentNode + "/" + name;
					EnableLayoutElement(pNode, elementName, tag, active);
				}
				else if (name.Equals(elementName))
				{
					System.Xml.XmlNodeList items = element.ChildNodes;
					foreach (System.Xml.XmlNode item in items)
					{
						if (item.Name.Equals(tag))
						{
							if (active)
							{
								item.InnerText = "true";
							}
							else
							{
								item.InnerText = "false";
							}
							// return leaves only this recursion level once the tag has been set
							// inside the element.
							return;
						}
					}
				}
			}
		}

		private void EnableLayoutElement(string parentNode, string elementName, string tag, string value)
		{
			System.Xml.XmlNode layout = xmlDoc.SelectSingleNode(parentNode);

			if (layout == null)
			{
				return;
			}

			System.Xml.XmlNodeList elements = layout.ChildNodes;

			foreach (System.Xml.XmlNode element in elements)
			{
				string name = element.Name;

				if (name.Equals("container"))
				{
					string pNode = parentNode + "/" + name;
					EnableLayoutElement(pNode, elementName, tag, value);
				}
				else if (name.Equals(elementName))
				{
					System.Xml.XmlNodeList items = element.ChildNodes;
					foreach (System.Xml.XmlNode item in items)
					{
						if (item.Name.Equals(tag))
						{
							item.InnerText = value;
							return;
						}
					}
				}
			}
		}

		private void EnableLayoutElement(string parentNode, string elementName, string tag, float value)
		{
			// float.ToString uses the thread culture, which this form sets from the registry
			// language. The file needs a plain dot decimal and no grouping, so with a comma
			// culture the dots are stripped first and the comma becomes the dot. For example,
			// "1.234,5" becomes "1234.5", while in a dot culture "1,234.5" becomes "1234.5".
			string amount = value.ToString();

			if (IsCommaSeparator())
			{
				amount = amount.Replace(".", "");
				amount = amount.Replace(",", ".");
			}
			else
			{
				amount = amount.Replace(",", "");
			}

			EnableLayoutElement(parentNode, elementName, tag, amount);
		}

		private void EnableLayoutElement(string parentNode, string elementName, string tag, decimal value)
		{
			// This uses the same normalisation as the float overload so that decimal corrections
			// reach the XML with a dot separator.
			string amount = value.ToString();

			if (IsCommaSeparator())
			{
				amount = amount.Replace(".", "");
				amount = amount.Replace(",", ".");
			}
			else
			{
				amount = amount.Replace(",", "");
			}

			EnableLayoutElement(parentNode, elementName, tag, amount);
		}

		private void UpdateCustomNotes(List<string> notes)
		{
			System.Xml.XmlNode source = xmlDoc.SelectSingleNode("/report/datasource");

			if (source == null)
			{
				return;
			}

			System.Xml.XmlNodeList datasources = source.ChildNodes;

			foreach (System.Xml.XmlNode datasource in datasources)
			{
				string name = datasource.Attributes.GetNamedItem("name").Value;

				if (name.Equals("CustomNotes"))
				{
					//{ cancello tutti i record che ci sono correntemente
					int kk = 0;
					// The index is advanced only when the current child is kept, because
					// RemoveChild shifts the following siblings down into the same index.
					// Non-record children such as schema or attribute nodes stay where they are.
					while (kk < datasource.ChildNodes.Count)
					{
						if (datasource.ChildNodes[kk].Name.Equals("record"))
						{
							datasource.RemoveChild(datasource.ChildNodes[kk]);
						}
						else
						{
							kk++;
						}
					}
					//} cancello tutti i record che ci sono correntemente

					//{ inserisce i record
					int id = 1;
					// Record ids restart at 1 on every save and follow the order of the checked,
					// non-empty notes, so gaps between the note boxes are closed up.
					foreach (string note in notes)
					{
						System.Xml.XmlElement record = xmlDoc.CreateElement("record");
						string sId = id.ToString();
						record.SetAttribute("id", sId);
						id++;

						System.Xml.XmlElement customNote = xmlDoc.CreateElement("CustomNote");
						customNote.InnerText = note;

						record.AppendChild(customNote);
						datasource.AppendChild(record);
					}
					//} inserisce i record
				}
			}
		}

		/// <summary>
		/// This checks the margins against the printer's hard limits. When one is too small it
		/// raises that control to the minimum, in whole millimetres rounded up, and returns false.
		/// </summary>
		private Boolean ValidMargins()
		{
			Rectangle pageSize = ReportMaker.PageBounds(reportDocument.DefaultPageSettings);
			Margins pageMargins = reportDocument.DefaultPageSettings.Margins;
			float minLeftMargin = reportDocument.DefaultPageSettings.PrintableArea.X;
			float minTopMargin = reportDocument.DefaultPageSettings.PrintableArea.Y;

			if (pageMargins.Left < minLeftMargin)
			{
				// This reverses the unit conversion: the printer's hard left margin in hundredths
				// of an inch is turned back into millimetres and rounded up, so the corrected
				// value never falls below the hardware limit. For example, a PrintableArea.X of 25
				// gives 6.35, which becomes 7 mm. Only the first offending margin is corrected per
				// call, and false is returned so the caller reports the error and the user can
				// retry.
				LeftUpDown.Value = Math.Ceiling(Convert.ToDecimal(minLeftMargin * 0.254f));
				return false;
			}
			else if (pageMargins.Top < minTopMargin)
			{
				TopUpDown.Value = Math.Ceiling(Convert.ToDecimal(minTopMargin * 0.254f));
				return false;
			}

			float minRightMargin, minBottomMargin;
			if (reportDocument.DefaultPageSettings.Landscape)
			{
				// PrintableArea is reported in portrait terms even when the page is landscape,
				// while Bounds is already rotated. In landscape the printable height is therefore
				// subtracted from the page width to get the hard right margin.
				minRightMargin =
					pageSize.Width - reportDocument.DefaultPageSettings.PrintableArea.Height -
					reportDocument.DefaultPageSettings.PrintableArea.X;
			}
			else
			{
				minRightMargin =
					pageSize.Width - reportDocument.DefaultPageSettings.PrintableArea.Width -
					reportDocument.DefaultPageSettings.PrintableArea.X;
			}
			if (reportDocument.DefaultPageSettings.Landscape)
			{
				// This is the same orientation swap for the bottom: in landscape the printable
				// width is measured along the rotated page height.
				minBottomMargin =
					pageSize.Height - reportDocument.DefaultPageSettings.PrintableArea.Width -
					reportDocument.DefaultPageSettings.PrintableArea.Y;
			}
			else
			{
				minBottomMargin =
					pageSize.Height - reportDocument.DefaultPageSettings.PrintableArea.Height -
					reportDocument.DefaultPageSettings.PrintableArea.Y;
			}
			

			// Mono leaves PrintableArea empty: no hard margins then.
			if (reportDocument.DefaultPageSettings.PrintableArea.IsEmpty) minRightMargin = minBottomMargin = 0;
			if (pageMargins.Right < minRightMargin)
			{
				this.RightUpDown.Value = Math.Ceiling(Convert.ToDecimal(minRightMargin * 0.254f));
				return false;
			}
			else if (pageMargins.Bottom < minBottomMargin)
			{
				this.BottomUpDown.Value = Math.Ceiling(Convert.ToDecimal(minBottomMargin * 0.254f));
				return false;
			}


			// Bounds and Margins share hundredths of an inch. A further 39 units are held back
			// from the height, and both remaining extents must be strictly greater than 200, which
			// is two inches, or the layout is rejected.
			int availableWidth = pageSize.Width - (pageMargins.Left + pageMargins.Right);
			int availableHeight = pageSize.Height - (pageMargins.Top + pageMargins.Bottom) - 39;

			if ((availableWidth > 200) && (availableHeight > 200))
			{
				// verifico se è disponibile una quantità minima di spazio
				return true;
			}

			// Too little room for content counts as invalid, even though no margin was changed.
			return false;
		}

		//{ valorizza i dati per la stampa di prova del report
		//	imposta le dimensioni dell’area utile, lancia l’evento di update dei report elements e lancia la preview/print
		public void PrintTestReport(bool printToBmpFile = false)
		{
			//{ inizializza i valori per le proprietà del report maker
			reportMaker.firstPass = true;
			//} inizializza i valori per le proprietà del report maker

			PrintLogic documentLogic = new PrintLogic();
			//{ update delle proprietà del report
			reportDocument.printToBmpFile = printToBmpFile;
			reportDocument.bmpFilePath = string.Empty;
			if (printToBmpFile)
			{
				string fileName = TMP_IMAGE_WORKSHEET_NAME;
				// The temporary image is named after the attached design file when one is set,
				// otherwise after the fixed worksheet name. It is always written to the user's
				// temp folder with a .bmp extension.
				if (!string.IsNullOrEmpty(m_FilePath))
				{
					fileName = Path.GetFileNameWithoutExtension(m_FilePath);
				}
				fileName += ".bmp";
				reportDocument.bmpFilePath = Path.GetTempPath() + fileName;
				// DPI comes from the image control, limited to 50 to 800 in steps of 50.
				reportDocument.bmpFileResolution = Convert.ToInt32(this.udImageDpi.Value);
			}
			//} update delle proprietà del report

			documentLogic.document = reportDocument;
			// The first pass only measures; its result is in pixels, and the real output is
			// produced later, when the update handler leads to DoPrintReport.
			float elementsHeight = documentLogic.TestPrint(null, null); //restituisce l'altezza totale (in pixel) degli elementi del report

			//{ dimensione dell’area utile
			float maxWidth = 0, maxHeight = 0;
			reportMaker.GetArea(reportDocument, ref maxWidth, ref maxHeight);

			// sottrae l'altezza della testata al max height
			reportMaker.imageNextPage = false;
			// The measured height of the report elements is reduced page by page until it fits on
			// one page. Any overflow sets imageNextPage. For example, with maxHeight 900 and
			// elements 2000, two passes leave 200, imageNextPage is true, and the image gets 900 -
			// 200 = 700. An element height exactly equal to maxHeight is not reduced and leaves
			// zero height for the image.
			while (elementsHeight > maxHeight)
			{
				elementsHeight -= maxHeight;
				reportMaker.imageNextPage = true;
			}

			// What remains of the page after the last partial page of elements is the space handed
			// to the image, both on the report maker and in the template file.
			maxHeight -= elementsHeight;

			reportMaker.availableWidth = maxWidth;
			reportMaker.availableHeight = maxHeight;
			SaveAvailableSpace(maxWidth, maxHeight);
			//} dimensione dell’area utile

			ExecuteNotifyEvent();   //lancia l'evento di update dei report elements
		}
		//} valorizza i dati per la stampa di prova del report

		public void DoPrintReport()
		{
			//{ inizializza i valori per le proprietà del report maker
			reportMaker.firstPass = false;
			//} inizializza i valori per le proprietà del report maker

			PrintLogic documentLogic = new PrintLogic();
			reportDocument.ForPreview = previewMode;
			documentLogic.document = reportDocument;
			if (previewMode)
			{
				documentLogic.Preview(null, null); // lancia la schermata di anteprima di stampa
			}
			else
			{
				documentLogic.Print(null, null);   //lancia la stampa
			}

			//{ salvataggio file immagine
			if (reportDocument.printToBmpFile)
			{
				// An image sent as an attachment must be a single page. Multi-page output is
				// refused with an error and not saved.
				if (m_IsFileInAttachment && (reportDocument.TotalPages != 1))
				{
					MessageBox.Show(
						this,
						m_LanguageManager.GetResourceString(8),
						m_LanguageManager.GetResourceString(0),
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
				else
				{
					SaveFile();
				}
			}
			//} salvataggio file immagine

			//{ rimuove il riferimento a oggetti da azzerare	
			if (reportMaker.printedImage != null)
			{
				// Each run disposes the images created by the report maker. fileImage is also
				// cleared to null, so the next run starts without a stale stream.
				reportMaker.printedImage.Dispose();
			}
			if (reportMaker.fileImage != null)
			{
				reportMaker.fileImage.Close();
				reportMaker.fileImage.Dispose();
				reportMaker.fileImage = null;
			}
			//} rimuove il riferimento a oggetti da azzerare
		}

		//{ save the image file
		//	restituisce il risultato del salvataggio
		private bool SaveFile()
		{
			// On OK with an attachment, the chosen path is kept and the whole print form closes,
			// ending the dialog.
			SaveFileForm saveFileForm = new SaveFileForm(reportDocument.bmpFilePath, reportDocument.TotalPages, m_IsFileInAttachment);
			DialogResult result = saveFileForm.ShowDialog(this);
			bool saved = (result == DialogResult.OK);
			if (saved)
			{
				m_ImageFilePath = saveFileForm.ImageFilePath;
				if (m_IsFileInAttachment)
				{
					this.Close(); //chiude la printform
				}
			}
			return saved;
		}
		//} save the image file

		private void LeftUpDown_Enter(object sender, EventArgs e)
		{
			// Entering a margin field selects its first three characters, enough to cover margins
			// up to 999 mm, so typing replaces the value.
			LeftUpDown.Select(0, 3);
		}

		private void RightUpDown_Enter(object sender, EventArgs e)
		{
			RightUpDown.Select(0, 3);
		}

		private void TopUpDown_Enter(object sender, EventArgs e)
		{
			TopUpDown.Select(0, 3);
		}

		private void BottomUpDown_Enter(object sender, EventArgs e)
		{
			BottomUpDown.Select(0, 3);
		}

		private void Note1CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// The note text box is editable only while its note is checked. Unchecked notes are
			// kept in the user defaults but never printed.
			Note1TextBox.Enabled = Note1CheckBox.Checked;
		}

		private void Note2CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			Note2TextBox.Enabled = Note2CheckBox.Checked;
		}

		private void Note3CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			Note3TextBox.Enabled = Note3CheckBox.Checked;
		}

		private void Note4CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			Note4TextBox.Enabled = Note4CheckBox.Checked;
		}

		private void Note5CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			Note5TextBox.Enabled = Note5CheckBox.Checked;
		}

		/// <summary>
		/// This raises the notification after the measuring pass and returns whether a handler was
		/// attached.
		/// </summary>
		private Boolean ExecuteNotifyEvent()
		{
			Boolean result = true;
			result = PrintEvent != null;
			if (result)
			{
				PrintEvent(this);
			}
			return result;
		}

		private Boolean ExecuteUpdateEvent()
		{
			UpdateReportEvent(this);
			return true;
		}

		private void CloseFormButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void btnDefault_Click(object sender, EventArgs e)
		{
			// Saving defaults writes both the user file section and the per-printer entry
			// permanently, with no backup or restore.
			if (reportDocument.PrinterSettings.IsValid)
			{
				SaveUserDefaults();
				SavePrinterDefaults();
			}
			else
			{
				MessageBox.Show(
					this,
					m_LanguageManager.GetResourceString(1),
					m_LanguageManager.GetResourceString(0),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		private void SaveFileButton_Click(object sender, EventArgs e)
		{
			// The template file doubles as the input to the report engine. It is backed up,
			// overwritten with this run's choices by SavePrinterDefaults, used, and then restored,
			// so printing or saving an image does not permanently change the stored defaults. Only
			// the defaults button keeps them.
			BackupReportFile();
			previewMode = false;
			UpdateDocument();
			if (!ValidMargins())
			{
				MessageBox.Show(
					this,
					m_LanguageManager.GetResourceString(2),
					m_LanguageManager.GetResourceString(0),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
			else
			{
				// The order matters: the template must be written before the update event so
				// listeners read the new choices, and the test pass must follow so it measures the
				// updated elements.
				SavePrinterDefaults();
				ExecuteUpdateEvent();
				PrintTestReport(true);
				// The restore runs after the print or save sequence started by PrintTestReport has
				// returned. If the restore fails, the error is swallowed and the changed template
				// remains.
				RestoreReportFile();
			}
		}

		private void PreviewButton_Click(object sender, EventArgs e)
		{
			// An invalid printer stops preview and print before the template is backed up or
			// changed.
			if (reportDocument.PrinterSettings.IsValid)
			{
				BackupReportFile();
				previewMode = true;
				UpdateDocument();
				if (!ValidMargins())
				{
					MessageBox.Show(
						this,
						m_LanguageManager.GetResourceString(2),
						m_LanguageManager.GetResourceString(0),
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
				else
				{
					SavePrinterDefaults();
					ExecuteUpdateEvent();
					PrintTestReport(false);
					RestoreReportFile();
				}
			}
			else
			{
				MessageBox.Show(
					this,
					m_LanguageManager.GetResourceString(1),
					m_LanguageManager.GetResourceString(0),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		private void PrintButton_Click(object sender, EventArgs e)
		{
			if (reportDocument.PrinterSettings.IsValid)
			{
				BackupReportFile();
				previewMode = false;
				UpdateDocument();
				if (!ValidMargins())
				{
					MessageBox.Show(
						this,
						m_LanguageManager.GetResourceString(2),
						m_LanguageManager.GetResourceString(0),
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
				else
				{
					SavePrinterDefaults();
					ExecuteUpdateEvent();
					PrintTestReport(false);
					RestoreReportFile();
				}
			}
			else
			{
				MessageBox.Show(
					this,
					m_LanguageManager.GetResourceString(1),
					m_LanguageManager.GetResourceString(0),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

		private void EmbroideryCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			Boolean embroideryChecked = EmbroideryCheckBox.Checked;
			// These image options only make sense with the embroidery image on, so they are
			// disabled along with it. The saving code writes them as false in that case.
			StartEndCheckBox.Enabled = embroideryChecked;
			FitCheckBox.Enabled = embroideryChecked;
			RealCheckBox.Enabled = embroideryChecked;
			BackgroundCheckBox.Enabled = embroideryChecked;
			FunctionsCheckBox.Enabled = embroideryChecked;
			SequinsCheckBox.Enabled = embroideryChecked;
			TransparentCheckBox.Enabled = embroideryChecked;
			ConnectionsCheckBox.Enabled = embroideryChecked;
			GenericCheckBox.Enabled = embroideryChecked;
		}

		private void InformationCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			Boolean informationChecked = InformationCheckBox.Checked;
			// The list type radios are disabled here as well as in the list handler, so turning
			// the information section back on re-enables them even if the list box is unchecked.
			ColorsCheckBox.Enabled = informationChecked;
			ListCheckBox.Enabled = informationChecked;
			ColorSequenceButton.Enabled = informationChecked;
			OperationListButton.Enabled = informationChecked;
			NotesCheckBox.Enabled = informationChecked;
		}

		private void ListCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			Boolean listChecked = ListCheckBox.Checked;
			ColorSequenceButton.Enabled = listChecked;
			OperationListButton.Enabled = listChecked;
		}

		//{ legge il file delle memorizzazioni e popola gli elementi di input di conseguenza
		public void ReadUserDefaults()
		{
			string printer = "";
			string paper = "";

			PopulateInstalledPrintersCombo();

			//{ accede al nodo root del file delle memorizzazioni
			xmlDoc.Load(m_ReportPath);
			// The user defaults node is optional. Without it, every field below gets an empty or
			// unchecked value.
			System.Xml.XmlNode node = xmlDoc.SelectSingleNode("/report/userdefaults");
			Boolean found = node != null;
			//} accede al nodo root del file delle memorizzazioni

			Boolean printerSet = found;
			if (printerSet)
			{
				System.Xml.XmlNode child = node.SelectSingleNode("PrinterName");
				printerSet = child != null;
				if (printerSet)
				{
					//{ controllo che il valore presente (printer name) corrisponda ad un item della lista di valori presenti	
					printerSet = IsComboBoxItem(PrinterCombo, child.InnerText);
					//} controllo che il valore presente (printer name) corrisponda ad un item della lista di valori presenti	
				}
				if (printerSet)
				{
					printer = child.InnerText;
				}
			}

			Boolean printerDef = false;
			if (!printerSet)
			{
				printerDef = true;
				// With no valid stored printer, the system default printer that PrinterSettings
				// starts with is used instead.
				printer = reportDocument.PrinterSettings.PrinterName;
			}

			try
			{
				reportDocument.PrinterSettings.PrinterName = printer;
				if (printerSet)
				{
					// A printer name counts as usable only if the driver reports it valid and its
					// paper lists could be filled.
					printerSet = reportDocument.PrinterSettings.IsValid && PopulatePaperPropertiesCombos();
				}
				else if (printerDef)
				{
					printerDef = reportDocument.PrinterSettings.IsValid && PopulatePaperPropertiesCombos();
				}
			}
			catch (Exception)
			{
				// Any failure while selecting the printer leaves no printer chosen, and the combos
				// are cleared further down.
				printer = "";
				reportDocument.PrinterSettings.PrinterName = printer;
				printerSet = false;
				printerDef = false;
			}

			if (printerSet)
			{
				System.Xml.XmlNode child = node.SelectSingleNode("PrinterFormat");
				Boolean propertyset = child != null;
				if (propertyset)
				{
					//{ controllo che il valore presente (formato stampa) corrisponda ad un item della lista di valori presenti	
					propertyset = IsComboBoxItem(this.FormatCombo, child.InnerText);
					//} controllo che il valore presente (formato stampa) corrisponda ad un item della lista di valori presenti	
				}
				if (propertyset)
				{
					paper = child.InnerText;
				}
				else
				{
					// A stored paper name that this printer no longer offers falls back to the
					// printer's default paper.
					paper = reportDocument.PrinterSettings.DefaultPageSettings.PaperSize.PaperName;
				}
			}
			else if (printerDef)
			{
				paper = reportDocument.PrinterSettings.DefaultPageSettings.PaperSize.PaperName;
			}

			// The handlers are detached while the combos are set in code. Otherwise setting the
			// printer would rerun printer validation, and setting the format would reload per-pair
			// defaults before the constructor does so itself.
			PrinterCombo.SelectedIndexChanged -= new EventHandler(PrinterCombo_SelectedIndexChanged);
			FormatCombo.SelectedIndexChanged -= new EventHandler(FormatCombo_SelectedIndexChanged);
			if (printerSet || printerDef)
			{
				PrinterCombo.Text = printer;
				FormatCombo.Text = paper;
			}
			else
			{
				printer = "";
				paper = "";
				reportDocument.PrinterSettings.PrinterName = printer;
				PopulatePaperPropertiesCombos();
				PrinterCombo.SelectedIndex = -1;
				FormatCombo.SelectedIndex = -1;
			}
			PrinterCombo.SelectedIndexChanged += new EventHandler(PrinterCombo_SelectedIndexChanged);
			FormatCombo.SelectedIndexChanged += new EventHandler(FormatCombo_SelectedIndexChanged);

			string header = "";
			if (found)
			{
				System.Xml.XmlNode child = node.SelectSingleNode("Header");
				if (child != null)
				{
					header = child.InnerText;
				}
			}
			HeaderTextBox.Text = header;

			string noteText = "";
			if (found)
			{
				System.Xml.XmlNode child = node.SelectSingleNode("Note1");
				if (child != null)
				{
					noteText = child.InnerText;
				}
			}
			Note1TextBox.Text = noteText;
			Boolean noteCheck = false;
			if (found)
			{
				System.Xml.XmlNode child = node.SelectSingleNode("Note1Checked");
				if (child != null)
				{
					// Note flags treat any text except "0" as checked, unlike the printer
					// defaults, which need exactly "1".
					noteCheck = (child.InnerText != "0");
				}
			}
			Note1CheckBox.Checked = noteCheck;

			noteText = "";
			if (found)
			{
				System.Xml.XmlNode child = node.SelectSingleNode("Note2");
				if (child != null)
				{
					noteText = child.InnerText;
				}
			}
			Note2TextBox.Text = noteText;
			noteCheck = false;
			if (found)
			{
				System.Xml.XmlNode child = node.SelectSingleNode("Note2Checked");
				if (child != null)
				{
					noteCheck = (child.InnerText != "0");
				}
			}
			Note2CheckBox.Checked = noteCheck;

			noteText = "";
			if (found)
			{
				System.Xml.XmlNode child = node.SelectSingleNode("Note3");
				if (child != null)
				{
					noteText = child.InnerText;
				}
			}
			Note3TextBox.Text = noteText;
			noteCheck = false;
			if (found)
			{
				System.Xml.XmlNode child = node.SelectSingleNode("Note3Checked");
				if (child != null)
				{
					noteCheck = (child.InnerText != "0");
				}
			}
			Note3CheckBox.Checked = noteCheck;

			noteText = "";
			if (found)
			{
				System.Xml.XmlNode child = node.SelectSingleNode("Note4");
				if (child != null)
				{
					noteText = child.InnerText;
				}
			}
			Note4TextBox.Text = noteText;
			noteCheck = false;
			if (found)
			{
				System.Xml.XmlNode child = node.SelectSingleNode("Note4Checked");
				if (child != null)
				{
					noteCheck = (child.InnerText != "0");
				}
			}
			Note4CheckBox.Checked = noteCheck;

			noteText = "";
			if (found)
			{
				System.Xml.XmlNode child = node.SelectSingleNode("Note5");
				if (child != null)
				{
					noteText = child.InnerText;
				}
			}
			Note5TextBox.Text = noteText;
			noteCheck = false;
			if (found)
			{
				System.Xml.XmlNode child = node.SelectSingleNode("Note5Checked");
				if (child != null)
				{
					noteCheck = (child.InnerText != "0");
				}
			}
			Note5CheckBox.Checked = noteCheck;
		}
		//} legge il file delle memorizzazioni e popola gli elementi di input di conseguenza

		//{ legge il file modello e popola gli elementi di input di conseguenza
		public void ReadPrinterDefaults(string Source, string Format)
		{
			//{ rimuove il separatore decimale per i number edit controls
			string sep = "";
			// Convert.ToDecimal and Convert.ToInt16 parse with the thread culture. Switching it to
			// "." lets values written by SavePrinterDefaults, such as "1.000", be read back as 1
			// and not as one thousand.
			sep = currentCulture.NumberFormat.NumberDecimalSeparator;
			currentCulture.NumberFormat.NumberDecimalSeparator = ".";
			//} rimuove il separatore decimale per i number edit controls

			xmlDoc.Load(m_ReportPath);
			System.Xml.XmlNode node = xmlDoc.SelectSingleNode("/report/defaults");
			System.Xml.XmlNodeList nodes = node.SelectNodes("default");

			Boolean found = false;
			foreach (System.Xml.XmlNode child in nodes)
			{
				string printer = child.Attributes.GetNamedItem("printer").Value;
				string paper = child.Attributes.GetNamedItem("paper").Value;
				// Both attributes must match exactly (case-sensitive), and the first matching
				// default wins. Later duplicates for the same pair are ignored.
				if (printer.Equals(Source) && paper.Equals(Format))
				{
					found = true;

					System.Xml.XmlNodeList items = child.ChildNodes;
					foreach (System.Xml.XmlNode item in items)
					{
						if (item.Name.Equals("xcorrection"))
						{
							try
							{
								// Only unparsable text falls back to a default. A correction of 1
								// means no scaling, and the control range is 0.1 to 2.
								HorizontalUpDown.Value = Convert.ToDecimal(item.InnerText);
							}
							catch (FormatException)
							{
								HorizontalUpDown.Value = 1M;
							}
						}
						else if (item.Name.Equals("ycorrection"))
						{
							try
							{
								VerticalUpDown.Value = Convert.ToDecimal(item.InnerText);
							}
							catch (FormatException)
							{
								VerticalUpDown.Value = 1M;
							}
						}
						else if (item.Name.Equals("leftmargin"))
						{
							try
							{
								// Convert.ToInt16 accepts whole numbers only, so a fractional
								// margin text such as "20.5" takes the 20 mm fallback.
								LeftUpDown.Value = Convert.ToInt16(item.InnerText);
							}
							catch (FormatException)
							{
								LeftUpDown.Value = 20;
							}
						}
						else if (item.Name.Equals("rightmargin"))
						{
							try
							{
								RightUpDown.Value = Convert.ToInt16(item.InnerText);
							}
							catch (FormatException)
							{
								RightUpDown.Value = 20;
							}
						}
						else if (item.Name.Equals("topmargin"))
						{
							try
							{
								TopUpDown.Value = Convert.ToInt16(item.InnerText);
							}
							catch (FormatException)
							{
								TopUpDown.Value = 20;
							}
						}
						else if (item.Name.Equals("bottommargin"))
						{
							try
							{
								BottomUpDown.Value = Convert.ToInt16(item.InnerText);
							}
							catch (FormatException)
							{
								BottomUpDown.Value = 20;
							}
						}
						else if (item.Name.Equals("orientation"))
						{
							// Any orientation text other than "Portrait" selects landscape, and
							// any typelist other than "Color" below selects the operation list.
							if (item.InnerText.Equals("Portrait"))
							{
								PortraitButton.Checked = true;
							}
							else
							{
								LandscapeButton.Checked = true;
							}
						}
						else if (item.Name.Equals("embroidery"))
						{
							EmbroideryCheckBox.Checked = item.InnerText.Equals("1");
						}
						else if (item.Name.Equals("startend"))
						{
							StartEndCheckBox.Checked = item.InnerText.Equals("1");
						}
						else if (item.Name.Equals("fit"))
						{
							FitCheckBox.Checked = item.InnerText.Equals("1");
						}
						else if (item.Name.Equals("realview"))
						{
							RealCheckBox.Checked = item.InnerText.Equals("1");
						}
						else if (item.Name.Equals("background"))
						{
							BackgroundCheckBox.Checked = item.InnerText.Equals("1");
						}
						else if (item.Name.Equals("functions"))
						{
							FunctionsCheckBox.Checked = item.InnerText.Equals("1");
						}
						else if (item.Name.Equals("sequins"))
						{
							SequinsCheckBox.Checked = item.InnerText.Equals("1");
						}
						else if (item.Name.Equals("transparent"))
						{
							TransparentCheckBox.Checked = item.InnerText.Equals("1");
						}
						else if (item.Name.Equals("connections"))
						{
							ConnectionsCheckBox.Checked = item.InnerText.Equals("1");
						}
						else if (item.Name.Equals("generic"))
						{
							GenericCheckBox.Checked = item.InnerText.Equals("1");
						}
						else if (item.Name.Equals("header"))
						{
							HeaderCheckBox.Checked = item.InnerText.Equals("1");
						}
						else if (item.Name.Equals("informations"))
						{
							InformationCheckBox.Checked = item.InnerText.Equals("1");
						}
						else if (item.Name.Equals("usedcolors"))
						{
							ColorsCheckBox.Checked = item.InnerText.Equals("1");
						}
						else if (item.Name.Equals("list"))
						{
							ListCheckBox.Checked = item.InnerText.Equals("1");
						}
						else if (item.Name.Equals("typelist"))
						{
							if (item.InnerText.Equals("Color"))
							{
								ColorSequenceButton.Checked = true;
							}
							else
							{
								OperationListButton.Checked = true;
							}
						}
						else if (item.Name.Equals("notes"))
						{
							NotesCheckBox.Checked = item.InnerText.Equals("1");
						}
					}
					break;
				}
			}

			// With no entry for this exact printer and paper pair, every control is reset to the
			// built-in defaults, so settings from a previously selected pair never carry over.
			if (!found)
			{
				HorizontalUpDown.Value = 1M;
				VerticalUpDown.Value = 1M;
				LeftUpDown.Value = 20;
				RightUpDown.Value = 20;
				TopUpDown.Value = 20;
				BottomUpDown.Value = 20;

				PortraitButton.Checked = true;
				EmbroideryCheckBox.Checked = true;
				StartEndCheckBox.Checked = true;
				FitCheckBox.Checked = true;
				RealCheckBox.Checked = false;
				BackgroundCheckBox.Checked = false;
				FunctionsCheckBox.Checked = false;
				SequinsCheckBox.Checked = false;
				TransparentCheckBox.Checked = false;
				ConnectionsCheckBox.Checked = false;
				GenericCheckBox.Checked = false;
				HeaderCheckBox.Checked = false;
				InformationCheckBox.Checked = true;
				ColorsCheckBox.Checked = true;
				ListCheckBox.Checked = true;
				ColorSequenceButton.Checked = true;
				NotesCheckBox.Checked = false;
			}

			//{ ripristina il separatore decimale corrente
			currentCulture.NumberFormat.NumberDecimalSeparator = sep;
			//} ripristina il separatore decimale corrente
		}
		//} legge il file modello e popola gli elementi di input di conseguenza

		private void PrinterCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			Boolean rc = true;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				string printerName = PrinterCombo.Text;
				reportDocument.PrinterSettings.PrinterName = printerName;
				rc = reportDocument.PrinterSettings.IsValid;
				if (rc)
				{
					rc = PopulatePaperPropertiesCombos();
				}
				if (rc)
				{
					// A successful printer change always selects that printer's default paper,
					// which through the format handler loads its stored defaults.
					string defPaperName = reportDocument.PrinterSettings.DefaultPageSettings.PaperSize.PaperName;
					FormatCombo.Text = defPaperName;
				}
			}
			catch (Exception)
			{
				rc = false;
			}
			Cursor.Current = Cursors.Default;
			if (!rc)
			{
				// This failure path clears the printer and both combos without raising the change
				// handlers again. That avoids recursion back into this method and a defaults
				// reload for an empty format.
				PrinterCombo.SelectedIndexChanged -= new EventHandler(PrinterCombo_SelectedIndexChanged);
				FormatCombo.SelectedIndexChanged -= new EventHandler(FormatCombo_SelectedIndexChanged);
				reportDocument.PrinterSettings.PrinterName = "";
				PopulatePaperPropertiesCombos();
				PrinterCombo.SelectedIndex = -1;
				FormatCombo.SelectedIndex = -1;
				PrinterCombo.SelectedIndexChanged += new EventHandler(PrinterCombo_SelectedIndexChanged);
				FormatCombo.SelectedIndexChanged += new EventHandler(FormatCombo_SelectedIndexChanged);
				MessageBox.Show(
					this,
					m_LanguageManager.GetResourceString(1),
					m_LanguageManager.GetResourceString(0),
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
			PrinterComboToolTip();
		}

		private void FormatCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Every paper change reloads the stored settings for the new printer and paper pair,
			// overwriting the unsaved margins and checkboxes.
			ReadPrinterDefaults(reportDocument.PrinterSettings.PrinterName, FormatCombo.Text);
		}

		private Boolean IsComboBoxItem(ComboBox cbo, string itemTextToFind)
		{
			Boolean found = false;
			for (int j = 0; j < cbo.Items.Count; j++)
			{
				string itemText = cbo.Items[j].ToString();
				// Item matching ignores case, but the stored text, not the list item, is then
				// assigned to the combo.
				found = (string.Compare(itemText, itemTextToFind, true) == 0);
				if (found)
				{
					break;
				}
			}
			return found;
		}

		//{ Popup finestra proprietà stampante
		private void btn_PopClick(object sender, EventArgs e)
		{
			// The current form values are pushed into the page settings first, so the driver
			// dialog opens with the margins, paper, source and orientation shown.
			UpdateDocument();

			try
			{
				//Get the IntPtr to the DEVMODE
				IntPtr hDevMode = reportDocument.PrinterSettings.GetHdevmode(reportDocument.DefaultPageSettings);

				//Lock the handle to get the actual pointer
				IntPtr pDevmode = GlobalLock(hDevMode);

				// Get the amount of bytes required for the DEVMODE
				int bytesNeeded = DocumentProperties(
					this.Handle,
					IntPtr.Zero,
					reportDocument.PrinterSettings.PrinterName,
					pDevmode,
					pDevmode,
					0);

				// Allocate enough bytes for the DEVMODE structure
				IntPtr fDevMode = Marshal.AllocHGlobal(bytesNeeded);

				// Call DocumentProperties again, and this time pass in the address of the buffer to fill
				int result = DocumentProperties(
					this.Handle,
					IntPtr.Zero,
					reportDocument.PrinterSettings.PrinterName,
					fDevMode,
					pDevmode,
					14); //14 is DM_IN_BUFFER(8) + DM_IN_PROMPT(4) + DM_OUT_BUFFER(2)

				//Unlock the pointer
				GlobalUnlock(hDevMode);

				// DocumentProperties returns 1 (IDOK) only when the user confirms the driver
				// dialog. On cancel, the settings and the combos are left unchanged.
				if (result == 1)
				{
					reportDocument.PrinterSettings.SetHdevmode(fDevMode);
					reportDocument.PrinterSettings.DefaultPageSettings.SetHdevmode(fDevMode);

					// The combos are refreshed from the driver's result so the form shows what was
					// picked in the properties dialog. Because of this, changing the paper text
					// can also reload the per-pair defaults.
					FormatCombo.Text = reportDocument.PrinterSettings.DefaultPageSettings.PaperSize.PaperName;
					SourceCombo.Text = reportDocument.PrinterSettings.DefaultPageSettings.PaperSource.SourceName;
					PortraitButton.Checked = !reportDocument.PrinterSettings.DefaultPageSettings.Landscape;
					LandscapeButton.Checked = reportDocument.PrinterSettings.DefaultPageSettings.Landscape;
				}

				// The handle from GetHdevmode belongs to the caller and must be freed with
				// GlobalFree. The output buffer came from AllocHGlobal, so it is freed with
				// FreeHGlobal.
				GlobalFree(hDevMode);
				Marshal.FreeHGlobal(fDevMode);
			}
			catch (Exception)
			{
				MessageBox.Show(
						this,
						m_LanguageManager.GetResourceString(3),
						m_LanguageManager.GetResourceString(0),
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
			}
		}
		//} Popup finestra proprietà stampante

		private void Form_Load(object sender, EventArgs e)
		{
			PrinterComboToolTip();
		}

		private void PrinterCombo_DropDownClosed(object sender, EventArgs e)
		{
			PrinterComboToolTip();
		}

		private void PrinterComboToolTip()
		{
			// A new ToolTip is created on every call so the full printer name shows even when the
			// combo text is cut off.
			ToolTip toolTip = new ToolTip();
			toolTip.SetToolTip(PrinterCombo, PrinterCombo.Text);
		}

		/// <summary>
		/// Escape closes the form from the tab control too, because the tab control forwards its
		/// KeyDown to this handler.
		/// </summary>
		private void Form_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				Close();
			}
		}

		[DllImport("winspool.Drv", EntryPoint = "DocumentPropertiesW", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
		private static extern int DocumentProperties(IntPtr hwnd, IntPtr hPrinter, [MarshalAs(UnmanagedType.LPWStr)] string pDeviceName, IntPtr pDevModeOutput, IntPtr pDevModeInput, int fMode);
		[DllImport("kernel32.dll")]
		static extern IntPtr GlobalLock(IntPtr hMem);
		[DllImport("kernel32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		static extern bool GlobalUnlock(IntPtr hMem);
		[DllImport("kernel32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		static extern Boolean GlobalFree(IntPtr hMem);

		private bool IsCommaSeparator()
		{
			// The current culture is detected by formatting 0.1 and looking for a comma. The check
			// is redone on every call, so it follows any later change to the thread culture.
			double number = 0.1;
			string value = number.ToString();
			return value.Contains(",");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintForm));
			this.CloseFormButton = new System.Windows.Forms.Button();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.gbImage = new System.Windows.Forms.GroupBox();
			this.udImageDpi = new System.Windows.Forms.NumericUpDown();
			this.lblImageDpi = new System.Windows.Forms.Label();
			this.CorrectionGroup = new System.Windows.Forms.GroupBox();
			this.VerticalUpDown = new System.Windows.Forms.NumericUpDown();
			this.HorizontalUpDown = new System.Windows.Forms.NumericUpDown();
			this.VerticalLabel = new System.Windows.Forms.Label();
			this.HorizontalLabel = new System.Windows.Forms.Label();
			this.OrientationGroup = new System.Windows.Forms.GroupBox();
			this.LandscapeButton = new System.Windows.Forms.RadioButton();
			this.PortraitButton = new System.Windows.Forms.RadioButton();
			this.PaperGroup = new System.Windows.Forms.GroupBox();
			this.btnProperties = new System.Windows.Forms.Button();
			this.PrinterCombo = new System.Windows.Forms.ComboBox();
			this.PrinterLabel = new System.Windows.Forms.Label();
			this.SourceLabel = new System.Windows.Forms.Label();
			this.SourceCombo = new System.Windows.Forms.ComboBox();
			this.FormatLabel = new System.Windows.Forms.Label();
			this.FormatCombo = new System.Windows.Forms.ComboBox();
			this.MarginsGroupBox = new System.Windows.Forms.GroupBox();
			this.BottomUpDown = new System.Windows.Forms.NumericUpDown();
			this.BottomLabel = new System.Windows.Forms.Label();
			this.TopUpDown = new System.Windows.Forms.NumericUpDown();
			this.TopBottom = new System.Windows.Forms.Label();
			this.RightUpDown = new System.Windows.Forms.NumericUpDown();
			this.RightLabel = new System.Windows.Forms.Label();
			this.LeftUpDown = new System.Windows.Forms.NumericUpDown();
			this.LeftLabel = new System.Windows.Forms.Label();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.HeaderCheckBox = new System.Windows.Forms.CheckBox();
			this.OperationListButton = new System.Windows.Forms.RadioButton();
			this.ColorSequenceButton = new System.Windows.Forms.RadioButton();
			this.ColorsCheckBox = new System.Windows.Forms.CheckBox();
			this.InformationCheckBox = new System.Windows.Forms.CheckBox();
			this.NotesCheckBox = new System.Windows.Forms.CheckBox();
			this.ListCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.RealCheckBox = new System.Windows.Forms.CheckBox();
			this.ConnectionsCheckBox = new System.Windows.Forms.CheckBox();
			this.TransparentCheckBox = new System.Windows.Forms.CheckBox();
			this.SequinsCheckBox = new System.Windows.Forms.CheckBox();
			this.GenericCheckBox = new System.Windows.Forms.CheckBox();
			this.FunctionsCheckBox = new System.Windows.Forms.CheckBox();
			this.EmbroideryCheckBox = new System.Windows.Forms.CheckBox();
			this.StartEndCheckBox = new System.Windows.Forms.CheckBox();
			this.FitCheckBox = new System.Windows.Forms.CheckBox();
			this.BackgroundCheckBox = new System.Windows.Forms.CheckBox();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.HeaderTextBox = new System.Windows.Forms.TextBox();
			this.HeaderLabel = new System.Windows.Forms.Label();
			this.CustomerTextBox = new System.Windows.Forms.TextBox();
			this.CustomerLabel = new System.Windows.Forms.Label();
			this.Note5TextBox = new System.Windows.Forms.TextBox();
			this.Note5CheckBox = new System.Windows.Forms.CheckBox();
			this.Note4TextBox = new System.Windows.Forms.TextBox();
			this.Note4CheckBox = new System.Windows.Forms.CheckBox();
			this.Note3TextBox = new System.Windows.Forms.TextBox();
			this.Note3CheckBox = new System.Windows.Forms.CheckBox();
			this.Note2TextBox = new System.Windows.Forms.TextBox();
			this.Note2CheckBox = new System.Windows.Forms.CheckBox();
			this.Note1TextBox = new System.Windows.Forms.TextBox();
			this.Note1CheckBox = new System.Windows.Forms.CheckBox();
			this.PreviewButton = new System.Windows.Forms.Button();
			this.PrintButton = new System.Windows.Forms.Button();
			this.btnDefault = new System.Windows.Forms.Button();
			this.SaveFileButton = new System.Windows.Forms.Button();
			this.tabControl.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.gbImage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.udImageDpi)).BeginInit();
			this.CorrectionGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.VerticalUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.HorizontalUpDown)).BeginInit();
			this.OrientationGroup.SuspendLayout();
			this.PaperGroup.SuspendLayout();
			this.MarginsGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.BottomUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TopUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RightUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftUpDown)).BeginInit();
			this.tabPage2.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.SuspendLayout();
			// 
			// CloseFormButton
			// 
			resources.ApplyResources(this.CloseFormButton, "CloseFormButton");
			this.CloseFormButton.Name = "CloseFormButton";
			this.CloseFormButton.UseVisualStyleBackColor = true;
			this.CloseFormButton.Click += new System.EventHandler(this.CloseFormButton_Click);
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPage1);
			this.tabControl.Controls.Add(this.tabPage2);
			this.tabControl.Controls.Add(this.tabPage3);
			resources.ApplyResources(this.tabControl, "tabControl");
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.gbImage);
			this.tabPage1.Controls.Add(this.CorrectionGroup);
			this.tabPage1.Controls.Add(this.OrientationGroup);
			this.tabPage1.Controls.Add(this.PaperGroup);
			this.tabPage1.Controls.Add(this.MarginsGroupBox);
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// gbImage
			// 
			this.gbImage.Controls.Add(this.udImageDpi);
			this.gbImage.Controls.Add(this.lblImageDpi);
			resources.ApplyResources(this.gbImage, "gbImage");
			this.gbImage.Name = "gbImage";
			this.gbImage.TabStop = false;
			// 
			// udImageDpi
			// 
			this.udImageDpi.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
			resources.ApplyResources(this.udImageDpi, "udImageDpi");
			this.udImageDpi.Maximum = new decimal(new int[] {
            800,
            0,
            0,
            0});
			this.udImageDpi.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
			this.udImageDpi.Name = "udImageDpi";
			this.udImageDpi.Value = new decimal(new int[] {
            200,
            0,
            0,
            0});
			// 
			// lblImageDpi
			// 
			resources.ApplyResources(this.lblImageDpi, "lblImageDpi");
			this.lblImageDpi.Name = "lblImageDpi";
			// 
			// CorrectionGroup
			// 
			this.CorrectionGroup.Controls.Add(this.VerticalUpDown);
			this.CorrectionGroup.Controls.Add(this.HorizontalUpDown);
			this.CorrectionGroup.Controls.Add(this.VerticalLabel);
			this.CorrectionGroup.Controls.Add(this.HorizontalLabel);
			resources.ApplyResources(this.CorrectionGroup, "CorrectionGroup");
			this.CorrectionGroup.Name = "CorrectionGroup";
			this.CorrectionGroup.TabStop = false;
			// 
			// VerticalUpDown
			// 
			this.VerticalUpDown.DecimalPlaces = 3;
			this.VerticalUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
			resources.ApplyResources(this.VerticalUpDown, "VerticalUpDown");
			this.VerticalUpDown.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
			this.VerticalUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.VerticalUpDown.Name = "VerticalUpDown";
			this.VerticalUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// HorizontalUpDown
			// 
			this.HorizontalUpDown.DecimalPlaces = 3;
			this.HorizontalUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
			resources.ApplyResources(this.HorizontalUpDown, "HorizontalUpDown");
			this.HorizontalUpDown.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
			this.HorizontalUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
			this.HorizontalUpDown.Name = "HorizontalUpDown";
			this.HorizontalUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// VerticalLabel
			// 
			resources.ApplyResources(this.VerticalLabel, "VerticalLabel");
			this.VerticalLabel.Name = "VerticalLabel";
			// 
			// HorizontalLabel
			// 
			resources.ApplyResources(this.HorizontalLabel, "HorizontalLabel");
			this.HorizontalLabel.Name = "HorizontalLabel";
			// 
			// OrientationGroup
			// 
			this.OrientationGroup.Controls.Add(this.LandscapeButton);
			this.OrientationGroup.Controls.Add(this.PortraitButton);
			resources.ApplyResources(this.OrientationGroup, "OrientationGroup");
			this.OrientationGroup.Name = "OrientationGroup";
			this.OrientationGroup.TabStop = false;
			// 
			// LandscapeButton
			// 
			resources.ApplyResources(this.LandscapeButton, "LandscapeButton");
			this.LandscapeButton.Name = "LandscapeButton";
			this.LandscapeButton.UseVisualStyleBackColor = true;
			// 
			// PortraitButton
			// 
			resources.ApplyResources(this.PortraitButton, "PortraitButton");
			this.PortraitButton.Checked = true;
			this.PortraitButton.Name = "PortraitButton";
			this.PortraitButton.TabStop = true;
			this.PortraitButton.UseVisualStyleBackColor = true;
			// 
			// PaperGroup
			// 
			this.PaperGroup.Controls.Add(this.btnProperties);
			this.PaperGroup.Controls.Add(this.PrinterCombo);
			this.PaperGroup.Controls.Add(this.PrinterLabel);
			this.PaperGroup.Controls.Add(this.SourceLabel);
			this.PaperGroup.Controls.Add(this.SourceCombo);
			this.PaperGroup.Controls.Add(this.FormatLabel);
			this.PaperGroup.Controls.Add(this.FormatCombo);
			resources.ApplyResources(this.PaperGroup, "PaperGroup");
			this.PaperGroup.Name = "PaperGroup";
			this.PaperGroup.TabStop = false;
			// 
			// btnProperties
			// 
			resources.ApplyResources(this.btnProperties, "btnProperties");
			this.btnProperties.Name = "btnProperties";
			this.btnProperties.UseVisualStyleBackColor = true;
			this.btnProperties.Click += new System.EventHandler(this.btn_PopClick);
			// 
			// PrinterCombo
			// 
			this.PrinterCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PrinterCombo.DropDownWidth = 400;
			this.PrinterCombo.FormattingEnabled = true;
			resources.ApplyResources(this.PrinterCombo, "PrinterCombo");
			this.PrinterCombo.Name = "PrinterCombo";
			this.PrinterCombo.Sorted = true;
			this.PrinterCombo.DropDownClosed += new System.EventHandler(this.PrinterCombo_DropDownClosed);
			// 
			// PrinterLabel
			// 
			resources.ApplyResources(this.PrinterLabel, "PrinterLabel");
			this.PrinterLabel.Name = "PrinterLabel";
			// 
			// SourceLabel
			// 
			resources.ApplyResources(this.SourceLabel, "SourceLabel");
			this.SourceLabel.Name = "SourceLabel";
			// 
			// SourceCombo
			// 
			this.SourceCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.SourceCombo.FormattingEnabled = true;
			resources.ApplyResources(this.SourceCombo, "SourceCombo");
			this.SourceCombo.Name = "SourceCombo";
			this.SourceCombo.Sorted = true;
			// 
			// FormatLabel
			// 
			resources.ApplyResources(this.FormatLabel, "FormatLabel");
			this.FormatLabel.Name = "FormatLabel";
			// 
			// FormatCombo
			// 
			this.FormatCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FormatCombo.FormattingEnabled = true;
			resources.ApplyResources(this.FormatCombo, "FormatCombo");
			this.FormatCombo.Name = "FormatCombo";
			this.FormatCombo.Sorted = true;
			// 
			// MarginsGroupBox
			// 
			this.MarginsGroupBox.Controls.Add(this.BottomUpDown);
			this.MarginsGroupBox.Controls.Add(this.BottomLabel);
			this.MarginsGroupBox.Controls.Add(this.TopUpDown);
			this.MarginsGroupBox.Controls.Add(this.TopBottom);
			this.MarginsGroupBox.Controls.Add(this.RightUpDown);
			this.MarginsGroupBox.Controls.Add(this.RightLabel);
			this.MarginsGroupBox.Controls.Add(this.LeftUpDown);
			this.MarginsGroupBox.Controls.Add(this.LeftLabel);
			resources.ApplyResources(this.MarginsGroupBox, "MarginsGroupBox");
			this.MarginsGroupBox.Name = "MarginsGroupBox";
			this.MarginsGroupBox.TabStop = false;
			// 
			// BottomUpDown
			// 
			resources.ApplyResources(this.BottomUpDown, "BottomUpDown");
			this.BottomUpDown.Name = "BottomUpDown";
			this.BottomUpDown.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.BottomUpDown.Enter += new System.EventHandler(this.BottomUpDown_Enter);
			// 
			// BottomLabel
			// 
			resources.ApplyResources(this.BottomLabel, "BottomLabel");
			this.BottomLabel.Name = "BottomLabel";
			// 
			// TopUpDown
			// 
			resources.ApplyResources(this.TopUpDown, "TopUpDown");
			this.TopUpDown.Name = "TopUpDown";
			this.TopUpDown.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.TopUpDown.Enter += new System.EventHandler(this.TopUpDown_Enter);
			// 
			// TopBottom
			// 
			resources.ApplyResources(this.TopBottom, "TopBottom");
			this.TopBottom.Name = "TopBottom";
			// 
			// RightUpDown
			// 
			resources.ApplyResources(this.RightUpDown, "RightUpDown");
			this.RightUpDown.Name = "RightUpDown";
			this.RightUpDown.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.RightUpDown.Enter += new System.EventHandler(this.RightUpDown_Enter);
			// 
			// RightLabel
			// 
			resources.ApplyResources(this.RightLabel, "RightLabel");
			this.RightLabel.Name = "RightLabel";
			// 
			// LeftUpDown
			// 
			resources.ApplyResources(this.LeftUpDown, "LeftUpDown");
			this.LeftUpDown.Name = "LeftUpDown";
			this.LeftUpDown.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.LeftUpDown.Enter += new System.EventHandler(this.LeftUpDown_Enter);
			// 
			// LeftLabel
			// 
			resources.ApplyResources(this.LeftLabel, "LeftLabel");
			this.LeftLabel.Name = "LeftLabel";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.groupBox2);
			this.tabPage2.Controls.Add(this.groupBox3);
			resources.ApplyResources(this.tabPage2, "tabPage2");
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.HeaderCheckBox);
			this.groupBox2.Controls.Add(this.OperationListButton);
			this.groupBox2.Controls.Add(this.ColorSequenceButton);
			this.groupBox2.Controls.Add(this.ColorsCheckBox);
			this.groupBox2.Controls.Add(this.InformationCheckBox);
			this.groupBox2.Controls.Add(this.NotesCheckBox);
			this.groupBox2.Controls.Add(this.ListCheckBox);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// HeaderCheckBox
			// 
			resources.ApplyResources(this.HeaderCheckBox, "HeaderCheckBox");
			this.HeaderCheckBox.Name = "HeaderCheckBox";
			this.HeaderCheckBox.UseVisualStyleBackColor = true;
			// 
			// OperationListButton
			// 
			resources.ApplyResources(this.OperationListButton, "OperationListButton");
			this.OperationListButton.Name = "OperationListButton";
			this.OperationListButton.TabStop = true;
			this.OperationListButton.UseVisualStyleBackColor = true;
			// 
			// ColorSequenceButton
			// 
			resources.ApplyResources(this.ColorSequenceButton, "ColorSequenceButton");
			this.ColorSequenceButton.Checked = true;
			this.ColorSequenceButton.Name = "ColorSequenceButton";
			this.ColorSequenceButton.TabStop = true;
			this.ColorSequenceButton.UseVisualStyleBackColor = true;
			// 
			// ColorsCheckBox
			// 
			resources.ApplyResources(this.ColorsCheckBox, "ColorsCheckBox");
			this.ColorsCheckBox.Checked = true;
			this.ColorsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ColorsCheckBox.Name = "ColorsCheckBox";
			this.ColorsCheckBox.UseVisualStyleBackColor = true;
			// 
			// InformationCheckBox
			// 
			resources.ApplyResources(this.InformationCheckBox, "InformationCheckBox");
			this.InformationCheckBox.Checked = true;
			this.InformationCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.InformationCheckBox.Name = "InformationCheckBox";
			this.InformationCheckBox.UseVisualStyleBackColor = true;
			this.InformationCheckBox.CheckedChanged += new System.EventHandler(this.InformationCheckBox_CheckedChanged);
			// 
			// NotesCheckBox
			// 
			resources.ApplyResources(this.NotesCheckBox, "NotesCheckBox");
			this.NotesCheckBox.Name = "NotesCheckBox";
			this.NotesCheckBox.UseVisualStyleBackColor = true;
			// 
			// ListCheckBox
			// 
			resources.ApplyResources(this.ListCheckBox, "ListCheckBox");
			this.ListCheckBox.Checked = true;
			this.ListCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ListCheckBox.Name = "ListCheckBox";
			this.ListCheckBox.UseVisualStyleBackColor = true;
			this.ListCheckBox.CheckedChanged += new System.EventHandler(this.ListCheckBox_CheckedChanged);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.RealCheckBox);
			this.groupBox3.Controls.Add(this.ConnectionsCheckBox);
			this.groupBox3.Controls.Add(this.TransparentCheckBox);
			this.groupBox3.Controls.Add(this.SequinsCheckBox);
			this.groupBox3.Controls.Add(this.GenericCheckBox);
			this.groupBox3.Controls.Add(this.FunctionsCheckBox);
			this.groupBox3.Controls.Add(this.EmbroideryCheckBox);
			this.groupBox3.Controls.Add(this.StartEndCheckBox);
			this.groupBox3.Controls.Add(this.FitCheckBox);
			this.groupBox3.Controls.Add(this.BackgroundCheckBox);
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// RealCheckBox
			// 
			resources.ApplyResources(this.RealCheckBox, "RealCheckBox");
			this.RealCheckBox.Name = "RealCheckBox";
			this.RealCheckBox.UseVisualStyleBackColor = true;
			// 
			// ConnectionsCheckBox
			// 
			resources.ApplyResources(this.ConnectionsCheckBox, "ConnectionsCheckBox");
			this.ConnectionsCheckBox.Name = "ConnectionsCheckBox";
			this.ConnectionsCheckBox.UseVisualStyleBackColor = true;
			// 
			// TransparentCheckBox
			// 
			resources.ApplyResources(this.TransparentCheckBox, "TransparentCheckBox");
			this.TransparentCheckBox.Name = "TransparentCheckBox";
			this.TransparentCheckBox.UseVisualStyleBackColor = true;
			// 
			// SequinsCheckBox
			// 
			resources.ApplyResources(this.SequinsCheckBox, "SequinsCheckBox");
			this.SequinsCheckBox.Name = "SequinsCheckBox";
			this.SequinsCheckBox.UseVisualStyleBackColor = true;
			// 
			// GenericCheckBox
			// 
			resources.ApplyResources(this.GenericCheckBox, "GenericCheckBox");
			this.GenericCheckBox.Name = "GenericCheckBox";
			this.GenericCheckBox.UseVisualStyleBackColor = true;
			// 
			// FunctionsCheckBox
			// 
			resources.ApplyResources(this.FunctionsCheckBox, "FunctionsCheckBox");
			this.FunctionsCheckBox.Name = "FunctionsCheckBox";
			this.FunctionsCheckBox.UseVisualStyleBackColor = true;
			// 
			// EmbroideryCheckBox
			// 
			resources.ApplyResources(this.EmbroideryCheckBox, "EmbroideryCheckBox");
			this.EmbroideryCheckBox.Checked = true;
			this.EmbroideryCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.EmbroideryCheckBox.Name = "EmbroideryCheckBox";
			this.EmbroideryCheckBox.UseVisualStyleBackColor = true;
			this.EmbroideryCheckBox.CheckedChanged += new System.EventHandler(this.EmbroideryCheckBox_CheckedChanged);
			// 
			// StartEndCheckBox
			// 
			resources.ApplyResources(this.StartEndCheckBox, "StartEndCheckBox");
			this.StartEndCheckBox.Checked = true;
			this.StartEndCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.StartEndCheckBox.Name = "StartEndCheckBox";
			this.StartEndCheckBox.UseVisualStyleBackColor = true;
			// 
			// FitCheckBox
			// 
			resources.ApplyResources(this.FitCheckBox, "FitCheckBox");
			this.FitCheckBox.Checked = true;
			this.FitCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.FitCheckBox.Name = "FitCheckBox";
			this.FitCheckBox.UseVisualStyleBackColor = true;
			// 
			// BackgroundCheckBox
			// 
			resources.ApplyResources(this.BackgroundCheckBox, "BackgroundCheckBox");
			this.BackgroundCheckBox.Name = "BackgroundCheckBox";
			this.BackgroundCheckBox.UseVisualStyleBackColor = true;
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.HeaderTextBox);
			this.tabPage3.Controls.Add(this.HeaderLabel);
			this.tabPage3.Controls.Add(this.CustomerTextBox);
			this.tabPage3.Controls.Add(this.CustomerLabel);
			this.tabPage3.Controls.Add(this.Note5TextBox);
			this.tabPage3.Controls.Add(this.Note5CheckBox);
			this.tabPage3.Controls.Add(this.Note4TextBox);
			this.tabPage3.Controls.Add(this.Note4CheckBox);
			this.tabPage3.Controls.Add(this.Note3TextBox);
			this.tabPage3.Controls.Add(this.Note3CheckBox);
			this.tabPage3.Controls.Add(this.Note2TextBox);
			this.tabPage3.Controls.Add(this.Note2CheckBox);
			this.tabPage3.Controls.Add(this.Note1TextBox);
			this.tabPage3.Controls.Add(this.Note1CheckBox);
			resources.ApplyResources(this.tabPage3, "tabPage3");
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// HeaderTextBox
			// 
			resources.ApplyResources(this.HeaderTextBox, "HeaderTextBox");
			this.HeaderTextBox.Name = "HeaderTextBox";
			// 
			// HeaderLabel
			// 
			resources.ApplyResources(this.HeaderLabel, "HeaderLabel");
			this.HeaderLabel.Name = "HeaderLabel";
			// 
			// CustomerTextBox
			// 
			resources.ApplyResources(this.CustomerTextBox, "CustomerTextBox");
			this.CustomerTextBox.Name = "CustomerTextBox";
			// 
			// CustomerLabel
			// 
			resources.ApplyResources(this.CustomerLabel, "CustomerLabel");
			this.CustomerLabel.Name = "CustomerLabel";
			// 
			// Note5TextBox
			// 
			resources.ApplyResources(this.Note5TextBox, "Note5TextBox");
			this.Note5TextBox.Name = "Note5TextBox";
			// 
			// Note5CheckBox
			// 
			resources.ApplyResources(this.Note5CheckBox, "Note5CheckBox");
			this.Note5CheckBox.Name = "Note5CheckBox";
			this.Note5CheckBox.UseVisualStyleBackColor = true;
			this.Note5CheckBox.CheckedChanged += new System.EventHandler(this.Note5CheckBox_CheckedChanged);
			// 
			// Note4TextBox
			// 
			resources.ApplyResources(this.Note4TextBox, "Note4TextBox");
			this.Note4TextBox.Name = "Note4TextBox";
			// 
			// Note4CheckBox
			// 
			resources.ApplyResources(this.Note4CheckBox, "Note4CheckBox");
			this.Note4CheckBox.Name = "Note4CheckBox";
			this.Note4CheckBox.UseVisualStyleBackColor = true;
			this.Note4CheckBox.CheckedChanged += new System.EventHandler(this.Note4CheckBox_CheckedChanged);
			// 
			// Note3TextBox
			// 
			resources.ApplyResources(this.Note3TextBox, "Note3TextBox");
			this.Note3TextBox.Name = "Note3TextBox";
			// 
			// Note3CheckBox
			// 
			resources.ApplyResources(this.Note3CheckBox, "Note3CheckBox");
			this.Note3CheckBox.Name = "Note3CheckBox";
			this.Note3CheckBox.UseVisualStyleBackColor = true;
			this.Note3CheckBox.CheckedChanged += new System.EventHandler(this.Note3CheckBox_CheckedChanged);
			// 
			// Note2TextBox
			// 
			resources.ApplyResources(this.Note2TextBox, "Note2TextBox");
			this.Note2TextBox.Name = "Note2TextBox";
			// 
			// Note2CheckBox
			// 
			resources.ApplyResources(this.Note2CheckBox, "Note2CheckBox");
			this.Note2CheckBox.Name = "Note2CheckBox";
			this.Note2CheckBox.UseVisualStyleBackColor = true;
			this.Note2CheckBox.CheckedChanged += new System.EventHandler(this.Note2CheckBox_CheckedChanged);
			// 
			// Note1TextBox
			// 
			resources.ApplyResources(this.Note1TextBox, "Note1TextBox");
			this.Note1TextBox.Name = "Note1TextBox";
			// 
			// Note1CheckBox
			// 
			resources.ApplyResources(this.Note1CheckBox, "Note1CheckBox");
			this.Note1CheckBox.Name = "Note1CheckBox";
			this.Note1CheckBox.UseVisualStyleBackColor = true;
			this.Note1CheckBox.CheckedChanged += new System.EventHandler(this.Note1CheckBox_CheckedChanged);
			// 
			// PreviewButton
			// 
			resources.ApplyResources(this.PreviewButton, "PreviewButton");
			this.PreviewButton.Name = "PreviewButton";
			this.PreviewButton.UseVisualStyleBackColor = true;
			this.PreviewButton.Click += new System.EventHandler(this.PreviewButton_Click);
			// 
			// PrintButton
			// 
			resources.ApplyResources(this.PrintButton, "PrintButton");
			this.PrintButton.Name = "PrintButton";
			this.PrintButton.UseVisualStyleBackColor = true;
			this.PrintButton.Click += new System.EventHandler(this.PrintButton_Click);
			// 
			// btnDefault
			// 
			resources.ApplyResources(this.btnDefault, "btnDefault");
			this.btnDefault.Name = "btnDefault";
			this.btnDefault.UseVisualStyleBackColor = true;
			this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
			// 
			// SaveFileButton
			// 
			resources.ApplyResources(this.SaveFileButton, "SaveFileButton");
			this.SaveFileButton.Name = "SaveFileButton";
			this.SaveFileButton.UseVisualStyleBackColor = true;
			this.SaveFileButton.Click += new System.EventHandler(this.SaveFileButton_Click);
			// 
			// PrintForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.SaveFileButton);
			this.Controls.Add(this.btnDefault);
			this.Controls.Add(this.CloseFormButton);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.PreviewButton);
			this.Controls.Add(this.PrintButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "PrintForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.Form_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);
			this.tabControl.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.gbImage.ResumeLayout(false);
			this.gbImage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.udImageDpi)).EndInit();
			this.CorrectionGroup.ResumeLayout(false);
			this.CorrectionGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.VerticalUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.HorizontalUpDown)).EndInit();
			this.OrientationGroup.ResumeLayout(false);
			this.OrientationGroup.PerformLayout();
			this.PaperGroup.ResumeLayout(false);
			this.PaperGroup.PerformLayout();
			this.MarginsGroupBox.ResumeLayout(false);
			this.MarginsGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.BottomUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TopUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RightUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LeftUpDown)).EndInit();
			this.tabPage2.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
