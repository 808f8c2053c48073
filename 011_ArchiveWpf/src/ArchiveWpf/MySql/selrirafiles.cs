/*
 * Represents one archived file record: its stored path, metadata, selection and online-only flags,
 * plus linked embroidery properties, categories, notes and sales. GetRealFilePath turns the stored
 * path into a disk path by prefixing the database root, and both LoadInfoFromFile and
 * CreateThumbnailImage work on that disk path through a ThumbnailInfoGenerator. Each generator
 * receives the static _EmbrReq, so one request object is shared by every instance.
 * LoadInfoFromFile records what it managed to read as bit flags in _LoadedInfo.
 * DatabaseRealRootPath must be set before LoadInfoFromFile(string), because that overload strips
 * the root's length from the path it is given.
 */
using System;
using System.Collections.Generic;

namespace ArchiveWpf.MySql
{
	public class selrirafiles
	{
		private bool		_Online_only;
		/// <summary>
		/// Bit set of INFO_FILES_ITEM_MASK flags showing which details were read from disk. Every
		/// constructor starts it at 0.
		/// </summary>
		private int			_LoadedInfo;
		private bool		_IsSelected;
		/// <summary>
		/// Static, so assigning SelriRaFileReq on any instance changes the request used by all of
		/// them.
		/// </summary>
		private static EmbroideryRequest.EmbrRequest	_EmbrReq;
		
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
		}
		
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
		}
		
		public static EmbroideryRequest.EmbrRequest	SelriRaFileReq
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
		
		/// <summary>
		/// An empty root means the record is not a database file, and GetRealFilePath then returns
		/// FilePath unchanged.
		/// </summary>
		private string		_DatabaseRealRootPath = string.Empty;
		
		
		public selrirafiles()
		{
			LoadedInfo = 0;
			IsSelected = false;
			
#region [ Modifica per stabilire se ho caricato le info ]
			this.filesincategory = new HashSet<filesincategory>();
			this.notes1 = new HashSet<notes>();
			this.sales = new HashSet<sales>();
#endregion
		}
		
		public selrirafiles( string databaseRealRootPath )
		{
			LoadedInfo = 0;
			DatabaseRealRootPath = databaseRealRootPath;
			IsSelected = false;
#region [ Modifica per stabilire se ho caricato le info ]
			this.filesincategory = new HashSet<filesincategory>();
			this.notes1 = new HashSet<notes>();
			this.sales = new HashSet<sales>();
#endregion
		}
		
		/// <summary>
		/// Copies the scalar fields. Icon is a byte array, so the copy shares the same array rather
		/// than cloning it. LoadedInfo is reset to 0, filetypes is not copied, and the three
		/// collections start empty, so category, note and sales links are not carried over.
		/// </summary>
		public selrirafiles( selrirafiles selriRaFile )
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
			
			// FilePath must be non-null here, because IsEmbroideryFile calls ToLower on its
			// extension. Embroidery properties are kept only for embroidery extensions.
			if( IsEmbroideryFile(FilePath) && selriRaFile.embroideryproperties != null )
			{
				this.embroideryproperties = selriRaFile.embroideryproperties;
			}
			
#region [ Modifica per stabilire se ho caricato le info ]
			this.filesincategory = new HashSet<filesincategory>();
			this.notes1 = new HashSet<notes>();
			this.sales = new HashSet<sales>();
