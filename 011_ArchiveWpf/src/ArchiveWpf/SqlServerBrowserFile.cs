/*
 * Extends the database file record with thumbnail handling for a browser: it keeps a thumbnail
 * size (96 by 90 by default) and the path of a cached thumbnail image, and turns a record into a
 * displayable BitmapImage. Loading goes through the base class, which reads the file info and
 * builds or reuses the cached thumbnail; this class then keeps the returned path in its own field
 * so GetThumbnailImage can pick it up later. For database sources, thumbnails are also copied into
 * a database image folder so they can be found from the file path alone. Static helpers hand file
 * lists to the shared request object for opening, and the instance export helpers forward to that
 * same object.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using ArchiveWpf.SqlServer;
using UtilityCode;
using EmbroideryRequest;

namespace ArchiveWpf
{
    //classe che può contenere in aggiunta alla classe generata dal database una serie di funzioni per la gestione del browser 
    public class SqlServerBrowserFile : SelriRaFiles
    {
        /// <summary>
        /// Filled through the out parameter of the base CreateThumbnailImage, which leaves it empty
        /// when creation fails; GetThumbnailImage checks it with File.Exists before loading it.
        /// </summary>
        private string _ThumbnailImageFilePath = string.Empty;
        /// <summary>
        /// The 96 by 90 default matches the base dimensions that LoadThumbInfo and
        /// CreateAndCopyImageInDatabaseImageFolder scale by the percentage setting.
        /// </summary>
        private int _ThumbnailImageWidth = 96;
        private int _ThumbnailImageHeight = 90;
        /// <summary>
        /// Set only by LoadThumbInfo for database sources, by comparing the file's directory with
        /// the folder in the thumbnail settings.
        /// </summary>
        private bool _IsInFolderForDatabase;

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

        public SqlServerBrowserFile()
        {
            _IsInFolderForDatabase = false;
        }

        public SqlServerBrowserFile(string databaseRealRootPath, EmbrRequest EmbrReq)
            : base(databaseRealRootPath)
        {
            _IsInFolderForDatabase = false;
        }

        public SqlServerBrowserFile(EmbrRequest EmbrReq)
            : this(string.Empty, EmbrReq)
        {

        }

        public SqlServerBrowserFile(string databaseRealRootPath, int thumbnailImageWidth, int thumbnailImageHeight, EmbrRequest EmbrReq)
            : base(databaseRealRootPath)
        {
            _ThumbnailImageWidth = thumbnailImageWidth;
            _ThumbnailImageHeight = thumbnailImageHeight;
            _IsInFolderForDatabase = false;
        }

        public SqlServerBrowserFile(int thumbnailImageWidth, int thumbnailImageHeight, EmbrRequest EmbrReq)
            : this(string.Empty, thumbnailImageWidth, thumbnailImageHeight, EmbrReq)
        {

        }

        /// <summary>
        /// The base copy brings over the record fields, with LoadedInfo reset to zero and new empty
        /// collections; the thumbnail path, size and folder flag are then copied here.
        /// </summary>
        public SqlServerBrowserFile(SqlServerBrowserFile bf)
            : base((SelriRaFiles)bf)
        {
            _ThumbnailImageFilePath = bf.ThumbnailImageFilePath;
            _ThumbnailImageWidth = bf.ThumbnailImageWidth;
            _ThumbnailImageHeight = bf.ThumbnailImageHeight;
            _IsInFolderForDatabase = bf.IsInFolderForDatabase;
        }

        /// <summary>
        /// A record missing either size or the last write time is marked as updated, and one
        /// already marked stays so; for example SizeX 10 with SizeY null gives IsUpdated true.
        /// </summary>
        public SqlServerBrowserFile(SelriRaFiles selriRaFile)
            : base(selriRaFile)
        {
            _IsInFolderForDatabase = false;
            if (IsUpdated || !SizeX.HasValue || !SizeY.HasValue || !LastWriteTime.HasValue)
                IsUpdated = true;
        }

        /// <summary>
        /// Same as the record constructor above, but with an explicit thumbnail size in place of
        /// the 96 by 90 default.
        /// </summary>
        public SqlServerBrowserFile(SelriRaFiles selriRaFile, int thumbnailImageWidth, int thumbnailImageHeight)
            : base(selriRaFile)
        {
            _IsInFolderForDatabase = false;
            _ThumbnailImageWidth = thumbnailImageWidth;
            _ThumbnailImageHeight = thumbnailImageHeight;
            if (IsUpdated || !SizeX.HasValue || !SizeY.HasValue || !LastWriteTime.HasValue)
                IsUpdated = true;
        }

        /// <summary>
        /// Sets the thumbnail size from the settings, then either points at the database image
        /// folder or loads info and a local thumbnail from the file, depending on the source type.
        /// </summary>
        public bool LoadThumbInfo(ThumbsProperties thumbsProps, string databaseRealRootPath)
        {
            bool isOk = true;
            try
            {

                // The percentage scales both base sizes and the cast truncates: at 150 the
                // thumbnail is 144 by 135; at 33 the products are 31.68 and 29.7, stored as 31 by
                // 29.
                float thumbnailImageRate = (float)(thumbsProps.ImageSizePercentage * 96.0f / 100.0f);
                float thumbnailImageRateExt = (float)(thumbsProps.ImageSizePercentage * 90.0f / 100.0f);
                ThumbnailImageWidth = (int)thumbnailImageRate;
                ThumbnailImageHeight = (int)thumbnailImageRateExt;
                if (thumbsProps.SourceType == SOURCE_TYPE.DATABASE) //Tipo "Database"
                {
                    string realFilePath = GetRealFilePath(); // inizializzo il percorso di ricerca del file del database
                    // The database image is created only when the source file exists and no image
                    // is present there yet.
                    string imageFilePathForDatabase = ThumbnailInfoGenerator.GetImageFilePathForDatabaseSource(databaseRealRootPath, realFilePath);
                    isOk = File.Exists(realFilePath);
                    if (isOk && !File.Exists(imageFilePathForDatabase))
                    {
                        CreateAndCopyImageInDatabaseImageFolder(thumbsProps, databaseRealRootPath);
                    }
                    // The path is stored even when no image could be made, so GetThumbnailImage
                    // later finds no file there and falls back to an icon.
                    ThumbnailImageFilePath = imageFilePathForDatabase;
                    string qualifiedFileDir = Path.GetDirectoryName(realFilePath);
                    // The third argument makes the comparison ignore case, so folder paths
                    // differing only in letter case still match.
                    IsInFolderForDatabase = (String.Compare(thumbsProps.FolderPath, qualifiedFileDir, true) == 0);
                }
                else if (thumbsProps.SourceType == SOURCE_TYPE.FOLDERS) //Tipo "File"
                {
                    // Folder sources read the file info and build a local thumbnail through the
                    // overload below; a generic thumbnail setting skips creation of the image.
                    LoadInfoFromFile(thumbsProps.IsGenericThumbnail);
                }
            }
            catch (Exception)
            {
                // Any exception raised while resolving paths or building the image makes the load
                // report failure.
                isOk = false;
            }

            return isOk;
        }

        // funzioni per la gestione delle informazioni delle risorse sul FILE PRINCIPALE!!!
        // (così come caricate dall'utente selezionando le directory)

        // Aggiorna le info della SelriRaFile interna della classe con quelle nuove per il nuovo percorso di ricerca (SPECIALE per FILE)
        public bool LoadInfoFromFile(bool isGenericThumbnail, bool isForcedThumbnailCreation = false)
        {
            // The base loader without arguments uses the current FilePath and root; it fails for
            // missing files or online-only records, and a thumbnail is built only after it
            // succeeds.
            bool isOk = true;

            // aggiorna in base al nuovo percorso di ricerca
            isOk = LoadInfoFromFile();
            if (isOk)
            {
                isOk = CreateThumbnailImage(isGenericThumbnail, isForcedThumbnailCreation);
            }

            return isOk;
        }

        /// <summary>
        /// With a generic thumbnail nothing is created and success is reported, since
        /// GetThumbnailImage then shows an icon chosen by extension. Otherwise the base method
        /// rebuilds the cached image when it is missing, older than the source file, or forced.
        /// </summary>
        public bool CreateThumbnailImage(bool isGenericThumbnail, bool isForcedThumbnailCreation = false)
        {
            bool isOk = true;
            if (isGenericThumbnail == false)
                isOk = CreateThumbnailImage(_ThumbnailImageWidth, _ThumbnailImageHeight, out _ThumbnailImageFilePath, isForcedThumbnailCreation);

            return isOk;
        }
        public bool LoadInfoFromFile(string realFilePath, bool isGenericThumbnail = false, bool isForcedThumbnailCreation = false)
        {
            // The base overload sets FilePath by cutting as many characters from the front as the
            // database root has, so a root of 6 characters leaves everything after the sixth
            // character as the relative path.
            bool isOk = base.LoadInfoFromFile(realFilePath);

            if (isOk && isGenericThumbnail == false)
                isOk = CreateThumbnailImage(_ThumbnailImageWidth, _ThumbnailImageHeight, out _ThumbnailImageFilePath, isForcedThumbnailCreation);

            return isOk;
        }

        public bool LoadInfoFromFile(int thumbnailImageWidth, int thumbnailImageHeight, bool isForcedThumbnailCreation = false)
        {
            // Stored first because the thumbnail creation in the called overload reads these
            // fields.
            _ThumbnailImageWidth = thumbnailImageWidth;
            _ThumbnailImageHeight = thumbnailImageHeight;

            // Calls the (bool isGenericThumbnail, bool) overload with a non-generic thumbnail.
            return LoadInfoFromFile(false, isForcedThumbnailCreation);
        }

        public bool LoadInfoFromFile(string realFilePath, int thumbnailImageWidth, int thumbnailImageHeight, bool isForcedThumbnailCreation = false)
        {
            // Stored first so the called overload builds the thumbnail at this size.
            _ThumbnailImageWidth = thumbnailImageWidth;
            _ThumbnailImageHeight = thumbnailImageHeight;

            // The thumbnail is not generic, and the forced flag is passed in the forced position.
            return LoadInfoFromFile(realFilePath, false, isForcedThumbnailCreation);
        }

        // GetThumbnailImage -- dato il codice il programma restituisce l'anteprima sotto forma d'immagine in formato (BitmapImage)

        public BitmapImage GetThumbnailImage(bool isGenericThumbnail = false, bool isForcedCreation = false)
        {
            // inizializzo le variabili da sostituire
            BitmapImage thumbnailImage = new BitmapImage();

            //verifico se il file del database esiste nel caso di operazioni Localli!!!
            string realFilePath = GetRealFilePath();

            // Lowercasing lets the cases below match regardless of how the file name is written.
            string fileExt = Path.GetExtension(realFilePath).ToLower();
            // Generic mode never reads a cached image; the icon depends only on the extension,
            // with unlisted extensions getting the unknown file icon.
            if (isGenericThumbnail)
            {
                switch (fileExt)
                {
                    case ".bmp":
                    case ".jpg":
                    case ".jpeg":
                    case ".png":
                    case ".gif":
                    case ".tif":
                    case ".tiff":
                    case ".pcx":
                        thumbnailImage = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericImageFile128.png", UriKind.Absolute));
                        break;

                    case ".pum":
                        thumbnailImage = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericPumDisFile128.png", UriKind.Absolute));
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
                        thumbnailImage = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericEmbroideryFile128.png", UriKind.Absolute));
                        break;

                    case ".fcs":
                        thumbnailImage = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericFocusFile128.png", UriKind.Absolute));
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
                        thumbnailImage = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericShapeFile128.png", UriKind.Absolute));
                        break;

                    default:
                        thumbnailImage = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericUnknownFile128.png", UriKind.Absolute));
                        break;
                }
            } // fine del caso "isGenericThumbnail == true"
            else if (fileExt == ".pcx")
            {
                // A .pcx file gets the generic image icon even when a real thumbnail is requested,
                // so no cached image is read for it.
                thumbnailImage = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericImageFile128.png", UriKind.Absolute));
            }
            else if (File.Exists(_ThumbnailImageFilePath))
            {
                // carico l'anteprima effetiva del file
                thumbnailImage = ThumbnailInfoGenerator.ToBitmapImage(_ThumbnailImageFilePath);
            }
            else
            {
                //verifico se dopo la ricerca l'anteprima non esiste più
                bool isOk = Online_only;
                // An online-only record has no local file to render, so the cloud icon is shown.
                if (isOk)
                {
                    thumbnailImage = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/cloud128.png", UriKind.Absolute));
                }
                else
                {
                    // Without forced creation nothing is built here; with it, creation is forced
                    // even over a current cached image, and the result is loaded only if the file
                    // is actually on disk.
                    isOk = isForcedCreation;
                    if (isOk)
                        isOk = CreateThumbnailImage(_ThumbnailImageWidth, _ThumbnailImageHeight, out _ThumbnailImageFilePath, true);
                    if (isOk)
                        isOk = File.Exists(_ThumbnailImageFilePath);
                    if (isOk)
                        thumbnailImage = ThumbnailInfoGenerator.ToBitmapImage(_ThumbnailImageFilePath);
                    else
                    {
                        // Clearing the path makes later calls skip the cached branch; the fallback
                        // icon separates a source file that exists but has no image from one that
                        // is missing.
                        _ThumbnailImageFilePath = string.Empty;
                        if (File.Exists(realFilePath))
                            thumbnailImage = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/GenericUnknownFile128.png", UriKind.Absolute));
                        else
                            thumbnailImage = new BitmapImage(new Uri("pack://application:,,,/ArchiveWpf;component/Resources/MissingFile128.png", UriKind.Absolute));
                    }
                }
            }
            return thumbnailImage;
        }
        #region FUNZIONI DI AMMINISTRAZIONE DEL FILE PER LA GESTIONE DEI RICAMI
        // Apre un file on-line (MoveIII) con esportazione del file
        public static bool OpenMIIFile(List<string> Files, bool FromArchive)
        {
            bool isOk = false;
            bool flag = false;
            // The editor counts as available when a process named M3 is running, or when
            // ArchivePage does not require registration.
            Process[] pname = Process.GetProcessesByName("M3");
            if (pname.Length > 0)
            {

                flag = true;
            }
            if (flag || !ArchivePage.MustRegM3)
            {
                if (SelriRaFileReq != null)
                {
                    // Each file is added in turn, but isOk keeps only the last add's result; an
                    // empty list leaves it false, so nothing is opened.
                    foreach (string File in Files)
                        isOk = SelriRaFileReq.AddToDocList(File);


                    //freezando l'interfaccia prima dell'effettiva apertura del file
                    if (isOk)
                        isOk = SelriRaFileReq.OpenDocList(FromArchive);
                }
            }
            else
            {
                // The resource message is shown and true is returned, so this case does not count
                // as an opening failure.
                string MustM3m = App.FindResource("App_MustMIII") as string;
                MessageBox.Show(MustM3m);
                isOk = true;
            }
            return isOk;
        }

        public static bool OpenFocusFile(List<string> Files, bool FromArchive)
        {
            bool isOk = false;
            bool flag = false;
            // Same flow as OpenMIIFile, checking for a process named focus2000 and using the Focus
            // document list.
            Process[] pname = Process.GetProcessesByName("focus2000");
            if (pname.Length > 0)
            {
                flag = true;
            }
            if (flag || !ArchivePage.MustRegFocus)
            {
                if (SelriRaFileReq != null)
                {
                    // As above, only the last add decides whether the list is opened.
                    foreach (string File in Files)
                        isOk = SelriRaFileReq.AddToDocList_Focus(File);


                    //freezando l'interfaccia prima dell'effettiva apertura del file
                    if (isOk)
                        isOk = SelriRaFileReq.OpenDocList_Focus(FromArchive);
                }
            }
            else
            {
                string MustFocusm = App.FindResource("App_MustFocus") as string;
                MessageBox.Show(MustFocusm);
                isOk = true;
            }
            return isOk;
        }

        // esporta il file su M3 per mezzo dei metodi "EmbrRequest()" secondo il formato dichiarato per esportarlo sulla macchina
        // FilePath: percorso di archiviazione di destinazione del file
        public bool ExportEmbroidery(string FilePath)
        {
            // Each export forwards to the shared request object and reports false when none has
            // been set.
            bool isOk = false;

            if (SelriRaFileReq != null)
            {
                isOk = SelriRaFileReq.ExportEmbroidery(FilePath);
            }

            return isOk;
        }

        /// <summary>
        /// OnlyCXM is passed on to the request object unchanged.
        /// </summary>
        public bool ExportShapesFile(string FilePath, bool OnlyCXM = false)
        {
            bool isOk = false;

            if (SelriRaFileReq != null)
            {
                isOk = SelriRaFileReq.ExportShapesFile(FilePath, OnlyCXM);
            }

            return isOk;
        }

        public bool ExportEmbMachine(string FilePath)
        {
            bool isOk = false;

            if (SelriRaFileReq != null)
            {
                isOk = SelriRaFileReq.ExportEmbMachine(FilePath);
            }

            return isOk;
        }

        public bool ExportLaserMachine(string FilePath)
        {
            // The flag is set for the whole export, including the modal dialog, and cleared at the
            // end on every return path.
            ArchivePage._BlckThread = true;
            bool isOk = false;
            try
            {
            if (SelriRaFileReq != null)
            {
                // For a path ending in x.FCS, pos is the index of the last dot and ext becomes
                // FCS.
                int pos = FilePath.LastIndexOf('.');
                // Takes every character after the last dot; with no dot the extension is empty.
                string ext = (pos < 0) ? string.Empty : FilePath.Substring(pos + 1);
                // The comparison ignores case, so .fcs matches too, and such files are exported
                // with no machine choice.
                if (String.Compare(ext, "FCS", true) == 0)
                    isOk = SelriRaFileReq.ExportLaserMachine(FilePath, null);
                else
                    if (SelriRaFileReq.GetMachineTypeEnabled() != LaserMachines.none)
                {


                    // Other files need a machine: the dialog offers the enabled types, and when
                    // none is enabled isOk stays false.
                    LaserTypeChoice types = new LaserTypeChoice(SelriRaFileReq.GetMachineTypeEnabled());
                    types.ShowDialog();

                    if (types.Machine_Selected != null)
                    {
                        isOk = SelriRaFileReq.ExportLaserMachine(FilePath, types.Machine_Selected);
                    }
                    else
                    {
                        // Closing the dialog without a choice counts as success with nothing
                        // exported.
                        isOk = true;
                    }
                }
            }

            }
            finally
            {
                ArchivePage._BlckThread = false;
            }
            return isOk;
        }
        #endregion

        // aggiorna il file database contenente tutte le anteprime per evitare che ogni volta debbano essere rigenerate
        // percorso di destinazione : databaseRealRootPath + "\\.thumbsdb\\******.TMB"
        public bool CreateAndCopyImageInDatabaseImageFolder(ThumbsProperties thumbsProps, string databaseRealRootPath, bool isForcedCreation = false)
        {
            // The database image path returned by the overload is discarded here.
            string thumbnailImageFilePath = string.Empty;
            return CreateAndCopyImageInDatabaseImageFolder(thumbsProps, databaseRealRootPath, out thumbnailImageFilePath, isForcedCreation);
        }

        // versione overloaded di :  CreateAndCopyImageInDatabaseImageFolder(ThumbsProperties, string, out string, bool)
        public bool CreateAndCopyImageInDatabaseImageFolder(ThumbsProperties thumbsProps, string databaseRealRootPath, out string imageFilePathForDatabaseSource, bool isForcedCreation = false)
        {

            string thumbnailImageFilePath = string.Empty;

            imageFilePathForDatabaseSource = string.Empty;

            float thumbnailImageRate = (float)(thumbsProps.ImageSizePercentage * 96.0f / 100.0f);
            float thumbnailImageRateExt = (float)(thumbsProps.ImageSizePercentage * 90.0f / 100.0f);
            

            // A generic thumbnail short-circuits to false without building anything; otherwise the
            // thumbnail is made at the scaled size (200 percent gives 192 by 180) and, once built,
            // copied into the database image folder, whose path comes back through the out
            // parameter.
            bool isOk = !thumbsProps.IsGenericThumbnail
                        && CreateThumbnailImage((int)thumbnailImageRate, (int)thumbnailImageRateExt, out thumbnailImageFilePath, isForcedCreation);
            if (isOk)
            {
                string realFilePath = GetRealFilePath();
                isOk = ThumbnailInfoGenerator.CopyImageToFolderForDatabaseSource(databaseRealRootPath, thumbnailImageFilePath, realFilePath, out imageFilePathForDatabaseSource);
            }

            return isOk;
        }
    }
}
