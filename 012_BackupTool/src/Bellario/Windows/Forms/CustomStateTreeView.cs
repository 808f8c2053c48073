using System.Windows.Forms;

namespace BackupTool.Bellario.Windows.Forms
{
  /// <summary>
  /// TreeView whose nodes show state images made by the subclass: it creates the StateImageList,
  /// lets CreateStateImages fill it, and hands a click or Space on a node's state image to the
  /// node (IStateTreeNode.UpdateState) before the subclass sees the event.
  /// </summary>
  public abstract class CustomStateTreeView : TreeView
  {
    protected CustomStateTreeView()
    {
      this.StateImageList = new ImageList();
      // With its handle made, the list copies each added image at once (Mono otherwise copies
      // later, so images drawn one after another on one bitmap would all show the last drawing).
      System.IntPtr hStateImageList = this.StateImageList.Handle;
      CreateStateImages();
    }

    /// <summary>
    /// Adds the state images to StateImageList, in the order of the nodes' state indexes.
    /// </summary>
    protected abstract void CreateStateImages();

    protected override void OnMouseDown(MouseEventArgs e)
    {
      TreeViewHitTestInfo objHitTestInfo = this.HitTest(e.X, e.Y);
      if (objHitTestInfo.Location == TreeViewHitTestLocations.StateImage)
      {
        UpdateNodeState(objHitTestInfo.Node, TreeViewAction.ByMouse);
      }
      base.OnMouseDown(e);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Space)
      {
        UpdateNodeState(this.SelectedNode, TreeViewAction.ByKeyboard);
      }
      base.OnKeyDown(e);
    }

    private void UpdateNodeState(TreeNode objTreeNode, TreeViewAction eAction)
    {
      IStateTreeNode objStateNode = objTreeNode as IStateTreeNode;
      if (objStateNode != null)
      {
        objStateNode.UpdateState(new TreeViewCancelEventArgs(objTreeNode, false, eAction));
      }
    }
  }
}
