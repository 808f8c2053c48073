/*
 * Typed access to the archive's per-user settings. Each property reads or writes one named entry
 * through ApplicationSettingsBase's indexer, which loads the user's saved value or, when there is
 * none, converts the DefaultSettingValue text to the property's type. Setting a property changes
 * only the in-memory values until Save is called on the instance. Callers reach all of it through
 * Default, one synchronized instance shared by the process.
 */
namespace ArchiveWpf.Properties
{
    /// <summary>
    /// The archive's user settings (kept per user by ApplicationSettingsBase), with the defaults that the fields they
    /// load into start from.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that concurrent access through the indexer is
        /// serialized. The static field is built once, when the class is first used.
        /// </summary>
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        /// <summary>
        /// Always returns the same instance, so a value set by one caller is seen by every other.
        /// </summary>
        public static Settings Default { get { return defaultInstance; } }

        /// <summary>
        /// The default is the literal text "Default Background", not a file path, and readers get
        /// that text until another value is set.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Default Background")]
        public string BackgroundFilePath
        {
            // The indexer returns object and the getter casts it, so the stored value's type must
            // match the property's type.
            get { return ((string)(this["BackgroundFilePath"])); }
            // The key string must match the property name exactly; an unknown key makes the
            // indexer throw SettingsPropertyNotFoundException.
            set { this["BackgroundFilePath"] = value; }
        }

        /// <summary>
        /// Starts empty for a user with no saved value, and is returned exactly as stored, with no
        /// trimming.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DatabaseName
        {
            // Each string getter here is a plain reference cast of the indexer's value.
            get { return ((string)(this["DatabaseName"])); }
            set { this["DatabaseName"] = value; }
        }

