using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Archive_SelriRa;

namespace SaveAs
{
    /// <summary>
    /// Win32 class used to find the Image handle and extract the Icons
    /// </summary>
    internal class Win32
    {
        public const uint SHGFI_ICON = 0x000000100; // get icon
        public const uint SHGFI_LARGEICON = 0x000000000;
        public const uint SHGFI_SMALLICON = 0x000000001; // get small icon

        /// <summary>
        /// Retrieves information about an object in the file system, such as a file, folder, directory, or drive root.
        /// </summary>
        /// <param name="pszPath">A pointer to a null-terminated string that contains the path and file name.</param>
        /// <param name="dwFileAttributes">A combination of one or more file attribute flags (FILE_ATTRIBUTE_ values as defined in Winnt.h).</param>
        /// <param name="psfi">A pointer to a SHFILEINFO structure to receive the file information.</param>
        /// <param name="cbSizeFileInfo">The size, in bytes, of the SHFILEINFO structure pointed to by the psfi parameter.</param>
        /// <param name="uFlags">The flags that specify the file information to retrieve.</param>
        /// <returns>Handle</returns>
        [DllImport("Shell32.dll", EntryPoint = "SHGetFileInfo")]
        public static extern IntPtr SHGetFileInfo(
            string pszPath, // pointer to a null-terminated string of maximum length MAX_PATH that contains the path and file name. Both absolute and relative paths are valid.
            uint dwFileAttributes, // flags that specify file attributes
            ref SHFILEINFO psfi, // pointer to a SHFILEINFO structure to receive file information.
            uint cbSizeFileInfo, // size, in bytes, of the SHFILEINFO structure pointed to by the psfi parameter.
            uint uFlags); // flags that specify the file information to retrieve.
    }

    /// <summary>
    /// FrmExplorerTreeView methods
    /// </summary>
    public class FrmExplorerTreeView : TreeView
    {
        public const string TEMPORARY_ICON_FOLDER = "_icons";
        private const string MYCOMPUTER_HEADER = "MyComputer";
        private const string NETWORK_HEADER = "Network";
        private const string DESKTOP_HEADER = "Desktop";
        private const string FOLDER_HEADER = "Folder";
        private const string DRIVE_HEADER = "Drive";
        private const string GENERIC_FILE = "GenericFile";

        private TreeNodeExt tnDesktop;
        private TreeNodeExt tnMyComputer;
        private TreeNodeExt tnNetwork;
        private TreeNodeExt tnRoot;

        // ChildNodes thread object
        private System.Threading.Thread _ChildNodesThread;

        // NetworkChildNodes thread object
        private System.Threading.Thread _NetworkChildNodesThread;
        // IpAddress object
        private NetworkBrowserWithIpAddress _IpAddressManager;

        // SelectFolder thread object
        private System.Threading.Thread _SelectFolderThread;

        // for highlighting
        private TreeNodeExt previousSelectedNode;

        // thread stoping indicator
        private volatile bool _IsStoppedLoading;

        /// <summary>
        /// DeleteObject method used for release the resource
        /// </summary>
        /// <param name="hObject"></param>
        /// <returns></returns>
        [DllImport("gdi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Get the selected path
        /// </summary>
        public string SelectedPath
        {
            get
            {
                _SelectedPath = GetSelectedPath();
                return _SelectedPath;
            }
            set
            {
                string selectedPath = value;
                if (string.IsNullOrEmpty(selectedPath))
                {
                    _SelectedPath = string.Empty;
                    return;
                }
                SetSelectedPath(selectedPath);
            }
        }
        private string _SelectedPath = string.Empty;

        /// <summary>
        /// Get or set the NetworkNode
        /// </summary>
        public TreeNodeExt NetworkNode
        {
            get { return tnNetwork; }
            set { tnNetwork = value; }
        }

        /// <summary>
        /// Get or set the IsStoppedLoading
        /// </summary>
        public bool IsStoppedLoading
        {
            get { return _IsStoppedLoading; }
            set { _IsStoppedLoading = value; }
        }

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public FrmExplorerTreeView()
        {
            _IsStoppedLoading = false;

            this.AfterSelect += new TreeViewEventHandler(TreeView_AfterSelect);
            this.AfterLabelEdit += new NodeLabelEditEventHandler(TreeView_AfterLabelEdit);
            this.KeyDown += new KeyEventHandler(TreeView_KeyDown);
        }

        #endregion

        // Services
        #region TreeView Events for Folder Browser

        /// <summary>
        /// BeforeExpand event handler. Add the subNodes to currNode
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">event source</param>
        private void TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            TreeNodeExt currNode = e.Node as TreeNodeExt;
            if (currNode.HasDummyChildNode())
            {
                if (currNode == tnNetwork)
                {
                    StartAddNetworkChildNodesThread();
                }
                else
                {
                    StartAddChildNodesThread(currNode);
                }
            }
        }

        /// <summary>
        /// AfterSelect event handler. Highlight the selected node.
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">event source</param>
        private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SelectedNode.BackColor = SystemColors.Highlight;
            SelectedNode.ForeColor = Color.White;

            if (previousSelectedNode != null)
            {
                previousSelectedNode.BackColor = this.BackColor;
                previousSelectedNode.ForeColor = this.ForeColor;
            }

            previousSelectedNode = SelectedNode as TreeNodeExt;
        }

