/*
 * Masked text box skin whose border thickness follows the system 3D border size. Its editor area
 * space is derived from the settable EditorToTextBoxBoundsArea padding minus that border.
 */
using System.Windows.Forms;
using SystemInformationType = System.Windows.Forms.SystemInformation;

namespace Elegant.Ui.Common.Theme.System
{
  [global::System.Serializable]
  public class SystemMaskedTextBoxSkin : MaskedTextBoxSkin
  {
      private Padding _EditorToTextBoxBoundsArea;
      public Padding EditorToTextBoxBoundsArea
      {
            get { return _EditorToTextBoxBoundsArea; }
            set { _EditorToTextBoxBoundsArea = value; }
      }

      public override Padding BorderThickness
      {
            get
            {
                  // Read from system metrics on every get, with the width going to left and right
                  // and the height to top and bottom. The setter stores into the base, but this
                  // getter does not read it back.
                  global::System.Drawing.Size border3DSize = SystemInformationType.Border3DSize;
                  return new Padding(border3DSize.Width, border3DSize.Height, border3DSize.Width, border3DSize.Height);
            }
            set
            {
                  base.BorderThickness = value;
            }
      }

      public override Padding EditorAreaSpace
      {
            get
            {
                  // Subtracts side by side. Example: EditorToTextBoxBoundsArea of 3 on all sides
                  // and a 2-pixel border give 1 on all sides.
                  return Padding.Subtract(EditorToTextBoxBoundsArea, BorderThickness);
            }
            set
            {
                  base.EditorAreaSpace = value;
            }
      }
  }
}
