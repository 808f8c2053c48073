/*
 * Hosts a modeless tool window that edits sequin deposit and fixing settings held in one
 * PaillettePropertiesData object, which the constructor loads from an XML file found through
 * RegistryManager. On Load, InitializeControls ties each custom control to its data item and hooks
 * Enter/Leave, so only a focused control that changes reaches NotifyChangedEvent. That path
 * refreshes the binding, then validates every control, saves the data and raises
 * Changed_ValueEvent, but only when a listener is attached. ChangeControlsProperties and
 * MoveControls decide which segmentation rows are shown, where they sit and their limits, from the
 * paillette list, the segmentation type and the avoid-distance checkbox. WndProc turns minimize
 * and maximize into a collapse-to-caption state kept in the application settings, and FormClosing
 * clears the bindings and writes the window geometry and checkbox state back out.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using M3CustomControls;
using M3XmlDataManager;

namespace M3PailletteForms
{
    public partial class PaillettePropertiesForm : System.Windows.Forms.Form
    {
        // DEPOSITI
        // Ognuno di questi valori è rappresentato da UN BIT
        private enum DepositType
        {
            /// <summary>
            /// The values are powers of two, so a set of deposit styles can be added into one
            /// integer and split apart again. For example Line plus Spiral gives 2 + 32 = 34, and
            /// Off (0) adds nothing. CalculateDepositTypeValue builds such a sum from the tab
            /// names.
            /// </summary>
            Off       = 0,
            Manual    = 1,
            Line      = 2,
            MotifsNumber= 4,
            SquareType= 8,
            OffsetFill= 16,
            Spiral    = 32,
            Grid      = 64,
            Circles   = 128
        }

        // per la lettura dei messaggi di WindowsXP
        private const int WM_SYSCOMMAND = 0x0112;
        /// <summary>
        /// WndProc handles this message by doing nothing, so double-clicking the caption cannot
        /// start the default maximize or restore. The mouse and activation ids below make WndProc
        /// call RefreshCurrentActiveControl.
        /// </summary>
        private const int WM_NCLBUTTONDBLCLK = 0x00A3;
        private const int WM_PARENTNOTIFY = 0x210;
        private const int WM_LBUTTONDOWN = 0x201;
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int WM_ACTIVATE = 0x6;
        private const int WM_NCACTIVATE = 0x86;
        /// <summary>
        /// These are compared against the WParam of WM_SYSCOMMAND. WndProc turns them into
        /// IsMinimized changes instead of passing them to the base window procedure.
        /// </summary>
        private const int SC_MINIMIZE = 0xF020;
        private const int SC_MAXIMIZE = 0xF030;

        /// <summary>
        /// Every event below uses this signature and passes the form itself, so listeners read
        /// state through the form's public members rather than through event arguments.
        /// </summary>
        public delegate void NotifyHandler(object thisObj);
        /// <summary>
        /// Raised only after a change passes validation through CtrlErrorManager and the data has
        /// been saved; see ExecuteNotifyEvent.
        /// </summary>
        public event NotifyHandler Changed_ValueEvent;
        /// <summary>
        /// Raised at the start of FormClosing, before the bindings are cleared and the settings
        /// saved.
        /// </summary>
        public event NotifyHandler FormClosingEvent;
        /// <summary>
        /// Raised when btnInclination is clicked; the form itself does nothing else with that
        /// click.
        /// </summary>
        public event NotifyHandler Insert_InclinationEvent;
        /// <summary>
        /// Selects which event ExecuteNotifyEvent raises and which steps run before it.
        /// </summary>
        private enum OperationType
        {
            Changed_Value = 0,
            Closing       = 1,
            Insert_Inclination = 2,
        };
        
        private const float EccentricHoleDistance = 2.0f;

        /// <summary>
        /// Passed to SetForegroundWindow when a modeless instance closes, to hand focus back to the
        /// owner window. The parameterless constructor supplies 0.
        /// </summary>
        private int              m_OwnerProcessHandle;

        /// <summary>
        /// This is a collapsed state, not the Windows minimized state. The window keeps its width,
        /// but its height is set to 0, bounded by MinimumSize.
        /// </summary>
        private bool             m_IsMinimized;
        /// <summary>
        /// Becomes true in the constructor once the data object exists. It becomes false in
        /// FormClosing, after the closing event fires.
        /// </summary>
        private bool             m_IsOpen;
        /// <summary>
        /// Holds the reverse of Enabled. FormClosing keeps it true while it notifies, clears the
        /// bindings and saves the settings.
        /// </summary>
        private bool             m_IsLocked;
        /// <summary>
        /// Decides whether Shown leaves the window visible. Load also shrinks the window to 0×0
        /// when this is false.
        /// </summary>
        private bool             m_IsVisibleMode;
        /// <summary>
        /// Created first in the constructor. It supplies the UI culture, the language name handed
        /// to the data object, and the tooltip text.
        /// </summary>
        private LanguageManager  m_LanguageManager;
        /// <summary>
        /// Checks the controls against their rules and marks errors through errorProvider1 before
        /// any save in ExecuteNotifyEvent.
        /// </summary>
        private CtrlErrorManager m_CtrlErrorManager;

        /// <summary>
        /// The single data object every control is bound to. It is loaded in the constructor,
        /// reloaded by RefreshDialogData, and saved on each accepted change.
        /// </summary>
        private PaillettePropertiesData m_PaillettePropertiesData;
        /// <summary>
        /// Read from the per-user configuration in the constructor, and written back there whenever
        /// the grid reports a new folder.
        /// </summary>
        private string            m_PailletteFolderPath;
        /// <summary>
        /// Fixed to the *.cxm pattern in the constructor and handed to the grid together with the
        /// folder path.
        /// </summary>
        private string            m_PailletteExtension;

        public bool IsMinimized
        {
            get { return m_IsMinimized; }
            // Swapping the two boxes lets the maximize button act as restore while the window is
            // collapsed. Collapsing keeps the saved width with height 0; restoring reapplies the
            // whole saved size, which FormClosing keeps up to date.
            set {
                m_IsMinimized = value;
                this.MinimizeBox = !m_IsMinimized;
                this.MaximizeBox =  m_IsMinimized;
                if (m_IsMinimized)
                    this.Size = new Size(Properties.Settings.Default.PailletteProperties_SavedSize.Width, 0);
                else
                    this.Size = Properties.Settings.Default.PailletteProperties_SavedSize;
            }
        }
        public bool IsOpen
        {
            get { return m_IsOpen; }
        }
        public bool IsLocked
        {
            get { return m_IsLocked; }
            set {
                // Locking disables the whole form, which blocks input while FormClosing runs its
                // save steps.
                m_IsLocked = value;
                this.Enabled = !m_IsLocked;
            }
        }
        /// <summary>
        /// Read-only; after construction only SetVisibleMode changes it.
        /// </summary>
        public bool IsVisibleMode { get { return m_IsVisibleMode; } }

        /// <summary>
        /// Order matters here. The UI culture is set before InitializeComponent, so ApplyResources
        /// picks the localized texts. The data object is created and loaded last, because it needs
        /// the language name and the file location worked out below.
        /// </summary>
        public PaillettePropertiesForm(int ownerProcessHandle)
        {
            m_LanguageManager = new LanguageManager(Properties.Resources.ResourceManager, M3PailletteFormFunctions.PAILLETTE_PROPERTIES_FORM_BASE_RESOURCE);
            m_LanguageManager.SetUICulture();
            InitializeComponent();

            m_OwnerProcessHandle = ownerProcessHandle;
            m_IsMinimized        = false;
            m_IsOpen             = false;
            m_IsLocked           = false;
            // Read before the form has been shown. Load and Shown rely on this value until
            // SetVisibleMode changes it.
            m_IsVisibleMode      = this.Visible;
            m_CtrlErrorManager = new CtrlErrorManager();

            // Rebuilds the image list from resources so that index 0 is the unchecked image and
            // index 1 the checked one. tabDepositType uses these indices as tab images, and
            // CalculateDepositTypeValue treats ImageIndex 1 as selected.
            imlCheckBox.Images.Clear();
            // Each bitmap is copied with new Bitmap before it is added, so the list holds its own
            // image objects.
            System.Drawing.Image img1 = new System.Drawing.Bitmap((System.Drawing.Bitmap)Properties.Resources.ResourceManager.GetObject("LargeUnchecked"));
            imlCheckBox.Images.Add(img1);
            System.Drawing.Image img2 = new System.Drawing.Bitmap((System.Drawing.Bitmap)Properties.Resources.ResourceManager.GetObject("LargeChecked"));
            imlCheckBox.Images.Add(img2);
            tabDepositType.ImageList = imlCheckBox;

            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.ShowInTaskbar = false;


            RegistryManager registryManager = new RegistryManager();
            // The folder and the file pattern are later handed to paillettesGrid.InitControl.
            m_PailletteFolderPath = registryManager.GetCurrentUserConfiguration("SequinFolderPath");
            m_PailletteExtension = @"*.cxm";

            // The fields of XmlFileProperties are filled one by one without construction, which C#
            // allows only for a value type. Together they tell PaillettePropertiesData which file
            // to read, which XPath selects the records and which field is the key.
            XmlFileProperties xmlFileProperties;

            // The data file path comes from GetConfiguration, while the paillette folder above
            // comes from the per-user configuration.
            xmlFileProperties.DataFilePath = registryManager.GetConfiguration("DataSequinPath");
            // A path beginning with a backslash is treated as relative and gets the application
            // config data folder as a prefix. Any other value is used as given.
            if (xmlFileProperties.DataFilePath.StartsWith("\\"))
                xmlFileProperties.DataFilePath = registryManager.GetApplicationConfigDataFolder() + xmlFileProperties.DataFilePath;

            xmlFileProperties.RecordXPath = "SequinData/Record";
            xmlFileProperties.KeyName = "KeyField";
            
            m_PaillettePropertiesData = new PaillettePropertiesData(xmlFileProperties, m_LanguageManager.LanguageName);
            m_IsOpen = true;
            // Loading here means the values are ready before the Load event binds controls to
            // them.
            m_PaillettePropertiesData.Load();
        }
        /// <summary>
        /// Used when there is no owner window; the stored handle is then 0.
        /// </summary>
        public PaillettePropertiesForm() : this(0) {}
        
        private void PaillettePropertiesForm_Load(object sender, EventArgs e)
        {
            // Location and MinimumSize are set first, so they are in place before the controls are
            // laid out. The three initializers then run in order: controls before bindings,
            // because the bindings target controls already tied to their data, and the tab
            // selection last. isLoaded collects their results with &=, so one false makes it
            // false.
            bool isLoaded = true;

            this.Location = Properties.Settings.Default.PailletteProperties_Location;
            this.MinimumSize = Properties.Settings.Default.PailletteProperties_MinimumSize;
            // In hidden mode the window is shrunk to 0×0, still bounded by MinimumSize, so it does
            // not appear at full size before Shown hides it.
            if (!IsVisibleMode)
                this.Size = new Size(0, 0);

            isLoaded &= InitializeControls();
            isLoaded &= InitializeBindings();
            isLoaded &= InitializePropertiesTabControl(null);

            ToolTip toolTip1 = new ToolTip();
            toolTip1.AutoPopDelay = 5000;
            toolTip1.InitialDelay = 500;
            toolTip1.ReshowDelay = 500;
            toolTip1.ShowAlways = true;

            // The tooltip text is the language manager's resource string at index 0.
            toolTip1.SetToolTip(this.btnInclination, this.m_LanguageManager.GetResourceString(0));

            // Subscribed here and removed on the first activation, so the tab-key hookup runs
            // once, after the window is really active.
            Activated += new EventHandler(PaillettePropertiesForm_Activated);
            this.Activate();
        }
        private void PaillettePropertiesForm_Activated(object sender, EventArgs e)
        {
            // Unsubscribing with a new delegate works because delegates compare equal by target
            // and method.
            Activated -= new EventHandler(PaillettePropertiesForm_Activated);
            M3PailletteFormFunctions.AddTabKeyDownEventToModelessDialog(this);
        }
        private void PaillettePropertiesForm_Shown(object sender, EventArgs e)
        {
            // Showing the form makes it visible whatever the mode, so this restores the requested
            // visibility right after the first display.
            if (this.Visible != IsVisibleMode)
                this.Visible = IsVisibleMode;
        }
        private void PaillettePropertiesForm_Resize(object sender, EventArgs e)
        {}
        private void PaillettePropertiesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            IsLocked = true;

            // Listeners are notified while the bindings still exist. The bindings are removed only
            // afterwards.
            ExecuteNotifyEvent(OperationType.Closing);
            m_IsOpen = false;

            // cancello tutti i binding dei dati
            DeleteBindings();

            // Salvo la posizione della finestra
            Properties.Settings.Default.PailletteProperties_Location = this.Location;

            // Salvo lo stato della finestra di dialogo (minimizzata o no)
            Properties.Settings.Default.PailletteProperties_IsMinimized = this.IsMinimized;

            // Salvo le dimensioni "SALVATE"
            if (IsMinimized)
                Properties.Settings.Default.PailletteProperties_SavedSize = new Size(this.Size.Width, 
                                                                                     Properties.Settings.Default.PailletteProperties_SavedSize.Height);
            else
                Properties.Settings.Default.PailletteProperties_SavedSize = this.Size;

            // Save persists the location, the collapsed flag and the saved size together; without
            // it these changes stay in memory only.
            Properties.Settings.Default.Save();

            // Only a modeless instance pushes the owner window to the foreground.
            if (!Modal)
                M3PailletteFormFunctions.SetForegroundWindow((IntPtr)m_OwnerProcessHandle);



            IsLocked = false;

            // Devo salvare su registro se è flaggata la checkbox o no
            int checkbox = 0;
            // The checkbox is stored as 1 or 0. InitializeControls reads it back from the same
            // value name.
            if (chkAvoidCtrlDist.Checked)
                checkbox = 1;
            Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\SOFTWARE\Bellario_UD\Millennium3", "AvoidCtrlDistPaill", checkbox);

            // The grid is disposed explicitly as the last step of closing.
            paillettesGrid.Dispose();
        }
        private void cboSegmentationType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The segmentation type decides which rows are visible and where they sit, so both
            // routines run again: visibility first, then positions.
            ChangeControlsProperties();
            MoveControls();
        }
        private void tabDepositType_Resize(object sender, EventArgs e)
        {
            // Keeps the grid as wide as the deposit sub-tab control whenever that control resizes.
            paillettesGrid.Width = this.tabDepositType.Width;
        }
        private void btnAddSwapPaillette_Click(object sender, EventArgs e)
        {
            // With two or more paillettes the button swaps them; otherwise it duplicates the
            // single one, giving two. ChangeControlsProperties then reads the count again to pick
            // the icon and to decide whether the overlap checkbox is shown.
            int currentPailletteNumber = m_PaillettePropertiesData.PaillettesListData.PaillettesList.Count;

            if (currentPailletteNumber > 1)
                this.paillettesGrid.SwapPaillette();
            else
                this.paillettesGrid.DuplicatePaillette();
            ChangeControlsProperties();
        }
        private void paillettesGrid_Resize(object sender, EventArgs e)
        {
            // The overlap checkbox sits directly under the grid, so any change of grid height must
            // move it.
            MoveControls();
        }
        private void PailletteData_Changed(object sender, EventArgs e)
        {
            // Paillette count and dimensions drive the distance minimums and the percentage limit.
            // Those are recomputed before the change is reported.
            ChangeControlsProperties();
            ExecuteNotifyEvent(OperationType.Changed_Value);
        }
        private void PailletteFolderPath_Changed(object sender, EventArgs e)
        {
            // The new folder is kept for the next InitControl call and saved in the per-user
            // configuration.
            m_PailletteFolderPath = paillettesGrid.PailletteFolderPath;

            RegistryManager registryManager = new RegistryManager();
            registryManager.SetCurrentUserConfiguration("SequinFolderPath", m_PailletteFolderPath);
        }
        private void NotifyChangedEvent(object sender, EventArgs e)
        {
            // Aggiorno i dati del binding
            RefreshDataBindings(sender);
            // This handler is attached only while a control has focus: AddChangedEvent adds it on
            // Enter and RemoveChangedEvent removes it on Leave. Values set in code while a control
            // is not focused therefore do not trigger validation or saving.
            ExecuteNotifyEvent(OperationType.Changed_Value);
        }
        private void AddChangedEvent(object sender, EventArgs e)
        {
            if (!(sender is Control))
                return;

            // Removing first means repeated Enter events never attach the handler twice; removing
            // a handler that is not attached is allowed.
            RemoveChangedEvent(sender, e);
            Control crtlSender = (Control)sender;

            // Each control type reports a change through its own event: the value for numeric
            // boxes, the checked state for check boxes, and the text for combo and text boxes.
            // Other control types get no handler.
            if (crtlSender is XmlNumericUpDown)
                ((XmlNumericUpDown)crtlSender).ValueChanged += new EventHandler(this.NotifyChangedEvent);
            else
            if (crtlSender is XmlCheckBox)
                ((XmlCheckBox)crtlSender).CheckedChanged += new EventHandler(this.NotifyChangedEvent);
            else
            if (crtlSender is XmlComboBox)
                ((XmlComboBox)crtlSender).TextChanged += new EventHandler(this.NotifyChangedEvent);
            else
            if (crtlSender is XmlTextBox)
                ((XmlTextBox)crtlSender).TextChanged += new EventHandler(this.NotifyChangedEvent);
        }
        private void RemoveChangedEvent(object sender, EventArgs e)
        {
            if (!(sender is Control))
                return;

            // This must mirror AddChangedEvent event for event, otherwise a handler would stay
            // attached after focus leaves.
            Control crtlSender = (Control)sender;

            if (crtlSender is XmlNumericUpDown)
                ((XmlNumericUpDown)crtlSender).ValueChanged -= new EventHandler(this.NotifyChangedEvent);
            else
            if (crtlSender is XmlCheckBox)
                ((XmlCheckBox)crtlSender).CheckedChanged -= new EventHandler(this.NotifyChangedEvent);
            else
            if (crtlSender is XmlComboBox)
                ((XmlComboBox)crtlSender).TextChanged -= new EventHandler(this.NotifyChangedEvent);
            else
            if (crtlSender is XmlTextBox)
                ((XmlTextBox)crtlSender).TextChanged -= new EventHandler(this.NotifyChangedEvent);
        }
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_SYSCOMMAND:
                    // Minimize collapses the window and maximize restores it, both through
                    // IsMinimized. Neither reaches base.WndProc, so Windows itself never minimizes
                    // or maximizes the window; other system commands pass through unchanged.
                    if (m.WParam == (IntPtr)SC_MINIMIZE)
                        IsMinimized = true;
                    else
                    if (m.WParam == (IntPtr)SC_MAXIMIZE)
                        IsMinimized = false;
                    else
                        base.WndProc(ref m);
                    break;
                case WM_NCLBUTTONDBLCLK:
                    break;
                // On activation changes and mouse presses, the active control is checked against
                // the cursor, so a control the user has moved away from gives up its edit. The
                // message still goes on to the base procedure.
                case WM_ACTIVATE:
                    RefreshCurrentActiveControl();
                    base.WndProc(ref m);
                    break;
                case WM_NCACTIVATE:
                    RefreshCurrentActiveControl();
                    base.WndProc(ref m);
                    break;
                case WM_PARENTNOTIFY:
                    // Only the child mouse-down notifications, read from WParam, trigger the
                    // active-control check. Every WM_PARENTNOTIFY is still passed on.
                    bool isWindowMessage = (m.WParam.ToInt32() == WM_LBUTTONDOWN ||
                                            m.WParam.ToInt32() == WM_NCLBUTTONDOWN);
                    if (isWindowMessage)
                        RefreshCurrentActiveControl();
                    base.WndProc(ref m);
                    break;
                case WM_LBUTTONDOWN:
                    RefreshCurrentActiveControl();
                    base.WndProc(ref m);
                    break;
                case WM_NCLBUTTONDOWN:
                    RefreshCurrentActiveControl();
                    base.WndProc(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }


        //========================================================================================
        // PUBLIC METHODS
        //========================================================================================
        public void SetVisibleMode(bool isVisibleMode)
        {
            // Setting Visible also shows or hides the window. When it becomes visible, the
            // collapsed state saved at the last close is applied again, which also resizes the
            // window.
            m_IsVisibleMode = isVisibleMode;
            this.Visible = isVisibleMode;
            if (m_IsVisibleMode)
                IsMinimized = Properties.Settings.Default.PailletteProperties_IsMinimized;
        }
        public bool RefreshDialogData(bool isMaintainingTabPosition)
        {
            bool isRefreshed = true;

            try
            {
                // The data is reloaded first, and its result becomes the return value. Any
                // exception in the steps below makes the method return false instead.
                isRefreshed = m_PaillettePropertiesData.LoadData();

                // The current top tab is remembered so InitializePropertiesTabControl can select
                // it again after the controls are rebuilt.
                TabPage selectedTabPage    = this.tabProperties.SelectedTab;
                TabPage selectedSubTabPage = (isMaintainingTabPosition) ? this.tabDepositType.SelectedTab : null;

                // Ripristino la situazione precedente v. TabControl
                InitializeControls();
                InitializeBindings();
                InitializePropertiesTabControl(selectedTabPage);
            }
            catch (Exception)
            {
                isRefreshed = false;
            }

            return isRefreshed;
        }
        public void ResetSettings()
        {
            // Restores every application setting in Properties.Settings to its default value,
            // including the location, the saved size and the collapsed flag.
            Properties.Settings.Default.Reset();
        }
        public void SetbtnInclination(bool check, bool enabled)
        {
            // Lets the host set the checked and enabled state of the inclination button.
            this.btnInclination.Checked = check;
            this.btnInclination.Enabled = enabled;
        }
        //========================================================================================
        // PRIVATE METHODS
        //========================================================================================
        
        private bool InitializeControls()
        {
            bool isInitialized = true;

            try
            {
                //==============================
                // Deposit
                // Paillettes overlapped
                isInitialized &= this.chkOverlappedPaillettes.InitControl(m_PaillettePropertiesData.HasOverlappedPaillettesData, null);
                // The Enter/Leave pairs give every data control the focus-scoped change
                // notification described at NotifyChangedEvent.
                this.chkOverlappedPaillettes.Enter += new EventHandler(this.AddChangedEvent);
                this.chkOverlappedPaillettes.Leave += new EventHandler(this.RemoveChangedEvent);

                // Reads the checkbox state written by FormClosing. A missing value gives 0, which
                // leaves the box unchecked.
                int number = Convert.ToInt32(Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\Bellario_UD\Millennium3", "AvoidCtrlDistPaill", 0));
                if (number == 1)
                    this.chkAvoidCtrlDist.Checked = true;
                else
                    this.chkAvoidCtrlDist.Checked = false;

                this.chkAvoidCtrlDist.Enter += new EventHandler(this.AddChangedEvent);
                this.chkAvoidCtrlDist.Leave += new EventHandler(this.RemoveChangedEvent);
                // Toggling this box changes the distance minimums and the percentage limit, so it
                // calls ChangeControlsProperties directly, apart from the focus-scoped
                // notification.
                this.chkAvoidCtrlDist.CheckedChanged += new EventHandler(chkAvoidCtrlDist_CheckedChanged);

                // Deposit style
                isInitialized &= this.cboDepositType.InitControl(m_PaillettePropertiesData.DepositTypeData, lblDepositType);
                this.cboDepositType.Enter += new System.EventHandler(this.AddChangedEvent);
                this.cboDepositType.Leave += new System.EventHandler(this.RemoveChangedEvent);

                // Segmentation
                this.cboSegmentationType.SelectedIndexChanged -= new EventHandler(this.cboSegmentationType_SelectedIndexChanged);
                // The selection handler is detached just before this call and attached again after
                // it, so loading the stored value does not rerun the layout in the middle of
                // initialization. The remove-then-add also keeps a single subscription when this
                // method runs again.
                isInitialized &= this.cboSegmentationType.InitControl(m_PaillettePropertiesData.SegmentationTypeData, lblSegmentationType);
                this.cboSegmentationType.Enter += new EventHandler(this.AddChangedEvent);
                this.cboSegmentationType.Leave += new EventHandler(this.RemoveChangedEvent);
                this.cboSegmentationType.SelectedIndexChanged += new EventHandler(this.cboSegmentationType_SelectedIndexChanged);

                isInitialized &= this.udSegmentationRegularDepositDistance.InitControl(m_PaillettePropertiesData.RegularDepositDistanceData, lblSegmentationRegularDepositDistance);
                this.udSegmentationRegularDepositDistance.Enter += new EventHandler(this.AddChangedEvent);
                this.udSegmentationRegularDepositDistance.Leave += new EventHandler(this.RemoveChangedEvent);
                isInitialized &= this.udSegmentationRandomDepositDistance.InitControl(m_PaillettePropertiesData.RandomDepositDistanceData, lblSegmentationRandomDepositDistance);
                this.udSegmentationRandomDepositDistance.Enter += new EventHandler(this.AddChangedEvent);
                this.udSegmentationRandomDepositDistance.Leave += new EventHandler(this.RemoveChangedEvent);
                // This extra ValueChanged handler runs whether or not the control has focus. It
                // recomputes the percentage maximum every time the random distance changes.
                this.udSegmentationRandomDepositDistance.ValueChanged += new EventHandler(udSegmentationRandomDepositDistance_ValueChanged);
                isInitialized &= this.udSegmentationRandomPercentage.InitControl(m_PaillettePropertiesData.RandomPercentage, lblSegmentationRandomPercentage);
                this.udSegmentationRandomPercentage.Enter += new EventHandler(this.AddChangedEvent);
                this.udSegmentationRandomPercentage.Leave += new EventHandler(this.RemoveChangedEvent);
                isInitialized &= this.udSegmentationPartsNumber.InitControl(m_PaillettePropertiesData.PartsNumberData, lblSegmentationPartsNumber);
                this.udSegmentationPartsNumber.Enter += new EventHandler(this.AddChangedEvent);
                this.udSegmentationPartsNumber.Leave += new EventHandler(this.RemoveChangedEvent);
                isInitialized &= this.udSegmentationPassagesStitchLength.InitControl(m_PaillettePropertiesData.PassagesStitchLengthData, lblSegmentationPassagesStitchLength);
                this.udSegmentationPassagesStitchLength.Enter += new EventHandler(this.AddChangedEvent);
                this.udSegmentationPassagesStitchLength.Leave += new EventHandler(this.RemoveChangedEvent);

                // Other
                isInitialized &= this.udPartDistance.InitControl(m_PaillettePropertiesData.PartDistanceData, lblPartDistance);
                this.udPartDistance.Enter += new EventHandler(this.AddChangedEvent);
                this.udPartDistance.Leave += new EventHandler(this.RemoveChangedEvent);

                // Paillettes
                PailletteGridStyle gridStyle = new PailletteGridStyle();

                // This style shows two rows with headers and allows edit, duplicate, cancel and
                // swap, but not replace or sort. It replaces the all-off style placed on the grid
                // at design time.
                gridStyle.GridBorderStyle = BorderStyle.None;
                gridStyle.GridColor = System.Drawing.Color.FromKnownColor(KnownColor.ControlDark);
                gridStyle.VisibleRowsNumber = 2;
                gridStyle.IsAdaptedToRowsNumber = true;
                gridStyle.IsSortEnabled = false;
                gridStyle.IsHighlightEnabled = false;
                gridStyle.IsColumnHeadersVisible = true;
                gridStyle.IsEditEnabled = true;
                gridStyle.IsDuplicateEnabled = true;
                gridStyle.IsReplaceEnabled = false;
                gridStyle.IsCancelEnabled = true;
                gridStyle.IsSwapEnabled = true;

                // The grid gets the folder and the *.cxm pattern read in the constructor, and
                // 20×20 images.
                isInitialized &= this.paillettesGrid.InitControl(gridStyle, m_PailletteFolderPath, m_PailletteExtension, new Size(20, 20));
                // Removing before adding keeps exactly one subscription to each grid event when
                // RefreshDialogData runs InitializeControls again.
                this.paillettesGrid.PailletteFolderPath_Changed -= new EventHandler(PailletteFolderPath_Changed);
                this.paillettesGrid.PailletteFolderPath_Changed += new EventHandler(PailletteFolderPath_Changed);
                this.paillettesGrid.PailletteData_Changed -= new EventHandler(PailletteData_Changed);
                this.paillettesGrid.PailletteData_Changed += new EventHandler(PailletteData_Changed);

                //==============================
                // Fixing
                isInitialized &= this.cboFixingTieIn.InitControl(m_PaillettePropertiesData.TieInModeData, lblFixingTieIn);
                this.cboFixingTieIn.Enter += new EventHandler(this.AddChangedEvent);
                this.cboFixingTieIn.Leave += new EventHandler(this.RemoveChangedEvent);

                isInitialized &= this.cboFixingTieOut.InitControl(m_PaillettePropertiesData.TieOutModeData, lblFixingTieOut);
                this.cboFixingTieOut.Enter += new EventHandler(this.AddChangedEvent);
                this.cboFixingTieOut.Leave += new EventHandler(this.RemoveChangedEvent);

                isInitialized &= this.udFixingTieLength.InitControl(m_PaillettePropertiesData.TieLengthData, lblFixingTieLength);
                this.udFixingTieLength.Enter += new EventHandler(this.AddChangedEvent);
                this.udFixingTieLength.Leave += new EventHandler(this.RemoveChangedEvent);

                isInitialized &= this.cboFixingEndEntityTrim.InitControl(m_PaillettePropertiesData.EndEntityTrimModeData, lblFixingEndEntityTrim);
                this.cboFixingEndEntityTrim.Enter += new EventHandler(this.AddChangedEvent);
                this.cboFixingEndEntityTrim.Leave += new EventHandler(this.RemoveChangedEvent);

                isInitialized &= this.udFixingMaxStitchLength.InitControl(m_PaillettePropertiesData.MaxStitchLengthData, lblFixingMaxStitchLength);
                this.udFixingMaxStitchLength.Enter += new EventHandler(this.AddChangedEvent);
                this.udFixingMaxStitchLength.Leave += new EventHandler(this.RemoveChangedEvent);

                // Visibility and limits are computed before positions, because MoveControls lays
                // out only the rows of the selected segmentation type. Both run last, so they see
                // every control already initialized.
                ChangeControlsProperties();
                MoveControls();
            }
            catch (Exception)
            {
                // An exception stops initialization where it happened and reports false. Steps
                // that ran earlier stay applied.
                isInitialized = false;
            }

            return isInitialized;
        }
        // Se l'utente deve cambiare valori di distanza casuale, in automatico deve cambiare anche la percentuale
        private void chkAvoidCtrlDist_CheckedChanged(object sender, EventArgs e)
        {
            ChangeControlsProperties();
        }
        private void udSegmentationRandomDepositDistance_ValueChanged(object sender, EventArgs e)
        {
            // Unless the avoid-distance box is checked, the percentage cap shrinks as the
            // paillettes grow relative to the random distance. The largest of the first two
            // paillette sizes is used. Sizes 3 and 5 give a half size of 2.5, and a distance of 10
            // gives 100 − 2.5·100/10 = 75, so the percentage may not exceed 75.
            if (!this.chkAvoidCtrlDist.Checked)
            {
                double maxDimension = 0.0;
                if (m_PaillettePropertiesData.PaillettesListData.PaillettesList.Count == 1)
                    maxDimension = m_PaillettePropertiesData.PaillettesListData.PaillettesList[0].Dimension;
                else
                {
                    maxDimension = m_PaillettePropertiesData.PaillettesListData.PaillettesList[0].Dimension;
                    if (m_PaillettePropertiesData.PaillettesListData.PaillettesList[1].Dimension > maxDimension)
                        maxDimension = m_PaillettePropertiesData.PaillettesListData.PaillettesList[1].Dimension;
                }

                double halfDimension;
                halfDimension = maxDimension / 2.0;
                int maxPercentage = (int)(100 - halfDimension*100.0 / (double)this.udSegmentationRandomDepositDistance.Value);
                this.udSegmentationRandomPercentage.Maximum = maxPercentage;
            }
            else
                this.udSegmentationRandomPercentage.Maximum = 100;
        }
        // metodo per cambiare le proprietà dei controlli
        private void ChangeControlsProperties()
        {
            //****************************
            // Visibilità
            //overlap non visibile se ho una sola paillettes
            int nPaillettes = m_PaillettePropertiesData.PaillettesListData.PaillettesList.Count;
            // The overlap option is shown only with two or more paillettes.
            this.chkOverlappedPaillettes.Visible = nPaillettes > 1;

            Bitmap img;
            // The add/swap button shows the swap icon with two or more paillettes and the plus
            // icon otherwise, matching what btnAddSwapPaillette_Click does.
            if (nPaillettes > 1)
                img = new System.Drawing.Bitmap((Bitmap)Properties.Resources.ResourceManager.GetObject("swap"));
            else
                img = new System.Drawing.Bitmap((Bitmap)Properties.Resources.ResourceManager.GetObject("piu"));

            this.btnAddSwapPaillette.Image = img;

            // Eliminate ctrl+dist Empissure
            // Se c'è un paillettes, uso la dimensione di questa
            double halfDimension = 0.0;
            double miniOffset = 0.0;
            // With the box unchecked, every distance must exceed half the largest paillette by
            // 0.1. A half size of 2.5 gives a minimum of 2.6, and at that distance the percentage
            // cap is (int)(100 − 250/2.6) = 3. Checked, the minimum drops to 0.1 and the cap rises
            // to 100. udPartDistance gets the same minimum at the end, or 0 when checked. The
            // Visible = false settings here are decided again by the switch below.
            if (!this.chkAvoidCtrlDist.Checked)
            {
                double maxDimension = 0.0;
                if (m_PaillettePropertiesData.PaillettesListData.PaillettesList.Count == 1)
                    maxDimension = m_PaillettePropertiesData.PaillettesListData.PaillettesList[0].Dimension;
                else
                {
                    maxDimension = m_PaillettePropertiesData.PaillettesListData.PaillettesList[0].Dimension;
                    if (m_PaillettePropertiesData.PaillettesListData.PaillettesList[1].Dimension > maxDimension)
                        maxDimension = m_PaillettePropertiesData.PaillettesListData.PaillettesList[1].Dimension;
                }

                halfDimension = maxDimension / 2.0;
                miniOffset = 0.1;

                this.udSegmentationRandomDepositDistance.Visible = false;
                this.udSegmentationRandomDepositDistance.Minimum = (decimal)(halfDimension + miniOffset);
                this.udSegmentationRegularDepositDistance.Visible = false;
                this.udSegmentationRegularDepositDistance.Minimum = (decimal)(halfDimension + miniOffset);
                int maxPercentage = (int)(100 - halfDimension*100.0 / (double)this.udSegmentationRandomDepositDistance.Value);
                this.udSegmentationRandomPercentage.Visible = false;
                this.udSegmentationRandomPercentage.Maximum = maxPercentage;
            }
            else
            {
                this.udSegmentationRandomDepositDistance.Visible = false;
                this.udSegmentationRandomDepositDistance.Minimum = 0.1M;
                this.udSegmentationRegularDepositDistance.Visible = false;
                this.udSegmentationRegularDepositDistance.Minimum = 0.1M;
                this.udSegmentationRandomPercentage.Visible = false;
                this.udSegmentationRandomPercentage.Maximum = 100;
            }


            // Riempimento a segmenti (solo AUTOCAD)
            switch (this.cboSegmentationType.SelectedIndex)
            {
                // Distribuzione NORMALE (uniforme)
                case 0:
                    // Regular distribution shows the regular distance and the stitch length rows
                    // and hides the others.
                    this.lblSegmentationRegularDepositDistance.Visible = true;
                    this.udSegmentationRegularDepositDistance.Visible = true;
                    this.lblMeasureUnit_SegmentationRegularDepositDistance.Visible = true;
                    this.lblSegmentationRandomDepositDistance.Visible = false;
                    this.udSegmentationRandomDepositDistance.Visible = false;
                    this.lblMeasureUnit_SegmentationRandomDepositDistance.Visible = false;
                    this.lblSegmentationRandomPercentage.Visible = false;
                    this.udSegmentationRandomPercentage.Visible = false;
                    this.lblMeasureUnit_SegmentationRandomPercentage.Visible = false;
                    this.lblSegmentationPartsNumber.Visible = false;
                    this.udSegmentationPartsNumber.Visible = false;
                    this.lblSegmentationPassagesStitchLength.Visible = true;
                    this.udSegmentationPassagesStitchLength.Visible = true;
                    this.lblMeasureUnit_SegmentationPassagesStitchLength.Visible = true;
                    break;
                // Distribuzione CASUALE (random)
                case 1:
                    // Random distribution swaps the regular distance row for the random distance
                    // and percentage rows, and keeps the stitch length row.
                    this.lblSegmentationRegularDepositDistance.Visible = false;
                    this.udSegmentationRegularDepositDistance.Visible = false;
                    this.lblMeasureUnit_SegmentationRegularDepositDistance.Visible = false;
                    this.lblSegmentationRandomDepositDistance.Visible = true;
                    this.udSegmentationRandomDepositDistance.Visible = true;
                    this.lblMeasureUnit_SegmentationRandomDepositDistance.Visible = true;
                    this.lblSegmentationRandomPercentage.Visible = true;
                    this.udSegmentationRandomPercentage.Visible = true;
                    this.lblMeasureUnit_SegmentationRandomPercentage.Visible = true;
                    this.lblSegmentationPartsNumber.Visible = false;
                    this.udSegmentationPartsNumber.Visible = false;
                    this.lblSegmentationPassagesStitchLength.Visible = true;
                    this.udSegmentationPassagesStitchLength.Visible = true;
                    this.lblMeasureUnit_SegmentationPassagesStitchLength.Visible = true;
                    break;
                // Distribuzione A SEGMENTI (per segmenti = 'a collane')
                case 2:
                    // Segment distribution shows only the parts number and the stitch length rows.
                    this.lblSegmentationRegularDepositDistance.Visible = false;
                    this.udSegmentationRegularDepositDistance.Visible = false;
                    this.lblMeasureUnit_SegmentationRegularDepositDistance.Visible = false;
                    this.lblSegmentationRandomDepositDistance.Visible = false;
                    this.udSegmentationRandomDepositDistance.Visible = false;
                    this.lblMeasureUnit_SegmentationRandomDepositDistance.Visible = false;
                    this.lblSegmentationRandomPercentage.Visible = false;
                    this.udSegmentationRandomPercentage.Visible = false;
                    this.lblMeasureUnit_SegmentationRandomPercentage.Visible = false;
                    this.lblSegmentationPartsNumber.Visible = true;
                    this.udSegmentationPartsNumber.Visible = true;
                    this.lblSegmentationPassagesStitchLength.Visible = true;
                    this.udSegmentationPassagesStitchLength.Visible = true;
                    this.lblMeasureUnit_SegmentationPassagesStitchLength.Visible = true;
                    break;
                // Completamente spento
                default:
                    // Any other index, including -1 when nothing is selected, hides every
                    // segmentation row.
                    this.lblSegmentationRegularDepositDistance.Visible = false;
                    this.udSegmentationRegularDepositDistance.Visible = false;
                    this.lblMeasureUnit_SegmentationRegularDepositDistance.Visible = false;
                    this.lblSegmentationRandomDepositDistance.Visible = false;
                    this.udSegmentationRandomDepositDistance.Visible = false;
                    this.lblMeasureUnit_SegmentationRandomDepositDistance.Visible = false;
                    this.lblSegmentationRandomPercentage.Visible = false;
                    this.udSegmentationRandomPercentage.Visible = false;
                    this.lblMeasureUnit_SegmentationRandomPercentage.Visible = false;
                    this.lblSegmentationPartsNumber.Visible = false;
                    this.udSegmentationPartsNumber.Visible = false;
                    this.lblSegmentationPassagesStitchLength.Visible = false;
                    this.udSegmentationPassagesStitchLength.Visible = false;
                    this.lblMeasureUnit_SegmentationPassagesStitchLength.Visible = false;
                    break;
            }

            // visibilità bottone di inclinazione
            if (this.m_PaillettePropertiesData.DepositTypeData.CurrentIndex == 1)
            {
                // Deposit index 1 is the only one that shows the tabOther page, inserted at
                // position 1, and the inclination button. The IndexOf checks stop repeated calls
                // from inserting the page twice or removing some other page, because removal
                // happens only when tabOther sits at position 1.
                if (this.tabDepositType.TabPages.IndexOf(this.tabOther) == -1)
                    this.tabDepositType.TabPages.Insert(1, tabOther);

                this.btnInclination.Visible = true;
            }
            else //cancello la Tab di altre opzioni
            {
                if (this.tabDepositType.TabPages.IndexOf(this.tabOther) == 1)
                    this.tabDepositType.TabPages.RemoveAt(1);

                this.btnInclination.Visible = false;
            }

            // Part Offset
            if (!this.chkAvoidCtrlDist.Checked)
                this.udPartDistance.Minimum = (decimal)(halfDimension + miniOffset);
            else
                this.udPartDistance.Minimum = 0.0M;
        }
        // metodo per muovere i controlli nel caso in cui ci sia un evento che fa cambiare la posizione v. riempimento per segmenti
        private void MoveControls()
        {
            // gestico il posizionamento dell'overlap
            this.chkOverlappedPaillettes.Top = this.paillettesGrid.Top + this.paillettesGrid.Height;

            // muovo i controlli per il riempimento a segmenti
            switch (this.cboSegmentationType.SelectedIndex)
            {
                // Distribuzione NORMALE (uniforme)
                case 0:
                    // muovo numero lunghezza puto
                    this.lblSegmentationPassagesStitchLength.Top = this.lblSegmentationRegularDepositDistance.Top + 26;
                    // Rows are spaced 26 pixels apart, counting from the regular distance row,
                    // which is the anchor in every case. Here stitch length takes the second row.
                    this.udSegmentationPassagesStitchLength.Top = this.udSegmentationRegularDepositDistance.Top + 26;
                    this.lblMeasureUnit_SegmentationPassagesStitchLength.Top = this.lblMeasureUnit_SegmentationRegularDepositDistance.Top + 26;
                    break;
                // Distribuzione CASUALE (random)
                case 1:
                    // Muovo i dati della distribuzione a random
                    this.lblSegmentationRandomDepositDistance.Top =  this.lblSegmentationRegularDepositDistance.Top;
                    // Random mode puts its distance on the anchor row, the percentage 26 pixels
                    // below it and the stitch length 52 pixels below it.
                    this.udSegmentationRandomDepositDistance.Top  =  this.udSegmentationRegularDepositDistance.Top;
                    this.lblMeasureUnit_SegmentationRandomDepositDistance.Top = this.lblMeasureUnit_SegmentationRegularDepositDistance.Top;
                    this.lblSegmentationRandomPercentage.Top = this.lblSegmentationRegularDepositDistance.Top + 26;
                    this.udSegmentationRandomPercentage.Top = this.udSegmentationRegularDepositDistance.Top + 26;
                    this.lblMeasureUnit_SegmentationRandomPercentage.Top = this.lblMeasureUnit_SegmentationRegularDepositDistance.Top + 26;
                    //muovo i dati del puntato
                    this.lblSegmentationPassagesStitchLength.Top = this.lblSegmentationRegularDepositDistance.Top + 52;
                    this.udSegmentationPassagesStitchLength.Top = this.udSegmentationRegularDepositDistance.Top + 52;
                    this.lblMeasureUnit_SegmentationPassagesStitchLength.Top = this.lblMeasureUnit_SegmentationRegularDepositDistance.Top + 52;
                    break;
                // Distribuzione A SEGMENTI (per segmenti = 'a collane')
                case 2:
                    // Segment mode puts the parts number on the anchor row and the stitch length
                    // one row down; the parts number has no unit label to move. Any other index
                    // moves nothing except the overlap checkbox above.
                    this.lblSegmentationPartsNumber.Top = this.lblSegmentationRegularDepositDistance.Top;
                    this.udSegmentationPartsNumber.Top = this.udSegmentationRegularDepositDistance.Top;
                    this.lblSegmentationPassagesStitchLength.Top = this.lblSegmentationRegularDepositDistance.Top + 26;
                    this.udSegmentationPassagesStitchLength.Top = this.udSegmentationRegularDepositDistance.Top + 26;
                    this.lblMeasureUnit_SegmentationPassagesStitchLength.Top = this.lblMeasureUnit_SegmentationRegularDepositDistance.Top + 26;
                    break;
            }
        }
        private bool InitializeBindings()
        {
            bool isInitialized = true;

            try
            {
                // When the Deposit property is available, each deposit control gets a default
                // binding and a null binding to its data item, and the grid is bound to the whole
                // paillette list. Otherwise every binding is cleared, so the controls no longer
                // follow the data.
                if (m_PaillettePropertiesData.IsAvailableProperty[(int)PaillettePropertiesData.PropertyName.Deposit])
                {
                    this.cboDepositType.AddDefaultDataBindings(m_PaillettePropertiesData.DepositTypeData);
                    this.cboDepositType.AddNullDataBindings(m_PaillettePropertiesData.DepositTypeData);

                    this.chkOverlappedPaillettes.AddDefaultDataBindings(m_PaillettePropertiesData.HasOverlappedPaillettesData);
                    this.chkOverlappedPaillettes.AddNullDataBindings(m_PaillettePropertiesData.HasOverlappedPaillettesData);

                    this.cboSegmentationType.AddDefaultDataBindings(m_PaillettePropertiesData.SegmentationTypeData);
                    this.cboSegmentationType.AddNullDataBindings(m_PaillettePropertiesData.SegmentationTypeData);

                    this.udSegmentationRegularDepositDistance.AddDefaultDataBindings(m_PaillettePropertiesData.RegularDepositDistanceData);
                    this.udSegmentationRegularDepositDistance.AddNullDataBindings(m_PaillettePropertiesData.RegularDepositDistanceData);
                    this.udSegmentationRandomDepositDistance.AddDefaultDataBindings(m_PaillettePropertiesData.RandomDepositDistanceData);
                    this.udSegmentationRandomDepositDistance.AddNullDataBindings(m_PaillettePropertiesData.RandomDepositDistanceData);
                    this.udSegmentationRandomPercentage.AddDefaultDataBindings(m_PaillettePropertiesData.RandomPercentage);
                    this.udSegmentationRandomPercentage.AddNullDataBindings(m_PaillettePropertiesData.RandomPercentage);
                    this.udSegmentationPartsNumber.AddDefaultDataBindings(m_PaillettePropertiesData.PartsNumberData);
                    this.udSegmentationPartsNumber.AddNullDataBindings(m_PaillettePropertiesData.PartsNumberData);
                    this.udSegmentationPassagesStitchLength.AddDefaultDataBindings(m_PaillettePropertiesData.PassagesStitchLengthData);
                    this.udSegmentationPassagesStitchLength.AddNullDataBindings(m_PaillettePropertiesData.PassagesStitchLengthData);

                    this.udPartDistance.AddDefaultDataBindings(m_PaillettePropertiesData.PartDistanceData);
                    this.udPartDistance.AddNullDataBindings(m_PaillettePropertiesData.PartDistanceData);

                    this.paillettesGrid.AddDataBindings(m_PaillettePropertiesData.PaillettesListData);
                }
                else
                {
                    this.cboDepositType.ClearDataBindings();
                    this.chkOverlappedPaillettes.ClearDataBindings();
                    this.cboSegmentationType.ClearDataBindings();
                    this.udSegmentationRegularDepositDistance.ClearDataBindings();
                    this.udSegmentationRandomDepositDistance.ClearDataBindings();
                    this.udSegmentationRandomPercentage.ClearDataBindings();
                    this.udSegmentationPartsNumber.ClearDataBindings();
                    this.udSegmentationPassagesStitchLength.ClearDataBindings();
                    this.udPartDistance.ClearDataBindings();
                    this.paillettesGrid.ClearDataBindings();
                }

                // The fixing controls follow the same rule and are checked against the same
                // Deposit availability flag.
                if (m_PaillettePropertiesData.IsAvailableProperty[(int)PaillettePropertiesData.PropertyName.Deposit])
                {
                    this.cboFixingTieIn.AddDefaultDataBindings(m_PaillettePropertiesData.TieInModeData);
                    this.cboFixingTieIn.AddNullDataBindings(m_PaillettePropertiesData.TieInModeData);

                    this.cboFixingTieOut.AddDefaultDataBindings(m_PaillettePropertiesData.TieOutModeData);
                    this.cboFixingTieOut.AddNullDataBindings(m_PaillettePropertiesData.TieOutModeData);

                    this.udFixingTieLength.AddDefaultDataBindings(m_PaillettePropertiesData.TieLengthData);
                    this.udFixingTieLength.AddNullDataBindings(m_PaillettePropertiesData.TieLengthData);

                    this.cboFixingEndEntityTrim.AddDefaultDataBindings(m_PaillettePropertiesData.EndEntityTrimModeData);
                    this.cboFixingEndEntityTrim.AddNullDataBindings(m_PaillettePropertiesData.EndEntityTrimModeData);

                    this.udFixingMaxStitchLength.AddDefaultDataBindings(m_PaillettePropertiesData.MaxStitchLengthData);
                    this.udFixingMaxStitchLength.AddNullDataBindings(m_PaillettePropertiesData.MaxStitchLengthData);
                }
                else
                {
                    this.cboFixingTieIn.ClearDataBindings();
                    this.cboFixingTieOut.ClearDataBindings();
                    this.udFixingTieLength.ClearDataBindings();
                    this.cboFixingEndEntityTrim.ClearDataBindings();
                    this.udFixingMaxStitchLength.ClearDataBindings();
                }
            }
            catch (Exception)
            {
                isInitialized = false;
            }

            return isInitialized;
        }
        private void DeleteBindings()
        {
            // Deposti
            this.cboDepositType.ClearDataBindings();

            // Every binding is cleared whatever the availability flags say, so closing leaves no
            // control tied to the data object.
            this.chkOverlappedPaillettes.ClearDataBindings();

            this.cboSegmentationType.ClearDataBindings();
            this.udSegmentationRegularDepositDistance.ClearDataBindings();
            this.udSegmentationRandomDepositDistance.ClearDataBindings();
            this.udSegmentationRandomPercentage.ClearDataBindings();
            this.udSegmentationPartsNumber.ClearDataBindings();
            this.udSegmentationPassagesStitchLength.ClearDataBindings();

            this.udPartDistance.ClearDataBindings();

            this.paillettesGrid.ClearDataBindings();

            // Fixings
            this.cboFixingTieIn.ClearDataBindings();

            this.cboFixingTieOut.ClearDataBindings();

            this.udFixingTieLength.ClearDataBindings();

            this.cboFixingEndEntityTrim.ClearDataBindings();

            this.udFixingMaxStitchLength.ClearDataBindings();
        }
        // Esegue un aggiornamento della visualizzazione del Binding
        private void RefreshDataBindings(Object sender)
        {
            if (sender is XmlNumericUpDown)
            {
                // ho due controlli tra loro dipendenti:
                // NOTA BENE: Si deve sempre aggiornare il controllo che in quel momento non è stato variato...
                if (((XmlNumericUpDown)sender).Name == "udSegmentationRandomPercentage" || ((XmlNumericUpDown)sender).Name == "udSegmentationRandomDepositDistance")
                {
                    if (!this.chkAvoidCtrlDist.Checked)
                    {
                        // Se c'è un paillettes, uso la dimensione di questa
                        double maxDimension = 0.0;
                        if (m_PaillettePropertiesData.PaillettesListData.PaillettesList.Count == 1)
                            maxDimension = m_PaillettePropertiesData.PaillettesListData.PaillettesList[0].Dimension;
                        else
                        {
                            maxDimension = m_PaillettePropertiesData.PaillettesListData.PaillettesList[0].Dimension;
                            if (m_PaillettePropertiesData.PaillettesListData.PaillettesList[1].Dimension > maxDimension)
                                maxDimension = m_PaillettePropertiesData.PaillettesListData.PaillettesList[1].Dimension;
                        }

                        double halfDimension;
                        halfDimension = maxDimension / 2.0;

                        // Questo controllo si esegue solo quando cambio il valore della distanza: perciò devo cambiare la percentuale
                        if (((XmlNumericUpDown)sender).Name == "udSegmentationRandomDepositDistance")
                        {   // aggiorno percentuale
                            // Example: with a half size of 2.5, lowering the distance to 5 gives a
                            // cap of 100 − 250/5 = 50. A percentage of 70 is cut to 50 and its
                            // binding refreshed at once, because that control is not the sender
                            // and the final refresh below would not reach it.
                            decimal percentageValue = this.udSegmentationRandomPercentage.Value;
                            int maxPercentage = (int)(100 - (halfDimension*100.0) / (double)this.udSegmentationRandomDepositDistance.Value);
                            // se la percentuale è maggiore di quella calcolata sopra, devo settarla con quella calcolata
                            if ((int)percentageValue > maxPercentage)
                            {
                                this.udSegmentationRandomPercentage.Value = maxPercentage;
                                this.udSegmentationRandomPercentage.RefreshDataBindings();
                            }
                        }
                        
                        // Questo controllo si esegue quando cambio il valore della percentuale o quando varia automaticamente (da random a normale e viceversa)
                        if (((XmlNumericUpDown)sender).Name == "udSegmentationRandomPercentage")
                        {
                            // Here the edited control is the percentage itself, so it is clamped
                            // in place, and the final refresh below pushes the clamped value to
                            // the data.
                            decimal percentageValue = ((XmlNumericUpDown)sender).Value;
                            int maxPercentage = (int)(100 - (halfDimension*100.0) / (double)this.udSegmentationRandomDepositDistance.Value);
                            // se la percentuale è maggiore di quella calcolata sopra, devo settarla con quella calcolata
                            if ((int)percentageValue > maxPercentage)
                                ((XmlNumericUpDown)sender).Value = maxPercentage;
                        }
                    }
                }

                // Infine: aggiorno DataBinding
                ((XmlNumericUpDown)sender).RefreshDataBindings();
            }
            else
            if (sender is XmlCheckBox)
                ((XmlCheckBox)sender).RefreshDataBindings();
            else
            if (sender is XmlComboBox)
                ((XmlComboBox)sender).RefreshDataBindings();
            else
            if (sender is XmlTextBox)
                ((XmlTextBox)sender).RefreshDataBindings();
        }
        private bool InitializePropertiesTabControl(TabPage selectedTabPage)
        {
            bool isInitialized = true;

            try
            {
                // Order of preference: the requested page if it is still present, else the deposit
                // page, else the first page. With no pages, nothing is selected.
                if ((selectedTabPage != null) && this.tabProperties.Controls.Contains(selectedTabPage))
                    this.tabProperties.SelectedTab = selectedTabPage;
                else
                    if (this.tabProperties.Controls.Contains(tabPageDeposit))
                        this.tabProperties.SelectedTab = tabPageDeposit;
                else
                        if (this.tabProperties.TabCount > 0)
                            this.tabProperties.SelectedIndex = 0;
            }
            catch (Exception)
            {
                isInitialized = false;
            }


            return isInitialized;
        }
        private Decimal GetProportionalValue(Decimal oldValue, Decimal newValue, Decimal oldRelatedValue)
        {
            // Scales oldRelatedValue by the relative change from oldValue to newValue. From 10 to
            // 12 is +20%, so 5 becomes 6. When oldValue is 0, the change is measured against 100,
            // so going from 0 to 50 multiplies by 1.5.
            Decimal proportion = 0;

            if (oldValue != 0)
                proportion = (newValue - oldValue) / oldValue;
            else
                proportion = (newValue - oldValue) / 100;

            return oldRelatedValue * (proportion + 1);
        }
        private bool ExecuteNotifyEvent(OperationType operation)
        {
            bool isLoaded = true;

            switch (operation)
            {
                // A change is saved only when someone listens to Changed_ValueEvent and all
                // controls pass validation. The checks short-circuit in that order, so with no
                // listener nothing is validated or saved and false is returned.
                case OperationType.Changed_Value:
                    isLoaded = (Changed_ValueEvent != null);
                    if (isLoaded)
                        isLoaded = m_CtrlErrorManager.IsCorrectControlsList(this.Controls, this.errorProvider1);
                    if (isLoaded)
                        isLoaded = m_PaillettePropertiesData.Save();
                    if (isLoaded)
                        Changed_ValueEvent(this);
                    break;
                case OperationType.Closing:
                    isLoaded = (this.FormClosingEvent != null);
                    if (isLoaded)
                        FormClosingEvent(this);
                    break;
                case OperationType.Insert_Inclination:
                    isLoaded = (Insert_InclinationEvent != null);
                    if (isLoaded)
                        Insert_InclinationEvent(this);
                    break;
            }

            return isLoaded;
        }
        private int CalculateDepositTypeValue()
        {
            int depositTypeValue = 0;

            // Each sub-tab name is read after its last underscore as a DepositType name, and it is
            // counted when its image index is 1, the checked image. Tabs named x_Line and
            // x_Spiral, both checked, give 2 + 32 = 34. A name with no underscore is used whole, a
            // name ending in an underscore is skipped, and a name that is not an enum member makes
            // Enum.Parse throw.
            foreach (TabPage tabPage in this.tabDepositType.TabPages)
            {
                string depositName;
                depositName = tabPage.Name.Substring(tabPage.Name.LastIndexOf('_') + 1);
                if (!string.IsNullOrEmpty(depositName))
                {
                    bool isSelected = (tabPage.ImageIndex == 1);
                    if (isSelected)
                        depositTypeValue += Convert.ToInt32(Enum.Parse(typeof(DepositType), depositName));
                }
            }

            return depositTypeValue;
        }
        private void RefreshCurrentActiveControl()
        {
            Control activecontrol = this.ActiveControl;

            if (activecontrol != null)
            {
                // The cursor is converted to the active control's coordinates. The control counts
                // as under the mouse when 0 ≤ X ≤ Width and 0 ≤ Y ≤ Height, edges included.
                Point mousePosition = activecontrol.PointToClient(Cursor.Position);
                bool isMouseOverActiveControl = (mousePosition.X >= 0 && mousePosition.X <= activecontrol.Width);
                if (isMouseOverActiveControl)
                    isMouseOverActiveControl = (mousePosition.Y >= 0 && mousePosition.Y <= activecontrol.Height);

                // When the mouse is elsewhere, the grid refreshes its current cell. Any other
                // control loses focus to its parent, which raises its Leave event and so detaches
                // the change handler.
                if (!isMouseOverActiveControl)
                {
                    if (activecontrol is PailletteGrid)
                        ((PailletteGrid)activecontrol).RefreshCurrentCell();
                    else
                        activecontrol.Parent.Focus();
                }
            }


        }

        private void cboDepositType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the deposit type shows or hides the tabOther page and the inclination
            // button.
            ChangeControlsProperties();
        }
        private void btnInclination_Click(object sender, EventArgs e)
        {
            // The click only raises Insert_InclinationEvent; with no listener nothing happens.
            ExecuteNotifyEvent(OperationType.Insert_Inclination);
        }
    }
}
