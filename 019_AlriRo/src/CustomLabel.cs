/*
 * A Label that paints its own background as a linear gradient from StartColor to EndColor at
 * ColorAngle, then an optional one-pixel border, then its text centred both ways. Each property
 * setter calls Invalidate, so a change shows on the next paint. OnPaint reads the current fields
 * every time it runs.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace AlriRo {
  public class CustomLabel : Label {
    #region "Variables"

    private float _ColorAngle;
    private Color _StartColor = Color.Black;
    private Color _EndColor = Color.White;
    private Color _TextColor = SystemColors.ControlText;
    private Color _BorderColor = Color.Transparent;

    #endregion

    #region "Properties"

    public Font LabelFont {
      get { return (Font)Font; }
      set {
        Font = value;
        this.Invalidate();
      }
    }

    public Color StartColor {
      get { return _StartColor; }
      set {
        _StartColor = value;
        this.Invalidate();
      }
    }

    public Color EndColor {
      get { return _EndColor; }
      set {
        _EndColor = value;
        this.Invalidate();
      }
    }

    public float ColorAngle {
      get { return _ColorAngle; }
      set {
        _ColorAngle = value;
        this.Invalidate();
      }
    }

    public Color TextColor {
      get { return _TextColor; }
      set {
        _TextColor = value;
        this.Invalidate();
      }
    }

    public Color BorderColor {
      get { return _BorderColor; }
      set {
        _BorderColor = value;
        this.Invalidate();
      }
    }

    #endregion

    public CustomLabel() {
      this.BackColor = Color.Transparent;
      this.Size = new Size(100, 40);
      this.Location = new Point(50, 50);
    }

    #region "Events"

    protected override void OnPaint(PaintEventArgs e) {
      base.OnPaint(e);

      StringFormat format = new StringFormat();
      format.Alignment = StringAlignment.Center;
      format.LineAlignment = StringAlignment.Center;
      // The gradient spans the whole client area, and the angle is in degrees measured clockwise
      // from the x-axis, as LinearGradientBrush defines it.
      LinearGradientBrush br = new LinearGradientBrush(this.ClientRectangle, _StartColor, _EndColor, _ColorAngle); //Draw outer rectangle
      e.Graphics.FillRectangle(br, ClientRectangle);
      br.Dispose();
      // Transparent works as the no-border value, so with the default setting no outline is drawn.
      if (_BorderColor != Color.Transparent) {
        Pen pen = new Pen(_BorderColor);
        // DrawRectangle covers one pixel more than the size it is given, so the size is cut by one
        // to keep the right and bottom edges inside the control. A 100 by 40 label gets a 99 by 39
        // outline.
        Rectangle rect = new Rectangle(this.ClientRectangle.Location, new Size(this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1));
        e.Graphics.DrawRectangle(pen, rect);
        pen.Dispose();
      }
      //Draw text
      Brush textbr = new SolidBrush(_TextColor);
      // The text goes through the same client rectangle with both alignments set to Center, so it
      // sits in the middle of the gradient.
      e.Graphics.DrawString(Text, Font, textbr, (RectangleF)ClientRectangle, format);
      textbr.Dispose();
    }
    #endregion
  }
}
