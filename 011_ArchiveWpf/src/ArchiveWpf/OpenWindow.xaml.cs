/*
 * Shows an archive browser page inside a dialog and reports which files the user picked. The
 * constructor first restores the window geometry and picks a start folder and filter for the
 * requested browser operation. These come from saved settings, with a fallback to a user-profile
 * or registry-based folder. It then builds the page with those values and navigates the frame to
 * it. In open or add mode, a page selection or the button gathers the real paths of the selected
 * entries into SelectedFiles and closes the window. On closing, the page's folder, filter and the
 * window geometry are written back to settings before the page is disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Windows.Shapes;

using EmbroideryRequest;

namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for OpenWindow.xaml
    /// </summary>
    public partial class OpenWindow : Window
    {
        /// <summary>
        /// Start folder handed to the ArchivePage constructor; filled by LoadProperties and left
        /// empty when neither a saved setting nor a fallback supplies one.
        /// </summary>
        private string _openDirPath = string.Empty;
        /// <summary>
        /// Filter string handed to the page; stays empty for BrowserOperation.None and for any
        /// operation LoadProperties does not list.
        /// </summary>
        private string _openFilters = string.Empty;
        /// <summary>
        /// Created once in the constructor; the handlers check it for null before touching it.
        /// </summary>
        private ArchivePage _ArchivePage;
        /// <summary>
        /// Backing list for SelectedFiles; each confirmation clears it before refilling, so it only
        /// ever holds the latest selection.
        /// </summary>
        private List<string> _SelectedFiles;
        /// <summary>
        /// Selects which saved path and filter pair LoadProperties reads and SaveProperties writes.
        /// </summary>
        private BrowserOperation _BrowserOperation;
        /// <summary>
        /// Resolves the localized Open or Add caption for the action button from this window's
        /// resources.
        /// </summary>
        private BellarioMultiLanguages.LanguageManager _LanguageManager;

        /// <summary>
        /// The setter swaps the instance, so later confirmations fill the new list rather than the
        /// one a caller may already hold.
        /// </summary>
        public List<string> SelectedFiles
        {
            get { return _SelectedFiles; }
            set { _SelectedFiles = value; }
        }

        /// <summary>
        /// intOpenDialogMode is cast straight to ArchivePage.OPEN_DIALOG_MODE; any mode other than
        /// OPEN or ADD hides the action button and never subscribes to the page's selection event,
        /// so SelectedFiles stays empty.
        /// </summary>
        public OpenWindow(short intOpenDialogMode, BrowserOperation Operation = BrowserOperation.None, EmbrRequest EmbrReq = null)
        {
            InitializeComponent();

            _LanguageManager = new BellarioMultiLanguages.LanguageManager(this.Resources);

            // Browser Operation
            this._BrowserOperation = Operation;

            // Must run before the page is built, because it fills _openDirPath and _openFilters,
            // which the ArchivePage constructor receives.
            this.LoadProperties();

            // Set operation
            ArchivePage.OPEN_DIALOG_MODE opMode = (ArchivePage.OPEN_DIALOG_MODE)intOpenDialogMode;
            // The page also receives the same browser operation and the request object unchanged.
            this._ArchivePage = new ArchivePage(opMode, _openDirPath, _openFilters, Operation, EmbrReq);
            // OPEN and ADD differ only in the button caption; both close the window on a page
            // selection.
            switch (opMode)
            {
                case ArchivePage.OPEN_DIALOG_MODE.OPEN:
                    // Every selection raised by the page goes to ArchivePage_SelectionChanged,
                    // which collects the paths and closes the window.
                    this._ArchivePage.SelectionChanged += new ArchivePage.SelectionChangedHandler(this.ArchivePage_SelectionChanged);
                    this.btnOpenAdd.Content = _LanguageManager.GetStringResource("OpenWindow_Open");
                    this.btnOpenAdd.Visibility = Visibility.Visible;
                    break;
                case ArchivePage.OPEN_DIALOG_MODE.ADD:
                    this._ArchivePage.SelectionChanged += new ArchivePage.SelectionChangedHandler(this.ArchivePage_SelectionChanged);
                    this.btnOpenAdd.Content = _LanguageManager.GetStringResource("OpenWindow_Add");
                    this.btnOpenAdd.Visibility = Visibility.Visible;
                    break;
                default:
                    this.btnOpenAdd.Visibility = Visibility.Hidden;
                    break;
            }

            this._SelectedFiles = new List<string>();

            // Wired here so settings are saved and the page is disposed on every close path,
            // including the Close call in the selection handler.
            this.Closing += new System.ComponentModel.CancelEventHandler(Window_Closing);

            // Navigate to the ArchivePage
            MainFrame.NavigationService.Navigate(this._ArchivePage);
        }

        /// <summary>
        /// Saves before disposing, since SaveProperties reads the page's ThumbsProps; nothing
        /// happens if the page was never created.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (this._ArchivePage != null)
            {
                this.SaveProperties();

                this._ArchivePage.DisposeAll();
            }
        }

        /// <summary>
        /// Rebuilds the selection from scratch. It reads from the MySQL list when the static
        /// ArchivePage.IsUsingMySql is true, otherwise from the SQL Server list. From that list it
        /// keeps entries whose IsSelected is true, in list order, and maps each through
        /// GetRealFilePath. For example, entries A (selected), B and C (selected) give [path of A,
        /// path of C]. The window closes even when nothing is selected, which leaves an empty list.
        /// </summary>
        private void ArchivePage_SelectionChanged()
        {
            this._SelectedFiles.Clear();

            if (ArchivePage.IsUsingMySql == true)
            {
                IEnumerable<string> ResultSelectedFiles = from p in this._ArchivePage.MySqlBrowserFilesList
                                                          where p.IsSelected == true
                                                          select p.GetRealFilePath();

                this._SelectedFiles.AddRange(ResultSelectedFiles);
            }
            else
            {
                IEnumerable<string> ResultSelectedFiles = from p in this._ArchivePage.SqlServerBrowserFilesList
                                                          where p.IsSelected == true
                                                          select p.GetRealFilePath();

                this._SelectedFiles.AddRange(ResultSelectedFiles);
            }

            // Closing raises Window_Closing, which saves settings and disposes the page.
            this.Close();
        }

        /// <summary>
        /// Confirms through the same path as a selection made inside the page.
        /// </summary>
        private void btnOpenAdd_Click(object sender, RoutedEventArgs e)
        {
            this.ArchivePage_SelectionChanged();
        }

        /// <summary>
        /// Opens the thumbnail settings as a modal dialog owned by this window and gives it the
        /// page to act on.
        /// </summary>
        private void btnThumbnailSettings_Click(object sender, RoutedEventArgs e)
        {
            if (_ArchivePage != null)
            {
                ThumbSettingsWindow thumbSettingsWindow = new ThumbSettingsWindow(this._ArchivePage) { Owner = this };
                thumbSettingsWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Only F3 is handled: it asks the page to manage its search popup; other keys pass
        /// through.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.F3) && (this._ArchivePage != null))
            {
                this._ArchivePage.ManageSearchPopup();
            }
        }

        /// <summary>
        /// Restores geometry and picks the start folder and filter. A saved maximized flag wins
        /// over the saved bounds. For None, only the general folder is read and the filter stays
        /// empty. Every other listed operation maps to its own settings pair. Some fall back, when
        /// the saved path is empty, to a folder under the user profile or under a path read from
        /// the local-machine registry. Some use a fixed extension filter instead of a saved one.
        /// </summary>
        private void LoadProperties()
        {
            // Window size
            if (Properties.Settings.Default.OpenWindowMaximized == true)
            {
                this.WindowState = WindowState.Maximized;
            }
            else
            {
                this.Top = Properties.Settings.Default.OpenWindowTop;
                this.Left = Properties.Settings.Default.OpenWindowLeft;
                this.Width = Properties.Settings.Default.OpenWindowWidth;
                this.Height = Properties.Settings.Default.OpenWindowHeight;
            }

            // Returns early so the per-operation switch is skipped and _openFilters keeps its
            // empty initial value.
            if (_BrowserOperation == BrowserOperation.None)
            {
                _openDirPath = Properties.Settings.Default.OpenWindowDirPath;
                return;
            }

            switch (_BrowserOperation)
            {
                case BrowserOperation.OpenM3:
                    _openDirPath = Properties.Settings.Default.OpenM3Path;
                    if (_openDirPath.Length == 0)
                    {
                        // Fallback builds a folder under the current user's profile directory when
                        // no path was saved.
                        _openDirPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile) + "\\selrira\\millenniumiii samples";
                    }
                    _openFilters = Properties.Settings.Default.OpenM3Filter;
                    break;
                case BrowserOperation.OpenFcs:
                    _openDirPath = Properties.Settings.Default.OpenFcsPath;
                    if (_openDirPath.Length == 0)
                    {
                        // GetValue is given null as default, so a missing value leaves rootKey
                        // null and the start folder stays empty.
                        String rootKey = (String)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Bellario_UD\\Focus2k", "AppPath", null); // c:\Focus2k
                        if (rootKey != null)
                        {
                            _openDirPath = rootKey + "\\Samples";
                        }
                    }
                    _openFilters = Properties.Settings.Default.OpenFcsFilter;
                    break;
                case BrowserOperation.InsertM3:
                // These three operations share one saved path and filter, so a folder chosen in
                // any of them becomes the start folder of the others.
                case BrowserOperation.InsertSewingMapM3:
                case BrowserOperation.InsertPanTensionM3:
                    _openDirPath = Properties.Settings.Default.InsertM3Path;
                    if (_openDirPath.Length == 0)
                    {
                        _openDirPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile) + "\\selrira\\millenniumiii samples";
                    }
                    _openFilters = Properties.Settings.Default.InsertM3Filter;
                    break;
                case BrowserOperation.InsertEmbrFcs:
                    _openDirPath = Properties.Settings.Default.InsertEmbFcsPath;
                    _openFilters = Properties.Settings.Default.InsertEmbFcsFilter;
                    break;
                case BrowserOperation.InsertEmbrImagequantizationFcs:
                    _openDirPath = Properties.Settings.Default.InsertEmbImageFcsPath;
                    _openFilters = Properties.Settings.Default.InsertEmbImageFcsFilter;
                    break;
                case BrowserOperation.InsertFcs:
                    _openDirPath = Properties.Settings.Default.InsertFcsPath;
                    _openFilters = Properties.Settings.Default.InsertFcsFilter;
                    break;
                case BrowserOperation.InsertImage:
                    _openDirPath = Properties.Settings.Default.InsertImagePath;
                    _openFilters = Properties.Settings.Default.InsertImageFilter;
                    break;
                case BrowserOperation.InsertCxmFrame:
                    _openDirPath = Properties.Settings.Default.InsertFramePath;
                    // Fixed filter; SaveProperties stores only the folder for this operation, so
                    // the filter is never read from settings.
                    _openFilters = "*.cxm";
                    break;
                case BrowserOperation.InsertCxmFrameMac:
                    _openDirPath = Properties.Settings.Default.InsertMacFramePath;
                    _openFilters = "*.cxm";
                    break;
                case BrowserOperation.InsertM3Motif:
                    _openDirPath = Properties.Settings.Default.InsertMotifPath;
                    if (_openDirPath.Length == 0)
                    {
                        String rootKey = (String)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Bellario_UD\\Millennium3", "Path", null); // c:\m3
                        if (rootKey != null)
                        {
                            _openDirPath = rootKey + "\\SystemSamples\\Motifs";
                        }
                    }
                    _openFilters = "*.cxm";
                    break;
                case BrowserOperation.InsertHpgl:
                    _openDirPath = Properties.Settings.Default.InsertHpglPath;
                    _openFilters = "*.plt";
                    break;
                case BrowserOperation.InsertMetafile:
                    _openDirPath = Properties.Settings.Default.InsertMetafilePath;
                    _openFilters = Properties.Settings.Default.InsertMetafileFilter;
                    break;
                case BrowserOperation.InsertMetafileWMF:
                    _openDirPath = Properties.Settings.Default.InsertMetafileWmfPath;
                    _openFilters = "*.wmf";
                    break;
                case BrowserOperation.InsertMetafileEMF:
                    _openDirPath = Properties.Settings.Default.InsertMetafileEmfPath;
                    _openFilters = "*.emf";
                    break;
                case BrowserOperation.InsertAutoCad:
                    _openDirPath = Properties.Settings.Default.InsertAutodeskPath;
                    _openFilters = Properties.Settings.Default.InsertAutodeskFilter;
                    break;
                case BrowserOperation.InsertShapes:
                    _openDirPath = Properties.Settings.Default.InsertShapesPath;
                    _openFilters = Properties.Settings.Default.InsertShapesFilter;
                    break;
                case BrowserOperation.OpenM3backup:
                    // Backup folders come from current-user registry values with an empty-string
                    // default rather than from settings, and SaveProperties does not write them
                    // back.
                    _openDirPath = (String)Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Bellario_UD\\AES\\EmbBrowser", "OpenBackupM3Path", string.Empty);
                    _openFilters = "*.cxm";
                    break;
                case BrowserOperation.OpenFCSbackup:
                    _openDirPath = (String)Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\BELLARIO_UD - Local AppWizard-Generated Applications\\FocusCut III\\EmbBrowser", "OpenBackupFcsPath", string.Empty);
                    _openFilters = "*.fcs";
                    break;
                case BrowserOperation.InsertMotifFcs:
                    _openDirPath = Properties.Settings.Default.InsertMotifFcsPath;
                    _openFilters = Properties.Settings.Default.InsertMotifFcsFilter;
                    break;
                case BrowserOperation.InsertBackground:
                    _openDirPath = Properties.Settings.Default.InsertBackgroundPath;
                    if (_openDirPath.Length == 0)
                    {
                        String rootKey = (String)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Bellario_UD\\Millennium3", "Path", null); // c:\m3
                        if (rootKey != null)
                        {
                            _openDirPath = rootKey + "\\SystemSamples\\Backgrounds";
                        }
                    }
                    _openFilters = Properties.Settings.Default.InsertBackgroundFilter;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs from Window_Closing. It writes the page's current folder and, where the operation
        /// keeps a saved filter, the cleaned filter into settings. It then stores the window
        /// geometry and saves.
        /// </summary>
        private void SaveProperties()
        {
            if (_BrowserOperation == BrowserOperation.None)
            {
                Properties.Settings.Default.OpenWindowDirPath = this._ArchivePage.ThumbsProps.FolderPath;
            }
            else
            {
                string filter; // This is like: .CXM Media (*.cxm)|*.CXM Media (*.cxm)|All valid files|*.cxm;*.ref;*.fcs;*.emb;*.eqp;*.ap2;*.tpm8;*.dxf;*.dst;*.ecd;*.vp3|All files|*.*" // but we need: *.cxm
                // The two replacements strip the all-files pattern. For example, "*.cxm;*.ref;*.*"
                // becomes "*.cxm;*.ref" after the first, and a filter that is only "*.*" becomes
                // empty after the second.
                filter = this._ArchivePage.ThumbsProps.Filters.Replace(";*.*", ""); // remove 'All files' 
                filter = filter.Replace("*.*", ""); // remove 'All files' 

                // Cases mirror LoadProperties. Operations with a fixed filter store only the
                // folder, and the backup operations fall to default, so nothing is stored for
                // them.
                switch (_BrowserOperation)
                {
                    case BrowserOperation.OpenM3:
                        Properties.Settings.Default.OpenM3Path = this._ArchivePage.ThumbsProps.FolderPath;
                        Properties.Settings.Default.OpenM3Filter = filter;
                        break;
                    case BrowserOperation.OpenFcs:
                        Properties.Settings.Default.OpenFcsPath = this._ArchivePage.ThumbsProps.FolderPath;
                        Properties.Settings.Default.OpenFcsFilter = filter;
                        break;
                    case BrowserOperation.InsertM3:
                    case BrowserOperation.InsertSewingMapM3:
                    case BrowserOperation.InsertPanTensionM3:
                        Properties.Settings.Default.InsertM3Path = this._ArchivePage.ThumbsProps.FolderPath;
                        Properties.Settings.Default.InsertM3Filter = filter;
                        break;
                    case BrowserOperation.InsertEmbrFcs:
                        Properties.Settings.Default.InsertEmbFcsPath = this._ArchivePage.ThumbsProps.FolderPath;
                        Properties.Settings.Default.InsertEmbFcsFilter = filter;
                        break;
                    case BrowserOperation.InsertEmbrImagequantizationFcs:
                        Properties.Settings.Default.InsertEmbImageFcsPath = this._ArchivePage.ThumbsProps.FolderPath;
                        Properties.Settings.Default.InsertEmbImageFcsFilter = filter;
                        break;
                    case BrowserOperation.InsertFcs:
                        Properties.Settings.Default.InsertFcsPath = this._ArchivePage.ThumbsProps.FolderPath;
                        Properties.Settings.Default.InsertFcsFilter = filter;
                        break;
                    case BrowserOperation.InsertImage:
                        Properties.Settings.Default.InsertImagePath = this._ArchivePage.ThumbsProps.FolderPath;
                        Properties.Settings.Default.InsertImageFilter = filter;
                        break;
                    case BrowserOperation.InsertCxmFrame:
                        Properties.Settings.Default.InsertFramePath = this._ArchivePage.ThumbsProps.FolderPath;
                        break;
                    case BrowserOperation.InsertCxmFrameMac:
                        Properties.Settings.Default.InsertMacFramePath = this._ArchivePage.ThumbsProps.FolderPath;
                        break;
                    case BrowserOperation.InsertM3Motif:
                        Properties.Settings.Default.InsertMotifPath = this._ArchivePage.ThumbsProps.FolderPath;
                        break;
                    case BrowserOperation.InsertHpgl:
                        Properties.Settings.Default.InsertHpglPath = this._ArchivePage.ThumbsProps.FolderPath;
                        break;
                    case BrowserOperation.InsertMetafile:
                        Properties.Settings.Default.InsertMetafilePath = this._ArchivePage.ThumbsProps.FolderPath;
                        Properties.Settings.Default.InsertMetafileFilter = filter;
                        break;
                    case BrowserOperation.InsertMetafileWMF:
                        Properties.Settings.Default.InsertMetafileWmfPath = this._ArchivePage.ThumbsProps.FolderPath;
                        break;
                    case BrowserOperation.InsertMetafileEMF:
                        Properties.Settings.Default.InsertMetafileEmfPath = this._ArchivePage.ThumbsProps.FolderPath;
                        break;
                    case BrowserOperation.InsertAutoCad:
                        Properties.Settings.Default.InsertAutodeskPath = this._ArchivePage.ThumbsProps.FolderPath;
                        Properties.Settings.Default.InsertAutodeskFilter = filter;
                        break;
                    case BrowserOperation.InsertShapes:
                        Properties.Settings.Default.InsertShapesPath = this._ArchivePage.ThumbsProps.FolderPath;
                        Properties.Settings.Default.InsertShapesFilter = filter;
                        break;
                    case BrowserOperation.InsertMotifFcs:
                        Properties.Settings.Default.InsertMotifFcsPath = this._ArchivePage.ThumbsProps.FolderPath;
                        Properties.Settings.Default.InsertMotifFcsFilter = filter;
                        break;
                    case BrowserOperation.InsertBackground:
                        Properties.Settings.Default.InsertBackgroundPath = this._ArchivePage.ThumbsProps.FolderPath;
                        Properties.Settings.Default.InsertBackgroundFilter = filter;
                        break;
                    default:
                        break;
                }
            }

            // Window size
            if (this.WindowState == WindowState.Maximized)
            {
                Properties.Settings.Default.OpenWindowMaximized = true;
            }
            else
            {
                Properties.Settings.Default.OpenWindowMaximized = false;
                // ActualWidth and ActualHeight give the rendered size, which is what
                // LoadProperties assigns back to Width and Height.
                Properties.Settings.Default.OpenWindowWidth = this.ActualWidth;
                Properties.Settings.Default.OpenWindowHeight = this.ActualHeight;
                Properties.Settings.Default.OpenWindowTop = this.Top;
                Properties.Settings.Default.OpenWindowLeft = this.Left;
            }

            // Persists all the assignments above; without Save they last only for this process.
            Properties.Settings.Default.Save();
        }        
    }// End class

    /// <summary>
    /// Typed wrapper over CollectionBase for OtherFilter items; the indexer casts on read, so a
    /// non-OtherFilter item added through the untyped IList throws InvalidCastException there.
    /// </summary>
    public class OtherFiltersCollection : System.Collections.CollectionBase
    {

        public OtherFiltersCollection()
        {
        }

        public OtherFilter this[int index]
        {
            get
            {
                return (OtherFilter)(this.List[index]);
            }
            set
            {
                this.List[index] = value;
            }
        }

        /// <summary>
        /// Returns the index at which the item was appended.
        /// </summary>
        public int Add(OtherFilter value)
        {
            return this.List.Add(value);
        }

        public int IndexOf(OtherFilter value)
        {
            return this.List.IndexOf(value);
        }

        /// <summary>
        /// Sorts in place by each filter's Extension, using string's culture-sensitive CompareTo
        /// through AscendingExtensionSorter.
        /// </summary>
        public void Sort()
        {
            System.Collections.IComparer Comparer = new AscendingExtensionSorter();
            this.InnerList.Sort(Comparer);
        }
    }

    
    /// <summary>
    /// File-type filter: the full description plus the extension parsed from its "(*.ext)" part,
    /// stored both with and without the leading star.
    /// </summary>
    public class OtherFilter
    {
        private string _Description;
        private string _Extension;
        private string _ExtensionWithStar;

        public String Description
        {
            get { return this._Description; }
            set { this._Description = value; }
        }
        public String Extension
        {
            get { return this._Extension; }
            set { this._Extension = value; }
        }
        public String ExtensionWithStar
        {
            get { return this._ExtensionWithStar; }
            set { this._ExtensionWithStar = value; }
        }

        /// <summary>
        /// Starts with all three values empty rather than null.
        /// </summary>
        public OtherFilter()
        {
            this._Description = string.Empty;
            this._Extension = string.Empty;
            this._ExtensionWithStar = string.Empty;
        }

        /// <summary>
        /// Takes the first "(*." and the last ")". Start + 2 is the dot and start + 1 the star. For
        /// "CXM Media (*.cxm)" the "(" is at 10 and the ")" at 16. That gives Extension =
        /// Substring(12, 4) = ".cxm" and ExtensionWithStar = Substring(11, 5) = "*.cxm".
        /// </summary>
        public OtherFilter(string description)
        {
            this._Description = description;

            int intStartOfExtension = description.IndexOf("(*.");
            int intEndOfExtension = description.LastIndexOf(")");
            // Without "(*.", without ")", or with the last ")" before "(*.", both extensions stay
            // empty while the description is still kept.
            if (intStartOfExtension >= 0 && intEndOfExtension >= 0 && intStartOfExtension < intEndOfExtension)
            {
                int intTmp = intStartOfExtension + 2;
                this._Extension = description.Substring(intTmp, intEndOfExtension - intTmp);
                intTmp = intStartOfExtension + 1;
                this._ExtensionWithStar = description.Substring(intTmp, intEndOfExtension - intTmp);
            }
            else
            {
                this._Extension = string.Empty;
                this._ExtensionWithStar = string.Empty;
            }
        }
    }// End class


    /// <summary>
    /// Orders OtherFilter items by Extension using string comparison; both arguments are cast, so
    /// non-OtherFilter items throw InvalidCastException.
    /// </summary>
    public class AscendingExtensionSorter : System.Collections.IComparer
    {
        public int Compare(object x, object y)
        {
            OtherFilter tempX = (OtherFilter)x;
            IComparable tempstrX = tempX.Extension;

            OtherFilter tempY = (OtherFilter)y;
            IComparable tempstrY = tempY.Extension;

            return tempstrX.CompareTo(tempstrY);
        }   
    }// End class
}// End namespace
