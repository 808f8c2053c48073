/*
 * Shows a preview of a rendered bitmap, or of one page of a multi-page set, and writes every page
 * out as BMP or JPEG. The constructor picks the UI culture from a registry value before building
 * the controls, then loads page 1 into the preview. The page spinner reloads the preview, and the
 * zoom slider and fit button scale it. On save, a target path comes either from a dialog or from a
 * temp folder (attachment mode). Each page is flattened onto white and encoded, and ImageFilePath
 * holds the result once the form closes with OK.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;

using M3XmlDataManager;
using M3CustomControls;

namespace M3PrintForms
{
    public partial class SaveFileForm : Form
    {
        #region - VARIABLES -

        #region M3PrintForms - SaveFileForm resources

        /// <summary>
        /// Passed with the project resource manager to LanguageManager, which resolves the small
        /// indices given to GetResourceString below.
        /// </summary>
        const int SAVEFILE_FORM_BASE_RESOURCE = 100;

        #endregion

        #region Private attributes

        /// <summary>
        /// Base path of the source bitmap; for multi-page sets each page file is derived from it by
        /// GetRealImageFilePath.
        /// </summary>
        string _BmpFilePath = String.Empty;
        /// <summary>
        /// Destination chosen by btnSave_Click; it is empty after a cancel or a failure, so callers
        /// read it only after an OK result.
        /// </summary>
        string _ImageFilePath = String.Empty;
        int _TotalPages = 1;

        /// <summary>
        /// Bitmap currently shown in the preview; AdaptZoomToImagePanel reads its size, and it is
        /// null when the page file is missing or unreadable.
        /// </summary>
        Bitmap _BmpImage;
        /// <summary>
        /// When true, saving skips the dialog and writes into a "_print" folder under the temp
        /// path.
        /// </summary>
        bool _IsFileInAttachment;

        #endregion

        #region Language manager

        LanguageManager m_LanguageManager;

        #endregion

        #region Culture

        System.Globalization.CultureInfo currentCulture;

        #endregion

        #region Public methods

        /// <summary>
        /// Bitmap file path
        /// </summary>
        public string BmpFilePath
        {
            get { return _BmpFilePath; }
            set { _BmpFilePath = value; }
        }

        public string ImageFilePath
        {
            get { return _ImageFilePath; }
            set { _ImageFilePath = value; }
        }

        public int TotalPages
        {
            get { return _TotalPages; }
            set { _TotalPages = value; }
        }

        #endregion

        #endregion

        #region - PUBLIC METHODS -

        /// <summary>
        /// The culture must be set before InitializeComponent, because ApplyResources reads the
        /// thread's UI culture. It therefore picks which localized layout and text are loaded. A
        /// missing or unrecognized registry value falls back to en-US. The setting applies to the
        /// whole calling thread, not only this form.
        /// </summary>
        public SaveFileForm(string bmpFilePath, int totalPages, bool isFileInAttachment)
        {
            // Important data for localization using XML data
            m_LanguageManager = new LanguageManager(Properties.Resources.ResourceManager, SAVEFILE_FORM_BASE_RESOURCE);

            string regLanguage = "";
            regLanguage = GetRegistryOption("SOFTWARE\\Bellario_UD", "Language");

            string selectedCulture = "en-US";

            if (regLanguage.Equals("English")) { selectedCulture = "en-US"; }
            else if (regLanguage.Equals("Italian")) { selectedCulture = "it-IT"; }
            else if (regLanguage.Equals("French")) { selectedCulture = "fr-FR"; }
            else if (regLanguage.Equals("Spanish")) { selectedCulture = "es-ES"; }
            else if (regLanguage.Equals("Portuguese")) { selectedCulture = "pt-PT"; }

            currentCulture = new System.Globalization.CultureInfo(selectedCulture);
            Thread.CurrentThread.CurrentCulture = currentCulture;
            Thread.CurrentThread.CurrentUICulture = currentCulture;

            InitializeComponent();

            _IsFileInAttachment = isFileInAttachment;
            // These titles replace the resource-loaded text, so attachment mode and normal mode
            // show different captions.
            if (_IsFileInAttachment) {
                this.Text = m_LanguageManager.GetResourceString(6);
                btnSave.Text = m_LanguageManager.GetResourceString(6);              
                gbSaveSettings.Text = m_LanguageManager.GetResourceString(10);
            }
            else {
                this.Text = m_LanguageManager.GetResourceString(5);
                btnSave.Text = m_LanguageManager.GetResourceString(5);                
                gbSaveSettings.Text = m_LanguageManager.GetResourceString(9);
            }

            // Setting Checked fires CheckedChanged, which runs InitializeImageFormat and so sets
            // the dialog filter and disables the quality controls.
            rbBmpFormat.Checked = true;

            udImageQuality.Minimum = 0;
            udImageQuality.Maximum = 100;
            udImageQuality.Value = 50;
            udImageQuality.Increment = 1;

            toolTip1.SetToolTip(btnAdaptToImagePanel, m_LanguageManager.GetResourceString(7));

            // special page
            _TotalPages = totalPages;

            udPage.Minimum = 1;
            udPage.Maximum = _TotalPages;
            udPage.Value = 1;
            udPage.Increment = 1;
            // The handler is attached only after Value is set to 1, so the setup does not trigger
            // a reload; the first page is loaded explicitly below.
            udPage.ValueChanged += new EventHandler(udPage_ValueChanged);
            txtTotalPages.Text = _TotalPages.ToString();

            // load the first page
            _BmpFilePath = bmpFilePath;
            LoadBitmapImage();
            
        }

        private void udPage_ValueChanged(object sender, EventArgs e)
        {
            int currentPage = Convert.ToInt32(udPage.Value);
            LoadBitmapImage(currentPage);
        }

        private void rbBmpFormat_CheckedChanged(object sender, EventArgs e)
        {
            InitializeImageFormat();
        }

        /// <summary>
        /// Toggling one radio button fires CheckedChanged on both, and each handler recomputes the
        /// same state from the current checks.
        /// </summary>
        private void rbJpgFormat_CheckedChanged(object sender, EventArgs e)
        {
            InitializeImageFormat();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            bool saveFile = true;

            _ImageFilePath = String.Empty;
            
            // The required extension follows the format radio: ".bmp" unless JPEG is checked.
            string reqImageExtension = ".bmp";
            if (rbJpgFormat.Checked) { reqImageExtension = ".jpg"; }

            if (_IsFileInAttachment) {
                saveFile = true;

                string tmpPath = System.IO.Path.GetTempPath();
                if (!tmpPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())) { tmpPath += System.IO.Path.DirectorySeparatorChar; }
                // Builds e.g. "<temp>\_print"; if the folder cannot be created, saveFile becomes
                // false while _ImageFilePath stays empty, so no error box is shown.
                tmpPath += "_print";

                if (!System.IO.Directory.Exists(tmpPath)) {
                    try {
                        System.IO.Directory.CreateDirectory(tmpPath);
                    }
                    catch (Exception) {
                        saveFile = false;
                    }
                }
                if (saveFile) {
                    _ImageFilePath = tmpPath + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileNameWithoutExtension(_BmpFilePath) + reqImageExtension;
                }
            }
            else {
                // file save dialog
                saveFileDialog1.FileName = System.IO.Path.GetFileNameWithoutExtension(_BmpFilePath);

                saveFile = saveFileDialog1.ShowDialog() == DialogResult.OK;
                if (saveFile) { _ImageFilePath = saveFileDialog1.FileName; }
            }

            if (saveFile)
            {
                // extension
                string imgExtension = System.IO.Path.GetExtension(_ImageFilePath).ToLower();
                // The required extension is appended when it does not match, so "scan" becomes
                // "scan.jpg" and "scan.png" becomes "scan.png.jpg".
                if (String.Compare(imgExtension, reqImageExtension, true) != 0) {
                    _ImageFilePath += reqImageExtension;
                }

                if (_TotalPages == 1)
                {
                    saveFile = SaveImageFile(_BmpFilePath, _ImageFilePath);
                }
                else if (_TotalPages > 1)
                {
                    // Both the source and destination names get a "-pageN" suffix. The loop stops
                    // at the first page that fails, so pages written before it remain on disk. If
                    // _TotalPages is below 1, neither branch runs and the form still closes with
                    // OK.
                    for (int page = 1; page <= _TotalPages; page++)
                    {
                        string bmpRealPath = GetRealImageFilePath(_BmpFilePath, page);
                        string imgRealPath = GetRealImageFilePath(_ImageFilePath, page);

                        saveFile = SaveImageFile(bmpRealPath, imgRealPath);
                        if (!saveFile) { break; }
                    }
                }
            }

            if (saveFile) {
                DialogResult = DialogResult.OK;
                Close();
            }
            else {
                // An empty path means the dialog was cancelled or the folder could not be created,
                // and in those cases no error message is shown.
                if (!String.IsNullOrEmpty(_ImageFilePath)) {
                    MessageBox.Show(m_LanguageManager.GetResourceString(4), m_LanguageManager.GetResourceString(0), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    _ImageFilePath = String.Empty;
                }
            }
        }

        private void tbZoom_Scroll(object sender, EventArgs e)
        {
            // The slider value maps to the panel zoom at 0.02 per step, so 50 gives 1.0 and 200
            // gives 4.0; AdaptZoomToImagePanel uses the inverse mapping.
            this.ipImage.Zoom = tbZoom.Value * 0.02f;
        }

        private void SaveFileForm_Load(object sender, EventArgs e)
        {
            AdaptZoomToImagePanel();          
        }

        private void btnAdaptToImagePanel_Click(object sender, EventArgs e)
        {
            AdaptZoomToImagePanel();
        }

        private void SaveFileForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_BmpImage != null) {
                _BmpImage.Dispose();
            }
            if (this.ipImage.Image != null) {
                this.ipImage.Image.Dispose();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Reads the value under HKEY_CURRENT_USER first, then HKEY_LOCAL_MACHINE. A value that is
        /// absent or empty in the user hive falls through to the machine hive, and the method
        /// returns "" when neither hive has one.
        /// </summary>
        string GetRegistryOption(string key, string option)
        {
            Microsoft.Win32.RegistryKey regKey;
            object regVal;
            string port = "";

            regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(key);

            if (regKey != null)
            {
                regVal = regKey.GetValue(option);

                if (regVal != null) {
                    port = regVal.ToString();
                }                    
            }
            if (regKey != null) { regKey.Close(); }

            if (!port.Equals("")) {
                return port;
            }

            regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key);
            if (regKey != null)
            {
                regVal = regKey.GetValue(option);

                if (regVal != null) {
                    port = regVal.ToString();
                }                    
            }
            if (regKey != null) { regKey.Close(); }

            return port;
        }

        private void InitializeImageFormat()
        {
            // Only the JPEG format uses a quality setting, so the label and spinner are enabled
            // just when JPEG is checked.
            bool checkJpgFormat = rbJpgFormat.Checked;

            if (rbBmpFormat.Checked) {
                saveFileDialog1.Filter = "bmp files (*.bmp)|*.bmp";
            }
            else {
                saveFileDialog1.Filter = "jpg files (*.jpg)|*.jpg";
            }

            lblImageQuality.Enabled = checkJpgFormat;
            udImageQuality.Enabled = checkJpgFormat;
        }

        /// <summary>
        /// Get real absolute path of image file
        /// </summary>
        private string GetRealImageFilePath(string originalImageFilePath, int currentPage)
        {
            // real image file path
            string imgRealPath = originalImageFilePath;

            // Single-page sets keep the path unchanged. For example, with three pages,
            // "C:\out\doc.bmp" at page 2 becomes "C:\out\doc-page2.bmp". A page number above the
            // total also returns the unchanged path.
            if (_TotalPages > 1 && currentPage <= _TotalPages)
            {
                imgRealPath = System.IO.Path.GetDirectoryName(imgRealPath) + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileNameWithoutExtension(imgRealPath) +
                                "-page" + currentPage.ToString() + System.IO.Path.GetExtension(imgRealPath);
            }

            return imgRealPath;
        }

        private void LoadBitmapImage(int currentPage = 1)
        {
            // Any failure, including a missing page file, leaves the preview empty and makes
            // AdaptZoomToImagePanel return early.
            _BmpImage = null;
            
            try
            {
                // With the default page 1, a multi-page set loads "<name>-page1<ext>" rather than
                // the base file.
                string actualImageFilePath = GetRealImageFilePath(_BmpFilePath, currentPage);

                if (System.IO.File.Exists(actualImageFilePath)) {
                    _BmpImage = new Bitmap(actualImageFilePath);
                }
            }
            catch (Exception) {
                _BmpImage = null;
            }
            this.ipImage.Image = _BmpImage;
        }

        /// <summary>
        /// Save image file in bmp/jpg format
        /// </summary>
        private bool SaveImageFile(string sourceFilePath, string destFilePath)
        {
            bool saveFile = true;

            // read bmp image file; a missing or unreadable page returns false
            Bitmap bmpFile = null;
            Bitmap bmpFileWithBckColor = null;
            try
            {
                // Transparent pixels are flattened to white before encoding, so both formats get
                // the same opaque image whatever the encoder does with alpha.
                bmpFile = new Bitmap(sourceFilePath);
                // converting bmp transparent background to white color
                bmpFileWithBckColor = Transparent2Color(bmpFile, Color.White);
            }
            catch (Exception)
            {
                if (bmpFile != null) { bmpFile.Dispose(); }
                return false;
            }

            if (rbBmpFormat.Checked)
            {
                try
                {
                    bmpFileWithBckColor.Save(destFilePath, ImageFormat.Bmp);
                }
                catch (Exception)
                {
                    saveFile = false;
                }
            }
            else {
                // The spinner range 0 to 100 is passed unchanged as the JPEG quality parameter.
                long imgQuality = Convert.ToInt64(udImageQuality.Value);
                saveFile = SaveBmpFileInJpg(bmpFileWithBckColor, destFilePath, imgQuality);
            }
            // Both bitmaps are released here, so the source file is not left open after each page
            // is written.
            if (bmpFile != null) { bmpFile.Dispose(); }
            if (bmpFileWithBckColor != null) { bmpFileWithBckColor.Dispose(); }

            return saveFile;
        }

        private bool ConvertBmpFileInJpg(string bmpPrintFilePath, string destFilePath, long jpgQuality)
        {
            // Returns false when the file is missing or any step of loading or encoding throws.
            bool bmpFileExists = System.IO.File.Exists(bmpPrintFilePath);
            if (bmpFileExists)
            {
                try
                {
                    Bitmap bmpFile = new Bitmap(bmpPrintFilePath);
                    ImageCodecInfo myImageCodecInfo = GetEncoder(ImageFormat.Jpeg);
                    Encoder myEncoder = Encoder.Quality;
                    EncoderParameters myEncoderParameters = new EncoderParameters(1);

                    EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, jpgQuality);
                    myEncoderParameters.Param[0] = myEncoderParameter;

                    bmpFile.Save(destFilePath, myImageCodecInfo, myEncoderParameters);

                    if (bmpFile != null) { bmpFile.Dispose(); }
                }
                catch (Exception) {
                    bmpFileExists = false;
                }
            }

            return bmpFileExists;
        }

        /// <summary>
        /// Encodes with the codec from GetEncoder and a single quality parameter; any exception is
        /// reported as false, not rethrown.
        /// </summary>
        private bool SaveBmpFileInJpg(Bitmap bmpFile, string destFilePath, long jpgQuality)
        {
            bool saveFlag = true;

            try
            {
                ImageCodecInfo myImageCodecInfo = GetEncoder(ImageFormat.Jpeg);
                Encoder myEncoder = Encoder.Quality;
                EncoderParameters myEncoderParameters = new EncoderParameters(1);

                EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, jpgQuality);
                myEncoderParameters.Param[0] = myEncoderParameter;

                bmpFile.Save(destFilePath, myImageCodecInfo, myEncoderParameters);
            }
            catch (Exception) {
                saveFlag = false;
            }

            return saveFlag;
        }

        /// <summary>
        /// Returns the first codec whose FormatID equals the format's Guid, or null when none
        /// matches.
        /// </summary>
        private ImageCodecInfo GetEncoder(ImageFormat format)
        {
            ImageCodecInfo codec = null;
            ImageCodecInfo[] imageDecoders = ImageCodecInfo.GetImageDecoders();

            foreach (ImageCodecInfo imgDecoder in imageDecoders)
            {
                if (imgDecoder.FormatID == format.Guid) {
                    codec = imgDecoder;
                    break;
                }
            }
            return codec;
        }

        private Bitmap Transparent2Color(Bitmap bmpSource, Color target)
        {
            // The new bitmap is cleared to the target colour and the source is drawn over it.
            // Pixels are placed one-to-one and clipped to the same rectangle, so the size never
            // changes and transparent areas show the target colour.
            Bitmap bmpOut = new Bitmap(bmpSource.Width, bmpSource.Height);
            Rectangle rect = new Rectangle(Point.Empty, bmpSource.Size);

            using (System.Drawing.Graphics g = Graphics.FromImage(bmpOut))
            {
                g.Clear(target);
                g.DrawImageUnscaledAndClipped(bmpSource, rect);
            }
            return bmpOut;
        }

        private void AdaptZoomToImagePanel()
        {
            float imgHeight, imgWidth, panelHeight, panelWidth;
            float zoomHeight, zoomWidth, zoomValue;
            Int32 zoomInt;

            if (_BmpImage == null) { return; }

            imgHeight = _BmpImage.Size.Height;
            imgWidth = _BmpImage.Size.Width;
            panelHeight = ipImage.Size.Height;
            panelWidth = ipImage.Size.Width;

            try
            {
                // Fits the whole image by taking the smaller of the two ratios. For example, a
                // 600x400 panel and a 1200x1600 image give 0.5 and 0.25, so the zoom is 0.25. The
                // slider is then set to 12, by the inverse of the 0.02-per-step mapping.
                zoomHeight = panelHeight / imgHeight;
                zoomWidth = panelWidth / imgWidth;
                zoomValue = (zoomHeight < zoomWidth) ? zoomHeight : zoomWidth;

                zoomInt = (Int32)(zoomValue * 100 / 2);
                // Fit zooms above 4.0 map past the slider maximum of 200, and those below 0.02 map
                // under its minimum of 1. Either case makes this assignment throw, and the catch
                // then leaves the panel zoom unchanged.
                tbZoom.Value = zoomInt;
                this.ipImage.Zoom = zoomValue;
            }
            catch (Exception) { }
        }

        #endregion

    }
}