        /// <summary>
        /// AfterLabelEdit event handler. Renames the folder based on edited label.
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">event source</param>
        private void TreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // if new name is valid
            if (e.Label != null)
            {
                // Rename folder on disk
                bool renamed = RenameNode(e.Label);

                // if folder renamed inform TreeView by ending edit loop
                if (renamed == true)
                {
                    e.Node.EndEdit(false);
                }
                // otherwise cancel edit loop
                else
                {
                    e.CancelEdit = true;
                    e.Node.BeginEdit();
                }
            }
        }

        private void TreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (SelectedNode == null)
            {
                return;
            }

            if (e.KeyCode == Keys.Delete)
            {
                RemoveNode();
            }
            else if (e.KeyCode == Keys.F2)
            {
                RenameNode();
            }
        }

        #endregion

        // Operations
        #region Operation methods

        /// <summary>
        /// Refreshes the tree.
        /// </summary>
        public void LoadRootNodes()
        {
            _IsStoppedLoading = false;

            // 1. Desktop folder
            Nodes.Clear();
            tnRoot = null;

            string rootPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            tnDesktop = new TreeNodeExt();
            tnDesktop.Text = DESKTOP_HEADER;
            tnDesktop.Name = rootPath;
            tnDesktop.ImageKey = DESKTOP_HEADER;
            tnDesktop.SelectedImageKey = DESKTOP_HEADER;
            Nodes.Add(tnDesktop);

            if (_IsStoppedLoading)
            {
                return;
            }

            // 2. MyComputer child folder
            tnMyComputer = new TreeNodeExt();
            tnMyComputer.Text = MYCOMPUTER_HEADER;
            tnMyComputer.Name = MYCOMPUTER_HEADER;
            tnMyComputer.ImageKey = MYCOMPUTER_HEADER;
            tnMyComputer.SelectedImageKey = MYCOMPUTER_HEADER;
            // add the MyComputer folder under the Desktop folder
            tnDesktop.Nodes.Add(tnMyComputer);

            if (_IsStoppedLoading)
            {
                return;
            }

            // populate local drives
            DriveInfo[] drives = DriveInfo.GetDrives();
            TreeNodeExt tmpNode;
            foreach (DriveInfo drive in drives)
            {
                if (drive.IsReady)
                {
                    // add the drive node
                    tmpNode = new TreeNodeExt();
                    tmpNode.Text = drive.Name;
                    tmpNode.Name = drive.Name;
                    tmpNode.ImageKey = DRIVE_HEADER;
                    tmpNode.SelectedImageKey = DRIVE_HEADER;
                    // add the dummy node
                    tmpNode.Nodes.Add(new TreeNodeExt());
                    tnMyComputer.Nodes.Add(tmpNode);
                }

                if (_IsStoppedLoading)
                {
                    break;
                }
            }

            BeforeExpand -= new TreeViewCancelEventHandler(TreeView_BeforeExpand);
            tnMyComputer.Expand(); // expand this folder
            BeforeExpand += new TreeViewCancelEventHandler(TreeView_BeforeExpand);
            if (_IsStoppedLoading)
            {
                return;
            }

            // 3. Network child folder
            tnNetwork = new TreeNodeExt();
            tnNetwork.Text = NETWORK_HEADER;
            tnNetwork.Name = NETWORK_HEADER;
            tnNetwork.ImageKey = NETWORK_HEADER;
            tnNetwork.SelectedImageKey = NETWORK_HEADER;
            // add the dummy node
            tnNetwork.Nodes.Add(new TreeNodeExt());
            // add the Network folder under the Desktop folder
            tnDesktop.Nodes.Add(tnNetwork);

            if (_IsStoppedLoading)
            {
                return;
            }

            BeforeExpand -= new TreeViewCancelEventHandler(TreeView_BeforeExpand);
            tnDesktop.Expand(); // expand this folder
            BeforeExpand += new TreeViewCancelEventHandler(TreeView_BeforeExpand);
        }

        /// <summary>
        /// Refreshes the tree.
        /// </summary>
        public void LoadRootNodes(string rootPath)
        {
            _IsStoppedLoading = false;

            // clean all nodes
            tnDesktop = null;
            tnMyComputer = null;
            tnNetwork = null;

            Nodes.Clear();
            tnRoot = new TreeNodeExt();
            tnRoot.Text = rootPath;
            tnRoot.Name = rootPath;
            tnRoot.ImageKey = FOLDER_HEADER;
            tnRoot.SelectedImageKey = FOLDER_HEADER;
            if (HasSubfoldersAlternate(rootPath))
            {
                // add the dummy node
                tnRoot.Nodes.Add(new TreeNodeExt());
            }
            Nodes.Add(tnRoot);
        }

        /// <summary>
        /// Add the root child nodes
        /// </summary>
        /// <param name="rootPath"></param>
        public void AddRootChildNodes(string rootPath)
        {
            // if tnRoot exists, then add child folders applicable to rootPath
            if (tnRoot != null)
            {
                // populate regular (non-network) dirs
                tnRoot.Nodes.Clear();
                System.Collections.Generic.List<string> dirPaths = new System.Collections.Generic.List<string>();
                // populate dirPaths
                try
                {
                    dirPaths.AddRange(System.IO.Directory.GetDirectories(rootPath));
                    dirPaths.Sort();
                }
                catch
                { }
                if (_IsStoppedLoading)
                {
                    return;
                }
                // add all dirs to tnRoot
                TreeNodeExt tmpNode;
                foreach (string dir in dirPaths)
                {
                    tmpNode = new TreeNodeExt(new TreeNode(System.IO.Path.GetFileName(dir)));
                    tmpNode.Name = dir;
                    tmpNode.ImageKey = FOLDER_HEADER;
                    tmpNode.SelectedImageKey = FOLDER_HEADER;
                    if (HasSubfoldersAlternate(dir))
                    {
                        // add the dummy node
                        tmpNode.Nodes.Add(new TreeNodeExt());
                    }
                    tnRoot.Nodes.Add(tmpNode);

                    if (_IsStoppedLoading)
                    {
                        break;
                    }
                }

                if (_IsStoppedLoading)
                {
                    return;
                }

                // remove "_icons" folder
                this.RemoveSubNode(tnRoot, TEMPORARY_ICON_FOLDER);

                if (_IsStoppedLoading)
                {
                    return;
                }

                BeforeExpand -= new TreeViewCancelEventHandler(TreeView_BeforeExpand);
                tnRoot.Expand(); // expand this folder
                BeforeExpand += new TreeViewCancelEventHandler(TreeView_BeforeExpand);
            }
        }

        /// <summary>
        /// Refreshes the Desktop tree.
        /// </summary>
        public void AddRootChildNodes()
        {
            // if tnDesktop exists, then add child folders applicable to Desktop Path
            if (tnDesktop != null)
            {
                // populate regular (non-network) dirs
                System.Collections.Generic.List<string> dirPaths = new System.Collections.Generic.List<string>();
                string rootPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                // populate dirPaths
                try
                {
                    dirPaths.AddRange(System.IO.Directory.GetDirectories(rootPath));
                    dirPaths.Sort();
                }
                catch
                { }
                if (_IsStoppedLoading)
                {
                    return;
                }
                // add all dirs to tnDesktop
                TreeNodeExt tmpNode;
                foreach (string dir in dirPaths)
                {
                    tmpNode = new TreeNodeExt(new TreeNode(System.IO.Path.GetFileName(dir)));
                    tmpNode.Name = dir;
                    tmpNode.ImageKey = FOLDER_HEADER;
                    tmpNode.SelectedImageKey = FOLDER_HEADER;
                    if (HasSubfoldersAlternate(dir))
                    {
                        // add the dummy node
                        tmpNode.Nodes.Add(new TreeNodeExt());
                    }
                    tnDesktop.Nodes.Add(tmpNode);

                    if (_IsStoppedLoading)
                    {
                        break;
                    }
                }

                if (_IsStoppedLoading)
                {
                    return;
                }

                BeforeExpand -= new TreeViewCancelEventHandler(TreeView_BeforeExpand);
                tnDesktop.Expand(); // expand this folder
                BeforeExpand += new TreeViewCancelEventHandler(TreeView_BeforeExpand);
            }
        }

        /// <summary>
        /// Starts AddNetworkChildNodesThread.
        /// </summary>
        public void StartAddNetworkChildNodesThread(string excludedComputerName = "")
        {
            if (_NetworkChildNodesThread != null && _NetworkChildNodesThread.IsAlive)
            {
                return;
            }

            _NetworkChildNodesThread = new System.Threading.Thread(() => AddNetworkChildNodes(excludedComputerName));
            _NetworkChildNodesThread.Start();
        }

        /// <summary>
        /// Add network child nodes.
        /// </summary>
        public void AddNetworkChildNodes(string excludedComputerName = "")
        {
            if (_IsStoppedLoading)
            {
                return;
            }

            // invoke notification
            this.BeginInvoke(new MethodInvoker(delegate
            {
                tnNetwork.Text = "Network (Waiting...)";
            }));

            if (tnNetwork.HasDummyChildNode())
            {
                // invoke
                this.BeginInvoke(new MethodInvoker(delegate
                {
                    tnNetwork.Nodes.Clear();
                }));
            }

            int completedRangeCount = 0;
            bool isCompleted = false;
            _IpAddressManager = new NetworkBrowserWithIpAddress();
            _IpAddressManager.StartScanNetworkComputers();
            while (isCompleted == false)
            {
                if (_IsStoppedLoading)
                {
                    break;
                }

                if (completedRangeCount < _IpAddressManager.IpAddressRangesCompletedCount)
                {
                    int tmpRangeCount = completedRangeCount;
                    completedRangeCount = _IpAddressManager.IpAddressRangesCompletedCount;

                    for (int i = tmpRangeCount; i < completedRangeCount; i++)
                    {
                        IEnumerable<IpProperties> availableIpPropertiesList
                            = from record in _IpAddressManager.IpAddressRangesList[i].IpPropertiesList
                              where record.IsAvailable == true
                              select record;

                        int availableIpPropertyCount = availableIpPropertiesList.Count();
                        if (availableIpPropertyCount > 0)
                        {
                            for (int j = 0; j < availableIpPropertyCount; j++)
                            {
                                IpProperties tmpIpProperties = availableIpPropertiesList.ElementAt(j);

                                string computerName = tmpIpProperties.HostName;
                                int dotIndex = computerName.IndexOf('.');
                                if (dotIndex != -1)
                                {
                                    computerName = computerName.Substring(0, dotIndex);
                                }

                                bool isExcluded = false;
                                if (!string.IsNullOrEmpty(excludedComputerName))
                                {
                                    if (string.Compare(computerName, excludedComputerName, true) == 0)
                                    {
                                        isExcluded = true;
                                    }
                                }

                                if (isExcluded == false)
                                {
                                    // invoke - Add a network computer to TreeView
                                    this.BeginInvoke(new MethodInvoker(delegate
                                    {
                                        AddNetworkNode(computerName);
                                    }));
                                }
                                if (_IsStoppedLoading)
                                {
                                    break;
                                }
                            }
                        }

                        if (_IsStoppedLoading)
                        {
                            break;
                        }
                    }
                }

                isCompleted = ((_IpAddressManager.IsFullChecked &&
                    completedRangeCount == _IpAddressManager.IpAddressRangesTotalCount)
                    || _IsStoppedLoading);
            }

            _IpAddressManager.KillThreads();
            _IpAddressManager = null;

            // invoke
            this.BeginInvoke(new MethodInvoker(delegate
            {
                tnNetwork.Text = NETWORK_HEADER;
            }));
        }

        /// <summary>
        /// Starts AddChildNodesThread.
        /// </summary>
        /// <param name="currNode">Current node</param>
        public void StartAddChildNodesThread(TreeNodeExt currNode)
        {
            if (_ChildNodesThread != null && _ChildNodesThread.IsAlive)
            {
                return;
            }

            _ChildNodesThread = new System.Threading.Thread(() => AddChildNodes(currNode));
            _ChildNodesThread.Start();
        }

        /// <summary>
        /// Add subNodes of currNode
        /// </summary>
        /// <param name="currNode">Current node</param>
        public void AddChildNodes(TreeNodeExt currNode)
        {
            if (_IsStoppedLoading)
            {
                return;
            }

            if (currNode.HasDummyChildNode())
            {
                // invoke
                this.BeginInvoke(new MethodInvoker(delegate
                {
                    currNode.Nodes.Clear();
                }));
            }

            // populate regular (non-network) dirs
            System.Collections.ArrayList dirPaths = new System.Collections.ArrayList();

            // get selectedNodePath
            string selectedNodePath = currNode.Name;

            if (currNode.IsRootUnc())
            {
                Archive_SelriRa.ShareCollection shares =
                    Archive_SelriRa.ShareCollection.GetShares(selectedNodePath.Substring(2));
                if (shares != null)
                {
                    foreach (Archive_SelriRa.Share tmpShare in shares)
                    {
                        if (tmpShare.ShareType == Archive_SelriRa.ShareType.Disk)
                        {
                            dirPaths.Add(tmpShare.ToString());
                        }

                        if (_IsStoppedLoading)
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                try
                {
                    dirPaths.AddRange(System.IO.Directory.GetDirectories(selectedNodePath));
                }
                catch
                { }
            }

            if (_IsStoppedLoading)
            {
                return;
            }

            dirPaths.Sort();

            if (_IsStoppedLoading)
            {
                return;
            }

            foreach (string dir in dirPaths)
            {
                TreeNodeExt tmpNode = new TreeNodeExt(new TreeNode(System.IO.Path.GetFileName(dir)));
                tmpNode.Name = dir;
                tmpNode.ImageKey = FOLDER_HEADER;
                tmpNode.SelectedImageKey = FOLDER_HEADER;
                if (HasSubfoldersAlternate(dir))
                {
                    // add the dummy node
                    tmpNode.Nodes.Add(new TreeNodeExt());
                }
                // invoke
                this.BeginInvoke(new MethodInvoker(delegate
                {
                    currNode.Nodes.Add(tmpNode);
                }));

                if (_IsStoppedLoading)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Starts select folder thread.
        /// </summary>
        /// <param name="selectedFolderPath">Selected Folder Path</param>
        public void StartSelectFolderThread(string selectedFolderPath)
        {
            if (_SelectFolderThread != null && _SelectFolderThread.IsAlive)
            {
                return;
            }

            _SelectFolderThread = new System.Threading.Thread(() => SelectFolder(selectedFolderPath));
            _SelectFolderThread.Start();
        }

        /// <summary>
        /// Selects selectedFolderPath node.
        /// </summary>
        /// <param name="selectedFolderPath">Selected Folder Path</param>
        public void SelectFolder(string selectedFolderPath)
        {
            if (_IsStoppedLoading)
            {
                return;
            }

            string nodeKey = string.Empty;
            bool isFound = false;
            TreeNodeCollection nodeCollection = null;

            if (!IsNullNode(tnDesktop))
            {
                // handle Desktop selection
                string desktopPath = tnDesktop.Name;
                if (string.Compare(selectedFolderPath, desktopPath, true) == 0)
                {
                    this.Invoke((MethodInvoker)(() => SelectNode(tnDesktop)));
                    isFound = true;
                }
                // selectedFolder is child of Desktop!
                else if (selectedFolderPath.StartsWith(desktopPath, StringComparison.InvariantCultureIgnoreCase))
                {
                    int indexof = selectedFolderPath.IndexOf(System.IO.Path.DirectorySeparatorChar, (desktopPath.Length + 1));
                    if (indexof == -1)
                    {
                        if (selectedFolderPath.Length > (desktopPath.Length + 1))
                        {
                            nodeKey = selectedFolderPath;
                            nodeCollection = tnDesktop.Nodes;
                        }
                    }
                    else
                    {
                        nodeKey = selectedFolderPath.Substring(0, indexof);
                        nodeCollection = tnDesktop.Nodes;
                    }
                }
                // handle Network
                else if (selectedFolderPath.StartsWith(@"\\"))
                {
                    int indexof = selectedFolderPath.IndexOf(@"\", 2);
                    if (indexof != -1)
                    {
                        nodeKey = selectedFolderPath.Substring(0, indexof);
                        nodeCollection = tnNetwork.Nodes;
                        this.Invoke((MethodInvoker)(() => this.BeforeExpand -= new TreeViewCancelEventHandler(TreeView_BeforeExpand)));
                        this.Invoke((MethodInvoker)(() => tnNetwork.Expand()));
                        this.Invoke((MethodInvoker)(() => this.BeforeExpand += new TreeViewCancelEventHandler(TreeView_BeforeExpand)));
                    }
                }
                else
                {
                    nodeKey = System.IO.Path.GetPathRoot(selectedFolderPath);
                    nodeCollection = tnMyComputer.Nodes;
                }
            }
            else if (!IsNullNode(tnRoot))
            {
                nodeKey = tnRoot.Name;
                nodeCollection = Nodes;
            }

            if (_IsStoppedLoading == false && isFound == false && !string.IsNullOrEmpty(nodeKey))
            {
                string currNodeKey = nodeKey;
                int indexof = nodeKey.Length;
                while((isFound == false) && (indexof != 0))
                {
                    TreeNode[] nodeCollectionChildNodes = nodeCollection.Find(currNodeKey, true);

                    if (_IsStoppedLoading)
                    {
                        break;
                    }

                    if (nodeCollectionChildNodes.Count() > 0)
                    {
                        TreeNodeExt currNode = (TreeNodeExt)nodeCollectionChildNodes[0];

                        if (String.Compare(currNodeKey, selectedFolderPath, true) == 0)
                        {
                            this.Invoke((MethodInvoker)(() => SelectNode(currNode)));
                            isFound = true;
                            break;
                        }
                        else
                        {
                            // expand the currNode, reading its sub-folders once
                            if (currNode.HasDummyChildNode() || currNode.Nodes.Count == 0)
                            {
                                AddChildNodes(currNode);
                            }
                            this.Invoke((MethodInvoker)(() => this.BeforeExpand -= new TreeViewCancelEventHandler(TreeView_BeforeExpand)));
                            this.Invoke((MethodInvoker)(() => currNode.Expand()));
                            this.Invoke((MethodInvoker)(() => this.BeforeExpand += new TreeViewCancelEventHandler(TreeView_BeforeExpand)));

                            indexof = selectedFolderPath.IndexOf(System.IO.Path.DirectorySeparatorChar, (indexof + 1));
                            if (indexof == -1)
                            {
                                indexof = selectedFolderPath.Length;
                            }

                            currNodeKey = selectedFolderPath.Substring(0, indexof);
                            nodeCollection = currNode.Nodes;
                        }
                    }
                    else
                    {
                        indexof = 0;
                    }

                    if (_IsStoppedLoading)
                    {
                        break;
                    }
                }
            }

            if (isFound)
            {
                _SelectedPath = selectedFolderPath;
            }
        }

        /// <summary>
        /// AddChildNode method function
        /// </summary>
        /// <param name="childName">Child name</param>
        /// <returns>Status</returns>
        public bool AddChildNode(string childName)
        {
            // assume failure        
            bool status = false;

            // get current node
            TreeNodeExt selectedNode = this.SelectedNode as TreeNodeExt;

            // check selNode is valid
            // and ignore MyComputer, Network, and drive nodes
            if (IsNullNode(selectedNode) == false)
            {
                // get currNodeKey
                string currNodeKey = selectedNode.Name;

                status = (System.IO.Directory.Exists(currNodeKey) &&
                    selectedNode != tnMyComputer &&
                    selectedNode != tnNetwork &&
                    selectedNode.IsRootUnc() == false);

                // create a new folder under currNode
                if (status == true)
                {
                    // a never expanded node reads its sub-folders first, the placeholder gone
                    // (AddChildNodes adds them through BeginInvoke, after the new folder below)
                    if (selectedNode.HasDummyChildNode())
                    {
                        selectedNode.Nodes.Clear();
                        AddChildNodes(selectedNode);
                    }

                    string newFolderName = currNodeKey;

                    if (!newFolderName.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                    {
                        newFolderName += System.IO.Path.DirectorySeparatorChar;
                    }

                    newFolderName += childName;

                    status = (System.IO.Directory.Exists(newFolderName) == false);
                    if (status == true)
                    {
                        try
                        {
                            System.IO.Directory.CreateDirectory(newFolderName);
                        }
                        catch (Exception)
                        {
                            status = false;
                        }
                    }

                    // if folder created successfully, add a child node of subchild folder
                    if (status == true)
                    {
                        TreeNodeExt newChildNode = new TreeNodeExt(new TreeNode(newFolderName));
                        newChildNode.Name = newFolderName;
                        newChildNode.Text = childName;
                        newChildNode.ImageKey = FOLDER_HEADER;
                        newChildNode.SelectedImageKey = FOLDER_HEADER;

                        if (HasSubfoldersAlternate(newFolderName))
                        {
                            // add the dummy node
                            newChildNode.Nodes.Add(new TreeNodeExt());
                        }
                        // add new folder under currNode
                        selectedNode.Nodes.Add(newChildNode);

                        this.BeforeExpand -= new TreeViewCancelEventHandler(TreeView_BeforeExpand);
                        selectedNode.Expand(); // expand this folder
                        this.BeforeExpand += new TreeViewCancelEventHandler(TreeView_BeforeExpand);

                        // select the newly created folder
                        SelectNode(newChildNode);
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// RenameNode method
        /// </summary>
        /// <returns>Status</returns>
        public bool RenameNode()
        {
            // assume failure
            bool status = false;

            // get currNode
            TreeNodeExt currNode = SelectedNode as TreeNodeExt;

            // check currNode is valid
            // and ignore MyComputer, Network, drive nodes
            if (IsNullNode(currNode) == false)
            {
                // get currNodeKey
                string currNodeKey = currNode.Name;

                status = (System.IO.Directory.Exists(currNodeKey) &&
                    (currNode != tnMyComputer) &&
                    (currNode != tnNetwork) &&
                    (currNode != tnDesktop) &&
                    (IsLogicalDrive(currNodeKey) == false) &&
                    currNode.IsRootUnc() == false);

                // check parent folder exists
                if (status == true)
                {
                    string parentFolderName = System.IO.Directory.GetParent(currNodeKey).FullName;
                    status = System.IO.Directory.Exists(parentFolderName);
                }

                // initialize edit process        
                if (status == true)
                {
                    // enable label edit
                    LabelEdit = true;
                    // start edit process
                    if (currNode.IsEditing == false)
                    {
                        currNode.BeginEdit();
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Rename the selected node.
        /// </summary>
        /// <param name="newName"></param>
        /// <returns></returns>
        public bool RenameNode(string newName)
        {
            // get currNode
            TreeNodeExt currNode = SelectedNode as TreeNodeExt;

            // check currNode is valid
            bool status = (IsNullNode(currNode) == false);

            // Check for valid string
            if (status == true)
            {
                if (newName.Length == 0)
                {
                    MessageBox.Show("Invalid Folder Name.\nFolder Name cannot be blank", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    status = false;
                }
            }

            // Check for invalid characters
            if (status == true)
            {
                char[] invalidPathChars = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };
                if (newName.IndexOfAny(invalidPathChars) != -1)
                {
                    MessageBox.Show("Invalid Folder Name.\nThe invalid characters are: \\, /, :, *, ?, \", <, >, |", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    status = false;
                }

            }

            // ignore MyComputer, Network, drive nodes
            if (status == true)
            {
                // get currNodeKey
                string currNodeKey = currNode.Name;

                status = (System.IO.Directory.Exists(currNodeKey) &&
                    (currNode != tnMyComputer) &&
                    (currNode != tnNetwork) &&
                    (currNode != tnDesktop) &&
                    IsLogicalDrive(currNodeKey) == false &&
                    currNode.IsRootUnc() == false);

                // check parent folder exists
                if (status == true)
                {
                    string parentFolderName = System.IO.Directory.GetParent(currNodeKey).FullName;
                    status = System.IO.Directory.Exists(parentFolderName);

                    if (status)
                    {
                        string completedFolderName = parentFolderName;
                        if (!completedFolderName.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                        {
                            completedFolderName += System.IO.Path.DirectorySeparatorChar;
                        }

                        completedFolderName += newName;
                        if (System.IO.Directory.Exists(completedFolderName))
                        {
                            status = false;
                        }

                        // rename the directory
                        if (status == true)
                        {
                            try
                            {
                                System.IO.Directory.Move(currNodeKey, completedFolderName);
                            }
                            catch (Exception)
                            {
                                status = false;
                            }
                        }

                        if (status == true)
                        {
                            // set a new node text i.e. rename current folder
                            currNode.Text = System.IO.Path.GetFileName(completedFolderName);
                            currNode.Name = completedFolderName;
                            // the loaded subfolders hold the old path: read them again on expand
                            currNode.Collapse();
                            currNode.Nodes.Clear();
                            if (HasSubfoldersAlternate(completedFolderName))
                            {
                                currNode.Nodes.Add(new TreeNodeExt());
                            }
                        }
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// RemoveNode method
        /// </summary>
        /// <returns>Status</returns>
        public bool RemoveNode()
        {
            // assume failure
            bool status = false;

            // get currNode
            TreeNodeExt currNode = SelectedNode as TreeNodeExt;

            // check currNode is valid
            // and ignore MyComputer, the root folder, drive nodes
            if (IsNullNode(currNode) == false)
            {
                // get currNodeKey
                string currNodeKey = currNode.Name;

                status = (System.IO.Directory.Exists(currNodeKey) &&
                    (currNode != tnMyComputer) &&
                    (currNode != tnNetwork) &&
                    (currNode != tnDesktop) &&
                    (currNode != tnRoot) &&
                    (IsLogicalDrive(currNodeKey) == false) &&
                    currNode.IsRootUnc() == false);

                if (status == true)
                {
                    try
                    {
                        Microsoft.VisualBasic.FileIO.FileSystem.DeleteDirectory(
                            currNodeKey, Microsoft.VisualBasic.FileIO.UIOption.AllDialogs, 
                            Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin, 
                            Microsoft.VisualBasic.FileIO.UICancelOption.DoNothing);
                    }
                    catch (Exception)
                    {
                        status = false;
                    }

                    if (status == true && System.IO.Directory.Exists(currNodeKey) == false)
                    {
                        TreeNodeExt parent = currNode.Parent as TreeNodeExt;
                        // remove currNode
                        parent.Nodes.Remove(currNode);
                        // select prevNode
                        SelectNode(parent);
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Remove all child nodes under tnNetwork node
        /// </summary>
        public void ClearNetworkNodes()
        {
            if (tnNetwork != null)
            {
                tnNetwork.Nodes.Clear();
            }
        }

        /// <summary>
        /// Add a child node under tnNetwork node
        /// </summary>
        public void AddNetworkNode(string networkComputerName)
        {
            if (tnNetwork != null)
            {
                string networkComputerPath = @"\\" + networkComputerName;
                TreeNodeExt tmpNode = new TreeNodeExt();
                tmpNode.Text = networkComputerPath;
                tmpNode.Name = networkComputerPath;
                tmpNode.ImageKey = MYCOMPUTER_HEADER;
                tmpNode.SelectedImageKey = MYCOMPUTER_HEADER;
                tmpNode.Nodes.Add(new TreeNodeExt());
                tnNetwork.Nodes.Add(tmpNode);
            }
        }

        /// <summary>
        /// Check whether "node" is null or node Name is null or empty.
        /// </summary>
        /// <param name="node">TreeNode</param>
        /// <returns>true or false</returns>
        public bool IsNullNode(TreeNodeExt node)
        {
            return (node == null || string.IsNullOrEmpty(node.Name)) ? true : false;
        }

        /// <summary>
        /// Checks whether input path is equal to a driver directory.
        /// </summary>
        /// <param name="path">path</param>
        /// <returns>true or false</returns>
        public bool IsLogicalDrive(string path)
        {
            return System.IO.Directory.GetLogicalDrives().Contains(path);
        }

        /// <summary>
        /// Check whether all threads are stopped.
        /// </summary>
        /// <returns></returns>
        public bool IsAllThreadsStopped()
        {
            bool isStopped = (_ChildNodesThread == null || !_ChildNodesThread.IsAlive);

            if (isStopped)
            {
                isStopped = (_NetworkChildNodesThread == null || !_NetworkChildNodesThread.IsAlive);
            }

            if (isStopped)
            {
                isStopped = (_SelectFolderThread == null || !_SelectFolderThread.IsAlive);
            }

            return isStopped;
        }

        /// <summary>
        /// Stop all threads
        /// </summary>
        public void StopAllThreads()
        {
            if (_ChildNodesThread != null && _ChildNodesThread.IsAlive)
            {
                _ChildNodesThread.Abort();

                // wait until thread is completed
                do
                {
                } while (_ChildNodesThread.IsAlive);
            }

            if (_NetworkChildNodesThread != null && _NetworkChildNodesThread.IsAlive)
            {
                _NetworkChildNodesThread.Abort();

                // wait until thread is completed
                do
                {
                } while (_NetworkChildNodesThread.IsAlive);
            }

            if (_SelectFolderThread != null && _SelectFolderThread.IsAlive)
            {
                _SelectFolderThread.Abort();

                // wait until thread is completed
                do
                {
                } while (_SelectFolderThread.IsAlive);
            }
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.LineColor = System.Drawing.Color.Black;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Checks isAccessibleNetworkNode.
        /// </summary>
        /// <param name="networkComputerName">Network computer name</param>
        /// <returns>true or false</returns>
        private bool IsAccessibleNetworkNode(string networkComputerName)
        {
            // default
            bool result = true;

            // Make a ping request to the computer.
            System.Net.NetworkInformation.Ping pingRequestSender = new System.Net.NetworkInformation.Ping();
            System.Net.NetworkInformation.PingOptions pingOptions = new System.Net.NetworkInformation.PingOptions();
            // If "DontFragment" is true, the data sent cannot be sent to multiple subnetworks via routers that do not support passing.
            // Normally the data should reach the destination host, regardless of the network path. In unusual circumstances the data might be fragmented.
            pingOptions.DontFragment = true;
            // The message you type to send is converted to a byte-code through ASCII code.
            string pingMsg = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
            byte[] pingMsgByteCodes = System.Text.Encoding.ASCII.GetBytes(pingMsg);
            // The timeout value is indicated in milliseconds. In case of Internet, you would enter at least 5000 milliseconds = 5 seconds.
            // The timeout setting depends on the distance. A timeout setting of 120 milliseconds is appropriate for an office LAN.
            int pingTimeout = 120;

            try
            {
                System.Net.NetworkInformation.PingReply pingReply = pingRequestSender.Send(networkComputerName, pingTimeout, pingMsgByteCodes, pingOptions);
                result = (pingReply.Status == System.Net.NetworkInformation.IPStatus.Success);
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Remove child node.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="dirNameToFind"></param>
        private void RemoveSubNode(TreeNodeExt node, string dirNameToFind)
        {
            bool isFound = false;
            foreach (TreeNodeExt subNode in node.Nodes)
            {
                string subNodeKey = subNode.Name;
                string dirName = System.IO.Path.GetFileName(subNodeKey);
                isFound = (String.Compare(dirName, dirNameToFind, true) == 0);
                if (isFound)
                {
                    node.Nodes.Remove(subNode);
                    break;
                }
            }

        }

        /// <summary>
        /// Get the selected path
        /// </summary>
        /// <returns>Selected Path</returns>
        private string GetSelectedPath()
        {
            string selectedPath = string.Empty;

            // get selected node
            TreeNodeExt selectedNode = this.SelectedNode as TreeNodeExt;

            // check selNode is valid
            if (IsNullNode(selectedNode) == false)
            {
                string selectedNodeKey = selectedNode.Name;
                selectedPath = selectedNodeKey;
            }

            return selectedPath;
        }

        /// <summary>
        /// Set the selected path
        /// </summary>
        /// <param name="selectedPath">Selected path</param>
        private void SetSelectedPath(string selectedPath)
        {
            StartSelectFolderThread(selectedPath);
        }

        /// <summary>
        /// Select a node
        /// </summary>
        /// <param name="node">Node</param>
        private void SelectNode(TreeNodeExt node)
        {
            this.SelectedNode = node;
            this.SelectedNode.EnsureVisible();
        }

        /// <summary>
        /// Check if a folder has subfolder
        /// </summary>
        /// <param name="path">path</param>
        /// <returns>Yes/No</returns>
        private static bool HasSubfoldersAlternate(string path)
        {
            bool hasSubfolders = false;
            try
            {
                IEnumerable<string> fileInfos = System.IO.Directory.EnumerateDirectories(path);
                hasSubfolders = (fileInfos != null && fileInfos.Any());
            }
            catch (Exception)
            {
                // failed -- permission error
                hasSubfolders = false;
            }

            return hasSubfolders;
        }

        #endregion
    }
}
