/*
 * Lets a tree node change its own state from a tree view event.
 */
using System.Windows.Forms;

namespace BackupTool.Bellario.Windows.Forms
{
  public interface IStateTreeNode
  {
    void UpdateState(TreeViewCancelEventArgs e);
  }
}
