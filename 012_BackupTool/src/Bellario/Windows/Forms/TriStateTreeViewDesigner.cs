namespace BackupTool.Bellario.Windows.Forms
{
  /// <summary>
  /// Design-time designer of TriStateTreeViewNET (named by its Designer attribute); the tree needs
  /// nothing beyond a control designer's behaviour.
  /// </summary>
  public class TriStateTreeViewDesigner : System.Windows.Forms.Design.ControlDesigner
  {
  }
}