        /// <summary>
        /// Forms a pair with EmailCredentialUser below. Both start empty and are stored
        /// independently, exactly as set.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string EmailCredentialPassword
        {
            get { return ((string)(this["EmailCredentialPassword"])); }
            set { this["EmailCredentialPassword"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string EmailCredentialUser
        {
            get { return ((string)(this["EmailCredentialUser"])); }
            set { this["EmailCredentialUser"] = value; }
        }

        /// <summary>
        /// Starts empty, and no format check is made when it is set.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string EmailFromAddress
        {
            get { return ((string)(this["EmailFromAddress"])); }
            set { this["EmailFromAddress"] = value; }
        }

        /// <summary>
        /// A free-form string that starts empty.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string EmailSignature
        {
            get { return ((string)(this["EmailSignature"])); }
            set { this["EmailSignature"] = value; }
        }

        /// <summary>
        /// The host, port and SSL flag are three separate entries, so changing one never touches
        /// the others.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string EmailSmtpHost
        {
            get { return ((string)(this["EmailSmtpHost"])); }
            set { this["EmailSmtpHost"] = value; }
        }

        /// <summary>
        /// The text "False" is parsed into a bool when the settings load. The getter's (bool)
        /// unboxing needs a bool to be stored under this key.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EmailSmtpIsEnabledSsl
        {
            get { return ((bool)(this["EmailSmtpIsEnabledSsl"])); }
            set { this["EmailSmtpIsEnabledSsl"] = value; }
        }

        /// <summary>
        /// The text "25" becomes the int 25. The setter accepts any int, with no range check.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("25")]
        public int EmailSmtpPort
        {
            // Unboxes to int; a value of any other type stored under this key would throw
            // InvalidCastException here.
            get { return ((int)(this["EmailSmtpPort"])); }
            set { this["EmailSmtpPort"] = value; }
        }

        /// <summary>
        /// Starts empty, and the setter stores whatever string it is given.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ExplorerFolderPath
        {
            get { return ((string)(this["ExplorerFolderPath"])); }
            set { this["ExplorerFolderPath"] = value; }
        }

        /// <summary>
        /// A single string entry, empty by default; any structure inside it is up to the code that
        /// reads it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Filters
        {
            get { return ((string)(this["Filters"])); }
            set { this["Filters"] = value; }
        }

        /// <summary>
        /// An int starting at 100. Nothing clamps it here, so zero or negative values are stored as
        /// given.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int ImageSizePercentage
        {
            get { return ((int)(this["ImageSizePercentage"])); }
            set { this["ImageSizePercentage"] = value; }
        }

        /// <summary>
        /// The Insert… filter and path strings that follow all start empty, and each is saved under
        /// its own key.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertAutodeskFilter
        {
            get { return ((string)(this["InsertAutodeskFilter"])); }
            set { this["InsertAutodeskFilter"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertAutodeskPath
        {
            get { return ((string)(this["InsertAutodeskPath"])); }
            set { this["InsertAutodeskPath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertBackgroundFilter
        {
            get { return ((string)(this["InsertBackgroundFilter"])); }
            set { this["InsertBackgroundFilter"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertBackgroundPath
        {
            get { return ((string)(this["InsertBackgroundPath"])); }
            set { this["InsertBackgroundPath"] = value; }
        }

        /// <summary>
        /// InsertEmbFcsFilter and InsertEmbFcsPath form a filter-and-path pair, like
        /// InsertEmbImageFcs… and InsertFcs… below.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertEmbFcsFilter
        {
            get { return ((string)(this["InsertEmbFcsFilter"])); }
            set { this["InsertEmbFcsFilter"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertEmbFcsPath
        {
            get { return ((string)(this["InsertEmbFcsPath"])); }
            set { this["InsertEmbFcsPath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertEmbImageFcsFilter
        {
            get { return ((string)(this["InsertEmbImageFcsFilter"])); }
            set { this["InsertEmbImageFcsFilter"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertEmbImageFcsPath
        {
            get { return ((string)(this["InsertEmbImageFcsPath"])); }
            set { this["InsertEmbImageFcsPath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertFcsFilter
        {
            get { return ((string)(this["InsertFcsFilter"])); }
            set { this["InsertFcsFilter"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertFcsPath
        {
            get { return ((string)(this["InsertFcsPath"])); }
            set { this["InsertFcsPath"] = value; }
        }

        /// <summary>
        /// InsertFramePath has no matching Insert…Filter entry; InsertHpglPath and
        /// InsertMacFramePath are likewise path-only.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertFramePath
        {
            get { return ((string)(this["InsertFramePath"])); }
            set { this["InsertFramePath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertHpglPath
        {
            get { return ((string)(this["InsertHpglPath"])); }
            set { this["InsertHpglPath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertImageFilter
        {
            get { return ((string)(this["InsertImageFilter"])); }
            set { this["InsertImageFilter"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertImagePath
        {
            get { return ((string)(this["InsertImagePath"])); }
            set { this["InsertImagePath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertM3Filter
        {
            get { return ((string)(this["InsertM3Filter"])); }
            set { this["InsertM3Filter"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertM3Path
        {
            get { return ((string)(this["InsertM3Path"])); }
            set { this["InsertM3Path"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertMacFramePath
        {
            get { return ((string)(this["InsertMacFramePath"])); }
            set { this["InsertMacFramePath"] = value; }
        }

        /// <summary>
        /// InsertMetafileEmfPath, InsertMetafilePath and InsertMetafileWmfPath share the single
        /// InsertMetafileFilter entry.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertMetafileEmfPath
        {
            get { return ((string)(this["InsertMetafileEmfPath"])); }
            set { this["InsertMetafileEmfPath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertMetafileFilter
        {
            get { return ((string)(this["InsertMetafileFilter"])); }
            set { this["InsertMetafileFilter"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertMetafilePath
        {
            get { return ((string)(this["InsertMetafilePath"])); }
            set { this["InsertMetafilePath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertMetafileWmfPath
        {
            get { return ((string)(this["InsertMetafileWmfPath"])); }
            set { this["InsertMetafileWmfPath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertMotifFcsFilter
        {
            get { return ((string)(this["InsertMotifFcsFilter"])); }
            set { this["InsertMotifFcsFilter"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertMotifFcsPath
        {
            get { return ((string)(this["InsertMotifFcsPath"])); }
            set { this["InsertMotifFcsPath"] = value; }
        }

        /// <summary>
        /// InsertMotifPath is a separate key from InsertMotifFcsPath, so the two paths are
        /// remembered independently.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertMotifPath
        {
            get { return ((string)(this["InsertMotifPath"])); }
            set { this["InsertMotifPath"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertShapesFilter
        {
            get { return ((string)(this["InsertShapesFilter"])); }
            set { this["InsertShapesFilter"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InsertShapesPath
        {
            get { return ((string)(this["InsertShapesPath"])); }
            set { this["InsertShapesPath"] = value; }
        }

        /// <summary>
        /// A bool parsed from "False". Each Is… flag is saved on its own, and the defaults differ:
        /// some start True, some False.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsColorCountVisible
        {
            get { return ((bool)(this["IsColorCountVisible"])); }
            set { this["IsColorCountVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsCommandsVisible
        {
            get { return ((bool)(this["IsCommandsVisible"])); }
            set { this["IsCommandsVisible"] = value; }
        }

        /// <summary>
        /// Starts true for a user with no saved value, and stays true until it is set false and
        /// saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsFirstTime
        {
            get { return ((bool)(this["IsFirstTime"])); }
            set { this["IsFirstTime"] = value; }
        }

        /// <summary>
        /// A bool that starts true, parsed from the text "True" when the settings load.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsGenericThumb
        {
            get { return ((bool)(this["IsGenericThumb"])); }
            set { this["IsGenericThumb"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsLastWriteTimeVisible
        {
            get { return ((bool)(this["IsLastWriteTimeVisible"])); }
            set { this["IsLastWriteTimeVisible"] = value; }
        }

        /// <summary>
        /// Another flag that starts true; the getter unboxes the stored bool.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsSavingImage
        {
            get { return ((bool)(this["IsSavingImage"])); }
            set { this["IsSavingImage"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsSizeVisible
        {
            get { return ((bool)(this["IsSizeVisible"])); }
            set { this["IsSizeVisible"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsStitchCountVisible
        {
            get { return ((bool)(this["IsStitchCountVisible"])); }
            set { this["IsStitchCountVisible"] = value; }
        }

        /// <summary>
        /// An int starting at 50. The type allows zero or negative values, and nothing here rejects
        /// them.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public int MaxThumbsCount
        {
            // Unboxes to int like every other int entry.
            get { return ((int)(this["MaxThumbsCount"])); }
            set { this["MaxThumbsCount"] = value; }
        }

        /// <summary>
        /// The Open… filter and path strings mirror the Insert… ones: each is an empty string
        /// stored per user.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OpenFcsFilter
        {
            get { return ((string)(this["OpenFcsFilter"])); }
            set { this["OpenFcsFilter"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OpenFcsPath
        {
            get { return ((string)(this["OpenFcsPath"])); }
            set { this["OpenFcsPath"] = value; }
        }

        /// <summary>
        /// A plain string, not a number or enum, and empty by default.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OpenFileChoice
        {
            get { return ((string)(this["OpenFileChoice"])); }
            set { this["OpenFileChoice"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OpenM3Filter
        {
            get { return ((string)(this["OpenM3Filter"])); }
            set { this["OpenM3Filter"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OpenM3Path
        {
            get { return ((string)(this["OpenM3Path"])); }
            set { this["OpenM3Path"] = value; }
        }

        /// <summary>
        /// A string path stored apart from the Open window's size and position entries.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string OpenWindowDirPath
        {
            get { return ((string)(this["OpenWindowDirPath"])); }
            set { this["OpenWindowDirPath"] = value; }
        }

        /// <summary>
        /// The Open window geometry is four doubles (height 600, width 800, left 0, top 0 by
        /// default) plus OpenWindowMaximized. Each is a separate entry, so updating one leaves the
        /// rest as they were.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        public double OpenWindowHeight
        {
            // Unboxes to double, so the stored value must be a double and not an int.
            get { return ((double)(this["OpenWindowHeight"])); }
            set { this["OpenWindowHeight"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double OpenWindowLeft
        {
            get { return ((double)(this["OpenWindowLeft"])); }
            set { this["OpenWindowLeft"] = value; }
        }

        /// <summary>
        /// Kept apart from the geometry entries, so the saved size and position stay stored while
        /// this flag is true.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool OpenWindowMaximized
        {
            get { return ((bool)(this["OpenWindowMaximized"])); }
            set { this["OpenWindowMaximized"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double OpenWindowTop
        {
            get { return ((double)(this["OpenWindowTop"])); }
            set { this["OpenWindowTop"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800")]
        public double OpenWindowWidth
        {
            get { return ((double)(this["OpenWindowWidth"])); }
            set { this["OpenWindowWidth"] = value; }
        }

        /// <summary>
        /// A bool parsed from "False".
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SearchFullMode
        {
            get { return ((bool)(this["SearchFullMode"])); }
            set { this["SearchFullMode"] = value; }
        }

        /// <summary>
        /// Starts empty. ServerType below is a separate short entry, so the name and type can
        /// change independently.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ServerName
        {
            get { return ((string)(this["ServerName"])); }
            set { this["ServerName"] = value; }
        }

        /// <summary>
        /// A short parsed from "0". The getter unboxes to short, so an int stored under this key
        /// through the indexer would throw InvalidCastException.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public short ServerType
        {
            get { return ((short)(this["ServerType"])); }
            set { this["ServerType"] = value; }
        }

        /// <summary>
        /// A short starting at 0; any short value is accepted.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public short SortDirection
        {
            get { return ((short)(this["SortDirection"])); }
            set { this["SortDirection"] = value; }
        }

        /// <summary>
        /// Empty by default, and stored apart from SortDirection.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SortField
        {
            get { return ((string)(this["SortField"])); }
            set { this["SortField"] = value; }
        }

        /// <summary>
        /// A short starting at 0, like ServerType and SortDirection.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public short SourceType
        {
            get { return ((short)(this["SourceType"])); }
            set { this["SourceType"] = value; }
        }

        /// <summary>
        /// Holds a System.Windows.Media.Color; the default text is turned into a Color by that
        /// type's converter when the settings load.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("#FFFFFFFF")]
        public global::System.Windows.Media.Color ThumbBackgroundBrush
        {
            // Unboxes the stored Color struct, so a value of any other type under this key throws
            // here.
            get { return ((global::System.Windows.Media.Color)(this["ThumbBackgroundBrush"])); }
            set { this["ThumbBackgroundBrush"] = value; }
        }

        /// <summary>
        /// The two thumb dimensions start at 200 wide and 260 high and are independent ints, so no
        /// aspect ratio is kept when one of them changes.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("260")]
        public int ThumbHeight
        {
            get { return ((int)(this["ThumbHeight"])); }
            set { this["ThumbHeight"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("200")]
        public int ThumbWidth
        {
            get { return ((int)(this["ThumbWidth"])); }
            set { this["ThumbWidth"] = value; }
        }

        /// <summary>
        /// Every toolbar has a column index and a row index, all starting at 0, and each index is a
        /// separate int entry.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ToolBarDatabaseToolboxColIndex
        {
            get { return ((int)(this["ToolBarDatabaseToolboxColIndex"])); }
            set { this["ToolBarDatabaseToolboxColIndex"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ToolBarDatabaseToolboxRowIndex
        {
            get { return ((int)(this["ToolBarDatabaseToolboxRowIndex"])); }
            set { this["ToolBarDatabaseToolboxRowIndex"] = value; }
        }

        /// <summary>
        /// Column and row indices for FileExport, independent of the other toolbars' pairs.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ToolBarFileExportColIndex
        {
            get { return ((int)(this["ToolBarFileExportColIndex"])); }
            set { this["ToolBarFileExportColIndex"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ToolBarFileExportRowIndex
        {
            get { return ((int)(this["ToolBarFileExportRowIndex"])); }
            set { this["ToolBarFileExportRowIndex"] = value; }
        }

        /// <summary>
        /// Column and row indices for FileOperations, both starting at 0.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ToolBarFileOperationsColIndex
        {
            get { return ((int)(this["ToolBarFileOperationsColIndex"])); }
            set { this["ToolBarFileOperationsColIndex"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ToolBarFileOperationsRowIndex
        {
            get { return ((int)(this["ToolBarFileOperationsRowIndex"])); }
            set { this["ToolBarFileOperationsRowIndex"] = value; }
        }

        /// <summary>
        /// Column and row indices for Filters, both starting at 0.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ToolBarFiltersColIndex
        {
            get { return ((int)(this["ToolBarFiltersColIndex"])); }
            set { this["ToolBarFiltersColIndex"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ToolBarFiltersRowIndex
        {
            get { return ((int)(this["ToolBarFiltersRowIndex"])); }
            set { this["ToolBarFiltersRowIndex"] = value; }
        }

        /// <summary>
        /// Column and row indices for OrderBy, both starting at 0.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ToolBarOrderByColIndex
        {
            get { return ((int)(this["ToolBarOrderByColIndex"])); }
            set { this["ToolBarOrderByColIndex"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ToolBarOrderByRowIndex
        {
            get { return ((int)(this["ToolBarOrderByRowIndex"])); }
            set { this["ToolBarOrderByRowIndex"] = value; }
        }

        /// <summary>
        /// Column and row indices for ShowDetails, both starting at 0.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ToolBarShowDetailsColIndex
        {
            get { return ((int)(this["ToolBarShowDetailsColIndex"])); }
            set { this["ToolBarShowDetailsColIndex"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ToolBarShowDetailsRowIndex
        {
            get { return ((int)(this["ToolBarShowDetailsRowIndex"])); }
            set { this["ToolBarShowDetailsRowIndex"] = value; }
        }

        /// <summary>
        /// Column and row indices for Source, the last of the toolbar pairs.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ToolBarSourceColIndex
        {
            get { return ((int)(this["ToolBarSourceColIndex"])); }
            set { this["ToolBarSourceColIndex"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ToolBarSourceRowIndex
        {
            get { return ((int)(this["ToolBarSourceRowIndex"])); }
            set { this["ToolBarSourceRowIndex"] = value; }
        }

        /// <summary>
        /// An int starting at 36. Its key spells "Toolbar" with a lowercase b, unlike the ToolBar…
        /// entries, and the indexer key must match that spelling exactly.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("36")]
        public int ToolbarButtonsSize
        {
            get { return ((int)(this["ToolbarButtonsSize"])); }
            set { this["ToolbarButtonsSize"] = value; }
        }

        /// <summary>
        /// WindowHeight and WindowWidth default to 600 and 800, the same as the Open window's size
        /// but under separate keys; unlike the OpenWindow… set, there are no Left, Top or Maximized
        /// entries.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("600")]
        public double WindowHeight
        {
            get { return ((double)(this["WindowHeight"])); }
            set { this["WindowHeight"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("800")]
        public double WindowWidth
        {
            // Unboxes to double, like the other size entries.
            get { return ((double)(this["WindowWidth"])); }
            set { this["WindowWidth"] = value; }
        }
    }
}
