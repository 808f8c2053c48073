/*
 * Previews the pages of a print rendered to bitmap files and exports them as BMP or JPEG. The
 * constructor reads the language from the registry, sets the thread culture, builds the controls
 * and loads page 1 into the image panel. The page selector reloads the preview through the same
 * per-page naming rule that saving uses, which adds "-pageN" when there is more than one page.
 * Saving copies each page onto a white background and writes it in the chosen format. After the
 * form closes with DialogResult.OK, the caller reads the written path from ImageFilePath, and
 * closing the form disposes the preview bitmaps.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using M3XmlDataManager;


namespace CataloguePrint {
    public partial class SaveFileForm : Form {
        /// <summary>
        /// riferimento alla base delle risorse relative a questa form
        /// </summary>
        private const int SAVEFILE_FORM_BASE_RESOURCE = 100;

        /// <summary>
        /// Path of the single-page bitmap; with several pages it is the base name from which each
        /// "-pageN" file name is derived.
        /// </summary>
        private string _BmpFilePath = String.Empty;
        private string _ImageFilePath = String.Empty;
        private int _TotalPages = 1;

        private Bitmap _BmpImage;
        private LanguageManager m_LanguageManager;
        private CultureInfo currentCulture;

        #region Properties

        public string BmpFilePath {
            get {
                return _BmpFilePath;
            }
            set {
                _BmpFilePath = value;
            }
        }

        /// <summary>
        /// Holds the destination path after a successful save; it is emptied on cancel or failure,
        /// so an empty value means nothing was written.
        /// </summary>
        public string ImageFilePath {
            get {
                return _ImageFilePath;
            }
            set {
                _ImageFilePath = value;
            }
        }

        /// <summary>
        /// Setting this after construction changes only the count used for saving and file naming;
        /// the page selector and the total-pages box keep the values set in the constructor.
        /// </summary>
        public int TotalPages {
            get {
                return _TotalPages;
            }
            set {
                _TotalPages = value;
            }
        }

        #endregion

        #region Form Events Handlers

        public SaveFileForm(string bmpFilePath, int totalPages) {
            //inizializza le risorse della form
            m_LanguageManager = new LanguageManager(Properties.Resources.ResourceManager, SAVEFILE_FORM_BASE_RESOURCE);
            
            //inizializzazione culture
            string key = @"SOFTWARE\Bellario_UD";
            string option = @"Language";
            string lang = "";

            // The language is looked up under the current user first and then the local machine;
            // see GetRegistryOption.
            lang = GetRegistryOption(key, option);

            string culture = "en-US";

            // The comparisons are exact and case-sensitive, so an empty, unknown or differently
            // cased value keeps the en-US default.
            if (lang.Equals("English")) {
                culture = "en-US";
            } else if (lang.Equals("Italian")) {
                culture = "it-IT";
            } else if (lang.Equals("French")) {
                culture = "fr-FR";
            } else if (lang.Equals("Spanish")) {
                culture = "es-ES";
            } else if (lang.Equals("Portuguese")) {
                culture = "pt-PT";
            }


            //imposta la cultura corrente
            currentCulture = new CultureInfo(culture);
            // The culture is set before InitializeComponent because ApplyResources there loads the
            // localised control texts for the current UI culture.
            Thread.CurrentThread.CurrentCulture = currentCulture;
            Thread.CurrentThread.CurrentUICulture = currentCulture;


            InitializeComponent();
            // Checking this raises CheckedChanged, already wired by InitializeComponent, so
            // InitializeImageFormat sets the BMP filter and disables the quality controls.
            rbBmpFormat.Checked = true;
            udImageQuality.Minimum = 0;
            // The constant's value of 100 also sets the top of the JPEG quality range, which runs
            // from 0 to 100.
            udImageQuality.Maximum = SAVEFILE_FORM_BASE_RESOURCE;
            udImageQuality.Value = 50;
            udImageQuality.Increment = 1;
            toolTip1.SetToolTip(btnAdaptToImagePanel, m_LanguageManager.GetResourceString(7));

            //inizializza i dati per l'anteprima della stampa
            this._TotalPages = totalPages;
            this.udPage.Minimum = 1;
            this.udPage.Maximum = this._TotalPages;
            this.udPage.Value = 1;
            this.udPage.Increment = 1;
            // The handler is attached only after Value is set to 1, so that setup does not load a
            // preview; the explicit LoadBitmapImage call below loads page 1 instead.
            this.udPage.ValueChanged += new EventHandler(udPage_ValueChanged);
            this.txtTotalPages.Text = this._TotalPages.ToString();
            this._BmpFilePath = bmpFilePath;
            LoadBitmapImage();
        }

        private void udPage_ValueChanged(Object sender, EventArgs e) {
            int currentPage = Convert.ToInt32(this.udPage.Value);
            // A missing or unreadable page file leaves the preview empty instead of raising an
            // error.
            LoadBitmapImage(currentPage);
        }
        
        private void rbBmpFormat_CheckedChanged(object sender, EventArgs e) {
            InitializeImageFormat();
        }

        private void rbJpgFormat_CheckedChanged(object sender, EventArgs e) {
            InitializeImageFormat();
        }

        private void btnSave_Click(object sender, EventArgs e) {
            _ImageFilePath = String.Empty;
            // The dialog proposes the source bitmap's name without its extension, and the filter
            // set by InitializeImageFormat supplies the format.
            saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(_BmpFilePath);
            bool dialogOk = (saveFileDialog1.ShowDialog() == DialogResult.OK);
            bool isOk = dialogOk;
            if (isOk) {
                _ImageFilePath = saveFileDialog1.FileName;

                string extension = ".bmp";
                if (rbJpgFormat.Checked) {
                    extension = ".jpg";
                }
                string currentExtension = Path.GetExtension(_ImageFilePath).ToLower();
                // The extension is appended rather than replaced: "cat.jpg" typed while BMP is
                // selected becomes "cat.jpg.bmp".
                if (String.Compare(currentExtension, extension, true) != 0) {
                    _ImageFilePath += extension;
                }

                //se la stampa è fatta su più pagine, salva un file per ogni singola pagina
                if (_TotalPages == 1) {
                    isOk = SaveImageFile(_BmpFilePath, _ImageFilePath);
                } else if (_TotalPages > 1) {
                    // Each page is read from its own "-pageN" source file and written to a
                    // matching "-pageN" destination. The loop stops at the first page that fails,
                    // and pages already written stay on disk.
                    for (int currentPage = 1; currentPage <= _TotalPages; currentPage++) {
                        //file originale
                        string currentBmpFilePath = GetRealImageFilePath(_BmpFilePath, currentPage);
                        //file di destinazione
                        string currentImageFilePath = GetRealImageFilePath(_ImageFilePath, currentPage);
                        //salva il file immagine
                        isOk = SaveImageFile(currentBmpFilePath, currentImageFilePath);
                        if (!isOk) {
                            break;
                        }
                    }
                }

                // On failure the path is cleared, so the dialog returns no output path. A
                // cancelled dialog also leaves it empty, and the error box below never shows on
                // cancel.
                if (!isOk) {
                    _ImageFilePath = String.Empty;
                }
            }

            if (isOk) {
                this.DialogResult = DialogResult.OK;
                this.Close();
            } else {
                // The error box shows only when a destination was chosen and saving failed.
                if (dialogOk) {
                    // The message text and caption come from language resource strings 4 and 0.
                    MessageBox.Show(m_LanguageManager.GetResourceString(4), m_LanguageManager.GetResourceString(0), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _ImageFilePath = String.Empty;
                }
            }
        }

        private void tbZoom_Scroll(object sender, EventArgs e) {
            // Each trackbar step is 0.02 zoom, so the range 1 to 200 gives 0.02 to 4.0, and a
            // value of 50 shows the image at actual size (1.0).
            ipImage.Zoom = tbZoom.Value * 0.02f;
        }

        private void SaveFileForm_Load(object sender, EventArgs e) {
           AdaptZoomToImagePanel();
        }

        private void btnAdaptToImagePanel_Click(object sender, EventArgs e) {
            AdaptZoomToImagePanel();
        }

        /// <summary>
        /// The preview bitmap and the panel's image are released here because LoadBitmapImage does
        /// not dispose them when it replaces them.
        /// </summary>
        private void SaveFileForm_FormClosing(object sender, FormClosingEventArgs e) {
            if (_BmpImage != null) {
                _BmpImage.Dispose();
            }
            if (ipImage.Image != null) {
                ipImage.Image.Dispose();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// reperisce il valore corrente di una opzione nel registro di configurazione
        /// </summary>
        /// <param name="key">sotto-chiave contenente l'opzione</param>
        /// <param name="option">nome dell'opzione</param>
        /// <returns>il valore corrente dell'opzione</returns>
        private string GetRegistryOption(string key, string option) {
            // Returns the value from HKEY_CURRENT_USER if it is non-empty. Otherwise it returns
            // the value from HKEY_LOCAL_MACHINE, or an empty string if neither key or value
            // exists.
            Microsoft.Win32.RegistryKey currentKey;
            object objOption;
            string value = "";

            currentKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key);
            if (currentKey != null) {
                objOption = currentKey.GetValue(option);
                if (objOption != null) {
                    value = objOption.ToString();
                }
                currentKey.Close();
            }
            if (!value.Equals("")) {
                return value;
            }

            currentKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key);
            if (currentKey != null) {
                objOption = currentKey.GetValue(option);
                if (objOption != null) {
                    value = objOption.ToString();
                }
                currentKey.Close();
            }
            return value;
        }

        /// <summary>
        /// Keeps the save dialog's filter and the quality controls in step with the selected
        /// format; quality is enabled only for JPEG.
        /// </summary>
        private void InitializeImageFormat() {
            if (rbBmpFormat.Checked) {
                saveFileDialog1.Filter = "bmp files (*.bmp)|*.bmp";
            } else {
                saveFileDialog1.Filter = "jpg files (*.jpg)|*.jpg";
            }
            lblImageQuality.Enabled = rbJpgFormat.Checked;
            udImageQuality.Enabled = rbJpgFormat.Checked;
        }

        private string GetRealImageFilePath(string originalImageFilePath, int currentPage) {
            //per ogni pagina viene modificato il nome del file di stampa aggiungendo -pagenumber
            string realImageFilePath = originalImageFilePath;
            // A single-page print keeps the name unchanged. With several pages, "C:\out\cat.bmp"
            // and page 2 give "C:\out\cat-page2.bmp". A page number above the total also returns
            // the name unchanged.
            if (_TotalPages > 1) {
                if (currentPage <= _TotalPages) {
                    realImageFilePath = Path.GetDirectoryName(realImageFilePath) + Path.DirectorySeparatorChar +
                                       Path.GetFileNameWithoutExtension(realImageFilePath) + "-page" + currentPage.ToString() + Path.GetExtension(realImageFilePath);
                }
            }
            return realImageFilePath;
        }
        
        private void LoadBitmapImage(int currentPage = 1) {
            _BmpImage = null;
            try {
                //per ogni pagina viene modificato il nome del file di stampa aggiungendo -pagenumber
                string realBmpFilePath = GetRealImageFilePath(_BmpFilePath, currentPage);
                if (File.Exists(realBmpFilePath)) {
                    // Loading from a file keeps that file open for as long as the Bitmap exists.
                    _BmpImage = new Bitmap(realBmpFilePath);
                }
            } catch (Exception) {
                _BmpImage = null;
            }
            // The panel and _BmpImage share the same bitmap. A null value clears the preview and
            // also makes AdaptZoomToImagePanel do nothing.
            ipImage.Image = _BmpImage;
        }

        private bool SaveImageFile(string sourceFilePath, string destFilePath) {
            bool isOk = true;

            // A missing or unreadable source page returns false.
            Bitmap bmpSource = null;
            Bitmap resultBmp = null;
            try {
                bmpSource = new Bitmap(sourceFilePath);
                // The page is flattened onto white so that transparent pixels become white in both
                // BMP and JPEG output.
                resultBmp = Transparent2Color(bmpSource, Color.White);
            } catch (Exception) {
                if (bmpSource != null) {
                    bmpSource.Dispose();
                }
                // A missing or unreadable source, or a failure while flattening, returns false
                // before anything is written.
                return false;
            }
            
            if (rbBmpFormat.Checked) {
                try {
                    resultBmp.Save(destFilePath, ImageFormat.Bmp);
                } catch (Exception) {
                    isOk = false;
                }
            } else {
                //salva il file in jpg
                long jpgQuality = Convert.ToInt64(udImageQuality.Value);
                isOk = SaveBmpFileInJpg(resultBmp, destFilePath, jpgQuality);
            }
            if (bmpSource != null) {
                bmpSource.Dispose();
            }
            if (resultBmp != null) {
                resultBmp.Dispose();
            }

            return isOk;
        }

        private bool ConvertBmpFileInJpg(string bmpPrintFilePath, string destFilePath, long jpgQuality) {
            // Returns false if the source file does not exist or if loading, encoding or writing
            // throws an exception.
            bool isOk = File.Exists(bmpPrintFilePath);
            if (isOk) {
                try {
                    Bitmap currentBmpFile = new Bitmap(bmpPrintFilePath);
                    ImageCodecInfo encoderInfo = GetEncoder(ImageFormat.Jpeg);
                    System.Drawing.Imaging.Encoder encoder = System.Drawing.Imaging.Encoder.Quality;
                    EncoderParameters encoderParameters = new EncoderParameters(1);
                    EncoderParameter encoderParameter = new EncoderParameter(encoder, jpgQuality);
                    encoderParameters.Param[0] = encoderParameter;
                    currentBmpFile.Save(destFilePath, encoderInfo, encoderParameters);
                    if (currentBmpFile != null) {
                        currentBmpFile.Dispose();
                    }
                } catch (Exception) {
                    isOk = false;
                }
            }
            return isOk;
        }

        /// <summary>
        /// Encodes the given bitmap as JPEG with the given quality. Any exception, including an
        /// invalid destination path, makes it return false. The caller still owns and disposes the
        /// bitmap.
        /// </summary>
        private bool SaveBmpFileInJpg(Bitmap bmpFile, string destFilePath, long jpgQuality) {
            bool isOk = true;
            try {
                ImageCodecInfo encoderInfo = GetEncoder(ImageFormat.Jpeg);
                System.Drawing.Imaging.Encoder encoder = System.Drawing.Imaging.Encoder.Quality;
                EncoderParameters encoderParameters = new EncoderParameters(1);
                EncoderParameter encoderParameter = new EncoderParameter(encoder, jpgQuality);
                encoderParameters.Param[0] = encoderParameter;
                bmpFile.Save(destFilePath, encoderInfo, encoderParameters);
            } catch (Exception) {
                isOk = false;
            }

            return isOk;
        }

        /// <summary>
        /// Returns the first codec from the decoder list whose FormatID matches the format's Guid,
        /// or null if none matches.
        /// </summary>
        private ImageCodecInfo GetEncoder(ImageFormat format) {
            ImageCodecInfo resultEncoderInfo = null;
            ImageCodecInfo[] codecInfos = ImageCodecInfo.GetImageDecoders();
            foreach (ImageCodecInfo encoderInfo in codecInfos) {
                if (encoderInfo.FormatID == format.Guid) {
                    resultEncoderInfo = encoderInfo;
                    break;
                }
            }
            return resultEncoderInfo;
        }

        /// <summary>
        /// Returns a new bitmap that the caller must dispose. Clearing it to the target colour and
        /// then drawing the source at its own size replaces transparent areas with that colour.
        /// </summary>
        private Bitmap Transparent2Color(Bitmap bmpSource, Color target) {
            // create a new bitmap having same dimensions as the source
            var resultBitmap = new Bitmap(bmpSource.Width, bmpSource.Height);

            // fill solid with the target color
            using (var gr = Graphics.FromImage(resultBitmap)) {
                gr.Clear(target);
                var rect = new Rectangle(Point.Empty, bmpSource.Size);
                gr.DrawImageUnscaledAndClipped(bmpSource, rect);
            }

            return resultBitmap;
        }

        /// <summary>
        /// Picks the smaller of the panel-to-image height and width ratios so the whole page fits.
        /// For a 2000x1000 image in a 400x300 panel, the ratios are 0.3 and 0.2, so the zoom is 0.2
        /// and the trackbar value is 0.2*100/2 = 10.
        /// </summary>
        private void AdaptZoomToImagePanel() {
            float heightImg;
            float heightPanel;

            float widthImg;
            float widthPanel;

            float heightRatio;
            float widthRatio;
            float zoom;

            int zoomControl;

            if (_BmpImage == null) {
                return;
            }
            
            heightImg = _BmpImage.Size.Height;
            widthImg = _BmpImage.Size.Width;
            heightPanel = ipImage.Size.Height;
            widthPanel = ipImage.Size.Width;

            try {
                heightRatio = heightPanel / heightImg;
                widthRatio = widthPanel / widthImg;

                zoom = (heightRatio < widthRatio) ? heightRatio : widthRatio;
                // Dividing by 2 reverses tbZoom_Scroll's factor of 0.02 per step.
                zoomControl = (int)(zoom * 100 / 2);

                // If the fitted zoom maps outside 1 to 200, setting Value throws. The empty catch
                // then leaves both the trackbar and the preview zoom unchanged.
                this.tbZoom.Value = zoomControl;
                ipImage.Zoom = zoom;
            } catch (Exception) {
            }
        }

        #endregion
    }
}
