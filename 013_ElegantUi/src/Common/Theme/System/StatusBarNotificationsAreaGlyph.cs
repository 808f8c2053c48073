/*
 * Paints a status bar notifications area as a flat control-colored rectangle with a dark line
 * along its top edge, without any theme or right-to-left handling.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Elegant.Ui.Common.Theme.System
{
    [Serializable]
    public class StatusBarNotificationsAreaGlyph : Glyph
    {
        public override void Render(global::System.Windows.Forms.Control control, Graphics g, Rectangle bounds, bool rtlCorrection)
        {
            g.FillRectangle(SystemBrushes.Control, bounds);
            g.DrawLine(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Right, bounds.Y);
        }
    }
}
