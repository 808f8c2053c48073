/*
 * Holds the thumbnail-view settings (source, folder path, filters, sort, thumbnail size and
 * display flags) in fields and mirrors most of them to Properties.Settings.Default. Most setters
 * store the value and then, only when a handler is attached to their event, write the setting and
 * call Settings.Save if IsPropertiesSavingEnabled is true, and raise the event. Load fills the
 * fields from settings and from the Filters resource without raising any event. Save writes the
 * persisted subset in one batch, and both return false on any exception. Static helpers read or
 * write single settings with no instance involved.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters;
using System.Timers;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Effects;

using System.Data.SqlClient;
using System.Data.Odbc;
using MySql.Data.MySqlClient;
using System.Drawing.Imaging;

namespace ArchiveWpf
{
    /// <summary>
    /// Classe utilizzata per salvare informazioni sulla visualizzazione 
    /// </summary>
    public class ThumbsProperties
    {
        /// <summary>
        /// The callback carries no data, so a subscriber must read the changed value back from this
        /// object.
        /// </summary>
        public delegate void NotifyHandler();
        /// <summary>
        /// ThumbChanged is raised only by the IsGenericThumbnail setter.
        /// </summary>
        public event NotifyHandler ThumbChanged;
        public event NotifyHandler SourceChanged;
        public event NotifyHandler ServerChanged;
        /// <summary>
        /// ValueChanged is shared by the size, count, brush, image-compression, stretch and
        /// visibility setters, so a handler cannot tell which one changed.
        /// </summary>
        public event NotifyHandler ValueChanged;
        /// <summary>
        /// FilterChanged is raised by the Filters, SearchString and SearchDirOption setters. Only
        /// Filters also persists its value.
        /// </summary>
        public event NotifyHandler FilterChanged;
        /// <summary>
        /// SortChanged is raised only by the SortDirection setter, not by SortField.
        /// </summary>
        public event NotifyHandler SortChanged;
        public event NotifyHandler FolderPathChanged;

        /// <summary>
        /// When false, setters still update their fields and raise their events but skip writing
        /// Properties.Settings. The static helpers, Save and the Save* methods ignore this flag.
        /// </summary>
        private bool _IsPropertiesSavingEnabled = true;
        public bool IsPropertiesSavingEnabled
        {
            get { return _IsPropertiesSavingEnabled;  }
            set { _IsPropertiesSavingEnabled = value; }
        }

        private UtilityCode.SOURCE_TYPE _SourceType;
        private Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE _ServerType;
        private string _ExplorerFolderPath = @"c:\";
        private string _FolderPath = @"c:\";
        private string _FullFilters = string.Empty;
        private string _Filters = string.Empty;
        private string _SearchString = string.Empty;
        private bool _SearchFullMode = false;
        private string _SortField = string.Empty;
        private ListSortDirection _SortDirection;
        private SearchOption _SearchDirOption;
        private int _ThumbsPerPage = 16;
        private bool _IsAllowedPaging = false;
        private bool _IsShowedFirstPage = true;
        private int _ThumbWidth = 200;
        private int _ThumbHeight = 260;
        private int _MaxThumbsCount = 50;
        /// <summary>
        /// Brushes.White is a SolidColorBrush, so the casts to SolidColorBrush in the
        /// ThumbBackgroundBrush setter and in Save succeed for this default.
        /// </summary>
        private Brush _ThumbBackgroundBrush = Brushes.White;
        private int _ImageSizePercentage = 100;
        private bool _IsSavingImage = true;
        private bool _IsStretchedImage = false;
        private bool _IsBeveledImage = false;
        private bool _IsSizeVisible = false;
        private bool _IsStitchCountVisible = false;
        private bool _IsColorCountVisible = false;
        private bool _IsLastWriteTimeVisible = false;
        private bool _IsCommandsVisible = true;
        private bool _IsGenericThumbnail = true;

        //costruttori
        public ThumbsProperties()
        {
            // Fields are assigned directly, so no event fires and nothing is written to settings.
            // Stored values are only picked up by a later Load.
            _IsPropertiesSavingEnabled = true;

            _SourceType = UtilityCode.SOURCE_TYPE.FOLDERS;
            _ServerType = Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE.SQLSERVER;
            _ExplorerFolderPath = @"c:\";
            // FolderPath starts out equal to ExplorerFolderPath, as Load also arranges.
            _FolderPath = _ExplorerFolderPath;
            _FullFilters = string.Empty;
            _Filters = string.Empty;
            _SearchString = string.Empty;
            _SearchFullMode = false;
            _SortField = string.Empty; 
            _SortDirection = ListSortDirection.Ascending;
            _SearchDirOption = SearchOption.TopDirectoryOnly;
            _ThumbsPerPage = 16;
            _IsAllowedPaging = false;
            _IsShowedFirstPage = true;
            _ThumbWidth = 200;
            _ThumbHeight = 260;
            _MaxThumbsCount = 50;
            _ThumbBackgroundBrush = Brushes.White;
            _ImageSizePercentage = 100;
            _IsSavingImage = true;
            _IsStretchedImage = false;
            _IsBeveledImage = false;
            _IsSizeVisible = false;
            _IsStitchCountVisible = false;
            _IsColorCountVisible = false;
            _IsLastWriteTimeVisible = false;
            _IsCommandsVisible = false;
            _IsGenericThumbnail = false;
        }

        /// <summary>
        /// Copies every field through the source's getters, but not its event subscribers. Until
        /// handlers are attached, the copy's setters neither persist nor notify. The Brush
        /// reference is shared rather than cloned, and a null props throws at the first getter
        /// call.
        /// </summary>
        public ThumbsProperties(ThumbsProperties props)
        {
            _IsPropertiesSavingEnabled = props.IsPropertiesSavingEnabled;

            _SourceType = props.SourceType;
            _ServerType = props.ServerType;
            _ExplorerFolderPath = props.ExplorerFolderPath;
            _FolderPath = props.FolderPath;
            _FullFilters = props.FullFilters;
            _Filters = props.Filters;
            _SearchString = props.SearchString;
            _SearchFullMode = props.SearchFullMode;
            _SortField = props.SortField; 
            _SortDirection = props.SortDirection; 
            _SearchDirOption = props.SearchDirOption;
            _ThumbsPerPage = props.ThumbsPerPage;
            _IsAllowedPaging = props.IsAllowedPaging;
            _IsShowedFirstPage = props.IsShowedFirstPage;
            _ThumbWidth = props.ThumbWidth;
            _ThumbHeight = props.ThumbHeight;
            _MaxThumbsCount = props.MaxThumbsCount;
            _ThumbBackgroundBrush = props.ThumbBackgroundBrush;
            _ImageSizePercentage = props.ImageSizePercentage;
            _IsSavingImage = props.IsSavingImage;
            _IsStretchedImage = props.IsStretchedImage;
            _IsBeveledImage = props.IsBeveledImage;
            _IsSizeVisible = props.IsSizeVisible;
            _IsStitchCountVisible = props.IsStitchCountVisible;
            _IsColorCountVisible = props.IsColorCountVisible;
            _IsLastWriteTimeVisible = props.IsLastWriteTimeVisible;
            _IsCommandsVisible = props.IsCommandsVisible;
            _IsGenericThumbnail = props.IsGenericThumbnail;
        }

        /// <summary>
        /// The stored short is cast to the enum with no range check, so an unknown number becomes
        /// an undefined enum value instead of failing.
        /// </summary>
        public static UtilityCode.SOURCE_TYPE GetSourceTypeFromPropertiesSettings()
        {
            return (UtilityCode.SOURCE_TYPE)Properties.Settings.Default.SourceType;
        }

        /// <summary>
        /// Writes and saves at once, whatever any instance's IsPropertiesSavingEnabled says.
        /// </summary>
        public static void SetSourceTypeToPropertiesSettings(UtilityCode.SOURCE_TYPE value)
        {
            Properties.Settings.Default.SourceType = (short)value;
            Properties.Settings.Default.Save();
        }

        public static UtilityCode.SOURCE_TYPE GetServerTypeFromPropertiesSettings()
        {
            return (UtilityCode.SOURCE_TYPE)Properties.Settings.Default.ServerType;
        }

        /// <summary>
        /// Like SetSourceTypeToPropertiesSettings, this stores the enum as a short and saves
        /// immediately.
        /// </summary>
        public static void SetServerTypeToPropertiesSettings(Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE value)
        {
            Properties.Settings.Default.ServerType = (short)value;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Returns the stored path as it is. Unlike Load, it does not fall back to c:\ when the
        /// setting is empty.
        /// </summary>
        public static string GetExplorerFolderPathFromPropertiesSettings()
        {
            return Properties.Settings.Default.ExplorerFolderPath;
        }

        /// <summary>
        /// Saves immediately and does not touch any instance's ExplorerFolderPath or FolderPath.
        /// </summary>
        public static void SetExplorerFolderPathToPropertiesSettings(string value)
        {
            Properties.Settings.Default.ExplorerFolderPath = value;
            Properties.Settings.Default.Save();
        }

        public UtilityCode.SOURCE_TYPE SourceType
        {
            get { return _SourceType; }
            set
            { 
                _SourceType = value;

                // FOLDERS browses a single directory level and DATABASE searches recursively; any
                // other source type keeps the current option. The field is written directly, so
                // this change does not raise FilterChanged.
                if (_SourceType == UtilityCode.SOURCE_TYPE.FOLDERS)
                {
                    _SearchDirOption = SearchOption.TopDirectoryOnly;
                }
                else if (_SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
                {
                    _SearchDirOption = SearchOption.AllDirectories;
                }

                // Persisting is nested inside the subscriber check, so with no SourceChanged
                // handler the new value is neither saved nor announced. The same pattern is used
                // by the other persisting setters.
                if (SourceChanged != null)
                {
                    if (_IsPropertiesSavingEnabled)
                    { 
                        Properties.Settings.Default.SourceType = (short)_SourceType;
                        Properties.Settings.Default.Save();
                    }
                   
                    SourceChanged();
                }
            }
        }

        public Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE ServerType
        {
            get { return _ServerType; }
            set
            {
                // The value is stored as a short in settings, and only when a ServerChanged
                // handler exists.
                _ServerType = value;

                if (ServerChanged != null)
                {
                    if (_IsPropertiesSavingEnabled)
                    { 
                        Properties.Settings.Default.ServerType = (short)_ServerType;
                        Properties.Settings.Default.Save();
                    }
                    
                    ServerChanged();
                }
            }
        }

        /// <summary>
        /// Plain setter with no event and no persistence. In folder mode the FolderPath setter also
        /// overwrites this field.
        /// </summary>
        public string ExplorerFolderPath
        {
            get { return _ExplorerFolderPath; }
            set
            {
                _ExplorerFolderPath = value;
            }
        }

        public string FolderPath
        {
            get { return _FolderPath; }
            set
            {
                _FolderPath = value;

                if (FolderPathChanged != null)
                {
                    // Only folder browsing copies the path into ExplorerFolderPath and the stored
                    // setting. A path set while SourceType is DATABASE therefore leaves the
                    // remembered explorer folder unchanged.
                    if (_SourceType == UtilityCode.SOURCE_TYPE.FOLDERS)
                    {
                        _ExplorerFolderPath = _FolderPath; 
                        if (_IsPropertiesSavingEnabled)
                        {
                            Properties.Settings.Default.ExplorerFolderPath = _FolderPath;
                            Properties.Settings.Default.Save();
                        }
                    }

                    FolderPathChanged();
                }
            }
        }

        /// <summary>
        /// Plain setter with no event. Load rebuilds this value from the Filters resource, and Save
        /// does not store it.
        /// </summary>
        public string FullFilters
        {
            get { return _FullFilters; }
            set
            {
                _FullFilters = value;
            }
        }

        public string Filters
        {
            get { return _Filters; }
            set 
            { //viene chiamata ad es. in SourceType.SetValue dopo che ha cambiato il path che contiene anche i filtri
                _Filters = value;

                if (FilterChanged != null)
                {
                    if (_IsPropertiesSavingEnabled)
                    {
                        // The stored form drops the match-all wildcard while the field keeps it.
                        // For example, "*.jpg;*.png;*.*" is saved as "*.jpg;*.png", and "*.*"
                        // alone is saved as an empty string. A null value throws here after the
                        // field has already been assigned.
                        string value2 = _Filters.Replace(";*.*", "");
                        value2 = value2.Replace("*.*", "");
                        Properties.Settings.Default.Filters = value2;
                        Properties.Settings.Default.Save();
                    }

                    FilterChanged();
                }
            }
        }

        public string SearchString
        {
            get { return _SearchString; }
            set
            { 
                // The search text triggers a filter refresh through FilterChanged but is never
                // written to settings, so it does not survive Load.
                _SearchString = value;

                if (FilterChanged != null)
                {
                    FilterChanged();
                }
            }
        }

        /// <summary>
        /// No event. The value reaches settings only through Save or SaveSearchMode.
        /// </summary>
        public bool SearchFullMode
        {
            get { return _SearchFullMode; }
            set
            {
                _SearchFullMode = value;
            }
        }

        /// <summary>
        /// No event and no persistence here. SortField is written to settings together with
        /// SortDirection, so set it before SortDirection for the stored pair to match.
        /// </summary>
        public string SortField
        {
            get { return _SortField; }
            set
            {
                _SortField = value;
            }
        }

        public SearchOption SearchDirOption
        {
            get { return _SearchDirOption; }
            // Raises FilterChanged but is not persisted. A later SourceType change of FOLDERS or
            // DATABASE overwrites it.
            set { _SearchDirOption = value;
                if (FilterChanged != null)
                {
                    FilterChanged();
                }
            }
        }

        public ListSortDirection SortDirection
        {
            get { return _SortDirection; }
            set { 
                _SortDirection = value;

                if (SortChanged != null)
                {
                    if (_IsPropertiesSavingEnabled)
                    {
                        // ListSortDirection.Ascending is stored as 0 and Descending as 1, which is
                        // the value Load checks for.
                        Properties.Settings.Default.SortField = _SortField;
                        Properties.Settings.Default.SortDirection = (short)_SortDirection;
                        Properties.Settings.Default.Save();
                    }
                    
                    SortChanged();
                }
            }
        }

        /// <summary>
        /// Imposta numero di Thumbs per pagina
        /// </summary>
        public int ThumbsPerPage
        {
            // No event and no persistence. Neither Load nor Save touches ThumbsPerPage, so it
            // keeps its constructor or copied value.
            get { return _ThumbsPerPage; }
            set { 
                _ThumbsPerPage = value;
            }
        }

        /// <summary>
        /// Imposta se paginare
        /// </summary>
        public bool IsAllowedPaging
        {
            // Plain flag with no event. It is not handled by Load or Save.
            get { return _IsAllowedPaging; }
            set { _IsAllowedPaging = value; }
        }


        /// <summary>
        /// Utilizzata per forzare la visualizzazione della prima pagina in SourcePanel
        /// - quando main form viene maximizzato
        /// - quando dalla tabs si chiude l'editing di una thumb
        /// </summary>
        public bool IsShowedFirstPage
        {
            // Plain flag with no event. Whoever reads it decides when to reset it.
            get { return _IsShowedFirstPage; }
            set { _IsShowedFirstPage = value; }
        }

        /// <summary>
        /// larghezza Thumbs
        /// </summary>
        public int ThumbWidth
        {
            get { return _ThumbWidth; }
            set { _ThumbWidth = value;
                // No range check is made; any int is stored, announced and saved.
                if (ValueChanged != null)
                {
                    if (_IsPropertiesSavingEnabled)
                    {
                        Properties.Settings.Default.ThumbWidth = _ThumbWidth;
                        Properties.Settings.Default.Save();
                    }
                    
                    ValueChanged();
                }
            }
        }

        /// <summary>
        /// altezza Thumbs
        /// </summary>
        public int ThumbHeight
        {
            get { return _ThumbHeight; }
            set { _ThumbHeight = value;
                // Saved under the ThumbHeight setting, with the same subscriber and saving-flag
                // conditions as ThumbWidth.
                if (ValueChanged != null)
                {
                    if (_IsPropertiesSavingEnabled)
                    {
                        Properties.Settings.Default.ThumbHeight = _ThumbHeight;
                        Properties.Settings.Default.Save();
                    }
                    
                    ValueChanged();
                }
            }
        }

        /// <summary>
        /// Imposta il numero massimo di Thumb che è possibile visualizzare in una diretoria
        /// </summary>
        public int MaxThumbsCount
        {
            get { return _MaxThumbsCount; }
            set { _MaxThumbsCount = value;
                // Saved only when a ValueChanged handler exists and saving is enabled. No lower or
                // upper bound is enforced.
                if (ValueChanged != null)
                {
                    if (_IsPropertiesSavingEnabled)
                    {
                        Properties.Settings.Default.MaxThumbsCount = _MaxThumbsCount;
                        Properties.Settings.Default.Save();
                    }
                  
                    ValueChanged();
                }
            }
        }

        /// <summary>
        /// Imposta lo spazzolino per le Thumbs
        /// </summary>
        public Brush ThumbBackgroundBrush
        {
            get { return _ThumbBackgroundBrush; }
            set { _ThumbBackgroundBrush = value;
                if (ValueChanged != null)
                {
                    if (_IsPropertiesSavingEnabled)
                    {
                        // Only the Color of a SolidColorBrush can be stored. Any other Brush type
                        // makes this cast throw after the field has already been assigned.
                        Properties.Settings.Default.ThumbBackgroundBrush = ((SolidColorBrush)_ThumbBackgroundBrush).Color;
                        Properties.Settings.Default.Save();
                    }
               
                    ValueChanged();
                }
            }
        }

        /// <summary>
        /// Imposta la percentuale di compressione per le immagini
        /// </summary>
        public int ImageSizePercentage
        {
            get { return _ImageSizePercentage; }
            // No range check is made, so values outside 0–100 are stored unchanged.
            set { _ImageSizePercentage = value;
                if(ValueChanged != null)
                {
                    if (_IsPropertiesSavingEnabled)
                    {
                        Properties.Settings.Default.ImageSizePercentage = _ImageSizePercentage;
                        Properties.Settings.Default.Save();
                    }
               
                    ValueChanged();
                }
            }
        }

        /// <summary>
        /// Imposta la compressione delle immagini
        /// </summary>
        public bool IsSavingImage
        {
            get { return _IsSavingImage; }

            set { _IsSavingImage = value;
                // Persisted under IsSavingImage, with the same conditions as the other
                // ValueChanged setters.
                if (ValueChanged != null)
                {
                    if (_IsPropertiesSavingEnabled)
                    {
                        Properties.Settings.Default.IsSavingImage = _IsSavingImage;
                        Properties.Settings.Default.Save();
                    }
              
                    ValueChanged();
                }
            }
        }

        /// <summary>
        /// Imposta se la Thumb ha immagine stretched
        /// </summary>
        public bool IsStretchedImage
        {
            get { return _IsStretchedImage; }
            set
            {
                // Unlike the other ValueChanged setters, this one only notifies. The stretch flag
                // is not saved, and Load does not restore it.
                _IsStretchedImage = value;

                if (ValueChanged != null)
                {
                    ValueChanged();
                }
            }
        }

        /// <summary>
        /// Imposta se la Thumb ha immagine di preview
        /// </summary>
        public bool IsBeveledImage
        {
            get { return _IsBeveledImage; }
            // Plain flag with neither event nor persistence.
            set { _IsBeveledImage = value; }
        }

        /// <summary>
        /// Impostazione della visualizzazione del testo di info 
        /// </summary>
        public bool IsSizeVisible
        {
            get { return _IsSizeVisible; }
            set { _IsSizeVisible = value;
                // Each visibility flag is saved under the setting of the same name, and only when
                // a ValueChanged handler is attached.
                if (ValueChanged != null)
                {
                    if (_IsPropertiesSavingEnabled)
                    {
                        Properties.Settings.Default.IsSizeVisible = _IsSizeVisible;
                        Properties.Settings.Default.Save();
                    }
                   
                    ValueChanged();
                }
            }
        }
        public bool IsStitchCountVisible
        {
            get { return _IsStitchCountVisible; }
            set { _IsStitchCountVisible = value;
                if (ValueChanged != null)
                {
                    if (_IsPropertiesSavingEnabled)
                    {
                        Properties.Settings.Default.IsStitchCountVisible = _IsStitchCountVisible;
                        Properties.Settings.Default.Save();
                    }
                   
                    ValueChanged();
                }
            }
        }
        public bool IsColorCountVisible
        {
            get { return _IsColorCountVisible; }
            set { _IsColorCountVisible = value;
                if (ValueChanged != null)
                {
                    if (_IsPropertiesSavingEnabled)
                    {
                        Properties.Settings.Default.IsColorCountVisible = _IsColorCountVisible;
                        Properties.Settings.Default.Save();
                    }
                  
                    ValueChanged();
                }
            }
        }

        public bool IsLastWriteTimeVisible
        {
            get { return _IsLastWriteTimeVisible; }
            set
            {
                _IsLastWriteTimeVisible = value;
                if (ValueChanged != null)
                {
                    if (_IsPropertiesSavingEnabled)
                    {
                        Properties.Settings.Default.IsLastWriteTimeVisible = _IsLastWriteTimeVisible;
                        Properties.Settings.Default.Save();
                    }
                   
                    ValueChanged();
                }
            }
        }

        public bool IsCommandsVisible
        {
            get { return _IsCommandsVisible; }
            set
            {
                // Stored under IsCommandsVisible and restored by Load.
                _IsCommandsVisible = value;
                if (ValueChanged != null)
                {
                    if (_IsPropertiesSavingEnabled)
                    {
                        Properties.Settings.Default.IsCommandsVisible = _IsCommandsVisible;
                        Properties.Settings.Default.Save();
                    }
                    
                    ValueChanged();
                }
            }
        }

        public bool IsGenericThumbnail
        {
            get { return _IsGenericThumbnail; }
            set { _IsGenericThumbnail = value;
                // Stored under the IsGenericThumb setting, which Load and Save also use.
                if (ThumbChanged != null)
                {
                    if (_IsPropertiesSavingEnabled)
                    {
                        Properties.Settings.Default.IsGenericThumb = _IsGenericThumbnail;
                        Properties.Settings.Default.Save();
                    }
                    ThumbChanged();
                }
            }
        }

        //1.0.4.5:se sono in edit mode l'oggetto properties non deve salvare le impostazioni nelle property value
        //ma deve usare i valori salvati per resettare allo stato originario.

       
        /// <summary>
        /// Carica le impostazioni salvate da una precedente sessione di lavoro
        /// </summary>
        public bool Load()
        {
            // Stays true unless any statement in the try block throws.
            bool ret = true;
            try
            {
                // Fields are assigned directly rather than through the setters, so loading raises
                // no events and writes nothing back to settings.
                _SourceType = (UtilityCode.SOURCE_TYPE)Properties.Settings.Default.SourceType;
                _ServerType = (Archive_SelriRa.ServerCredentials.SQL_SERVER_TYPE)Properties.Settings.Default.ServerType;
                _ExplorerFolderPath = Properties.Settings.Default.ExplorerFolderPath;
                // An empty or null stored path falls back to c:\, so FolderPath always starts with
                // a non-empty value.
                if (string.IsNullOrEmpty(_ExplorerFolderPath))
                {
                    _ExplorerFolderPath = @"c:\";
                }
                // FolderPath is reset to the explorer path whatever the loaded SourceType is.
                _FolderPath = _ExplorerFolderPath;
                // Filters is read back in its stored form, which the Filters setter saved with the
                // *.* wildcards removed.
                _Filters = Properties.Settings.Default.Filters;
                // FullFilters is cleared first, so repeated Load calls rebuild it instead of
                // appending to the previous list.
                _FullFilters = string.Empty;

                // The filter list comes from an embedded XML resource, not from user settings. If
                // the resource is empty, FullFilters stays empty.
                string xmlFiltersStr = Properties.Resources.Filters;

                if (!string.IsNullOrEmpty(xmlFiltersStr))
                {                    
                    using (TextReader reader = new StringReader(xmlFiltersStr))
                    {
                        var doc = new System.Xml.XmlDocument();
                        doc.Load(reader);

                        //carico i filtri
                        System.Xml.XmlNode root = doc.DocumentElement;
                        // Extension texts of the Filter children of the root element are joined
                        // with semicolons in document order. For example, Extension values "*.a"
                        // then "*.b" give "*.a;*.b".
                        System.Xml.XmlNodeList nodes = root.SelectNodes("Filter");
                        for (int i = 0; i < nodes.Count - 1; i++)
                        {
                            // A Filter node with no Extension child makes SelectSingleNode return
                            // null. The resulting exception is caught below, and Load returns
                            // false.
                            var ext = nodes[i].SelectSingleNode("Extension").InnerText;
                            if (_FullFilters == string.Empty)
                            {
                                _FullFilters = ext;
                            }
                            else
                            {
                                _FullFilters += (";" + ext);
                            }
                        }
                    }
                }
                
                _SearchFullMode = Properties.Settings.Default.SearchFullMode;
                _SortField = Properties.Settings.Default.SortField;
                // Any stored value other than 1 is read as Ascending.
                _SortDirection = ListSortDirection.Ascending;
                if (Properties.Settings.Default.SortDirection == 1)
                {
                    _SortDirection = ListSortDirection.Descending;
                }
                _ThumbWidth = Properties.Settings.Default.ThumbWidth;
                _ThumbHeight = Properties.Settings.Default.ThumbHeight;
                _MaxThumbsCount = Properties.Settings.Default.MaxThumbsCount;
                // A new SolidColorBrush is built from the stored Color, so later casts to
                // SolidColorBrush succeed.
                _ThumbBackgroundBrush = new SolidColorBrush(Properties.Settings.Default.ThumbBackgroundBrush);
                _ImageSizePercentage = Properties.Settings.Default.ImageSizePercentage;
                _IsSavingImage = Properties.Settings.Default.IsSavingImage;
                _IsSizeVisible = Properties.Settings.Default.IsSizeVisible;
                _IsStitchCountVisible = Properties.Settings.Default.IsStitchCountVisible;
                _IsColorCountVisible = Properties.Settings.Default.IsColorCountVisible;
                _IsLastWriteTimeVisible = Properties.Settings.Default.IsLastWriteTimeVisible;
                _IsCommandsVisible = Properties.Settings.Default.IsCommandsVisible;
                _IsGenericThumbnail = Properties.Settings.Default.IsGenericThumb;
            }
            catch (Exception)
            {
                // Fields assigned before the failure keep their newly loaded values, and the rest
                // keep their previous ones.
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Writes the persisted fields regardless of IsPropertiesSavingEnabled and raises no
        /// events. It returns false if anything throws.
        /// </summary>
        public bool Save()
        {
            bool ret = true;
            try
            {
                Properties.Settings.Default.SourceType = (short)_SourceType;
                Properties.Settings.Default.ServerType = (short)_ServerType;
                Properties.Settings.Default.ExplorerFolderPath = _ExplorerFolderPath;
                // The in-memory filter string is written as it stands, without the wildcard
                // stripping that the Filters setter applies.
                Properties.Settings.Default.Filters = _Filters;
                Properties.Settings.Default.SearchFullMode = _SearchFullMode;
                Properties.Settings.Default.SortField = _SortField;
                Properties.Settings.Default.SortDirection = (short)_SortDirection;
                Properties.Settings.Default.ThumbWidth = _ThumbWidth;
                Properties.Settings.Default.ThumbHeight = _ThumbHeight;
                Properties.Settings.Default.MaxThumbsCount = _MaxThumbsCount;
                // The same SolidColorBrush cast as in the setter applies. If it throws, the
                // Settings.Save call below is skipped.
                Properties.Settings.Default.ThumbBackgroundBrush = ((SolidColorBrush)_ThumbBackgroundBrush).Color;
                Properties.Settings.Default.ImageSizePercentage = _ImageSizePercentage;
                Properties.Settings.Default.IsSavingImage = _IsSavingImage;
                Properties.Settings.Default.IsSizeVisible = _IsSizeVisible;
                Properties.Settings.Default.IsStitchCountVisible = _IsStitchCountVisible;
                Properties.Settings.Default.IsColorCountVisible = _IsColorCountVisible;
                Properties.Settings.Default.IsLastWriteTimeVisible = _IsLastWriteTimeVisible;
                Properties.Settings.Default.IsCommandsVisible = _IsCommandsVisible;
                Properties.Settings.Default.IsGenericThumb = IsGenericThumbnail;
                
                // A single Save call follows all the assignments. If an earlier assignment throws,
                // the values already assigned stay in Settings.Default in memory but are not saved
                // by this call.
                Properties.Settings.Default.Save();
            }
            catch (Exception)
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Persists only SearchFullMode, since its setter never writes to settings itself.
        /// </summary>
        public bool SaveSearchMode()
        {
            bool ret = true;
            try
            {
                Properties.Settings.Default.SearchFullMode = _SearchFullMode;
               
                Properties.Settings.Default.Save();
            }
            catch (Exception)
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Persists only SourceType, even when the setter skipped saving because no handler was
        /// attached or saving was disabled.
        /// </summary>
        public bool SaveSourceType()
        {
            bool ret = true;
            try
            {
                Properties.Settings.Default.SourceType = (short)_SourceType;

                Properties.Settings.Default.Save();
            }
            catch (Exception)
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Persists only ServerType, stored as a short like in the setter.
        /// </summary>
        public bool SaveServerType()
        {
            bool ret = true;
            try
            {
                Properties.Settings.Default.ServerType = (short)_ServerType;

                Properties.Settings.Default.Save();
            }
            catch (Exception)
            {
                ret = false;
            }

            return ret;
        }
    }
    
}
