/*
 * MySqlBrowserFile extends selrirafiles with thumbnail state: an image path, a width and height,
 * and a flag telling whether the file lies directly in the folder shown for a database source.
 * LoadThumbInfo is the entry point for a view. It scales the size from ThumbsProperties. For a
 * DATABASE source it points the thumbnail at a copy in the database image folder and creates that
 * copy when it is missing. For a FOLDERS source it loads the file's properties and builds the
 * image. GetThumbnailImage later turns the stored path into a BitmapImage and falls back to
 * packaged resource icons. The static Open methods and the Export methods forward to the shared
 * selrirafiles.SelriRaFileReq.
 */
using ArchiveWpf.MySql;
using UtilityCode;
using M3Browser;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using EmbroideryRequest;
using System.Windows.Media.Imaging;
using System.Windows;

namespace ArchiveWpf
{
    public class MySqlBrowserFile : selrirafiles 
    {
        /// <summary>
        /// Filled through the out argument of the base CreateThumbnailImage, or set to the database
        /// image copy by LoadThumbInfo; GetThumbnailImage clears it to empty when no image could be
        /// produced.
        /// </summary>
        private string _ThumbnailImageFilePath = string.Empty;
        /// <summary>
        /// Default thumbnail size. LoadThumbInfo overwrites both values with the percentage-scaled
        /// ones. The size-taking LoadInfoFromFile overloads store theirs, and those values stay in
        /// place for later calls.
        /// </summary>
        private int _ThumbnailImageWidth = 96;
        private int _ThumbnailImageHeight = 90;
        /// <summary>
        /// Only LoadThumbInfo sets this, and only for a DATABASE source; every constructor except
        /// the copy constructor leaves it false.
        /// </summary>
        private bool _IsInFolderForDatabase = false;

        public string ThumbnailImageFilePath
        {
            get
            {
                return _ThumbnailImageFilePath; 
            }
            set
            {
                _ThumbnailImageFilePath = value;
            }
        }

        public int ThumbnailImageWidth
        {
            get
            {
                return _ThumbnailImageWidth;
            }
            set
            {
                _ThumbnailImageWidth = value;
            }
        }

        public int ThumbnailImageHeight
        {
            get
            {
                return _ThumbnailImageHeight;
            }
            set
            {
                _ThumbnailImageHeight = value;
            }
        }

        public bool IsInFolderForDatabase
        {
            get
            {
                return _IsInFolderForDatabase;
            }
            set
            {
                _IsInFolderForDatabase = value;
            }
        }

        public MySqlBrowserFile()
        {
            _IsInFolderForDatabase = false;
        }

        /// <summary>
        /// Passes the root path to the base; the thumbnail size stays at the 96 by 90 field
        /// defaults.
        /// </summary>
        public MySqlBrowserFile(string databaseRealRootPath, EmbrRequest EmbrReq)
            : base(databaseRealRootPath)
        {
            _IsInFolderForDatabase = false;
        }

        public MySqlBrowserFile(EmbrRequest EmbrReq) : this(string.Empty, EmbrReq)
        {
        }

        /// <summary>
        /// Same as the root-path constructor, but with a caller-chosen thumbnail size.
        /// </summary>
        public MySqlBrowserFile(string databaseRealRootPath, int thumbnailImageWidth, int thumbnailImageHeight, EmbrRequest EmbrReq)
            : base(databaseRealRootPath)
        {
            _ThumbnailImageWidth = thumbnailImageWidth;
            _ThumbnailImageHeight = thumbnailImageHeight;
            _IsInFolderForDatabase = false;
        }

        public MySqlBrowserFile(int thumbnailImageWidth, int thumbnailImageHeight, EmbrRequest EmbrReq) : this(string.Empty, thumbnailImageWidth, thumbnailImageHeight, EmbrReq)
        {
        }

