using System.Runtime.InteropServices;

namespace QuasaVia { /// <summary>
	///Constants for RGB rendering intents.
	///</summary>
	public enum clrRenderingIntent
	{	/// <summary>
		///Automatic rendering intent
		///</summary>
		[TypeLibVar(TypeLibVarFlags.FHidden)]
		clrRenderAutomatic = 0,
		/// <summary>
		///Saturation rendering intent
		///</summary>
		clrRenderSaturation = 1,
		/// <summary>
		///Perceptual rendering intent
		///</summary>
		clrRenderPerceptual = 2,
		/// <summary>
		///Relative rendering intent
		///</summary>
		clrRenderRelative = 3,
		/// <summary>
		///Absolute rendering intent
		///</summary>
		clrRenderAbsolute = 4,
	}

		/// <summary>
	///Specifies bitmap compression options.
	///</summary>
	public enum pdfBitmapCompressionType
	{	/// <summary>
		///No compression will be applied to the PDF data.
		///</summary>
		pdfNone = 0,
		/// <summary>
		///Lempel-Ziv & Welch compressed output PDF data.
		///</summary>
		pdfLZW = 1,
		/// <summary>
		///Joint Photographic Experts Group compressed output PDF data.
		///</summary>
		pdfJPEG = 2,
		/// <summary>
		///ZIP compressed output PDF data. Flate compression is a form of ZIP compression.
		///</summary>
		pdfZIP = 3,
		/// <summary>
		///JPEG 2000 compressed output PDF data.
		///</summary>
		pdfJP2 = 4,
	}

		/// <summary>
	///Specifies the PDF color mode.
	///</summary>
	public enum pdfColorMode
	{	/// <summary>
		///Output PDF in RGB.
		///</summary>
		pdfRGB = 0,
		/// <summary>
		///Output PDF in CMYK.
		///</summary>
		pdfCMYK = 1,
		/// <summary>
		///Output PDF in grayscale.
		///</summary>
		pdfGrayscale = 2,
		/// <summary>
		///Preserve the original color model in the PDF.
		///</summary>
		pdfNative = 3,
	}

		/// <summary>
	///Specifies the color profile in the PDF content.
	///</summary>
	public enum pdfColorProfile
	{	/// <summary>
		///The<i>Retain Composite Color Profile</i>check box is unchecked.
		///</summary>
		pdfCompositeProfile = 0,
		/// <summary>
		///The<i>Retain Composite Color Profile</i>check box is checked.
		///</summary>
		pdfSeparationProfile = 1,
	}

		/// <summary>
	///Specifies the options that display when the document opens.
	///</summary>
	public enum pdfDisplayOnStart
	{	/// <summary>
		///Display the document only in the viewer's window.
		///</summary>
		pdfPageOnly = 0,
		/// <summary>
		///Display the documentin full-screen mode with no menu bar, window controls, or any other window visible.
		///</summary>
		pdfFullScreen = 1,
		/// <summary>
		///Display the bookmarks panel for the published document in a separate window.
		///</summary>
		pdfBookmarks = 2,
		/// <summary>
		///Display the thumbnails panel listing the published document's pages in a separate window when the document opens.
		///</summary>
		pdfThumbnails = 3,
	}

		/// <summary>
	///Defines how Encapsulated PostScript (EPS) file imported into the PDF as either PostScript or preview graphics.
	///</summary>
	public enum pdfEPSAs
	{	/// <summary>
		///Import Encapsulated PostScript (EPS) file into the PDF as PostScript graphics.
		///</summary>
		pdfPostscript = 0,
		/// <summary>
		///Import Encapsulated PostScript (EPS) file into the PDF as Preview graphics .
		///</summary>
		pdfPreview = 1,
	}

		/// <summary>
	///Specifies the security options for the level of edits a user can make to the PDF.
	///</summary>
	public enum pdfEditPermissions
	{	/// <summary>
		///Sets<i>Changing the Document</i>to<i>None </i>.
		///</summary>
		pdfEditPermissionNone = 0,
		/// <summary>
		///Sets<i>Changing the Document</i>to<i>Inserting, Deleting, and Rotating Pages Only.</i>
		///</summary>
		pdfEditPermissionInsertDeleteRotatePage = 1,
		/// <summary>
		///Sets<i>Changing the Document</i>to<i>Any Except Extracting Pages.</i>
		///</summary>
		pdfEditPermissionAny = 2,
	}

