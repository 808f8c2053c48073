using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace WpfControls
{
    /// <summary>
    /// Folder tree of the archive: one TreeViewItemWithIcon per folder, its path in Tag. The drives (or one root folder)
    /// come first, then a Network node whose computers the caller adds when it is expanded (ExpandingNetwork).
    /// Subfolders are read when a node is expanded; until then a node holds one empty placeholder child.
    /// </summary>
    public class ExplorerTreeView : TreeView
    {
        public delegate void ExpandingNetworkHandler(TreeViewItemWithIcon item);

        /// <summary>Raised when the Network node is expanded.</summary>
        public event ExpandingNetworkHandler ExpandingNetwork;

        private TreeViewItemWithIcon _NetworkNode;
        private TreeViewItemWithIcon _WaitingNode;

        /// <summary>Set while the caller waits for loading to stop; the tree then reads no more folders.</summary>
        public bool IsStoppedLoading { get; set; }

        /// <summary>Folders are read on the calling thread, so no loading thread is ever left running.</summary>
        public bool IsAllThreadsStopped() { return true; }

        /// <summary>Path of the selected folder; setting it expands the tree down to that folder and selects it.</summary>
        public string SelectedPath
        {
            get
            {
                TreeViewItemWithIcon item = SelectedItem as TreeViewItemWithIcon;
                return item == null || item.Tag == null ? string.Empty : item.Tag.ToString();
            }
            set { SelectPath(value); }
        }

        public ExplorerTreeView()
        {
            AddHandler(TreeViewItemWithIcon.ExpandingEvent, new RoutedEventHandler(Node_Expanding));
        }

        /// <summary>The drives, then the Network node.</summary>
        public void LoadRootNodes(int iconWidth, int iconHeight)
        {
            Items.Clear();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                Items.Add(CreateNode(drive.Name, drive.Name));
            }
            _NetworkNode = CreateNode("Network", string.Empty);
            Items.Add(_NetworkNode);
        }

        /// <summary>One root folder (the database's folder) and no Network node.</summary>
        public void LoadRootNodes(string rootPath, int iconWidth, int iconHeight)
        {
            Items.Clear();
            _NetworkNode = null;
            Items.Add(CreateNode(rootPath, rootPath));
        }

        /// <summary>Gives every root folder its placeholder child, so it can be expanded.</summary>
        public void AddRootChildNodes()
        {
            foreach (TreeViewItemWithIcon root in Items.OfType<TreeViewItemWithIcon>().Where(item => item != _NetworkNode))
            {
                AddPlaceholder(root);
            }
        }

        public void AddRootChildNodes(string rootPath)
        {
            TreeViewItemWithIcon root = Items.OfType<TreeViewItemWithIcon>().FirstOrDefault(item => SamePath(item.Tag.ToString(), rootPath));
            if (root != null)
            {
                LoadChildNodes(root);
            }
        }

        public void ClearNetworkItems()
        {
            if (_NetworkNode != null)
            {
                _NetworkNode.Items.Clear();
                _WaitingNode = null;
            }
        }

        /// <summary>Shows (true) or removes (false) the "Searching..." node under Network.</summary>
        public void WaitingForNetworkChildNodes(bool isWaiting)
        {
            if (_NetworkNode == null)
            {
                return;
            }
            if (isWaiting && _WaitingNode == null)
            {
                _WaitingNode = CreateNode("Searching...", string.Empty);
                _NetworkNode.Items.Add(_WaitingNode);
            }
            else if (!isWaiting && _WaitingNode != null)
            {
                _NetworkNode.Items.Remove(_WaitingNode);
                _WaitingNode = null;
            }
        }

        /// <summary>Adds a computer (\\name) under Network, its address kept in FolderPathWithIpAddress.</summary>
        public void AddNetworkItem(string computerName, string ipAddress)
        {
            if (_NetworkNode == null)
            {
                return;
            }
            TreeViewItemWithIcon node = CreateNode(computerName, "\\\\" + computerName);
            node.FolderPathWithIpAddress = string.IsNullOrEmpty(ipAddress) ? string.Empty : "\\\\" + ipAddress;
            _NetworkNode.Items.Add(node);
        }

        /// <summary>Creates the folder under the selected one and adds its node in name order; false when it can't.</summary>
        public bool AddChildNodeInOrder(string folderName)
        {
            TreeViewItemWithIcon parent = SelectedItem as TreeViewItemWithIcon;
            if (parent == null || parent == _NetworkNode)
            {
                return false;
            }
            string newPath = Path.Combine(parent.Tag.ToString(), folderName);
            if (Directory.Exists(newPath))
            {
                return false;
            }
            try
            {
                Directory.CreateDirectory(newPath);
            }
            catch (Exception)
            {
                return false;
            }
            LoadChildNodes(parent);
            parent.IsExpanded = true;
            return true;
        }

        /// <summary>Renames the selected folder; its node keeps the selection with the new path.</summary>
        public bool RenameNode(string newFolderName)
        {
            TreeViewItemWithIcon node = SelectedItem as TreeViewItemWithIcon;
            if (node == null || !(node.Parent is TreeViewItemWithIcon))
            {
                return false;
            }
            string oldPath = node.Tag.ToString();
            string newPath = Path.Combine(Path.GetDirectoryName(oldPath.TrimEnd('\\', '/')), newFolderName);
            try
            {
                Directory.Move(oldPath, newPath);
            }
            catch (Exception)
            {
                return false;
            }
            node.Tag = newPath;
            node.HeaderText = newFolderName;
            LoadChildNodes(node);
            return true;
        }

        /// <summary>Deletes the selected folder with its contents and removes its node.</summary>
        public bool RemoveNode()
        {
            TreeViewItemWithIcon node = SelectedItem as TreeViewItemWithIcon;
            TreeViewItemWithIcon parent = node == null ? null : node.Parent as TreeViewItemWithIcon;
            if (parent == null || parent == _NetworkNode)
            {
                return false;
            }
            try
            {
                Directory.Delete(node.Tag.ToString(), true);
            }
            catch (Exception)
            {
                return false;
            }
            parent.Items.Remove(node);
            parent.IsSelected = true;
            return true;
        }

        private void Node_Expanding(object sender, RoutedEventArgs e)
        {
            TreeViewItemWithIcon node = e.OriginalSource as TreeViewItemWithIcon;
            if (node == null)
            {
                return;
            }
            if (node == _NetworkNode)
            {
                if (ExpandingNetwork != null)
                {
                    ExpandingNetwork(node);
                }
            }
            else if (node.HasDummyChildNode())
            {
                LoadChildNodes(node);
            }
        }

        /// <summary>Reads the node's subfolders again (each with its placeholder), in name order.</summary>
        private void LoadChildNodes(TreeViewItemWithIcon node)
        {
            node.Items.Clear();
            if (IsStoppedLoading)
            {
                return;
            }
            string[] folders;
            try
            {
                folders = Directory.GetDirectories(node.Tag.ToString());
            }
            catch (Exception)
            {
                return;
            }
            foreach (string folder in folders.OrderBy(folder => folder, StringComparer.OrdinalIgnoreCase))
            {
                TreeViewItemWithIcon child = CreateNode(Path.GetFileName(folder), folder);
                AddPlaceholder(child);
                node.Items.Add(child);
            }
        }

        private void SelectPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            ItemCollection items = Items;
            TreeViewItemWithIcon found = null;
            bool isDescending = true;
            while (isDescending)
            {
                isDescending = false;
                foreach (TreeViewItemWithIcon node in items.OfType<TreeViewItemWithIcon>())
                {
                    string nodePath = node.Tag.ToString();
                    if (nodePath.Length == 0 || !IsSameOrParent(nodePath, path))
                    {
                        continue;
                    }
                    found = node;
                    if (!SamePath(nodePath, path))
                    {
                        if (node.HasDummyChildNode())
                        {
                            LoadChildNodes(node);
                        }
                        node.IsExpanded = true;
                        items = node.Items;
                        isDescending = true;
                    }
                    break;
                }
            }
            if (found != null)
            {
                found.IsSelected = true;
            }
        }

        private static bool SamePath(string path1, string path2)
        {
            return string.Compare(path1.TrimEnd('\\', '/'), path2.TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase) == 0;
        }

        private static bool IsSameOrParent(string parent, string path)
        {
            string trimmed = parent.TrimEnd('\\', '/');
            return SamePath(parent, path) ||
                path.StartsWith(trimmed + "\\", StringComparison.OrdinalIgnoreCase) ||
                path.StartsWith(trimmed + "/", StringComparison.OrdinalIgnoreCase) ||
                (trimmed.Length == 0 && path.StartsWith(parent, StringComparison.Ordinal));
        }

        private static TreeViewItemWithIcon CreateNode(string header, string path)
        {
            TreeViewItemWithIcon node = new TreeViewItemWithIcon();
            node.HeaderText = header;
            node.Tag = path;
            return node;
        }

        private static void AddPlaceholder(TreeViewItemWithIcon node)
        {
            node.Items.Clear();
            node.Items.Add(new TreeViewItemWithIcon { Tag = string.Empty });
        }
    }
}