        /// <summary>
        /// The base copies the selrirafiles part, then all four thumbnail fields are taken from the
        /// source, so unlike the other constructors a copy keeps its IsInFolderForDatabase value.
        /// </summary>
        public MySqlBrowserFile(MySqlBrowserFile bf) : base(bf as selrirafiles)
        {
            _ThumbnailImageFilePath = bf.ThumbnailImageFilePath;
            _ThumbnailImageWidth = bf.ThumbnailImageWidth;
            _ThumbnailImageHeight = bf.ThumbnailImageHeight;
            _IsInFolderForDatabase = bf.IsInFolderForDatabase;
        }

        public MySqlBrowserFile(selrirafiles selriRaFile) : base(selriRaFile)
        {
            _IsInFolderForDatabase = false;
            // IsUpdated becomes true when any of SizeX, SizeY or LastWriteTime is null; a value
            // that was already true stays true.
            IsUpdated = IsUpdated || (SizeX == null || SizeY == null || LastWriteTime == null);
        }

        public MySqlBrowserFile(selrirafiles selriRaFile, int thumbnailImageWidth, int thumbnailImageHeight) : base(selriRaFile)
        {
            _IsInFolderForDatabase = false;
            _ThumbnailImageWidth = thumbnailImageWidth;
            _ThumbnailImageHeight = thumbnailImageHeight;
            // Same IsUpdated rule as the single-argument wrapping constructor, applied after
            // storing the custom size.
            IsUpdated = IsUpdated || (SizeX == null || SizeY == null || LastWriteTime == null);
        }

        //////////////////////////////////////////////////////////////////
	    // INIT LOAD THUMBNAIL INFO
	    //	note : if DATABASE source, then load the info from db
	    //		   else if TREEVIEW source, then load the info from FILE
	    //////////////////////////////////////////////////////////////////	
	    public bool LoadThumbInfo(ThumbsProperties thumbsProps, string databaseRealRootPath)
	    {
		    // Returns false when an exception is thrown, or for a DATABASE source when the real
		    // file is missing. A FOLDERS source, or any other source type, returns true unless
		    // something throws, whatever the inner load reports.
		    bool bOk = true;
		    try
		    {	
			    // The percentage scales the 96 by 90 base size and the cast truncates. For
			    // example, 150 percent gives 144 by 135, and 33 percent gives 31.68 and 29.7,
			    // stored as 31 by 29.
			    float fThumbsWidth = thumbsProps.ImageSizePercentage * 96f/100;
			    float fThumbsHeight = thumbsProps.ImageSizePercentage * 90f/100;
			    ThumbnailImageWidth = (int) fThumbsWidth;
			    ThumbnailImageHeight = (int) fThumbsHeight;

			    // note...
			    // if DATABASE source, then load the info from db
			    // else if TREEVIEW source, then load the info from FILE
			    if (thumbsProps.SourceType == SOURCE_TYPE.DATABASE)
			    {
				    string realFilePath = this.GetRealFilePath();
                    // The database image path comes from the root path and the real file path. It
                    // is assigned below even when the real file is missing, in which case
                    // GetThumbnailImage falls back to its resource icons.
                    string imageFilePathForDatabaseSource = ThumbnailInfoGenerator.GetImageFilePathForDatabaseSource(databaseRealRootPath, realFilePath);
				    bOk = File.Exists(realFilePath); 
				    // The image is created and copied only when the source exists and no copy is
				    // in the database folder yet; the outcome of that creation does not change
				    // bOk.
				    if (bOk && !File.Exists(imageFilePathForDatabaseSource))
				    {
					    CreateAndCopyImageInDatabaseImageFolder(thumbsProps, databaseRealRootPath);
				    }
				    ThumbnailImageFilePath = imageFilePathForDatabaseSource;
				    string realFolderPath = Path.GetDirectoryName(realFilePath);
				    // The comparison ignores case and checks the view's folder against the file's
				    // own directory, so files in subfolders are not flagged.
				    IsInFolderForDatabase = (String.Compare(thumbsProps.FolderPath, realFolderPath, true) == 0);
			    }
			    else if (thumbsProps.SourceType == SOURCE_TYPE.FOLDERS)
			    {
				    // Loads properties and builds the thumbnail unless the view asks for generic
				    // thumbnails; recreation is never forced from here.
				    LoadInfoFromFile(thumbsProps.IsGenericThumbnail, false);
			    }
		    }
		    catch (Exception) 
		    {
			    bOk = false;
		    }
		    return bOk;
	    }

