using System.Drawing;
using System.Windows.Forms;

namespace AlriRo
{
    /// <summary>
    /// NumericUpDown whose text colour the skin sets (BaseFormGradient.ApplySpartacusSkin).
    /// </summary>
    public class NumericUpDownExt : NumericUpDown
    {
        public Color TextColor
        {
            get { return ForeColor; }
            set { ForeColor = value; }
        }
    }
}
