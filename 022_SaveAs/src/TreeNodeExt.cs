/*
 * Extends tree nodes with copy constructors and name checks: whether a node's only child is a
 * placeholder, and whether its name is a UNC path, either with exactly two backslashes or any
 * deeper network path.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace SaveAs
{
	public class TreeNodeExt : TreeNode
	{
		public TreeNodeExt()
		{
		}

		public TreeNodeExt(TreeNode node)
			: base(node.Text)
		{
			Name = node.Name;
			ImageKey = node.ImageKey;
			SelectedImageKey = node.SelectedImageKey;
			ImageKey = node.ImageKey;

			// Children are cloned, so the new node holds copies and not nodes still attached to
			// the source tree.
			foreach (TreeNode subNode in node.Nodes)
				Nodes.Add((TreeNode)subNode.Clone());
		}

		public TreeNodeExt(TreeNode node, TreeNode[] subNodesArray)
			: base(node.Text, node.ImageIndex, node.SelectedImageIndex, subNodesArray)
		{
		}

		public bool HasDummyChildNode()
		{
			var hasDummyNode = Nodes.Count == 1;

			if (hasDummyNode)
			{
				var childNode = Nodes[0] as TreeNodeExt;
				// A lone child counts as a placeholder when it is a plain TreeNode or has an empty
				// Name.
				hasDummyNode = childNode == null || string.IsNullOrEmpty(childNode.Name);
			}

			return hasDummyNode;
		}

		public bool IsRootUnc()
		{
			var isInputUnc = string.IsNullOrEmpty(Name) == false;

			if (isInputUnc)
			{
				var inputUnc = Name;
				// Example: \\server has two backslashes and passes, while \\server\share has three
				// and fails.
				isInputUnc = inputUnc.Count(c => c == '\\') == 2 && inputUnc[0] == '\\' && inputUnc[1] == '\\';
			}

			return isInputUnc;
		}

        public bool IsNetworkNode()
        {
            var isInputUnc = string.IsNullOrEmpty(Name) == false;

            if (isInputUnc)
            {
                var inputUnc = Name;
                // Unlike IsRootUnc, deeper paths such as \\server\share also pass.
                isInputUnc = inputUnc.Count(c => c == '\\') >= 2 && inputUnc[0] == '\\' && inputUnc[1] == '\\';
            }

            return isInputUnc;
        }
	}
}