		/// <summary>
	///Specifies the encoding type for the PostScript bitmaps.
	///</summary>
	public enum pdfEncodingType
	{	/// <summary>
		///Encode bitmaps in the ASCII-85 text format.
		///</summary>
		pdfASCII85 = 0,
		/// <summary>
		///Publish bitmaps into the PDF using binary as the encoding mode.
		///</summary>
		pdfBinary = 1,
	}

		/// <summary>
	///Specifies the encryption level for the PDF document.
	///</summary>
	public enum pdfEncryptionType
	{	/// <summary>
		///Set<i>Encrypt Document </i>to<i>None.</i>
		///</summary>
		pdfEncryptTypeNone = 0,
		/// <summary>
		///Set<i>Encrypt Document </i>to<i>Standard RC4.</i>
		///</summary>
		pdfEncryptTypeStandard = 1,
		/// <summary>
		///Set<i>Encrypt Document </i>to<i>Standard AES.</i>
		///</summary>
		pdfEncryptTypeAES = 2,
		/// <summary>
		///Set<i>Encrypt Document</i>to<i>AES 256 bit</i>.
		///</summary>
		pdfEncryptTypeAES256 = 3,
	}

		/// <summary>
	///Specifies a range of the document to export when saving the document in another format.
	///</summary>
	public enum pdfExportRange
	{	/// <summary>
		///Export the entire document.
		///</summary>
		pdfWholeDocument = 0,
		/// <summary>
		///Export the current page.
		///</summary>
		pdfCurrentPage = 1,
		/// <summary>
		///Export the selected objects.
		///</summary>
		pdfSelection = 2,
		/// <summary>
		///Publish a range of pages determined by the<b>From</b>and<b>To</b>boxes in the Options dialog box.
		///</summary>
		pdfPageRange = 3,
	}

		/// <summary>
	///Specifies the security options for printing a PDF documents.
	///</summary>
	public enum pdfPrintPermissions
	{	/// <summary>
		///The<i>Printing Allowed</i>drop-down box is set to<i>None</i>.
		///</summary>
		pdfPrintPermissionNone = 0,
		/// <summary>
		///The<i>Printing Allowed</i>drop-down box is set to<i>Low Resolution (150 dpi)</i>.
		///</summary>
		pdfPrintPermissionLowResolution = 1,
		/// <summary>
		///The<i>Printing Allowed</i>drop-down box is set to<i>High Resolution</i>.
		///</summary>
		pdfPrintPermissionHighResolution = 2,
	}

		/// <summary>
	///Determines how to treat spot colors when exporting a document in PDF format.
	///</summary>
	public enum pdfSpotType
	{	/// <summary>
		///Publish spot color with native color model such as CMYK or RGB.
		///</summary>
		pdfSpotAsSpot = 0,
		/// <summary>
		///Publish spot color as RGB color.
		///</summary>
		pdfSpotAsRGB = 1,
		/// <summary>
		///Publish spot color as CMYK color.
		///</summary>
		pdfSpotAsCMYK = 2,
		/// <summary>
		///Publish spot color as grayscale.
		///</summary>
		pdfSpotAsGray = 3,
	}

		/// <summary>
	///Specifies how to encode PDF text data.
	///</summary>
	public enum pdfTextExportMode
	{	/// <summary>
		///PDF text will be encoded in Unicode.
		///</summary>
		pdfTextAsUnicode = 0,
		/// <summary>
		///PDF text will be encoded in ASCII.
		///</summary>
		pdfTextAsAscii = 1,
	}

		/// <summary>
	///Specifies the version of the PDF export format.
	///</summary>
	public enum pdfVersion
	{	/// <summary>
		///PDF 1.2
		///</summary>
		pdfVersion12 = 0,
		/// <summary>
		///PDF 1.3
		///</summary>
		pdfVersion13 = 1,
		/// <summary>
		///PDF/X-1
		///</summary>
		pdfVersionPDFX1 = 2,
		/// <summary>
		///PDF 1.4
		///</summary>
		pdfVersion14 = 3,
		/// <summary>
		///ISO 15930-1
		///</summary>
		pdfVersionPDFX1a = 4,
		/// <summary>
		///ISO 15930-3
		///</summary>
		pdfVersionPDFX3 = 5,
		/// <summary>
		///PDF 1.5
		///</summary>
		pdfVersion15 = 6,
		/// <summary>
		///PDF/A-1b
		///</summary>
		pdfVersionPDFA1b = 7,
		/// <summary>
		///ISO 32000-1
		///</summary>
		pdfVersion17 = 8,
		/// <summary>
		///ISO 32000-1 / Acrobat 9.0 or later
		///</summary>
		pdfVersion17_Acrobat9 = 9,
	}
}
