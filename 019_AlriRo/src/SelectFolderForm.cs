/*
 * Shows a folder picker and leaves the user's choice in SelectedFolderPath once the form closes.
 * Every toolbar button, list double-click and the confirm arrow goes through
 * PopulateSubFolderPaths. That method sets the text box, m_CurrentFolderPath, the list, the
 * checked button and whether OK is enabled. It can list fixed drives, removable drives, network
 * computers, the disk shares of a UNC root, or the sub-folders of an ordinary directory. Network
 * computers are found on a worker thread, which stops when m_IsStoppedNetworkThread is set and
 * sends list updates to the UI thread through Invoke and BeginInvoke. When a path cannot be
 * opened, a timer blinks the "Folder Not Found" label.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using Archive_SelriRa;

namespace AlriRo
{
    /// <summary>
    /// Callers read SelectedFolderPath after the form closes. The close picture leaves it as the
    /// constructor set it (empty), Local sets FOCUSCUT_LOCAL, and OK sets it only to FOCUSCUT_LOCAL
    /// or to a path that Directory.Exists accepts.
    /// </summary>
    public class SelectFolderForm : BaseFormGradient
    {
        #region Constants.
        /// <summary>
        /// Works both as a possible result and as a pseudo-folder name typed in the text box; no
        /// code checks it against the disk.
        /// </summary>
        public const string FOCUSCUT_LOCAL = "FOCUSCUT_LOCAL";
        /// <summary>
        /// Milliseconds between blinks of the not-found label.
        /// </summary>
        private const int TIMER_INTERVAL = 250;
        /// <summary>
        /// Number of ticks per blink run: 25 ticks of 250 ms each is about 6.25 seconds, with the
        /// label's visibility flipped on each tick.
        /// </summary>
        private const int TIMER_LENGTH = 25;
        /// <summary>
        /// These pseudo-folder names are shown in the text box in place of real paths;
        /// PopulateSubFolderPaths and OkCtrl_MouseClick compare text against them with exact,
        /// case-sensitive equality.
        /// </summary>
        private const string DESKTOP_FOLDER_NAME = "Desktop"; // Do not i18n
        private const string COMPUTER_FOLDER_NAME = "Computer"; // Do not i18n
        private const string REMOVABLES_FOLDER_NAME = "Removables"; // Do not i18n
        private const string NETWORK_FOLDER_NAME = "Network"; // Do not i18n
        /// <summary>
        /// Added as the first entry of every ordinary folder listing; double-clicking it moves up
        /// one level, and the hover tooltip skips it.
        /// </summary>
        private const string PARENT_FOLDER = "...";
        #endregion

        #region Variable Declarations.
        /// <summary>
        /// The dialog's result; set only by OK, by Local, or through the public setter.
        /// </summary>
        private string m_SelectedFolderPath = string.Empty;
        /// <summary>
        /// Holds the real path being listed, which can differ from the text box: Computer and
        /// Removables views store the MyComputer special-folder path, the Desktop view stores the
        /// real desktop path, and the Network view stores the word "Network".
        /// </summary>
        private string m_CurrentFolderPath = string.Empty;
        /// <summary>
        /// When false, a folder on a removable drive gets an empty list with no "..." entry,
        /// although OK is still enabled for it.
        /// </summary>
        private bool m_IsExpandibleRemovable = false;
        /// <summary>
        /// Worker that runs AddNetworkComputers; at most one runs, because
        /// StartNetworkComputersThread returns early while it is alive.
        /// </summary>
        private Thread m_NetworkChildNodesThread;
        /// <summary>
        /// Set by the UI thread to ask the worker to stop. The worker polls it and clears it on
        /// exit, so a stop asked for before the worker starts is used up at its first check.
        /// </summary>
        private bool m_IsStoppedNetworkThread;
        /// <summary>
        /// Non-null only while AddNetworkComputers is scanning; StopNetworkThread waits for it to
        /// become null.
        /// </summary>
        private NetworkBrowserWithIpAddress m_IpAddressManager;
        /// <summary>
        /// Set by CloseAll so the worker skips its final Invoke that restores the Network icon.
        /// </summary>
        private bool m_IsClosing = false;
        /// <summary>
        /// Read only in SelectFolderForm_Load, where it shows or hides the Local button and its
        /// separator.
        /// </summary>
        private bool m_IsFocusLocalVisible = true;
        #endregion

        #region Designer Variables.
        private System.ComponentModel.IContainer components = null;
        private ToolTip ttSubFolderPaths;
        private ToolTip ttCurrentFolderPath;
        private ToolStrip tsMain;
        private ToolStripButton tsbDesktop;
        private ToolStripButton tsbComputer;
        private ToolStripButton tsbRemovables;
        private ToolStripButton tsbNetwork;
        private ToolStripButton tsbLocal;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparatorLocal;
        private Label lblSubFolderPaths;
        private ListBox lsbSubFolderPaths;
        private Label lblCurrentFolderPath;
        private TextBox txtCurrentFolderPath;
        private PictureBox pctClose;
        private PictureBox pctOk;
        private Label lblFolderNotFound;
        private System.Windows.Forms.Timer timerFolderNotFound;
        private PictureBox pctFolderConfirm;
        private Label lblSelectFolder;
        #endregion

        #region Properties.
        public string SelectedFolderPath
        {
            get { return m_SelectedFolderPath; }
            set { m_SelectedFolderPath = value; }
        }

        /// <summary>
        /// Setting this before Load changes which folder Load lists; OkCtrl_MouseClick also
        /// compares it with the typed text.
        /// </summary>
        public string CurrentFolderPath
        {
            get { return m_CurrentFolderPath; }
            set { m_CurrentFolderPath = value; }
        }

        /// <summary>
        /// Read each time a folder listing is built, so a change affects only the next listing.
        /// </summary>
        public bool IsExpandibleRemovable
        {
            get { return m_IsExpandibleRemovable; }
            set { m_IsExpandibleRemovable = value; }
        }

        public bool IsFocusLocalVisible
        {
            get { return m_IsFocusLocalVisible; }
            set { m_IsFocusLocalVisible = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// InitializeComponent must run first, because the skin calls and handler wiring use the
        /// controls it creates. The text box colours are set after the skin calls, so they are the
        /// last colours applied in this constructor.
        /// </summary>
        public SelectFolderForm(string startFolderPath, bool isExpandibleRemovable, bool isFocusLocalVisible)
        {
            InitializeComponent();
            m_IsExpandibleRemovable = isExpandibleRemovable;
            m_IsFocusLocalVisible = isFocusLocalVisible;

            LoadSpartacusSkin();
            ApplySpartacusSkinToToolStrip();
            ApplySpartacusSkin();

            txtCurrentFolderPath.BackColor = Color.YellowGreen;
            txtCurrentFolderPath.ForeColor = Color.Black;

            // Install PictureBox event handlers.
            pctClose.MouseEnter += new EventHandler(Picture_MouseEnter);
            pctClose.MouseLeave += new EventHandler(Picture_MouseLeave);
            pctClose.MouseDown += new MouseEventHandler(Picture_MouseDown);
            pctClose.MouseClick += new MouseEventHandler(CloseCtrl_MouseClick);

            // All three pictures share the hover and press handlers, which tell them apart by
            // comparing sender with each field; only the click handler differs.
            pctOk.MouseEnter += new EventHandler(Picture_MouseEnter);
            pctOk.MouseLeave += new EventHandler(Picture_MouseLeave);
            pctOk.MouseDown += new MouseEventHandler(Picture_MouseDown);
            pctOk.MouseClick += new MouseEventHandler(OkCtrl_MouseClick);

            pctFolderConfirm.MouseEnter += new EventHandler(Picture_MouseEnter);
            pctFolderConfirm.MouseLeave += new EventHandler(Picture_MouseLeave);
            pctFolderConfirm.MouseDown += new MouseEventHandler(Picture_MouseDown);
            pctFolderConfirm.MouseClick += new MouseEventHandler(FolderConfirmCtrl_MouseClick);

            // The start path is only stored here; nothing is listed until SelectFolderForm_Load.
            m_IsClosing = false;
            m_CurrentFolderPath = startFolderPath;
            m_SelectedFolderPath = string.Empty;
            m_IsStoppedNetworkThread = false;
        }

        /// <summary>
        /// Removable drives cannot be expanded and the Local button is shown.
        /// </summary>
        public SelectFolderForm(string startFolderPath)
           : this(startFolderPath, false, true)
        {

        }

        /// <summary>
        /// Starts from the MyComputer special-folder path, which PopulateSubFolderPaths treats as
        /// the Computer view.
        /// </summary>
        public SelectFolderForm()
            : this(Environment.GetFolderPath(Environment.SpecialFolder.MyComputer))
        {
        }

        /// <summary>
        /// The text box is left editable so the user can type a path and apply it with the confirm
        /// arrow or OK.
        /// </summary>
        private void SelectFolderForm_Load(object sender, EventArgs e)
        {
            toolStripSeparatorLocal.Visible = m_IsFocusLocalVisible;
            tsbLocal.Visible = m_IsFocusLocalVisible;
            txtCurrentFolderPath.ReadOnly = false;
            PopulateSubFolderPaths(m_CurrentFolderPath);
            tsMain.Focus();
        }
        #endregion

        #region ToolStrip Event Handlers
        /// <summary>
        /// StopAsyncNetworkThread only raises the stop flag and does not wait, so a running scan
        /// can still finish its current step while the new view is built.
        /// </summary>
        private void tsbDesktop_Click(object sender, EventArgs e)
        {
            StopAsyncNetworkThread();
            PopulateSubFolderPaths(DESKTOP_FOLDER_NAME);
        }

        private void tsbComputer_Click(object sender, EventArgs e)
        {
            StopAsyncNetworkThread();
            PopulateSubFolderPaths(COMPUTER_FOLDER_NAME);
        }

        private void tsbRemovables_Click(object sender, EventArgs e)
        {
            StopAsyncNetworkThread();
            PopulateSubFolderPaths(REMOVABLES_FOLDER_NAME);
        }

        private void tsbNetwork_Click(object sender, EventArgs e)
        {
            // Do not stop the thread ourself as a thread itself can stop it internally.
            // While a scan is still filling the Network view, the list is kept as it is.
            if ((m_CurrentFolderPath == NETWORK_FOLDER_NAME) && !m_IsStoppedNetworkThread &&
                (m_NetworkChildNodesThread != null) && m_NetworkChildNodesThread.IsAlive)
            {
                // Only the text box is reset. Returning here keeps PopulateSubFolderPaths from
                // clearing the list the running worker is still adding to.
                txtCurrentFolderPath.Text = NETWORK_FOLDER_NAME;
                return;
            }
            PopulateSubFolderPaths(NETWORK_FOLDER_NAME);
        }

        /// <summary>
        /// Closes at once with the marker as the result, with no OK step and no existence check.
        /// </summary>
        private void tsbLocal_Click(object sender, EventArgs e)
        {
            m_SelectedFolderPath = FOCUSCUT_LOCAL;
            CloseAll();
        }
        #endregion

        #region Control Event Handlers.
        /// <summary>
        /// Builds the target path from the selected entry and lists it. The view is read from the
        /// text box, which the user may have edited. Drive roots such as "C:\" from the Computer or
        /// Removables views and "\\NAME" entries from the Network view are used as they are. "..."
        /// goes to the parent folder. Any other entry is joined to m_CurrentFolderPath.
        /// </summary>
        private void lsbSubFolderPaths_DoubleClick(object sender, EventArgs e)
        {
            if (lsbSubFolderPaths.SelectedItem != null)
            {
                // Stops any scan before leaving the current view; without this the worker would
                // keep adding computers to the new listing.
                StopAsyncNetworkThread();
                string folderPath = string.Empty;
                string selectedPath = lsbSubFolderPaths.SelectedItem.ToString();
                bool isRootPath = false;
                string currentRootPath = txtCurrentFolderPath.Text;

                if (currentRootPath == COMPUTER_FOLDER_NAME)
                {
                    folderPath = selectedPath;
                }
                else if (currentRootPath == REMOVABLES_FOLDER_NAME)
                {
                    folderPath = selectedPath;
                }
                else if (currentRootPath == NETWORK_FOLDER_NAME)
                {
                    folderPath = selectedPath;
                    isRootPath = true;
                }
                else if (selectedPath == PARENT_FOLDER)
                {
                    // Backslashes become the platform separator so GetDirectoryName can split the
                    // path, e.g. "C:\Users\x" gives "C:\Users". At a root such as "C:\" it returns
                    // null, Directory.Exists(null) is false, and nothing happens.
                    folderPath = Path.GetDirectoryName(m_CurrentFolderPath.Replace('\\', Path.DirectorySeparatorChar));
                }
                else
                {
                    folderPath = m_CurrentFolderPath;
                    // Avoids a doubled separator: "C:\" + "Users" gives "C:\Users", while
                    // "C:\Users" + "x" gives "C:\Users\x"; a root such as "/" ends in "/".
                    if (string.IsNullOrEmpty(folderPath) || folderPath.EndsWith(@"\") || folderPath.EndsWith("/"))
                    {
                        folderPath += selectedPath; // Relative path.
                    }
                    else
                    {
                        folderPath += @"\" + selectedPath; // Relative path.
                    }
                }

                // Network computer entries skip the existence check; PopulateSubFolderPaths sees
                // them as UNC roots and lists their shares.
                if (isRootPath)
                {
                    PopulateSubFolderPaths(folderPath);
                }
                else if (Directory.Exists(folderPath))
                {
                    PopulateSubFolderPaths(folderPath);
                }
            }
        }

        /// <summary>
        /// Selects the item under the pointer as it moves and sets a tooltip with its full path.
        /// IndexFromPoint returns a negative value when no item is there, and the selection changes
        /// only when the pointer reaches a different item. The path is joined with the same rule as
        /// the double-click handler.
        /// </summary>
        private void lsbSubFolderPaths_MouseMove(object sender, MouseEventArgs e)
        {
            Point position = new Point(e.X, e.Y);
            int selectedIndex = lsbSubFolderPaths.IndexFromPoint(position);
            bool cond = (selectedIndex >= 0) && (selectedIndex < lsbSubFolderPaths.Items.Count);
            if (cond)
            {
                cond = (lsbSubFolderPaths.SelectedIndex != selectedIndex);
            }
            if (cond)
            {
                lsbSubFolderPaths.SelectedIndex = selectedIndex;
                string selectedPath = lsbSubFolderPaths.Items[selectedIndex].ToString();
                cond = (selectedPath != PARENT_FOLDER);
                if (cond)
                {
                    string combinedPath = m_CurrentFolderPath;
                    if (string.IsNullOrEmpty(combinedPath) || combinedPath.EndsWith(@"\") || combinedPath.EndsWith("/"))
                    {
                        combinedPath += selectedPath;
                    }
                    else
                    {
                        combinedPath += @"\" + selectedPath;
                    }
                    ttSubFolderPaths.SetToolTip(lsbSubFolderPaths, combinedPath);
                }
            }
        }

        /// <summary>
        /// Clears the hover selection so no item stays highlighted once the pointer is outside the
        /// list.
        /// </summary>
        private void lsbSubFolderPaths_MouseLeave(object sender, EventArgs e)
        {
            lsbSubFolderPaths.SelectedItem = null;
        }

        private void txtCurrentFolderPath_MouseEnter(object sender, EventArgs e)
        {
            // The full text is shown because a long path may be wider than the box.
            ttCurrentFolderPath.SetToolTip(txtCurrentFolderPath, txtCurrentFolderPath.Text);
        }

        private void txtCurrentFolderPath_MouseLeave(object sender, EventArgs e)
        {
            ttCurrentFolderPath.RemoveAll();
        }

        private void CloseCtrl_MouseClick(object sender, MouseEventArgs e)
        {
            // Closes without touching SelectedFolderPath.
            CloseAll();
        }

        /// <summary>
        /// Turns the typed text into a real path, then accepts it or signals failure. Remapping
        /// happens only when the text differs, ignoring case, from m_CurrentFolderPath. For
        /// example, text "Desktop" differs from the stored desktop path and is mapped back to it.
        /// Text matching the current path is used as is.
        /// </summary>
        private void OkCtrl_MouseClick(object sender, MouseEventArgs e)
        {
            string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            string myComputer = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
            string txtPath = txtCurrentFolderPath.Text;

            if (string.Compare(txtPath, m_CurrentFolderPath, true) != 0)
            {
                if (txtPath == COMPUTER_FOLDER_NAME ||
                     (string.Compare(txtPath, myComputer, true) == 0))
                {
                    m_CurrentFolderPath = myComputer;
                }
                else if (txtPath == REMOVABLES_FOLDER_NAME)
                {
                    m_CurrentFolderPath = myComputer;
                }
                else if (txtPath == NETWORK_FOLDER_NAME)
                {
                    m_CurrentFolderPath = NETWORK_FOLDER_NAME;
                }
                else if (txtPath == FOCUSCUT_LOCAL)
                {
                    m_CurrentFolderPath = FOCUSCUT_LOCAL;
                }
                else if (txtPath == DESKTOP_FOLDER_NAME ||
                            (string.Compare(txtPath, desktop, true) == 0))
                {
                    m_CurrentFolderPath = desktop;
                }
                else // This includes drive letters also.
                {
                    m_CurrentFolderPath = txtPath;
                }
            }

            // The Local marker is accepted without a disk check; everything else must exist as a
            // directory.
            if (m_CurrentFolderPath == FOCUSCUT_LOCAL ||
                 Directory.Exists(m_CurrentFolderPath))
            {
                m_SelectedFolderPath = m_CurrentFolderPath;
                CloseAll();
            }
            else
            {
                // Failure path: OK is greyed, the list is emptied, and the not-found label blinks
                // for TIMER_LENGTH ticks.
                ChangeOkButton_EnableProperty(false);
                lsbSubFolderPaths.Items.Clear();
                timerFolderNotFound.Tag = TIMER_LENGTH;
                timerFolderNotFound.Interval = TIMER_INTERVAL;
                timerFolderNotFound.Start();
            }
        }

        private void FolderConfirmCtrl_MouseClick(object sender, MouseEventArgs e)
        {
            StopAsyncNetworkThread();
            string sFolderPath = txtCurrentFolderPath.Text;
            // PopulateSubFolderPaths also reads pseudo names here, so typing "Network" or
            // "Computer" opens that view.
            PopulateSubFolderPaths(sFolderPath);
        }
        #endregion

        #region Picture Event Handlers.
        /// <summary>
        /// Each hover builds a new Bitmap from the resource and passes it to
        /// CustomColorMatrix.AdjustBrightness with -25. A disabled OK picture gets no hover image,
        /// so it keeps its greyscale look.
        /// </summary>
        private void Picture_MouseEnter(object sender, EventArgs e)
        {
            Bitmap bitmap = null;
            PictureBox pictureBox = (PictureBox)sender;
            if (pictureBox == pctOk)
            {
                if (pictureBox.Enabled)
                {
                    bitmap = new Bitmap(Properties.Resources.Ok64);
                }
            }
            else if (pictureBox == pctClose)
            {
                bitmap = new Bitmap(Properties.Resources.Close64);
            }
            else if (pictureBox == pctFolderConfirm)
            {
                bitmap = new Bitmap(Properties.Resources.RightArrow64);
            }
            if (bitmap != null)
            {
                pictureBox.Image = CustomColorMatrix.AdjustBrightness(bitmap, -25);
            }
        }

        /// <summary>
        /// Puts back the plain resource image; a disabled OK picture keeps the greyscale image from
        /// ChangeOkButton_EnableProperty.
        /// </summary>
        private void Picture_MouseLeave(object sender, EventArgs e)
        {
            PictureBox pictureBox = (PictureBox)sender;
            if (pictureBox == pctOk)
            {
                if (pictureBox.Enabled)
                {
                    pictureBox.Image = Properties.Resources.Ok64;
                }
            }
            else if (pictureBox == pctClose)
            {
                pictureBox.Image = Properties.Resources.Close64;
            }
            else if (pictureBox == pctFolderConfirm)
            {
                pictureBox.Image = Properties.Resources.RightArrow64;
            }
        }

        /// <summary>
        /// Like the hover handler but with -50. There is no MouseUp handler, so the pressed image
        /// stays until the pointer leaves.
        /// </summary>
        private void Picture_MouseDown(object sender, MouseEventArgs e)
        {
            Bitmap bitmap = null;
            PictureBox pictureBox = (PictureBox)sender;
            if (pictureBox == pctOk)
            {
                if (pictureBox.Enabled)
                {
                    bitmap = new Bitmap(Properties.Resources.Ok64);
                }
            }
            else if (pictureBox == pctClose)
            {
                bitmap = new Bitmap(Properties.Resources.Close64);
            }
            else if (pictureBox == pctFolderConfirm)
            {
                bitmap = new Bitmap(Properties.Resources.RightArrow64);
            }
            if (bitmap != null)
            {
                pictureBox.Image = CustomColorMatrix.AdjustBrightness(bitmap, -50);
            }
        }
        #endregion

        #region Timer Event Handlers
        /// <summary>
        /// Tag holds the ticks left, parsed back from its string form. Trace from 25: each tick
        /// lowers it by one and flips the label; the 25th tick reaches 0, stops the timer and
        /// leaves the label visible. If Tag does not parse, remainingPeriod stays 0 and the timer
        /// stops at once with the label shown.
        /// </summary>
        private void timerFolderNotFound_Tick(object sender, EventArgs e)
        {
            int remainingPeriod = 0;
            if (int.TryParse(timerFolderNotFound.Tag.ToString(), out remainingPeriod))
            {
                if (remainingPeriod > 0)
                {
                    remainingPeriod--;
                }
                lblFolderNotFound.Visible = !lblFolderNotFound.Visible;
                timerFolderNotFound.Tag = remainingPeriod;
            }
            if (remainingPeriod == 0)
            {
                timerFolderNotFound.Stop();
                lblFolderNotFound.Visible = true;
            }
        }
        #endregion

        #region ToolStrip Filling
        /// <summary>
        /// Builds the tool strip renderer from UiSettings colours and angles; Invalidate repaints
        /// the strip with it.
        /// </summary>
        private void ApplySpartacusSkinToToolStrip()
        {
            tsMain.Renderer =
                new CustomToolStripRenderer(UiSettings.ToolStripStartColor,
                                             UiSettings.ToolStripEndColor,
                                             UiSettings.ToolStripGradientAngle,
                                             UiSettings.ToolStripSelectionStartColor,
                                             UiSettings.ToolStripSelectionEndColor,
                                             UiSettings.ToolStripSelectionGradientAngle,
                                             UiSettings.TextColor);
            tsMain.Invalidate();
        }

        /// <summary>
        /// Resets the shared view state first (timer, button checks, label, list), then branches on
        /// folderPath to the pseudo views, a UNC root, or an ordinary directory. Each branch sets
        /// the text box, m_CurrentFolderPath, the checked button and whether OK is enabled.
        /// </summary>
        private void PopulateSubFolderPaths(string folderPath)
        {
            timerFolderNotFound.Stop();
            UncheckToolStripButtonItems();
            lblFolderNotFound.Visible = false;
            lsbSubFolderPaths.Items.Clear();
            string desktopFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            string myComputerFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);

            // Lists fixed drives only; OK is disabled because this view is not itself a folder.
            if (folderPath == COMPUTER_FOLDER_NAME ||
                 (string.Compare(folderPath, myComputerFolderPath, true) == 0))
            {
                txtCurrentFolderPath.Text = COMPUTER_FOLDER_NAME;
                m_CurrentFolderPath = myComputerFolderPath;
                DriveInfo[] drives = DriveInfo.GetDrives();
                foreach (DriveInfo driveInfo in drives)
                {
                    if (driveInfo.DriveType == DriveType.Fixed)
                    {
                        lsbSubFolderPaths.Items.Add(driveInfo.RootDirectory.ToString());
                    }
                }
                ChangeOkButton_EnableProperty(false);
                tsbComputer.Checked = true;
            }
            else if (folderPath == REMOVABLES_FOLDER_NAME)
            {
                // Lists removable drive roots, except ones whose root is "a:\" or "b:\" (compared
                // ignoring case).
                txtCurrentFolderPath.Text = REMOVABLES_FOLDER_NAME;
                m_CurrentFolderPath = myComputerFolderPath;
                DriveInfo[] drives = DriveInfo.GetDrives();
                foreach (DriveInfo driveInfo in drives)
                {
                    if (driveInfo.DriveType == DriveType.Removable)
                    {
                        string rootDir = driveInfo.RootDirectory.ToString();
                        if ((string.Compare(rootDir, "a:\\", true) != 0) &&
                             (string.Compare(rootDir, "b:\\", true) != 0))
                        {
                            lsbSubFolderPaths.Items.Add(rootDir);
                        }
                    }
                }
                ChangeOkButton_EnableProperty(false);
                tsbRemovables.Checked = true;
            }
            else if (folderPath == NETWORK_FOLDER_NAME)
            {
                txtCurrentFolderPath.Text = NETWORK_FOLDER_NAME;
                m_CurrentFolderPath = NETWORK_FOLDER_NAME;
                // The list was cleared above and is filled by the worker; if a worker is already
                // alive, no new one starts.
                StartNetworkComputersThread();
                ChangeOkButton_EnableProperty(false);
                tsbNetwork.Checked = true;
            }
            else if (folderPath == FOCUSCUT_LOCAL)
            {
                // No listing is built; OK is enabled so the marker can be accepted.
                txtCurrentFolderPath.Text = FOCUSCUT_LOCAL;
                m_CurrentFolderPath = FOCUSCUT_LOCAL;
                ChangeOkButton_EnableProperty(true);
                tsbLocal.Checked = true;
            }
            else
            {
                bool cond = true;
                List<string> pathList = new List<string>();
                // For a UNC root such as "\\SERVER", Substring(2) gives "SERVER" for
                // ShareCollection.GetShares. Only disk shares are kept and then sorted. A null
                // collection sets cond false and leads to the failure branch.
                if (IsRootUnc(folderPath))
                {
                    txtCurrentFolderPath.Text = folderPath;
                    m_CurrentFolderPath = folderPath;
                    ShareCollection sc = ShareCollection.GetShares(m_CurrentFolderPath.Substring(2));
                    cond = (sc != null);
                    if (cond)
                    {
                        foreach (Share share in sc)
                        {
                            if (share.ShareType == ShareType.Disk)
                            {
                                pathList.Add(share.ToString());
                            }

                        }
                    }
                    if (cond && (pathList.Count > 0))
                    {
                        pathList.Sort();
                    }
                }
                else
                {
                    // Either the pseudo name or the real desktop path shows "Desktop" in the box,
                    // while m_CurrentFolderPath holds the real path.
                    if (folderPath == DESKTOP_FOLDER_NAME ||
                           (string.Compare(folderPath, desktopFolderPath, true) == 0))
                    {
                        txtCurrentFolderPath.Text = DESKTOP_FOLDER_NAME;
                        m_CurrentFolderPath = desktopFolderPath;
                    }
                    else
                    {
                        txtCurrentFolderPath.Text = folderPath;
                        m_CurrentFolderPath = folderPath;
                    }
                    // If the folder exists but listing throws UnauthorizedAccessException, cond
                    // stays true, so the folder opens with just "..." and OK enabled.
                    cond = Directory.Exists(m_CurrentFolderPath);
                    if (cond)
                    {
                        try
                        {
                            pathList = Directory.GetDirectories(m_CurrentFolderPath).ToList<string>();
                        }
                        catch (UnauthorizedAccessException)
                        {
                            // A folder the user may not list is opened with no sub-folders.
                        }
                    }
                }
                if (cond)
                {
                    DriveInfo[] drives = DriveInfo.GetDrives();
                    // The path counts as a removable drive if it starts with that drive's root,
                    // ignoring case, e.g. "E:\photos" when E: is removable.
                    var drivesQuery = from d in drives
                                      where d.DriveType == DriveType.Removable &&
                                      m_CurrentFolderPath.StartsWith(d.RootDirectory.ToString(),
                                      StringComparison.InvariantCultureIgnoreCase)
                                      select d;
                    bool isUSBDrive = ((drivesQuery != null) && (drivesQuery.Count() > 0));
                    // If the path is on a removable drive that may not be expanded, the list stays
                    // empty, but OK is still enabled below so the drive can be chosen.
                    if ((!isUSBDrive) ||
                        ((isUSBDrive) && m_IsExpandibleRemovable))
                    {
                        lsbSubFolderPaths.Items.Add(PARENT_FOLDER);
                        foreach (string path in pathList)
                        {
                            // Only the last path segment is shown, e.g. "C:\Users\x" shows "x";
                            // the double-click handler joins it back onto m_CurrentFolderPath.
                            string dirName = Path.GetFileName(path);
                            lsbSubFolderPaths.Items.Add(dirName);
                        }
                    }
                    if (m_CurrentFolderPath.StartsWith(@"\\"))
                    {
                        tsbNetwork.Checked = true;
                    }
                    else if (isUSBDrive)
                    {
                        tsbRemovables.Checked = true;
                    }
                    else if ((string.Compare(m_CurrentFolderPath, desktopFolderPath, true) == 0) ||
                              m_CurrentFolderPath.StartsWith(desktopFolderPath, StringComparison.InvariantCultureIgnoreCase))
                    {
                        tsbDesktop.Checked = true;
                    }
                    else
                    {
                        tsbComputer.Checked = true;
                    }
                    ChangeOkButton_EnableProperty(true);
                }
                else
                {
                    // The list was already cleared at the top, so a failed path leaves it empty
                    // while the label blinks.
                    ChangeOkButton_EnableProperty(false);
                    timerFolderNotFound.Tag = TIMER_LENGTH;
                    timerFolderNotFound.Interval = TIMER_INTERVAL;
                    timerFolderNotFound.Start();
                }
            }
        }

        private void UncheckToolStripButtonItems()
        {
            // Separators are skipped by the type check; only buttons carry a checked state.
            foreach (ToolStripItem item in tsMain.Items)
            {
                if (item is ToolStripButton)
                {
                    ((ToolStripButton)item).Checked = false;
                }
            }
        }

        /// <summary>
        /// Returns early while a worker is alive, which keeps only one scan at a time.
        /// </summary>
        private void StartNetworkComputersThread()
        {
            if ((m_NetworkChildNodesThread != null) && m_NetworkChildNodesThread.IsAlive)
            {
                return;
            }
            m_NetworkChildNodesThread =
                new Thread(new ThreadStart(delegate()
                {
                    AddNetworkComputers();
                }));
            m_NetworkChildNodesThread.Start();
        }

        /// <summary>
        /// Runs on the worker thread. A stop that is already pending is used up and the scan never
        /// starts. Otherwise it shows the waiting icon and clears the list through a synchronous
        /// Invoke. It then polls the scanner, adding computers from each newly completed address
        /// range. When the scan finishes or is stopped, it shuts the scanner down and restores the
        /// icon.
        /// </summary>
        private void AddNetworkComputers()
        {
            if (m_IsStoppedNetworkThread)
            {
                m_IsStoppedNetworkThread = false;
                return;
            }
            this.Invoke(new MethodInvoker(delegate
            {
                tsbNetwork.Image = Properties.Resources.Waiting;
                lsbSubFolderPaths.Items.Clear();
            }));

            int tpfsUpdatedCount = 0;
            bool isFinished = false;

            m_IpAddressManager = new NetworkBrowserWithIpAddress();
            m_IpAddressManager.StartScanNetworkComputers();
            while (!isFinished)
            {
                if (m_IsStoppedNetworkThread)
                {
                    break;
                }
                if (tpfsUpdatedCount < m_IpAddressManager.IpAddressRangesCompletedCount)
                {
                    // Only ranges finished since the last pass are read: if 2 were handled and 5
                    // are now complete, ranges 2, 3 and 4 are processed.
                    int workingCompletedCount = tpfsUpdatedCount;
                    tpfsUpdatedCount = m_IpAddressManager.IpAddressRangesCompletedCount;
                    for (int i = workingCompletedCount; i < tpfsUpdatedCount; i++)
                    {
                        IEnumerable<IpProperties> query =
                            from record in m_IpAddressManager.IpAddressRangesList[i].IpPropertiesList
                            where (record.IsAvailable)
                            select record;

                        int totalAvailablekCount = query.Count();
                        if (totalAvailablekCount > 0)
                        {
                            for (int j = 0; j < totalAvailablekCount; j++)
                            {
                                IpProperties ipProperties = query.ElementAt(j);
                                // The host name is cut at its first dot and prefixed, e.g.
                                // "pc1.lan" becomes "\\pc1", which IsRootUnc accepts.
                                string computerName = ipProperties.HostName;
                                int pos1 = computerName.IndexOf('.');
                                if (pos1 != -1)
                                {
                                    computerName = computerName.Substring(0, pos1);
                                }
                                computerName = @"\\" + computerName;
                                // BeginInvoke lets the worker continue without waiting for the UI
                                // thread; computerName is declared inside the loop, so each
                                // delegate keeps its own name.
                                this.BeginInvoke(new MethodInvoker(delegate
                                {
                                    lsbSubFolderPaths.Items.Add(computerName);
                                }));
                                if (m_IsStoppedNetworkThread)
                                {
                                    break;
                                }
                            }
                        }
                        if (m_IsStoppedNetworkThread)
                        {
                            break;
                        }
                    }
                }
                // Done when the scanner reports full checking and every range has been handled, or
                // when a stop was asked for.
                isFinished = (((m_IpAddressManager.IsFullChecked) &&
                                tpfsUpdatedCount == m_IpAddressManager.IpAddressRangesTotalCount) ||
                                m_IsStoppedNetworkThread);
            }
            // Setting the manager to null is what lets the waiting loop in StopNetworkThread end.
            m_IpAddressManager.KillThreads();
            m_IpAddressManager = null;
            // Skipped once CloseAll has started, because the form is then being closed.
            if (!m_IsClosing)
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    tsbNetwork.Image = Properties.Resources.Network;
                }));
            }
            // Clearing the flag here keeps the next scan from stopping right away at its first
            // check.
            m_IsStoppedNetworkThread = false;
        }

        /// <summary>
        /// Builds a new bitmap each call; the disabled state uses CustomColorMatrix.MakeGrayscale,
        /// and a disabled PictureBox gets no mouse clicks, so OkCtrl_MouseClick cannot run.
        /// </summary>
        private void ChangeOkButton_EnableProperty(bool isEnabled)
        {
            pctOk.Enabled = isEnabled;
            Bitmap bitmap = new Bitmap(Properties.Resources.Ok64);
            if (isEnabled)
            {
                pctOk.Image = bitmap;
            }
            else
            {
                pctOk.Image = CustomColorMatrix.MakeGrayscale(bitmap);
            }
        }

        /// <summary>
        /// Used by CloseAll: raises the stop flag, then holds the calling thread in an empty loop
        /// until the worker sets the manager to null or ends.
        /// </summary>
        private void StopNetworkThread()
        {
            if ((m_NetworkChildNodesThread != null) && m_NetworkChildNodesThread.IsAlive)
            {
                m_IsStoppedNetworkThread = true;
                do
                {
                } while ((m_IpAddressManager != null) && m_NetworkChildNodesThread.IsAlive);
            }
        }

        /// <summary>
        /// Raises the stop flag and restores the Network icon at once without waiting; the worker
        /// clears the flag itself when it exits.
        /// </summary>
        private void StopAsyncNetworkThread()
        {
            if ((m_NetworkChildNodesThread != null) && m_NetworkChildNodesThread.IsAlive)
            {
                m_IsStoppedNetworkThread = true;
                tsbNetwork.Image = Properties.Resources.Network;
            }
        }
        #endregion

        #region Miscellaneous
        private void CloseAll()
        {
            // The flag is set before stopping the worker, so the worker skips its final Invoke
            // while the UI thread waits in StopNetworkThread.
            m_IsClosing = true;
            StopNetworkThread();
            Close();
        }

        /// <summary>
        /// True only for exactly two backslashes that are both at the start: "\\SERVER" is true,
        /// "\\SERVER\share" has three and "C:\" has one. Because &amp;&amp; short-circuits, the
        /// index reads happen only after the count is 2, so the string has at least two characters.
        /// </summary>
        private bool IsRootUnc(string folderPath)
        {
            return (folderPath.Count(c => c == '\\') == 2) &&
                    (folderPath[0] == '\\' && folderPath[1] == '\\');
        }
        #endregion

        #region Designer
        protected override void Dispose(bool disposing)
        {
            // components owns the two tooltips and the timer, which were created with it in
            // InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires the list, text box, toolbar, timer and Load
        /// handlers; the picture click and hover handlers are wired in the constructor instead.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ttSubFolderPaths = new ToolTip(this.components);
            this.ttCurrentFolderPath = new ToolTip(this.components);
            this.tsMain = new ToolStrip();
            this.tsbDesktop = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.tsbComputer = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.tsbRemovables = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.tsbNetwork = new ToolStripButton();
            this.toolStripSeparatorLocal = new ToolStripSeparator();
            this.tsbLocal = new ToolStripButton();
            this.lblSubFolderPaths = new Label();
            this.lsbSubFolderPaths = new ListBox();
            this.lblCurrentFolderPath = new Label();
            this.txtCurrentFolderPath = new TextBox();
            this.lblFolderNotFound = new Label();
            this.timerFolderNotFound = new System.Windows.Forms.Timer(this.components);
            this.pctFolderConfirm = new PictureBox();
            this.pctOk = new PictureBox();
            this.pctClose = new PictureBox();
            this.lblSelectFolder = new Label();
            this.tsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctFolderConfirm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctClose)).BeginInit();
            this.SuspendLayout();
            // 
            // tsMain
            // 
            this.tsMain.AutoSize = false;
            this.tsMain.Dock = DockStyle.Left;
            this.tsMain.GripStyle = ToolStripGripStyle.Hidden;
            this.tsMain.Items.AddRange(new ToolStripItem[] {
            this.tsbDesktop,
            this.toolStripSeparator1,
            this.tsbComputer,
            this.toolStripSeparator2,
            this.tsbRemovables,
            this.toolStripSeparator3,
            this.tsbNetwork,
            this.toolStripSeparatorLocal,
            this.tsbLocal});
            this.tsMain.Location = new Point(0, 0);
            this.tsMain.Name = "tsMain";
            this.tsMain.Size = new Size(111, 485);
            this.tsMain.TabIndex = 1;
            this.tsMain.Text = "toolStrip1";
            // 
            // tsbDesktop
            // 
            this.tsbDesktop.Font = new Font("Tahoma", 14.25F);
            this.tsbDesktop.Image = Properties.Resources.Desktop;
            this.tsbDesktop.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbDesktop.ImageTransparentColor = Color.Magenta;
            this.tsbDesktop.Name = "tsbDesktop";
            this.tsbDesktop.Size = new Size(109, 59);
            this.tsbDesktop.Text = "Desktop";
            this.tsbDesktop.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tsbDesktop.Click += new EventHandler(this.tsbDesktop_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(109, 6);
            // 
            // tsbComputer
            // 
            this.tsbComputer.Font = new Font("Tahoma", 14.25F);
            this.tsbComputer.Image = Properties.Resources.MyComputer;
            this.tsbComputer.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbComputer.ImageTransparentColor = Color.Magenta;
            this.tsbComputer.Name = "tsbComputer";
            this.tsbComputer.Size = new Size(109, 59);
            this.tsbComputer.Text = "Computer";
            this.tsbComputer.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tsbComputer.Click += new EventHandler(this.tsbComputer_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(109, 6);
            // 
            // tsbRemovables
            // 
            this.tsbRemovables.Font = new Font("Tahoma", 14.25F);
            this.tsbRemovables.Image = Properties.Resources.pendrive;
            this.tsbRemovables.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbRemovables.ImageTransparentColor = Color.Magenta;
            this.tsbRemovables.Name = "tsbRemovables";
            this.tsbRemovables.Size = new Size(109, 59);
            this.tsbRemovables.Text = "USB";
            this.tsbRemovables.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tsbRemovables.Click += new EventHandler(this.tsbRemovables_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(109, 6);
            // 
            // tsbNetwork
            // 
            this.tsbNetwork.Font = new Font("Tahoma", 14.25F);
            this.tsbNetwork.Image = Properties.Resources.Network;
            this.tsbNetwork.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbNetwork.ImageTransparentColor = Color.Magenta;
            this.tsbNetwork.Name = "tsbNetwork";
            this.tsbNetwork.Size = new Size(109, 59);
            this.tsbNetwork.Text = "Network";
            this.tsbNetwork.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tsbNetwork.Click += new EventHandler(this.tsbNetwork_Click);
            // 
            // toolStripSeparatorLocal
            // 
            this.toolStripSeparatorLocal.Name = "toolStripSeparatorLocal";
            this.toolStripSeparatorLocal.Size = new Size(109, 6);
            // 
            // tsbLocal
            // 
            this.tsbLocal.Font = new Font("Tahoma", 14.25F);
            this.tsbLocal.Image = Properties.Resources.Focus;
            this.tsbLocal.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbLocal.ImageTransparentColor = Color.Magenta;
            this.tsbLocal.Name = "tsbLocal";
            this.tsbLocal.Size = new Size(109, 59);
            this.tsbLocal.Text = "Local";
            this.tsbLocal.TextImageRelation = TextImageRelation.ImageAboveText;
            this.tsbLocal.Click += new EventHandler(this.tsbLocal_Click);
            // 
            // lblSubFolderPaths
            // 
            this.lblSubFolderPaths.AutoSize = true;
            this.lblSubFolderPaths.BackColor = Color.Transparent;
            this.lblSubFolderPaths.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblSubFolderPaths.Location = new Point(114, 119);
            this.lblSubFolderPaths.Name = "lblSubFolderPaths";
            this.lblSubFolderPaths.Size = new Size(128, 25);
            this.lblSubFolderPaths.TabIndex = 12;
            this.lblSubFolderPaths.Text = "Sub Folders";
            // 
            // lsbSubFolderPaths
            // 
            this.lsbSubFolderPaths.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.lsbSubFolderPaths.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lsbSubFolderPaths.FormattingEnabled = true;
            this.lsbSubFolderPaths.ItemHeight = 25;
            this.lsbSubFolderPaths.Location = new Point(117, 150);
            this.lsbSubFolderPaths.Name = "lsbSubFolderPaths";
            this.lsbSubFolderPaths.Size = new Size(454, 279);
            this.lsbSubFolderPaths.TabIndex = 13;
            this.lsbSubFolderPaths.DoubleClick += new EventHandler(this.lsbSubFolderPaths_DoubleClick);
            this.lsbSubFolderPaths.MouseLeave += new EventHandler(this.lsbSubFolderPaths_MouseLeave);
            this.lsbSubFolderPaths.MouseMove += new MouseEventHandler(this.lsbSubFolderPaths_MouseMove);
            // 
            // lblCurrentFolderPath
            // 
            this.lblCurrentFolderPath.AutoSize = true;
            this.lblCurrentFolderPath.BackColor = Color.Transparent;
            this.lblCurrentFolderPath.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentFolderPath.Location = new Point(114, 55);
            this.lblCurrentFolderPath.Name = "lblCurrentFolderPath";
            this.lblCurrentFolderPath.Size = new Size(164, 25);
            this.lblCurrentFolderPath.TabIndex = 10;
            this.lblCurrentFolderPath.Text = "Current Folder";
            // 
            // txtCurrentFolderPath
            // 
            this.txtCurrentFolderPath.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.txtCurrentFolderPath.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.txtCurrentFolderPath.Location = new Point(117, 85);
            this.txtCurrentFolderPath.Name = "txtCurrentFolderPath";
            this.txtCurrentFolderPath.Size = new Size(409, 31);
            this.txtCurrentFolderPath.TabIndex = 11;
            this.txtCurrentFolderPath.MouseEnter += new EventHandler(this.txtCurrentFolderPath_MouseEnter);
            this.txtCurrentFolderPath.MouseLeave += new EventHandler(this.txtCurrentFolderPath_MouseLeave);
            // 
            // lblFolderNotFound
            // 
            this.lblFolderNotFound.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblFolderNotFound.AutoSize = true;
            this.lblFolderNotFound.BackColor = Color.Transparent;
            this.lblFolderNotFound.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblFolderNotFound.Location = new Point(114, 457);
            this.lblFolderNotFound.Name = "lblFolderNotFound";
            this.lblFolderNotFound.Size = new Size(195, 25);
            this.lblFolderNotFound.TabIndex = 17;
            this.lblFolderNotFound.Text = "Folder Not Found";
            this.lblFolderNotFound.Visible = false;
            // 
            // timerFolderNotFound
            // 
            this.timerFolderNotFound.Tick += new EventHandler(this.timerFolderNotFound_Tick);
            // 
            // pctFolderConfirm
            // 
            this.pctFolderConfirm.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.pctFolderConfirm.BackColor = Color.Transparent;
            this.pctFolderConfirm.Image = Properties.Resources.RightArrow64;
            this.pctFolderConfirm.Location = new Point(530, 85);
            this.pctFolderConfirm.Name = "pctFolderConfirm";
            this.pctFolderConfirm.Size = new Size(32, 31);
            this.pctFolderConfirm.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pctFolderConfirm.TabIndex = 18;
            this.pctFolderConfirm.TabStop = false;
            // 
            // pctOk
            // 
            this.pctOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.pctOk.BackColor = Color.Transparent;
            this.pctOk.Image = Properties.Resources.Ok64;
            this.pctOk.Location = new Point(521, 432);
            this.pctOk.Name = "pctOk";
            this.pctOk.Size = new Size(50, 50);
            this.pctOk.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pctOk.TabIndex = 15;
            this.pctOk.TabStop = false;
            // 
            // pctClose
            // 
            this.pctClose.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.pctClose.BackColor = Color.Transparent;
            this.pctClose.Image = Properties.Resources.Close64;
            this.pctClose.Location = new Point(521, 4);
            this.pctClose.Name = "pctClose";
            this.pctClose.Size = new Size(50, 50);
            this.pctClose.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pctClose.TabIndex = 14;
            this.pctClose.TabStop = false;
            // 
            // lblSelectFolder
            // 
            this.lblSelectFolder.Anchor = AnchorStyles.Top;
            this.lblSelectFolder.AutoSize = true;
            this.lblSelectFolder.BackColor = Color.Transparent;
            this.lblSelectFolder.BorderStyle = BorderStyle.FixedSingle;
            this.lblSelectFolder.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectFolder.Location = new Point(253, 18);
            this.lblSelectFolder.Name = "lblSelectFolder";
            this.lblSelectFolder.Size = new Size(154, 27);
            this.lblSelectFolder.TabIndex = 19;
            this.lblSelectFolder.Text = "Select Folder";
            // 
            // SelectFolderForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(576, 485);
            this.ControlBox = false;
            this.Controls.Add(this.lblSelectFolder);
            this.Controls.Add(this.pctFolderConfirm);
            this.Controls.Add(this.lblFolderNotFound);
            this.Controls.Add(this.pctOk);
            this.Controls.Add(this.pctClose);
            this.Controls.Add(this.lblSubFolderPaths);
            this.Controls.Add(this.lsbSubFolderPaths);
            this.Controls.Add(this.lblCurrentFolderPath);
            this.Controls.Add(this.txtCurrentFolderPath);
            this.Controls.Add(this.tsMain);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectFolderForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Select Folder";
            this.Load += new EventHandler(this.SelectFolderForm_Load);
            this.tsMain.ResumeLayout(false);
            this.tsMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctFolderConfirm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctClose)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