        //////////////////////////////////////////////////////////////////
        // LOAD PROPERTIES FROM A FILE
        //	note : fill all properties and create the thumbnail image file
        //////////////////////////////////////////////////////////////////	
        public bool LoadInfoFromFile(bool isGenericThumbnail, bool isForcedThumbnailCreation = false)
        {
            bool bOk = true;
            // Calls the base's parameterless loader; the thumbnail is built only after that load
            // succeeds, so a failed load returns false and leaves the image path untouched.
            bOk = LoadInfoFromFile();
            if (bOk)
            {
                bOk = CreateThumbnailImage(isGenericThumbnail, isForcedThumbnailCreation);
            }
            return bOk;
        }

        //////////////////////////////////////////////////////////////////
        // CREATE THE THUMBNAIL IMAGE FILE
        //////////////////////////////////////////////////////////////////	
        public bool CreateThumbnailImage(bool isGenericThumbnail, bool isForcedThumbnailCreation = false)
        {
            bool bOk = true;
            // With a generic thumbnail no image is built and the result is true. Otherwise the
            // base CreateThumbnailImage uses the stored width and height and writes the created
            // path straight into _ThumbnailImageFilePath through the out argument.
            if (!isGenericThumbnail)
            {
                bOk = CreateThumbnailImage(_ThumbnailImageWidth, _ThumbnailImageHeight, out _ThumbnailImageFilePath, isForcedThumbnailCreation);
            }
            return bOk;
        }

        #region Override selrirafiles Methods

        //////////////////////////////////////////////////////////////////
        // LOAD PROPERTIES FROM A FILE WITH CUSTOM THUMBNAIL PROPERTIES
        //	note : fill all properties ans create the thumbnail image file
        //////////////////////////////////////////////////////////////////	
        public new bool LoadInfoFromFile(string realFilePath, bool isGenericThumbnail = false, bool isForcedThumbnailCreation = false)
        {
            // The base builds no thumbnail, so the image is made once here with this object's width
            // and height.
            bool bOk = base.LoadInfoFromFile(realFilePath);
            // This method hides the base one rather than overriding it, so a call made through a
            // selrirafiles reference reaches the base version and builds no thumbnail.
            if (bOk && !isGenericThumbnail)
            {
                bOk = CreateThumbnailImage(_ThumbnailImageWidth, _ThumbnailImageHeight, out _ThumbnailImageFilePath, isForcedThumbnailCreation);
            }
            return bOk;
        }

        //////////////////////////////////////////////////////////////////
        // LOAD PROPERTIES FROM A FILE WITH CUSTOM THUMBNAIL PROPERTIES
        //	note : fill all properties ans create the thumbnail image file
        //////////////////////////////////////////////////////////////////	
        public bool LoadInfoFromFile(int thumbnailImageWidth, int thumbnailImageHeight, bool isForcedThumbnailCreation = false)
        {
            // The new size stays on the object, so later CreateThumbnailImage or GetThumbnailImage
            // calls use it too. Generic is passed as false, so an image is attempted after every
            // successful load.
            _ThumbnailImageWidth = thumbnailImageWidth;
            _ThumbnailImageHeight = thumbnailImageHeight;
            return LoadInfoFromFile(false, isForcedThumbnailCreation);
        }

        //////////////////////////////////////////////////////////////////
        // LOAD PROPERTIES FROM A FILE WITH CUSTOM THUMBNAIL PROPERTIES
        //	note : fill all properties ans create the thumbnail image file
        //////////////////////////////////////////////////////////////////	
        public bool LoadInfoFromFile(string realFilePath, int thumbnailImageWidth, int thumbnailImageHeight, bool isForcedThumbnailCreation = false)
        {
            _ThumbnailImageWidth = thumbnailImageWidth;
            _ThumbnailImageHeight = thumbnailImageHeight;
            // Routes to the hiding overload, so the base first loads properties from realFilePath
            // and then the image is built at the size just stored.
            return LoadInfoFromFile(realFilePath, false, isForcedThumbnailCreation);
        }

