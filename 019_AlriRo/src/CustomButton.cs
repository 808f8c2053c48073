/*
 * Paints a button entirely by hand. A linear gradient from StartColor to EndColor at ColorAngle
 * degrees fills the client area, and a dark grey border frames it. The text is centred in
 * TextColor, or in the system grey text colour while the button is disabled. Every colour or angle
 * setter invalidates the control, so the next paint shows the change.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace AlriRo
{
    /// <summary>
    /// Button painted as a rectangle with a two-colour gradient, like CustomRoundButton and CustomLabel;
    /// the skin sets its colours (BaseFormGradient.ApplySpartacusSkin).
    /// </summary>
    public class CustomButton : Button
    {
        private Color _StartColor = Color.Black;
        private Color _EndColor = Color.White;
        private float _ColorAngle;
        private Color _TextColor = SystemColors.ControlText;

        public Color StartColor
        {
            get { return _StartColor; }
            set { _StartColor = value; this.Invalidate(); }
        }

        public Color EndColor
        {
            get { return _EndColor; }
            set { _EndColor = value; this.Invalidate(); }
        }

        public float ColorAngle
        {
            get { return _ColorAngle; }
            set { _ColorAngle = value; this.Invalidate(); }
        }

        public Color TextColor
        {
            get { return _TextColor; }
            set { _TextColor = value; this.Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // LinearGradientBrush throws on an empty rectangle, so painting stops here when the
            // width or height is zero.
            if (Width == 0 || Height == 0)
                return;
            using (LinearGradientBrush br = new LinearGradientBrush(ClientRectangle, _StartColor, _EndColor, _ColorAngle))
            {
                e.Graphics.FillRectangle(br, ClientRectangle);
            }
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, Color.DarkGray, ButtonBorderStyle.Solid);
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            // A disabled button ignores TextColor and uses the system grey, so the state still
            // shows under custom colours.
            using (Brush textbr = new SolidBrush(Enabled ? _TextColor : SystemColors.GrayText))
            {
                e.Graphics.DrawString(Text, Font, textbr, (RectangleF)ClientRectangle, format);
            }
        }
    }
}
