using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.IO;
using EmbroideryRequest;

namespace ArchiveWpf.SqlServer
{
    /// <summary>
    /// Archive entry for one design file. Besides the mapped columns it keeps a root path, an
    /// offline flag, a bit mask of which details were read from disk and a selection flag. The root
    /// path is what separates archive entries from loose files.
    /// </summary>
    public class SelriRaFiles
    {
        // (variabili per modalità offline e verifica sulle info già caricate)
        private bool _Online_only;
        public string DatabaseRealRootPath
        {
            get
            {
                return _DatabaseRealRootPath;
            }
            set
            {
                _DatabaseRealRootPath = value;
            }
        }

        public bool Online_only
        {
            get
            {
                return _Online_only;
            }
            set
            {
                _Online_only = value;
            }
        }
        /// <summary>
        /// Bit values: 1 FileName, 2 CreationTime, 4 Size, 8 StitchCount, 16 ColorCount. A full
        /// load sets 7, or 31 when embroidery data was also read.
        /// </summary>
        private int _LoadedInfo; // bit 0): FileNameInfo, bit 1): CreationTimeInfo, bit 2): SizeInfo, bit 3): StitchCountInfo, bit 4): ColorCountInfo 
        public int LoadedInfo
        {
            get
            {
                return _LoadedInfo;
            }
            set
            {
                _LoadedInfo = value;
            }
        } // variabile usata per verificare se sono già state caricate le info complete del file senza doverlo aprire dinamicamente. 

        private bool _IsSelected;
        public bool IsSelected
        {
            get
            {
                return _IsSelected;
            }
            set
            {
                _IsSelected = value;
            }
        } // variabile utilizzata per verificare se l'elemento è stato selezionato e quindi dovrà essere archiviato nel database all'interno della cartella corrente

        // (variabili utltilizzate per l'esportazione dei file verso la macchina)
        static private EmbrRequest _EmbrReq;
        /// <summary>
        /// Static, so a single request object is shared by every instance and used both for reading
        /// file details and for sending files to the machines.
        /// </summary>
        static public EmbrRequest SelriRaFileReq
        {
            get
            {
                return _EmbrReq;
            }
            set
            {
                _EmbrReq = value;
            }
        }

        // ho inserito un campo "DatabaseRealRootPath" per poter caricare direttamente i file del database anche senza aprire la finestra principale.
        // il percorso puà essere impostato a partire dalla conoscenza di un file video
        private string _DatabaseRealRootPath = string.Empty;

        /// <summary>
        /// Starts with no details loaded, not selected, and empty related collections, so callers
        /// can add to them without null checks.
        /// </summary>
        public SelriRaFiles()
        {
            LoadedInfo = 0;
            IsSelected = false;

            FilesInCategory = new HashSet<FilesInCategory>();
            Notes1 = new HashSet<Notes>();
            Sales = new HashSet<Sales>();
        }

        public SelriRaFiles(string databaseRealRootPath)
        {
            LoadedInfo = 0;
            DatabaseRealRootPath = databaseRealRootPath;
            IsSelected = false;

            FilesInCategory = new HashSet<FilesInCategory>();
            Notes1 = new HashSet<Notes>();
            Sales = new HashSet<Sales>();
        }

        /// <summary>
        /// Copy constructor. LoadedInfo starts again at zero, so the copy reports nothing as loaded
        /// even though the values are carried over. The related collections are new and empty
        /// rather than shared with the source.
        /// </summary>
        public SelriRaFiles(SelriRaFiles selriRaFile)
        {
            LoadedInfo = 0;
            DatabaseRealRootPath = selriRaFile.DatabaseRealRootPath;
            Online_only = selriRaFile.Online_only;
            IsSelected = selriRaFile.IsSelected;

            FileID = selriRaFile.FileID;
            Name = selriRaFile.Name;
            FileName = selriRaFile.FileName;
            FilePath = selriRaFile.FilePath;
            FileTypeID = selriRaFile.FileTypeID;
            Icon = selriRaFile.Icon;
            SizeX = selriRaFile.SizeX;
            SizeY = selriRaFile.SizeY;
            CreationTime = selriRaFile.CreationTime;
            LastAccessTime = selriRaFile.LastAccessTime;
            LastWriteTime = selriRaFile.LastWriteTime;
            IsLocked = selriRaFile.IsLocked;
            IsUpdated = selriRaFile.IsUpdated;
            Notes = selriRaFile.Notes;
            CurrentVersion = selriRaFile.CurrentVersion;
            VersionCount = selriRaFile.VersionCount;
            // Embroidery data is copied only for embroidery extensions, so other file types keep
            // EmbroideryProperties unset.
            if (IsEmbroideryFile(FilePath) && selriRaFile.EmbroideryProperties != null)
                EmbroideryProperties = selriRaFile.EmbroideryProperties;

            FilesInCategory = new HashSet<FilesInCategory>();
            Notes1 = new HashSet<Notes>();
            Sales = new HashSet<Sales>();
        }

