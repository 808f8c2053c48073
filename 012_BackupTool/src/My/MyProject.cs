using Microsoft.VisualBasic.ApplicationServices;
using Microsoft.VisualBasic.Devices;

namespace BackupTool.My
{
  /// <summary>
  /// The members of the My namespace that the program uses: the application (settings saved on
  /// shutdown) and the computer (its file system).
  /// </summary>
  internal static class MyProject
  {
    private static WindowsFormsApplicationBase m_Application;
    private static Computer m_Computer;

    internal static WindowsFormsApplicationBase Application
    {
      get { return m_Application ?? (m_Application = new WindowsFormsApplicationBase()); }
    }

    internal static Computer Computer
    {
      get { return m_Computer ?? (m_Computer = new Computer()); }
    }
  }
}
