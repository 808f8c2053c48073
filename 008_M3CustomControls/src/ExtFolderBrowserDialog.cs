using System.ComponentModel;
using System.Windows.Forms;

namespace M3CustomControls
{
    /// <summary>
    /// Folder chooser used by ImagePicker: shows the system folder dialog and keeps the chosen path.
    /// </summary>
    public class ExtFolderBrowserDialog : Component
    {
        private string m_SelectedPath = "";

        public string SelectedPath
        {
            get { return m_SelectedPath; }
            set { m_SelectedPath = value ?? ""; }
        }

        public DialogResult ShowDialog()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = m_SelectedPath;
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK) m_SelectedPath = dialog.SelectedPath;
                return result;
            }
        }
    }
}
