/*
 * Backs up or restores configuration files and archive databases of two program setups, the M3 and
 * F3 branches, between their configuration folders and a folder the user picks. The constructor
 * chooses a UI culture and a resource offset from the registry before the controls are built. Load
 * and the mode handlers build two copies of each branch: a category-only tree, and a clone that
 * LoadSubNodes fills with files. LoadTreeView puts one pair into the TriStateTreeViewNET, and
 * Ctrl+F swaps which pair. m_trwBackup_AfterToggle mirrors each toggle into the hidden pair, and
 * cmdSave_Click reads the selection from the clones to copy files and then archive databases.
 */
#pragma warning disable 0169
#pragma warning disable 1591
#pragma warning disable 1634
#pragma warning disable 1635
#pragma warning disable 0219
#pragma warning disable 1573

using System;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;
using BackupTool.Bellario.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Drawing;
using System.Globalization;
using static Microsoft.VisualBasic.Constants;

namespace BackupTool
{
    /// <summary>
    /// Every method that can fail catches its own exceptions with ProjectData.SetProjectError and
    /// ClearProjectError. It shows a message box only when m_ReleaseVersion is false, and the
    /// constructor sets it to true. So a failing step ends silently, and callers go on with default
    /// results such as empty strings, null nodes or unchanged trees.
    /// </summary>
    [DesignerGenerated()]
    public class frmMain : System.Windows.Forms.Form
    {

