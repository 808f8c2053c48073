using System;

namespace BackupTool
{
  /// <summary>
  /// Start of the program: shows the main form.
  /// </summary>
  internal static class Program
  {
    [STAThread]
    private static void Main()
    {
      System.Windows.Forms.Application.Run(new frmMain());
    }
  }
}
