/*
 * A Button that paints itself as two nested gradient ellipses with centred text and tracks its own
 * look in _ButtonState. The mouse overrides move that state between Normal, Hot and Pressed, and
 * OnEnabledChanged moves it to and from Disabled. Each change calls Invalidate so that OnPaint
 * redraws. OnPaint first paints the parent's background behind the control, then picks colours for
 * the current state. It fills an outer ellipse over the client area and an inner ellipse inset by
 * two pixels with the gradient direction reversed, and then draws the text. Hot and Disabled
 * colours come from lightening StartColor and EndColor with ChangeColorBrightness.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace AlriRo {
  public class CustomRoundButton : Button {
    #region "Variables

    private float _ColorAngle;
    private Color _StartColor = Color.Black;
    private Color _EndColor = Color.White;
    private Color _MouseOverStartColor = Color.LightCyan;
    private Color _MouseOverEndColor = Color.White;
    private float _MouseOverColorAngle = 90;
    private Color _TextColor = SystemColors.ControlText;
    private Color _MouseDownTextColor = Color.LightGray;
    private Color _BorderColor = Color.Black;
    private Color _MouseDownBorderColor = Color.LightGray;
    /// <summary>
    /// The current look of the button, set by the mouse and enabled-state overrides or through
    /// ButtonState, and read by OnPaint to choose colours.
    /// </summary>
    private PushButtonState _ButtonState = PushButtonState.Normal;

    #endregion

    #region "Properties"

    public Font ButtonFont {
      get { return Font; }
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

    public Color MouseOverStartColor {
      get { return _MouseOverStartColor; }
      set {
        _MouseOverStartColor = value;
        this.Invalidate();
      }
    }

    public Color MouseOverEndColor {
      get { return _MouseOverEndColor; }
      set {
        _MouseOverEndColor = value;
        this.Invalidate();
      }
    }

    public float MouseOverColorAngle {
      get { return _MouseOverColorAngle; }
      set {
        _MouseOverColorAngle = value;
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

    public Color MouseDownTextColor {
      get { return _MouseDownTextColor; }
      set {
        _MouseDownTextColor = value;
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

    public Color MouseDownBorderColor {
      get { return _MouseDownBorderColor; }
      set {
        _MouseDownBorderColor = value;
        this.Invalidate();
      }
    }

    /// <summary>
    /// A value set here only changes the drawing until the next mouse event or Enabled change
    /// replaces it.
    /// </summary>
    public PushButtonState ButtonState {
      get { return _ButtonState; }
      set {
        _ButtonState = value;
        this.Invalidate();
      }
    }

    #endregion

    public CustomRoundButton() {
      this.BackColor = Color.Transparent;
      this.Size = new Size(100, 40);
      this.Location = new Point(50, 50);
    }

    #region "Events

    protected override void OnPaint(PaintEventArgs e) {
      base.OnPaint(e);
      // Drawn before the ellipses so the corners outside them show the parent.
      PaintTransparentBackground(this, e);

      StringFormat format = new StringFormat();
      format.Alignment = StringAlignment.Center;
      format.LineAlignment = StringAlignment.Center;
      e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

      // Pressed uses the base colours as given. When both are equal the press would look the same
      // as Normal, so that single colour is lightened by 0.6 instead: black becomes 153, 153, 153.
      if (_ButtonState == PushButtonState.Pressed) { //Choose colors based on button's state
        Color sc = _StartColor;
        Color ec = _EndColor;
        if (sc == ec) {
          sc = ChangeColorBrightness(sc, Convert.ToSingle(0.6));
          ec = sc;
        }
        LinearGradientBrush br = new LinearGradientBrush(this.ClientRectangle, sc, ec, _ColorAngle); //Draw outer ellipse
        FillEllipse(e.Graphics, br, ClientRectangle);
        br.Dispose();
        Rectangle r1 = this.ClientRectangle;
        Point p1 = r1.Location;
        // The inner ellipse starts two pixels in and is five pixels smaller, and FillEllipse trims
        // one more pixel. A 100 by 40 button therefore gets an inner ellipse at (2,2) of 94 by 34,
        // leaving a ring 2 pixels wide at the top and left and 3 at the right and bottom.
        Rectangle r2 = new Rectangle(new Point(p1.X + 2, ClientRectangle.Location.Y + 2), new Size(ClientRectangle.Width - 5, ClientRectangle.Height - 5));
        // Running the inner gradient opposite to the outer one makes the ring and the centre shade
        // in opposite directions.
        LinearGradientBrush br2 = new LinearGradientBrush(r2, ec, sc, _ColorAngle); //Draw inner ellipse
        FillEllipse(e.Graphics, br2, r2);
        br2.Dispose();
        //Draw text
        Brush textbr = new SolidBrush(_MouseDownTextColor);
        // Only the pressed state uses MouseDownTextColor; every other state draws with TextColor.
        e.Graphics.DrawString(this.Text, this.Font, textbr, (RectangleF)ClientRectangle, format);
        textbr.Dispose();
      } else if (_ButtonState == PushButtonState.Hot) {
        //Lighten colors if mouse is over button
        Color sc = ChangeColorBrightness(this._StartColor, Convert.ToSingle(0.4));
        // A factor of 0.4 moves each channel 40 percent of the way toward 255, so hovering shows a
        // lighter version of the same colours.
        Color ec = ChangeColorBrightness(this._EndColor, Convert.ToSingle(0.4));

        //Draw outer ellipse
        LinearGradientBrush br = new LinearGradientBrush(ClientRectangle, ec, sc, _ColorAngle);
        FillEllipse(e.Graphics, br, ClientRectangle);
        br.Dispose();

        Rectangle r1 = this.ClientRectangle;
        Point p1 = r1.Location;

        //Draw inner ellipse
        Rectangle r2 = new Rectangle(new Point(p1.X + 2, ClientRectangle.Location.Y + 2), new Size(ClientRectangle.Width - 5, ClientRectangle.Height - 5));
        LinearGradientBrush br2 = new LinearGradientBrush(r2, sc, ec, _ColorAngle);
        FillEllipse(e.Graphics, br2, r2);
        br2.Dispose();

        //Draw text using the text color
        Brush textbr = new SolidBrush(_TextColor);
        e.Graphics.DrawString(this.Text, this.Font, textbr, (RectangleF)this.ClientRectangle, format);
        textbr.Dispose();
      } else if (_ButtonState == PushButtonState.Disabled) {
        //Lighten colors if button is disabled
        Color sc = ChangeColorBrightness(this._StartColor, Convert.ToSingle(0.8));
        // Disabled lightens further, by 0.8, which washes the colours out toward white.
        Color ec = ChangeColorBrightness(this._EndColor, Convert.ToSingle(0.8));

        //Draw outer ellipse
        LinearGradientBrush br = new LinearGradientBrush(this.ClientRectangle, ec, sc, _ColorAngle);
        FillEllipse(e.Graphics, br, this.ClientRectangle);
        br.Dispose();

        Rectangle r1 = this.ClientRectangle;
        Point p1 = r1.Location;

        //Draw inner ellipse
        Rectangle r2 = new Rectangle(new Point(p1.X + 2, ClientRectangle.Location.Y + 2), new Size(ClientRectangle.Width - 5, ClientRectangle.Height - 5));
        LinearGradientBrush br2 = new LinearGradientBrush(r2, sc, ec, _ColorAngle);
        FillEllipse(e.Graphics, br2, r2);
        br2.Dispose();

        //Draw text
        Brush textbr = new SolidBrush(_TextColor);
        e.Graphics.DrawString(this.Text, this.Font, textbr, (RectangleF)this.ClientRectangle, format);
        textbr.Dispose();
      } else {
        //Draw outer ellipse using the button's colors
        LinearGradientBrush br = new LinearGradientBrush(ClientRectangle, this._EndColor, this._StartColor, _ColorAngle);
        FillEllipse(e.Graphics, br, this.ClientRectangle);
        br.Dispose();

        Rectangle r1 = this.ClientRectangle;
        Point p1 = r1.Location;

        //Draw inner ellipse using the button's colors
        Rectangle r2 = new Rectangle(new Point(p1.X + 2, ClientRectangle.Location.Y + 2), new Size(ClientRectangle.Width - 5, ClientRectangle.Height - 5));
        LinearGradientBrush br2 = new LinearGradientBrush(r2, this._StartColor, _EndColor, _ColorAngle);
        FillEllipse(e.Graphics, br2, r2);
        br2.Dispose();

        //Draw text using button's text color
        Brush textbr = new SolidBrush(_TextColor);
        e.Graphics.DrawString(Text, Font, textbr, (RectangleF)ClientRectangle, format);
        textbr.Dispose();
      }
    }

    protected override void OnMouseDown(MouseEventArgs e) {
      base.OnMouseDown(e);
      // Stays Pressed until the button is released or the pointer is dragged outside it.
      _ButtonState = PushButtonState.Pressed;
      this.Invalidate();
    }

    protected override void OnMouseEnter(EventArgs e) {
      base.OnMouseEnter(e);
      _ButtonState = PushButtonState.Hot;
      this.Invalidate();
    }

    protected override void OnMouseLeave(EventArgs e) {
      base.OnMouseLeave(e);
      _ButtonState = PushButtonState.Normal;
      this.Invalidate();
    }

    protected override void OnMouseUp(MouseEventArgs e) {
      base.OnMouseUp(e);
      // Releasing returns the state to Hot by reusing OnMouseEnter, which also raises the
      // MouseEnter event again.
      OnMouseEnter(e);
    }

    protected override void OnMouseMove(MouseEventArgs e) {
      base.OnMouseMove(e);
      // With the left button held, leaving the client area while Pressed drops back to Normal
      // through OnMouseLeave, which also raises MouseLeave. This handler has no path back to
      // Pressed.
      if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
        if ((!this.ClientRectangle.Contains(e.Location)) && (_ButtonState == PushButtonState.Pressed))
          OnMouseLeave(e);
    }
    #endregion

    #region "Functions"

    private void PaintTransparentBackground(Control c, PaintEventArgs e) {
      //Test whether we can draw the parent background, and do so
      if ((c.Parent == null) || (!Application.RenderWithVisualStyles))
        return;
      // With no parent or with visual styles off, nothing is painted behind the ellipses here.
      ButtonRenderer.DrawParentBackground(e.Graphics, c.ClientRectangle, c);
    }

    private GraphicsPath GetRoundedRect(Rectangle bounds, int radius) {
      int diameter = radius * 2;
      Size size = new Size(diameter, diameter);
      Rectangle arc = new Rectangle(bounds.Location, size);
      GraphicsPath path = new GraphicsPath();
      if (radius == 0) {
        path.AddRectangle(bounds);
        return path;
      }

      //top left arc
      path.AddArc(arc, 180, 90);
      //top right
      arc.X = bounds.Right - diameter;
      path.AddArc(arc, 270, 90);
      //bottom right
      arc.Y = bounds.Bottom - diameter;
      path.AddArc(arc, 0, 90);
      //bottom left
      arc.X = bounds.Left;
      path.AddArc(arc, 90, 90);
      path.CloseFigure();
      return path;
    }

    private void DrawEllipse(Graphics graphics, Pen pen, Rectangle bounds) {
      Rectangle BSize = new Rectangle(bounds.Location, new Size(bounds.Width - 1, bounds.Height - 1));
      graphics.DrawEllipse(pen, BSize);
    }

    private void FillEllipse(Graphics graphics, Brush brush, Rectangle bounds) {
      // Shrinks the bounds by one pixel so the ellipse's right and bottom edges fall inside the
      // client area.
      Rectangle BSize = new Rectangle(bounds.Location, new Size(bounds.Width - 1, bounds.Height - 1));
      graphics.FillEllipse(brush, BSize);
    }

    //Changes the button's color based on the correction factor
    private Color ChangeColorBrightness(Color color, float correctionFactor) {
      // A negative factor scales each channel toward 0 and a positive one moves it toward 255,
      // with alpha kept. With R = 100, 0.4 gives (255 - 100) * 0.4 + 100 = 162, and -0.5 gives 100
      // * 0.5 = 50. The int casts truncate the results. A factor outside -1 to 1 yields channel
      // values outside 0 to 255, which Color.FromArgb rejects with an exception.
      float red = color.R;
      float green = color.G;
      float blue = color.B;
      if (correctionFactor < 0) { //Darker if correction is negative
        correctionFactor = 1 + correctionFactor;
        red = red * correctionFactor;
        green = green * correctionFactor;
        blue = blue * correctionFactor;
      } else { //Lighter if correction is positive
        red = (255 - red) * correctionFactor + red;
        green = (255 - green) * correctionFactor + green;
        blue = (255 - blue) * correctionFactor + blue;
      }
      return Color.FromArgb(color.A, (int)red, (int)green, (int)blue);
    }

    protected override void OnEnabledChanged(EventArgs e) {
      base.OnEnabledChanged(e);
      // Switches only when the state disagrees with Enabled. Re-enabling goes to Normal even if
      // the pointer is over the button.
      if (this.Enabled && _ButtonState == PushButtonState.Disabled) {
        _ButtonState = PushButtonState.Normal;
        this.Invalidate();
      } else if (!this.Enabled && _ButtonState != PushButtonState.Disabled) {
        _ButtonState = PushButtonState.Disabled;
        this.Invalidate();
      }
    }
    #endregion
  }
}