        // Il form esegue il Dispose per pulire l'elenco dei componenti.
       [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // components is the container InitializeComponent passes to both ImageLists, so
            // disposing it releases them with the form. The null check covers a form whose
            // InitializeComponent never ran.
            if (disposing && components != null)
                components.Dispose();
            // The base Dispose runs whether or not disposing is true, so the controls are torn
            // down in both cases.
            base.Dispose(disposing);
        }
        // NOTA: la procedura che segue è richiesta da Progettazione Windows Form
        // Può essere modificata in Progettazione Windows Form.  
        // Non modificarla nell'editor del codice.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.cmdSave = new System.Windows.Forms.Button();
            this.StateImageList = new System.Windows.Forms.ImageList(components);
            this.pnlTreeView = new System.Windows.Forms.Panel();
            this.lblWaiting = new System.Windows.Forms.Label();
            this.IconsImageList = new System.Windows.Forms.ImageList(components);
            this.cmdExit = new System.Windows.Forms.Button();
            this.pnlOptions = new System.Windows.Forms.Panel();
            this.rbtRescue = new System.Windows.Forms.RadioButton();
            this.rbtBackup = new System.Windows.Forms.RadioButton();
            this.FolderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.lblPath = new System.Windows.Forms.Label();
            this.lblTitlePath = new System.Windows.Forms.Label();
            this.cmdSelectFolder = new System.Windows.Forms.Button();
            this.chkMillennium = new System.Windows.Forms.CheckBox();
            this.chkFocusCut = new System.Windows.Forms.CheckBox();
            this.pnlTreeView.SuspendLayout();
            this.pnlOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdSave
            // 
            resources.ApplyResources(this.cmdSave, "cmdSave");
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.UseVisualStyleBackColor = true;
            // 
            // StateImageList
            // 
            this.StateImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("StateImageList.ImageStream")));
            this.StateImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.StateImageList.Images.SetKeyName(0, "StateNone16.ico");
            this.StateImageList.Images.SetKeyName(1, "UnChecked.ico");
            this.StateImageList.Images.SetKeyName(2, "Checked.ico");
            this.StateImageList.Images.SetKeyName(3, "Indeterminate.ico");
            // 
            // pnlTreeView
            // 
            this.pnlTreeView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlTreeView.Controls.Add(this.lblWaiting);
            resources.ApplyResources(this.pnlTreeView, "pnlTreeView");
            this.pnlTreeView.Name = "pnlTreeView";
            // 
            // lblWaiting
            // 
            resources.ApplyResources(this.lblWaiting, "lblWaiting");
            this.lblWaiting.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblWaiting.Name = "lblWaiting";
            // 
            // IconsImageList
            // 
            this.IconsImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IconsImageList.ImageStream")));
            this.IconsImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.IconsImageList.Images.SetKeyName(0, "");
            this.IconsImageList.Images.SetKeyName(1, "");
            this.IconsImageList.Images.SetKeyName(2, "Database.ico");
            // 
            // cmdExit
            // 
            resources.ApplyResources(this.cmdExit, "cmdExit");
            this.cmdExit.Name = "cmdExit";
            this.cmdExit.UseVisualStyleBackColor = true;
            // 
            // pnlOptions
            // 
            this.pnlOptions.BackColor = System.Drawing.SystemColors.Control;
            this.pnlOptions.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlOptions.Controls.Add(this.rbtRescue);
            this.pnlOptions.Controls.Add(this.rbtBackup);
            resources.ApplyResources(this.pnlOptions, "pnlOptions");
            this.pnlOptions.Name = "pnlOptions";
            // 
            // rbtRescue
            // 
            resources.ApplyResources(this.rbtRescue, "rbtRescue");
            this.rbtRescue.Name = "rbtRescue";
            this.rbtRescue.TabStop = true;
            this.rbtRescue.UseVisualStyleBackColor = true;
            // 
            // rbtBackup
            // 
            resources.ApplyResources(this.rbtBackup, "rbtBackup");
            this.rbtBackup.Name = "rbtBackup";
            this.rbtBackup.TabStop = true;
            this.rbtBackup.UseVisualStyleBackColor = true;
            // 
            // lblPath
            // 
            resources.ApplyResources(this.lblPath, "lblPath");
            this.lblPath.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPath.Name = "lblPath";
            // 
            // lblTitlePath
            // 
            resources.ApplyResources(this.lblTitlePath, "lblTitlePath");
            this.lblTitlePath.Name = "lblTitlePath";
            // 
            // cmdSelectFolder
            // 
            resources.ApplyResources(this.cmdSelectFolder, "cmdSelectFolder");
            this.cmdSelectFolder.Name = "cmdSelectFolder";
            this.cmdSelectFolder.UseVisualStyleBackColor = true;
            // 
            // chkMillennium
            // 
            resources.ApplyResources(this.chkMillennium, "chkMillennium");
            this.chkMillennium.Name = "chkMillennium";
            this.chkMillennium.UseVisualStyleBackColor = true;
            // 
            // chkFocusCut
            // 
            resources.ApplyResources(this.chkFocusCut, "chkFocusCut");
            this.chkFocusCut.Name = "chkFocusCut";
            this.chkFocusCut.UseVisualStyleBackColor = true;
            // 
            // frmMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkFocusCut);
            this.Controls.Add(this.chkMillennium);
            this.Controls.Add(this.cmdSelectFolder);
            this.Controls.Add(this.lblTitlePath);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.pnlOptions);
            this.Controls.Add(this.cmdExit);
            this.Controls.Add(this.pnlTreeView);
            this.Controls.Add(this.cmdSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMain";
            this.pnlTreeView.ResumeLayout(false);
            this.pnlTreeView.PerformLayout();
            this.pnlOptions.ResumeLayout(false);
            this.pnlOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Each designer control lives in a private backing field that only its property below
        /// reads or writes. Because InitializeComponent assigns through those properties, their
        /// setters are where event handlers get attached.
        /// </summary>
        [AccessedThroughProperty("cmdSave")]
        private Button _cmdSave;
        [AccessedThroughProperty("StateImageList")]
        private ImageList _StateImageList;
        [AccessedThroughProperty("pnlTreeView")]
        private Panel _pnlTreeView;
        [AccessedThroughProperty("IconsImageList")]
        private ImageList _IconsImageList;
        [AccessedThroughProperty("cmdExit")]
        private Button _cmdExit;
        [AccessedThroughProperty("pnlOptions")]
        private Panel _pnlOptions;
        [AccessedThroughProperty("rbtRescue")]
        private RadioButton _rbtRescue;
        [AccessedThroughProperty("rbtBackup")]
        private RadioButton _rbtBackup;
        [AccessedThroughProperty("FolderBrowserDialog1")]
        private FolderBrowserDialog _FolderBrowserDialog1;
        [AccessedThroughProperty("lblPath")]
        private Label _lblPath;
        [AccessedThroughProperty("lblTitlePath")]
        private Label _lblTitlePath;
        [AccessedThroughProperty("cmdSelectFolder")]
        private Button _cmdSelectFolder;
        [AccessedThroughProperty("lblWaiting")]
        private Label _lblWaiting;
        [AccessedThroughProperty("chkMillennium")]
        private CheckBox _chkMillennium;
        [AccessedThroughProperty("chkFocusCut")]
        private CheckBox _chkFocusCut;

        /// <summary>
        /// Wraps _cmdSave; the assignment in InitializeComponent goes through this setter, and that
        /// is what connects cmdSave_Click to the button's Click event.
        /// </summary>
        internal virtual Button cmdSave
        {
            get
            {
                return _cmdSave;
            }

            // MethodImplOptions.Synchronized makes the setter lock the form instance, so two
            // assignments cannot interleave their detach and attach steps.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The old button loses the handler before the field changes, and the new one gains
                // it afterwards. Replacing the control therefore never leaves cmdSave_Click
                // subscribed twice, and assigning null only detaches.
                EventHandler handler = cmdSave_Click;
                if (_cmdSave != null)
                {
                    _cmdSave.Click -= handler;
                }

                _cmdSave = value;
                if (_cmdSave != null)
                {
                    _cmdSave.Click += handler;
                }
            }
        }

        /// <summary>
        /// Plain store with no event wiring, like the other properties whose controls raise no
        /// events the form handles.
        /// </summary>
        internal virtual ImageList StateImageList
        {
            get
            {
                return _StateImageList;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _StateImageList = value;
            }
        }

        /// <summary>
        /// Holds lblWaiting from the designer and, once InitTreeView has run, the docked
        /// m_trwBackup, which fills the panel.
        /// </summary>
        internal virtual Panel pnlTreeView
        {
            get
            {
                return _pnlTreeView;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _pnlTreeView = value;
            }
        }

        /// <summary>
        /// Supplies the node images; the IMG_ constants are indexes into this list, and both
        /// InitTreeView and m_trwBackup_AfterToggle give it to their tree views.
        /// </summary>
        internal virtual ImageList IconsImageList
        {
            get
            {
                return _IconsImageList;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _IconsImageList = value;
            }
        }

        internal virtual Button cmdExit
        {
            get
            {
                return _cmdExit;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same detach-then-attach pattern, wiring cmdExit_Click to the exit button.
                EventHandler handler = cmdExit_Click;
                if (_cmdExit != null)
                {
                    _cmdExit.Click -= handler;
                }

                _cmdExit = value;
                if (_cmdExit != null)
                {
                    _cmdExit.Click += handler;
                }
            }
        }

        internal virtual Panel pnlOptions
        {
            get
            {
                return _pnlOptions;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _pnlOptions = value;
            }
        }

        internal virtual RadioButton rbtRescue
        {
            get
            {
                return _rbtRescue;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Each radio button has its own CheckedChanged handler. Switching mode unchecks
                // one button and checks the other, so both handlers fire, and each acts only when
                // its own button became checked.
                EventHandler handler = rbtRescue_CheckedChanged;
                if (_rbtRescue != null)
                {
                    _rbtRescue.CheckedChanged -= handler;
                }

                _rbtRescue = value;
                if (_rbtRescue != null)
                {
                    _rbtRescue.CheckedChanged += handler;
                }
            }
        }

        internal virtual RadioButton rbtBackup
        {
            get
            {
                return _rbtBackup;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = rbtBackup_CheckedChanged;
                if (_rbtBackup != null)
                {
                    _rbtBackup.CheckedChanged -= handler;
                }

                _rbtBackup = value;
                if (_rbtBackup != null)
                {
                    _rbtBackup.CheckedChanged += handler;
                }
            }
        }

        /// <summary>
        /// The single dialog instance that GetFolderPath reconfigures and shows every time the user
        /// picks a folder.
        /// </summary>
        internal virtual FolderBrowserDialog FolderBrowserDialog1
        {
            get
            {
                return _FolderBrowserDialog1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _FolderBrowserDialog1 = value;
            }
        }

        internal virtual Label lblPath
        {
            get
            {
                return _lblPath;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Resize on the label drives lblPath_Resize, which moves cmdSelectFolder whenever
                // the label's size changes.
                EventHandler handler = lblPath_Resize;
                if (_lblPath != null)
                {
                    _lblPath.Resize -= handler;
                }

                _lblPath = value;
                if (_lblPath != null)
                {
                    _lblPath.Resize += handler;
                }
            }
        }

        internal virtual Label lblTitlePath
        {
            get
            {
                return _lblTitlePath;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblTitlePath = value;
            }
        }

        internal virtual Button cmdSelectFolder
        {
            get
            {
                return _cmdSelectFolder;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = cmdSelectFolder_Click;
                if (_cmdSelectFolder != null)
                {
                    _cmdSelectFolder.Click -= handler;
                }

                _cmdSelectFolder = value;
                if (_cmdSelectFolder != null)
                {
                    _cmdSelectFolder.Click += handler;
                }
            }
        }

        /// <summary>
        /// Shown over the tree by cmdSave_Click while files are copied, and hidden again in that
        /// method's finally block.
        /// </summary>
        internal virtual Label lblWaiting
        {
            get
            {
                return _lblWaiting;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblWaiting = value;
            }
        }

        internal virtual CheckBox chkMillennium
        {
            get
            {
                return _chkMillennium;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The handler attached here is the one frmMain_Load detaches and reattaches around
                // its initial setup.
                EventHandler handler = chkMillennium_CheckedChanged;
                if (_chkMillennium != null)
                {
                    _chkMillennium.CheckedChanged -= handler;
                }

                _chkMillennium = value;
                if (_chkMillennium != null)
                {
                    _chkMillennium.CheckedChanged += handler;
                }
            }
        }

        internal virtual CheckBox chkFocusCut
        {
            get
            {
                return _chkFocusCut;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same wiring as chkMillennium, so ticking or clearing this box reloads the tree
                // through chkFocusCut_CheckedChanged.
                EventHandler handler = chkFocusCut_CheckedChanged;
                if (_chkFocusCut != null)
                {
                    _chkFocusCut.CheckedChanged -= handler;
                }

                _chkFocusCut = value;
                if (_chkFocusCut != null)
                {
                    _chkFocusCut.CheckedChanged += handler;
                }
            }
        }

        // Dichiarazione necessaria per la progettazione Windows Form.
        // Può essere modificata con la progettazione Windows Form. 
        // Non modificare con l'editor di codice.
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Last segment of the configuration folders returned by GetM3ConfigurationPath() and
        /// GetF3ConfigurationPath().
        /// </summary>
        private const string CONFIG_FOLDER = "Config";
        /// <summary>
        /// Subfolder of the chosen folder that holds the M3 copies. SaveNode, GetSourcePath and
        /// both archive methods build paths from it, so backup and restore agree on the layout.
        /// </summary>
        private const string M3_FOLDER = "Millennium";

        /// <summary>
        /// Subfolders of the M3 configuration folder that LoadFolderNodes scans recursively in
        /// backup mode; in restore mode the same names are looked up under
        /// m_SelectedPath\M3_FOLDER.
        /// </summary>
        private const string M3_AUTOFONT_FOLDER = "Autofonts";
        private const string M3_AUTOLASERLETTERING_FOLDER = "AutoLaserLettering";
        /// <summary>
        /// Folder inside the M3 backup folder that receives the numbered archive copies and
        /// Archive.txt.
        /// </summary>
        private const string M3_ARCHIVE_FOLDER = "Archive";

        /// <summary>
        /// Counterpart of M3_FOLDER for the F3 branch's copies.
        /// </summary>
        private const string F3_FOLDER = "Focus2000";

        /// <summary>
        /// Image indexes into IconsImageList; index 2 carries the key Database.ico and is used for
        /// .mdb files and archive database nodes.
        /// </summary>
        private const int IMG_FOLDER = 0;
        private const int IMG_FILE = 1;
        private const int IMG_DATABASE = 2;

        /// <summary>
        /// Root node name. Each category name appends "|" and a segment to its root's name, and
        /// file nodes append "|" plus a full path. m_trwBackup_AfterToggle relies on this to reach
        /// an ancestor by cutting at the last "|".
        /// </summary>
        private const string NODE_NAME_M3 = "MILLENNIUM III";
        /// <summary>
        /// Category node names under the M3 root. They serve as lookup keys for Nodes.Find and
        /// Nodes[name] in both copies of the branch, so the two copies must use the same constants.
        /// </summary>
        private const string NODE_NAME_M3_NEEDLES = NODE_NAME_M3 + @"|NEEDLES";
        private const string NODE_NAME_M3_TEXT = NODE_NAME_M3 + @"|TEXT";
        private const string NODE_NAME_M3_CONFIG = NODE_NAME_M3 + @"|CONFIG";
        private const string NODE_NAME_M3_AUTOPUNCH = NODE_NAME_M3 + @"|AUTOPUNCH";
        private const string NODE_NAME_M3_AUTOFONT = NODE_NAME_M3 + @"|AUTOFONT";
        private const string NODE_NAME_M3_AUTOLASERLETTERING = NODE_NAME_M3 + @"|AUTOLASERLETTERING";
        private const string NODE_NAME_M3_SEQUIN = NODE_NAME_M3 + @"|SEQUIN";
        private const string NODE_NAME_M3_PRINT = NODE_NAME_M3 + @"|PRINT";
        private const string NODE_NAME_M3_ARCHIVE = NODE_NAME_M3 + @"|ARCHIVE";

        /// <summary>
        /// F3 root and its category names, built on the same "|" scheme as the M3 names.
        /// </summary>
        private const string NODE_NAME_F3 = "FOCUSCUT III";
        private const string NODE_NAME_F3_APPLICATION = NODE_NAME_F3 + @"|APPLICATION";
        private const string NODE_NAME_F3_POWERTABLES = NODE_NAME_F3 + @"|POWERTABLES";
        private const string NODE_NAME_F3_PROPERTIES = NODE_NAME_F3 + @"|PROPERTIES";
        private const string NODE_NAME_F3_PRINT = NODE_NAME_F3 + @"|PRINT";
        private const string NODE_NAME_F3_DEVICES = NODE_NAME_F3 + @"|DEVICES";
        private const string NODE_NAME_F3_THREADS = NODE_NAME_F3 + @"|THREADS";
        private const string NODE_NAME_F3_PLOTTER = NODE_NAME_F3 + @"|PLOTTER";
        private const string NODE_NAME_F3_GALVALASER = NODE_NAME_F3 + @"|GALVALASER";
        private const string NODE_NAME_F3_GALVAPLOTTER = NODE_NAME_F3 + @"|GALVAPLOTTER";
        private const string NODE_NAME_F3_GALVACORRECTION = NODE_NAME_F3 + @"|GALVACORRECTION";
        private const string NODE_NAME_F3_GP1 = NODE_NAME_F3 + @"|GP1";
        private const string NODE_NAME_F3_GP1CORRECTION = NODE_NAME_F3 + @"|GP1CORRECTION";
        private const string NODE_NAME_F3_LASERBRIDGE = NODE_NAME_F3 + @"|LASERBRIDGE";
        private const string NODE_NAME_F3_BRIDGECORRECTION = NODE_NAME_F3 + @"|BRIDGECORRECTION";
        private const string NODE_NAME_F3_ELASER = NODE_NAME_F3 + @"|ELASER";
        private const string NODE_NAME_F3_STONEMACHINE = NODE_NAME_F3 + @"|STONEMACHINE";

        /// <summary>
        /// Folder picked by the user: the backup target in backup mode and the source of the copies
        /// in restore mode. Empty means none is chosen. Both mode handlers reset it, and
        /// cmdSave_Click refuses to run unless it names an existing folder.
        /// </summary>
        private string m_SelectedPath;
        /// <summary>
        /// Message of the latest failed copy. cmdSave_Click clears it before copying and afterwards
        /// shows either it or the success text. Each failure overwrites the previous message, so
        /// only the last one is reported.
        /// </summary>
        private string m_SaveError;

        /// <summary>
        /// Backing field of the tree control that InitTreeView creates at run time and adds to
        /// pnlTreeView.
        /// </summary>
        [AccessedThroughProperty("m_trwBackup")]
        private TriStateTreeViewNET _m_trwBackup;

        private TriStateTreeViewNET m_trwBackup
        {
            get
            {
                return _m_trwBackup;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same detach-then-attach pattern as the designer controls, wiring the tree's
                // AfterToggle event to m_trwBackup_AfterToggle.
                TriStateTreeViewNET.AfterToggleEventHandler handler = m_trwBackup_AfterToggle;
                if (_m_trwBackup != null)
                {
                    _m_trwBackup.AfterToggle -= handler;
                }

                _m_trwBackup = value;
                if (_m_trwBackup != null)
                {
                    _m_trwBackup.AfterToggle += handler;
                }
            }
        }

        /// <summary>
        /// Two copies per branch. m_M3TreeViewNode and m_F3TreeViewNode hold category nodes plus
        /// the archive databases, while m_M3Node and m_F3Node are clones that LoadSubNodes fills
        /// with file and folder nodes. One pair at a time sits in m_trwBackup, but the selection
        /// used for copying is read from m_M3Node and m_F3Node.
        /// </summary>
        private TriStateTreeNode m_M3Node, m_F3Node, m_M3TreeViewNode, m_F3TreeViewNode;
        /// <summary>
        /// Set to true in the constructor and not changed in this form, so the catch blocks'
        /// message boxes stay hidden.
        /// </summary>
        private bool m_ReleaseVersion;
        /// <summary>
        /// Offset added to every resource index: 100 English, 200 Italian, 300 French, 400 Spanish,
        /// 500 Portuguese.
        /// </summary>
        private int m_BaseLanguage;
        /// <summary>
        /// False shows the category-only pair and true the file-bearing pair; frmMain_KeyDown flips
        /// it on Ctrl+F.
        /// </summary>
        private bool m_IsFullVersion;

        /// <summary>
        /// The language and culture are settled before InitializeComponent because ApplyResources
        /// reads the current thread's UI culture when it loads control texts and layout.
        /// </summary>
        public frmMain()
        {
            // Load is attached here so that tree setup waits until every control exists.
            KeyDown += new System.Windows.Forms.KeyEventHandler(frmMain_KeyDown);
            Load += new EventHandler(frmMain_Load);
            m_ReleaseVersion = true;
            m_IsFullVersion = false;

            string cultureName = "";
            string RegValue;
            string strTemp;

            // The per-user value wins. The machine-wide key is read only when the user key yields
            // an empty string, which is also what GetRegistryLanguage returns when the key or
            // value is missing.
            RegistryKey rkey = Registry.CurrentUser;
            RegValue = GetRegistryLanguage(rkey);
            if (Operators.CompareString(RegValue, "", false) == 0)
            {
                rkey = Registry.LocalMachine;
                RegValue = GetRegistryLanguage(rkey);
            }

            // Matching uses the upper-cased value, so "italian" and "Italian" both select it-IT;
            // any other or missing value falls back to en-US with offset 100. For example
            // "Spanish" gives es-ES and offset 400, so GetResourceString(24) later reads key
            // "_424".
            strTemp = RegValue.ToUpper();
            if (Operators.CompareString(strTemp, "ITALIAN", false) == 0)
            {
                cultureName = "it-IT";
                m_BaseLanguage = 200;
            }
            else if (Operators.CompareString(strTemp, "FRENCH", false) == 0)
            {
                cultureName = "fr-FR";
                m_BaseLanguage = 300;
            }
            else if (Operators.CompareString(strTemp, "SPANISH", false) == 0)
            {
                cultureName = "es-ES";
                m_BaseLanguage = 400;
            }
            else if (Operators.CompareString(strTemp, "PORTUGUESE", false) == 0)
            {
                cultureName = "pt-PT";
                m_BaseLanguage = 500;
            }
            else
            {
                cultureName = "en-US";
                m_BaseLanguage = 100;
            }

            SetUICulture(cultureName);
            InitializeComponent();
        }

        /// <summary>
        /// InitTreeView must run first so that m_trwBackup exists before CreateTreeViewMainNodes
        /// clears it and builds the roots.
        /// </summary>
        private void frmMain_Load(object sender, System.EventArgs e)
        {
            InitTreeView();
            CreateTreeViewMainNodes();
            // The CheckedChanged handlers are detached while both boxes are ticked, so the two
            // assignments do not each call LoadTreeView. Setting rbtBackup.Checked, when it
            // changes the value, raises rbtBackup_CheckedChanged, which rebuilds the nodes and
            // loads the tree once.
            chkMillennium.CheckedChanged -= new EventHandler(chkMillennium_CheckedChanged);
            chkFocusCut.CheckedChanged -= new EventHandler(chkFocusCut_CheckedChanged);
            chkMillennium.Checked = true;
            chkFocusCut.Checked = true;
            rbtBackup.Checked = true;
            // Initial selection: each root in the tree that has children starts fully checked, and
            // a root without children starts unchecked.
            foreach (TriStateTreeNode item in m_trwBackup.Nodes)
            {
                if (item.Nodes.Count > 0)
                {
                    m_trwBackup.SetTreeNodeState(item, CheckState.Checked);
                }
                else
                {
                    m_trwBackup.SetTreeNodeState(item, CheckState.Unchecked);
                }
            }

            // Reattached only after the initial states are set, so from now on each click on a
            // branch box reloads the tree.
            chkMillennium.CheckedChanged += new EventHandler(chkMillennium_CheckedChanged);
            chkFocusCut.CheckedChanged += new EventHandler(chkFocusCut_CheckedChanged);
        }

        /// <summary>
        /// Creates the tree at run time and docks it to fill pnlTreeView. It shares IconsImageList
        /// so that the IMG_ indexes used when adding nodes resolve to the intended images.
        /// </summary>
        private void InitTreeView()
        {
            try
            {
                m_trwBackup = new TriStateTreeViewNET();
                m_trwBackup.ImageList = IconsImageList;
                pnlTreeView.Controls.Add(m_trwBackup);
                m_trwBackup.Left = 0;
                m_trwBackup.Top = 0;
                m_trwBackup.Dock = DockStyle.Fill;
                m_trwBackup.AfterToggle += new TriStateTreeViewNET.AfterToggleEventHandler(m_trwBackup_AfterToggle);
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "InitTreeView");
                }

                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Rebuilds both branches from scratch. It removes any roots from m_trwBackup, creates the
        /// category-only roots with localized texts and constant names, then clones them to get the
        /// pair LoadSubNodes will fill. Every call replaces all four root fields, so earlier check
        /// states are discarded.
        /// </summary>
        private void CreateTreeViewMainNodes()
        {
            string nodeText, nodeName;
            TreeNode item;
            try
            {
                if ((!Information.IsNothing(m_trwBackup)) && m_trwBackup.Nodes.Count > 0)
                {
                    // The roots are first copied into an ArrayList, because removing from Nodes
                    // while enumerating it directly would invalidate the enumerator.
                    foreach (TreeNode currentItem in new System.Collections.ArrayList(m_trwBackup.Nodes))
                    {
                        m_trwBackup.Nodes.Remove(currentItem);
                    }
                }

                nodeName = NODE_NAME_M3;
                nodeText = NODE_NAME_M3;
                m_M3TreeViewNode = new TriStateTreeNode(nodeText, nodeName, true);
                // A yellow background sets the two root nodes apart from their categories.
                m_M3TreeViewNode.BackColor = Color.Yellow;
                nodeText = GetResourceString(0);
                nodeName = NODE_NAME_M3_NEEDLES;
                // The order of the AddSubNode calls is the display order. ARCHIVE is added last,
                // although its text is resource 5.
                m_M3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                nodeText = GetResourceString(1);
                nodeName = NODE_NAME_M3_TEXT;
                m_M3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                nodeText = GetResourceString(2);
                nodeName = NODE_NAME_M3_CONFIG;
                m_M3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                nodeText = GetResourceString(3);
                nodeName = NODE_NAME_M3_AUTOPUNCH;
                m_M3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                nodeText = GetResourceString(4);
                nodeName = NODE_NAME_M3_AUTOFONT;
                m_M3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                nodeText = GetResourceString(6);
                nodeName = NODE_NAME_M3_AUTOLASERLETTERING;
                m_M3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                nodeText = GetResourceString(7);
                nodeName = NODE_NAME_M3_SEQUIN;
                m_M3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                nodeText = GetResourceString(8);
                nodeName = NODE_NAME_M3_PRINT;
                m_M3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                nodeText = GetResourceString(5);
                nodeName = NODE_NAME_M3_ARCHIVE;
                m_M3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                nodeName = NODE_NAME_F3;
                nodeText = NODE_NAME_F3;
                m_F3TreeViewNode = new TriStateTreeNode(nodeText, nodeName, true);
                m_F3TreeViewNode.BackColor = Color.Yellow;
                nodeText = GetResourceString(9);
                nodeName = NODE_NAME_F3_APPLICATION;
                m_F3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                nodeText = GetResourceString(10);
                nodeName = NODE_NAME_F3_POWERTABLES;
                m_F3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                nodeText = GetResourceString(11);
                nodeName = NODE_NAME_F3_PROPERTIES;
                m_F3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                nodeText = GetResourceString(12);
                nodeName = NODE_NAME_F3_PRINT;
                m_F3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                nodeText = GetResourceString(13);
                nodeName = NODE_NAME_F3_DEVICES;
                m_F3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                nodeText = GetResourceString(14);
                nodeName = NODE_NAME_F3_THREADS;
                m_F3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                nodeText = GetResourceString(15);
                nodeName = NODE_NAME_F3_PLOTTER;
                m_F3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                nodeText = GetResourceString(16);
                nodeName = NODE_NAME_F3_GALVALASER;
                m_F3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                nodeText = GetResourceString(17);
                nodeName = NODE_NAME_F3_GALVAPLOTTER;
                m_F3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                // Each correction category reuses its base category's text plus resource 18.
                // GALVACORRECTION, for instance, shows resource 16, "-", resource 17, a space and
                // resource 18.
                nodeText = GetResourceString(16) + "-" + GetResourceString(17) + " " + GetResourceString(18);
                nodeName = NODE_NAME_F3_GALVACORRECTION;
                m_F3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                nodeText = GetResourceString(19);
                nodeName = NODE_NAME_F3_GP1;
                m_F3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                nodeText = GetResourceString(19) + " " + GetResourceString(18);
                nodeName = NODE_NAME_F3_GP1CORRECTION;
                m_F3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                nodeText = GetResourceString(29);
                nodeName = NODE_NAME_F3_LASERBRIDGE;
                m_F3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                nodeText = GetResourceString(29) + " " + GetResourceString(18);
                nodeName = NODE_NAME_F3_BRIDGECORRECTION;
                m_F3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                nodeText = GetResourceString(30);
                nodeName = NODE_NAME_F3_ELASER;
                m_F3TreeViewNode.AddSubNode(nodeText, nodeName, IMG_FOLDER);
                // The clones are taken only after all categories exist. m_M3Node and m_F3Node thus
                // start with the same category names that GetChildNode looks up in LoadSubNodes.
                m_M3Node = (TriStateTreeNode)m_M3TreeViewNode.Clone();
                m_F3Node = (TriStateTreeNode)m_F3TreeViewNode.Clone();
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "CreateTreeViewMainNodes");
                }

                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Mirrors a toggle in the visible tree onto the hidden copy of the same branch. This keeps
        /// the nodes in m_M3Node and m_F3Node, which SaveNode and the archive methods read, in step
        /// with what the user clicked. nodeName is the Name of the toggled node, and an empty name
        /// does nothing.
        /// </summary>
        private void m_trwBackup_AfterToggle(string nodeName)
        {
            int pos = 0;
            try
            {
                TreeNode[] arrNodes;
                bool isOk;
                TriStateTreeNode currTreeViewNode, currNode, destNode, fakeNode;
                CheckState currState;

                if (string.IsNullOrEmpty(nodeName))
                {
                    return;
                }

                string nodeToFind;
                nodeToFind = nodeName;

                // The hidden pair is the one LoadTreeView left out of m_trwBackup: the
                // category-only roots in full mode, the file-bearing clones otherwise.
                if (m_IsFullVersion)
                {
                    destNode = m_M3TreeViewNode;
                    fakeNode = m_F3TreeViewNode;
                }
                else
                {
                    destNode = m_M3Node;
                    fakeNode = m_F3Node;
                }

                // The hidden roots go into a temporary TriStateTreeViewNET so that its Find and
                // state methods can be used on them. Only branches whose box is ticked are added,
                // matching what LoadTreeView shows.
                TriStateTreeViewNET treeView = new TriStateTreeViewNET();
                treeView.ImageList = IconsImageList;
                if (chkMillennium.Checked)
                    treeView.Nodes.Insert(0, destNode);
                if (chkFocusCut.Checked)
                    treeView.Nodes.Add(fakeNode);
                currNode = null;
                currTreeViewNode = null;
                isOk = false;
                // Climbs from the toggled name to the nearest ancestor present in the hidden tree,
                // cutting at the last "|" each round until a match or until no "|" remains.
                // Example in full mode: a file node named NODE_NAME_M3_NEEDLES + "|" + its path
                // has no twin in the category-only tree, so the loop retries with
                // NODE_NAME_M3_NEEDLES and matches it.
                do
                {
                    arrNodes = treeView.Nodes.Find(nodeToFind, true);
                    isOk = arrNodes.Length > 0;
                    if (isOk)
                    {
                        currNode = (TriStateTreeNode)arrNodes[0];
                    }
                    else
                    {
                        pos = nodeToFind.LastIndexOf(@"|");
                        if (pos != -1)
                        {
                            nodeToFind = nodeToFind.Substring(0, pos);
                        }
                    }
                } while (!(isOk | (pos == -1)));
                if (isOk)
                {
                    // The possibly shortened name is looked up again in the visible tree. When the
                    // toggled node has no hidden twin, the state copied is therefore that of its
                    // ancestor.
                    arrNodes = m_trwBackup.Nodes.Find(nodeToFind, true);
                    isOk = arrNodes.Length > 0;
                    if (isOk)
                    {
                        currTreeViewNode = (TriStateTreeNode)arrNodes[0];
                    }
                }

                if (isOk)
                {
                    // A hidden node without children is never set to Indeterminate here. When the
                    // visible match is Indeterminate, as a category is with only some files
                    // checked, the state becomes Checked, so a partly selected category selects
                    // the whole hidden category.
                    currState = m_trwBackup.GetTreeNodeState(currTreeViewNode);
                    if (((currNode.Nodes.Count == 0) & (currState == CheckState.Indeterminate)))
                    {
                        currState = CheckState.Checked;
                    }

                    CheckState nodeState;
                    nodeState = treeView.GetTreeNodeState(currNode);
                    // Only a differing state is written, by calling SetTreeNodeState and then
                    // ToggleTreeNodeState on the hidden node.
                    if (nodeState != currState)
                    {
                        treeView.SetTreeNodeState(currNode, currState);
                        treeView.ToggleTreeNodeState(currNode);
                    }
                }

                // Removing the roots frees them from the temporary tree, so LoadTreeView can later
                // add them to m_trwBackup again.
                if (chkMillennium.Checked)
                    treeView.Nodes.Remove(destNode);
                if (chkFocusCut.Checked)
                    treeView.Nodes.Remove(fakeNode);
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "m_trwBackup_AfterToggle");
                }

                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Puts the pair chosen by m_IsFullVersion into m_trwBackup after removing the other pair.
        /// Each root is added or removed according to its branch box, and the M3 root is inserted
        /// at index 0 so it stays above F3. Afterwards file nodes and checkbox visibility are
        /// refreshed for both branches, shown or not.
        /// </summary>
        private void LoadTreeView()
        {
            try
            {
                TriStateTreeNode viewNode, tempNode;

                // Full mode shows the file-bearing clones, so the category-only roots must leave
                // the tree first; normal mode does the reverse.
                if (m_IsFullVersion)
                {
                    if (m_trwBackup.Nodes.Contains(m_M3TreeViewNode))
                    {
                        m_trwBackup.Nodes.Remove(m_M3TreeViewNode);
                    }

                    if (m_trwBackup.Nodes.Contains(m_F3TreeViewNode))
                    {
                        m_trwBackup.Nodes.Remove(m_F3TreeViewNode);
                    }

                    viewNode = m_M3Node;
                    tempNode = m_F3Node;
                }
                else
                {
                    if (m_trwBackup.Nodes.Contains(m_M3Node))
                    {
                        m_trwBackup.Nodes.Remove(m_M3Node);
                    }

                    if (m_trwBackup.Nodes.Contains(m_F3Node))
                    {
                        m_trwBackup.Nodes.Remove(m_F3Node);
                    }

                    viewNode = m_M3TreeViewNode;
                    tempNode = m_F3TreeViewNode;
                }

                if (chkMillennium.Checked)
                {
                    if (!m_trwBackup.Nodes.Contains(viewNode))
                    {
                        m_trwBackup.Nodes.Insert(0, viewNode);
                    }
                }
                else
                {
                    if (m_trwBackup.Nodes.Contains(viewNode))
                    {
                        m_trwBackup.Nodes.Remove(viewNode);
                    }
                }

                if (chkFocusCut.Checked)
                {
                    if (!m_trwBackup.Nodes.Contains(tempNode))
                    {
                        m_trwBackup.Nodes.Add(tempNode);
                    }
                }
                else
                {
                    if (m_trwBackup.Nodes.Contains(tempNode))
                    {
                        m_trwBackup.Nodes.Remove(tempNode);
                    }
                }

                // LoadSubNodes has to run first, because LoadSubTreeViewNodes decides each
                // category's checkbox from the children its twin received in m_M3Node or m_F3Node.
                LoadSubNodes();
                LoadSubTreeViewNodes();
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "LoadTreeView");
                }

                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Sets checkboxes on the category-only roots. A category shows one only if its twin in the
        /// file-bearing clone has children, and a root shows one if any of its categories does, so
        /// empty categories cannot be selected.
        /// </summary>
        private void LoadSubTreeViewNodes()
        {
            bool isOk;
            TriStateTreeNode rootNode, mainNode, parentNode, rootFakeNode;
            try
            {
                isOk = false;
                foreach (TriStateTreeNode currentNode in m_M3TreeViewNode.Nodes)
                {
                    mainNode = currentNode;
                    // The archive category is handled differently: it receives the database nodes
                    // for the current mode in the category-only tree too, so archives can be
                    // chosen one by one in either view. Their names match those in m_M3Node, so
                    // m_trwBackup_AfterToggle finds their twins directly.
                    if (Strings.StrComp(mainNode.Name, NODE_NAME_M3_ARCHIVE, CompareMethod.Text) == 0)
                    {
                        if (rbtBackup.Checked)
                        {
                            LoadArchiveNodesToBackup(ref mainNode);
                        }
                        else
                        {
                            LoadArchiveNodesToRestore(ref mainNode);
                        }
                    }

                    // Nodes[name] yields null when the clone lacks the category, and the checkbox
                    // then stays hidden.
                    parentNode = (TriStateTreeNode)m_M3Node.Nodes[mainNode.Name];
                    mainNode.ShowCheckBox = ((!Information.IsNothing(parentNode)) && parentNode.Nodes.Count > 0);
                    isOk = isOk | mainNode.ShowCheckBox;
                }

                m_M3TreeViewNode.ShowCheckBox = isOk;
                isOk = false;
                foreach (TriStateTreeNode currentNode in m_F3TreeViewNode.Nodes)
                {
                    rootFakeNode = currentNode;
                    parentNode = (TriStateTreeNode)m_F3Node.Nodes[rootFakeNode.Name];
                    rootFakeNode.ShowCheckBox = ((!Information.IsNothing(parentNode)) && parentNode.Nodes.Count > 0);
                    isOk = isOk | rootFakeNode.ShowCheckBox;
                }

                m_F3TreeViewNode.ShowCheckBox = isOk;
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "LoadSubTreeViewNodes");
                }

                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Fills the file-bearing clones. For each category a folder is resolved: in backup mode
        /// from the configuration folder or a registry value, in restore mode from the matching
        /// subfolder of m_SelectedPath. Nodes are then added for files matching the filters.
        /// Several categories are fed from more than one registry value; their file nodes
        /// accumulate, and LoadFileNodes skips duplicates.
        /// </summary>
        private void LoadSubNodes()
        {
            string FilePath, FileName;
            string[] FilesFilter;
            string CurrentPath;
            bool isOk;
            TriStateTreeNode mainNode, archiveNode, currResNode;

            try
            {
                {
                    /* Millennium III */

                    /* Nodo NEEDLES */
                    CurrentPath = GetM3ConfigurationPath(keyValue: "ApplicationDataPath");
                    // GetSourcePath strips any trailing file name. In restore mode it maps the
                    // folder to m_SelectedPath\M3_FOLDER\ plus the folder's last name.
                    FilePath = GetSourcePath(CurrentPath, M3_FOLDER);
                    mainNode = GetChildNode(ref m_M3Node, NODE_NAME_M3_NEEDLES);
                    FilesFilter = new string[] { "*.ndl" };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    /* Nodo TEXT */
                    CurrentPath = GetM3ConfigurationPath(keyValue: "ApplicationDataPath");
                    FilePath = GetSourcePath(CurrentPath, M3_FOLDER);
                    mainNode = GetChildNode(ref m_M3Node, NODE_NAME_M3_TEXT);
                    FilesFilter = new string[] { "*.aup" };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    /* Nodo CONFIG */
                    CurrentPath = GetM3ConfigurationPath();
                    // With IsBaseFolder these databases are read straight from
                    // m_SelectedPath\M3_FOLDER on restore. That is where SaveNode places files
                    // lying directly in the configuration folder.
                    FilePath = GetSourcePath(CurrentPath, M3_FOLDER, IsBaseFolder: true);
                    mainNode = GetChildNode(ref m_M3Node, NODE_NAME_M3_CONFIG);
                    FilesFilter = new string[] { "Aes_DatiConfigurazione.mdb", "Aes_Devices.mdb", "Filati.mdb" };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    /* Nodo AUTOPUNCH */
                    CurrentPath = GetM3ConfigurationPath(keyValue: "ApplicationDataPath");
                    FilePath = GetSourcePath(CurrentPath, M3_FOLDER);
                    mainNode = GetChildNode(ref m_M3Node, NODE_NAME_M3_AUTOPUNCH);
                    FilesFilter = new string[] { "Aes.dap" };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    /* Nodo AUTOFONT */
                    if (rbtBackup.Checked)
                    {
                        // The font folders are scanned recursively. In backup mode they sit under
                        // the configuration folder, in restore mode under
                        // m_SelectedPath\M3_FOLDER. With no folder chosen, GetSelectedSourcePath
                        // returns "" and nothing is loaded.
                        FilePath = GetM3ConfigurationPath() + @"\" + M3_AUTOFONT_FOLDER;
                    }
                    else
                    {
                        FilePath = GetSelectedSourcePath(M3_FOLDER + @"\" + M3_AUTOFONT_FOLDER);
                    }

                    mainNode = GetChildNode(ref m_M3Node, NODE_NAME_M3_AUTOFONT);
                    FilesFilter = new string[] { "*.daf", "*.xml", "*.ttf" };
                    LoadFolderNodes(ref mainNode, FilePath, FilesFilter);

                    /* Nodo AUTOLASERLETTERING */
                    if (rbtBackup.Checked)
                    {
                        FilePath = GetM3ConfigurationPath() + @"\" + M3_AUTOLASERLETTERING_FOLDER;
                    }
                    else
                    {
                        FilePath = GetSelectedSourcePath(M3_FOLDER + @"\" + M3_AUTOLASERLETTERING_FOLDER);
                    }

                    mainNode = GetChildNode(ref m_M3Node, NODE_NAME_M3_AUTOLASERLETTERING);
                    FilesFilter = new string[] { "*.dal" };
                    LoadFolderNodes(ref mainNode, FilePath, FilesFilter);

                    /* Nodo SEQUIN */
                    CurrentPath = GetM3ConfigurationPath(keyValue: "DataSequinPath");
                    // Here the registry value names a file. Path.GetFileName keeps that file's
                    // name as the only filter, while GetSourcePath reduces the value to its
                    // folder. Two values feed the same SEQUIN category.
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, M3_FOLDER);
                    mainNode = GetChildNode(ref m_M3Node, NODE_NAME_M3_SEQUIN);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);
                    CurrentPath = GetM3ConfigurationPath(keyValue: "DefaultDataPath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, M3_FOLDER);
                    mainNode = GetChildNode(ref m_M3Node, NODE_NAME_M3_SEQUIN);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    /* Nodo PRINT */
                    CurrentPath = GetM3ConfigurationPath(keyValue: "ReportPath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, M3_FOLDER);
                    mainNode = GetChildNode(ref m_M3Node, NODE_NAME_M3_PRINT);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    /* Nodo ARCHIVE */
                    archiveNode = GetChildNode(ref m_M3Node, NODE_NAME_M3_ARCHIVE);
                    // Archive databases come from the per-user registry list when backing up and
                    // from the backup's archive folder when restoring.
                    if (rbtBackup.Checked)
                    {
                        LoadArchiveNodesToBackup(ref archiveNode);
                    }
                    else
                    {
                        LoadArchiveNodesToRestore(ref archiveNode);
                    }

                    // The root's checkbox shows only if at least one category received children.
                    isOk = false;
                    foreach (TriStateTreeNode currentNode in m_M3Node.Nodes)
                    {
                        currResNode = currentNode;
                        isOk = isOk | (currResNode.Nodes.Count > 0);
                    }

                    m_M3Node.ShowCheckBox = isOk;
                }

                {
                    /* FocusCut III */

                    /* Nodo APPLICATION */
                    CurrentPath = GetF3ConfigurationPath(keyValue: "DataGeneralPath");
                    // The F3 categories follow the same pattern, with paths from
                    // GetF3ConfigurationPath(keyValue). Four registry values all add their files
                    // to APPLICATION.
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_APPLICATION);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    CurrentPath = GetF3ConfigurationPath(keyValue: "OptionsPath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_APPLICATION);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    CurrentPath = GetF3ConfigurationPath(keyValue: "InfoDocumentPath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_APPLICATION);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    CurrentPath = GetF3ConfigurationPath(keyValue: "DataVideo_DrawPath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_APPLICATION);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    /* Nodo POWERTABLES */
                    CurrentPath = GetF3ConfigurationPath(keyValue: "DataPowersTablesPath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_POWERTABLES);
                    // Fixed default file names are listed next to the file named by the registry
                    // value, all looked up in the same folder.
                    FilesFilter = new string[] { FileName, "Default.xml", "LaserPowerDefault.xml" };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    /* Nodo PROPERTIES */
                    CurrentPath = GetF3ConfigurationPath(keyValue: "EntityPropertiesPath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_PROPERTIES);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    CurrentPath = GetF3ConfigurationPath(keyValue: "DataFinderPath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_PROPERTIES);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    CurrentPath = GetF3ConfigurationPath(keyValue: "DataEngravingsPath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_PROPERTIES);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    CurrentPath = GetF3ConfigurationPath(keyValue: "DataMotifDepositPath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_PROPERTIES);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    CurrentPath = GetF3ConfigurationPath(keyValue: "GalvaRasterDataListPath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_PROPERTIES);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    CurrentPath = GetF3ConfigurationPath(keyValue: "CorrectionPath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_PROPERTIES);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    CurrentPath = GetF3ConfigurationPath(keyValue: "FocalCorrectionPath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_PROPERTIES);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    CurrentPath = GetF3ConfigurationPath(keyValue: "DataVectorRasterPowerPath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_PROPERTIES);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    CurrentPath = GetF3ConfigurationPath(keyValue: "DataVectorRasterSpeedPath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_PROPERTIES);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    CurrentPath = GetF3ConfigurationPath(keyValue: "DataAutoPathOptimizationPath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_PROPERTIES);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    CurrentPath = GetF3ConfigurationPath(keyValue: "DataAutoPhasesSplittingPath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_PROPERTIES);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    CurrentPath = GetF3ConfigurationPath(keyValue: "DataAutoShapesSplittingPath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_PROPERTIES);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    /* Nodo PRINT */
                    CurrentPath = GetF3ConfigurationPath(keyValue: "ReportPath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_PRINT);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    CurrentPath = GetF3ConfigurationPath(keyValue: "PrintPropertiesPath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_PRINT);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    CurrentPath = GetF3ConfigurationPath(keyValue: "PrintDocumentPath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_PRINT);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    CurrentPath = GetF3ConfigurationPath(keyValue: "PrintBitmapPath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_PRINT);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    /* Nodo DEVICES */
                    CurrentPath = GetF3ConfigurationPath(keyValue: "DevicesPath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_DEVICES);
                    FilesFilter = new string[] { FileName };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    /* Nodo THREADS */
                    CurrentPath = GetF3ConfigurationPath();
                    // Like the M3 CONFIG category, this database is taken from the branch's base
                    // folder instead of a registry-named subfolder.
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER, IsBaseFolder: true);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_THREADS);
                    FilesFilter = new string[] { "Filati.mdb" };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    /* Nodo PLOTTER */
                    CurrentPath = GetF3ConfigurationPath(keyValue: "DataLasersTablePath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_PLOTTER);
                    FilesFilter = new string[] { FileName, "ComDefault.xml" };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    /* Nodo GALVALASER */
                    CurrentPath = GetF3ConfigurationPath(keyValue: "DataGalvaLasersTablePath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_GALVALASER);
                    FilesFilter = new string[] { FileName, "GalvaLaserDefault.xml", "GalvaLaserAnalogicDefault.xml", "WorkDistance.xml" };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    /* Nodo GALVAPLOTTER */
                    CurrentPath = GetF3ConfigurationPath(keyValue: "DataGalvaPlottersTablePath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_GALVAPLOTTER);
                    FilesFilter = new string[] { FileName, "GalvaPlotterDefault.xml" };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    /* Nodo GALVACORRECTION */
                    CurrentPath = GetF3ConfigurationPath(keyValue: "DataGalvaLasersTablePath");
                    // Reuses the GALVALASER folder but lists files by extension, so no file name
                    // is taken from the registry value.
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_GALVACORRECTION);
                    FilesFilter = new string[] { "*.ctb", "*.ucf", "*.gcd", "*.txt", "*.hex", "*.ini" };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    /* Nodo GP1 */
                    CurrentPath = GetF3ConfigurationPath(keyValue: "DataGP1TablePath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_GP1);
                    FilesFilter = new string[] { FileName, "GP1Default.xml" };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    /* Nodo GP1CORRECTION */
                    CurrentPath = GetF3ConfigurationPath(keyValue: "DataGP1TablePath");
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_GP1CORRECTION);
                    FilesFilter = new string[] { "*.ctb", "*.hex" };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    /* Nodo LASERBRIDGE */
                    CurrentPath = GetF3ConfigurationPath(keyValue: "DataBridgesTablePath");
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_LASERBRIDGE);
                    FilesFilter = new string[] { "*.xml" };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    /* Nodo BRIDGECORRECTION */
                    CurrentPath = GetF3ConfigurationPath(keyValue: "DataBridgesTablePath");
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_BRIDGECORRECTION);
                    FilesFilter = new string[] { "*.ctb", "*.ucf", "*.gcd", "*.txt", "*.hex" };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    /* Nodo ELASER */
                    CurrentPath = GetF3ConfigurationPath(keyValue: "DataEmbroideryLasersTablePath");
                    FileName = Path.GetFileName(CurrentPath);
                    FilePath = GetSourcePath(CurrentPath, F3_FOLDER);
                    mainNode = GetChildNode(ref m_F3Node, NODE_NAME_F3_ELASER);
                    FilesFilter = new string[] { FileName, "EmbroideryLaserDefault.xml" };
                    LoadFileNodes(ref mainNode, FilePath, FilesFilter);

                    // Same rule as for the M3 root: the F3 root's checkbox shows only when some
                    // category has children.
                    isOk = false;
                    foreach (TriStateTreeNode currentNode in m_F3Node.Nodes)
                    {
                        currResNode = currentNode;
                        isOk = isOk | (currResNode.Nodes.Count > 0);
                    }

                    m_F3Node.ShowCheckBox = isOk;
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "LoadSubNodes");
                }

                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Adds one child per file in CurrentPath that matches a filter. Nothing happens when the
        /// node is null or the folder does not exist, which includes an empty path. Each child's
        /// Name is CurrentNode.Name + "|" + the full file path, and its Tag holds that path for
        /// SaveNode to copy.
        /// </summary>
        private void LoadFileNodes(ref TriStateTreeNode CurrentNode, string CurrentPath, string[] FilesFilter)
        {
            try
            {
                int imageIndex;
                string[] arrFiles;
                string FilePath, FileName;
                TriStateTreeNode fileNode;
                object fileName;
                if ((!Information.IsNothing(CurrentNode)) && Directory.Exists(CurrentPath))
                {
                    imageIndex = IMG_FILE;
                    foreach (string filter in FilesFilter)
                    {
                        arrFiles = Directory.GetFiles(CurrentPath, filter);
                        // Sorting is done per filter, so files appear grouped by filter, each
                        // group in name order.
                        Array.Sort<string>(arrFiles);
                        foreach (string currentFilePath in arrFiles)
                        {
                            FilePath = currentFilePath;
                            FileName = Path.GetFileName(FilePath);
                            // .mdb, compared ignoring case, gets the database image; any other
                            // extension gets the file image.
                            if (Strings.StrComp(Path.GetExtension(FilePath), ".mdb", CompareMethod.Text) == 0)
                            {
                                imageIndex = IMG_DATABASE;
                            }
                            else
                            {
                                imageIndex = IMG_FILE;
                            }

                            fileName = CurrentNode.Name + "|" + FilePath;
                            // The late-bound Nodes["key"] returns null when no child has that
                            // name. A file matched by two filters, or listed again by another call
                            // for the same category, is therefore added only once.
                            fileNode = (TriStateTreeNode)NewLateBinding.LateGet(CurrentNode.Nodes, null, "Item", new object[] { RuntimeHelpers.GetObjectValue(fileName) }, null, null, null);
                            if (Information.IsNothing(fileNode))
                            {
                                fileNode = CurrentNode.AddSubNode(FileName, Conversions.ToString(fileName), imageIndex);
                                fileNode.Tag = FilePath;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "LoadFileNodes");
                }

                ProjectData.ClearProjectError();
            }
            finally
            {
                // inserire qui le operazioni finali, eseguite e prima di ogni "return"
                if (!Information.IsNothing(CurrentNode))
                {
                    // This runs even after an exception. The checkbox shows only if the node ended
                    // up with children, so an empty category cannot be checked.
                    CurrentNode.ShowCheckBox = CurrentNode.Nodes.Count > 0;
                }
            }
        }

        /// <summary>
        /// Returns the direct child with the given Name. It returns null when there is none, or
        /// when ParentNode is null and the exception is caught. LoadFileNodes and LoadFolderNodes
        /// accept a null node and do nothing.
        /// </summary>
        private TriStateTreeNode GetChildNode(ref TriStateTreeNode ParentNode, string ChildNodeName)
        {
            TriStateTreeNode argReturnValue = null;
            try
            {
                TreeNode[] arrNodes = ParentNode.Nodes.Find(ChildNodeName, false);
                if (arrNodes.Length > 0)
                {
                    argReturnValue = (TriStateTreeNode)arrNodes[0];
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "GetChildNode");
                }

                ProjectData.ClearProjectError();
            }

            return argReturnValue;
        }

        /// <summary>
        /// Mirrors a folder tree. Each subfolder becomes a node with the full folder path in Tag
        /// and is filled by a recursive call; the current folder's matching files are added last
        /// through LoadFileNodes. Example: Autofonts\Set1\a.daf gives AUTOFONT, then Set1, then
        /// a.daf, and a.daf's Name ends in "|" plus its full path.
        /// </summary>
        private void LoadFolderNodes(ref TriStateTreeNode CurrentNode, string CurrentPath, string[] FilesFilter)
        {
            try
            {
                string[] arrFolders;
                string FilePath, FileName;
                TriStateTreeNode fileNode;
                object fileName;
                if ((!Information.IsNothing(CurrentNode)) && Directory.Exists(CurrentPath))
                {
                    arrFolders = Directory.GetDirectories(CurrentPath);
                    Array.Sort<string>(arrFolders);
                    foreach (string currentFilePath in arrFolders)
                    {
                        FilePath = currentFilePath;
                        FileName = Path.GetFileName(FilePath);
                        // A folder node's name adds only the folder's own name, while the file
                        // children added by LoadFileNodes carry the full path.
                        fileName = CurrentNode.Name + "|" + FileName;
                        fileNode = (TriStateTreeNode)NewLateBinding.LateGet(CurrentNode.Nodes, null, "Item", new object[] { RuntimeHelpers.GetObjectValue(fileName) }, null, null, null);
                        if (Information.IsNothing(fileNode))
                        {
                            fileNode = CurrentNode.AddSubNode(FileName, Conversions.ToString(fileName), IMG_FOLDER);
                            fileNode.Tag = FilePath;
                        }

                        // The recursion also runs for an existing folder node, so a repeated load
                        // picks up new files. A subfolder with no matching files keeps its node,
                        // but its checkbox is hidden.
                        LoadFolderNodes(ref fileNode, FilePath, FilesFilter);
                    }

                    LoadFileNodes(ref CurrentNode, CurrentPath, FilesFilter);
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "LoadFolderNodes");
                }

                ProjectData.ClearProjectError();
            }
            finally
            {
                // inserire qui le operazioni finali, eseguite e prima di ogni "return"
                if (!Information.IsNothing(CurrentNode))
                {
                    CurrentNode.ShowCheckBox = CurrentNode.Nodes.Count > 0;
                }
            }
        }

        /// <summary>
        /// Lists the archive databases registered for the current user. A value becomes a database
        /// node when its name starts with "DbPath_" (ignoring case), its data is not a UNC path and
        /// its file exists; that path is the node's text, Tag and name suffix. A missing key makes
        /// OpenSubKey return null, and the exception that follows is caught.
        /// </summary>
        private void LoadArchiveNodesToBackup(ref TriStateTreeNode CurrentNode)
        {
            try
            {
                bool isOk;
                string DbPath;
                RegistryKey dbKey;
                string[] dbKeyValues;
                string nodeKey;
                TriStateTreeNode dbNode;
                object dbName;
                if (!Information.IsNothing(CurrentNode))
                {
                    dbKey = Registry.CurrentUser.OpenSubKey(@"Software\Bellario_UD\Archive\DbPathList");
                    dbKeyValues = dbKey.GetValueNames();
                    DbPath = "";
                    isOk = false;
                    foreach (string dbKeyiMem in dbKeyValues)
                    {
                        nodeKey = dbKeyiMem;
                        // isOk is recomputed for each value, and each test runs only if the one
                        // before passed.
                        isOk = nodeKey.StartsWith("DbPath_", StringComparison.InvariantCultureIgnoreCase);
                        if (isOk)
                        {
                            DbPath = dbKey.GetValue(nodeKey).ToString();
                            // Paths starting with two backslashes, that is network shares, are
                            // excluded from the list.
                            isOk = !DbPath.StartsWith(@"\\", StringComparison.InvariantCultureIgnoreCase);
                        }

                        if (isOk)
                        {
                            isOk = File.Exists(DbPath);
                        }

                        if (isOk)
                        {
                            dbName = CurrentNode.Name + "|" + DbPath;
                            dbNode = (TriStateTreeNode)NewLateBinding.LateGet(CurrentNode.Nodes, null, "Item", new object[] { RuntimeHelpers.GetObjectValue(dbName) }, null, null, null);
                            if (Information.IsNothing(dbNode))
                            {
                                dbNode = CurrentNode.AddSubNode(DbPath, Conversions.ToString(dbName), IMG_DATABASE);
                                dbNode.Tag = DbPath;
                            }
                        }
                    }

                    dbKey.Close();
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "LoadArchiveNodesToBackup");
                }

                ProjectData.ClearProjectError();
            }
            finally
            {
                // inserire qui le operazioni finali, eseguite e prima di ogni "return"
                if (!Information.IsNothing(CurrentNode))
                {
                    CurrentNode.ShowCheckBox = CurrentNode.Nodes.Count > 0;
                }
            }
        }

        /// <summary>
        /// Reads the backup written by BackupArchiveNodes. The Archive*.mdb copies in
        /// m_SelectedPath\M3_FOLDER\M3_ARCHIVE_FOLDER, sorted by name, are paired in order with the
        /// lines of Archive.txt, each line holding a database's original path. A node shows that
        /// original path and keeps the copy's path in Tag. Nothing is added without a chosen folder
        /// or an Archive.txt.
        /// </summary>
        private void LoadArchiveNodesToRestore(ref TriStateTreeNode CurrentNode)
        {
            try
            {
                bool isOk;
                string BasePath, DbPath;
                string[] arrDbPath;
                string DbFileTxt, DbFileMdb;
                StreamReader readText;
                string nodeKey;
                TriStateTreeNode dbNode;
                object dbName;
                if ((!Information.IsNothing(CurrentNode)) && (!string.IsNullOrEmpty(m_SelectedPath)))
                {
                    BasePath = m_SelectedPath + @"\" + M3_FOLDER;
                    DbPath = BasePath + @"\" + M3_ARCHIVE_FOLDER;
                    // Sorting by name puts Archive_01.mdb before Archive_02.mdb, which is the
                    // order in which BackupArchiveNodes wrote the lines.
                    arrDbPath = Directory.GetFiles(DbPath, @"Archive*.mdb");
                    Array.Sort<string>(arrDbPath);
                    isOk = (arrDbPath != null);
                    if (isOk)
                    {
                        DbFileTxt = DbPath + @"\" + "Archive.txt";
                        isOk = File.Exists(DbFileTxt);
                        if (isOk)
                        {
                            readText = new StreamReader(DbFileTxt);
                            foreach (string DbPathiMem in arrDbPath)
                            {
                                DbFileMdb = DbPathiMem;
                                // One line is read per database file, so the n-th sorted copy is
                                // labelled with the n-th original path.
                                nodeKey = readText.ReadLine();
                                dbName = CurrentNode.Name + "|" + nodeKey;
                                dbNode = (TriStateTreeNode)NewLateBinding.LateGet(CurrentNode.Nodes, null, "Item", new object[] { RuntimeHelpers.GetObjectValue(dbName) }, null, null, null);
                                if (Information.IsNothing(dbNode))
                                {
                                    dbNode = CurrentNode.AddSubNode(nodeKey, Conversions.ToString(dbName), IMG_DATABASE);
                                    dbNode.Tag = DbFileMdb;
                                }
                            }

                            readText.Close();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "LoadArchiveNodesToRestore");
                }

                ProjectData.ClearProjectError();
            }
            finally
            {
                // inserire qui le operazioni finali, eseguite e prima di ogni "return"
                if (!Information.IsNothing(CurrentNode))
                {
                    CurrentNode.ShowCheckBox = CurrentNode.Nodes.Count > 0;
                }
            }
        }

        /// <summary>
        /// Runs a backup or restore in stages, each gated by isOk. An existing folder must be
        /// chosen, something must be selected, and the user must confirm a dialog whose default
        /// button is No. SaveSelectedNodes copies the plain files first, then the archive databases
        /// are copied; the success message appears only if no copy set m_SaveError.
        /// </summary>
        private void cmdSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                bool isOk;
                isOk = false;
                // An empty or missing folder fails here and is reported with resource 24.
                if (!string.IsNullOrEmpty(m_SelectedPath))
                {
                    isOk = Directory.Exists(m_SelectedPath);
                }

                if (!isOk)
                {
                    MessageBox.Show(GetResourceString(24), GetResourceString(20), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                if (isOk)
                {
                    // verifica che ci siano uno o più nodi selezionati
                    if (chkMillennium.Checked)
                    {
                        // isOk carries over from the folder check. ExistsSomeSelection replaces it
                        // for the M3 tree when chkMillennium is ticked, and the F3 tree is
                        // consulted only while isOk is still false.
                        isOk = Conversions.ToBoolean(ExistsSomeSelection(m_M3Node));
                    }

                    if (!isOk)
                    {
                        if (chkFocusCut.Checked)
                        {
                            isOk = Conversions.ToBoolean(ExistsSomeSelection(m_F3Node));
                        }
                    }

                    if (!isOk)
                    {
                        MessageBox.Show(GetResourceString(32), GetResourceString(20), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                if (isOk)
                {
                    DialogResult DlgResult;
                    DlgResult = DialogResult.No;
                    if (rbtBackup.Checked)
                    {
                        DlgResult = MessageBox.Show(GetResourceString(27), GetResourceString(21), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    }
                    else
                    {
                        DlgResult = MessageBox.Show(GetResourceString(25), GetResourceString(21), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    }

                    isOk = DlgResult == DialogResult.Yes;
                }

                if (isOk)
                {
                    // The copies run on the UI thread, so the wait label is brought in front of
                    // the tree and repainted at once with Refresh; otherwise it would not appear
                    // before the work ends.
                    Cursor = Cursors.WaitCursor;
                    lblWaiting.BringToFront();
                    lblWaiting.Visible = true;
                    lblWaiting.Refresh();
                    // Cleared before copying, so that only failures from this run decide which
                    // message is shown.
                    m_SaveError = "";
                    SaveSelectedNodes();
                    if (rbtBackup.Checked)
                    {
                        BackupArchiveNodes();
                        if (string.IsNullOrEmpty(m_SaveError))
                            MessageBox.Show(GetResourceString(28), GetResourceString(21), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        RestoreArchiveNodes();
                        if (string.IsNullOrEmpty(m_SaveError))
                            MessageBox.Show(GetResourceString(26), GetResourceString(21), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    if (!string.IsNullOrEmpty(m_SaveError))
                    {
                        MessageBox.Show(m_SaveError, GetResourceString(20), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception ex;
                ex = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(ex.Message.ToString(), "cmdSave_Click");
                }

                ProjectData.ClearProjectError();
            }
            finally
            {
                // inserire qui le operazioni finali, eseguite e prima di ogni "return"
                // in ambiente .NET Framework 2.0 (e superiori) non utilizzare MyBase.UseWaitCursor
                Cursor = Cursors.Default;
                // The finally block restores the cursor and hides the label on every path,
                // including a declined confirmation or a caught exception.
                lblWaiting.Visible = false;
                lblWaiting.SendToBack();
            }
        }

        /// <summary>
        /// Walks the categories of each ticked branch in the file-bearing clones and passes each
        /// one to SaveNode. The archive category is left out because BackupArchiveNodes and
        /// RestoreArchiveNodes copy it with their own file naming.
        /// </summary>
        private void SaveSelectedNodes()
        {
            try
            {
                if (chkMillennium.Checked)
                {
                    foreach (TriStateTreeNode MainNode in m_M3Node.Nodes)
                    {
                        if (Strings.StrComp(MainNode.Name, NODE_NAME_M3_ARCHIVE, CompareMethod.Text) != 0)
                        {
                            SaveNode(MainNode);
                        }
                    }
                }

                if (chkFocusCut.Checked)
                {
                    foreach (TriStateTreeNode MainNode in m_F3Node.Nodes)
                    {
                        SaveNode(MainNode);
                    }
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "SaveSelectedNodes");
                }

                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Copies the checked children of a node and recurses into partly checked ones; unchecked
        /// children are skipped. Direction depends on the mode: backup copies from the branch's
        /// configuration folder to m_SelectedPath\M3_FOLDER or F3_FOLDER, and restore goes the
        /// other way. A failed copy stores its message in m_SaveError, and the loop continues.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoOptimization | MethodImplOptions.NoInlining)]
        private void SaveNode(TriStateTreeNode CurrentNode)
        {
            bool isOk;
            string FileDest, FolderDest, SourcePath;
            DirectoryInfo folder;
            bool IsMillennium;
            string SourceFolder, DestFolder;
            TreeNode savedNode;
            CheckState nodeState;
            try
            {
                isOk = (!Information.IsNothing(CurrentNode)) && (!string.IsNullOrEmpty(m_SelectedPath));
                if (isOk)
                {
                    // The branch follows from the name prefix, since each node under the M3 root
                    // starts its Name with NODE_NAME_M3.
                    IsMillennium = CurrentNode.Name.StartsWith(NODE_NAME_M3, StringComparison.InvariantCultureIgnoreCase);
                    foreach (TreeNode currentNode in CurrentNode.Nodes)
                    {
                        savedNode = currentNode;
                        try
                        {
                            // The state is read from the node in m_M3Node or m_F3Node, which
                            // m_trwBackup_AfterToggle keeps in step while the category-only view
                            // is shown.
                            nodeState = m_trwBackup.GetTreeNodeState((TriStateTreeNode)savedNode);
                            if (nodeState == CheckState.Checked)
                            {
                                SourcePath = Conversions.ToString(savedNode.Tag);
                                if (rbtBackup.Checked)
                                {
                                    if (IsMillennium)
                                    {
                                        SourceFolder = GetM3ConfigurationPath();
                                        DestFolder = m_SelectedPath + @"\" + M3_FOLDER;
                                    }
                                    else
                                    {
                                        SourceFolder = GetF3ConfigurationPath();
                                        DestFolder = m_SelectedPath + @"\" + F3_FOLDER;
                                    }
                                }
                                else if (IsMillennium)
                                {
                                    SourceFolder = m_SelectedPath + @"\" + M3_FOLDER;
                                    DestFolder = GetM3ConfigurationPath();
                                }
                                else
                                {
                                    SourceFolder = m_SelectedPath + @"\" + F3_FOLDER;
                                    DestFolder = GetF3ConfigurationPath();
                                }

                                // Both sides in one form: Mono turns the backslashes of a path that has
                                // passed through Path.GetDirectoryName into slashes.
                                FileDest = Path.GetFullPath(SourcePath).Replace(Path.GetFullPath(SourceFolder), DestFolder);
                                // Worked backup example: SourcePath <cfg>\Reports\a.xml with
                                // SourceFolder <cfg> and DestFolder D:\Bk\ + M3_FOLDER gives
                                // FileDest D:\Bk\ + M3_FOLDER + \Reports\a.xml. Its folder is
                                // created first if it is missing.
                                FolderDest = Path.GetDirectoryName(FileDest);
                                folder = new DirectoryInfo(FolderDest);
                                if (!folder.Exists)
                                {
                                    folder.Create();
                                }

                                // A target name with an extension is copied as a single file. One
                                // without an extension, such as a font subfolder node from
                                // LoadFolderNodes, is copied as a whole folder with overwriting
                                // enabled.
                                folder = new DirectoryInfo(FileDest);
                                if (folder.Extension.Length != 0)
                                {
                                    FileSystem.FileCopy(SourcePath, FileDest);
                                }
                                else
                                {
                                    My.MyProject.Computer.FileSystem.CopyDirectory(SourcePath, FileDest, true);
                                }
                            }
                            else if (nodeState == CheckState.Indeterminate)
                            {
                                // Indeterminate means only some descendants are checked, so the
                                // recursive call copies just those.
                                SaveNode((TriStateTreeNode)savedNode);
                            }
                        }
                        catch (Exception copyException)
                        {
                            m_SaveError = copyException.Message;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "SaveNode");
                }

                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Copies each checked database in m_M3Node's ARCHIVE category into
        /// m_SelectedPath\M3_FOLDER\M3_ARCHIVE_FOLDER as Archive_01.mdb, Archive_02.mdb and so on.
        /// Each copied database's original path is written as one line of Archive.txt in the same
        /// order, and the StreamWriter replaces any earlier Archive.txt. Nothing happens without a
        /// chosen folder or an ARCHIVE category.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoOptimization | MethodImplOptions.NoInlining)]
        private void BackupArchiveNodes()
        {
            bool isOk;
            string desFolder, destPath, folderPath;
            DirectoryInfo folder;
            int i;
            string NodeName;
            TriStateTreeNode archiveNode;
            string SourcePath;
            StreamWriter writeText;
            TriStateTreeNode dbNode;
            try
            {
                isOk = (!(string.IsNullOrEmpty(m_SelectedPath)));
                if (isOk)
                {
                    isOk = m_M3Node.Nodes.ContainsKey(NODE_NAME_M3_ARCHIVE);
                }

                if (isOk)
                {
                    i = 1;
                    folderPath = m_SelectedPath + @"\" + M3_FOLDER + @"\" + M3_ARCHIVE_FOLDER;
                    folder = new DirectoryInfo(folderPath);
                    if (!folder.Exists)
                    {
                        folder.Create();
                    }

                    desFolder = folderPath + @"\Archive.txt";
                    writeText = new StreamWriter(desFolder);
                    archiveNode = (TriStateTreeNode)m_M3Node.Nodes[NODE_NAME_M3_ARCHIVE];
                    foreach (TreeNode currentNode in archiveNode.Nodes)
                    {
                        dbNode = (TriStateTreeNode)currentNode;
                        isOk = m_trwBackup.GetTreeNodeState(dbNode) == CheckState.Checked;
                        if (isOk)
                        {
                            SourcePath = Conversions.ToString(dbNode.Tag);
                            // Example: three checked databases whose second copy fails produce
                            // Archive_01.mdb and Archive_02.mdb and two lines in Archive.txt. The
                            // failure leaves only its message in m_SaveError.
                            NodeName = "Archive_" + i.ToString("00") + ".mdb";
                            destPath = folderPath + @"\" + NodeName;
                            try
                            {
                                FileSystem.FileCopy(SourcePath, destPath);
                                writeText.WriteLine(SourcePath);
                                // Only copied databases advance the counter, so numbers stay
                                // contiguous and the line order of Archive.txt matches the sorted file
                                // names read back on restore.
                                i = checked(i + 1);
                            }
                            catch (Exception copyException)
                            {
                                m_SaveError = copyException.Message;
                            }
                        }
                    }

                    writeText.Close();
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "BackupArchiveNodes");
                }

                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Copies each checked database node's backup file, held in its Tag, back to the original
        /// path read from Archive.txt, creating the target folder when needed. Nothing happens
        /// without a chosen folder or an ARCHIVE category.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoOptimization | MethodImplOptions.NoInlining)]
        private void RestoreArchiveNodes()
        {
            bool isOk;
            string FilePath, FileName, FolderPath;
            DirectoryInfo folder;
            string SourcePath;
            StreamReader readText;
            TriStateTreeNode archiveNode, dbNode;
            try
            {
                isOk = (!(string.IsNullOrEmpty(m_SelectedPath)));
                if (isOk)
                {
                    // ContainsKey finds the ARCHIVE category by name among m_M3Node's direct
                    // children.
                    isOk = m_M3Node.Nodes.ContainsKey(NODE_NAME_M3_ARCHIVE);
                }

                if (isOk)
                {
                    FilePath = m_SelectedPath + @"\" + M3_FOLDER + @"\" + M3_ARCHIVE_FOLDER + @"\" + "Archive.txt";
                    readText = new StreamReader(FilePath);
                    archiveNode = (TriStateTreeNode)m_M3Node.Nodes[NODE_NAME_M3_ARCHIVE];
                    foreach (TreeNode currentNode in archiveNode.Nodes)
                    {
                        dbNode = (TriStateTreeNode)currentNode;
                        isOk = m_trwBackup.GetTreeNodeState(dbNode) == CheckState.Checked;
                        // A line is read for every node, checked or not, so line n stays paired
                        // with node n in the order LoadArchiveNodesToRestore built them.
                        FileName = readText.ReadLine();
                        if (isOk)
                        {
                            SourcePath = Conversions.ToString(dbNode.Tag);
                            try
                            {
                                FolderPath = Path.GetDirectoryName(FileName);
                                folder = new DirectoryInfo(FolderPath);
                                if (!folder.Exists)
                                {
                                    folder.Create();
                                }

                                // The target is the full original path, so the database is copied
                                // back to the location it was backed up from.
                                FileSystem.FileCopy(SourcePath, FileName);
                            }
                            catch (Exception copyException)
                            {
                                m_SaveError = copyException.Message;
                            }
                        }
                    }

                    readText.Close();
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "RestoreArchiveNodes");
                }

                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Reloads the tree for the new branch choice. With both boxes cleared the tree has no
        /// roots, and the mode options and the save button are hidden.
        /// </summary>
        private void chkMillennium_CheckedChanged(object sender, EventArgs e)
        {
            bool visibilityOn = false;
            LoadTreeView();
            if (!Information.IsNothing(m_trwBackup))
            {
                visibilityOn = m_trwBackup.Nodes.Count > 0;
            }

            pnlOptions.Visible = visibilityOn;
            cmdSave.Visible = visibilityOn;
        }

        /// <summary>
        /// Same as chkMillennium_CheckedChanged, for the F3 branch's box.
        /// </summary>
        private void chkFocusCut_CheckedChanged(object sender, EventArgs e)
        {
            bool isVisible = false;
            LoadTreeView();
            if (!Information.IsNothing(m_trwBackup))
            {
                isVisible = m_trwBackup.Nodes.Count > 0;
            }

            pnlOptions.Visible = isVisible;
            cmdSave.Visible = isVisible;
        }

        private void cmdExit_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Shows the folder dialog rooted at the desktop, with SelectedPath reset to "" so nothing
        /// is preselected. It returns the chosen path, or "" when the user cancels.
        /// </summary>
        private string GetFolderPath()
        {
            string argReturnValue = "";
            try
            {
                FolderBrowserDialog folderBrowser = FolderBrowserDialog1;
                folderBrowser.RootFolder = Environment.SpecialFolder.Desktop;
                folderBrowser.SelectedPath = argReturnValue;
                folderBrowser.Description = GetResourceString(23);
                if (folderBrowser.ShowDialog() == DialogResult.OK)
                {
                    argReturnValue = folderBrowser.SelectedPath;
                }

                folderBrowser = null;
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "GetFolderPath");
                }

                ProjectData.ClearProjectError();
            }

            return argReturnValue;
        }

        /// <summary>
        /// Switching modes changes where every source path points, so both trees are rebuilt and
        /// the previous folder choice is dropped. The save button takes this radio button's
        /// caption, and lblPath shows the placeholder text, resource 22.
        /// </summary>
        private void rbtBackup_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (rbtBackup.Checked)
                {
                    lblPath.Text = GetResourceString(22);
                    m_SelectedPath = "";
                    cmdSave.Text = rbtBackup.Text;
                    CreateTreeViewMainNodes();
                    LoadTreeView();
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception ex;
                ex = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(ex.Message.ToString(), "rbtBackup_CheckedChanged");
                }

                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Restore counterpart of rbtBackup_CheckedChanged. With m_SelectedPath cleared,
        /// LoadSubNodes finds no restore sources until a folder is chosen.
        /// </summary>
        private void rbtRescue_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (rbtRescue.Checked)
                {
                    lblPath.Text = GetResourceString(22);
                    m_SelectedPath = "";
                    cmdSave.Text = rbtRescue.Text;
                    CreateTreeViewMainNodes();
                    LoadTreeView();
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception ex;
                ex = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(ex.Message.ToString(), "rbtRescue_CheckedChanged");
                }

                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Acts only when the returned path differs from the current one, ignoring case. A
        /// cancelled dialog returns "", which clears an earlier choice and puts the placeholder,
        /// resource 22, back into lblPath.
        /// </summary>
        private void cmdSelectFolder_Click(object sender, System.EventArgs e)
        {
            // richiamato dal bottone cmdSelectFolder
            try
            {
                string ThisPath = GetFolderPath();
                if (Strings.StrComp(m_SelectedPath, ThisPath, CompareMethod.Text) != 0)
                {
                    m_SelectedPath = ThisPath;
                    if (string.IsNullOrEmpty(m_SelectedPath))
                    {
                        lblPath.Text = GetResourceString(22);
                    }
                    else
                    {
                        lblPath.Text = m_SelectedPath;
                    }

                    // Only restore mode rebuilds the trees, because only there are the listed
                    // files read from m_SelectedPath; backup sources remain the configuration
                    // folders.
                    if (rbtRescue.Checked)
                    {
                        CreateTreeViewMainNodes();
                        LoadTreeView();
                    }
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception ex;
                ex = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(ex.Message.ToString(), "cmdSelectFolder_Click");
                }

                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// An unknown culture name throws inside the try, and the thread then keeps its previous UI
        /// culture.
        /// </summary>
        private void SetUICulture(string CultureName)
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(CultureName);
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "SetUICulture");
                }

                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Reads the Language value from a fixed subkey of the given hive and returns "" when the
        /// value is absent. When the subkey itself is missing, OpenSubKey returns null, the call on
        /// it throws, and the catch also leaves "".
        /// </summary>
        private string GetRegistryLanguage(RegistryKey LanguageRegistryKey)
        {
            string argRegValue = "";

            try
            {
                RegistryKey key = LanguageRegistryKey.OpenSubKey("Software" + @"\" + "Bellario_UD");
                if (key.GetValue("Language") != null)
                {
                    argRegValue = key.GetValue("Language").ToString();
                }

                key.Close();
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "GetRegistryLanguage");
                }

                ProjectData.ClearProjectError();
            }

            return argRegValue;
        }

        /// <summary>
        /// Resource keys are "_" followed by the offset plus m_BaseLanguage, so one table holds
        /// every language in blocks of 100: offset 22 reads "_122" in English and "_222" in
        /// Italian. The sum uses checked arithmetic, and GetString returns null for an absent key.
        /// </summary>
        private string GetResourceString(int OffsetValue)
        {
            string argResourceString = "";

            try
            {
                checked
                {
                    string KeyId = "_" + (OffsetValue + m_BaseLanguage).ToString();
                    argResourceString = My.Resources.Resources.ResourceManager.GetString(KeyId);
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "GetResourceString");
                }

                ProjectData.ClearProjectError();
            }

            return argResourceString;
        }

        /// <summary>
        /// Keeps cmdSelectFolder flush against the label's right edge whenever the label changes
        /// size.
        /// </summary>
        private void lblPath_Resize(object sender, System.EventArgs e)
        {
            checked
            {
                cmdSelectFolder.Left = lblPath.Left + lblPath.Width;
            }
        }

        private TriStateTreeNode GetSubNodeByName(TreeNodeCollection ColNodes, string NodeText, string NodeName = "")
        {
            TriStateTreeNode argSubNode = null;
            try
            {
                if (string.IsNullOrEmpty(NodeName))
                {
                    NodeName = NodeText;
                }

                TreeNode[] arrNode = ColNodes.Find(NodeName, false);
                if (arrNode.Length > 0)
                {
                    argSubNode = (TriStateTreeNode)arrNode[0];
                }
                else
                {
                    argSubNode = m_trwBackup.AddTreeNode(ColNodes, NodeText, IMG_FOLDER);
                    argSubNode.Name = NodeName;
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "GetSubNodeByName");
                }

                ProjectData.ClearProjectError();
            }

            return argSubNode;
        }

        private bool ExistsSubNode(TreeNodeCollection ColNodes, string NodeName)
        {
            return ColNodes.Find(NodeName, false).Length > 0;
        }

        /// <summary>
        /// Fixed configuration folder of the M3 branch under the roaming application-data folder.
        /// It is the backup source root in SaveNode and the base that relative registry values are
        /// appended to.
        /// </summary>
        private string GetM3ConfigurationPath()
        {
            string argConfigFolder = "";
            try
            {
                argConfigFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\SelriRa\Millennium\" + CONFIG_FOLDER;
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "GetM3ConfigurationPath");
                }

                ProjectData.ClearProjectError();
            }

            return argConfigFolder;
        }

        /// <summary>
        /// Reads a path value from the M3 key under HKEY_LOCAL_MACHINE. A value starting with "\"
        /// counts as relative and is appended to the configuration folder, so "\Data\Seq.mdb"
        /// becomes GetM3ConfigurationPath() + "\Data\Seq.mdb"; other values are returned unchanged.
        /// A missing value gives "", and a missing key gives "" through the caught exception.
        /// </summary>
        private string GetM3ConfigurationPath(string keyValue)
        {
            string argConfigFolder = "";
            try
            {
                RegistryKey rkey = Registry.LocalMachine;
                string RootKey = "Software" + "\\" + "Bellario_UD" + "\\" + "Millennium3";
                RegistryKey key = rkey.OpenSubKey(RootKey);
                if (!Information.IsNothing(RuntimeHelpers.GetObjectValue(key.GetValue(keyValue))))
                {
                    argConfigFolder = key.GetValue(keyValue).ToString();
                    if (argConfigFolder.StartsWith(@"\"))
                    {
                        argConfigFolder = GetM3ConfigurationPath() + argConfigFolder;
                    }
                }

                key.Close();
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "GetM3ConfigurationPath");
                }

                ProjectData.ClearProjectError();
            }

            return argConfigFolder;
        }

        /// <summary>
        /// F3 counterpart of GetM3ConfigurationPath(), used both as SaveNode's root and as the base
        /// for relative F3 registry values.
        /// </summary>
        private string GetF3ConfigurationPath()
        {
            string argConfigFolder = "";
            try
            {
                argConfigFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\SelriRa\\Focus2000\\" + CONFIG_FOLDER;
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "GetF3ConfigurationPath");
                }

                ProjectData.ClearProjectError();
            }

            return argConfigFolder;
        }

        /// <summary>
        /// F3 counterpart of GetM3ConfigurationPath(keyValue), reading a different subkey with the
        /// same handling of relative, missing and absent values.
        /// </summary>
        private string GetF3ConfigurationPath(string keyValue)
        {
            string argConfigFolder = "";
            try
            {
                RegistryKey rkey = Registry.LocalMachine;
                string RootKey = "Software" + "\\" + "Bellario_UD" + "\\" + "Focus2k";
                RegistryKey key = rkey.OpenSubKey(RootKey);
                if (!Information.IsNothing(RuntimeHelpers.GetObjectValue(key.GetValue(keyValue))))
                {
                    argConfigFolder = key.GetValue(keyValue).ToString();
                    if (argConfigFolder.StartsWith(@"\"))
                    {
                        argConfigFolder = GetF3ConfigurationPath() + argConfigFolder;
                    }
                }

                key.Close();
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "GetF3ConfigurationPath");
                }

                ProjectData.ClearProjectError();
            }

            return argConfigFolder;
        }

        /// <summary>
        /// Depth-first search for any Checked descendant, stopping at the first one found; a node
        /// that is not Checked but has children is searched further. A node without children yields
        /// false. The result is a boxed bool that callers turn back with Conversions.ToBoolean.
        /// </summary>
        private object ExistsSomeSelection(TriStateTreeNode CurrentNode)
        {
            bool isOk = false;
            try
            {
                foreach (TreeNode currentNode in CurrentNode.Nodes)
                {
                    TriStateTreeNode SubNode = (TriStateTreeNode)currentNode;
                    isOk = SubNode.CheckState == CheckState.Checked;
                    if (!isOk && SubNode.Nodes.Count > 0)
                    {
                        isOk = Conversions.ToBoolean(ExistsSomeSelection(SubNode));
                    }

                    if (isOk)
                    {
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "ExistsSomeSelection");
                }

                ProjectData.ClearProjectError();
            }

            return isOk;
        }

        // metodo richiamato ad ogni pressione del tasto di una form
        private void frmMain_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see keys before the focused control does. The test requires
            // Ctrl alone, so Ctrl+Shift+F does nothing. Each press switches between the category
            // view and the file view and reloads the tree.
            if (((e.KeyCode == Keys.F) & (ModifierKeys == Keys.Control)))
            {
                m_IsFullVersion = !m_IsFullVersion;
                LoadTreeView();
            }
        }

        private object CopyCheckStates(ref TriStateTreeNode SourceNode, ref TriStateTreeNode DestinationNode)
        {
            bool isOk = false;
            TriStateTreeNode destSubNode, sourceSubNode;
            try
            {
                foreach (TreeNode currentNode in SourceNode.Nodes)
                {
                    sourceSubNode = (TriStateTreeNode)currentNode;
                    destSubNode = (TriStateTreeNode)DestinationNode.Nodes[sourceSubNode.Name];
                    if (!Information.IsNothing(destSubNode))
                    {
                        CopyCheckStates(ref sourceSubNode, ref destSubNode);
                    }
                }

                if (Operators.CompareString(SourceNode.Name, DestinationNode.Name, false) == 0)
                {
                    DestinationNode.CheckState = SourceNode.CheckState;
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "CopyCheckStates");
                }

                ProjectData.ClearProjectError();
            }

            return isOk;
        }

        private string GetDirectoryName(string FilePath)
        {
            string argDirName = "";

            try
            {
                if (!string.IsNullOrEmpty(FilePath))
                {
                    argDirName = Path.GetDirectoryName(FilePath);
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                argDirName = "";
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "GetDirectoryName");
                }

                ProjectData.ClearProjectError();
            }

            return argDirName;
        }

        /// <summary>
        /// Joins m_SelectedPath and SubFolder. When no folder is chosen it returns "", which
        /// LoadFileNodes and LoadFolderNodes treat as a folder that does not exist.
        /// </summary>
        private string GetSelectedSourcePath(string SubFolder)
        {
            string argPath = "";

            if (!string.IsNullOrEmpty(m_SelectedPath))
            {
                argPath = m_SelectedPath + @"\" + SubFolder;
            }

            return argPath;
        }

        /// <summary>
        /// Turns a configured path into the folder to list. A path with an extension is taken as a
        /// file and reduced to its folder, which backup mode returns as is. Restore mode returns
        /// m_SelectedPath\BaseFolderName, plus the folder's last name unless IsBaseFolder is set.
        /// Example: C:\Cfg\Reports\r.xml with M3_FOLDER and m_SelectedPath D:\Bk gives
        /// C:\Cfg\Reports on backup and D:\Bk\ + M3_FOLDER + \Reports on restore.
        /// </summary>
        private string GetSourcePath(string CurrentPath, string BaseFolderName, bool IsBaseFolder = false)
        {
            string argPath = "";

            try
            {
                string FileName;
                string FilePath;
                FilePath = CurrentPath;
                if (!string.IsNullOrEmpty(Path.GetExtension(FilePath)))
                {
                    FilePath = Path.GetDirectoryName(FilePath);
                }

                if (rbtBackup.Checked)
                {
                    argPath = FilePath;
                }
                else
                {
                    if (IsBaseFolder)
                    {
                        argPath = GetSelectedSourcePath(BaseFolderName);
                    }
                    else
                    {
                        FileName = Path.GetFileName(FilePath);
                        argPath = GetSelectedSourcePath(BaseFolderName + @"\" + FileName);
                    }
                }
            }
            catch (Exception exception)
            {
                ProjectData.SetProjectError(exception);
                Exception e;
                e = exception;
                argPath = "";
                if (!m_ReleaseVersion)
                {
                    MessageBox.Show(e.Message.ToString(), "GetSourcePath");
                }

                ProjectData.ClearProjectError();
            }

            return argPath;
        }


    }
}