        //////////////////////////////////////////////////////////////////
        // GET A CUSTOM THUMBNAIL IMAGE OF THE FILE RELATIVE TO A GENERIC 
        // THUMBNAIL FORMAT, USER THUMBNAIL FORMAT, OR A CLOUD IMAGE
        //////////////////////////////////////////////////////////////////	
        public BitmapImage GetThumbnailImage(bool isGenericThumbnail=false, bool isForcedCreation=false)
	    {
		    // Only a starting value; every branch below assigns a new image.
		    BitmapImage thumbnailGridBitImg = new BitmapImage();

		    string realFilePath = GetRealFilePath();
		    // Lower-casing lets ".JPG" or ".Png" match the cases below. Every resource image is
		    // loaded by pack URI from the ArchiveWpf assembly.
		    string extension = Path.GetExtension(realFilePath).ToLower();
		    if (isGenericThumbnail)
		    {   
			    // Generic mode never touches the disk. The icon depends only on the extension, and
			    // any extension not listed, including an empty one, gets the unknown-file icon.
			    switch (extension)
			    {
				    case ".bmp":
				    case ".jpg":
				    case ".jpeg":
				    case ".png":
				    case ".gif":
				    case ".tif":
				    case ".tiff":
				    case ".pcx":
					    thumbnailGridBitImg = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericImageFile128.png", UriKind.Absolute));
					    break;

				    case ".pum":
					    thumbnailGridBitImg = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericPumDisFile128.png", UriKind.Absolute));
					    break;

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
					    thumbnailGridBitImg = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericEmbroideryFile128.png", UriKind.Absolute));
					    break;

				    case ".fcs":
					    thumbnailGridBitImg = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericFocusFile128.png", UriKind.Absolute));
					    break;

				    case ".plt":
				    case ".dxf":
				    case ".dwg":
				    case ".ai":
				    case ".eps":
				    case ".wmf":
				    case ".emf":
				    case ".tgl":
				    case ".cu7":
					    thumbnailGridBitImg = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericShapeFile128.png", UriKind.Absolute));
					    break;

				    default:
					    thumbnailGridBitImg = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericUnknownFile128.png", UriKind.Absolute));
					    break;
			    }
		    }
		    else
		    {
			    // do not support preview of pcx file in mii
			    if (extension == ".pcx")
			    {
				    thumbnailGridBitImg = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericImageFile128.png", UriKind.Absolute));
			    }
			    // is there a thumbnail file ?
			    else if (File.Exists(_ThumbnailImageFilePath))
			    {
				    // This is checked before Online_only, so an image already on disk is shown
				    // even for a file that is only online.
				    thumbnailGridBitImg = ThumbnailInfoGenerator.ToBitmapImage(_ThumbnailImageFilePath);
			    }
			    // is the file online only ?
			    else if (Online_only)
			    {
				    // No creation is attempted for an online-only file, even when isForcedCreation
				    // is true.
				    thumbnailGridBitImg = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/cloud128.png", UriKind.Absolute));
			    }
			    // there no thumbnail file
			    else
			    {
				    // Without isForcedCreation nothing is built here. When creation runs it always
				    // forces, and the resulting file must still exist on disk before it is loaded.
				    bool bOk = isForcedCreation;
				    // execution time can be quite high
				    if (bOk)
				    {
					    bOk = CreateThumbnailImage(_ThumbnailImageWidth, _ThumbnailImageHeight, out _ThumbnailImageFilePath, true);
				    }

				    if (bOk)
				    {
					    // is there a thumbnail file ?
					    bOk = File.Exists(_ThumbnailImageFilePath);
				    }

				    // display it
				    if (bOk)
				    {
					    thumbnailGridBitImg = ThumbnailInfoGenerator.ToBitmapImage(_ThumbnailImageFilePath);
				    }
				    // else resource file
				    if (!bOk)
				    {
					    // With no image available, the path is cleared and the real file's
					    // presence picks between the unknown-file icon and the missing-file icon.
					    _ThumbnailImageFilePath = string.Empty;
					    if (File.Exists(realFilePath))
					    {
					        thumbnailGridBitImg = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericUnknownFile128.png", UriKind.Absolute));
					    }
					    else
					    {
						    thumbnailGridBitImg = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/MissingFile128.png", UriKind.Absolute));
					    }
				    }
			    }
		    }
		    return thumbnailGridBitImg;	
	    }

