/*
 * Shows the details of one archived file record in a window and lets the user rename the file and
 * edit its general notes. Each constructor builds the window, creates the LanguageManager and
 * calls the matching LoadData overload; each overload is written for one record type
 * (SqlServer.SelriRaFiles or MySql.selrirafiles), and both run the same steps. LoadData picks a
 * preview icon, fills every field and stores the starting file name. When the window closes,
 * Window_Closing checks any changed name and either keeps it in NewFileName or cancels the close
 * and restores the old name. The caller reads NewFileName and GenericString after the window has
 * closed.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using BellarioMultiLanguages;
using UtilityCode;

namespace ArchiveWpf
{
    public partial class FileInfoWindow : Window
    {
        /// <summary>
        /// Built from the window's Resources and used only in Window_Closing to look up the
        /// localized titles and texts of its message boxes.
        /// </summary>
        private LanguageManager _LanguageManager;

        /// <summary>
        /// Set by LoadData to the record's FileName. Window_Closing compares the edited name
        /// against it, case-insensitively, and writes it back into the text box when a rename is
        /// rejected.
        /// </summary>
        private string _OriginalFileName = string.Empty;
        /// <summary>
        /// Stays empty until Window_Closing finishes without cancelling. It then holds the accepted
        /// name, or the unchanged text-box value when nothing was renamed.
        /// </summary>
        private string _NewFileName = string.Empty;
        public string NewFileName => _NewFileName;
        /// <summary>
        /// Returns the current notes text even when the notes box is hidden. The null check returns
        /// an empty string if the text box does not exist yet, for example before
        /// InitializeComponent has run.
        /// </summary>
        public string GenericString
        {
            get
            {
                if (txtGeneralNotes != null)
                    return (txtGeneralNotes.Text);
                else
                    return (string.Empty);
            }
        }

        /// <summary>
        /// InitializeComponent must run before LoadData, because LoadData reads imgIcon's size and
        /// writes into the named controls that InitializeComponent creates.
        /// </summary>
        public FileInfoWindow(SqlServer.SelriRaFiles selriRaFile, bool isDatabaseFile = false, bool isGenericThumbnail = false)
        {
            InitializeComponent();
            _LanguageManager = new LanguageManager(Resources);
            LoadData(selriRaFile, isDatabaseFile, isGenericThumbnail);
        }
        /// <summary>
        /// Same order as the SqlServer constructor, but routed to the MySql.selrirafiles overload
        /// of LoadData.
        /// </summary>
        public FileInfoWindow(MySql.selrirafiles selriRaFile, bool isDatabaseFile = false, bool isGenericThumbnail = false)
        {
            InitializeComponent();
            _LanguageManager = new LanguageManager(Resources);
            LoadData(selriRaFile, isDatabaseFile, isGenericThumbnail);
        }

        /// <summary>
        /// Each mouse press on the path box flips the popup checkbox; an indeterminate (null) state
        /// becomes checked. e.Handled is not set, so the text box still receives the click.
        /// </summary>
        private void txtFilePath_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (chkPopupFilePath.IsChecked.HasValue)
            {
                if (chkPopupFilePath.IsChecked.Value == true)
                    chkPopupFilePath.IsChecked = false;
                else
                    chkPopupFilePath.IsChecked = true;
            }
            else
                chkPopupFilePath.IsChecked = true;
        }

        /// <summary>
        /// Red text marks the name as edited. The colour is set back to black only when
        /// Window_Closing rejects a rename.
        /// </summary>
        private void txtFileName_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            txtFileName.Foreground = System.Windows.Media.Brushes.Red;
        }

        /// <summary>
        /// Marks the notes as edited. No code here resets this colour.
        /// </summary>
        private void txtGeneralNotes_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            txtGeneralNotes.Foreground = System.Windows.Media.Brushes.Red;
        }

        /// <summary>
        /// Runs a chain of checks, and each one runs only if all earlier ones passed: user
        /// confirmation, same extension, a non-empty base name, no forbidden characters, and no
        /// existing file at the target path. The comparison ignores case, so changing "Rose.dst" to
        /// "rose.dst" takes the else branch: no question is asked, and the new casing is still
        /// stored in _NewFileName.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string fileName = txtFileName.Text;
            if (string.Compare(fileName, _OriginalFileName, true) != 0)
            {
                bool allesOK = true;
                string fileExtension = System.IO.Path.GetExtension(fileName);
                // The dialog defaults to No, so pressing Enter declines the rename.
                MessageBoxResult question = MessageBox.Show(_LanguageManager.GetStringResource("FileInfoWindow_RenameQuestion"),
                                                    _LanguageManager.GetStringResource("FileInfoWindow_Warning"),
                                                    MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                // A No answer fails the chain without any error message. The name is then restored
                // and the close is cancelled, so the window stays open. A second close then
                // succeeds, because the name matches the original again.
                allesOK = (question == MessageBoxResult.Yes);
                if (allesOK == true)
                {
                    string originalFileExtension = System.IO.Path.GetExtension(_OriginalFileName);
                    // Only the part before the extension may change. "flower.dst" to "flower.DST"
                    // passes, while "flower.dst" to "flower.pes" is rejected.
                    allesOK = (string.Compare(fileExtension, originalFileExtension, true) == 0);
                    if (allesOK == false)
                        MessageBox.Show(_LanguageManager.GetStringResource("FileInfoWindow_WrongFileExtension"),
                                        _LanguageManager.GetStringResource("FileInfoWindow_Error"),
                                        MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                if (allesOK == true)
                {
                    // Makes sure something comes before the extension. For ".dst", GetExtension
                    // returns ".dst"; both lengths are 4, so 4 > 4 fails. An empty name with no
                    // extension fails the same way, 0 > 0.
                    allesOK = (fileName.Length > fileExtension.Length);
                    if (allesOK == false)
                        MessageBox.Show(_LanguageManager.GetStringResource("FileInfoWindow_EmptyFileName"),
                                        _LanguageManager.GetStringResource("FileInfoWindow_Error"),
                                        MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                if (allesOK == true)
                {
                    // Only these nine characters are checked. The message text below lists the
                    // characters for the user.
                    char[] errorChars = { '\\', '/', ':', '*', '?', '\"', '<', '>', '|' };
                    allesOK = (fileName.IndexOfAny(errorChars) == -1);
                    if (allesOK == false)
                        MessageBox.Show(_LanguageManager.GetStringResource("FileInfoWindow_InvalidFileName") + "\\ / : * ? \" < > | '",
                                        _LanguageManager.GetStringResource("FileInfoWindow_Error"),
                                        MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                if (allesOK == true)
                {
                    string originalFilePath = txtFilePath.Text;
                    // The target directory comes from the path box, which LoadData filled from
                    // GetRealFilePath. This method only checks that no file exists there and
                    // records the name; it does not move or rename anything on disk.
                    string newFilePath = System.IO.Path.GetDirectoryName(originalFilePath) + "\\" + fileName;
                    allesOK = (System.IO.File.Exists(newFilePath) == false);
                    if (allesOK == false)
                        MessageBox.Show(_LanguageManager.GetStringResource("FileInfoWindow_FileAlreadyExists"),
                                        _LanguageManager.GetStringResource("FileInfoWindow_Error"),
                                        MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                // On success only the field is set. On any failure the name and its colour are
                // reset and e.Cancel keeps the window open, so NewFileName stays empty for this
                // closing attempt.
                if (allesOK == true)
                {
                    _NewFileName = fileName;
                }
                else
                {
                    txtFileName.Text = _OriginalFileName;
                    txtFileName.Foreground = System.Windows.Media.Brushes.Black;
                    e.Cancel = true;
                }
            }
            else
            {
                // The name is unchanged apart from possibly its case, so it is accepted without
                // any checks.
                _NewFileName = fileName;
            }
        }

        /// <summary>
        /// Chooses a preview icon in one of three ways: a fixed icon per extension in generic mode,
        /// a fixed icon for .pcx, or a generated thumbnail with fallbacks. It then copies the
        /// record's fields into the controls, writing "???" for any missing value, and sets the
        /// notes and embroidery visibility.
        /// </summary>
        public void LoadData(SqlServer.SelriRaFiles selriRaFile, bool isDatabaseFile = false, bool isGenericThumbnail = false)
        {
            string filePathStr = selriRaFile.GetRealFilePath();
            // imgIcon needs a numeric Width and Height set in markup. An unset WPF size is NaN,
            // which Convert.ToInt32 rejects with an exception. Fractional sizes are rounded, so
            // 127.5 becomes 128.
            int imageWidth = Convert.ToInt32(imgIcon.Width);
            int imageHeight = Convert.ToInt32(imgIcon.Height);
            BitmapImage imageSource = null;
            // Lowercasing lets "PHOTO.JPG" match the ".jpg" case. A path with no extension gives
            // an empty string, which falls to the default icon.
            string fileExtension = Path.GetExtension(filePathStr).ToLower();
            // Generic mode never reads the file; the icon depends only on the extension. For
            // example, ".dst" gives the embroidery icon, and ".xyz" falls through to the
            // unknown-file icon.
            if(isGenericThumbnail == true)
            {
                switch (fileExtension)
                {
                    case ".bmp":
                    case ".jpg":
                    case ".jpeg":
                    case ".png":
                    case ".gif":
                    case ".tif":
                    case ".tiff":
                    case ".pcx":
                        {
                            imageSource = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericImageFile128.png", UriKind.RelativeOrAbsolute));
                            break;
                        }
                    case ".pum":
                        {
                            imageSource = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericPumDisFile128.png", UriKind.RelativeOrAbsolute));
                            break;
                        }
                    case ".lmu":
                    case ".pmu":
                    case ".cxm":
                    case ".lam":
                    case ".u01":
                    case ".dst":
                    case ".tap":
                    case ".exp":
                    case ".ksm":
                    case ".dsb":
                    case ".dsz":
                    case ".10o":
                    case ".tbf":
                    case ".m3":
                        {
                            imageSource = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericEmbroideryFile128.png", UriKind.RelativeOrAbsolute));
                            break;
                        }
                    case ".fcs":
                        {
                            imageSource = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericFocusFile128.png", UriKind.RelativeOrAbsolute));
                            break;
                        }
                    case ".plt":
                    case ".dxf":
                    case ".dwg":
                    case ".ai":
                    case ".eps":
                    case ".wmf":
                    case ".emf":
                    case ".tgl":
                    case ".cu7":
                        {
                            imageSource = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericShapeFile128.png", UriKind.RelativeOrAbsolute));
                            break;
                        }
                    default:
                        {
                            imageSource = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericUnknownFile128.png", UriKind.RelativeOrAbsolute));
                            break;
                        }
                }
            }
            else if (fileExtension == ".pcx")
            {
                imageSource = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericImageFile128.png", UriKind.RelativeOrAbsolute));
            }
            else
            {
                // The request object passed to the generator depends on ArchivePage.IsUsingMySql,
                // not on which record type was passed to this overload.
                ThumbnailInfoGenerator localThumbnailInfoGenerator;
                if (ArchivePage.IsUsingMySql == true)
                {
                    localThumbnailInfoGenerator = new ThumbnailInfoGenerator(filePathStr, imageWidth, imageHeight,
                                                                            ArchiveWpf.MySql.selrirafiles.SelriRaFileReq);
                }
                else
                {
                    localThumbnailInfoGenerator = new ThumbnailInfoGenerator(filePathStr, imageWidth, imageHeight,
                                                                             ArchiveWpf.SqlServer.SelriRaFiles.SelriRaFileReq);
                }

                string newFilePathStr = string.Empty;
                // A true result comes with a path to the generated thumbnail. If ToBitmapImage
                // then returns null, that counts as a failure as well.
                bool thumbnailResult = localThumbnailInfoGenerator.CreateThumbnailImage(true, true, out newFilePathStr);
                if (thumbnailResult == true)
                {
                    imageSource = ThumbnailInfoGenerator.ToBitmapImage(newFilePathStr);
                    thumbnailResult = (imageSource != null);
                }
                // On failure, the icon shows whether the file exists: the unknown-file icon if it
                // does, the missing-file icon if it does not.
                if (thumbnailResult == false)
                {
                    if (System.IO.File.Exists(filePathStr) == true)
                        imageSource = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericUnknownFile128.png", UriKind.RelativeOrAbsolute));
                    else
                        imageSource = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/MissingFile128.png", UriKind.RelativeOrAbsolute));
                }
            }
            imgIcon.Source = imageSource;
            string realName = string.Empty;
            bool hasRealName = false;
            // The display name is looked up by path through the backend that IsUsingMySql selects.
            // If no name is found, "???" is shown.
            if (ArchivePage.IsUsingMySql == true)
                ArchiveWpf.MySql.selrirafiles.SelriRaFileReq.GetRealName(filePathStr, ref realName, ref hasRealName);
            else
                ArchiveWpf.SqlServer.SelriRaFiles.SelriRaFileReq.GetRealName(filePathStr, ref realName, ref hasRealName);
            if (hasRealName == true)
                txtName.Text = realName;
            else
                txtName.Text = "???";
            // _OriginalFileName must be set here, together with the text box. Window_Closing
            // treats any difference between the two as a rename.
            txtFileName.Text = selriRaFile.FileName;
            _OriginalFileName = selriRaFile.FileName;
            txtFilePath.Text = selriRaFile.GetRealFilePath();
            chkIsLocked.IsChecked = selriRaFile.IsLocked;
            chkIsUpdated.IsChecked = selriRaFile.IsUpdated;
            // The nullable size and time fields each show "???" when they have no value. The times
            // use the default DateTime.ToString format of the current culture.
            if (selriRaFile.SizeX != null)
                txtSizeX.Text = selriRaFile.SizeX.Value.ToString();
            else
                txtSizeX.Text = "???";
            if (selriRaFile.SizeY != null)
                txtSizeY.Text = selriRaFile.SizeY.Value.ToString();
            else
                txtSizeY.Text = "???";
            if (selriRaFile.CreationTime != null)
                txtCreationTime.Text = selriRaFile.CreationTime.Value.ToString();
            else
                txtCreationTime.Text = "???";
            if (selriRaFile.LastAccessTime != null)
                txtLastAccessTime.Text = selriRaFile.LastAccessTime.Value.ToString();
            else
                txtLastAccessTime.Text = "???";
            if (selriRaFile.LastWriteTime != null)
                txtLastWriteTime.Text = selriRaFile.LastWriteTime.Value.ToString();
            else
                txtLastWriteTime.Text = "???";
            txtCurrentVersion.Text = selriRaFile.CurrentVersion.ToString();
            txtVersionCount.Text = selriRaFile.VersionCount.ToString();
            // Notes are always loaded, but only shown for database files. GenericString still
            // returns them when they are hidden.
            txtGeneralNotes.Text = selriRaFile.Notes;
            if (isDatabaseFile == true)
            {
                lblGeneralNotes.Visibility = Visibility.Visible;
                txtGeneralNotes.Visibility = Visibility.Visible;
            }
            else
            {
                lblGeneralNotes.Visibility = Visibility.Hidden;
                txtGeneralNotes.Visibility = Visibility.Hidden;
            }

            // With no embroidery properties, the method hides the tab and returns early. If
            // LoadData is called again on the same window, the embroidery controls keep the values
            // from the earlier call.
            bool hasEmbroideryProperties = (selriRaFile.EmbroideryProperties != null);
            if (hasEmbroideryProperties == false)
            {
                tabEmbroidery.Visibility = Visibility.Hidden;
                return;
            }

            tabEmbroidery.Visibility = Visibility.Visible;
            // StitchCount and ColorCount are nullable and show "???" when they have no value. The
            // flags and notes below are copied as they are.
            if (selriRaFile.EmbroideryProperties.StitchCount != null)
                txtStitchCount.Text = selriRaFile.EmbroideryProperties.StitchCount.Value.ToString();
            else
                txtStitchCount.Text = "???";
            if (selriRaFile.EmbroideryProperties.ColorCount != null)
                txtColorCount.Text = selriRaFile.EmbroideryProperties.ColorCount.Value.ToString();
            else
                txtColorCount.Text = "???";
            chkHasAppliques.IsChecked = selriRaFile.EmbroideryProperties.HasAppliques;
            chkHasChenille.IsChecked = selriRaFile.EmbroideryProperties.HasChenille;
            chkHasBorers.IsChecked = selriRaFile.EmbroideryProperties.HasBorers;
            chkHasKordel.IsChecked = selriRaFile.EmbroideryProperties.HasKordel;
            chkHasPaillettes.IsChecked = selriRaFile.EmbroideryProperties.HasPaillettes;
            txtEmbroideryNotes.Text = selriRaFile.EmbroideryProperties.Notes;
            return;
        }
        /// <summary>
        /// Repeats the SqlServer overload step for step; only the record type and the lowercase
        /// embroideryproperties member differ. Any change to the icon choice or field filling has
        /// to be made in both overloads.
        /// </summary>
        public void LoadData(MySql.selrirafiles selriRaFile, bool isDatabaseFile = false, bool isGenericThumbnail = false)
        {
            string filePathStr = selriRaFile.GetRealFilePath();
            int imageWidth = Convert.ToInt32(imgIcon.Width);
            int imageHeight = Convert.ToInt32(imgIcon.Height);
            BitmapImage imageSource = null;
            string fileExtension = Path.GetExtension(filePathStr).ToLower();
            if (isGenericThumbnail == true)
            {
                // Uses the same extension-to-icon table as the other overload; unlisted extensions
                // get the unknown-file icon.
                switch (fileExtension)
                {
                    case ".bmp":
                    case ".jpg":
                    case ".jpeg":
                    case ".png":
                    case ".gif":
                    case ".tif":
                    case ".tiff":
                    case ".pcx":
                        {
                            imageSource = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericImageFile128.png", UriKind.RelativeOrAbsolute));
                            break;
                        }
                    case ".pum":
                        {
                            imageSource = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericPumDisFile128.png", UriKind.RelativeOrAbsolute));
                            break;
                        }
                    case ".lmu":
                    case ".pmu":
                    case ".cxm":
                    case ".lam":
                    case ".u01":
                    case ".dst":
                    case ".tap":
                    case ".exp":
                    case ".ksm":
                    case ".dsb":
                    case ".dsz":
                    case ".10o":
                    case ".tbf":
                    case ".m3":
                        {
                            imageSource = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericEmbroideryFile128.png", UriKind.RelativeOrAbsolute));
                            break;
                        }
                    case ".fcs":
                        {
                            imageSource = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericFocusFile128.png", UriKind.RelativeOrAbsolute));
                            break;
                        }
                    case ".plt":
                    case ".dxf":
                    case ".dwg":
                    case ".ai":
                    case ".eps":
                    case ".wmf":
                    case ".emf":
                    case ".tgl":
                    case ".cu7":
                        {
                            imageSource = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericShapeFile128.png", UriKind.RelativeOrAbsolute));
                            break;
                        }
                    default:
                        {
                            imageSource = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericUnknownFile128.png", UriKind.RelativeOrAbsolute));
                            break;
                        }
                }
            }
            else if (fileExtension == ".pcx")
            {
                imageSource = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericImageFile128.png", UriKind.RelativeOrAbsolute));
            }
            else
            {
                ThumbnailInfoGenerator localThumbnailInfoGenerator;
                // The request object again depends on the global IsUsingMySql flag, even though
                // this overload always receives a MySql record.
                if (ArchivePage.IsUsingMySql == true)
                {
                    localThumbnailInfoGenerator = new ThumbnailInfoGenerator(filePathStr, imageWidth, imageHeight,
                                                                            ArchiveWpf.MySql.selrirafiles.SelriRaFileReq);
                }
                else
                {
                    localThumbnailInfoGenerator = new ThumbnailInfoGenerator(filePathStr, imageWidth, imageHeight,
                                                                             ArchiveWpf.SqlServer.SelriRaFiles.SelriRaFileReq);
                }

                string newFilePathStr = string.Empty;
                bool thumbnailResult = localThumbnailInfoGenerator.CreateThumbnailImage(true, true, out newFilePathStr);
                if (thumbnailResult == true)
                {
                    imageSource = ThumbnailInfoGenerator.ToBitmapImage(newFilePathStr);
                    thumbnailResult = (imageSource != null);
                }
                // Same fallback as before: the unknown-file icon if the file exists, otherwise the
                // missing-file icon.
                if (thumbnailResult == false)
                {
                    if (System.IO.File.Exists(filePathStr) == true)
                        imageSource = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericUnknownFile128.png", UriKind.RelativeOrAbsolute));
                    else
                        imageSource = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/MissingFile128.png", UriKind.RelativeOrAbsolute));
                }
            }
            imgIcon.Source = imageSource;
            string realName = string.Empty;
            bool hasRealName = false;
            if (ArchivePage.IsUsingMySql == true)
                ArchiveWpf.MySql.selrirafiles.SelriRaFileReq.GetRealName(filePathStr, ref realName, ref hasRealName);
            else
                ArchiveWpf.SqlServer.SelriRaFiles.SelriRaFileReq.GetRealName(filePathStr, ref realName, ref hasRealName);
            if (hasRealName == true)
                txtName.Text = realName;
            else
                txtName.Text = "???";
            txtFileName.Text = selriRaFile.FileName;
            // Stores the starting name that Window_Closing compares against.
            _OriginalFileName = selriRaFile.FileName;
            txtFilePath.Text = selriRaFile.GetRealFilePath();
            chkIsLocked.IsChecked = selriRaFile.IsLocked;
            chkIsUpdated.IsChecked = selriRaFile.IsUpdated;
            if (selriRaFile.SizeX != null)
                txtSizeX.Text = selriRaFile.SizeX.Value.ToString();
            else
                txtSizeX.Text = "???";
            if (selriRaFile.SizeY != null)
                txtSizeY.Text = selriRaFile.SizeY.Value.ToString();
            else
                txtSizeY.Text = "???";
            if (selriRaFile.CreationTime != null)
                txtCreationTime.Text = selriRaFile.CreationTime.Value.ToString();
            else
                txtCreationTime.Text = "???";
            if (selriRaFile.LastAccessTime != null)
                txtLastAccessTime.Text = selriRaFile.LastAccessTime.Value.ToString();
            else
                txtLastAccessTime.Text = "???";
            if (selriRaFile.LastWriteTime != null)
                txtLastWriteTime.Text = selriRaFile.LastWriteTime.Value.ToString();
            else
                txtLastWriteTime.Text = "???";
            txtCurrentVersion.Text = selriRaFile.CurrentVersion.ToString();
            txtVersionCount.Text = selriRaFile.VersionCount.ToString();
            // Notes are shown only for database files, but their text is always loaded.
            txtGeneralNotes.Text = selriRaFile.Notes;
            if (isDatabaseFile == true)
            {
                lblGeneralNotes.Visibility = Visibility.Visible;
                txtGeneralNotes.Visibility = Visibility.Visible;
            }
            else
            {
                lblGeneralNotes.Visibility = Visibility.Hidden;
                txtGeneralNotes.Visibility = Visibility.Hidden;
            }

            // This record type exposes its embroidery data through the lowercase
            // embroideryproperties member. A null value hides the tab and ends the method.
            bool hasEmbroideryProperties = (selriRaFile.embroideryproperties != null);
            if (hasEmbroideryProperties == false)
            {
                tabEmbroidery.Visibility = Visibility.Hidden;
                return;
            }

            tabEmbroidery.Visibility = Visibility.Visible;
            if (selriRaFile.embroideryproperties.StitchCount != null)
                txtStitchCount.Text = selriRaFile.embroideryproperties.StitchCount.Value.ToString();
            else
                txtStitchCount.Text = "???";
            if (selriRaFile.embroideryproperties.ColorCount != null)
                txtColorCount.Text = selriRaFile.embroideryproperties.ColorCount.Value.ToString();
            else
                txtColorCount.Text = "???";
            // The five feature flags are assigned to the checkboxes directly.
            chkHasAppliques.IsChecked = selriRaFile.embroideryproperties.HasAppliques;
            chkHasChenille.IsChecked = selriRaFile.embroideryproperties.HasChenille;
            chkHasBorers.IsChecked = selriRaFile.embroideryproperties.HasBorers;
            chkHasKordel.IsChecked = selriRaFile.embroideryproperties.HasKordel;
            chkHasPaillettes.IsChecked = selriRaFile.embroideryproperties.HasPaillettes;
            txtEmbroideryNotes.Text = selriRaFile.embroideryproperties.Notes;
            return;
        }
    }
}