        public Int64 FileID { get; set; }
        public string Name { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public int FileTypeID { get; set; }
        public byte[] Icon { get; set; }
        public float? SizeX { get; set; }
        public float? SizeY { get; set; }
        public DateTime? CreationTime { get; set; }
        public DateTime? LastAccessTime { get; set; }
        public DateTime? LastWriteTime { get; set; }
        public bool IsLocked { get; set; }
        public bool IsUpdated { get; set; }
        public string Notes { get; set; }
        public int CurrentVersion { get; set; }
        public int VersionCount { get; set; }
        public virtual EmbroideryProperties EmbroideryProperties { get; set; }
        public virtual ICollection<FilesInCategory> FilesInCategory { get; set; }
        public virtual FileTypes FileTypes { get; set; }
        public virtual ICollection<Notes> Notes1 { get; set; }
        public virtual ICollection<Sales> Sales { get; set; }

        // verifica che il file selezionato faccia parte del database (per distinguere i due casi presenti nell'anteprima)
        public bool IsDatabaseFile()
        {
            // Any non-empty root path counts as an archive entry; the path itself is not checked.
            return (!(String.IsNullOrEmpty(_DatabaseRealRootPath)));
        }

        /// <summary>
        /// For an archive entry FilePath is relative and is appended to the root exactly as given,
        /// with no separator added. With root "D:\Arch" and FilePath "\a\b.dst" the result is
        /// "D:\Arch\a\b.dst". Otherwise FilePath is returned unchanged.
        /// </summary>
        public string GetRealFilePath()
        {
            string realFilePath = FilePath;
            if (IsDatabaseFile())
            {
                realFilePath = _DatabaseRealRootPath + FilePath;
            }

            return realFilePath;
        }

        /// <summary>
        /// Reads details from disk into a scratch object, then copies them over. Offline mode or a
        /// missing file returns false and clears the mask, so a failed load never leaves stale bits
        /// set.
        /// </summary>
        public bool LoadInfoFromFile()
        {
            string realFilePath = GetRealFilePath();
            // provo ad identificare l'anteprima sino ad un determinato numero di colonne.
            bool isOk = File.Exists(realFilePath) && !Online_only;
            if (isOk == true)
            {
                // creo la classe per gestire l'anteprima del file
                UtilityCode.ThumbnailInfoGenerator preview = new UtilityCode.ThumbnailInfoGenerator(realFilePath,SelriRaFileReq);

                // genero un file "bmp" per l'anteprima dello screen e restituisco il nome del file
                SelriRaFiles filesInfo = new SelriRaFiles();
                isOk = preview.LoadInfoFromFile(ref filesInfo);
                if (isOk == true)
                {
                    FileName = filesInfo.FileName;
                    Name = filesInfo.Name;
                    CreationTime = filesInfo.CreationTime;
                    LastAccessTime = filesInfo.LastAccessTime;
                    LastWriteTime = filesInfo.LastWriteTime;
                    SizeX = filesInfo.SizeX;
                    SizeY = filesInfo.SizeY;
                    // Assigned, not OR-ed, so any stitch or colour bits from an earlier load are
                    // cleared unless this load sets them again.
                    _LoadedInfo = 1 | 2 | 4;
                    // se l'informazione è un file di ricamo carico anche le informazioni aggiornate sul numero di punti
                    if (IsEmbroideryFile(FilePath))
                        if (filesInfo.EmbroideryProperties != null)
                        {
                            EmbroideryProperties = filesInfo.EmbroideryProperties;
                            _LoadedInfo |= 8 | 16;
                        }

                }
            }

            if (isOk == false)
            {
                _LoadedInfo = 0;
            }

            return isOk;
        }

        /// <summary>
        /// Takes an absolute path and turns it into a relative FilePath by cutting off as many
        /// characters as the root has. The path must start with the root; a shorter path makes
        /// Substring throw.
        /// </summary>
        public bool LoadInfoFromFile(string realFilePath)
        {
            // ricavo la fine del ROOT path dalla connessione al database
            FilePath = realFilePath.Substring(_DatabaseRealRootPath.Length);

            return LoadInfoFromFile();
        }

        #region FUNZIONI per il caricamento TARGETTIZZATO delle informazioni dei file verso il database. (USATE per la gestione della VERSIONE)

        // carico solo le info RICHIESTE per il file DWD (utile per la gestione MANUALE delle VERSIONI per ogni ID). 
        // Le info da caricare sono "FileName", "CreationTime", "Name", "LastAccessTime", "LastWriteTime", "Size", "StitchCount" e "ColorCount"
        // fieldName indica il campo da caricare nel database
        public bool LoadFieldInfoFromFile(string fieldName)
        {
            string realFilePath = GetRealFilePath();
            // provo ad identificare l'anteprima sino ad un determinato numero di colonne.
            bool isOk = File.Exists(realFilePath) && !Online_only;
            if (isOk)
            {
                // creo la classe per gestire l'anteprima del file, responsabile del caricamento delle info sul disco
                UtilityCode.ThumbnailInfoGenerator preview = new UtilityCode.ThumbnailInfoGenerator(realFilePath,SelriRaFileReq);

                // carico le informazioni richieste  dalla funzione sul file.
                SelriRaFiles filesInfo = new SelriRaFiles();
                // The record's own properties go along, so loading one of them keeps the others.
                filesInfo.EmbroideryProperties = EmbroideryProperties;
                isOk = preview.LoadFieldInfoFromFile(fieldName, ref filesInfo);
                if (isOk)
                {
                    if (fieldName == "FileName")
                    {
                        FileName = filesInfo.FileName;
                        _LoadedInfo |= 1;
                    }
                    else if (fieldName == "Name")
                    {
                        Name = filesInfo.Name;
                    }
                    else if (fieldName == "CreationTime")
                    {
                        CreationTime = filesInfo.CreationTime;
                        _LoadedInfo |= 2;
                    }
                    else if (fieldName == "LastAccessTime")
                    {
                        LastAccessTime = filesInfo.LastAccessTime;
                    }
                    else if (fieldName == "LastWriteTime")
                    {
                        LastWriteTime = filesInfo.LastWriteTime;
                    }
                    else if (fieldName == "Size")
                    {
                        SizeX = filesInfo.SizeX;
                        SizeY = filesInfo.SizeY;
                        _LoadedInfo |= 4;
                    }
                    else if (IsEmbroideryFile(FilePath) && filesInfo.EmbroideryProperties != null)
                    {
                        EmbroideryProperties = filesInfo.EmbroideryProperties;

                        if (fieldName == "StitchCount")
                        {
                            _LoadedInfo |= 8;
                        }
                        else if (fieldName == "ColorCount")
                        {
                            _LoadedInfo |= 16;
                        }
                    }
                }
            }

            return isOk;
        }

        // carico solo le info RICHIESTE per il file DWD (utile per la gestione MANUALE delle VERSIONI per ogni ID). 
        // Le info da caricare sono "FileName", "CreationTime", "Name", "LastAccessTime", "LastWriteTime", "Size", "StitchCount" e "ColorCount"
        // fieldName indica il campo da caricare nel database
        public bool LoadFieldInfoFromFile(string realFilePath, string fieldName)
        {
            // ricavo la fine del ROOT path dalla connessione al database
            FilePath = realFilePath.Substring(_DatabaseRealRootPath.Length);

            return LoadFieldInfoFromFile(fieldName);
        }

        /// <summary>
        /// Returns the cached preview path, building the image again only when asked to, when it is
        /// missing, or when it is older than the source file. On failure the out path is set to
        /// empty, so callers never receive the path of an image that was not built.
        /// </summary>
        public bool CreateThumbnailImage(int thumbnailImageWidth, int thumbnailImageHeight, out string thumbnailImageFilePath, bool isForcedCreation = false)
        {
            thumbnailImageFilePath = string.Empty;

            // identifico l'eventuale immagine di anteprima
            bool isOk = true;

            string realFilePath = GetRealFilePath();
            UtilityCode.ThumbnailInfoGenerator preview = new UtilityCode.ThumbnailInfoGenerator(realFilePath, thumbnailImageWidth, thumbnailImageHeight,SelriRaFileReq);
            // The path is filled in before any check so the cache file can be looked up even when
            // nothing is generated.
            thumbnailImageFilePath = preview.GetUniqueThumbImageFilePath();

            //verifica se devo rigenerare il thumbnail n basi ai nuovi criteri o se esiste già
            bool reGeneratePreview = isForcedCreation || !File.Exists(thumbnailImageFilePath);
            if (!reGeneratePreview && File.Exists(thumbnailImageFilePath))
            {
                try
                {
                    DateTime thumbDateTime = File.GetLastWriteTime(thumbnailImageFilePath);
                    DateTime origDateTime = File.GetLastWriteTime(realFilePath);
                    //se creazione thumbnail è precedente alla data del file origine rigenero il thumbnail
                    if (thumbDateTime < origDateTime)
                        reGeneratePreview = true;
                }
                catch (Exception)
                {
                    reGeneratePreview = true;
                }
            }
            if (reGeneratePreview)
            {
                // elimino la memoria cache delle anteprime dei file SOLO se potrò poi rigenerare il nuovo file
                if (!Online_only)
                    isOk = preview.CreateThumbnailImage(false, false, out thumbnailImageFilePath);
                else
                    isOk = false;
            }

            if (!isOk)
                thumbnailImageFilePath = string.Empty;

            return isOk;
        }

        //funzione di verifica dell'estensione del file
        bool IsEmbroideryFile(string filePath)
        {
            bool isEmbroidery = false;

            string filesExt = Path.GetExtension(filePath).ToLower();
            switch (filesExt)
            {
                case ".pum":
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
                    isEmbroidery = true;
                    break;

                default:
                    isEmbroidery = false;
                    break;

            } // fine dello switch

            return isEmbroidery;
        }
        #endregion FUNZIONI per il caricamento TARGETTIZZATO delle informazioni dei file verso il database. (USATE per la gestione della VERSIONE)

    } // fine della classe selriRaFiles
} // fine modulo ArchiveWpf.SqlServer