        //////////////////////////////////////////////////////////////////
        // OPEN MIII FILE
        //////////////////////////////////////////////////////////////////	
        public static bool OpenMIIFile(List<string> Files, bool FromArchive)
        {
            // Files are opened only when a process named "M3" is running or ArchivePage.MustRegM3
            // is false. Otherwise the App_MustMIII resource text is shown.
            bool RetVal = false;
            bool IsM3Running = false;
            Process[] PList;
            PList = Process.GetProcessesByName("M3");
            if (PList.Length > 0)
            {
                IsM3Running = true;
            }

            if (IsM3Running || !ArchivePage.MustRegM3)
            {
                if (selrirafiles.SelriRaFileReq != null)
                {
                    foreach(string file in Files)
                    {
                        // RetVal holds only the last add's result, and that alone decides whether
                        // OpenDocList runs. An empty list leaves RetVal false and opens nothing,
                        // as does a null SelriRaFileReq.
                        RetVal = selrirafiles.SelriRaFileReq.AddToDocList(file);
                    }
                    if (RetVal == true)
                    {
                        RetVal = selrirafiles.SelriRaFileReq.OpenDocList(FromArchive);
                    }
                }
            }
            else
            {
                string StrMess = App.FindResource("App_MustMIII") as string;
                System.Windows.Forms.MessageBox.Show(StrMess);
                // Returns true even though no file was opened.
                RetVal = true;
            }

            return RetVal;
        }

        //////////////////////////////////////////////////////////////////
        // OPEN FOCUS FILE
        //////////////////////////////////////////////////////////////////	
        public static bool OpenFocusFile(List<string> Files, bool FromArchive)
        {
            // Same flow as OpenMIIFile, but with the process name "focus2000",
            // ArchivePage.MustRegFocus, the _Focus request methods and the App_MustFocus message.
            bool RetVal = false;
            bool IsM3Running = false;
            Process[] PList;
            PList = Process.GetProcessesByName("focus2000");
            if (PList.Length > 0)
            {
                IsM3Running = true;
            }

            if (IsM3Running || !ArchivePage.MustRegFocus)
            {
                if (selrirafiles.SelriRaFileReq != null)
                {
                    foreach (string file in Files)
                    {
                        RetVal = selrirafiles.SelriRaFileReq.AddToDocList_Focus(file);
                    }
                    if (RetVal == true)
                    {
                        RetVal = selrirafiles.SelriRaFileReq.OpenDocList_Focus(FromArchive);
                    }
                }
            }
            else
            {
                string StrMess = App.FindResource("App_MustFocus") as string;
                System.Windows.Forms.MessageBox.Show(StrMess);
                RetVal = true;
            }

            return RetVal;
        }

        public bool ExportEmbroidery(string FilePath)
        {
            // Each export method forwards to the shared request object and returns false when that
            // object is null.
            bool RetVal = false;
            if (selrirafiles.SelriRaFileReq != null)
            {
                RetVal = selrirafiles.SelriRaFileReq.ExportEmbroidery(FilePath);
            }
            return RetVal;
        }

        public bool ExportShapesFile(string FilePath, bool OnlyCXM = false)
        {
            bool RetVal = false;
            if (selrirafiles.SelriRaFileReq != null)
            {
                // OnlyCXM is passed on unchanged.
                RetVal = selrirafiles.SelriRaFileReq.ExportShapesFile(FilePath, OnlyCXM);
            }
            return RetVal;
        }

        public bool ExportEmbMachine(string FilePath)
        {
            bool RetVal = false;
            if (selrirafiles.SelriRaFileReq != null)
            {
                RetVal = selrirafiles.SelriRaFileReq.ExportEmbMachine(FilePath);
            }
            return RetVal;
        }

