/*
 * Extends the WinForms tree node with a three-state check box drawn through the state image list
 * rather than the native check box. The CheckState setter maps each check state to a
 * StateImageIndex. The constructors, Clone and the AddSubNode helpers go through that setter only
 * when the check box is shown. UpdateState advances the state by one step. Clone copies a whole
 * subtree, while AddSubNode copies a single node.
 */
using System.Linq;
using System.Windows.Forms;

namespace BackupTool.Bellario.Windows.Forms
{
  public class TriStateTreeNode : TreeNode, IStateTreeNode
  {
    private bool m_ShowCheckBox = false;
    private CheckState m_CheckState = CheckState.Unchecked;

    /// <summary>
    /// Values are positions in the tree view's state image list; the CheckState setter and
    /// ShowCheckBox assign them as StateImageIndex.
    /// </summary>
    public enum IMG_CHECK_STATE
    {
      UNCHECKED = 0,
      CHECKED = 1,
      MIXED = 2,
      DISABLED = 3
    }

    public TriStateTreeNode()
    {
      m_ShowCheckBox = false;
      m_CheckState = CheckState.Unchecked;
      // Going through the property rather than only the field also sets StateImageIndex to the
      // unchecked image.
      CheckState = m_CheckState;
    }

    public TriStateTreeNode(string text)
    {
      this.Text = text;
      m_ShowCheckBox = false;
      m_CheckState = CheckState.Unchecked;
      CheckState = m_CheckState;
    }

    public TriStateTreeNode(string text, string name)
    {
      this.Text = text;
      this.Name = name;
      m_ShowCheckBox = false;
      m_CheckState = CheckState.Unchecked;
      CheckState = m_CheckState;
    }

    public TriStateTreeNode(string text, bool ShowCheckBox)
    {
      this.Text = text;
      this.m_ShowCheckBox = ShowCheckBox;
      // When the check box is hidden, no state image is assigned here; the field is written
      // instead of the ShowCheckBox property, so the disabled image is not set either.
      if (m_ShowCheckBox)
      {
        m_CheckState = CheckState.Unchecked;
        CheckState = m_CheckState;
      }
    }

    public TriStateTreeNode(string text, string name, bool ShowCheckBox)
    {
      this.Text = text;
      this.Name = name;
      this.m_ShowCheckBox = ShowCheckBox;
      if (m_ShowCheckBox)
      {
        m_CheckState = CheckState.Unchecked;
        CheckState = m_CheckState;
      }
    }

    public bool ShowCheckBox
    {
      get
      {
        return m_ShowCheckBox;
      }
      set
      {
        m_ShowCheckBox = value;
        // Turning the check box on leaves the current image alone until a later CheckState
        // assignment sets it.
        if (!m_ShowCheckBox)
        {
          this.StateImageIndex = (int)IMG_CHECK_STATE.DISABLED;
        }
      }
    }

    public bool Checked
    {
      get { return m_CheckState == CheckState.Checked; }
      // Assigns the backing field directly, so StateImageIndex keeps its previous value.
      set
      {
        if (value)
        {
          m_CheckState = CheckState.Checked;
        }
        else
        {
          m_CheckState = CheckState.Unchecked;
        }
      }
    }

    public CheckState CheckState
    {
      get
      {
        return m_CheckState;
      }
      set
      {
        m_CheckState = value;
        switch (m_CheckState)
        {
          case CheckState.Checked:
            this.StateImageIndex = (int)IMG_CHECK_STATE.CHECKED;
            break;

          case CheckState.Unchecked:
            this.StateImageIndex = (int)IMG_CHECK_STATE.UNCHECKED;
            break;

          case CheckState.Indeterminate:
            this.StateImageIndex = (int)IMG_CHECK_STATE.MIXED;
            break;

          // Reached only by a value outside the three defined CheckState members.
          default:
            this.StateImageIndex = (int)IMG_CHECK_STATE.DISABLED;
            break;
        }
      }
    }

