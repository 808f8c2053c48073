/*
 * Reads file metadata and builds cached JPEG thumbnails for raster images and for embroidery or
 * vector design files. LoadInfoFromFile and LoadFieldInfoFromFile fill a record from the file on
 * disk. The name and dates come from the file system, raster sizes from GDI+, and design sizes,
 * counts, feature flags and notes from the injected EmbrRequest reader. CreateThumbnailImage first
 * derives a cache path under the temp folder with GetUniqueThumbImageFilePath. It then either
 * scales and optionally bevels a raster image itself or has the reader render the design to that
 * path. The path, size and style settings are static fields shared by every instance and by the
 * static path helper; only the reader belongs to each instance.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Forms;
using System.Xml;
using Color = System.Drawing.Color;

namespace UtilityCode
{
    /// <summary>
    /// Typical use is to construct with a path and a reader, then call a Load or Create method.
    /// Overloads that take a path or a size replace the shared settings before they work. A null
    /// reader is allowed: every design-specific step checks for it.
    /// </summary>
    public class ThumbnailInfoGenerator
    {
        /// <summary>
        /// Bits of a file record's LoadedInfo: the three file dates together give 7, the same as the
        /// name, date and size bits of ArchiveWpf.MySql.DataType; 8 and 16 are that enum's stitch and colour bits.
        /// </summary>
        [Flags]
        public enum INFO_FILES_ITEM_MASK
        {
            CREATION_TIME = 1,
            LAST_WRITE_TIME = 2,
            LAST_ACCESS_TIME = 4,
            STITCHES_COUNT = 8,
            COLORS_COUNT = 16
        }

        /// <summary>
        /// Reader for design formats. It is checked for null before each use, so without it only
        /// names, dates, raster sizes and the FCS XML size are filled, and design thumbnails are
        /// not rendered.
        /// </summary>
        EmbroideryRequest.EmbrRequest _EmbReq;
        /// <summary>
        /// Static, like the four fields below, so there is one value for all instances.
        /// Constructing another generator, calling any path-taking overload or calling
        /// GetUniqueThumbImageFilePath changes the path every other instance works on.
        /// </summary>
        private static string _FilePath = string.Empty;
        /// <summary>
        /// The 96 x 90 default holds until a constructor, SetParams or a sizing overload replaces
        /// it. The value is the target box for raster scaling and is passed to the design reader as
        /// short.
        /// </summary>
        private static int _ThumbnailImageWidth = 96;
        private static int _ThumbnailImageHeight = 90;
        /// <summary>
        /// When true, raster thumbnails fill the target box exactly, ignoring the aspect ratio, and
        /// the cache file name gets "_S".
        /// </summary>
        private static bool _IsStretchedThumbnailImage=false;
        /// <summary>
        /// When true, ExtractIcon paints translucent border gradients onto raster thumbnails, and
        /// the cache file name gets "_B".
        /// </summary>
        private static bool _IsBeveledThumbnailImage = false;

        /// <summary>
        /// Stores every setting; because the settings are static, this also resets them for any
        /// generator already in use.
        /// </summary>
        public ThumbnailInfoGenerator(string filePath,int thumbnailImageWidth,int thumbnailImageHeight,EmbroideryRequest.EmbrRequest EmbReq,bool isStretchedThumbnailImage,bool isBeveledThumbnailImage)
        {
            _FilePath = filePath;
            _ThumbnailImageWidth = thumbnailImageWidth;
            _ThumbnailImageHeight = thumbnailImageHeight;
            _EmbReq = EmbReq;
            _IsStretchedThumbnailImage = isStretchedThumbnailImage;
            _IsBeveledThumbnailImage = isBeveledThumbnailImage; 
        }

        /// <summary>
        /// Both style flags start off.
        /// </summary>
        public ThumbnailInfoGenerator(string filePath, int thumbnailImageWidth, int thumbnailImageHeight, EmbroideryRequest.EmbrRequest EmbReq) :
            this(filePath,thumbnailImageWidth,thumbnailImageHeight,EmbReq,false,false)
        { 
        }

        /// <summary>
        /// Uses the 96 x 90 default box with both style flags off.
        /// </summary>
        public ThumbnailInfoGenerator(string filePath, EmbroideryRequest.EmbrRequest EmbReq) :
            this(filePath,96,90,EmbReq,false,false)
        { 
        }

        /// <summary>
        /// Changes size and style for later thumbnails without touching the path or the reader; the
        /// change is seen by all instances.
        /// </summary>
        public void SetParams(int thumbnailImageWidth, int thumbnailImageHeight, bool isStretchedThumbnailImage, bool isBeveledThumbnailImage)
        {
            _ThumbnailImageWidth = thumbnailImageWidth;
            _ThumbnailImageHeight = thumbnailImageHeight;
            _IsStretchedThumbnailImage = isStretchedThumbnailImage;
            _IsBeveledThumbnailImage = isBeveledThumbnailImage;
        }

        /// <summary>
        /// Loads an image file into a WPF BitmapImage. It returns null if the path is not a valid
        /// absolute URI or the image cannot be read or decoded during EndInit.
        /// </summary>
        public static BitmapImage ToBitmapImage(String imgFilePath)
        {
            BitmapImage bmp = new BitmapImage();
            try
            {
                bmp.BeginInit();
                // Bypassing both the request cache and the image cache makes a thumbnail rewritten
                // at the same path load again, instead of an earlier copy being served. OnLoad
                // reads the whole file at EndInit, so the file is not held open afterwards and can
                // be overwritten.
                bmp.UriCachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.BypassCache);
                bmp.CacheOption = BitmapCacheOption.OnLoad;
                bmp.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
                bmp.UriSource = new Uri(imgFilePath);
                bmp.EndInit();
            }
            catch (Exception ex)
            {
                bmp = null;
            }
            return bmp;
        }

        /// <summary>
        /// Wraps a BitmapImage in a TransformedBitmap scaled uniformly to fit newImageWidth by
        /// maxImageHeight. It works in the bitmap's Width and Height, which are device-independent
        /// units. It returns null if anything throws, for example with a null source.
        /// </summary>
        public static TransformedBitmap LoadResizedBitmapImage(BitmapImage sourceBitmapImage, double newImageWidth, double maxImageHeight, bool onlyResizeIfWider)
        {
            TransformedBitmap tmb = new TransformedBitmap();
            try
            {
                // make sure we only shrink the image
                if (onlyResizeIfWider && sourceBitmapImage.Width <= newImageWidth)
                {
                    // A source no wider than the target keeps its own width, so with
                    // onlyResizeIfWider set a 50-wide image is not enlarged to 96. It can still
                    // shrink if its height exceeds the limit.
                    newImageWidth = sourceBitmapImage.Width;
                }

                // calculate aspect ratio
                double newHeight = sourceBitmapImage.Height * newImageWidth / sourceBitmapImage.Width;
                // The height limit wins when the width-fitted height is too tall. A 300 x 400
                // source into 96 x 90 first gives a height of 128, so the width becomes 300*90/400
                // = 67.5 and the height 90, a scale of 0.225. A 400 x 300 source gives 72, under
                // 90, and scales by 0.24.
                if (newHeight > maxImageHeight)
                {
                    // calculate aspect ratio
                    newImageWidth = sourceBitmapImage.Width * maxImageHeight / sourceBitmapImage.Height;
                    newHeight = maxImageHeight;
                }

                // new size 
                double scaleWidth = newImageWidth / sourceBitmapImage.Width;
                double scaleHeight = newHeight / sourceBitmapImage.Height;

                tmb.BeginInit();
                tmb.Source = sourceBitmapImage;
                ScaleTransform sct = new ScaleTransform(scaleWidth, scaleHeight);
                tmb.Transform = sct;
                tmb.EndInit();
            }
            catch (Exception ex)
            {
                tmb = null;
            }
            return tmb;
        }

        /// <summary>
        /// Fills a SqlServer record from the file at the shared path. It returns false if the file
        /// is missing, leaving the record untouched, or if a raster image cannot be opened. Design
        /// files return true even when every reader call fails.
        /// </summary>
        public bool LoadInfoFromFile(ref ArchiveWpf.SqlServer.SelriRaFiles selriRaFile)
        {
            bool loaded = File.Exists(_FilePath);
            if (loaded)
            {
                selriRaFile.FileName = Path.GetFileName(_FilePath);

                FileInfo fi = new FileInfo(_FilePath);
                // Name starts empty and is replaced only by the reader's real name for formats
                // that reach the property block, so raster and other files keep an empty Name.
                selriRaFile.Name = String.Empty;

                // Each date is read in its own try, so one failing property nulls only that date
                // and the rest still load.
                try
                {
                    selriRaFile.CreationTime =  fi.CreationTime;
                }
                catch (Exception ex)
                {
                    selriRaFile.CreationTime = null;
                }
                try
                {
                    selriRaFile.LastAccessTime = fi.LastAccessTime;
                }
                catch (Exception ex)
                {
                    selriRaFile.LastAccessTime = null;
                }
                try
                {
                    selriRaFile.LastWriteTime = fi.LastWriteTime;
                }
                catch (Exception ex)
                {
                    selriRaFile.LastWriteTime = null;
                }

                bool found;
                bool readerOk = true;
                // Lower-casing makes ".DST" and ".dst" take the same case; extensions in no case
                // get only file name, Name and dates.
                string extension = Path.GetExtension(_FilePath).ToLower();
                switch (extension)
                {
                    case ".bmp":
                    case ".jpg":
                    case ".jpeg":
                    case ".png":
                    case ".gif":
                    case ".tif":
                    case ".tiff":
                        try
                        {
                            // GDI+ reports the size in pixels. An unreadable or non-image file
                            // throws and marks the load failed, though the file name and dates set
                            // above stay in the record.
                            Bitmap bmp = new Bitmap(_FilePath);
                            selriRaFile.SizeX = bmp.Width;
                            selriRaFile.SizeY = bmp.Height;
                        }
                        catch (Exception ex1)
                        {
                            loaded = false;
                        }
                        break;
                    // .pcx files get a size of 0 x 0 without being decoded.
                    case ".pcx":
                        try
                        {
                            selriRaFile.SizeX = 0;
                            selriRaFile.SizeY = 0;
                        }
                        catch (Exception ex1)
                        {
                            loaded = false;
                        }
                        break;
                    case ".lmu":
                    case ".pmu":
                    case ".cxm":
                    case ".lam":
                    case ".pum":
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
                    case ".fcs":
                    case ".plt":
                    case ".dxf":
                    case ".dwg":
                    case ".ai":
                    case ".eps":
                    case ".wmf":
                    case ".emf":
                    case ".tgl":
                    case ".cu7":
                        found = false;
                        // .fcs files are XML, so their size is read directly first. found then
                        // enters GetDimensions by reference, and whenever found is true after that
                        // call the reader's size replaces the XML one.
                        if (extension == ".fcs")
                        {
                            float dx = 0;
                            float dy = 0;
                            found = ReadFcsDim(_FilePath, ref dx, ref dy);
                            if (found)
                            {
                                selriRaFile.SizeX = dx;
                                selriRaFile.SizeY = dy;
                            }
                        }
                        if (_EmbReq != null)
                        {
                            SizeF sizef = new SizeF();
                            // readerOk is whether the reader call itself worked and found whether
                            // dimensions were found; the name and property block below runs only
                            // when readerOk is true.
                            readerOk = _EmbReq.GetDimensions(_FilePath, ref found, ref sizef);
                            // The .cxm fallback call is tried only when the first call worked but
                            // found no size.
                            if (readerOk && !found && extension == ".cxm") 
                            {
                                // if .cxm is alone, we try with ".bin" file
                                readerOk = _EmbReq.GetDimensionsCXM(_FilePath, true, ref found, ref sizef);
                            }
                                    
                            if (found)
                            {
                                selriRaFile.SizeX = sizef.Width;
                                selriRaFile.SizeY = sizef.Height;
                            }
                        }
                        // Without a working reader call the record gets no name and no
                        // EmbroideryProperties, yet loaded stays true.
                        if (readerOk && _EmbReq != null)
                        {
                            // .fcs, .cu7, .tgl, .plt, .dxf, .ai, .eps, .wmf and .emf are excluded
                            // here and get size only. The other design formats in the case list,
                            // .dwg among them, go on to the name and property reads.
                            if (extension != ".fcs" && extension != ".cu7"
                                            && extension != ".tgl"
                                            && extension != ".tgl"
                                            && extension != ".plt"
                                            && extension != ".dxf"
                                            && extension != ".ai"
                                            && extension != ".eps"
                                            && extension != ".wmf"
                                            && extension != ".emf"
                                )
                            {
                                string realName = String.Empty;
                                // Unlike the other reader calls, this one takes the value before
                                // the flag.
                                _EmbReq.GetRealName(_FilePath, ref realName, ref found);
                                if (found)
                                {
                                    selriRaFile.Name = realName;
                                }

                                // A new properties object is built each time, so a full reload
                                // drops earlier property values, and any value whose read fails
                                // keeps the type's default.
                                ArchiveWpf.SqlServer.EmbroideryProperties ep = new ArchiveWpf.SqlServer.EmbroideryProperties();

                                // FileID is narrowed to int for the properties' ID, taking
                                // whatever ID the record holds at this point.
                                ep.EmbroideryID = (int)selriRaFile.FileID;

                                long stitchCount = 0;
                                // found is reused as the success flag of each reader call, so each
                                // value is stored only when its own call succeeded.
                                _EmbReq.GetStitchCount(_FilePath, ref found, ref stitchCount);
                                if (found)
                                {
                                    // The long count is narrowed to int; in the default unchecked
                                    // context a count above int.MaxValue would wrap.
                                    ep.StitchCount = (int)stitchCount;
                                }

                                short colorCount = 0;
                                _EmbReq.GetColorCount(_FilePath, ref found, ref colorCount);
                                if (found)
                                {
                                    ep.ColorCount = colorCount;
                                }

                                // use is shared by the five feature reads and is not reset between
                                // them. Each flag is only ever set to true here, so a false or
                                // not-found answer leaves the property at its default.
                                bool use = false;
                                _EmbReq.GetUseApplique(_FilePath, ref found, ref use);
                                if (found)
                                {
                                    if (use)
                                    {
                                        ep.HasAppliques = true;
                                    }
                                }

                                _EmbReq.GetUseKordel(_FilePath, ref found, ref use);
                                if (found)
                                {
                                    if (use)
                                    {
                                        ep.HasKordel = true;
                                    }
                                }

                                _EmbReq.GetUsePaillettes(_FilePath, ref found, ref use);
                                if (found)
                                {
                                    if (use)
                                    {
                                        ep.HasPaillettes = true;
                                    }
                                }
                                
                                _EmbReq.GetUseBorers(_FilePath, ref found, ref use);
                                if (found)
                                {
                                    if (use)
                                    {
                                        ep.HasBorers = true;
                                    }
                                }

                                _EmbReq.GetUseChenille(_FilePath, ref found, ref use);
                                if (found)
                                {
                                    if (use)
                                    {
                                        ep.HasChenille = true;
                                    }
                                }

                                string strNote = String.Empty;
                                _EmbReq.GetNote(_FilePath, ref found, ref strNote);
                                if (found)
                                {
                                    ep.Notes = strNote;
                                }

                                // The assembled properties replace whatever the record held
                                // before.
                                selriRaFile.EmbroideryProperties = ep;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            return loaded;
        }

        /// <summary>
        /// Replaces the shared path, so later calls on any instance also use this file.
        /// </summary>
        public bool LoadInfoFromFile(string filePath, ref ArchiveWpf.SqlServer.SelriRaFiles selriRaFile)
        {
            _FilePath = filePath;
            return LoadInfoFromFile(ref selriRaFile);
        }

        /// <summary>
        /// Loads one field chosen by a case-sensitive name. Returns false only for a missing file,
        /// or for an unreadable raster image when Size is asked for. An unknown name does nothing
        /// for raster files. For property-capable design files it still stores a properties object
        /// with only its ID refreshed.
        /// </summary>
        public bool LoadFieldInfoFromFile(string fieldName, ref ArchiveWpf.SqlServer.SelriRaFiles selriRaFile)
        {
            bool loaded = File.Exists(_FilePath);
            if (loaded)
            {
                // File-system fields are handled before the extension switch, so FileName and the
                // three dates work for any file type.
                if (fieldName == "FileName")
                {
                    selriRaFile.FileName = Path.GetFileName(_FilePath);
                }
                else if (fieldName == "CreationTime")
                {
                    try
                    {
                        // Each date request builds its own FileInfo and nulls only its own field
                        // on failure.
                        FileInfo fi = new FileInfo(_FilePath);
                        selriRaFile.CreationTime = fi.CreationTime;
                    }
                    catch (Exception ex)
                    {
                        selriRaFile.CreationTime = null;
                    }
                }
                else if (fieldName == "LastAccessTime")
                {
                    try
                    {
                        FileInfo fi = new FileInfo(_FilePath);
                        selriRaFile.LastAccessTime = fi.LastAccessTime;
                    }
                    catch (Exception ex)
                    {
                        selriRaFile.LastAccessTime = null;
                    }

                }
                else if (fieldName == "LastWriteTime")
                {
                    try
                    {
                        FileInfo fi = new FileInfo(_FilePath);
                        selriRaFile.LastWriteTime = fi.LastWriteTime;
                    }
                    catch (Exception ex)
                    {
                        selriRaFile.LastWriteTime = null;
                    }
                }
                else
                {
                    bool found;
                    // Every other field name dispatches on the extension: Size in every listed
                    // branch, Name and the property fields only for design formats.
                    string extension = Path.GetExtension(_FilePath).ToLower();
                    switch (extension)
                    {
                        case ".bmp":
                        case ".jpg":
                        case ".jpeg":
                        case ".png":
                        case ".gif":
                        case ".tif":
                        case ".tiff":
                            if (fieldName == "Size")
                            {
                                try
                                {
                                    Bitmap bmp = new Bitmap(_FilePath);
                                    selriRaFile.SizeX = bmp.Width;
                                    selriRaFile.SizeY = bmp.Height;
                                }
                                catch (Exception ex1)
                                {
                                    loaded = false;
                                }
                            }
                            break;
                        case ".pcx":
                            // .pcx has no decoded size, so Size writes 0 x 0.
                            if (fieldName == "Size")
                            {
                                try
                                {
                                    selriRaFile.SizeX = 0;
                                    selriRaFile.SizeY = 0;
                                }
                                catch (Exception ex1)
                                {
                                    loaded = false;
                                }
                            }
                            break;
                        case ".lmu":
                        case ".pmu":
                        case ".cxm":
                        case ".lam":
                        case ".pum":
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
                        case ".fcs":
                        case ".plt":
                        case ".dxf":
                        case ".dwg":
                        case ".ai":
                        case ".eps":
                        case ".wmf":
                        case ".emf":
                        case ".tgl":
                        case ".cu7":
                            // found starts false for every field, so a Name or property request
                            // never sees a stale size result.
                            found = false;
                            if (fieldName == "Size")
                            {
                                if (extension == ".fcs")
                                {
                                    float dx = 0;
                                    float dy = 0;
                                    // As in the full load, an .fcs size from the XML can be
                                    // replaced by the reader's size below.
                                    found = ReadFcsDim(_FilePath, ref dx, ref dy);
                                    if (found)
                                    {
                                        selriRaFile.SizeX = dx;
                                        selriRaFile.SizeY = dy;
                                    }
                                }
                                if (_EmbReq != null)
                                {
                                    SizeF sizef = new SizeF();
                                    // Here the reader result only guards the .cxm retry. Unlike
                                    // the full load, the block below runs whether this call worked
                                    // or not.
                                    bool readerOk = _EmbReq.GetDimensions(_FilePath, ref found, ref sizef);
                                    if (readerOk && !found && extension == ".cxm")
                                    {
                                        // if .cxm is alone, we try with ".bin" file
                                        readerOk = _EmbReq.GetDimensionsCXM(_FilePath, true, ref found, ref sizef);
                                    }
                                    if (found)
                                    {
                                        selriRaFile.SizeX = sizef.Width;
                                        selriRaFile.SizeY = sizef.Height;
                                    }
                                }
                            }

                            // Name and the property fields use the same exclusion list as the full
                            // load. A Size request also reaches this block and, matching neither
                            // Name nor a property name, takes the properties branch.
                            if(_EmbReq!=null)
                            {
                                if (extension != ".fcs" && extension != ".cu7"
                                            && extension != ".tgl"
                                            && extension != ".tgl"
                                            && extension != ".plt"
                                            && extension != ".dxf"
                                            && extension != ".ai"
                                            && extension != ".eps"
                                            && extension != ".wmf"
                                            && extension != ".emf"
                                    )
                                {
                                    if (fieldName == "Name")
                                    {
                                        String realName = String.Empty;
                                        // Name is overwritten only when the reader finds one;
                                        // otherwise the record's current Name stays, whereas the
                                        // full load clears it first.
                                        _EmbReq.GetRealName(_FilePath, ref realName, ref found);
                                        if (found)
                                        {
                                            selriRaFile.Name = realName;
                                        }
                                    }
                                    else
                                    {

                                        // The record's existing properties object is reused when
                                        // present, so loading one field keeps the others.
                                        ArchiveWpf.SqlServer.EmbroideryProperties ep = selriRaFile.EmbroideryProperties ?? new ArchiveWpf.SqlServer.EmbroideryProperties();
                                        // The ID is rewritten on every call, even when only one
                                        // field is requested.
                                        ep.EmbroideryID = (int)selriRaFile.FileID;

                                        if (fieldName == "StitchCount")
                                        {
                                            long stitchCount = 0;
                                            _EmbReq.GetStitchCount(_FilePath, ref found, ref stitchCount);
                                            if (found)
                                            {
                                                ep.StitchCount = (int)stitchCount;
                                            }
                                        }
                                        else if (fieldName == "ColorCount")
                                        {
                                            short colorCount = 0;
                                            _EmbReq.GetColorCount(_FilePath, ref found, ref colorCount);
                                            if (found)
                                            {
                                                ep.ColorCount = colorCount;
                                            }
                                        }
                                        else if (fieldName == "HasApplique")
                                        {
                                            bool use = false;
                                            _EmbReq.GetUseApplique(_FilePath, ref found, ref use);
                                            if (found)
                                            {
                                                // A flag is set to true when found but never back to
                                                // false, so a reused properties object keeps an
                                                // earlier true.
                                                if (use)
                                                {
                                                    ep.HasAppliques = true;
                                                }
                                            }
                                        }
                                        else if (fieldName == "HasKordel")
                                        {
                                            bool use = false;
                                            _EmbReq.GetUseKordel(_FilePath, ref found, ref use);
                                            if (found)
                                            {
                                                if (use)
                                                {
                                                    ep.HasKordel = true;
                                                }
                                            }
                                        }
                                        else if (fieldName == "HasPaillettes")
                                        {
                                            bool use = false;
                                            _EmbReq.GetUsePaillettes(_FilePath, ref found, ref use);
                                            if (found)
                                            {
                                                if (use)
                                                {
                                                    ep.HasPaillettes = true;
                                                }
                                            }
                                        }
                                        else if (fieldName == "HasBorers")
                                        {
                                            bool use = false;
                                            _EmbReq.GetUseBorers(_FilePath, ref found, ref use);
                                            if (found)
                                            {
                                                if (use)
                                                {
                                                    ep.HasBorers = true;
                                                }
                                            }
                                        }
                                        else if (fieldName == "HasChenille")
                                        {
                                            bool use = false;
                                            _EmbReq.GetUseChenille(_FilePath, ref found, ref use);
                                            if (found)
                                            {
                                                if (use)
                                                {
                                                    ep.HasChenille = true;
                                                }
                                            }
                                        }
                                        else if (fieldName == "Notes")
                                        {
                                            string strNote = String.Empty;
                                            _EmbReq.GetNote(_FilePath, ref found, ref strNote);
                                            if (found)
                                            {
                                                ep.Notes = strNote;
                                            }
                                        }
                                        // Assigning back is a no-op for a reused object and
                                        // attaches a newly created one.
                                        selriRaFile.EmbroideryProperties = ep;

                                    }
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            return loaded;
        }

        /// <summary>
        /// Replaces the shared path first, then loads the one field.
        /// </summary>
        public bool LoadFieldInfoFromFile(string filePath, string fieldName, ref ArchiveWpf.SqlServer.SelriRaFiles selriRaFile)
        {
            _FilePath = filePath;
            return LoadFieldInfoFromFile(fieldName, ref selriRaFile);
        }

        /// <summary>
        /// Fills a MySql record the same way as the SqlServer full load, with three differences.
        /// Name is the file name with its extension. The reader's real name is never read.
        /// GetDimensions results are ignored, so the property block runs whenever a reader is
        /// present.
        /// </summary>
        public bool LoadInfoFromFile(ref ArchiveWpf.MySql.selrirafiles selriRaFile)
        {
            bool loaded = File.Exists(_FilePath);
            if (loaded)
            {
                selriRaFile.FileName = Path.GetFileName(_FilePath);

                FileInfo fi = new FileInfo(_FilePath);
                try
                {
                    // FileInfo.Name gives the same text as Path.GetFileName, which the fallback
                    // uses.
                    selriRaFile.Name = fi.Name;
                }
                catch(Exception ex)
                {
                    selriRaFile.Name = Path.GetFileName(_FilePath);
                }

                try
                {
                    selriRaFile.CreationTime = fi.CreationTime;
                }
                catch (Exception ex)
                {
                    selriRaFile.CreationTime = null;
                }
                try
                {
                    selriRaFile.LastAccessTime = fi.LastAccessTime;
                }
                catch (Exception ex)
                {
                    selriRaFile.LastAccessTime = null;
                }
                try
                {
                    selriRaFile.LastWriteTime = fi.LastWriteTime;
                }
                catch (Exception ex)
                {
                    selriRaFile.LastWriteTime = null;
                }

                bool found;
                string extension = Path.GetExtension(_FilePath).ToLower();
                switch (extension)
                {
                    case ".bmp":
                    case ".jpg":
                    case ".jpeg":
                    case ".png":
                    case ".gif":
                    case ".tif":
                    case ".tiff":
                        try
                        {
                            // As in the SqlServer load, the file name, Name and dates stay set
                            // even when this fails.
                            Bitmap bmp = new Bitmap(_FilePath);
                            selriRaFile.SizeX = bmp.Width;
                            selriRaFile.SizeY = bmp.Height;
                        }
                        catch (Exception ex1)
                        {
                            loaded = false;
                        }
                        break;
                    case ".pcx":
                        try
                        {
                            selriRaFile.SizeX = 0;
                            selriRaFile.SizeY = 0;
                        }
                        catch (Exception ex1)
                        {
                            loaded = false;
                        }
                        break;
                    case ".lmu":
                    case ".pmu":
                    case ".cxm":
                    case ".lam":
                    case ".pum":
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
                    case ".fcs":
                    case ".plt":
                    case ".dxf":
                    case ".dwg":
                    case ".ai":
                    case ".eps":
                    case ".wmf":
                    case ".emf":
                    case ".tgl":
                    case ".cu7":
                        found = false;
                        if (extension == ".fcs")
                        {
                            float dx = 0;
                            float dy = 0;
                            found = ReadFcsDim(_FilePath, ref dx, ref dy);
                            if (found)
                            {
                                selriRaFile.SizeX = dx;
                                selriRaFile.SizeY = dy;
                            }
                        }
                        if (_EmbReq != null)
                        {
                            SizeF sizef = new SizeF();
                            // The return value is discarded; the .cxm retry depends only on found.
                            _EmbReq.GetDimensions(_FilePath, ref found, ref sizef);
                            if (!found && extension == ".cxm")
                            {
                                // if .cxm is alone, we try with ".bin" file
                                _EmbReq.GetDimensionsCXM(_FilePath, true, ref found, ref sizef);
                            }
                            if (found)
                            {
                                selriRaFile.SizeX = sizef.Width;
                                selriRaFile.SizeY = sizef.Height;
                            }
                        }
                        if (_EmbReq != null)
                        {
                            if (extension != ".fcs" && extension != ".cu7"
                                            && extension != ".tgl"
                                            && extension != ".tgl"
                                            && extension != ".plt"
                                            && extension != ".dxf"
                                            && extension != ".ai"
                                            && extension != ".eps"
                                            && extension != ".wmf"
                                            && extension != ".emf"
                                )
                            {
                                ArchiveWpf.MySql.embroideryproperties ep = new ArchiveWpf.MySql.embroideryproperties();
                                // FileID is assigned without a cast here.
                                ep.EmbroideryID = selriRaFile.FileID;

                                long stitchCount = 0;
                                _EmbReq.GetStitchCount(_FilePath, ref found, ref stitchCount);
                                if (found)
                                {
                                    ep.StitchCount = (int)stitchCount;
                                }

                                short colorCount = 0;
                                _EmbReq.GetColorCount(_FilePath, ref found, ref colorCount);
                                if (found)
                                {
                                    ep.ColorCount = colorCount;
                                }

                                bool use = false;
                                _EmbReq.GetUseApplique(_FilePath, ref found, ref use);
                                if (found)
                                {
                                    if (use)
                                    {
                                        ep.HasAppliques = true;
                                    }
                                }

                                _EmbReq.GetUseKordel(_FilePath, ref found, ref use);
                                if (found)
                                {
                                    if (use)
                                    {
                                        ep.HasKordel = true;
                                    }
                                }

                                _EmbReq.GetUsePaillettes(_FilePath, ref found, ref use);
                                if (found)
                                {
                                    if (use)
                                    {
                                        ep.HasPaillettes = true;
                                    }
                                }

                                _EmbReq.GetUseBorers(_FilePath, ref found, ref use);
                                if (found)
                                {
                                    if (use)
                                    {
                                        ep.HasBorers = true;
                                    }
                                }

                                _EmbReq.GetUseChenille(_FilePath, ref found, ref use);
                                if (found)
                                {
                                    if (use)
                                    {
                                        ep.HasChenille = true;
                                    }
                                }

                                string strNote = String.Empty;
                                _EmbReq.GetNote(_FilePath, ref found, ref strNote);
                                if (found)
                                {
                                    ep.Notes = strNote;
                                }

                                // Stored in the lower-case embroideryproperties member of the
                                // MySql record.
                                selriRaFile.embroideryproperties = ep;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            return loaded;
        }

        public bool LoadInfoFromFile(string filePath, ref ArchiveWpf.MySql.selrirafiles selriRaFile)
        {
            _FilePath = filePath;
            return LoadInfoFromFile(ref selriRaFile);
        }

        /// <summary>
        /// Writes a JPEG thumbnail of the shared file to its cache path and returns that path
        /// through the out parameter. TrueView and Background are passed only to the design reader;
        /// raster images ignore them.
        /// </summary>
        public bool CreateThumbnailImage(bool TrueView, bool Background, out string thumbnailImageFilePath)
        {
            // created is cleared by any failing step. Computing the cache path also rewrites the
            // shared fields with their own values and creates the cache folder, so the folder can
            // exist even when no thumbnail is written.
            bool created = true;
            // The cache path is built with the current stretched and beveled flags, so each
            // style variant gets its own file name.
            thumbnailImageFilePath = GetUniqueThumbImageFilePath(_FilePath,_ThumbnailImageWidth,_ThumbnailImageHeight, _IsStretchedThumbnailImage, _IsBeveledThumbnailImage);
            
            // Raster types are scaled here with GDI+. Design, vector, .pcx, .bkg and .stf files
            // are rendered by the reader straight into the cache path.
            string extension = Path.GetExtension(_FilePath).ToLower();
            Bitmap bmp;
            switch (extension)
            {
                case ".bmp":
                case ".jpg":
                case ".jpeg":
                case ".png":
                case ".gif":
                case ".tif":
                case ".tiff":
                    try
                    {
                    // ExtractIcon throws on an undecodable image, and the catch turns that into a
                    // false result.
                    bmp = ExtractIcon();
                    created = bmp != null;
                    if (created)
                    {
                        created = SaveThumbnailImage(bmp, thumbnailImageFilePath);
                    }
                    }
                    catch (Exception ex)
                    {
                        created = false;
                    }
                    break;
                case ".pcx":
                case ".fcs":
                case ".lmu":
                case ".pmu":
                case ".cxm":
                case ".lam":
                case ".pum":
                case ".u01":
                case ".dst":
                case ".tap":
                case ".exp":
                case ".ksm":
                case ".dsb":
                case ".dsz":
                case ".10o":
                case ".plt":
                case ".dxf":
                case ".dwg":
                case ".ai":
                case ".eps":
                case ".tbf":
                case ".m3":
                case ".wmf":
                case ".emf":
                case ".tgl":
                case ".cu7":
                case ".bkg":
                case ".stf":
                    if (_EmbReq != null)
                    {
                        // These six formats go through BuildJPGIcon, which gets a fixed 100
                        // argument and the Background flag. The others go through
                        // BuildIcon_OtherFormat, which gets no Background.
                        if (extension == ".fcs" 
                            || extension == ".lmu" 
                            || extension == ".pmu"
                            || extension == ".cxm"
                            || extension == ".bkg"
                            || extension == ".stf"
                            )
                        {
                            // Casting to short wraps sizes above 32767: 40000 becomes 40000 -
                            // 65536 = -25536.
                            created = _EmbReq.BuildJPGIcon((short)_ThumbnailImageWidth, (short)_ThumbnailImageHeight, (short)100, TrueView, _FilePath, thumbnailImageFilePath, Background);
                        }
                        else
                        {
                            created = _EmbReq.BuildIcon_OtherFormat((short)_ThumbnailImageWidth, (short)_ThumbnailImageHeight, TrueView, _FilePath, thumbnailImageFilePath);
                        }

                        // A failure shows a message box only when the reader's ShowDebugMessage is
                        // on; otherwise it is silent.
                        if (!created)
                            if (_EmbReq.ShowDebugMessage)
                                MessageBox.Show("Error " + _FilePath);
                    }
                    break;
                default:
                    break;
            }
            // Callers can rely on an empty path whenever the result is false.
            if (!created)
            {
                thumbnailImageFilePath = String.Empty;
            }
            return created;
        }

        /// <summary>
        /// Replaces the shared path and renders with TrueView and Background off, using the size
        /// and style currently shared.
        /// </summary>
        public bool CreateThumbnailImage(string filePath, out string thumbnailImageFilePath)
        {
            _FilePath = filePath;
            return CreateThumbnailImage(false, false, out thumbnailImageFilePath);
        }

        /// <summary>
        /// Replaces every shared setting, with the style flags off when omitted, then renders with
        /// TrueView and Background off.
        /// </summary>
        public bool CreateThumbnailImage(string filePath, int thumbnailImageWidth, int thumbnailImageHeight, out string thumbnailImageFilePath, bool isStretchedThumbnailImage = false, bool isBeveledThumbnailImage = false)
        {
            _FilePath = filePath;
            _ThumbnailImageWidth = thumbnailImageWidth;
            _ThumbnailImageHeight = thumbnailImageHeight;
            _IsStretchedThumbnailImage = isStretchedThumbnailImage;
            _IsBeveledThumbnailImage = isBeveledThumbnailImage; 
            return CreateThumbnailImage(false, false, out thumbnailImageFilePath);
        }

        /// <summary>
        /// Like the overload above but keeps the shared path.
        /// </summary>
        public bool CreateThumbnailImage(int thumbnailImageWidth, int thumbnailImageHeight, out string thumbnailImageFilePath, bool isStretchedThumbnailImage = false, bool isBeveledThumbnailImage = false)
        {
            _ThumbnailImageWidth = thumbnailImageWidth;
            _ThumbnailImageHeight = thumbnailImageHeight;
            _IsStretchedThumbnailImage = isStretchedThumbnailImage;
            _IsBeveledThumbnailImage = isBeveledThumbnailImage; 
            return CreateThumbnailImage(false, false, out thumbnailImageFilePath);
        }

        /// <summary>
        /// Builds the cache path for one thumbnail variant and creates its folder. For example,
        /// C:\Designs\rose.dst at 96 x 90, stretched, gives the temp path followed by
        /// _thumbnails\Local_C\Designs\Thumb_rose.dst_96x90_S.jpg. A UNC source in \\server\share
        /// maps to the folder Network_server\share.
        /// </summary>
        public static string GetUniqueThumbImageFilePath(string filePath, int thumbnailImageWidth, int thumbnailImageHeight, bool isStretchedThumbnailImage = false, bool isBeveledThumbnailImage = false)
        {
            // This static helper also overwrites the shared fields, so calling it for another file
            // changes the path and settings that every instance uses.
            _FilePath = filePath;
            _ThumbnailImageWidth = thumbnailImageWidth;
            _ThumbnailImageHeight = thumbnailImageHeight;
            _IsStretchedThumbnailImage = isStretchedThumbnailImage;
            _IsBeveledThumbnailImage = isBeveledThumbnailImage; 

            StringBuilder sb = new StringBuilder();
            // The source extension stays in the name, so rose.dst and rose.pes get separate
            // thumbnails. The size and style suffixes keep variants of one file apart.
            sb.AppendFormat("Thumb_{0}_{1}x{2}", Path.GetFileName(filePath), thumbnailImageWidth, thumbnailImageHeight);
            if (isStretchedThumbnailImage)
                sb.Append("_S");
            if (isBeveledThumbnailImage)
                sb.Append("_B");
            sb.Append(".jpg");
            string imagefileName = sb.ToString();

            string sourceFolderPath = Path.GetDirectoryName(filePath);
            // Mirroring the source directory under the temp folder keeps same-named files from
            // different folders apart. The prefixes stop \\C\x and C:\x from both becoming C\x.
            if (sourceFolderPath.StartsWith(@"\\"))
            {
                sourceFolderPath = "Network_" + sourceFolderPath.Substring(2);
            }
            else
            {
                // Dropping the colon turns the drive letter into a plain folder name, since a
                // colon cannot appear inside a path segment.
                sourceFolderPath = "Local_" + sourceFolderPath.Replace(":", "");
            }

            string tempFolderPath = Path.GetTempPath();
            // Path.GetTempPath normally ends with a separator; the check ensures exactly one
            // before _thumbnails.
            if (!tempFolderPath.EndsWith(@"\"))
            {
                tempFolderPath += @"\";
            }
            tempFolderPath = tempFolderPath + @"_thumbnails\" + sourceFolderPath;

            // CreateDirectory makes every missing level at once.
            if (!Directory.Exists(tempFolderPath))
            {
                Directory.CreateDirectory(tempFolderPath);
            }

            return tempFolderPath + @"\" + imagefileName;
        }

        /// <summary>
        /// Instance form using the current shared settings; like the static form, it creates the
        /// folder.
        /// </summary>
        public string GetUniqueThumbImageFilePath()
        {
            return GetUniqueThumbImageFilePath(_FilePath, _ThumbnailImageWidth, _ThumbnailImageHeight, _IsStretchedThumbnailImage, _IsBeveledThumbnailImage);
        }

        /// <summary>
        /// Draws the whole image into a new bitmap of exactly the given size, so the aspect ratio
        /// is not kept. It returns null if creating or drawing fails, as with a zero size. The
        /// caller owns the result.
        /// </summary>
        public static Bitmap ResizeImage(Bitmap imgToResize, Size size)
        {
            Bitmap bmpResized = null;
            try
            {
                bmpResized = new Bitmap(size.Width, size.Height);
                using (Graphics g = Graphics.FromImage((System.Drawing.Image)bmpResized))
                {
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g.DrawImage(imgToResize, 0, 0, size.Width, size.Height);
                }
            }
            catch (Exception ex)
            {
                bmpResized = null;
            }
            return bmpResized;
        }

        /// <summary>
        /// Copies a thumbnail into the _icons tree under an archive root, mirroring the design's
        /// subfolder, and returns the destination through the out parameter. The steps run in
        /// order: _icons folder, source check, destination folder, overwriting copy, existence
        /// check. Any failed step yields false and an empty path.
        /// </summary>
        public static bool CopyImageToFolderForDatabaseSource(string databaseRealRootPath, string sourceImageFilePath, string sourceRealFilePath, out string imageFilePathForDatabaseSource)
        {
            bool copied = true;
            imageFilePathForDatabaseSource = String.Empty;

            // The root is joined with a backslash, so it is expected without a trailing separator.
            string _iconsRootPath = databaseRealRootPath + @"\_icons";
            try
            {
                if (!Directory.Exists(_iconsRootPath))
                {
                    Directory.CreateDirectory(_iconsRootPath);
                    // Existence is checked again after creating, so a folder that could not be
                    // made fails the copy.
                    copied = Directory.Exists(_iconsRootPath);
                }
            }
            catch (Exception ex)
            {
                copied = false;
            }

            if (copied)
            {
                // A missing source image stops the copy before any destination path is computed.
                copied = File.Exists(sourceImageFilePath);
            }

            if (copied)
            {
                // An empty destination, returned for example when the source path is shorter than
                // the root, makes the directory steps throw, and the catch turns that into false.
                imageFilePathForDatabaseSource = GetImageFilePathForDatabaseSource(databaseRealRootPath, sourceRealFilePath);
                try
                {
                    string dir = Path.GetDirectoryName(imageFilePathForDatabaseSource);
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                        copied = Directory.Exists(dir);
                    }
                    if (copied)
                    { 
                        // Overwrite is on, so a newer thumbnail replaces an older one for the same
                        // design.
                        File.Copy(sourceImageFilePath, imageFilePathForDatabaseSource, true);
                        copied = File.Exists(imageFilePathForDatabaseSource);
                    }
                }
                catch (Exception ex)
                {
                    copied = false;
                }
            }

            if (!copied)
            {
                imageFilePathForDatabaseSource = String.Empty;
            }

            return copied;
        }

        /// <summary>
        /// Maps a design path under the root to a JPEG path under root\_icons by keeping the
        /// relative part and swapping the extension. For example, root D:\Archive and
        /// D:\Archive\Flowers\rose.dst give D:\Archive\_icons\Flowers\rose.jpg. An exception, such
        /// as a source shorter than the root, gives an empty result.
        /// </summary>
        public static string GetImageFilePathForDatabaseSource(string databaseRealRootPath, string sourceRealFilePath)
        {
            string result = String.Empty;
            try
            {
                string realSubFolderPath = databaseRealRootPath + @"\_icons";
                // Substring drops as many characters as the root has without comparing them, so
                // the source is expected to start with the root.
                string subFolderPath =  Path.GetDirectoryName(realSubFolderPath+sourceRealFilePath.Substring(databaseRealRootPath.Length));

                // Only the base name is kept, so rose.dst and rose.pes in one folder share
                // rose.jpg.
                string imageFileName = Path.GetFileNameWithoutExtension(sourceRealFilePath) + ".jpg";
                result = subFolderPath + @"\" + imageFileName;
            }
            catch (Exception ex)
            {
                result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Decodes the shared raster file, scales it into the target box and, when beveled, paints
        /// border gradients on it. It returns null if the file is missing and throws if the file
        /// cannot be decoded. The caller owns the returned bitmap.
        /// </summary>
        private Bitmap ExtractIcon()
        {
            Bitmap bmpResultingIcon = null;
            int dstWidth = 0;
            int dstHeight = 0;

            bool fileExists = File.Exists(_FilePath);
            if (fileExists)
            {
                // Reading all bytes first means the Bitmap does not keep the file open, and the
                // full-size temporary is disposed once the thumbnail is taken.
                using (Bitmap bmpTemp = new Bitmap(new MemoryStream(File.ReadAllBytes(_FilePath))))
                {
                    if (!_IsStretchedThumbnailImage)
                    {
                        // pas d'agrandissement des petites images et calcul du ratio
                        float srcWidth = bmpTemp.Width;
                        float srcHeight = bmpTemp.Height;

                        // Dividing by the larger ratio fits the image inside the box. 400 x 300
                        // into 96 x 90 gives ratios of about 4.17 and 3.33, hence roughly 96 x 72;
                        // the int casts truncate, so float rounding can lose a pixel. A 50 x 40
                        // image has both ratios under 1, raised to 1, so it keeps 50 x 40.
                        float ratioW = srcWidth / _ThumbnailImageWidth;
                        float ratioH = srcHeight / _ThumbnailImageHeight;

                        float ratioMax = Math.Max(ratioW, ratioH);
                        if (ratioMax < 1) ratioMax = 1;

                        dstWidth = (int)(srcWidth / ratioMax);
                        dstHeight = (int)(srcHeight / ratioMax);
                    }
                    else
                    {
                        // stretch image => need to use the 'new' width / height here 
                        dstWidth = _ThumbnailImageWidth;
                        dstHeight = _ThumbnailImageHeight;
                    }

                    // The abort callback is required by the call and returns false. The result is
                    // a new bitmap, separate from bmpTemp, so it outlives the using block.
                    bmpResultingIcon = (Bitmap)bmpTemp.GetThumbnailImage(dstWidth, dstHeight, new System.Drawing.Image.GetThumbnailImageAbort(ThumbnailCallback), System.IntPtr.Zero);

                }

                if (_IsBeveledThumbnailImage)
                {
                    // change image for a beveled effect

                    int borderSize = 10;
                    int rgbIndex = 0;
                    int transparencyIndex = 180;
                    int rgbIndex1 = 80;
                    int rgbIndex2 = 255;

                    Color color1 = Color.FromArgb(rgbIndex, rgbIndex2, rgbIndex2, rgbIndex2);
                    Color color2 = Color.FromArgb(transparencyIndex, rgbIndex2, rgbIndex2, rgbIndex2);
                    Color color3 = Color.FromArgb(rgbIndex, rgbIndex1, rgbIndex1, rgbIndex1);
                    Color color4 = Color.FromArgb(transparencyIndex, rgbIndex1, rgbIndex1, rgbIndex1);

                    int width = bmpResultingIcon.Width;
                    int height = bmpResultingIcon.Height;

                    // Drawing goes straight onto the thumbnail, so the beveled image replaces the
                    // plain one.
                    System.Drawing.Graphics gx = System.Drawing.Graphics.FromImage(bmpResultingIcon);

                    // bottom and right borders (darker)
                    Size size1 = new Size(width,borderSize);
                    Size size2 = new Size(borderSize,height);
                    // The dark bands are made 12 pixels deep and then inset by one on each long
                    // side. On a 96 x 72 thumbnail the bottom brush spans rows 62 to 73 and the
                    // fill rows 63 to 72, with row 72 clipped. The band darkens towards the outer
                    // edge.
                    size1 = size1 + new Size(0,2);
                    size2 = size2 + new Size(2, 0);
                    Rectangle rect1 = new Rectangle(new Point(0, height-borderSize), size1);
                    System.Drawing.Drawing2D.LinearGradientBrush lgb1 = new System.Drawing.Drawing2D.LinearGradientBrush(rect1, color3, color4, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                    rect1.Inflate(0, -1);
                    gx.FillRectangle(lgb1, rect1);
                    
                    // The right band works the same way: on a 96-wide image the brush spans
                    // columns 86 to 97 and the fill 87 to 96, darkening towards the right edge.
                    Rectangle rect2 = new Rectangle(new Point(width-borderSize, 0) , size2);
                    System.Drawing.Drawing2D.LinearGradientBrush lgb2 = new System.Drawing.Drawing2D.LinearGradientBrush(rect2, color3, color4, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
                    rect2.Inflate(-1, 0);
                    gx.FillRectangle(lgb2, rect2);
                    
                    // top and left borders (lighter)
                    size1 = size1 - new Size(0, 2);
                    size2 = size2 - new Size(2, 0);
                    Rectangle rect3 = new Rectangle(new Point(0,0) , size1);
                    System.Drawing.Drawing2D.LinearGradientBrush lgb3 = new System.Drawing.Drawing2D.LinearGradientBrush(rect3, color2, color1, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                    gx.FillRectangle(lgb3, rect3);

                    Rectangle rect4 = new Rectangle(new Point(0, 0) , size2);
                    System.Drawing.Drawing2D.LinearGradientBrush lgb4 = new System.Drawing.Drawing2D.LinearGradientBrush(rect4, color2, color1, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);
                    gx.FillRectangle(lgb4, rect4);

                    lgb4.Dispose();
                    gx.Dispose();
                }
            }
            if (!fileExists)
            {
                bmpResultingIcon = null;
            }

            return bmpResultingIcon;
            
        }

        /// <summary>
        /// Writes the bitmap as JPEG, creating or overwriting the file. It returns false instead of
        /// throwing on any IO or encoder error.
        /// </summary>
        private bool SaveThumbnailImage(Bitmap bmp, string filePath)
        {
            bool saved = true;
            try
            {
                // Through a stream (read too, in ExtractIcon), so a path joined with backslashes is mapped under Mono (MONO_IOMAP).
                using (FileStream stream = File.Create(filePath))
                    bmp.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            catch (Exception ex)
            {
                saved = false;
            }
            return saved;
        }

        /// <summary>
        /// Returning false tells GetThumbnailImage never to abort.
        /// </summary>
        private bool ThumbnailCallback()
        {
            return false;
        }

        /// <summary>
        /// Reads DimensionX and DimensionY under /DOCUMENT/INFO/BasicInfo of an FCS XML file into
        /// the ref arguments. It returns false if the file does not load as XML, a node is missing
        /// or a value does not parse.
        /// </summary>
        private bool ReadFcsDim(String FilePath, ref float DimX, ref float DimY)
        {
            bool dimensionsRead = true;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(FilePath);

                XmlNode nNode = xmlDoc.SelectSingleNode("/DOCUMENT/INFO/BasicInfo");
                if (nNode != null)
                {
                    XmlNode dimensionXNode = nNode.SelectSingleNode("DimensionX");
                    XmlNode dimensionYNode = nNode.SelectSingleNode("DimensionY");

                    if (dimensionXNode != null && dimensionYNode != null)
                    {
                        // Invariant culture makes "12.5" parse the same on systems that use a
                        // decimal comma. DimX is written before DimY is parsed, so a bad
                        // DimensionY leaves DimX changed while the method returns false.
                        DimX = float.Parse(dimensionXNode.InnerText, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                        DimY = float.Parse(dimensionYNode.InnerText, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
                    }
                    else
                    {
                        dimensionsRead = false;
                    }
                }
                else
                {
                    dimensionsRead = false;
                }
            }
            catch (Exception ex)
            {
                dimensionsRead = false;
            }
            return dimensionsRead;
        }
    }
}
