/*
 * Shows one archive file as a WPF thumbnail tile, backed by either a SQL Server record or a MySQL
 * record; the constructors set only one of them, and every method tests the SQL Server one first.
 * The constructors and the Refresh methods copy record data and display settings into the XAML
 * controls. Mouse handlers drive a selection state that is mirrored into the record and reported
 * to the host through events. Double-click, buttons and the context menu open, rename, export or
 * print the file, and renames or note edits reach the record only when the host's FileInfoChanged
 * handler returns true. Printing fills a report XML through M3ComXmlDataManager, then the print
 * form's events call back to render a bitmap and rebuild the report tables.
 */
namespace WpfControls
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using ArchiveWpf;
    using EmbroideryRequest;
    using EmbOperation;
    using ArchiveWpf.SqlServer;
    using ArchiveWpf.MySql;
    using M3PrintForms;
    using M3ComInterface;
    using Microsoft.Win32;

    /// <summary>
    /// Logica di interazione per BrowserThumb.xaml
    /// </summary>
    public partial class BrowserThumb : UserControl
    {
        /// <summary>
        /// RefreshFileInfo raises these with the record, and only when LoadInfoFromFile returns
        /// true to say something was reloaded.
        /// </summary>
        public delegate void SqlServerBrowserFileChangedHandler(SqlServerBrowserFile browserFile);
        public delegate void MySqlBrowserFileChangedHandler(MySqlBrowserFile browserFile);
        /// <summary>
        /// A host subscribes to the event for the backend of the loaded record; the other one is
        /// never raised for this thumb.
        /// </summary>
        public event SqlServerBrowserFileChangedHandler SqlServerBrowserFileChanged;
        public event MySqlBrowserFileChangedHandler MySqlBrowserFileChanged;

        /// <summary>
        /// Handlers get the record in its old state plus the proposed name and notes, and return
        /// whether the change is accepted. btnInfo_Click and MenuItemRenameFile_Click update
        /// FileName, FilePath and Notes in memory only on true, and by then the file has already
        /// been moved on disk.
        /// </summary>
        public delegate bool SqlServerFileInfoChangedHandler(SqlServerBrowserFile browserFile, string newFileName, string newNotes);
        public delegate bool MySqlFileInfoChangedHandler(MySqlBrowserFile browserFile, string newFileName, string newNotes);
        public event SqlServerFileInfoChangedHandler SqlServerFileInfoChanged;
        public event MySqlFileInfoChangedHandler MySqlFileInfoChanged;

        /// <summary>
        /// The IsLocked setter raises this after the record and the menu items are updated. Whether
        /// any handler is attached also turns the lock UI on in SetMenuItemsProperties, and it is
        /// passed as a flag to OpenMIIFile and OpenFocusFile.
        /// </summary>
        public delegate void BrowserThumbChangedHandler(BrowserThumb browserThumb);
        public event BrowserThumbChangedHandler IsLockedPropertyChanged;

        /// <summary>
        /// The IsSelected setter raises this when a record is loaded; the flag is true only when
        /// the selection came from a mouse-down with either Shift key held.
        /// </summary>
        public delegate void BrowserThumbChangedWithShiftHandler(BrowserThumb browserThumb, bool isSelectedShiftPressed);
        public event BrowserThumbChangedWithShiftHandler IsSelectedPropertyChanged;

        /// <summary>
        /// BrowserThumb_MouseDoubleClickOpen raises this; it is the alternative double-click
        /// behaviour, which leaves the opening to the host instead of
        /// BrowserThumb_MouseDoubleClick.
        /// </summary>
        public delegate void BrowserFileOpenHandler(BrowserThumb bt);
        public event BrowserFileOpenHandler BrowserFileOpen;

        /// <summary>
        /// SetOperation is invoked with no null check before opening, before every shapes print and
        /// before several .fcs operations, so a host must attach a handler before those paths can
        /// run. MouseMoveForSelection fires on each mouse move while the left button is held.
        /// </summary>
        public delegate void NotifyOperation();
        public event NotifyOperation SetOperation;
        public event NotifyOperation MouseMoveForSelection;

        // variabili per tenere traccia dei tasti premuti e rilasciati del mouse per fare la selezione del Thumb
        private bool _IsMouseDownChanged;
        /// <summary>
        /// _IsMouseDownChanged is set when MouseDown itself selected the thumb, so the MouseUp that
        /// follows does not toggle it straight back. _IsMouseMove marks a drag, which suppresses
        /// the toggle. Both, and the Shift flag, are reset at the end of every MouseUp.
        /// </summary>
        private bool _IsMouseMove;
        private bool _IsSelectedShiftPressed;

        // --- operazioni su file
        private enum CONTEXT_MENU_OPERATIONS
        {
            /// <summary>
            /// Each value is a position in the item list of the OperationsMenu resource.
            /// SetMenuItemsProperties fetches the LOCK, UNLOCK and RENAME items through these
            /// values, so they must stay in step with the menu's item order.
            /// </summary>
            LOCK = 0,
            UNLOCK = 1,
            EXPORT_TO_LASER = 2,
            EXPORT_TO_CXM = 3,
            RENAME = 4,
            OPEN_FOLDER = 5,
            OTHERS = 6, // no eventi
        }

        // --- contenuto del Thumb
        private SqlServerBrowserFile _SqlServerBrowserFile; // proprietà del file caricato in SQLServer
        /// <summary>
        /// If both records were assigned through the public properties, the SQL Server one would
        /// win everywhere and the MySQL one would be ignored.
        /// </summary>
        private MySqlBrowserFile _MySqlBrowserFile; // proprietà del file caricato in MySql
        /// <summary>
        /// The print forms are kept in fields so their event handlers can call DoPrintReport on the
        /// form being shown; each print click replaces the form.
        /// </summary>
        private PrintForm m_PrintForm;
        private FocusPrintForms.PrintForm m_FocusPrintForm;
        /// <summary>
        /// Resolves the localized texts for labels and message boxes from this control's Resources.
        /// </summary>
        private BellarioMultiLanguages.LanguageManager _LanguageManager;
        /// <summary>
        /// RefreshProperties sets this from the source type, and btnInfo_Click passes it on to
        /// FileInfoWindow.
        /// </summary>
        private bool _IsDatabaseFile;

        // --- proprietà
        public SqlServerBrowserFile SqlServerBrowserFile
        {
            get
            {
                return (_SqlServerBrowserFile);
            }
            // The setter only swaps the reference. It refreshes no control and does not re-run the
            // constructor's button checks, so the caller must call the Refresh methods afterwards.
            set
            {
                _SqlServerBrowserFile = value;
            }
        }
        public MySqlBrowserFile MySqlBrowserFile
        {
            get
            {
                return (_MySqlBrowserFile);
            }
            // The setter only swaps the reference, as for the SQL Server record; no control is
            // refreshed.
            set
            {
                _MySqlBrowserFile = value;
            }
        }

        //-------- Proprietà --------/
        public bool IsLocked
        {
            // Reads the flag from whichever record is loaded, SQL Server first; a thumb with no
            // record counts as unlocked.
            get
            {
                if (SqlServerBrowserFile != null)
                { return (SqlServerBrowserFile.IsLocked); }
                else if (MySqlBrowserFile != null)
                { return (MySqlBrowserFile.IsLocked); }
                return (false);
            }
            // With no record, setting the value does nothing and raises no event. Otherwise the
            // record is written first, so SetMenuItemsProperties sees the new state when it
            // refreshes the lock icon and menu items, and handlers are told only after that.
            set
            {
                if (SqlServerBrowserFile != null)
                {
                    SqlServerBrowserFile.IsLocked = value;
                    SetMenuItemsProperties();


                    if (IsLockedPropertyChanged != null)
                    { IsLockedPropertyChanged(this); }
                }
                else if (MySqlBrowserFile != null)
                {
                    MySqlBrowserFile.IsLocked = value;
                    SetMenuItemsProperties();


                    if (IsLockedPropertyChanged != null)
                    { IsLockedPropertyChanged(this); }
                }
            }
        }
        /// <summary>
        /// The value is a dependency property, so XAML bindings and triggers can react to
        /// selection; it defaults to false. WPF bindings write the value through SetValue without
        /// calling the CLR setter below, so a binding update is not copied into the record and does
        /// not raise IsSelectedPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
           DependencyProperty.Register("IsSelected", typeof(bool), typeof(BrowserThumb),
           new UIPropertyMetadata(false));
            
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set 
            { 
                // The dependency property is written first, so IsSelectedPropertyChanged handlers
                // already read the new value.
                SetValue(IsSelectedProperty, value);

                if (SqlServerBrowserFile != null)
                {
                    SqlServerBrowserFile.IsSelected = value;
                }
                else if (MySqlBrowserFile != null)
                {
                    MySqlBrowserFile.IsSelected = value;

                }

                // An empty thumb, such as one built by the parameterless-file constructor, sends
                // no notification even when handlers exist.
                if (IsSelectedPropertyChanged != null)
                {
                    if ((_SqlServerBrowserFile != null) || (_MySqlBrowserFile != null))
                    {
                        IsSelectedPropertyChanged(this, _IsSelectedShiftPressed);
                    }
                }
                
            }
        }

        //-------- Costruttori --------/
        public BrowserThumb(ref ThumbsProperties tProps)
        {
            // Builds an empty thumb. With no record, IsSelected = false raises nothing, and
            // RefreshProperties leaves the visibility of the stitch and colour rows as the XAML
            // defines it.
            InitializeComponent();
            _LanguageManager = new BellarioMultiLanguages.LanguageManager(this.Resources);
            _SqlServerBrowserFile = null;
            _MySqlBrowserFile = null;
            RefreshProperties(ref tProps);
            imgIcon.Source = null;
            IsSelected = false;
            m_PrintForm = null;
            m_FocusPrintForm = null;
        }
        public BrowserThumb(ref SqlServerBrowserFile bFile, ref ThumbsProperties tProps)
        {
            InitializeComponent();
            _LanguageManager = new BellarioMultiLanguages.LanguageManager(this.Resources);
            // The reference is stored, not copied, so later changes to the record by the caller,
            // such as IsLocked or FileName, show up here.
            _SqlServerBrowserFile = bFile;
            _MySqlBrowserFile = null;
            RefreshProperties(ref tProps);
            imgIcon.Source = null;
            // Selection is restored from the record. No handler can be attached yet, so no event
            // fires.
            IsSelected = bFile.IsSelected;
            m_PrintForm = null;
            m_FocusPrintForm = null;

            // The lower-cased extension of the real path decides which command buttons stay
            // enabled: shapes files lose machine export, images lose export, machine export and
            // print.
            string ext = System.IO.Path.GetExtension(_SqlServerBrowserFile.GetRealFilePath()).ToLower();
            if (IsShapesFile() == true)
            { btnExport_Mac.IsEnabled = false; }
            if (IsImageFile() == true)
            {
                btnExport.IsEnabled = false;
                btnExport_Mac.IsEnabled = false;
                btnPrint.IsEnabled = false;
            }
            // These four extensions lose printing. .tgl and .cu7 are also shapes extensions, so
            // those two lose machine export as well.
            if ((ext == ".lmu")
                || (ext == ".lam")
                || (ext == ".tgl")
                || (ext == ".cu7"))
            { btnPrint.IsEnabled = false; }
            // An Online_only record disables the whole command grid, so every button in it is
            // disabled at once.
            if (_SqlServerBrowserFile.Online_only)
            { grdCommands.IsEnabled = false; }
        }
        public BrowserThumb(ref MySqlBrowserFile bFile, ref ThumbsProperties tProps)
        {
            InitializeComponent();
            _LanguageManager = new BellarioMultiLanguages.LanguageManager(this.Resources);
            _SqlServerBrowserFile = null;
            _MySqlBrowserFile = bFile;
            RefreshProperties(ref tProps);
            imgIcon.Source = null;
            IsSelected = bFile.IsSelected;
            m_PrintForm = null;
            m_FocusPrintForm = null;

            // Same button rules as the SQL Server constructor, applied to the MySQL record.
            string ext = System.IO.Path.GetExtension(_MySqlBrowserFile.GetRealFilePath()).ToLower();
            if (IsShapesFile() == true)
            { btnExport_Mac.IsEnabled = false; }
            if (IsImageFile() == true)
            {
                btnExport.IsEnabled = false;
                btnExport_Mac.IsEnabled = false;
                btnPrint.IsEnabled = false;
            }
            if ((ext == ".lmu")
                || (ext == ".lam")
                || (ext == ".tgl")
                || (ext == ".cu7"))
            { btnPrint.IsEnabled = false; }
            if (_MySqlBrowserFile.Online_only)
            { grdCommands.IsEnabled = false; }
        }

        //-------- Gestione eventi del thumb --------/
        private void BrowserThumb_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Every press starts a fresh gesture. A press inside grdCommands is left to the
            // buttons. Elsewhere an unlocked, unselected thumb is selected at once, so the host
            // sees the selection, with the Shift state, on mouse-down rather than on release.
            _IsMouseMove = false;
            _IsMouseDownChanged = false;
            _IsSelectedShiftPressed = false;

            Point mousePosition = e.GetPosition(grdCommands);
            // e.GetPosition(grdCommands) returns the point relative to that grid, so the grid's
            // own bounds are a Rect at 0,0 of its actual size.
            if (!(new Rect(0, 0, grdCommands.ActualWidth, grdCommands.ActualHeight).Contains(mousePosition)))
            {
                // Locked thumbs and thumbs already selected are left to MouseUp, which handles
                // deselection.
                if (!(IsLocked || IsSelected))
                {
                    // salvo il fatto che è stato premuto lo shift
                    _IsSelectedShiftPressed = ((Keyboard.IsKeyDown(Key.LeftShift)) || (Keyboard.IsKeyDown(Key.RightShift)));
                    IsSelected = true;
                    // Records that this press did the selecting, so MouseUp skips its toggle;
                    // without this flag a single click would select and then deselect at once.
                    _IsMouseDownChanged = true;

                }
            }
            
        }

        private void BrowserThumb_MouseMove(object sender, MouseEventArgs e)
        {
            // Only a drag with the left button counts; moving over the thumb with no button held
            // changes nothing.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                _IsMouseMove = true;
                if (MouseMoveForSelection != null)
                {
                    MouseMoveForSelection();
                }
            }

        }

        private void BrowserThumb_MouseUp(object sender, MouseButtonEventArgs e)
        {

            // The toggle needs a click with no drag, outside the command grid, on an unlocked
            // thumb that MouseDown did not just select. Trace: click an unselected thumb, and
            // MouseDown selects it while MouseUp skips; click it again, and MouseDown skips
            // because it is selected while MouseUp deselects it.
            if (!_IsMouseMove)
            {
                Point mousePosition = e.GetPosition(grdCommands);
                if (!(new Rect(0, 0, grdCommands.ActualWidth, grdCommands.ActualHeight).Contains(mousePosition)))
                {
                    if (!(IsLocked || _IsMouseDownChanged))
                    {
                        IsSelected = (!IsSelected);
                    }
                }
            }
            // The flags are reset in every case, so the next gesture starts clean and a later
            // IsSelected change from code reports Shift as not pressed.
            _IsMouseMove = false;
            _IsMouseDownChanged = false;
            _IsSelectedShiftPressed = false;

        }

        private void BrowserThumb_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A locked thumb ignores double-clicks entirely. This is the same lock that the open
            // step below sets for database records.
            if ((_SqlServerBrowserFile != null) && (_SqlServerBrowserFile.IsLocked))
            { return; }
            else if ((_MySqlBrowserFile != null) && (_MySqlBrowserFile.IsLocked))
            { return; }

            string realFilePath = string.Empty;
            if (_SqlServerBrowserFile != null)
            { realFilePath = _SqlServerBrowserFile.GetRealFilePath(); }
            else if (_MySqlBrowserFile != null)
            { realFilePath = _MySqlBrowserFile.GetRealFilePath(); }
            
            // se il file non è presente mostro un errore ed esco
            if (File.Exists(realFilePath) == false)
            { 
                // The message uses the localized error caption and the Hand icon; nothing is
                // locked or opened.
                MessageBox.Show(_LanguageManager.GetStringResource("BrowserThumb_FileNotFound"),
                    _LanguageManager.GetStringResource("BrowserThumb_Error"),
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // --- imposto l'apertura del file 
            if ((_SqlServerBrowserFile != null) &&
                (!string.IsNullOrEmpty(_SqlServerBrowserFile.DatabaseRealRootPath)))
            {
                // A record with a DatabaseRealRootPath is marked locked before it opens. Through
                // the IsLocked setter this updates the menu and notifies the host, and later
                // double-clicks are ignored until something unlocks the record.
                IsLocked = true;
            }
            else if ((_MySqlBrowserFile != null) &&
             (!string.IsNullOrEmpty(_MySqlBrowserFile.DatabaseRealRootPath)))
            {
                IsLocked = true;
            }
            
            // The event is invoked directly, so a SetOperation handler must be attached before
            // this point is reached.
            SetOperation();

            // ok starts false. Each branch either leaves it to the open call below or sets it
            // itself, and the message at the end appears only while it is still false.
            bool ok = false;
            bool openInM3 = false;
            bool openInFocus = false;

            string ext = System.IO.Path.GetExtension(realFilePath.ToLower());
            // .cxm goes to OpenFocusFile only when ArchivePage.OpenfromFocus is set, otherwise to
            // OpenMIIFile. .fcs always goes to OpenFocusFile.
            if (ext == ".cxm")
            {
                if (ArchivePage.OpenfromFocus)
                {
                    openInFocus = true;
                }
                else
                {
                    openInM3 = true; 
                }
            }
            else if (ext == ".fcs")
            {
                openInFocus = true;
            } 
            else if (IsImageFile() == true)
            {
                // solo apertura immagine con programma esterno
                try
                {
                    // Process.Start with a file path opens it through the shell's file
                    // association. Both open flags stay false for images, so the final else sets
                    // ok to true and no error box follows.
                    Process.Start(realFilePath);
                }
                catch (Exception )
                {
                    ok = false;
                }
            } 
            else
            {
                // se installati sia M3 che Focus
                if ((ArchivePage.IsInstalledM3) &&
                    (ArchivePage.IsInstalledFocus))
                {
                    if (ArchivePage.OpenfromM3)
                    {
                        openInM3 = true;
                    }
                    else if (ArchivePage.OpenfromFocus)
                    {
                        openInFocus = true;

                    }
                    else if (ArchiveWpf.Properties.Settings.Default.OpenFileChoice == "Millennium")
                    { openInM3 = true; }
                    else if (ArchiveWpf.Properties.Settings.Default.OpenFileChoice == "Focus")
                    { openInFocus = true; }
                    else
                    {
                        // chiedo il programma di apertura
                        AppChoice ac = new AppChoice();
                        ac.ShowDialog();
                        // When NotAsk is ticked, the choice is written to OpenFileChoice, so later
                        // double-clicks take the stored branch instead of asking. Any other result
                        // of the dialog sets ok to true, so no file opens and no error appears.
                        if (ac.AppChoised == AppChoice.APPLICATIONS.MILLENNIUM)
                        {
                            openInM3 = true;
                            if (ac.NotAsk)
                            { ArchiveWpf.Properties.Settings.Default.OpenFileChoice = "Millennium"; }
                        }
                        else if (ac.AppChoised == AppChoice.APPLICATIONS.FOCUS)
                        {
                            openInFocus = true;
                            if (ac.NotAsk)
                            { ArchiveWpf.Properties.Settings.Default.OpenFileChoice = "Focus"; }
                        }
                        else
                        { ok = true; }
                    }
                }
                // caso solo M3 installato
                else if (ArchivePage.IsInstalledM3)
                {
                    openInM3 = true;
                }
                // caso solo Focus installato
                else if (ArchivePage.IsInstalledFocus)
                {
                    openInFocus = true;
                }

            }
            // apertura file
            List<string> arguments = new List<string>();
            // The list holds a single entry, the real path. The second argument of the open calls
            // tells the opener whether a host is listening for lock changes.
            if (_SqlServerBrowserFile != null)
            { arguments.Add(_SqlServerBrowserFile.GetRealFilePath()); }
            else if (_MySqlBrowserFile != null)
            { arguments.Add(_MySqlBrowserFile.GetRealFilePath()); }

            if (openInM3)
            {
                if (_SqlServerBrowserFile != null)
                { 
                    ok = SqlServerBrowserFile.OpenMIIFile(arguments, IsLockedPropertyChanged != null);
                }
                else if (_MySqlBrowserFile != null)
                {
                    ok = MySqlBrowserFile.OpenMIIFile(arguments, IsLockedPropertyChanged != null);
                }
            }
            else if (openInFocus)
            {
                if (_SqlServerBrowserFile != null)
                { 
                    ok = SqlServerBrowserFile.OpenFocusFile(arguments, IsLockedPropertyChanged != null);
                }
                else if (_MySqlBrowserFile != null)
                {
                    ok = MySqlBrowserFile.OpenFocusFile(arguments, IsLockedPropertyChanged != null);
                }
            }
            else
            { 
                ok = true; 
            }
            if (!ok)
            {
                
                MessageBox.Show(_LanguageManager.GetStringResource("BrowserThumb_OpenFileError")); 
            }


        }

        /// <summary>
        /// The alternative double-click handler only notifies the host, which does the opening;
        /// AddMouseDoubleClickOpenEvent attaches it.
        /// </summary>
        private void BrowserThumb_MouseDoubleClickOpen(object sender, MouseButtonEventArgs e)
        {
            if (BrowserFileOpen != null)
            {
                BrowserFileOpen(this);
            }
        }
        //-------- Metodi di refresh --------/
        public void RefreshProperties(ref ThumbsProperties tProps)
        {
            // Applies display settings from tProps. Every constructor runs it, and it can run
            // again when the settings change. The source type only sets _IsDatabaseFile.
            if (tProps.SourceType == UtilityCode.SOURCE_TYPE.DATABASE)
            { _IsDatabaseFile = true; }
            else
            { _IsDatabaseFile = false; }


            defSizeRow.Visible = tProps.IsSizeVisible;
            // The stitch and colour rows follow the settings only when the record has embroidery
            // properties; otherwise they are hidden, because RefreshInfoControls would leave those
            // labels untouched. With no record at all, their visibility is not changed.
            if (_SqlServerBrowserFile != null)
            {
                if (_SqlServerBrowserFile.EmbroideryProperties != null)
                {
                    defStitchCountRow.Visible = tProps.IsStitchCountVisible;
                    defColorCountRow.Visible = tProps.IsColorCountVisible;

                }
                else
                {
                    defStitchCountRow.Visible = false;
                    defColorCountRow.Visible = false;
                }
            }
            else if (_MySqlBrowserFile != null)
            {
                if (_MySqlBrowserFile.embroideryproperties != null)
                {
                    defStitchCountRow.Visible = tProps.IsStitchCountVisible;
                    defColorCountRow.Visible = tProps.IsColorCountVisible;

                }
                else
                {
                    defStitchCountRow.Visible = false;
                    defColorCountRow.Visible = false;
                }
            }
            defLastWriteTimeRow.Visible = tProps.IsLastWriteTimeVisible;
            defCommandsRow.Visible = tProps.IsCommandsVisible;

            // The tile size and background come straight from the settings object.
            Width = tProps.ThumbWidth;
            Height = tProps.ThumbHeight;
            brdMain.Background = tProps.ThumbBackgroundBrush;

   
            // Both calls run after the record checks because they read the record.
            // SetMenuItemsProperties also depends on whether IsLockedPropertyChanged has
            // subscribers at this moment, and during construction it cannot have any.
            SetIsInFolderPropertiesForDatabase();
            SetMenuItemsProperties();

            // Example: an ImageSizePercentage of 150 gives 150 * 96 / 100 = 144 for the width and
            // 150 * 90 / 100 = 135 for the height.
            double dWidth = tProps.ImageSizePercentage * 96 / 100; // setto la larghezza del thumbnail al 96% della dimensione immagine impostata
            double dHeight = tProps.ImageSizePercentage * 90 / 100; // setto l'altezza del thumbnail al 90% della dimensione immagine impostata
            imgIcon.Width = dWidth;
            imgIcon.Height = dHeight;
        }
        /// <summary>
        /// The full refresh runs in a fixed order: reload the record from disk, then the labels,
        /// then the thumbnail, so labels and image reflect the data just loaded. isForcedCreation
        /// is passed on to GetThumbnailImage.
        /// </summary>
        public void RefreshFull(string databaseRealRootPath, bool isGenericThumbnail,
            bool isForcedCreation = false)
        {
            RefreshFileInfo(databaseRealRootPath);
            RefreshInfoControls();
            RefreshImage(isGenericThumbnail, isForcedCreation);
        }

        /// <summary>
        /// Same as the overload above, but isLoadingImage false skips the thumbnail step and keeps
        /// the current image.
        /// </summary>
        public void RefreshFull(string databaseRealRootPath, bool isLoadingImage, bool isGenericThumbnail,
            bool isForcedCreation = false)
        {
            RefreshFileInfo(databaseRealRootPath);
            RefreshInfoControls();
            if (isLoadingImage)
            {
                RefreshImage(isGenericThumbnail, isForcedCreation);
            }
        }

        /// <summary>
        /// Refreshes labels and thumbnail from the record as it stands, without reloading the file
        /// info first.
        /// </summary>
        public void RefreshInfoControls_Image(bool isGenericThumbnail)
        {
            RefreshInfoControls();
            RefreshImage(isGenericThumbnail);
        }

        /// <summary>
        /// Asks the record to reload its info relative to databaseRealRootPath; the host event
        /// fires only when that call returns true.
        /// </summary>
        public void RefreshFileInfo(string databaseRealRootPath)
        {
            if (_SqlServerBrowserFile != null)
            {
                bool refreshed = _SqlServerBrowserFile.LoadInfoFromFile(databaseRealRootPath, false);
                if (refreshed)
                {
                    if (SqlServerBrowserFileChanged != null)
                    {
                        SqlServerBrowserFileChanged(_SqlServerBrowserFile);
                    }
                }
            }
            else if (_MySqlBrowserFile != null)
            {
                bool refreshed = _MySqlBrowserFile.LoadInfoFromFile(databaseRealRootPath, false);
                if (refreshed)
                {
                    if (MySqlBrowserFileChanged != null)
                    {
                        MySqlBrowserFileChanged(_MySqlBrowserFile);
                    }
                }
            }
        }

        /// <summary>
        /// Copies record values into the labels. It also calls SetMenuItemsProperties, so it
        /// refreshes the lock icon and menu state as well.
        /// </summary>
        public void RefreshInfoControls()
        {
            if (_SqlServerBrowserFile != null)
            { txbName.Text = _SqlServerBrowserFile.FileName; }
            else if (_MySqlBrowserFile != null)
            { txbName.Text = _MySqlBrowserFile.FileName; }


            SetMenuItemsProperties();
            if (_SqlServerBrowserFile != null)
            {
                // A missing width or height shows "??" after the localized caption. For a
                // fractional value, Convert.ToInt64 rounds to the nearest whole number, with
                // halves going to even, instead of truncating; 12.6 shows as 13.
                if ((_SqlServerBrowserFile.SizeX != null) && (_SqlServerBrowserFile.SizeY != null))
                {
                    lblSize.Content = _LanguageManager.GetStringResource("BrowserThumb_Size") + ": " +
                        Convert.ToInt64(_SqlServerBrowserFile.SizeX.Value).ToString() + " x " +
                        Convert.ToInt64(_SqlServerBrowserFile.SizeY.Value).ToString();
                }
                else
                { lblSize.Content = _LanguageManager.GetStringResource("BrowserThumb_Size") + ": ??"; }

                // Without embroidery properties, the stitch and colour labels keep their old
                // content; RefreshProperties hides those rows in that case.
                if (_SqlServerBrowserFile.EmbroideryProperties != null)
                {
                    if (_SqlServerBrowserFile.EmbroideryProperties.StitchCount != null)
                    {
                        lblStitchCount.Content = _LanguageManager.GetStringResource("BrowserThumb_Stitches") + ": " +
                            Convert.ToInt32(_SqlServerBrowserFile.EmbroideryProperties.StitchCount.Value).ToString();
                    }
                    else
                    {
                        lblStitchCount.Content = _LanguageManager.GetStringResource("BrowserThumb_Stitches") + ": ??";
                    }

                    if (_SqlServerBrowserFile.EmbroideryProperties.ColorCount != null)
                    {
                        lblColorCount.Content = _LanguageManager.GetStringResource("BrowserThumb_Colors") + ": " +
                            Convert.ToInt32(_SqlServerBrowserFile.EmbroideryProperties.ColorCount.Value).ToString();
                    }
                    else
                    {
                        lblColorCount.Content = _LanguageManager.GetStringResource("BrowserThumb_Colors") + ": ??";
                    }
                }


                if (_SqlServerBrowserFile.LastWriteTime != null)
                {
                    // ToShortDateString uses the current culture's short date pattern and shows no
                    // time; a null date clears the label.
                    lblLastWriteTime.Content = (_SqlServerBrowserFile.LastWriteTime.Value.ToShortDateString());
                }
                else
                {
                    lblLastWriteTime.Content = null;
                }
            }
            else if (_MySqlBrowserFile != null)
            {
                if ((_MySqlBrowserFile.SizeX != null) && (_MySqlBrowserFile.SizeY != null))
                {
                    lblSize.Content = _LanguageManager.GetStringResource("BrowserThumb_Size") + ": " +
                        Convert.ToInt64(_MySqlBrowserFile.SizeX.Value).ToString() + " x " +
                        Convert.ToInt64(_MySqlBrowserFile.SizeY.Value).ToString();
                }
                else
                { lblSize.Content = _LanguageManager.GetStringResource("BrowserThumb_Size") + ": ??"; }

                // The MySQL record exposes its embroidery data as embroideryproperties, in lower
                // case; the formatting matches the SQL Server branch.
                if (_MySqlBrowserFile.embroideryproperties != null)
                {
                    if (_MySqlBrowserFile.embroideryproperties.StitchCount != null)
                    {
                        lblStitchCount.Content = _LanguageManager.GetStringResource("BrowserThumb_Stitches") + ": " +
                            Convert.ToInt32(_MySqlBrowserFile.embroideryproperties.StitchCount.Value).ToString();
                    }
                    else
                    {
                        lblStitchCount.Content = _LanguageManager.GetStringResource("BrowserThumb_Stitches") + ": ??";
                    }

                    if (_MySqlBrowserFile.embroideryproperties.ColorCount != null)
                    {
                        lblColorCount.Content = _LanguageManager.GetStringResource("BrowserThumb_Colors") + ": " +
                            Convert.ToInt32(_MySqlBrowserFile.embroideryproperties.ColorCount.Value).ToString();
                    }
                    else
                    {
                        lblColorCount.Content = _LanguageManager.GetStringResource("BrowserThumb_Colors") + ": ??";
                    }
                }


                if (_MySqlBrowserFile.LastWriteTime != null)
                {
                    lblLastWriteTime.Content = (_MySqlBrowserFile.LastWriteTime.Value.ToShortDateString());
                }
                else
                {
                    lblLastWriteTime.Content = null;
                }
            }
        }

        /// <summary>
        /// Replaces the image with what the record's GetThumbnailImage returns, cast to
        /// ImageSource; with no record the image is left alone. The rename paths pass
        /// isForcedCreation true.
        /// </summary>
        public void RefreshImage(bool isGenericThumbnail = false, bool isForcedCreation = false)
        {
            if (_SqlServerBrowserFile != null)
            {
                imgIcon.Source = (ImageSource)_SqlServerBrowserFile.GetThumbnailImage(isGenericThumbnail, isForcedCreation);
            }
            else if (_MySqlBrowserFile != null)
            {
                imgIcon.Source = (ImageSource)_MySqlBrowserFile.GetThumbnailImage(isGenericThumbnail, isForcedCreation);
            }
        }

        /// <summary>
        /// Returns true only when neither record is set. When a record is present, the comparison
        /// in its branch is made against a non-null field and gives false.
        /// </summary>
        public bool IsNullInfo()
        {
            bool result = true;
            if (_SqlServerBrowserFile != null)
            {
                result = (_SqlServerBrowserFile == null);
            }
            else if (_MySqlBrowserFile != null)
            {
                result = (_MySqlBrowserFile == null);
            }
            return (result);
        }
        //-------- Gestione eventi --------/
        public bool IsNullImageIcon()
        {
            // True while no thumbnail has been assigned, for example right after construction,
            // which sets imgIcon.Source to null.
            return (imgIcon.Source == null);
        }
        
        //-------- Metodi di aggiunta eventi nelle classi esterne --------/
        public void AddMouseDoubleClickEvent()
        {
            // Removing the handler before adding it keeps it attached once, however often this is
            // called. The two Add methods attach different handlers, so calling both makes a
            // double-click run both.
            MouseDoubleClick -= BrowserThumb_MouseDoubleClick;
            MouseDoubleClick += BrowserThumb_MouseDoubleClick;
        }

        public void AddMouseDoubleClickOpenEvent()
        {
            MouseDoubleClick -= BrowserThumb_MouseDoubleClickOpen;
            MouseDoubleClick += BrowserThumb_MouseDoubleClickOpen;
        }



        //-------- Operazioni su files --------/
        private void btnInfo_Click(object sender, RoutedEventArgs e)
        {
            // se è un file fcs
            if (IsFcsFile())
            {
                SetOperation();
            }

            bool ok = false;

            // The dialog works on a copy made with the SelriRaFiles copy constructor, so it can
            // edit freely; the loaded record changes only after the host accepts.
            if (_SqlServerBrowserFile != null)
            {
                SelriRaFiles xSqlBrowserFile = new SelriRaFiles((SelriRaFiles)_SqlServerBrowserFile);
                FileInfoWindow fw = new FileInfoWindow(xSqlBrowserFile, _IsDatabaseFile, false);
                fw.ShowDialog();
                string newFileName = fw.NewFileName;
                string oldFilePath = _SqlServerBrowserFile.GetRealFilePath();
                // The new path is the directory of the old real path, a backslash and the name
                // from the dialog.
                string newFilePath = System.IO.Path.GetDirectoryName(oldFilePath) + "\\" + newFileName;
                // The name is compared to the copy's FileName without regard to case, so changing
                // only the case, as in Rose.dst to rose.dst, is not a rename. If File.Move throws,
                // for example because the target exists or the file is in use, the rename part is
                // dropped, but a notes change still goes through.
                bool fileNameChanged = (string.Compare(xSqlBrowserFile.FileName, newFileName, true) != 0);
                if (fileNameChanged)
                {
                    try
                    {
                        System.IO.File.Move(oldFilePath, newFilePath);
                    }
                    catch (Exception)
                    { fileNameChanged = false; }
                }

                string newNotes = fw.GenericString;
                // Notes count as changed only when at least one side is non-empty and a
                // case-sensitive, culture-aware comparison finds them different, so null and an
                // empty string count as equal.
                bool notesChanged = (((!string.IsNullOrEmpty(xSqlBrowserFile.Notes)) || (!string.IsNullOrEmpty(newNotes))) && (string.Compare(xSqlBrowserFile.Notes, newNotes) != 0));
                ok = (fileNameChanged || notesChanged);
                if (ok)
                {
                    if (SqlServerFileInfoChanged != null)
                    {
                        // The record's FileName, FilePath and Notes change only when a handler
                        // returns true; the move on disk above has already happened by then.
                        ok = SqlServerFileInfoChanged(_SqlServerBrowserFile, newFileName, newNotes);
                        if (ok)
                        {
                            if (fileNameChanged)
                            {
                                _SqlServerBrowserFile.FileName = newFileName;
                                txbName.Text = newFileName;
                                // FilePath is rebuilt from its own directory part, not from the
                                // real path. The thumbnail is then fetched again with forced
                                // creation.
                                _SqlServerBrowserFile.FilePath = System.IO.Path.GetDirectoryName(_SqlServerBrowserFile.FilePath) + "\\" + newFileName;
                                RefreshImage(false, true);
                            }
                            if (notesChanged)
                            {
                                _SqlServerBrowserFile.Notes = newNotes;
                            }
                        }
                    }
                }
            }
            else if (_MySqlBrowserFile != null)
            {
                // Same flow as the SQL Server branch, using the copy constructor of the MySQL
                // selrirafiles type.
                ArchiveWpf.MySql.selrirafiles xMySqlBrowserFile = new ArchiveWpf.MySql.selrirafiles((ArchiveWpf.MySql.selrirafiles)_MySqlBrowserFile);
                FileInfoWindow fw = new FileInfoWindow(xMySqlBrowserFile, _IsDatabaseFile, false);
                fw.ShowDialog();
                string newFileName = fw.NewFileName;
                string oldFilePath = _MySqlBrowserFile.GetRealFilePath();
                string newFilePath = System.IO.Path.GetDirectoryName(oldFilePath) + "\\" + newFileName;
                bool fileNameChanged = (string.Compare(xMySqlBrowserFile.FileName, newFileName, true) != 0);
                if (fileNameChanged)
                {
                    try
                    {
                        System.IO.File.Move(oldFilePath, newFilePath);
                    }
                    catch (Exception)
                    { fileNameChanged = false; }
                }

                string newNotes = fw.GenericString;
                bool notesChanged = (((!string.IsNullOrEmpty(xMySqlBrowserFile.Notes)) || (!string.IsNullOrEmpty(newNotes))) && (string.Compare(xMySqlBrowserFile.Notes, newNotes) != 0));
                ok = (fileNameChanged || notesChanged);
                if (ok)
                {
                    if (MySqlFileInfoChanged != null)
                    {
                        ok = MySqlFileInfoChanged(_MySqlBrowserFile, newFileName, newNotes);
                        if (ok)
                        {
                            if (fileNameChanged)
                            {
                                _MySqlBrowserFile.FileName = newFileName;
                                txbName.Text = newFileName;
                                _MySqlBrowserFile.FilePath = System.IO.Path.GetDirectoryName(_MySqlBrowserFile.FilePath) + "\\" + newFileName;
                                RefreshImage(false, true);
                            }
                            if (notesChanged)
                            {
                                _MySqlBrowserFile.Notes = newNotes;
                            }
                        }
                    }
                }
            }

        }

        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
         
            bool ok = false;
            // Embroidery files go through ExportEmbroidery. Shapes files go through
            // ExportShapesFile with false, where the CXM menu item passes true. A failure on
            // either path shows the same localized error.
            if (!IsShapesFile())
            {
                if (_SqlServerBrowserFile != null)
                {
                    ok = _SqlServerBrowserFile.ExportEmbroidery(_SqlServerBrowserFile.GetRealFilePath());
                }
                else if (_MySqlBrowserFile != null)
                {
                    ok = _MySqlBrowserFile.ExportEmbroidery(_MySqlBrowserFile.GetRealFilePath());
                }
            }
            else
            {
                // se è un file fcs
                if (IsFcsFile())
                {
                    SetOperation();
                }

                if (_SqlServerBrowserFile != null)
                {
                    ok = _SqlServerBrowserFile.ExportShapesFile(_SqlServerBrowserFile.GetRealFilePath(), false);
                }
                else if (_MySqlBrowserFile != null)
                {
                    ok = _MySqlBrowserFile.ExportShapesFile(_MySqlBrowserFile.GetRealFilePath(), false);
                }
            }
            if (!ok)
            { 
                MessageBox.Show(_LanguageManager.GetStringResource("BrowserThumb_ExportFileError")); 
            }

        }

        /// <summary>
        /// Exports to the embroidery machine. The constructors disable this button for shapes and
        /// image files, so only other types reach it from the button.
        /// </summary>
        private void btnExportMac_Click(object sender, RoutedEventArgs e)
        {
            if (_SqlServerBrowserFile != null)
            {
                if (!_SqlServerBrowserFile.ExportEmbMachine(_SqlServerBrowserFile.GetRealFilePath()))
                {
                    MessageBox.Show(_LanguageManager.GetStringResource("BrowserThumb_ExportEmbMachineError"));
                }
            }
            else if (_MySqlBrowserFile != null)
            {
                if (!_MySqlBrowserFile.ExportEmbMachine(_MySqlBrowserFile.GetRealFilePath()))
                {
                    MessageBox.Show(_LanguageManager.GetStringResource("BrowserThumb_ExportEmbMachineError"));
                }
            }

        }

        // blocco il posto vuoto nell'archivio
        private void MenuItemLock_Click(object sender, RoutedEventArgs e)
        {
            // Locking also clears any selection, since mouse clicks cannot change the selection of
            // a locked thumb. Each setter raises its own event.
            IsLocked = true;
            if (IsSelected)
            {
                IsSelected = false;
            }
           
        }
        // sblocco il posto vuoto nell'archivio
        private void MenuItemUnlock_Click(object sender, RoutedEventArgs e)
        {
            // Unlocking does not bring back the selection that locking removed.
            IsLocked = false;
        }

        /// <summary>
        /// Laser export runs ExportLaserMachine on the real path; a false result shows a localized
        /// error.
        /// </summary>
        private void MenuItemExportLaser_Click(object sender, RoutedEventArgs e)
        {
            // se è un file fcs
            if (IsFcsFile())
            {
                SetOperation();
            }

            if (_SqlServerBrowserFile != null)
            {
                if (!_SqlServerBrowserFile.ExportLaserMachine(_SqlServerBrowserFile.GetRealFilePath()))
                {
                    MessageBox.Show(_LanguageManager.GetStringResource("BrowserThumb_ExportLaserMachineError"));
                }
            }
            else if (_MySqlBrowserFile != null)
            {
                if (!_MySqlBrowserFile.ExportLaserMachine(_MySqlBrowserFile.GetRealFilePath()))
                {
                    MessageBox.Show(_LanguageManager.GetStringResource("BrowserThumb_ExportLaserMachineError"));
                }
            }
        }

        /// <summary>
        /// Passes true to ExportShapesFile, unlike the shapes branch of btnExport_Click, which
        /// passes false.
        /// </summary>
        private void MenuItemExportCXM_Click(object sender, RoutedEventArgs e)
        {
            // se è un file fcs
            if (IsFcsFile())
            {
                SetOperation();
            }

            if (_SqlServerBrowserFile != null)
            {
                if (!_SqlServerBrowserFile.ExportShapesFile(_SqlServerBrowserFile.GetRealFilePath(), true))
                {
                    MessageBox.Show("BrowserThumb_ExportToCXMFileError");
                }
            }
            else if (_MySqlBrowserFile != null)
            {
                if (!_MySqlBrowserFile.ExportShapesFile(_MySqlBrowserFile.GetRealFilePath(), true))
                {
                    MessageBox.Show("BrowserThumb_ExportToCXMFileError");
                }
            }
        }


        private void MenuItemRenameFile_Click(object sender, RoutedEventArgs e)
        {
            // se è un file fcs
            if (IsFcsFile())
            {
                SetOperation();
            }

            // Only the base name can be edited: the InputBox is prefilled with the name without
            // its extension, and the old extension is added back, so rose.dst renamed to tulip
            // becomes tulip.dst.
            if (_SqlServerBrowserFile != null)
            {
                string oldFileExtension = System.IO.Path.GetExtension(_SqlServerBrowserFile.FileName);
                string oldFileName = System.IO.Path.GetFileName(_SqlServerBrowserFile.FileName);
                string oldFileNameNoExt = System.IO.Path.GetFileNameWithoutExtension(_SqlServerBrowserFile.FileName);


                string fileNameProposed = string.Empty;

                string newFileName = string.Empty;

                InputBox fileNameBox = new InputBox(oldFileNameNoExt);
                fileNameBox.Owner = Application.Current.MainWindow;
                fileNameBox.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                fileNameBox.WindowTitle = _LanguageManager.GetStringResource("BrowserThumb_InsertNewFileName");
                fileNameBox.ShowDialog();

                newFileName = fileNameBox.ReturnValue;
                fileNameBox = null;

                // An empty reply, or a name equal to the old one ignoring case, counts as no
                // change, and nothing else happens.
                bool fileNameChanged = ((!string.IsNullOrEmpty(newFileName)) && (string.Compare(oldFileNameNoExt, newFileName, true) != 0));
                if (fileNameChanged)
                {
                    // A name holding any of these nine characters stops the rename and shows an
                    // error box that lists them.
                    char[] invalidChars = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };
                    fileNameChanged = (newFileName.IndexOfAny(invalidChars) == -1);
                    if (!fileNameChanged)
                    {
                        MessageBox.Show(_LanguageManager.GetStringResource("FileInfoWindow_InvalidFileName") + "\\ / : * ? \" < > | '",
                            _LanguageManager.GetStringResource("FileInfoWindow_Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                if (fileNameChanged)
                {
                    // --- effettuo il test per controllare anche l'estensione del file
                    fileNameProposed = newFileName + oldFileExtension;

                    // test se il nome del file esiste già
                    string oldFilePath = _SqlServerBrowserFile.GetRealFilePath();
                    string newFilePath = System.IO.Path.GetDirectoryName(oldFilePath) + "\\" + fileNameProposed;
                    // An existing file at the target stops the rename with an error before
                    // File.Move is tried; a move that still throws, for example on a file in use,
                    // cancels the rename with no message.
                    fileNameChanged = !File.Exists(newFilePath);
                    if (fileNameChanged)
                    {
                        // rinomino il file
                        try
                        {
                            System.IO.File.Move(oldFilePath, newFilePath);
                        }
                        catch (Exception)
                        { fileNameChanged = false; }
                    }
                    else
                    {
                        MessageBox.Show(_LanguageManager.GetStringResource("FileInfoWindow_FileAlreadyExists"),
                            _LanguageManager.GetStringResource("FileInfoWindow_Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }


                // The host is asked with the proposed full name and the unchanged notes. Only a
                // true answer updates FileName, FilePath, the label and the thumbnail.
                bool fileInfoChanged = fileNameChanged;
                if (fileInfoChanged)
                {

                    if (SqlServerFileInfoChanged != null)
                    {
                        fileInfoChanged = SqlServerFileInfoChanged(_SqlServerBrowserFile, fileNameProposed, _SqlServerBrowserFile.Notes);
                        if (fileInfoChanged)
                        {
                            _SqlServerBrowserFile.FileName = fileNameProposed;
                            txbName.Text = fileNameProposed;
                            _SqlServerBrowserFile.FilePath = Path.GetDirectoryName(_SqlServerBrowserFile.FilePath) + "\\" + fileNameProposed;
                            RefreshImage(false, true);
                        }
                    }
                }
            }
            else if (_MySqlBrowserFile != null)
            {
                // Same steps as the SQL Server branch, applied to the MySQL record.
                string oldFileExtension = System.IO.Path.GetExtension(_MySqlBrowserFile.FileName);
                string oldFileName = System.IO.Path.GetFileName(_MySqlBrowserFile.FileName);
                string oldFileNameNoExt = System.IO.Path.GetFileNameWithoutExtension(_MySqlBrowserFile.FileName);


                string fileNameProposed = string.Empty;

                string newFileName = string.Empty;

                InputBox fileNameBox = new InputBox(oldFileNameNoExt);
                fileNameBox.Owner = Application.Current.MainWindow;
                fileNameBox.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                fileNameBox.WindowTitle = _LanguageManager.GetStringResource("BrowserThumb_InsertNewFileName");
                fileNameBox.ShowDialog();

                newFileName = fileNameBox.ReturnValue;
                fileNameBox = null;

                bool fileNameChanged = ((!string.IsNullOrEmpty(newFileName)) && (string.Compare(oldFileNameNoExt, newFileName, true) != 0));
                if (fileNameChanged)
                {
                    char[] invalidChars = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };
                    fileNameChanged = (newFileName.IndexOfAny(invalidChars) == -1);
                    if (!fileNameChanged)
                    {
                        MessageBox.Show(_LanguageManager.GetStringResource("FileInfoWindow_InvalidFileName") + "\\ / : * ? \" < > | '",
                            _LanguageManager.GetStringResource("FileInfoWindow_Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
                if (fileNameChanged)
                {
                    // --- effettuo il test per controllare anche l'estensione del file
                    fileNameProposed = newFileName + oldFileExtension;

                    // test se il nome del file esiste già
                    string oldFilePath = _MySqlBrowserFile.GetRealFilePath();
                    string newFilePath = System.IO.Path.GetDirectoryName(oldFilePath) + "\\" + fileNameProposed;
                    fileNameChanged = !File.Exists(newFilePath);
                    if (fileNameChanged)
                    {
                        // rinomino il file
                        try
                        {
                            System.IO.File.Move(oldFilePath, newFilePath);
                        }
                        catch (Exception)
                        { fileNameChanged = false; }
                    }
                    else
                    {
                        MessageBox.Show(_LanguageManager.GetStringResource("FileInfoWindow_FileAlreadyExists"),
                            _LanguageManager.GetStringResource("FileInfoWindow_Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }


                bool fileInfoChanged = fileNameChanged;
                if (fileInfoChanged)
                {

                    if (MySqlFileInfoChanged != null)
                    {
                        fileInfoChanged = MySqlFileInfoChanged(_MySqlBrowserFile, fileNameProposed, _MySqlBrowserFile.Notes);
                        if (fileInfoChanged)
                        {
                            _MySqlBrowserFile.FileName = fileNameProposed;
                            txbName.Text = fileNameProposed;
                            _MySqlBrowserFile.FilePath = Path.GetDirectoryName(_MySqlBrowserFile.FilePath) + "\\" + fileNameProposed;
                            RefreshImage(false, true);
                        }

                    }
                }
            }
        }

        
        // apro al cartella in esplora risorse
        private void MenuItemOpenFolder_Click(object sender, RoutedEventArgs e)
        {
            // Opens the folder of the record's real path with the shell; nothing happens when that
            // folder no longer exists.
            string filePath = string.Empty;
            if (_SqlServerBrowserFile != null)
            { filePath = _SqlServerBrowserFile.GetRealFilePath(); }
            else if (_MySqlBrowserFile != null)
            { filePath = _MySqlBrowserFile.GetRealFilePath(); }
            string folderPath = System.IO.Path.GetDirectoryName(filePath);
            if (System.IO.Directory.Exists(folderPath))
            {
                System.Diagnostics.Process.Start(folderPath);
            }
        }

        // listener per la print
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            // There are two print paths. Embroidery files use PrintForm, prepared by BeforePrint;
            // shapes files use FocusPrintForms.PrintForm, prepared by BeforePrint_ShapesFile. The
            // report XML is filled before the form opens, and while the form is shown modally its
            // events call back into CreateBmpFile, CreateBmpFile_ShapesFile and SaveReport.
            string realFilePath = string.Empty;
            if (_SqlServerBrowserFile != null)
            { realFilePath = _SqlServerBrowserFile.GetRealFilePath(); }
            else if (_MySqlBrowserFile != null)
            { realFilePath = _MySqlBrowserFile.GetRealFilePath(); }

            if (!IsShapesFile())
            {
                // set proprietà M3PrintForm
                BeforePrint();
                

                // instanzio il print form
                m_PrintForm = new PrintForm();
                // The handlers are attached before CreateControl and ShowDialog, so events raised
                // while the modal form is open reach this thumb.
                m_PrintForm.FilePath = realFilePath;
                m_PrintForm.PrintEvent += new M3PrintForms.PrintForm.NotifyHandler(m_PrintForm_PrintEvent);
                m_PrintForm.PreviewEvent += new M3PrintForms.PrintForm.NotifyHandler(m_PrintForm_PreviewEvent);
                m_PrintForm.UpdateReportEvent += new M3PrintForms.PrintForm.NotifyHandler(m_PrintForm_UpdateReportEvent);

                m_PrintForm.CreateControl();
                m_PrintForm.ShowDialog();
                
            }
            else
            {
                // SetOperation is raised for every shapes print, not only for .fcs files.
                SetOperation();


                // set proprietà focusPrintForm
                if (BeforePrint_ShapesFile())
                {

                    // instanzio il print form
                    m_FocusPrintForm = new FocusPrintForms.PrintForm(false);
                    // On this path the form opens only when BeforePrint_ShapesFile reports
                    // success.
                    m_FocusPrintForm.FilePath = realFilePath;
                    m_FocusPrintForm.PrintEvent += new FocusPrintForms.PrintForm.NotifyHandler(m_FocusPrintForm_PrintEvent);
                    m_FocusPrintForm.PreviewEvent += new FocusPrintForms.PrintForm.NotifyHandler(m_FocusPrintForm_PreviewEvent);

                    m_FocusPrintForm.CreateControl();
                    m_FocusPrintForm.ShowDialog();
                }
                else
                {
                    MessageBox.Show("[BeforePrint Error]");
                }

            }
        }

        #region "Print Listener"
        // evento che scatta quando la PrintForm chiede l'aggiornamento del report
        private void m_PrintForm_UpdateReportEvent(object thisObj)
        {
            // Rebuilds the report's colour, sequence, operation and note tables for the current
            // file.
            SaveReport();
        }

        // evento che scatta quando premo il tasto preview sulla PrintForm
        private void m_PrintForm_PreviewEvent(object thisObj)
        {
            // Preview only shows a message box; no report data is prepared.
            MessageBox.Show("Preview");
            
        }
        // evento che scatta quando premo il tasto preview sulla FocusPrintForm
        private void m_FocusPrintForm_PreviewEvent(object thisObj)
        {
            MessageBox.Show("Preview");
        }

        // evento che scatta quando premo il tasto print della PrintForm
        private void m_PrintForm_PrintEvent(object thisObj)
        {
            try 
            {
                // The bitmap and its layout entries are written first, and DoPrintReport runs only
                // if that worked. The exceptions that CreateBmpFile throws with short codes end up
                // here as a message box with their text.
                bool ok = CreateBmpFile();
               
                if (ok)
                {
                    m_PrintForm.DoPrintReport();
                }
                
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
        // evento che scatta quando premo il tasto print della FocusPrintForm
        private void m_FocusPrintForm_PrintEvent(object thisObj)
        {
            try
            {
                // Same order for shapes files, using CreateBmpFile_ShapesFile and the shapes print
                // form.
                bool ok = CreateBmpFile_ShapesFile();
                if (ok)
                {
                    m_FocusPrintForm.DoPrintReport();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
        #endregion

        // listener del pulsante menù
        private void btnMenu_Click(object sender, RoutedEventArgs e)
        {
            // carico la risorsa del context menu
            ContextMenu menu = (ContextMenu)FindResource("OperationsMenu");
            // Positions 2, 3 and 6 are literal indices into the menu. Against
            // CONTEXT_MENU_OPERATIONS they fall on EXPORT_TO_LASER, EXPORT_TO_CXM and OTHERS.
            if (!IsShapesFile())
            {
                // disabilito la voce di menu con indice 2
                MenuItem export2Cxm = (MenuItem)menu.Items[2];
                export2Cxm.IsEnabled = false;

                // disabilito la voce di menu con indice 3
                MenuItem rename = (MenuItem)menu.Items[3];
                rename.IsEnabled = false;
            }

            // nascondo gli altri
            MenuItem others = (MenuItem)menu.Items[6];
            others.Visibility = System.Windows.Visibility.Collapsed;

            // The menu is placed against the clicked button and opened in code, so it appears on a
            // left click.
            menu.PlacementTarget = (UIElement)sender;
            menu.IsOpen = true;

        }


        /// <summary>
        /// Fills the shapes report XML before the print form opens: file name and date, cut and
        /// frame sizes, length and rate figures that depend on the program version, the document
        /// note, a ten-row power table and the document type; then it saves. Most steps run only
        /// while ok is true, and ok is returned.
        /// </summary>
        private bool BeforePrint_ShapesFile()
        {
            bool ok = false;

            // cerco il path dell'applicazione
            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // ReportPath comes from the registry key in ArchivePage.RegKeyFocus, with an empty
            // string when the value is missing. A value starting with a backslash is taken
            // relative to SpecialFolder.ApplicationData, the roaming folder despite the variable
            // name, followed by ArchivePage.FolderConfigFocus. The @ before the identifier is only
            // C#'s verbatim-identifier marker.
            string reportPath = (string)Registry.GetValue(ArchivePage.RegKeyFocus, "ReportPath", "");
            if (reportPath.StartsWith(@"\"))
            {
                reportPath = localAppData + @ArchivePage.FolderConfigFocus + reportPath;
            }


            M3ComXmlDataManager XmlDataManager = new M3ComXmlDataManager();

            //Get embroidery data from file
            EmbrRequest EmbrDataReq = null;
            // The request object is a static member shared by all records of that backend, not one
            // per file.
            if (_SqlServerBrowserFile != null)
            { EmbrDataReq = SelriRaFiles.SelriRaFileReq; }
            else if (_MySqlBrowserFile != null)
            { EmbrDataReq = ArchiveWpf.MySql.selrirafiles.SelriRaFileReq; }
            if (EmbrDataReq != null)
            { ok = true; }
            string realFilePath = string.Empty;
            if (_SqlServerBrowserFile != null)
            { realFilePath = _SqlServerBrowserFile.GetRealFilePath(); }
            else if (_MySqlBrowserFile != null)
            { realFilePath = _MySqlBrowserFile.GetRealFilePath(); }


            // This assignment replaces the outcome of the request check above, so from here on ok
            // follows only the report loads and field writes.
            ok = (XmlDataManager.LoadDataFile(reportPath) == 1);

            // Field writes go to the record most recently selected with LoadDataRecord or created
            // with AddDataRecord, which is why each section starts with one of them.
            string path = "report/datasource/source[@name='GeneralData']/record[@id='1']";
            ok = (XmlDataManager.LoadDataRecord(path) == 1);

            if (ok)
            {
                string fieldName;
                string value;
                int index;
                string fileName;

                fieldName = "Filename";
                value = realFilePath;
                // The file name is the text after the last backslash; a path ending in
                // \designs\rose.fcs gives rose.fcs. A path without a backslash is kept whole,
                // because LastIndexOf returns -1.
                index = value.LastIndexOf(@"\");
                fileName = value.Substring(index + 1);
                ok = (XmlDataManager.SetStringFieldValue(fieldName, fileName) == 1);
            }
            if (ok)
            {
                string fieldName;

                fieldName = "Date";
                ok = (XmlDataManager.SetStringFieldValue(fieldName, DateTime.Now.ToShortDateString()) == 1);

            }

            DeviceDocumentFcs_Managed FcsDevice = null;
            // The FCS document is fetched whatever the earlier steps returned, and its result
            // becomes ok; the sections below read from FcsDevice.
            ok = (EmbrDataReq.GetDeviceDocumentFCS(realFilePath, false, ref FcsDevice) == true);
            if (ok)
            {
                path = "report/datasource/source[@name='WorkData']/record[@id='1']";
                ok = (XmlDataManager.LoadDataRecord(path) == 1);
                if (ok)
                {

                    string fieldName;
                    // CutX and CutY are the width and height of the document area, FrameX and
                    // FrameY the laser frame size. Each second write replaces ok from the first,
                    // so only the later result gates the next section.
                    System.Drawing.RectangleF r = (System.Drawing.RectangleF)FcsDevice.GetArea();
                    System.Drawing.SizeF mysize = new System.Drawing.SizeF(r.Width, r.Height);


                    fieldName = "CutX";
                    ok = (XmlDataManager.SetDoubleFieldValue(fieldName, mysize.Width) == 1);
                    fieldName = "CutY";
                    ok = (XmlDataManager.SetDoubleFieldValue(fieldName, mysize.Height) == 1);

                }
                if (ok)
                {
                    string fieldName;
                    SizeF_Managed f = FcsDevice.GetLaserFrameSize();
                    System.Drawing.SizeF mysize = new System.Drawing.SizeF(f.Width, f.Height);


                    fieldName = "FrameX";
                    ok = (XmlDataManager.SetDoubleFieldValue(fieldName, (double)mysize.Width) == 1);
                    fieldName = "FrameY";
                    ok = (XmlDataManager.SetDoubleFieldValue(fieldName, (double)mysize.Height) == 1);

                }
                bool UseVersion = false;
                if (ok)
                {
                    //version of file
                    string ActualVersion = FcsDevice.GetProgrVersion();
                    if (ActualVersion.Length > 0)
                    {
                        double Version = 0;
                        // The two characters before the first dot form the first number. When it
                        // is 8, the three after the dot are read; when those give 2, the three
                        // starting five past the dot are read too. Trace with 08.002.001: dot at
                        // 2, "08" gives 8, "002" gives 2, "001" gives 1, and 1 <= 1 sets
                        // UseVersion. A first number below 8, an empty string, or a middle value
                        // of 0 or 1 after an 8 also set it. Fewer than two characters before the
                        // dot make Substring throw.
                        int dot = ActualVersion.IndexOf('.');
                        string IntVersion = ActualVersion.Substring(dot - 2, 2);
                        double intver = 0;
                        if (double.TryParse(IntVersion, out intver))
                            Version += intver;

                        double extver = 0;
                        if (intver == 8)
                        {
                            string ExtVersion = ActualVersion.Substring(dot + 1, 3);
                            if (double.TryParse(ExtVersion, out extver))
                                Version += extver;
                            if (extver == 2)
                            {
                                string DecVersion = ActualVersion.Substring(dot + 5, 3);
                                double decver = 0;
                                if (double.TryParse(DecVersion, out decver))
                                    Version += decver;
                                if (decver <= 1) //decimal version is less or equal to .1
                                    UseVersion = true;
                            }
                            else if (extver <= 1) //external version version is less or equal .1
                                UseVersion = true;
                        }


                        else if (intver < 8) //version is to low
                            UseVersion = true;


                        // UseVersion shows a warning and makes the four figure pairs below print
                        // "--" instead of lengths and percentages.
                        if (UseVersion)
                        {
                            MessageBox.Show(_LanguageManager.GetStringResource("BrowserThumb_VersionError"));
                        }
                    }
                    else
                        UseVersion = true;



                }
                if (ok)
                {
                    string fieldName = "CutLength";
                    string fieldName2 = "CutRate";
                    if (!UseVersion)
                    {
                        // Lengths are written as doubles and percentages as text with " %"
                        // appended, so 37 becomes "37 %".
                        float ShapesCut = FcsDevice.GetCutLength();
                        int ShapesCutPercent = FcsDevice.GetCutPercent();
                        ok = (XmlDataManager.SetDoubleFieldValue(fieldName, (double)ShapesCut) == 1);
                        ok = (XmlDataManager.SetStringFieldValue(fieldName2, ShapesCutPercent.ToString() + " %") == 1);
                    }
                    else
                    {
                        ok = (XmlDataManager.SetStringFieldValue(fieldName, "--") == 1);
                        ok = (XmlDataManager.SetStringFieldValue(fieldName2, "--") == 1);
                    }
                }
                if (ok)
                {
                    string fieldName = "EngraveLength";
                    string fieldName2 = "EngraveRate";
                    if (!UseVersion)
                    {
                        float ShapesEngrave = FcsDevice.GetEngraveLength();
                        int ShapesEngravePercent = FcsDevice.GetEngravePercent();
                        ok = (XmlDataManager.SetDoubleFieldValue(fieldName, (double)ShapesEngrave) == 1);
                        ok = (XmlDataManager.SetStringFieldValue(fieldName2, ShapesEngravePercent.ToString() + " %") == 1);
                    }
                    else
                    {
                        ok = (XmlDataManager.SetStringFieldValue(fieldName, "--") == 1);
                        ok = (XmlDataManager.SetStringFieldValue(fieldName2, "--") == 1);
                    }
                }
                if (ok)
                {
                    string fieldName = "JumpLength";
                    string fieldName2 = "JumpRate";
                    if (!UseVersion)
                    {
                        float ShapesJump = FcsDevice.GetJumpLength();
                        int ShapesJumpPercent = FcsDevice.GetJumpPercent();
                        ok = (XmlDataManager.SetDoubleFieldValue(fieldName, (double)ShapesJump) == 1);
                        ok = (XmlDataManager.SetStringFieldValue(fieldName2, ShapesJumpPercent.ToString() + " %") == 1);
                    }
                    else
                    {
                        ok = (XmlDataManager.SetStringFieldValue(fieldName, "--") == 1);
                        ok = (XmlDataManager.SetStringFieldValue(fieldName2, "--") == 1);
                    }
                }
                if (ok)
                {
                    string fieldName = "PathLength";
                    string fieldName2 = "CoverageRate";
                    if (!UseVersion)
                    {
                        float ShapesPath = FcsDevice.GetPathLength();
                        int ShapesCoverage = FcsDevice.GetCoverageRate();
                        ok = (XmlDataManager.SetDoubleFieldValue(fieldName, (double)ShapesPath) == 1);
                        ok = (XmlDataManager.SetStringFieldValue(fieldName2, ShapesCoverage.ToString() + " %") == 1);
                    }
                    else
                    {
                        ok = (XmlDataManager.SetStringFieldValue(fieldName, "--") == 1);
                        ok = (XmlDataManager.SetStringFieldValue(fieldName2, "--") == 1);
                    }
                }
            }

            if (ok)
            {
                // The note record is loaded, not recreated, so it must already exist in the
                // report; BeforePrint deletes it and adds it again instead.
                path = "report/datasource/source[@name='DocumentNote']/record[@id='1']";
                ok = (XmlDataManager.LoadDataRecord(path) == 1);
                if (ok)
                {
                    string FcsNote = FcsDevice.GetNote();
                    string fieldName = "DocumentNote";
                    ok = (XmlDataManager.SetStringFieldValue(fieldName, FcsNote) == 1);
                }

            }

            //export Powers Colors
            if (ok)
            {
                //first of all, clear all precedent entries on xml report
                path = "report/datasource/source[@name='Power']/record";
                // The Power records are counted, then deleted by id 1 to count, which expects the
                // existing ids to run without gaps from 1; the loop stops at the first failed
                // delete.
                string sQuery = string.Empty;
                ok = (XmlDataManager.LoadDataRecordset(path, sQuery) == 1);
                long lKount = 0;
                if (ok)
                {
                    lKount = XmlDataManager.RecordsetCount();
                }
                for (long i = 0; (i < lKount) && (ok != false); i++)
                {
                    // elimina il record precedente
                    string query = "record[@id='" + (i + 1).ToString("d") + "']";
                    path = "report/datasource/source[@name='Power']/" + query;
                    ok = (XmlDataManager.DeleteDataRecord(path) == 1);
                }
            }
            if (ok)
            {
                // Writes exactly ten power rows, ids 1 to 10, from GetDataPowersTable indices 0 to
                // 9. The colour goes out as an unsigned decimal number, the power with a percent
                // sign, the cut flag as "x" or an empty string, and the notes as returned.
                for (int i = 0; i < 10; i++)
                {
                    uint col = 0;
                    int pow = 0;
                    bool cut = false;
                    uint lim = 0;
                    string notes = null;
                    FcsDevice.GetDataPowersTable(i, ref col, ref pow, ref cut, ref lim, ref notes);
                    // apro un nuovo record
                    path = "report/datasource/source[@name='Power']/" + "record[@id='" + (i + 1).ToString("d") + "']";
                    // Adding the record also selects it, so the field writes that follow fill this
                    // row. A failed add skips the row's fields, and the loop goes on to the next
                    // index.
                    ok = (XmlDataManager.AddDataRecord(path) == 1);

                    if (ok)
                    {
                        string value = string.Format("{0:d}", i + 1);
                        string fieldName = "Index";
                        ok = (XmlDataManager.SetStringFieldValue(fieldName, value) == 1);
                    }

                    if (ok)
                    {
                        // scrivo il colore dal dizionario dei thread
                        string value = string.Format("{0:d}", col);
                        string fieldName = "Color";
                        ok = (XmlDataManager.SetStringFieldValue(fieldName, value) == 1);
                    }
                    if (ok)
                    {
                        // setto la potenza del laser
                        string value = string.Format("{0:d}%", pow);
                        string fieldName = "Power";
                        ok = (XmlDataManager.SetStringFieldValue(fieldName, value) == 1);
                    }
                    if (ok)
                    {
                        //setto il taglio
                        string value = "";
                        if (cut)
                        {
                            value = "x";
                        }
                        string fieldName = "Cut";
                        ok = (XmlDataManager.SetStringFieldValue(fieldName, value) == 1);
                    }
                    if (ok)
                    {
                        // scrivo la stringa di note nel report
                        string fieldName = "Notes";
                        ok = (XmlDataManager.SetStringFieldValue(fieldName, notes) == 1);

                    }
                }
            }

            // setto il tipo di documento
            if (ok)
            {
                string path1 = string.Empty;
                string documentType = "";
                // setto le proprietà del file FCS nel report
                string Shtype = "";
                // The document type is written into the layout's imagebox node, not into a
                // datasource record: "plotter" when GetLaserType matches
                // DeviceFile_Managed.Plotter_TP(), and "other" in every other case, including a
                // null type.
                path = "report/layout/container/imagebox";
                ok = (XmlDataManager.LoadDataRecordset(path, path1) == 1);
                if (ok)
                {
                    string fieldName;
                    //modify report layout if shapesand document type is plotter
                    Shtype = FcsDevice.GetLaserType();
                    if (Shtype != null && Shtype == DeviceFile_Managed.Plotter_TP())
                    {
                        documentType = "plotter";
                    }
                    else
                    {
                        documentType = "other";
                    }
                    fieldName = "typedocument";
                    ok = (XmlDataManager.SetStringFieldValue(fieldName, documentType) == 1);
                }
            }


            // The report is saved only when ok is still true at the end.
            if (ok)
            {
                // salvo il file
                ok = (XmlDataManager.SaveDataFile() == 1);
            }

            return (ok);
        }

        /// <summary>
        /// Fills the embroidery report XML: in GeneralData the file name, embroidery name and
        /// creation date; in WorkData the figures read from the file through the static request
        /// object; then the document note; then it saves. Each failed step shows a bracketed code.
        /// Every later step also tests ok and shows its own code, so one early failure brings a
        /// chain of message boxes.
        /// </summary>
        private bool BeforePrint()
        {
            bool ok = false;

            // cerco il path dell'applicazione
            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // ReportPath is resolved as on the shapes path, from ArchivePage.RegKeyMillennium and
            // ArchivePage.FolderConfigMillennium.
            string reportPath = (string)Registry.GetValue(ArchivePage.RegKeyMillennium, "ReportPath", "");
            if (reportPath.StartsWith(@"\"))
            {
                reportPath = localAppData + @ArchivePage.FolderConfigMillennium + reportPath;
            }


            M3ComXmlDataManager XmlDataManager = new M3ComXmlDataManager();

            //Get embroidery data from file
            EmbrRequest EmbrDataReq = null;
            if (_SqlServerBrowserFile != null)
            { EmbrDataReq = SelriRaFiles.SelriRaFileReq; }
            else if (_MySqlBrowserFile != null)
            { EmbrDataReq = ArchiveWpf.MySql.selrirafiles.SelriRaFileReq; }
            if (EmbrDataReq != null)
            { ok = true; }
            else
            { MessageBox.Show("[BeforePrint - err SelriRaReq]"); }
            string realFilePath = string.Empty;
            if (_SqlServerBrowserFile != null)
            { realFilePath = _SqlServerBrowserFile.GetRealFilePath(); }
            else if (_MySqlBrowserFile != null)
            { realFilePath = _MySqlBrowserFile.GetRealFilePath(); }


            if (ok)
            {
                ok = (XmlDataManager.LoadDataFile(reportPath) == 1);
            }

            string path;
            if (ok)
            {
                path = "report/datasource/source[@name='GeneralData']/record[@id='1']";
                ok = (XmlDataManager.LoadDataRecord(path) == 1);
            }
            else
            { MessageBox.Show("[BeforePrint - err LoadFile]"); }

            if (ok)
            {
                string fieldName;
                string value;
                int index;
                string fileName;

                fieldName = "Filename";
                value = realFilePath;
                index = value.LastIndexOf('\\');
                // Remove(0, index + 1) keeps the text after the last backslash, the same result as
                // the Substring in BeforePrint_ShapesFile.
                fileName = value.Remove(0, index + 1);
                ok = (XmlDataManager.SetStringFieldValue(fieldName, fileName) == 1);
            }
            else
            { MessageBox.Show("[BeforePrint - err code 1]"); }
            if (ok)
            {
                string fieldName;
                string value = String.Empty;
                bool isOldVersion;

                fieldName = "EmbroideryName";
                value = String.Empty;
                isOldVersion = false;
                EmbrDataReq.GetRealName(realFilePath, ref value, ref isOldVersion);
                ok = (XmlDataManager.SetStringFieldValue(fieldName, value) == 1);
            }
            else
            { MessageBox.Show("[BeforePrint - err code 2]"); }
            if (ok)
            {
                string fieldName;

                fieldName = "CreationDate";
                ok = (XmlDataManager.SetStringFieldValue(fieldName, DateTime.Now.ToShortDateString()) == 1);

            }
            else
            { MessageBox.Show("[BeforePrint - err code 3]"); }

            if (ok)
            {
                //--------------------Work data-------------------------/
                path = "report/datasource/source[@name='WorkData']/record[@id='1']";
                ok = (XmlDataManager.LoadDataRecord(path) == 1);
                // dati del ricamo
                if (ok)
                {
                    // Applique, Chenille, Borer and Kordel are written only when the file uses the
                    // feature: "Yes" when it is bordered, "No" otherwise. When the feature is
                    // absent, the field keeps whatever the report already held.
                    bool haveApplique = false;
                    bool isAppliqueBordered = false;

                    if (EmbrDataReq.GetUseApplique(realFilePath, ref haveApplique, ref isAppliqueBordered))
                    {
                        if (haveApplique == true)
                        {
                            string fieldName = "Applique";
                            string boolValue = "No";
                            if (isAppliqueBordered == true)
                            {
                                boolValue = "Yes";
                            }

                            ok = (XmlDataManager.SetStringFieldValue(fieldName, boolValue) == 1);
                        }
                    }
                }
                else
                { MessageBox.Show("[BeforePrint - err code 4]"); }
                if (ok)
                {
                    bool haveChenille = false;
                    bool isChenilleBordered = false;
                    if (EmbrDataReq.GetUseChenille(realFilePath, ref haveChenille, ref isChenilleBordered))
                    {

                        if (haveChenille == true)
                        {
                            string fieldName = "Chenille";
                            string boolValue = "No";
                            if (isChenilleBordered == true)
                            {
                                boolValue = "Yes";
                            }

                            ok = (XmlDataManager.SetStringFieldValue(fieldName, boolValue) == 1);
                        }
                    }
                }
                else
                { MessageBox.Show("[BeforePrint - err code 5]"); }

                if (ok)
                {
                    bool haveStitchCount = false;
                    long intext_l = 0;
                    long trueStitchCount = 0;
                    if (EmbrDataReq.GetRealStitchCount(realFilePath, ref haveStitchCount, ref trueStitchCount, ref intext_l))
                    {
                        if (haveStitchCount == true)
                        {
                            string fieldName = "Stitches";
                            // This write does not update ok, so a failure here does not stop the
                            // later steps.
                            XmlDataManager.SetStringFieldValue(fieldName, trueStitchCount.ToString());
                        }
                    }
                }
                else
                { MessageBox.Show("[BeforePrint - err code 6]"); }

                if (ok)
                {
                    bool haveBorer = false;
                    bool isBorerBordered = false;
                    if (EmbrDataReq.GetUseBorers(realFilePath, ref haveBorer, ref isBorerBordered))
                    {
                        if (haveBorer == true)
                        {
                            string fieldName = "Borer";
                            string boolValue = "No";
                            if (isBorerBordered == true)
                            {
                                boolValue = "Yes";
                            }

                            ok = (XmlDataManager.SetStringFieldValue(fieldName, boolValue) == 1);
                        }
                    }
                }
                else
                { MessageBox.Show("[BeforePrint - err code 7]"); }

                if (ok)
                {
                    bool haveKordel = false;
                    bool isKordelBordered = false;
                    if (EmbrDataReq.GetUseKordel(realFilePath, ref haveKordel, ref isKordelBordered))
                    {
                        if (haveKordel == true)
                        {
                            string fieldName = "Kordel";
                            string boolValue = "No";
                            if (isKordelBordered == true)
                            {
                                boolValue = "Yes";
                            }

                            ok = (XmlDataManager.SetStringFieldValue(fieldName, boolValue) == 1);
                        }
                    }
                }
                else
                { MessageBox.Show("[BeforePrint - err code 8]"); }

                if (ok)
                {
                    bool haveColorCount = false;
                    short colorCount = 0;

                    // Colour count, colour changes, sequins and trims are written as plain
                    // integers, each only when the request reports the value as present.
                    if (EmbrDataReq.GetColorCount(realFilePath, ref haveColorCount, ref colorCount))
                    {
                        if (haveColorCount == true)
                        {
                            string fieldName = "Colors";
                            ok = (XmlDataManager.SetStringFieldValue(fieldName, colorCount.ToString()) == 1);
                        }

                    }
                }
                else
                { MessageBox.Show("[BeforePrint - err code 9]"); }

                if (ok)
                {
                    bool haveColorChangeCount = false;
                    short colorChangeCount = 0;

                    if (EmbrDataReq.GetColorChangeCount(realFilePath, ref haveColorChangeCount, ref colorChangeCount))
                    {
                        if (haveColorChangeCount == true)
                        {
                            string fieldName = "ColorChanges";
                            ok = (XmlDataManager.SetStringFieldValue(fieldName, colorChangeCount.ToString()) == 1);
                        }

                    }
                }
                else
                { MessageBox.Show("[BeforePrint - err code 10]"); }

                if (ok)
                {
                    bool havePaillette = false;
                    int paillette = 0;
                    if (EmbrDataReq.GetPaillettesCount(realFilePath, ref havePaillette, ref paillette))
                    {
                        if (havePaillette == true)
                        {
                            string fieldName = "Sequins";
                            ok = (XmlDataManager.SetStringFieldValue(fieldName, paillette.ToString()) == 1);
                        }
                    }
                }
                else
                { MessageBox.Show("[BeforePrint - err code 11]"); }

                if (ok)
                {
                    bool haveTrimCount = false;
                    short trimCount = 0;

                    if (EmbrDataReq.GetTrimCount(realFilePath, ref haveTrimCount, ref trimCount))
                    {
                        if (haveTrimCount == true)
                        {
                            string fieldName = "Trims";
                            ok = (XmlDataManager.SetStringFieldValue(fieldName, trimCount.ToString()) == 1);
                        }
                    }
                }
                else
                { MessageBox.Show("[BeforePrint - err code 12]"); }
            }
            else
            { MessageBox.Show("[BeforePrint - err code 13]"); }

            if (ok)
            {
                string recordPath;
                bool hasNote;
                string thisNote;

                // The note record is deleted and added again only when the file has a note, so a
                // file without one leaves no DocumentNote record. The delete's result is not
                // checked, so a missing record does not stop the save.
                recordPath = "report/datasource/source[@name='DocumentNote']/record[@id='1']";
                XmlDataManager.DeleteDataRecord(recordPath);
                hasNote = false;
                thisNote = string.Empty;

                if (EmbrDataReq.GetNote(realFilePath, ref hasNote, ref thisNote))
                {
                    if (hasNote == true)
                    {
                        ok = (XmlDataManager.AddDataRecord(recordPath) == 1);
                        if (ok)
                        {
                            string fieldName = "DocumentNote";
                            ok = (XmlDataManager.SetStringFieldValue(fieldName, thisNote) == 1);
                        }
                        else
                        { MessageBox.Show("[BeforePrint - err code 14]"); }
                    }
                }
            }
            else
            { MessageBox.Show("[BeforePrint - err code 15]"); }

            if (ok)
            {
                ok = (XmlDataManager.SaveDataFile() == 1);
            }

            return (ok);
        }

        /// <summary>
        /// Renders shapes files at print time, called from the form's print event. It reads the
        /// image-box size, corrections and flags from the report, scales the FCS area, renders it
        /// to a temporary bitmap, and writes the image path and printed size back. Early failures
        /// throw exceptions with short codes, which m_FocusPrintForm_PrintEvent shows; later
        /// failures return false.
        /// </summary>
        private bool CreateBmpFile_ShapesFile()
        {
            bool ok = false;

            // cerco il path dell'applicazione
            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string reportPath = (string)Registry.GetValue(ArchivePage.RegKeyFocus, "ReportPath", "");
            if (reportPath.StartsWith(@"\"))
            {
                reportPath = localAppData + @ArchivePage.FolderConfigFocus + reportPath;
            }

            M3ComXmlDataManager XmlDataManager = new M3ComXmlDataManager();




            // If the report cannot be loaded, the else branch below throws at once.
            ok = (XmlDataManager.LoadDataFile(reportPath) == 1);

            string path;
            if (ok)
            {
                path = "report/layout/container/imagebox";
                ok = (XmlDataManager.LoadDataRecordset(path, string.Empty) == 1);
            }
            else
            {
                throw new Exception("CreateBmpFile - error LoadDataFile");
            }

            //definisco la grandezza dell'immagine di stampa
            float printimageavailablewidth = 0.0f;
            // The available width and height read from the imagebox are each reduced by 0.01
            // before fitting.
            float printimageavailableheight = 0.0f;
            if (ok)
            {
                double doublevalue = 0.0;
                ok = (XmlDataManager.GetDoubleFieldValue("availablewidth", ref doublevalue) == 1);
                if (ok)
                {
                    printimageavailablewidth = (float)doublevalue;
                    printimageavailablewidth -= 0.01f;
                }

            }
            if (ok)
            {
                double doublevalue = 0.0;
                ok = (XmlDataManager.GetDoubleFieldValue("availableheight", ref doublevalue) == 1);
                if (ok)
                {
                    printimageavailableheight = (float)doublevalue;
                    printimageavailableheight -= 0.01f;
                }
            }
            else
            { throw new Exception("err CreateBmp 1"); }

            float correctionX = 1.0f;
            float correctionY = 1.0f;

            if (ok)
            {
                double doublevalue = 0.0;
                // The corrections matter only when fitpage is off. Here they are used as read,
                // unlike CreateBmpFile, which subtracts 0.01 from them.
                ok = (XmlDataManager.GetDoubleFieldValue("correction_x", ref doublevalue) == 1);
                if (ok)
                {
                    correctionX = (float)doublevalue;
                }
            }
            else
            { throw new Exception("err CreateBmp 2"); }
            if (ok)
            {
                double doublevalue = 0.0;
                ok = (XmlDataManager.GetDoubleFieldValue("correction_y", ref doublevalue) == 1);
                if (ok)
                {
                    correctionY = (float)doublevalue;
                }

            }
            else
            { throw new Exception("err CreateBmp 3"); }
            // The flags come from GetBooleanValue: a missing or empty field gives false, and any
            // text other than exactly "false" gives true.
            bool shapestart = GetBooleanValue(XmlDataManager, "shapestart");
            bool fitpage = GetBooleanValue(XmlDataManager, "fitpage");

            float scaleX = 1.0f;
            float scaleY = 1.0f;
            float scale = 1.0f;

            EmbrRequest EmbrDataReq = null;
            if (_SqlServerBrowserFile != null)
            { EmbrDataReq = SelriRaFiles.SelriRaFileReq; }
            else if (_MySqlBrowserFile != null)
            { EmbrDataReq = ArchiveWpf.MySql.selrirafiles.SelriRaFileReq; }
            if (EmbrDataReq == null)
            {
                throw new Exception("err SelriRaReq");
            }
            string realFilePath = string.Empty;
            if (_SqlServerBrowserFile != null)
            { realFilePath = _SqlServerBrowserFile.GetRealFilePath(); }
            else if (_MySqlBrowserFile != null)
            { realFilePath = _MySqlBrowserFile.GetRealFilePath(); }

            DeviceDocumentFcs_Managed FcsDevice = null;
            // Passes true as the second argument, where BeforePrint_ShapesFile passes false; a
            // failure throws.
            ok = EmbrDataReq.GetDeviceDocumentFCS(realFilePath, true, ref FcsDevice);
            System.Drawing.RectangleF shapesize;
            if (ok)
            {
                shapesize = (System.Drawing.RectangleF)FcsDevice.GetArea();
            }
            else
            {
                throw new Exception("err DeviceFCS");
            }
            if (ok)
            {
                // fix 18.11.2013 ridefinisco la dimensione degli fcs con cut con altezza o larghezza nulla
                System.Drawing.RectangleF rdfix = System.Drawing.RectangleF.Empty;
                // An area whose height, or failing that whose width, is below 0.001 is made square
                // using the other side, so 120 x 0 becomes 120 x 120 and the scaling below gets no
                // zero side. A squared rect that still has a zero side counts as empty, and the
                // original area is kept.
                if (shapesize.Height < 0.001)
                {
                    rdfix = new System.Drawing.RectangleF(shapesize.X, shapesize.Y, shapesize.Width, shapesize.Width);
                }
                else if (shapesize.Width < 0.001)
                {
                    rdfix = new System.Drawing.RectangleF(shapesize.X, shapesize.Y, shapesize.Height, shapesize.Height);
                }

                if (!rdfix.IsEmpty)
                {
                    shapesize = rdfix;
                }

                // The longer side is fitted first, and the scale shrinks if the other side then
                // overflows. Trace: box 180 x 250, area 100 x 50; the width is longer, scale =
                // 1.8, and 1.8 * 50 = 90 fits, so 1.8 stays. Without fitpage the scale stays 1 and
                // only the corrections apply.
                if (fitpage)
                {
                    if (shapesize.Width > shapesize.Height)
                    {
                        scale = printimageavailablewidth / (float)(shapesize.Width);
                        if (scale * shapesize.Height > printimageavailableheight)
                        {
                            scale = printimageavailableheight / (float)(shapesize.Height);
                        }
                    }
                    else
                    {
                        scale = printimageavailableheight / (float)(shapesize.Height);
                        if (scale * shapesize.Width > printimageavailablewidth)
                        {
                            scale = printimageavailablewidth / (float)(shapesize.Width);
                        }

                    }
                    scaleX = scale;
                    scaleY = scale;
                }
                else
                {
                    scaleX = scale * correctionX;
                    scaleY = scale * correctionY;
                }
                // Scale receives the scale before correction, so with fitpage off it is always 1,
                // even when the corrections change the printed size.
                string sPath = "report/datasource/source[@name='GeneralData']/record[@id='1']";
                ok = (XmlDataManager.LoadDataRecord(sPath) == 1);
                if (ok)
                {
                    string fieldName = "Scale";
                    ok = (XmlDataManager.SetDoubleFieldValue(fieldName, (double)scale) == 1);
                }
            }
            else
            { throw new Exception("err CreateBmp 4"); }



            // The bitmap is sized at 0.25 area units per pixel, and ImageScale is pixels per unit,
            // always scale / 0.25. Trace with scale 1.8 and width 100: 100 * 1.8 / 0.25 = 720
            // pixels, and 720 / 100 = 7.2.
            float Bmp_x_dim = shapesize.Width * scaleX / 0.25f;
            float Bmp_y_dim = shapesize.Height * scaleY / 0.25f;

            float ImageScaleX = Bmp_x_dim / shapesize.Width;
            float ImageScaleY = Bmp_y_dim / shapesize.Height;

            //files pulitura
            string tmpdir = localAppData + @"\SelriRa\Focus2000\tmp\printarchive.bmp";
            // The fixed temporary bitmap under the application-data folder is deleted first, so a
            // failed render cannot leave an older image in place.
            if (File.Exists(tmpdir))
            {
                File.Delete(tmpdir);
            }

            // On success the image record gets the bitmap path and the printed width and height,
            // area times scale. On failure the path is blanked and the report is still saved, so
            // the page prints without an image.
            ok = FcsDevice.CreateFileBmp(ImageScaleX, ImageScaleY, tmpdir, shapestart);
            if (ok)
            {
                path = "report/layout/container/imagebox/image";
                string query = string.Empty;
                ok = (XmlDataManager.LoadDataRecordset(path, query) == 1);
                if (ok)
                {
                    string fieldName = "pathname";
                    ok = (XmlDataManager.SetStringFieldValue(fieldName, tmpdir) == 1);
                }
                if (ok)
                {
                    string fieldName = "width";
                    float value = shapesize.Width * scaleX;
                    ok = (XmlDataManager.SetDoubleFieldValue(fieldName, (double)value) == 1);
                }
                if (ok)
                {
                    string fieldName = "height";
                    float value = shapesize.Height * scaleY;
                    ok = (XmlDataManager.SetDoubleFieldValue(fieldName, (double)value) == 1);
                }
                if (ok)
                {
                    ok = (XmlDataManager.SaveDataFile() == 1);
                }
            }
            else
            {
                path = "report/layout/container/imagebox/image";
                ok = (XmlDataManager.LoadDataRecordset(path, string.Empty) == 1);
                if (ok)
                {
                    string fieldName = "pathname";
                    string value = string.Empty;
                    ok = (XmlDataManager.SetStringFieldValue(fieldName, value) == 1);
                }
                if (ok)
                {
                    ok = (XmlDataManager.SaveDataFile() == 1);
                }
            }
            return (ok);
        }

        /// <summary>
        /// Renders embroidery files at print time, called from m_PrintForm_PrintEvent. It reads
        /// layout values and rendering flags from the report, gets the frame size, scales it,
        /// renders a bitmap with BuildRotIcon, and writes the bitmap's path, printed size and start
        /// and end coordinates into the report. Most failures throw an exception with a short code,
        /// which the print handler shows.
        /// </summary>
        private bool CreateBmpFile()
        {
            bool ok = false;


            EmbrRequest EmbrDataReq = null;
            if (_SqlServerBrowserFile != null)
            { EmbrDataReq = SelriRaFiles.SelriRaFileReq; }
            else if (_MySqlBrowserFile != null)
            { EmbrDataReq = ArchiveWpf.MySql.selrirafiles.SelriRaFileReq; }
            if (EmbrDataReq == null)
            {
                throw new Exception("CreateBmpFile - error SelriRaReq");
            }
            string realFilePath = string.Empty;
            if (_SqlServerBrowserFile != null)
            { realFilePath = _SqlServerBrowserFile.GetRealFilePath(); }
            else if (_MySqlBrowserFile != null)
            { realFilePath = _MySqlBrowserFile.GetRealFilePath(); }


            // cerco il path dell'applicazione
            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string reportPath = (string)Registry.GetValue(ArchivePage.RegKeyMillennium, "ReportPath", "");
            if (reportPath.StartsWith(@"\"))
            {
                reportPath = localAppData + @ArchivePage.FolderConfigMillennium + reportPath;
            }


            M3ComXmlDataManager XmlDataManager = new M3ComXmlDataManager();

            ok = (XmlDataManager.LoadDataFile(reportPath) == 1);

            string path;
            if (ok)
            {
                path = "report/layout/container/imagebox";
                ok = (XmlDataManager.LoadDataRecordset(path, string.Empty) == 1);
            }
            else
            {
                throw new Exception("CreateBmpFile - error LoadDataFile");
            }

            //definisco la grandezza dell'immagine di stampa
            float printimageavailablewidth = 0.0f;
            // The available size is reduced by 0.01 as on the shapes path.
            float printimageavailableheight = 0.0f;
            if (ok)
            {
                double doublevalue = 0.0;
                ok = (XmlDataManager.GetDoubleFieldValue("availablewidth", ref doublevalue) == 1);
                if (ok)
                {
                    printimageavailablewidth = (float)doublevalue;
                    printimageavailablewidth -= 0.01f;
                }

            }
            if (ok)
            {
                double doublevalue = 0.0;
                ok = (XmlDataManager.GetDoubleFieldValue("availableheight", ref doublevalue) == 1);
                if (ok)
                {
                    printimageavailableheight = (float)doublevalue;
                    printimageavailableheight -= 0.01f;
                }
            }
            else
            { throw new Exception("err CreateBmp 1"); }


            float correctionX = 1.0f;
            float correctionY = 1.0f;
            if (ok)
            {
                double doublevalue = 0.0;
                ok = (XmlDataManager.GetDoubleFieldValue("correction_x", ref doublevalue) == 1);
                if (ok)
                {
                    // Here the corrections are reduced by 0.01 as well, so a stored 1.0 becomes
                    // 0.99.
                    correctionX = (float)doublevalue;
                    correctionX -= 0.01f;
                }
            }
            else
            { throw new Exception("err CreateBmp 2"); }
            if (ok)
            {
                double doublevalue = 0.0;
                ok = (XmlDataManager.GetDoubleFieldValue("correction_y", ref doublevalue) == 1);
                if (ok)
                {
                    correctionY = (float)doublevalue;
                    correctionY -= 0.01f;
                }
            }
            else
            { throw new Exception("err CreateBmp 3"); }


            // Eight rendering flags are read with GetBooleanValue and passed to BuildRotIcon;
            // genericshapes also picks the dimension source below.
            bool fitpage = GetBooleanValue(XmlDataManager, "fitpage");
            bool trueview = GetBooleanValue(XmlDataManager, "trueview");
            bool backgroundcolor = GetBooleanValue(XmlDataManager, "backgroundcolor");
            bool functions = GetBooleanValue(XmlDataManager, "functions");
            bool paillettes = GetBooleanValue(XmlDataManager, "paillettes");
            bool transparentpaillettes = GetBooleanValue(XmlDataManager, "transparentpaillettes");
            bool connections = GetBooleanValue(XmlDataManager, "connections");
            bool genericshapes = GetBooleanValue(XmlDataManager, "genericshapes");

            bool useversion = false;
            SizeF_Managed framesize;
            framesize = new SizeF_Managed();
            // A .cxm file with genericshapes set takes its size from GetDimensionsCXM; every other
            // case uses GetDimensions. Either call also sets useversion, which decides whether
            // DimX and DimY are written.
            if (genericshapes && (IsCxmFile() == true))
            {
                EmbrDataReq.GetDimensionsCXM(realFilePath, false, ref useversion, ref framesize);
            }
            else
            {
                EmbrDataReq.GetDimensions(realFilePath, ref useversion, ref framesize);
            }

            if (ok)
            {
                string sPath = "report/datasource/source[@name='WorkData']/record[@id='1']";
                ok = (XmlDataManager.LoadDataRecord(sPath) == 1);

                // DimX and DimY receive the frame size only when useversion is true; a failed
                // write throws.
                if (useversion)
                {
                    string sVariable = "DimX";
                    ok = (XmlDataManager.SetDoubleFieldValue(sVariable, (double)framesize.Width) == 1);
                    if (!ok)
                    { throw new Exception("err CreateBmp 31"); }

                    sVariable = "DimY";
                    ok = (XmlDataManager.SetDoubleFieldValue(sVariable, (double)framesize.Height) == 1);
                    if (!ok)
                    { throw new Exception("err CreateBmp 32"); }

                }
            }
            else
            { throw new Exception("err CreateBmp 4"); }

            // screenscale, written to Scale below, stays 1 unless fitpage is set. The fit matches
            // CreateBmpFile_ShapesFile but uses the frame size instead of a document area.
            float screenscale = 1;
            float scaleX = 1.0f;
            float scaleY = 1.0f;
            float scale = 1.0f;
            if (fitpage)
            {
                float sheetX = framesize.Width;
                float sheetY = framesize.Height;
                if (sheetX > sheetY)
                {
                    scale = printimageavailablewidth / sheetX;
                    if (scale * sheetY > printimageavailableheight)
                    {
                        scale = printimageavailableheight / sheetY;
                    }
                }
                else
                {
                    scale = printimageavailableheight / sheetY;
                    if (scale * sheetX > printimageavailablewidth)
                    {
                        scale = printimageavailablewidth / sheetX;
                    }
                }
                screenscale = scale;
                scaleX = scale;
                scaleY = scale;
            }
            else
            {
                scaleX = scale * correctionX;
                scaleY = scale * correctionY;
            }
            string sPath1 = "report/datasource/source[@name='GeneralData']/record[@id='1']";
            ok = (XmlDataManager.LoadDataRecord(sPath1) == 1);
            if (ok)
            {
                string sVariable1 = "Scale";
                ok = (XmlDataManager.SetDoubleFieldValue(sVariable1, (double)screenscale) == 1);
            }
            else
            { throw new Exception("err CreateBmp 5"); }


            // The temporary folder is created when missing, and any earlier bitmap is deleted
            // before rendering.
            if (!Directory.Exists(localAppData + @"\SelriRa\Archive\tmp"))
            {
                System.IO.Directory.CreateDirectory(localAppData + @"\SelriRa\Archive\tmp");
            }
            string tmpdir = localAppData + @"\SelriRa\Archive\tmp\printarchive.bmp";
            if (File.Exists(tmpdir))
            {
                File.Delete(tmpdir);
            }

            // Pixel sizes are frame size * scale / 0.25, truncated to short, then doubled. Trace:
            // a 200 x 100 frame at scale 2 gives 1600 x 800, doubled to 3200 x 1600. In C#'s
            // default unchecked context, a value above 16383 before doubling wraps to a negative
            // short.
            short sheetx = (short)(framesize.Width * scaleX / 0.25f);
            short sheety = (short)(framesize.Height * scaleY / 0.25f);

            // fix 10.11.2014 aumento la risoluzione x e y del doppio
            sheetx *= 2;
            sheety *= 2;

            // The literal arguments are 0 and two false values; the rest come from the flags
            // above. On failure the image path is blanked and the report saved, and the save's
            // result is not checked.
            if (EmbrDataReq.BuildRotIcon(sheetx, sheety, 0, trueview, realFilePath, tmpdir, backgroundcolor, false,
                functions, paillettes, transparentpaillettes, connections, genericshapes, false))
            {
                path = "report/layout/container/imagebox/image";
                ok = (XmlDataManager.LoadDataRecordset(path, string.Empty) == 1);
                if (ok)
                {
                    string fieldName = "pathname";
                    ok = (XmlDataManager.SetStringFieldValue(fieldName, tmpdir) == 1);
                }
                else
                {
                    throw new Exception("err CreateBmp 6");
                }
                if (ok)
                {
                    string fieldName = "width";
                    float value = framesize.Width * scaleX;
                    ok = (XmlDataManager.SetDoubleFieldValue(fieldName, (double)value) == 1);
                }
                else
                {
                    throw new Exception("err CreateBmp 7");
                }
                if (ok)
                {
                    string fieldName = "height";
                    float value = framesize.Height * scaleY;
                    ok = (XmlDataManager.SetDoubleFieldValue(fieldName, (double)value) == 1);
                }
                else
                {
                    throw new Exception("err CreateBmp 8");
                }
                // set dimensioni percorso totale disegnabile minima e massima
                if (ok)
                {

                    // The start and end y values are flipped against the frame height: a height of
                    // 100 and a begin y of 30 give 70. For generic shapes, the embroidery offset
                    // is then added to x and subtracted from y. All four values get the same scale
                    // factors as the image before being written.
                    float x, y;
                    float xmax, ymax, xmin, ymin;
                    x = y = xmax = ymax = xmin = ymin = 0.0f;
                    SizeF_Managed sizerec = new SizeF_Managed();
                    EmbrDataReq.GetDimensions(realFilePath, ref useversion, ref sizerec);
                    float Realsizex = sizerec.Width;
                    float Realsizey = sizerec.Height;
                    EmbrDataReq.GetBeginCoordinate(realFilePath, ref useversion, ref x, ref y);
                    y = Math.Abs(framesize.Height - y);
                    EmbrDataReq.GetEndCoordinate(realFilePath, ref useversion, ref xmax, ref ymax);
                    ymax = Math.Abs(framesize.Height - ymax);

                    if (genericshapes)
                    {
                        // ridefinisco la posizione del disegno quando il disegno è in posizione relativa
                        //  ma mi manca la vera posizione 0,0
                        PointF_Managed final_offset = new PointF_Managed();
                        EmbrDataReq.GetEmbroideryOffset(realFilePath, ref useversion, ref final_offset.X, ref final_offset.Y);
                        x += final_offset.X;
                        xmax += final_offset.X;
                        y -= final_offset.Y;
                        ymax -= final_offset.Y;
                    }

                    if (ok)
                    {
                        string fieldName = "startx";
                        float value = x * scaleX;
                        ok = (XmlDataManager.SetDoubleFieldValue(fieldName, (double)value) == 1);
                    }
                    else
                    {
                        throw new Exception("err CreateBmp 9");
                    }
                    if (ok)
                    {
                        string fieldName = "starty";
                        float value = y * scaleY;
                        ok = (XmlDataManager.SetDoubleFieldValue(fieldName, (double)value) == 1);
                    }
                    else
                    {
                        throw new Exception("err CreateBmp 10");
                    }
                    if (ok)
                    {
                        string fieldName = "endx";
                        float value = xmax * scaleX;
                        ok = (XmlDataManager.SetDoubleFieldValue(fieldName, (double)value) == 1);
                    }
                    else
                    {
                        throw new Exception("err CreateBmp 11");
                    }
                    if (ok)
                    {
                        string fieldName = "endy";
                        float value = ymax * scaleY;
                        ok = (XmlDataManager.SetDoubleFieldValue(fieldName, (double)value) == 1);
                    }
                    else
                    {
                        throw new Exception("err CreateBmp 12");
                    }
                }
                if (ok)
                {
                    ok = (XmlDataManager.SaveDataFile() == 1);
                }
                else
                {
                    throw new Exception("err CreateBmp 13");
                }
            }
            else
            {
                path = "report/layout/container/imagebox/image";
                ok = (XmlDataManager.LoadDataRecordset(path, string.Empty) == 1);
                if (ok)
                {
                    string fieldName = "pathname";
                    string value = string.Empty;
                    ok = (XmlDataManager.SetStringFieldValue(fieldName, value) == 1);
                }
                else
                {
                    throw new Exception("err CreateBmp 14");
                }
                if (ok)
                {
                    XmlDataManager.SaveDataFile();
                }
                else
                {
                    throw new Exception("err CreateBmp 15");
                }
            }
            return (ok);
        }

        // salvo le modifiche da PrintForm al report
        private void SaveReport()
        {
            // Answers the PrintForm's update request by rebuilding the report's data tables for
            // the current file. It clears the old ColorsSequins, Colors, ColorSequence and
            // OperationList data, then writes thread colours with their consumption, a colour
            // sequence split over up to three tables, an operation list split over two, and the
            // document note, and saves. Colours and operations are rebuilt only when
            // GetUsedThreads returns a non-empty list; the sequence is rebuilt in any case.
            bool ok = false;

            // cerco il path dell'applicazione
            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string reportPath = (string)Registry.GetValue(ArchivePage.RegKeyMillennium, "ReportPath", "");
            if (reportPath.StartsWith(@"\"))
            {
                reportPath = localAppData + @ArchivePage.FolderConfigMillennium + reportPath;
            }


            M3ComXmlDataManager XmlDataManager = new M3ComXmlDataManager();


            ok = (XmlDataManager.LoadDataFile(reportPath) == 1);


            //Get embroidery data from file
            EmbrRequest EmbrDataReq = null;
            if (ok)
            {
                if (_SqlServerBrowserFile != null)
                { EmbrDataReq = SelriRaFiles.SelriRaFileReq; }
                else if (_MySqlBrowserFile != null)
                { EmbrDataReq = ArchiveWpf.MySql.selrirafiles.SelriRaFileReq; }
                if (EmbrDataReq == null)
                {
                    ok = false;
                    MessageBox.Show("SaveReport - error SelriRaReq");
                }
            }
            // Without a loaded report or a request object, nothing is changed.
            if (!ok)
            { return; }

            string realFilePath = string.Empty;
            if (_SqlServerBrowserFile != null)
            { realFilePath = _SqlServerBrowserFile.GetRealFilePath(); }
            else if (_MySqlBrowserFile != null)
            { realFilePath = _MySqlBrowserFile.GetRealFilePath(); }
            // havePaillette is true only when the request reports more than zero sequins. It picks
            // 30 or 45 for the note-column width and adds the Seqnumb column to the operation
            // tables.
            bool havePaillette = false;
            bool value = false;
            int paillette = 0;
            if (EmbrDataReq.GetPaillettesCount(realFilePath, ref value, ref paillette))
            {
                if (value == true)
                {
                    havePaillette = (paillette > 0);
                }
            }

            string min_num = havePaillette ? "30" : "45";

            XmlDataManager.SetWidthNoteColumnOpList(min_num);

            List<Tuple<string, int>> colori = new List<Tuple<string, int>>();

            bool multicolors = false;
            value = false;
            bool bMulticolors = false;
            // The used threads come back as one comma-separated string; bMulticolors needs both
            // the success flag and a non-empty string.
            string myThrVersion = EmbrDataReq.GetUsedThreads(realFilePath, ref value);
            if ((value == true) && (myThrVersion.Length > 0))
            { bMulticolors = true; }


            if (ok)
            {
                //first of all, clear all precedent entries on xml report
                string path = "report/datasource/source[@name='ColorsSequins']/record";
                // Records are deleted by id 1 to count, which expects ids without gaps from 1; the
                // loop stops at the first failed delete.
                string query = string.Empty;
                ok = (XmlDataManager.LoadDataRecordset(path, query) == 1);
                long lKount = 0;
                if (ok)
                {
                    lKount = XmlDataManager.RecordsetCount();
                }
                for (long i = 0; (i < lKount) && (ok != false); i++)
                {
                    // elimina il record precedente
                    string record = "record[@id='" + (i + 1).ToString("d") + "']";
                    path = "report/datasource/source[@name='ColorsSequins']/" + record;
                    ok = (XmlDataManager.DeleteDataRecord(path) == 1);
                }
            }
            else
            { MessageBox.Show("[SaveReport - err code 15]"); }

            if (ok)
            {
                //first of all, clear all precedent entries on xml report
                string path = "report/datasource/source[@name='ColorsSequins1']";
                // The whole ColorsSequins1 and ColorsSequins2 sources are deleted, and the results
                // are not checked.
                XmlDataManager.DeleteDataRecord(path);
                path = "report/datasource/source[@name='ColorsSequins2']";
                XmlDataManager.DeleteDataRecord(path);
            }
            else
            { MessageBox.Show("[SaveReport - err code 15b]"); }

            //export Colors
            if (bMulticolors)
            {
                if (ok)
                {
                    //first of all, clear all precedent entries on xml report
                    string path = "report/datasource/source[@name='Colors']";
                    // Before the Colors source is deleted, its active attribute is read into
                    // multicolors. When that was "true", every table rebuilt below gets "false" in
                    // its active attribute, and "true" otherwise.
                    ok = (XmlDataManager.LoadDataRecord(path) == 1);
                    string active = "active";
                    string value1 = "false";
                    ok = (XmlDataManager.GetDataRecordAttributeValue(active, ref value1) == 1);
                    if (value1 == "true")
                    { multicolors = true; }
                    ok = (XmlDataManager.DeleteDataRecord(path) == 1);

                }
                else
                { MessageBox.Show("[SaveReport - err code 16]"); }
            }
            else
            {
                // Without threads, only the Colors records are removed; the source element itself
                // stays.
                if (ok)
                {
                    //first of all, clear all precedent entries on xml report
                    string path = "report/datasource/source[@name='Colors']/record";
                    string query = string.Empty;
                    ok = (XmlDataManager.LoadDataRecordset(path, query) == 1);
                    long lKount = 0;
                    if (ok)
                    {
                        lKount = XmlDataManager.RecordsetCount();
                    }
                    for (long i = 0; (i < lKount) && (ok != false); i++)
                    {
                        // elimina il record precedente
                        string record = "record[@id='" + (i + 1).ToString("d") + "']";
                        path = "report/datasource/source[@name='Colors']/" + record;
                        ok = (XmlDataManager.DeleteDataRecord(path) == 1);
                    }
                }
                else
                { MessageBox.Show("[SaveReport - err code 16]"); }
            }
            if (ok)
            {
                //first of all, clear all precedent entries on xml report
                string path = "report/datasource/source[@name='Colors1']";
                XmlDataManager.DeleteDataRecord(path);
            }
            else
            { MessageBox.Show("[SaveReport - err code 16a]"); }

            if (bMulticolors)
            {
                if (ok)
                {
                    short colorCount = 0;

                    EmbrDataReq.GetColorCount(realFilePath, ref value, ref colorCount);

                    string myColorlist = myThrVersion;
                    string helpcol = myThrVersion;
                    // thr holds the consumption per thread and thrvec the thread descriptions;
                    // kount, their number, decides how the Colors table is split.
                    ThreadConsume_Managed thr = EmbrDataReq.CalcThreadConsume(realFilePath, 0.0f, ref value);
                    List<Thread_Managed> thrvec = EmbrDataReq.GetUsedThreads(realFilePath);
                    int kount = thrvec.Count;
                    string path = "report/datasource/source[@name='OperationList']";
                    // multicolors1 becomes true when either the OperationList or the ColorSequence
                    // source is active, which keeps all colours in one table.
                    ok = (XmlDataManager.LoadDataRecord(path) == 1);
                    bool multicolors1 = false;
                    if (ok)
                    {
                        string active = "active";
                        string value1 = "false";
                        XmlDataManager.GetDataRecordAttributeValue(active, ref value1);
                        if (value1 == "true")
                        { multicolors1 = true; }
                        {
                            path = "report/datasource/source[@name='ColorSequence']";
                            ok = (XmlDataManager.LoadDataRecord(path) == 1);
                            if (ok)
                            {
                                XmlDataManager.GetDataRecordAttributeValue(active, ref value1);
                                if (value1 == "true")
                                { multicolors1 = true; }
                            }
                            else
                            { MessageBox.Show("[SaveReport - err code 16aa]"); }
                        }

                    }
                    else
                    { MessageBox.Show("[SaveReport - err code 16b]"); }


                    // Colours are split over two tables of kount / 2 rows, rounded up. Trace:
                    // kount 5 gives 2, odd, so 3; rows 1 to 3 go to Colors and rows 4 and 5 to
                    // Colors1. kount 0 or 1 gives 0, which forces single-table mode, so the modulo
                    // below is never taken by zero.
                    bool thisTable = true;
                    // fix 05/01/2012 numero colori per ogni tabella 28 + serve per le pailette
                    int maxColoriTabella = kount / 2;
                    if (maxColoriTabella == 0)
                    {
                        multicolors1 = true;
                    }
                    else if (kount % 2 != 0)
                    {
                        maxColoriTabella++;
                    }

                    // One pass per entry of the thread string, each pass consuming one entry.
                    // Every entry, the last one included, must end with a comma; otherwise IndexOf
                    // returns -1 and Substring throws.
                    for (int i = 0; myColorlist.Length > 0; i++)
                    {
                        // && binds tighter than ||, so i == 0 always opens the Colors header. A
                        // header for Colors1 opens once, at the first multiple of
                        // maxColoriTabella, and never in single-table mode.
                        if ((!multicolors1) && ((i % maxColoriTabella == 0) && (thisTable == true)) || (i == 0))
                        {
                            if (i == 0)
                            {
                                path = "report/datasource/source[@name='Colors']";
                            }
                            else
                            {
                                path = "report/datasource/source[@name='Colors1']";
                                thisTable = false;
                            }
                            ok = (XmlDataManager.AddDataRecord(path) == 1);
                            if (ok)
                            {
                                string active = "active";
                                string value1 = "true";
                                if (multicolors)
                                { value1 = "false"; }
                                ok = (XmlDataManager.SetDataRecordAttributeValue(active, value1) == 1);
                            }
                            else
                            { MessageBox.Show("[SaveReport - err code 16c]"); }
                            // The table header is rebuilt from nothing: the fields list is
                            // cleared, Index, Color, Code and Producer are declared as text, and
                            // Length as float.
                            if (ok)
                            {
                                //clear entries on fields
                                string fields = "fields";
                                string value1 = "";
                                ok = (XmlDataManager.SetStringFieldValue(fields, value1) == 1);
                            }
                            else
                            { MessageBox.Show("[SaveReport - err code 16d]"); }

                            if (ok)
                            {
                                if (i == 0)
                                {
                                    path = "report/datasource/source[@name='Colors']/fields/field[@name='Index']";
                                }
                                else
                                {
                                    path = "report/datasource/source[@name='Colors1']/fields/field[@name='Index']";
                                }

                                ok = (XmlDataManager.AddDataRecord(path) == 1);
                                string type = "type";
                                string type_value = "text";
                                if (ok)
                                {
                                    ok = (XmlDataManager.SetDataRecordAttributeValue(type, type_value) == 1);
                                }
                                else
                                { MessageBox.Show("[SaveReport - err code 16e]"); }

                                if (ok)
                                {
                                    if (i == 0)
                                    {
                                        path = "report/datasource/source[@name='Colors']/fields/field[@name='Color']";
                                    }
                                    else
                                    {
                                        path = "report/datasource/source[@name='Colors1']/fields/field[@name='Color']";
                                    }
                                    ok = (XmlDataManager.AddDataRecord(path) == 1);
                                }
                                else
                                { MessageBox.Show("[SaveReport - err code 16f]"); }

                                if (ok)
                                {
                                    ok = (XmlDataManager.SetDataRecordAttributeValue(type, type_value) == 1);
                                }
                                else
                                { MessageBox.Show("[SaveReport - err code 16g]"); }

                                if (ok)
                                {
                                    if (i == 0)
                                    {
                                        path = "report/datasource/source[@name='Colors']/fields/field[@name='Code']";
                                    }
                                    else
                                    {
                                        path = "report/datasource/source[@name='Colors1']/fields/field[@name='Code']";
                                    }
                                    ok = (XmlDataManager.AddDataRecord(path) == 1);
                                }
                                else
                                { MessageBox.Show("[SaveReport - err code 16h]"); }

                                if (ok)
                                {
                                    ok = (XmlDataManager.SetDataRecordAttributeValue(type, type_value) == 1);
                                }
                                else
                                { MessageBox.Show("[SaveReport - err code 16i]"); }

                                if (ok)
                                {
                                    if (i == 0)
                                    {
                                        path = "report/datasource/source[@name='Colors']/fields/field[@name='Producer']";
                                    }
                                    else
                                    {
                                        path = "report/datasource/source[@name='Colors1']/fields/field[@name='Producer']";
                                    }
                                    ok = (XmlDataManager.AddDataRecord(path) == 1);
                                }
                                else
                                { MessageBox.Show("[SaveReport - err code 16l]"); }

                                if (ok)
                                {
                                    ok = (XmlDataManager.SetDataRecordAttributeValue(type, type_value) == 1);
                                }
                                else
                                { MessageBox.Show("[SaveReport - err code 16m]"); }

                                if (ok)
                                {
                                    if (i == 0)
                                    {
                                        path = "report/datasource/source[@name='Colors']/fields/field[@name='Length']";
                                    }
                                    else
                                    {
                                        path = "report/datasource/source[@name='Colors1']/fields/field[@name='Length']";
                                    }
                                    ok = (XmlDataManager.AddDataRecord(path) == 1);
                                }
                                else
                                { MessageBox.Show("[SaveReport - err code 16n]"); }

                                if (ok)
                                {
                                    type_value = "float";
                                    ok = (XmlDataManager.SetDataRecordAttributeValue(type, type_value) == 1);
                                }
                                else
                                { MessageBox.Show("[SaveReport - err code 16o]"); }
                            }
                            else
                            { MessageBox.Show("[SaveReport - err code 16p]"); }
                        }




                        //read length of one thread
                        string Length = string.Empty;
                        // profilo di cosumo totale filo
                        if (thr != null)
                        {
                            // Consumption is divided by 1000 and printed with one decimal in the
                            // invariant culture, so 12345 becomes "12.3". A missing entry, or no
                            // consumption data at all, prints "--".
                            if (i < thr.ThreadConsume.Count)
                            {
                                Length = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:F1}", thr.ThreadConsume[i] / 1000f);
                            }
                            else
                            { 
                                Length = "--";  
                            }

                        }
                        else
                        { Length = "--"; }

                        //devo piazzare le virgole
                        helpcol = myColorlist.Substring(0, myColorlist.IndexOf(','));
                        myColorlist = myColorlist.Substring(myColorlist.IndexOf(',') + 1);
                        string Code = "---";
                        string Producer = "---";
                        int color = 0;
                        // Thread details come from thrvec by position; past its end the row keeps
                        // "---" and colour 0.
                        if (i < kount)
                        {
                            Thread_Managed my_thr = thrvec[i];
                            Producer = my_thr.Brand;
                            Code = my_thr.PartNumber;
                            color = my_thr.rgbColor;

                        }

                        if (thisTable)
                        {
                            // Record ids keep counting across both tables, so Colors1 starts at
                            // the id after the last Colors row.
                            path = string.Format("report/datasource/source[@name='Colors']/record[@id='{0:d}']", i + 1);
                        }
                        else
                        {
                            path = string.Format("report/datasource/source[@name='Colors1']/record[@id='{0:d}']", i + 1);
                        }
                        ok = (XmlDataManager.AddDataRecord(path) == 1);
                        // array con colori e numeri progressivi corrispondenti
                        //1 colore chiave 2 segmento e il precedente
                        string thread = helpcol;
                        // Each entry's text is stored with its RGB value in colori, in row order,
                        // so the colour-sequence section can look up both the colour and the row
                        // number.
                        Tuple<string, int> zz = new Tuple<string, int>(thread, color);
                        colori.Add(zz);
                        if (ok)
                        {
                            string value_l = string.Format("{0:d}", i + 1);
                            string fieldName = "Index";
                            ok = (XmlDataManager.SetStringFieldValue(fieldName, value_l) == 1);
                        }
                        else
                        { MessageBox.Show("[SaveReport - err code 17]"); }
                        if (ok)
                        {
                            // The colour is written as the decimal form of the integer RGB value.
                            string value_l = string.Format("{0:d}", color);
                            string fieldName = "Color";
                            ok = (XmlDataManager.SetStringFieldValue(fieldName, value_l) == 1);
                        }
                        else
                        { MessageBox.Show("[SaveReport - err code 18]"); }
                        if (ok)
                        {
                            string fieldName = "Code";
                            ok = (XmlDataManager.SetStringFieldValue(fieldName, Code) == 1);
                        }
                        else
                        { MessageBox.Show("[SaveReport - err code 19]"); }
                        if (ok)
                        {
                            string fieldName = "Producer";
                            ok = (XmlDataManager.SetStringFieldValue(fieldName, Producer) == 1);
                        }
                        else
                        { MessageBox.Show("[SaveReport - err code 20]"); }
                        if (ok)
                        {
                            string fieldName = "Length";
                            ok = (XmlDataManager.SetStringFieldValue(fieldName, Length) == 1);
                        }
                        else
                        { MessageBox.Show("[SaveReport - err code 21]"); }
                    }
                }
                else
                { MessageBox.Show("[SaveReport - err code 22]"); }
            }


            //COLOR SEQUENCES
            bool sequencemulti = false;
            // The same clear-or-delete choice as for Colors, applied to ColorSequence;
            // sequencemulti keeps that source's active attribute.
            if (bMulticolors)
            {
                if (ok)
                {
                    //first of all, clear all precedent entries on xml report
                    string path = "report/datasource/source[@name='ColorSequence']";
                    ok = (XmlDataManager.LoadDataRecord(path) == 1);
                    string active = "active";
                    string value1 = "false";
                    ok = (XmlDataManager.GetDataRecordAttributeValue(active, ref value1) == 1);
                    if (value1 == "true")
                    { sequencemulti = true; }
                    ok = (XmlDataManager.DeleteDataRecord(path) == 1);

                }
                else
                { MessageBox.Show("[SaveReport - err code 23]"); }
            }
            else
            {
                if (ok)
                {
                    //first of all, clear all precedent entries on xml report
                    string path = "report/datasource/source[@name='ColorSequence']/record";
                    string query = string.Empty;
                    ok = (XmlDataManager.LoadDataRecordset(path, query) == 1);
                    long lKount = 0;
                    if (ok)
                    {
                        lKount = XmlDataManager.RecordsetCount();
                    }
                    for (long i = 0; (i < lKount) && (ok != false); i++)
                    {
                        // elimina il record precedente
                        string record = "record[@id='" + (i + 1).ToString("d") + "']";
                        path = "report/datasource/source[@name='ColorSequence']/" + record;
                        ok = (XmlDataManager.DeleteDataRecord(path) == 1);
                    }
                }
                else
                { MessageBox.Show("[SaveReport - err code 23]"); }
            }
            // ColorSequence1 and ColorSequence2 are always removed whole, so the split below
            // starts from nothing.
            if (ok)
            {
                //first of all, clear all precedent entries on xml report
                string path = "report/datasource/source[@name='ColorSequence1']";
                XmlDataManager.DeleteDataRecord(path);
            }
            else
            { MessageBox.Show("[SaveReport - err code 23a]"); }

            if (ok)
            {
                //first of all, clear all precedent entries on xml report
                string path = "report/datasource/source[@name='ColorSequence2']";
                XmlDataManager.DeleteDataRecord(path);
            }
            else
            { MessageBox.Show("[SaveReport - err code 23b]"); }



            if (ok)
            {
                // This section runs whether or not threads were found, as long as ok holds; value
                // is reused as the success flag of GetSequenceThreads.
                string mycolorlist1 = EmbrDataReq.GetSequenceThreads(realFilePath, ref value);
                if (value == true)
                {
                    string mycolorlist = mycolorlist1;
                    int count = 0;
                    // A first pass only counts the comma-terminated entries; the string is then
                    // restored for the pass that writes them.
                    while (mycolorlist.Length > 0)
                    {
                        string s = mycolorlist.Substring(0, mycolorlist.IndexOf(','));
                        mycolorlist = mycolorlist.Substring(mycolorlist.IndexOf(',') + 1);
                        count++;
                    }
                    // The sequence is split over three tables of count / 3 rows, rounded up.
                    // Trace: 7 entries give 2, not divisible, so 3: rows 1 to 3 in ColorSequence,
                    // 4 to 6 in ColorSequence1, 7 in ColorSequence2. 6 entries give exactly 2 per
                    // table, and 1 or 2 entries put one row in each table used.
                    int iTable = -1;
                    //split sequence colors on three portions
                    int portion = count / 3;
                    if ((portion == 0) || (count % 3 != 0))
                    {
                        portion++;
                    }

                    mycolorlist = mycolorlist1;
                    for (int i = 1; mycolorlist.Length > 0; i++)
                    {
                        // A new table header opens at every multiple of portion while
                        // sequencemulti is false. iTable counts the headers, and any table after
                        // the second goes to ColorSequence2.
                        if ((!sequencemulti) && (((i - 1) % portion == 0) || ((i - 1) == 0)))
                        {
                            iTable++;
                            string path;
                            if (iTable == 0)
                            {
                                path = "report/datasource/source[@name='ColorSequence']";
                            }
                            else if (iTable == 1)
                            {
                                path = "report/datasource/source[@name='ColorSequence1']";
                            }
                            else
                            {
                                path = "report/datasource/source[@name='ColorSequence2']";
                            }
                            // The active attribute follows multicolors, read from the Colors
                            // source, not sequencemulti.
                            ok = (XmlDataManager.AddDataRecord(path) == 1);
                            if (ok)
                            {
                                string active = "active";
                                string value1 = "true";
                                if (multicolors)
                                { value1 = "false"; }
                                ok = (XmlDataManager.SetDataRecordAttributeValue(active, value1) == 1);
                            }
                            else
                            { MessageBox.Show("[SaveReport - err code 23c]"); }
                            if (ok)
                            {
                                //clear entries on fields
                                string fields = "fields";
                                string value1 = "";
                                ok = (XmlDataManager.SetStringFieldValue(fields, value1) == 1);
                            }
                            else
                            { MessageBox.Show("[SaveReport - err code 23d]"); }
                            
                            if (ok)
                            {
                                if (iTable == 0)
                                {
                                    path = "report/datasource/source[@name='ColorSequence']/fields/field[@name='Index']";
                                }
                                else if (iTable == 1)
                                {
                                    path = "report/datasource/source[@name='ColorSequence1']/fields/field[@name='Index']";
                                }
                                else
                                {
                                    path = "report/datasource/source[@name='ColorSequence2']/fields/field[@name='Index']";
                                }

                                ok = (XmlDataManager.AddDataRecord(path) == 1);

                                string type = "type";
                                string type_value = "text";
                                if (ok)
                                {
                                    ok = (XmlDataManager.SetDataRecordAttributeValue(type, type_value) == 1);
                                }
                                else
                                { MessageBox.Show("[SaveReport - err code 23e]"); }

                                if (ok)
                                {
                                    if (iTable == 0)
                                    {
                                        path = "report/datasource/source[@name='ColorSequence']/fields/field[@name='Color']";
                                    }
                                    else if (iTable == 1)
                                    {
                                        path = "report/datasource/source[@name='ColorSequence1']/fields/field[@name='Color']";
                                    }
                                    else
                                    {
                                        path = "report/datasource/source[@name='ColorSequence2']/fields/field[@name='Color']";
                                    }

                                    ok = (XmlDataManager.AddDataRecord(path) == 1);
                                }
                                else
                                { MessageBox.Show("[SaveReport - err code 23f]"); }

                                if (ok)
                                {
                                    ok = (XmlDataManager.SetDataRecordAttributeValue(type, type_value) == 1);
                                }
                                else
                                { MessageBox.Show("[SaveReport - err code 23g]"); }

                                if (ok)
                                {
                                    if (iTable == 0)
                                    {
                                        path = "report/datasource/source[@name='ColorSequence']/fields/field[@name='Number']";
                                    }
                                    else if (iTable == 1)
                                    {
                                        path = "report/datasource/source[@name='ColorSequence1']/fields/field[@name='Number']";
                                    }
                                    else
                                    {
                                        path = "report/datasource/source[@name='ColorSequence2']/fields/field[@name='Number']";
                                    }

                                    ok = (XmlDataManager.AddDataRecord(path) == 1);
                                }
                                else
                                { MessageBox.Show("[SaveReport - err code 23h]"); }

                                if (ok)
                                {
                                    ok = (XmlDataManager.SetDataRecordAttributeValue(type, type_value) == 1);
                                }
                                else
                                { MessageBox.Show("[SaveReport - err code 23i]"); }
                            }
                        }
                        string currColor = mycolorlist.Substring(0, mycolorlist.IndexOf(','));
                        mycolorlist = mycolorlist.Substring(mycolorlist.IndexOf(',') + 1);

                        string recordPath;
                        if (iTable == 0)
                        {
                            recordPath = string.Format("report/datasource/source[@name='ColorSequence']/record[@id='{0:d}']", i);
                        }
                        else if (iTable == 1)
                        {
                            recordPath = string.Format("report/datasource/source[@name='ColorSequence1']/record[@id='{0:d}']", i);
                        }
                        else
                        {
                            recordPath = string.Format("report/datasource/source[@name='ColorSequence2']/record[@id='{0:d}']", i);
                        }

                        ok = (XmlDataManager.AddDataRecord(recordPath) == 1);
                        if (ok)
                        {
                            string value1 = string.Format("{0:d}", i);
                            string fieldName = "Index";
                            ok = (XmlDataManager.SetStringFieldValue(fieldName, value1) == 1);
                        }
                        else
                        { MessageBox.Show("[SaveReport - err code 24]"); }



                        // il colore lo determino scorrendo all'indentro il vettore con la mappatura dei colori
                        string color = string.Empty;
                        string number = string.Empty;
                        string curr_thr = currColor;

                        // The colour and the number come from the first colori entry with the same
                        // thread text; the number is that entry's 1-based row in the Colors table.
                        // An entry with no match leaves both fields empty.
                        for (short j = (short)colori.Count, n = 0; n < j; ++n)
                        {
                            if (curr_thr == colori[n].Item1)
                            {
                                color = string.Format("{0:d}", colori[n].Item2);
                                number = string.Format("{0:d}", n + 1);
                                break;
                            }
                        }
                        if (ok)
                        {
                            string fieldName = "Color";
                            ok = (XmlDataManager.SetStringFieldValue(fieldName, color) == 1);
                        }
                        else
                        { MessageBox.Show("[SaveReport - err code 25]"); }
                        if (ok)
                        {
                            string fieldName = "Number";
                            ok = (XmlDataManager.SetStringFieldValue(fieldName, number) == 1);
                        }
                        else
                        { MessageBox.Show("[SaveReport - err code 26]"); }

                    }
                }
            }
            else
            { MessageBox.Show("[SaveReport - err code 27]"); }


            // The same clear-or-delete choice for OperationList; operationlistmulti keeps its
            // active attribute and, like multicolors1, keeps everything in one table.
            bool operationlistmulti = false;
            if (bMulticolors)
            {
                if (ok)
                {
                    //first of all, clear all precedent entries on xml report
                    string path = "report/datasource/source[@name='OperationList']";
                    ok = (XmlDataManager.LoadDataRecord(path) == 1);
                    string active = "active";
                    string value1 = "false";
                    ok = (XmlDataManager.GetDataRecordAttributeValue(active, ref value1) == 1);
                    if (value1 == "true")
                    { operationlistmulti = true; }
                    ok = (XmlDataManager.DeleteDataRecord(path) == 1);

                }
                else
                { MessageBox.Show("[SaveReport - err code 28]"); }
            }
            else
            {
                if (ok)
                {
                    //first of all, clear all precedent entries on xml report
                    string path = "report/datasource/source[@name='OperationList']/record";
                    string query = string.Empty;
                    ok = (XmlDataManager.LoadDataRecordset(path, query) == 1);
                    long lKount = 0;
                    if (ok)
                    {
                        lKount = XmlDataManager.RecordsetCount();
                    }
                    for (long i = 0; (i < lKount) && (ok != false); i++)
                    {
                        // elimina il record precedente
                        string myquery = "record[@id='" + (i + 1).ToString("d") + "']";
                        path = "report/datasource/source[@name='OperationList']/" + myquery;
                        ok = (XmlDataManager.DeleteDataRecord(path) == 1);
                    }
                }
                else
                { MessageBox.Show("[SaveReport - err code 28]"); }
            }

            if (ok)
            {
                //first of all, clear all precedent entries on xml report
                string path = "report/datasource/source[@name='OperationList1']";
                XmlDataManager.DeleteDataRecord(path);
            }
            else
            { MessageBox.Show("[SaveReport - err code 2828]"); }

            //Operations
            if (ok)
            {
                if (bMulticolors)
                {
                    // Operations are written only when threads were found; otherwise code 33 is
                    // shown. value is reused again as the call's success flag.
                    List<EmbOperation_Managed> ops = EmbrDataReq.GetOperationsList(realFilePath, ref value);
                    if (ops != null)
                    {
                        // The operations are split over two tables of ops.Count / 2 rows, rounded
                        // up, as for Colors. count starts at 1, so the switch to OperationList1
                        // comes when count - 1 reaches that size. Trace: 7 operations give 4, so
                        // rows 1 to 4 go to OperationList and 5 to 7 to OperationList1.
                        int count = 1;
                        bool thisTable = true;
                        // fix 05/01/2012 numero operazioni per ogni tabella 28 saltando le gemelle
                        int maxColoriTabella = ops.Count / 2;
                        if (maxColoriTabella == 0)
                        {
                            operationlistmulti = true;
                        }
                        else if (ops.Count % 2 != 0)
                        {
                            maxColoriTabella++;
                        }

                        foreach (EmbOperation_Managed eOpt in ops)
                        {
                            string path;
                            // As in the Colors loop, count == 1 always opens the OperationList
                            // header, whatever the split mode.
                            if (((!operationlistmulti) && ((count - 1) % maxColoriTabella == 0) && (thisTable == true)) || (count == 1))
                            {
                                if (count == 1)
                                {
                                    path = "report/datasource/source[@name='OperationList']";
                                }
                                else
                                {
                                    path = "report/datasource/source[@name='OperationList1']";
                                    thisTable = false;
                                }

                                ok = (XmlDataManager.AddDataRecord(path) == 1);
                                if (ok)
                                {
                                    string active = "active";
                                    string value1 = "true";
                                    if (multicolors)
                                    { value1 = "false"; }
                                    ok = (XmlDataManager.SetDataRecordAttributeValue(active, value1) == 1);
                                }
                                else
                                { MessageBox.Show("[SaveReport - err code 28a]"); }
                                if (ok)
                                {
                                    //clear entries on fields
                                    string fields = "fields";
                                    string value1 = "";
                                    ok = (XmlDataManager.SetStringFieldValue(fields, value1) == 1);
                                }
                                else
                                { MessageBox.Show("[SaveReport - err code 28b]"); }
                                if (ok)
                                {
                                    if (count == 1)
                                    {
                                        path = "report/datasource/source[@name='OperationList']/fields/field[@name='Index']";
                                    }
                                    else
                                    {
                                        path = "report/datasource/source[@name='OperationList1']/fields/field[@name='Index']";
                                    }

                                    ok = (XmlDataManager.AddDataRecord(path) == 1);

                                    string type = "type";
                                    string type_value = "text";
                                    if (ok)
                                    {
                                        ok = (XmlDataManager.SetDataRecordAttributeValue(type, type_value) == 1);
                                    }
                                    else
                                    { MessageBox.Show("[SaveReport - err code 28c]"); }

                                    if (ok)
                                    {
                                        if (count == 1)
                                        {
                                            path = "report/datasource/source[@name='OperationList']/fields/field[@name='Color']";
                                        }
                                        else
                                        {
                                            path = "report/datasource/source[@name='OperationList1']/fields/field[@name='Color']";
                                        }

                                        ok = (XmlDataManager.AddDataRecord(path) == 1);
                                    }
                                    else
                                    { MessageBox.Show("[SaveReport - err code 28d]"); }

                                    if (ok)
                                    {
                                        ok = (XmlDataManager.SetDataRecordAttributeValue(type, type_value) == 1);
                                    }
                                    else
                                    { MessageBox.Show("[SaveReport - err code 28e]"); }

                                    if (ok)
                                    {
                                        if (count == 1)
                                        {
                                            path = "report/datasource/source[@name='OperationList']/fields/field[@name='Function']";
                                        }
                                        else
                                        {
                                            path = "report/datasource/source[@name='OperationList1']/fields/field[@name='Function']";
                                        }

                                        ok = (XmlDataManager.AddDataRecord(path) == 1);
                                    }
                                    else
                                    { MessageBox.Show("[SaveReport - err code 28f]"); }

                                    if (ok)
                                    {
                                        ok = (XmlDataManager.SetDataRecordAttributeValue(type, type_value) == 1);
                                    }
                                    else
                                    { MessageBox.Show("[SaveReport - err code 28g]"); }

                                    if (ok)
                                    {
                                        if (count == 1)
                                        {
                                            path = "report/datasource/source[@name='OperationList']/fields/field[@name='Note']";
                                        }
                                        else
                                        {
                                            path = "report/datasource/source[@name='OperationList1']/fields/field[@name='Note']";
                                        }

                                        ok = (XmlDataManager.AddDataRecord(path) == 1);
                                    }
                                    else
                                    { MessageBox.Show("[SaveReport - err code 28h]"); }

                                    if (ok)
                                    {
                                        ok = (XmlDataManager.SetDataRecordAttributeValue(type, type_value) == 1);
                                    }
                                    else
                                    { MessageBox.Show("[SaveReport - err code 28i]"); }

                                    // The Seqnumb column is declared only for files with sequins,
                                    // matching the field written for each row further down.
                                    if (havePaillette)
                                    {
                                        if (ok)
                                        {
                                            if (count == 1)
                                            {
                                                path = "report/datasource/source[@name='OperationList']/fields/field[@name='Seqnumb']";
                                            }
                                            else
                                            {
                                                path = "report/datasource/source[@name='OperationList1']/fields/field[@name='Seqnumb']";
                                            }

                                            ok = (XmlDataManager.AddDataRecord(path) == 1);
                                        }
                                        else
                                        { MessageBox.Show("[SaveReport - err code 28n]"); }

                                        if (ok)
                                        {
                                            ok = (XmlDataManager.SetDataRecordAttributeValue(type, type_value) == 1);
                                        }
                                        else
                                        { MessageBox.Show("[SaveReport - err code 28o]"); }
                                    }
                                }
                                else
                                { MessageBox.Show("[SaveReport - err code 28l]"); }
                            }

                            string myfunction = string.Empty;
                            // Each operation type maps to a localized label. Needle rows add the
                            // needle number, and stop rows add the stop count when it is above 1,
                            // so a Stop label with count 3 becomes "Stop 3".
                            switch (eOpt.FunctionType)
                            {
                                case EmbOperation_Managed.Function_Type.NEEDLE:
                                    {
                                        // The English, French, Portuguese and Spanish words for
                                        // needle are shortened to fixed abbreviations; any other
                                        // translation is used in full.
                                        string needleString = _LanguageManager.GetStringResource("BrowserThumb_Needle");
                                        if (needleString == "Needle")
                                        { needleString = "Ndl"; }
                                        else if (needleString == "Aiguille")
                                        { needleString = "Aig."; }
                                        else if (needleString == "Agulha")
                                        { needleString = "Agu."; }
                                        else if (needleString == "Aguja")
                                        { needleString = "Agu."; }

                                        myfunction = string.Format("{0} {1:d}", needleString, eOpt.NeedleNumber);
                                        break;
                                    }
                                case EmbOperation_Managed.Function_Type.STOP:
                                    {
                                        if (eOpt.StopsNumber > 1)
                                        {
                                            string stopString = _LanguageManager.GetStringResource("BrowserThumb_Stop");
                                            myfunction = string.Format("{0} {1:d}", stopString, eOpt.StopsNumber);
                                        }
                                        else
                                        {
                                            myfunction = _LanguageManager.GetStringResource("BrowserThumb_Stop");
                                        }
                                    }
                                    break;
                                case EmbOperation_Managed.Function_Type.FRAME_OUT:
                                    myfunction = _LanguageManager.GetStringResource("BrowserThumb_FrameOut");
                                    break;
                                case EmbOperation_Managed.Function_Type.SEQUIN_START:
                                    myfunction = _LanguageManager.GetStringResource("BrowserThumb_SequinStart");
                                    break;
                                case EmbOperation_Managed.Function_Type.SEQUIN_END:
                                    myfunction = _LanguageManager.GetStringResource("BrowserThumb_SequinEnd");
                                    break;
                                case EmbOperation_Managed.Function_Type.LOW_SPEED:
                                    myfunction = _LanguageManager.GetStringResource("BrowserThumb_LowSpeed");
                                    break;
                                case EmbOperation_Managed.Function_Type.HIGH_SPEED:
                                    myfunction = _LanguageManager.GetStringResource("BrowserThumb_HighSpeed");
                                    break;
                                case EmbOperation_Managed.Function_Type.CHENILLE_START:
                                    myfunction = _LanguageManager.GetStringResource("BrowserThumb_ChenilleStart");
                                    break;
                                case EmbOperation_Managed.Function_Type.CHENILLE_END:
                                    myfunction = _LanguageManager.GetStringResource("BrowserThumb_ChenilleEnd");
                                    break;
                                case EmbOperation_Managed.Function_Type.SEQUIN_DROP:
                                    myfunction = _LanguageManager.GetStringResource("BrowserThumb_SequinDrop");
                                    break;
                                case EmbOperation_Managed.Function_Type.SEQUIN_DROP_2:
                                    myfunction = _LanguageManager.GetStringResource("BrowserThumb_SequinDrop2");
                                    break;
                                case EmbOperation_Managed.Function_Type.LASER_BRIDGE:
                                    myfunction = _LanguageManager.GetStringResource("BrowserThumb_InsertLaserPhase");
                                    break;
                                // Types not listed print "----".
                                default:
                                    myfunction = "----";
                                    break;
                            }

                            // Each row gets Index, the operation's RGB colour as a decimal, the
                            // function label and the comment, plus the sequin number when the file
                            // has sequins.
                            int color = eOpt.RGBColor;
                            string comment = eOpt.Comment;
                            //portion
                            if (thisTable)
                            {
                                // Record ids keep counting across both operation tables, as for
                                // Colors.
                                path = string.Format("report/datasource/source[@name='OperationList']/record[@id='{0:d}']", count);
                            }
                            else
                            {
                                path = string.Format("report/datasource/source[@name='OperationList1']/record[@id='{0:d}']", count);
                            }

                            ok = (XmlDataManager.AddDataRecord(path) == 1);
                            if (ok)
                            {
                                string value1 = string.Format("{0:d}", count);
                                string fieldName = "Index";
                                ok = (XmlDataManager.SetStringFieldValue(fieldName, value1) == 1);
                            }
                            else
                            { MessageBox.Show("[SaveReport - err code 29]"); }
                            if (ok)
                            {
                                string value1 = string.Format("{0:d}", color);
                                string fieldName = "Color";
                                ok = (XmlDataManager.SetStringFieldValue(fieldName, value1) == 1);
                            }
                            else
                            { MessageBox.Show("[SaveReport - err code 30]"); }
                            if (ok)
                            {
                                string fieldName = "Function";
                                ok = (XmlDataManager.SetStringFieldValue(fieldName, myfunction) == 1);
                            }
                            else
                            { MessageBox.Show("[SaveReport - err code 31]"); }
                            if (ok)
                            {
                                string fieldName = "Note";
                                ok = (XmlDataManager.SetStringFieldValue(fieldName, comment) == 1);
                            }
                            else
                            { MessageBox.Show("[SaveReport - err code 32]"); }

                            // solo per le paillettes
                            if (havePaillette)
                            {
                                if (ok)
                                {
                                    string fieldName = "Seqnumb";
                                    ok = (XmlDataManager.SetStringFieldValue(fieldName, eOpt.SequinsNumber.ToString()) == 1);
                                }
                                else
                                { MessageBox.Show("[SaveReport - err code 32a]"); }
                            }

                            count++;
                        }
                    }
                }
                else
                {
                    if (ok)
                    {
                        MessageBox.Show("[SaveReport - err code 33]");
                    }
                    else
                    { MessageBox.Show("[SaveReport - err code 33]"); }
                }

            }
            else
            //NO COLORS AVAILABLE
            {
                if (ok)
                {
                    MessageBox.Show("[SaveReport - err code 34]");
                }
                else
                { MessageBox.Show("[SaveReport - err code 34]"); }
            }

            //Note Document

            if (ok)
            {
                string path;

                //first of all, clear precedent entries on xml report
                path = "report/datasource/source[@name='DocumentNote']/record[@id='1']";
                // The note record is deleted, then added again only when a note exists.
                XmlDataManager.DeleteDataRecord(path);

                bool hasnote;
                string thisnote;
                hasnote = false;
                thisnote = string.Empty;
                // GetNote's return value replaces hasnote. The branch tests value, which still
                // holds the success flag of the last EmbrDataReq call that set it.
                hasnote = EmbrDataReq.GetNote(realFilePath, ref hasnote, ref thisnote);
                if (value == true)
                {
                    if (hasnote == true)
                    {
                        path = "report/datasource/source[@name='DocumentNote']/record[@id='1']";
                        ok = (XmlDataManager.AddDataRecord(path) == 1);
                        if (ok)
                        {
                            string fieldName = "DocumentNote";
                            ok = (XmlDataManager.SetStringFieldValue(fieldName, thisnote) == 1);
                        }
                        else
                        { MessageBox.Show("[SaveReport - err code 35]"); }
                    }
                }
            }
            else
            { MessageBox.Show("[SaveReport - err code 36]"); }




            // The report is saved only when every gated step worked; the result is not passed back
            // to the print form.
            if (ok)
            {
                // salvo il file
                ok = (XmlDataManager.SaveDataFile() == 1);
            }

        }

        /// <summary>
        /// Reads a string field from the record currently selected. An empty result gives false,
        /// and any text other than exactly lowercase "false" gives true, so "true", "1" and "False"
        /// all give true.
        /// </summary>
        private bool GetBooleanValue(M3ComXmlDataManager XmlDataManager, string Tag)
        {
            bool returnValue = false;
            string valueString = string.Empty;

            XmlDataManager.GetStringFieldValue(Tag, ref valueString);
            if (valueString.Length > 0)
            {
                returnValue = (valueString != "false");
            }

            return (returnValue);
        }



        //-------- Gestione eventi interni --------/
        // riconosce se il file è di tipo immagine
        private bool IsImageFile()
        {
            // Classifies the file by the lower-cased extension of the real path; with no record
            // the extension is empty and every test returns false.
            string ext = string.Empty;
            if (_SqlServerBrowserFile != null)
            {
                ext = System.IO.Path.GetExtension(_SqlServerBrowserFile.GetRealFilePath()).ToLower();
            }
            else if (_MySqlBrowserFile != null)
            {
                ext = System.IO.Path.GetExtension(_MySqlBrowserFile.GetRealFilePath()).ToLower();
            }

            if ((ext == ".bmp")
                || (ext == ".jpg")
                || (ext == ".jpeg")
                || (ext == ".png")
                || (ext == ".gif")
                || (ext == ".tif")
                || (ext == ".tiff")
                || (ext == ".pcx"))
            { return (true); }
            else
            { return (false); }
        }

        private bool IsShapesFile()
        {
            string ext = string.Empty;
            if (_SqlServerBrowserFile != null)
            {
                ext = System.IO.Path.GetExtension(_SqlServerBrowserFile.GetRealFilePath()).ToLower();
            }
            else if (_MySqlBrowserFile != null)
            {
                ext = System.IO.Path.GetExtension(_MySqlBrowserFile.GetRealFilePath()).ToLower();
            }

            // .fcs is also handled on its own by IsFcsFile, and .tgl and .cu7 also appear in the
            // constructors' list of types that cannot print.
            if ((ext == ".fcs")
                || (ext == ".plt")
                || (ext == ".tgl")
                || (ext == ".cu7")
                || (ext == ".ai")
                || (ext == ".eps")
                || (ext == ".dxf")
                || (ext == ".dwg"))
            { return (true); }
            else { return (false); }
        }

        private bool IsFcsFile()
        {
            string ext = string.Empty;
            if (_SqlServerBrowserFile != null)
            {
                ext = System.IO.Path.GetExtension(_SqlServerBrowserFile.GetRealFilePath()).ToLower();
            }
            else if (_MySqlBrowserFile != null)
            {
                ext = System.IO.Path.GetExtension(_MySqlBrowserFile.GetRealFilePath()).ToLower();
            }

            if (ext == ".fcs")
            { return (true); }
            else { return (false); }
        }

        private bool IsCxmFile()
        {
            string ext = string.Empty;
            if (_SqlServerBrowserFile != null)
            {
                ext = System.IO.Path.GetExtension(_SqlServerBrowserFile.GetRealFilePath()).ToLower();
            }
            else if (_MySqlBrowserFile != null)
            {
                ext = System.IO.Path.GetExtension(_MySqlBrowserFile.GetRealFilePath()).ToLower();
            }
            if (ext == ".cxm")
            { return (true); }
            else { return (false); }
        }

        
        /// <summary>
        /// Shows the folder-for-database icon when the record's flag is set; with no record the
        /// icon is collapsed.
        /// </summary>
        private void SetIsInFolderPropertiesForDatabase()
        {
            bool isInFolderForDatabase = false;
            if (_SqlServerBrowserFile != null)
            {
                isInFolderForDatabase = _SqlServerBrowserFile.IsInFolderForDatabase;
            }
            else if (_MySqlBrowserFile != null)
            {
                isInFolderForDatabase = _MySqlBrowserFile.IsInFolderForDatabase;
            }

            if (isInFolderForDatabase)
            {
                imgIsInFolderForDatabase.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                imgIsInFolderForDatabase.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The lock UI depends on the host. With an IsLockedPropertyChanged handler, the lock icon
        /// follows the record, Lock and Unlock are shown with exactly one of them enabled, and the
        /// item at the RENAME position is disabled while locked. Without a handler, all lock UI is
        /// hidden and that item is enabled. A host that subscribes after construction needs
        /// IsLocked, RefreshProperties or RefreshInfoControls to run again before the items appear.
        /// </summary>
        private void SetMenuItemsProperties()
        {
            // carico la risorsa del context menu
            ContextMenu menu = (ContextMenu)FindResource("OperationsMenu");
            MenuItem lockItem = (MenuItem)menu.Items[(int) CONTEXT_MENU_OPERATIONS.LOCK];
            MenuItem unlockItem = (MenuItem)menu.Items[(int) CONTEXT_MENU_OPERATIONS.UNLOCK];
            MenuItem subMenuItems = (MenuItem)menu.Items[(int)CONTEXT_MENU_OPERATIONS.RENAME];


            if (IsLockedPropertyChanged != null)
            {
                // With a handler but no record, nothing in the menu or the icon changes.
                if (_SqlServerBrowserFile != null)
                {
                    if (_SqlServerBrowserFile.IsLocked)
                    {
                        imgLock.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        imgLock.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    lockItem.Visibility = System.Windows.Visibility.Visible;
                    lockItem.IsEnabled = !_SqlServerBrowserFile.IsLocked;
                    unlockItem.Visibility = System.Windows.Visibility.Visible;
                    unlockItem.IsEnabled = _SqlServerBrowserFile.IsLocked;
                    subMenuItems.IsEnabled = !_SqlServerBrowserFile.IsLocked;
                }
                else if (_MySqlBrowserFile != null)
                {
                    if (_MySqlBrowserFile.IsLocked)
                    {
                        imgLock.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        imgLock.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    lockItem.Visibility = System.Windows.Visibility.Visible;
                    lockItem.IsEnabled = !_MySqlBrowserFile.IsLocked;
                    unlockItem.Visibility = System.Windows.Visibility.Visible;
                    unlockItem.IsEnabled = _MySqlBrowserFile.IsLocked;
                    subMenuItems.IsEnabled = !_MySqlBrowserFile.IsLocked;
                }
            }
            else
            {
                imgLock.Visibility = System.Windows.Visibility.Collapsed;
                lockItem.Visibility = System.Windows.Visibility.Collapsed;
                unlockItem.Visibility = System.Windows.Visibility.Collapsed;
                subMenuItems.IsEnabled = true;
            }
        }
    }
}