    public override object Clone()
    {
      // The copy gets the same Text, Name and ShowCheckBox; images and, when shown, the check
      // state are copied afterwards.
      TriStateTreeNode CopyOfCurrentNode = new TriStateTreeNode(this.Text, this.Name, this.ShowCheckBox);

      CopyOfCurrentNode.ImageIndex = this.ImageIndex;
      // The selected image is taken from ImageIndex, so the copy shows the same image whether
      // selected or not.
      CopyOfCurrentNode.SelectedImageIndex = this.ImageIndex;
      if (CopyOfCurrentNode.ShowCheckBox)
      {
        CopyOfCurrentNode.CheckState = this.CheckState;
      }

      TriStateTreeNode CopyOfCurrentSubNode, CurrentSubNode;
      // Each child is cloned recursively, so the whole subtree is copied; the foreach cast throws
      // InvalidCastException if a child is not a TriStateTreeNode.
      foreach (TriStateTreeNode CurrentSubNode_loopVariable in this.Nodes)
      {
        CurrentSubNode = CurrentSubNode_loopVariable;
        CopyOfCurrentSubNode = (TriStateTreeNode)CurrentSubNode.Clone();
        CopyOfCurrentNode.Nodes.Add(CopyOfCurrentSubNode);
      }
      return CopyOfCurrentNode;
    }

    /// <summary>
    /// Checked and Indeterminate both go to Unchecked, and Unchecked goes to Checked, so this
    /// method never produces Indeterminate; nodes without a check box are left unchanged.
    /// </summary>
    public void UpdateState(TreeViewCancelEventArgs e)
    {
      if (ShowCheckBox)
      {
        switch (CheckState)
        {
          case CheckState.Checked: //Checked -> Unchecked
          case CheckState.Indeterminate: //Indeterminate -> Unchecked
            this.CheckState = CheckState.Unchecked;
            break;

          case CheckState.Unchecked: //Unchecked -> Checked
            this.CheckState = CheckState.Checked;
            break;
        }
      }

      //nothing/no update from default image
      //nothing from disabled image
    }

    public TriStateTreeNode AddSubNode(string sNodeText, int iImageIndex, bool bShowCheckBox = true, CheckState eCheckBoxState = System.Windows.Forms.CheckState.Unchecked)
    {
      // The text doubles as the node name, so a node added as "Docs" is keyed "Docs" in Nodes.
      return AddSubNode(sNodeText, sNodeText, iImageIndex, bShowCheckBox, eCheckBoxState);
    }

    /// <summary>
    /// Copies only this one node, not its children, and appends the copy to this node's Nodes; the
    /// ref argument itself is never reassigned.
    /// </summary>
    public TriStateTreeNode AddSubNode(ref TriStateTreeNode TreeNodeToCopy)
    {
      TriStateTreeNode TreeNodeNew = new TriStateTreeNode(TreeNodeToCopy.Text, TreeNodeToCopy.Name, TreeNodeToCopy.ShowCheckBox);

      TreeNodeNew.ImageIndex = TreeNodeToCopy.ImageIndex;
      TreeNodeNew.SelectedImageIndex = TreeNodeToCopy.ImageIndex;
      if (TreeNodeNew.ShowCheckBox)
      {
        TreeNodeNew.CheckState = TreeNodeToCopy.CheckState;
      }
      this.Nodes.Add(TreeNodeNew);

      return TreeNodeNew;
    }

    public TriStateTreeNode AddSubNode(string sNodeText, string sNodeName, int iImageIndex, bool bShowCheckBox = true, CheckState eCheckBoxState = System.Windows.Forms.CheckState.Unchecked)
    {
      TriStateTreeNode TreeNodeNew = new TriStateTreeNode(sNodeText, sNodeName, bShowCheckBox);

      TreeNodeNew.ImageIndex = iImageIndex;
      TreeNodeNew.SelectedImageIndex = iImageIndex;
      // eCheckBoxState is ignored when bShowCheckBox is false, leaving the new node without a
      // state image.
      if (TreeNodeNew.ShowCheckBox)
      {
        TreeNodeNew.CheckState = eCheckBoxState;
      }
      this.Nodes.Add(TreeNodeNew);

      return TreeNodeNew;
    }
  }
}