#endregion
		}
		
		public long FileID { get; set; }
		public string Name { get; set; }
		public string FileName { get; set; }
		public string FilePath { get; set; }
		public int FileTypeID { get; set; }
		public byte[] Icon { get; set; }
		public Nullable<float> SizeX { get; set; }
		public Nullable<float> SizeY { get; set; }
		public Nullable<System.DateTime> CreationTime { get; set; }
		public Nullable<System.DateTime> LastAccessTime { get; set; }
		public Nullable<System.DateTime> LastWriteTime { get; set; }
		public bool IsLocked { get; set; }
		public bool IsUpdated { get; set; }
		public string Notes { get; set; }
		public int CurrentVersion { get; set; }
		public int VersionCount { get; set; }
		public virtual embroideryproperties embroideryproperties { get; set; }
		public virtual ICollection<filesincategory> filesincategory { get; set; }
		public virtual filetypes filetypes { get; set; }
		public virtual ICollection<notes> notes1 { get; set; }
		public virtual ICollection<sales> sales { get; set; }
		
		public bool IsDatabaseFile()
		{
			return (!string.IsNullOrEmpty( _DatabaseRealRootPath ));
		}
		
		public string GetRealFilePath()
		{
			string sFilePath = FilePath;
			
			if( IsDatabaseFile() )
			{
				// Plain concatenation with no separator added. For example, root "D:\Archive" plus
				// "\models\a.dst" gives "D:\Archive\models\a.dst", so the separator must already
				// be at the start of FilePath or the end of the root.
				sFilePath = _DatabaseRealRootPath + FilePath;
			}
			
			return sFilePath;
		}
		
		/// <summary>
		/// Carica le info dal file (eventualmente presente sul disco)
		/// </summary>
		/// <returns>true se files presente sul disco, false altrimenti</returns>
		public bool LoadInfoFromFile()
		{
			string realFilePath = GetRealFilePath();
			// An online-only record reports failure even when the file exists, and is never read.
			bool bRetVal = (System.IO.File.Exists( realFilePath ) && !Online_only);
			
			if( bRetVal )
			{
				UtilityCode.ThumbnailInfoGenerator tigen = new UtilityCode.ThumbnailInfoGenerator( realFilePath, _EmbrReq );
				// A scratch record that the generator fills through ref. Only the name, times and
				// sizes are copied back, plus embroidery properties when the extension qualifies.
				selrirafiles tsiFile = new selrirafiles();

				bRetVal = tigen.LoadInfoFromFile( ref tsiFile );
				
				if( bRetVal )
				{
					FileName = tsiFile.FileName;
					
					Name = tsiFile.Name;
					
					CreationTime = tsiFile.CreationTime;
					LastAccessTime = tsiFile.LastAccessTime;
					LastWriteTime = tsiFile.LastWriteTime;
					
					SizeX = tsiFile.SizeX;
					SizeY = tsiFile.SizeY;
					
					// The flags are OR-ed into any bits already set, so earlier results are kept
					// on success.
					_LoadedInfo |= ((int)( UtilityCode.ThumbnailInfoGenerator.INFO_FILES_ITEM_MASK.CREATION_TIME |
					                      UtilityCode.ThumbnailInfoGenerator.INFO_FILES_ITEM_MASK.LAST_ACCESS_TIME |
					                      UtilityCode.ThumbnailInfoGenerator.INFO_FILES_ITEM_MASK.LAST_WRITE_TIME ));
					
					if( IsEmbroideryFile(FilePath) && tsiFile.embroideryproperties != null )
					{
						this.embroideryproperties = tsiFile.embroideryproperties;
						_LoadedInfo |= ((int)( UtilityCode.ThumbnailInfoGenerator.INFO_FILES_ITEM_MASK.STITCHES_COUNT |
						                      UtilityCode.ThumbnailInfoGenerator.INFO_FILES_ITEM_MASK.COLORS_COUNT ));
					}
				}
			}
			// Any failure, including a missing file, clears all flags, even ones set by earlier
			// successful loads.
			if( !bRetVal ) _LoadedInfo = 0; // reimposto perche in precedenza avevo setts alcuni elementi
			
			return bRetVal;
		}
		
		/// <summary>
		/// Carica le info dal file (eventualmente presente sul disco)
		/// </summary>
		/// <param name="realFilePath">il file di cui reperire le info</param>
		/// <returns>true se files presente sul disco, false altrimenti</returns>
		public bool LoadInfoFromFile( string realFilePath )
		{
			// realFilePath must begin with the root path. For a root "D:\Archive" (10 characters),
			// "D:\Archive\a.dst" becomes "\a.dst". A path shorter than the root makes Substring
			// throw, and an empty root keeps the whole path.
			FilePath = realFilePath.Substring( _DatabaseRealRootPath.Length );
			
			return LoadInfoFromFile();
		}
		
		public bool CreateThumbnailImage( int thumbnailImageWidth, int thumbnailImageHeight, out string thumbnailImageFilePath, bool isForcedCreation = false )
		{
			// Inizializza il filepath dell'immagine
			thumbnailImageFilePath = String.Empty;
			bool bRetVal = true;
			
			string realFilePath = GetRealFilePath();
			UtilityCode.ThumbnailInfoGenerator tigen = new UtilityCode.ThumbnailInfoGenerator( realFilePath, thumbnailImageWidth, thumbnailImageHeight, _EmbrReq );
			// The expected thumbnail path is computed first, so an existing, up-to-date thumbnail
			// is returned without being regenerated.
			thumbnailImageFilePath = tigen.GetUniqueThumbImageFilePath();
			
			
			// Creo l'immagine se è stata esplicitamente richiesta la sua ricreazione
			// o se non esiste
			bool bDeleteOldThumbnail = (isForcedCreation || !System.IO.File.Exists(thumbnailImageFilePath));
			
			// Controllo anche che l'immagine thumbnail non sia più vecchia del file
			// => In tal caso anche se è stata creata un'immagine non forzata, la rigenero
			if( !bDeleteOldThumbnail )
			{
				// Controllo se esiste comunque l'immagine
				if( System.IO.File.Exists(thumbnailImageFilePath) )
				{
					// If either timestamp cannot be read, regeneration is forced instead of
					// trusting the old image.
					try
					{
						// Prendo la data dell'immagine
						DateTime thumbLastWriteTime = System.IO.File.GetLastWriteTime(thumbnailImageFilePath);
						
						// Prendo la data dell'elemento
						DateTime fileLastWriteTime = System.IO.File.GetLastWriteTime(realFilePath);
						
						// Controllo se la data dell'immagine è minore di quella dell'elemento
						// => Devo rigenerare l'immagine
						if( thumbLastWriteTime < fileLastWriteTime )
							bDeleteOldThumbnail = true;
					}
					catch( Exception )
					{
						bDeleteOldThumbnail = true;
					}
				}
			}
			
			
			// Creazione della thumbnail richiesta
			if( bDeleteOldThumbnail )
			{
				// Online-only records fail only when a new thumbnail is needed. A current
				// thumbnail that already exists is still returned for them.
				if( !Online_only )
				{
					//	Crea l'immagine thumbnail
					bRetVal = tigen.CreateThumbnailImage( false, false, out thumbnailImageFilePath );
				}
				else
				{
					bRetVal = false;
				}
			}
			
			
			// On failure the out path is cleared, so callers never receive a path for a thumbnail
			// that was not produced.
			if( !bRetVal )
			{
				thumbnailImageFilePath = String.Empty;
			}
			
			return bRetVal;
		}
		
		/// <summary>
		/// Funzione per controllare se il file passato è di ricamo o no
		/// </summary>
		/// <param name="filePath">il percorso del file da controllare</param>
		/// <returns>true se il file è un file di ricamo, false altrimenti</returns>
		private bool IsEmbroideryFile( string filePath )
		{
			bool bRetVal = false;
			
			// Lower-casing makes the match case-insensitive, so ".DST" counts as an embroidery
			// file.
			string sExt = System.IO.Path.GetExtension( filePath ).ToLower();
			switch( sExt )
			{
					// Estensioni ricami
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
						bRetVal = true;
						break;
						
					default:
						bRetVal = false;
						break;
			}
			
			return bRetVal;
		}
		
	}
}