        public bool ExportLaserMachine(string FilePath)
        {
            // The flag is set for the whole export and cleared before returning on every path.
            ArchivePage._BlckThread = true;
            bool RetVal = false;
            try
            {
            if(selrirafiles.SelriRaFileReq != null)
            {
                int Pos = FilePath.LastIndexOf('.');
                // Reads every character after the last dot; a path with no dot has an empty extension.
                string Extension = (Pos < 0) ? string.Empty : FilePath.Substring(Pos + 1);
                // The check ignores case, so ".fcs" also exports directly with no machine. Any
                // other extension needs GetMachineTypeEnabled to return non-zero; otherwise RetVal
                // stays false.
                if (string.Compare(Extension, "FCS", true) == 0)
                {
                    RetVal = selrirafiles.SelriRaFileReq.ExportLaserMachine(FilePath, null);
                }
                else if (selrirafiles.SelriRaFileReq.GetMachineTypeEnabled() != 0)
                {
                    // The dialog is built from the enabled machine type value and shown modally. A
                    // null Machine_Selected after it closes is treated as a cancel and returns
                    // true without exporting.
                    LaserTypeChoice win = new LaserTypeChoice(selrirafiles.SelriRaFileReq.GetMachineTypeEnabled());
                    win.ShowDialog();
                    if (win.Machine_Selected != null)
                    {
                        RetVal = selrirafiles.SelriRaFileReq.ExportLaserMachine(FilePath, win.Machine_Selected);
                    }
                    else
                    {
                        RetVal = true;
                    }
                }
            }
            }
            finally
            {
                ArchivePage._BlckThread = false;
            }
            return RetVal;
        }


        #endregion Override selrirafiles Methods

        //////////////////////////////////////////////////////////////////
        // CREATE THE THUMBNAIL IMAGE AND COPY IT TO DATABASE IMAGE FOLDER
        //////////////////////////////////////////////////////////////////	
        public bool CreateAndCopyImageInDatabaseImageFolder(ThumbsProperties thumbsProps, string databaseRealRootPath, bool isForcedCreation = false)
        {
            string imageFilePathForDatabaseSource = string.Empty;
            // The created database image path is discarded; only success is returned.
            return CreateAndCopyImageInDatabaseImageFolder(thumbsProps, databaseRealRootPath, out imageFilePathForDatabaseSource, isForcedCreation);
        }

        //////////////////////////////////////////////////////////////////
        // CREATE THE THUMBNAIL IMAGE AND COPY IT TO DATABASE IMAGE FOLDER
        //////////////////////////////////////////////////////////////////	
        public bool CreateAndCopyImageInDatabaseImageFolder(ThumbsProperties thumbsProps, string databaseRealRootPath, out string imageFilePathForDatabaseSource, bool isForcedCreation = false)
        {
            string realImagePathToCopy = string.Empty;
            imageFilePathForDatabaseSource = string.Empty;
            // generate thumbnail before computing new thumbnail image file path
            float fThumbsWidth = thumbsProps.ImageSizePercentage * 96f / 100;
            float fThumbsHeight = thumbsProps.ImageSizePercentage * 90f / 100;
            // Short-circuits: with IsGenericThumbnail set nothing is created and the result is
            // false. The scaled size applies to this image only, and the created path goes to a
            // local variable, so the object's width, height and _ThumbnailImageFilePath stay
            // unchanged.
            bool bOk = !thumbsProps.IsGenericThumbnail && CreateThumbnailImage((int)fThumbsWidth, (int)fThumbsHeight, out realImagePathToCopy, isForcedCreation);
            // copy thumbnail image file to image database folder
            if (bOk)
            {
                string realFilePath = GetRealFilePath();
                // The copy's location is derived from the database root and the real file path.
                // Its final path comes back in the out parameter, which stays empty when creation
                // failed.
                bOk = ThumbnailInfoGenerator.CopyImageToFolderForDatabaseSource(databaseRealRootPath, realImagePathToCopy, realFilePath, out imageFilePathForDatabaseSource);
            }
            return bOk;
        }
    }
}
