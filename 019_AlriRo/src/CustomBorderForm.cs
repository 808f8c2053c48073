/*
 * Draws a borderless window with its own rounded, styled frame, title bar and caption buttons, and
 * handles moving and edge resizing itself. The constructor copies the look settings and builds the
 * run-time title label and picture-box buttons. OnLoad then applies the stored size, restyles the
 * designer-placed ("static") controls, lays out the run-time controls and clips the window to a
 * rounded region. OnMouseMove records the hover point and picks a cursor, OnMouseDown turns that
 * point into a move or resize mode, and later moves change Location or Bounds until OnMouseUp
 * clears the flags. OnResize clamps the size, remembers the normal-state geometry and repeats
 * layout and clipping, while OnPaint draws everything through a cached bitmap; closing passes the
 * remembered geometry to an owner of the same type.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using AlriRo.Properties;
using System.Drawing.Text;

namespace AlriRo
{
    public partial class CustomBorderForm : Form
    {
        /// <summary>
        /// Tag value that marks controls this class creates itself. Any control whose Tag is null
        /// or different counts as a static control, which gets restyled, recolored and shifted with
        /// the border.
        /// </summary>
        private const string RUNTIME_TAG = "Run-Time";
        public delegate void NotifyHandler();
        /// <summary>
        /// Kept in ReturnValue: CloseApplication stores Close, and CloseForm, reached from the back
        /// button, stores Back.
        /// </summary>
        public enum RETURN_VALUE
        {
            Close,
            Back
        }
        /// <summary>
        /// Raised only by a click on the close picture box. That click does not close the form by
        /// itself, so a subscriber decides what happens next.
        /// </summary>
        public event NotifyHandler Closing_Form;

        #region Private Variables

        private RETURN_VALUE m_ReturnValue;
        /// <summary>
        /// Initial title text; the FormTitle setter keeps this field and the label's text in step.
        /// </summary>
        private string m_FormTitle = "Form Title";
        /// <summary>
        /// Restore position. OnMouseMove and OnResize update it while the window is Normal and not
        /// screen-sized, ChangeFormSize applies it when leaving the maximized state, and
        /// SaveAndClose hands it to an owner.
        /// </summary>
        private Point m_FormLocation;
        /// <summary>
        /// Restore size, recorded together with m_FormLocation in OnResize and applied by
        /// ChangeFormSize on restore.
        /// </summary>
        private Size m_FormSize;
        /// <summary>
        /// Set by a click on the minimize button; no method here clears it again.
        /// </summary>
        private bool m_IsFormMinimized = false;
        /// <summary>
        /// Toggled by the maximize button. ChangeFormSize reads it to choose between filling the
        /// primary screen and restoring m_FormLocation and m_FormSize.
        /// </summary>
        private bool m_IsFormMaximized = false;
        /// <summary>
        /// The constructor, InitializeTemplateFromParent and ChangeFormProperties store a new
        /// instance built from their input, while the FormProperties setter stores the reference it
        /// is given.
        /// </summary>
        private CustomBorderFormProperties m_FormProperties;

        /// <summary>
        /// Hit-test grid rebuilt on every OnPaint: R1, R3, R7 and R9 are the corner squares, R2 and
        /// R8 the top and bottom edges, R4 and R6 the left and right edges, and R5 the body. R0
        /// holds the window bounds at the start of each resize step.
        /// </summary>
        private Rectangle m_R0, m_R1, m_R2, m_R3, m_R4, m_R5, m_R6, m_R7, m_R8, m_R9;
        /// <summary>
        /// m_ResizeStart and m_ResizeDestination are screen points. m_MousePosition is in client
        /// coordinates and serves both as the last hover point for hit-testing and as the grab
        /// offset while moving.
        /// </summary>
        private Point m_ResizeStart, m_ResizeDestination, m_MousePosition;
        /// <summary>
        /// Used both as TransparencyKey and as the first fill in OnPaint, so every pixel the frame
        /// and body do not paint over shows through.
        /// </summary>
        private Color m_TransparentColor = Color.Pink;
        private bool m_IsVisibleBackButton = true;
        private bool m_IsMoving;
        /// <summary>
        /// Set by OnMouseDown and cleared together by OnMouseUp. More than one resize flag can be
        /// true at once when the pointer lies in overlapping grid rectangles, and OnMouseMove then
        /// applies each matching rule in turn.
        /// </summary>
        private bool m_IsResizing, m_IsResizingLeft, m_IsResizingRight, m_IsResizingTop, m_IsResizingBottom, m_IsResizingTopRight, m_IsResizingTopLeft, m_IsResizingBottomRight, m_IsResizingBottomLeft;

        private PictureBox pctBack;
        private PictureBox pctLogo;
        private ShadowLabel lblsTitle;
        private PictureBox pctClose;
        private PictureBox pctMinimize;
        private PictureBox pctMaximize;

        #endregion Private Variables

        #region Public Properties

        public RETURN_VALUE ReturnValue
        {
            get { return m_ReturnValue; }
            set { m_ReturnValue = value; }
        }

        public string FormTitle
        {
            get { return m_FormTitle; }
            set
            {
                m_FormTitle = value;
                // Only the text changes here. The centered position of logo and title is
                // recomputed the next time RelocateRunTimeControls runs, which happens on load, on
                // resize or after a settings change.
                if (lblsTitle != null)
                {
                    lblsTitle.Text = m_FormTitle;
                }
            }
        }

        /// <summary>
        /// Setting this only stores the restore position; the window moves only when ChangeFormSize
        /// applies it.
        /// </summary>
        public Point FormLocation
        {
            get { return m_FormLocation; }
            set { m_FormLocation = value; }
        }

        /// <summary>
        /// Stores the restore size only; ChangeFormSize applies it when the window is not
        /// maximized.
        /// </summary>
        public Size FormSize
        {
            get { return m_FormSize; }
            set { m_FormSize = value; }
        }

        public Boolean IsFormMinimized
        {
            get { return m_IsFormMinimized; }
            set { m_IsFormMinimized = value; }
        }

        public Boolean IsFormMaximized
        {
            get { return m_IsFormMaximized; }
            set { m_IsFormMaximized = value; }
        }

        public CustomBorderFormProperties FormProperties
        {
            get { return m_FormProperties; }
            set { m_FormProperties = value; }
        }

        public Color TransparentColor
        {
            get { return m_TransparentColor; }
            set
            {
                m_TransparentColor = value;
                // Keeps TransparencyKey equal to the color OnPaint clears with, so that the
                // cleared areas stay see-through.
                this.TransparencyKey = m_TransparentColor;
            }
        }

        public bool IsVisibleBackButton
        {
            get { return m_IsVisibleBackButton; }
            set
            {
                m_IsVisibleBackButton = value;
                // pctBack is created in the constructor, so this setter works on any constructed
                // instance.
                pctBack.Visible = m_IsVisibleBackButton;
            }
        }

        #endregion Public Properties

        /// <summary>
        /// Limits enforced by OnResize. The maxima are read from the primary screen once, when the
        /// instance is created, and are not refreshed if the screen changes.
        /// </summary>
        private int m_MinFormHeight = 10;
        private int m_MaxFormHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
        private int m_MinFormWidth = 20;
        private int m_MaxFormWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;

        /// <summary>
        /// Off-screen bitmap that OnPaint draws into. It is created lazily at the window's size and
        /// dropped in OnSizeChanged, so the next paint allocates one that matches the new size.
        /// </summary>
        private Bitmap m_BackBuffer;

        #region " Constructors, Overrides "

        /// <summary>
        /// Builds the run-time title label and the five picture boxes, wires their hover and click
        /// handlers, and sets up owner-drawn painting. Layout is not done here; OnLoad and OnResize
        /// position everything.
        /// </summary>
        public CustomBorderForm(CustomBorderFormProperties formProperties)
        {
            // The settings have to exist before InitializeComponent. Setting the client size there
            // can raise Resize, and OnResize lays out and clips using m_FormProperties.
            m_FormProperties = new CustomBorderFormProperties(formProperties);
            InitializeComponent();
            // UserPaint with AllPaintingInWmPaint makes OnPaint responsible for every pixel, and
            // OnPaintBackground below is left empty. ResizeRedraw repaints the whole window on
            // each size change, which the hit-test grid and the back buffer depend on.
            this.SetStyle(
                          ControlStyles.UserPaint |
                          ControlStyles.ResizeRedraw |
                          ControlStyles.SupportsTransparentBackColor |
                          ControlStyles.OptimizedDoubleBuffer |
                          ControlStyles.AllPaintingInWmPaint,
                          true

            );
            // Applies the default key here, since the TransparentColor setter may never be called.
            this.TransparencyKey = m_TransparentColor;

            #region Inicializacion LabelShadow

            // The run-time title label forwards its mouse events to the same drag handlers used
            // for static labels, so grabbing the title moves the window.
            lblsTitle = new ShadowLabel();
            lblsTitle.AutoSize = true;
            lblsTitle.BackColor = Color.Transparent;
            lblsTitle.Font = new Font("Handgotb", 24);
            lblsTitle.Text = m_FormTitle;
            lblsTitle.MainColor = Color.FromArgb(219, 20, 22);
            lblsTitle.MainOffsetX = -5;
            lblsTitle.MainOffsetY = -8;
            lblsTitle.ShadowColor = Color.Gray;
            lblsTitle.ShadowOffsetX = 1.5f;
            lblsTitle.ShadowOffsetY = 1.5f;
            // Tagged so that the static-control passes skip it.
            lblsTitle.Tag = RUNTIME_TAG;
            lblsTitle.Anchor = AnchorStyles.None;

            this.Controls.Add(lblsTitle);
            lblsTitle.MouseDown += new MouseEventHandler(StaticControl_MouseDown);
            lblsTitle.MouseMove += new MouseEventHandler(StaticControl_MouseMove);
            lblsTitle.MouseUp += new MouseEventHandler(StaticControl_MouseUp);

            #endregion    

            // Shared square size for every caption picture box. RelocateRunTimeControls spaces the
            // boxes by their actual Size, so changing this value also shifts the layout.
            int rtSizePBox = 36;

            #region Inicializacion Imagen Back

            // Back button: a click runs CloseForm, which records Back, passes the geometry to the
            // owner and closes the form.
            pctBack = new PictureBox();
            pctBack.BackColor = Color.Transparent;
            pctBack.Size = new Size(rtSizePBox, rtSizePBox);
            pctBack.SizeMode = PictureBoxSizeMode.StretchImage;
            pctBack.Image = Resources.back_64;
            pctBack.Tag = RUNTIME_TAG;
            this.Controls.Add(pctBack);
            // Hover and leave swap between the normal and highlighted resource images.
            pctBack.MouseHover += new EventHandler(BackControl_MouseHover);
            pctBack.MouseLeave += new EventHandler(BackControl_MouseLeave);
            pctBack.MouseClick += new MouseEventHandler(BackControl_MouseClick);

            #endregion

            #region Inicializacion Imagen Logo

            // The logo has no handlers; only its position, centered together with the title, is
            // managed.
            pctLogo = new PictureBox();
            pctLogo.BackColor = Color.Transparent;
            pctLogo.Size = new Size(rtSizePBox, rtSizePBox);
            pctLogo.SizeMode = PictureBoxSizeMode.StretchImage;
            pctLogo.Anchor = AnchorStyles.None;
            pctLogo.Image = Resources.logo;
            pctLogo.Tag = RUNTIME_TAG;
            this.Controls.Add(pctLogo);

            #endregion

            #region Inicializacion Imagen Cerrar

            // The close button raises Closing_Form instead of closing the form directly.
            pctClose = new PictureBox();
            pctClose.BackColor = Color.Transparent;
            pctClose.Size = new Size(rtSizePBox, rtSizePBox);
            pctClose.SizeMode = PictureBoxSizeMode.StretchImage;
            pctClose.Image = Resources.Close2_64;
            pctClose.Tag = RUNTIME_TAG;
            this.Controls.Add(pctClose);
            pctClose.MouseHover += new EventHandler(CloseControl_MouseHover);
            pctClose.MouseLeave += new EventHandler(CloseControl_MouseLeave);
            pctClose.MouseClick += new MouseEventHandler(CloseControl_MouseClick);

            #endregion

            #region Inicializacion Imagen Maximizar

            // The maximize button toggles between the maximized and restored size through
            // ChangeFormSize, and its image follows the current state.
            pctMaximize = new PictureBox();
            pctMaximize.BackColor = Color.Transparent;
            pctMaximize.Size = new Size(rtSizePBox, rtSizePBox);
            pctMaximize.SizeMode = PictureBoxSizeMode.StretchImage;
            pctMaximize.Image = Resources.maximize_64;
            pctMaximize.Tag = RUNTIME_TAG;
            this.Controls.Add(pctMaximize);
            pctMaximize.MouseHover += new EventHandler(MaximizeControl_MouseHover);
            pctMaximize.MouseLeave += new EventHandler(MaximizeControl_MouseLeave);
            pctMaximize.MouseClick += new MouseEventHandler(MaximizeControl_MouseClick);

            #endregion

            #region Inicializacion Imagen Minimizar

            // The minimize button sets the minimized flag, calls the OnBeforeMinimizeForm hook and
            // then minimizes the window.
            pctMinimize = new PictureBox();
            pctMinimize.BackColor = Color.Transparent;
            pctMinimize.Size = new Size(rtSizePBox, rtSizePBox);
            pctMinimize.SizeMode = PictureBoxSizeMode.StretchImage;
            pctMinimize.Image = Resources.minimize_64;
            pctMinimize.Tag = RUNTIME_TAG;
            this.Controls.Add(pctMinimize);
            pctMinimize.MouseHover += new EventHandler(MinimizeControl_MouseHover);
            pctMinimize.MouseLeave += new EventHandler(MinimizeControl_MouseLeave);
            pctMinimize.MouseClick += new MouseEventHandler(MinimizeControl_MouseClick);

            #endregion

        }
        /// <summary>
        /// Builds the form with a fresh default settings object.
        /// </summary>
        public CustomBorderForm()
            : this(new CustomBorderFormProperties())
        {


        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Adds an extended-style bit to the creation parameters; it takes effect when the
                // window handle is created.
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        /// <summary>
        /// The order matters. The window size is applied first, so the run-time controls (centered
        /// against Width and aligned to the right edge) and the rounded region are computed for the
        /// final size. base.OnLoad raises Load only after this layout is in place.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            ChangeFormSize();
            ChangeStaticControlsProperties();
            RelocateRunTimeControls();
            ChangeFormRegion();
            base.OnLoad(e);
        }

        /// <summary>
        /// Rebuilds the hit-test grid, clears the back buffer to the transparency key, fills the
        /// rounded frame and the body with the chosen styles, strokes the outline, and then copies
        /// the buffer to the screen in one blit.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // A new buffer is made on the first paint and after OnSizeChanged has released the old
            // one.
            if (m_BackBuffer == null)
            {
                m_BackBuffer = new Bitmap(this.Width, this.Height);
            }
            //define some rectangles
            m_R1 = new Rectangle(ClientRectangle.X,
                                 ClientRectangle.Y,
                                 m_FormProperties.BorderSize,
                                 m_FormProperties.BorderSize);
            // Example with BorderSize 10 and a 390x307 client area: R1 = (0,0,10,10), R2 =
            // (10,0,368,10), R3 = (380,0,10,10) and R5 = (10,10,368,285). Edge and body lengths
            // are the client length minus two borders minus 2. The mouse handlers hit-test against
            // these values, so they only change after a repaint.
            m_R2 = new Rectangle(ClientRectangle.X + m_FormProperties.BorderSize,
                                 ClientRectangle.Y,
                                 ClientRectangle.Width - m_FormProperties.BorderSize * 2 - 2,
                                 m_FormProperties.BorderSize);
            m_R3 = new Rectangle(ClientRectangle.X + ClientRectangle.Width - m_FormProperties.BorderSize,
                                 ClientRectangle.Y,
                                 m_FormProperties.BorderSize,
                                 m_FormProperties.BorderSize);
            m_R4 = new Rectangle(ClientRectangle.X,
                                 ClientRectangle.Y + m_FormProperties.BorderSize,
                                 m_FormProperties.BorderSize,
                                 ClientRectangle.Height - m_FormProperties.BorderSize * 2 - 2);
            m_R5 = new Rectangle(ClientRectangle.X + m_FormProperties.BorderSize,
                                 ClientRectangle.Y + m_FormProperties.BorderSize,
                                 ClientRectangle.Width - m_FormProperties.BorderSize * 2 - 2,
                                 ClientRectangle.Height - m_FormProperties.BorderSize * 2 - 2);
            m_R6 = new Rectangle(ClientRectangle.X + ClientRectangle.Width - m_FormProperties.BorderSize,
                                 ClientRectangle.Y + m_FormProperties.BorderSize,
                                 m_FormProperties.BorderSize,
                                 ClientRectangle.Height - m_FormProperties.BorderSize * 2 - 2);
            m_R7 = new Rectangle(ClientRectangle.X,
                                 ClientRectangle.Y + ClientRectangle.Height - m_FormProperties.BorderSize,
                                 m_FormProperties.BorderSize,
                                 m_FormProperties.BorderSize);
            m_R8 = new Rectangle(ClientRectangle.X + m_FormProperties.BorderSize,
                                 ClientRectangle.Y + ClientRectangle.Height - m_FormProperties.BorderSize,
                                 ClientRectangle.Width - m_FormProperties.BorderSize * 2 - 2,
                                 ClientRectangle.Height - m_FormProperties.BorderSize * 2 - 2);
            m_R9 = new Rectangle(ClientRectangle.X + ClientRectangle.Width - m_FormProperties.BorderSize,
                                 ClientRectangle.Y + ClientRectangle.Height - m_FormProperties.BorderSize,
                                 m_FormProperties.BorderSize,
                                 m_FormProperties.BorderSize);
            //set this window to be translucent
            this.Opacity = m_FormProperties.OpacityValue;
            //drawing
            Graphics g = Graphics.FromImage(m_BackBuffer);
            // AntiAlias smooths the corner arcs.
            g.SmoothingMode = SmoothingMode.AntiAlias;
            //clear panel and set it be transparent
            SolidBrush brush = new SolidBrush(m_TransparentColor);
            // Clearing the whole buffer to the transparency key makes everything outside the
            // painted shapes see-through, including the corners cut away by the arcs.
            g.FillRectangle(brush, 0, 0, this.Width, this.Height);
            brush.Dispose();
            brush = null;
            //draw a border
            LinearGradientBrush backBrush = null;

            //draw a huge circle and fill the borders with it
            Size cornerSize = new Size(m_FormProperties.BorderSize * 2, m_FormProperties.BorderSize * 2);
            // Each corner arc uses a square twice the border size, placed at the location of the
            // matching corner rectangle.
            Rectangle corner1 = new Rectangle(m_R1.Location, cornerSize);
            Rectangle corner2 = new Rectangle(m_R3.Location, cornerSize);
            Rectangle corner3 = new Rectangle(m_R9.Location, cornerSize);
            Rectangle corner4 = new Rectangle(m_R7.Location, cornerSize);

            // The rounded outline forms one closed figure and R5 is added as a second figure.
            // Under the path's default alternate fill mode the overlap stays unfilled, so the
            // border brush paints only the frame, and the body is filled separately afterwards.
            GraphicsPath p = new GraphicsPath();
            p.StartFigure();
            p.AddArc(corner1, 180, 90);
            p.AddArc(corner2, 270, 90);
            p.AddArc(corner3, 0, 90);
            p.AddArc(corner4, 90, 90);
            p.CloseFigure();
            p.AddRectangle(m_R5);

            // Gradient border brushes span the whole window, not just the frame strip.
            Rectangle client = new Rectangle(0, 0, this.Width, this.Height);
            //fill it with texture image or solid color
            //determining which brush should be used
            if (m_FormProperties.BorderStyle == CustomBorderFormProperties.ColorStyle.Image)
            {
                // The texture brush tiles the border image from the origin across the frame.
                TextureBrush tb = new TextureBrush(m_FormProperties.BorderTextureImage);
                g.FillPath(tb, p);
                tb.Dispose();
                tb = null;
            }
            else if (m_FormProperties.BorderStyle == CustomBorderFormProperties.ColorStyle.Solid)
            {
                brush = new SolidBrush(m_FormProperties.BorderForeColor);
                g.FillPath(brush, p);
                brush.Dispose();
                brush = null;
            }
            else
            {
                // The remaining styles are gradients from BorderForeColor to BorderBackColor,
                // running in the direction named by each case.
                switch (m_FormProperties.BorderStyle)
                {
                    case CustomBorderFormProperties.ColorStyle.BackwardDiagonalGradient:
                        backBrush = new LinearGradientBrush(client, m_FormProperties.BorderForeColor, m_FormProperties.BorderBackColor, LinearGradientMode.BackwardDiagonal);
                        break;
                    case CustomBorderFormProperties.ColorStyle.ForwardDiagonalGradient:
                        backBrush = new LinearGradientBrush(client, m_FormProperties.BorderForeColor, m_FormProperties.BorderBackColor, LinearGradientMode.ForwardDiagonal);
                        break;
                    case CustomBorderFormProperties.ColorStyle.HorizontalGradient:
                        backBrush = new LinearGradientBrush(client, m_FormProperties.BorderForeColor, m_FormProperties.BorderBackColor, LinearGradientMode.Horizontal);
                        break;
                    case CustomBorderFormProperties.ColorStyle.VerticalGradient:
                        backBrush = new LinearGradientBrush(client, m_FormProperties.BorderForeColor, m_FormProperties.BorderBackColor, LinearGradientMode.Vertical);
                        break;
                }
                g.FillPath(backBrush, p);

                backBrush.Dispose();
                backBrush = null;
            }
            //the same thing with the body

            if (m_FormProperties.BodyStyle == CustomBorderFormProperties.ColorStyle.Image)
            {
                // The body image is scaled on every paint to fit the window minus one border
                // width, keeping its aspect ratio (see ResizeImage). It is then tiled into R5, and
                // the scaled copy is disposed after use.
                Size imageSize = new Size(this.Size.Width - m_FormProperties.BorderSize, this.Size.Height - m_FormProperties.BorderSize);
                Image resizedImage = ResizeImage(m_FormProperties.BodyTextureImage, imageSize);
                TextureBrush tb = new TextureBrush(resizedImage);
                g.FillRectangle(tb, m_R5);
                tb.Dispose();
                tb = null;
                resizedImage.Dispose();
            }
            else if (m_FormProperties.BodyStyle == CustomBorderFormProperties.ColorStyle.Solid)
            {
                brush = new SolidBrush(m_FormProperties.BodyForeColor);
                g.FillRectangle(brush, m_R5);
                brush.Dispose();
                brush = null;
            }
            else
            {
                // Body gradients span R5 only, unlike the border gradients, which span the whole
                // window.
                switch (m_FormProperties.BodyStyle)
                {
                    case CustomBorderFormProperties.ColorStyle.BackwardDiagonalGradient:
                        backBrush = new LinearGradientBrush(m_R5, m_FormProperties.BodyForeColor, m_FormProperties.BodyBackColor, LinearGradientMode.BackwardDiagonal);
                        break;
                    case CustomBorderFormProperties.ColorStyle.ForwardDiagonalGradient:
                        backBrush = new LinearGradientBrush(m_R5, m_FormProperties.BodyForeColor, m_FormProperties.BodyBackColor, LinearGradientMode.ForwardDiagonal);
                        break;
                    case CustomBorderFormProperties.ColorStyle.HorizontalGradient:
                        backBrush = new LinearGradientBrush(m_R5, m_FormProperties.BodyForeColor, m_FormProperties.BodyBackColor, LinearGradientMode.Horizontal);
                        break;
                    case CustomBorderFormProperties.ColorStyle.VerticalGradient:
                        backBrush = new LinearGradientBrush(m_R5, m_FormProperties.BodyForeColor, m_FormProperties.BodyBackColor, LinearGradientMode.Vertical);
                        break;
                }
                g.FillRectangle(backBrush, m_R5);
                backBrush.Dispose();
                backBrush = null;
            }

            //draw the outline
            Pen pen = new Pen(m_FormProperties.OutlineColor, m_FormProperties.OutlineSize);
            // The outline retraces the four arcs with corners 2 to 4 pulled inward by outline plus
            // border plus 1 pixels; for example, outline 2 and border 10 give an offset of 13.
            // Corner 1 already starts at the origin and is not moved.
            GraphicsPath outlinePath = new GraphicsPath();
            int outOffset = m_FormProperties.OutlineSize + m_FormProperties.BorderSize + 1;

            outlinePath.StartFigure();
            outlinePath.AddArc(corner1, 180, 90);
            corner2.Offset(-outOffset, 0);
            outlinePath.AddArc(corner2, 270, 90);
            corner3.Offset(-outOffset, -outOffset);
            outlinePath.AddArc(corner3, 0, 90);
            corner4.Offset(0, -outOffset);
            outlinePath.AddArc(corner4, 90, 90);
            outlinePath.CloseFigure();
            g.DrawPath(pen, outlinePath);

            pen.Dispose();
            pen = null;

            // Releases the buffer's Graphics before copying the finished image to the screen
            // unscaled at the origin.
            g.Dispose();
            //drawing
            e.Graphics.DrawImageUnscaled(m_BackBuffer, 0, 0);
        }

        /// <summary>
        /// Left empty so the background is not erased before OnPaint, which covers the whole window
        /// from the buffer.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            //this code will prevent flickering
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            if (m_BackBuffer != null)
            {
                // The cached bitmap still has the old size. Dropping it here makes the next
                // OnPaint allocate one at the new Width and Height, and the base call that follows
                // is what leads on to OnResize.
                m_BackBuffer.Dispose();
                m_BackBuffer = null;
            }
            base.OnSizeChanged(e);
        }
        #endregion

        #region " Mouse Events "
        /// <summary>
        /// Only the left button acts. The hit test uses m_MousePosition, the last hover point
        /// stored by OnMouseMove, not the coordinates in e. Each grid rectangle is checked on its
        /// own: a resize region sets its flag and records the press in screen coordinates, while
        /// the body starts a move.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Begin drag operation
            MouseButtons button = e.Button;
            switch (button)
            {
                case MouseButtons.Left:
                    if (m_R1.Contains(m_MousePosition))
                    {
                        // wanna resize from top-left
                        m_IsResizing = true;
                        m_IsResizingTopLeft = true;
                        // take a note where the mouse was pressed
                        m_ResizeStart = this.PointToScreen(new Point(e.X, e.Y));
                    }
                    if (m_R2.Contains(m_MousePosition))
                    {
                        // wanna resize from top
                        m_IsResizing = true;
                        m_IsResizingTop = true;
                        // take a note where the mouse was pressed
                        m_ResizeStart = this.PointToScreen(new Point(e.X, e.Y));
                    }
                    if (m_R3.Contains(m_MousePosition))
                    {
                        // wanna resize from top-right
                        m_IsResizing = true;
                        m_IsResizingTopRight = true;
                        // take a note where the mouse was pressed
                        m_ResizeStart = this.PointToScreen(new Point(e.X, e.Y));
                    }
                    if (m_R4.Contains(m_MousePosition))
                    {
                        // wanna resize from left
                        m_IsResizing = true;
                        m_IsResizingLeft = true;
                        // take a note where the mouse was pressed
                        m_ResizeStart = this.PointToScreen(new Point(e.X, e.Y));
                    }
                    // check if  mouse is in the client area
                    if (m_R5.Contains(m_MousePosition))
                    {
                        // wanna drag the form
                        m_IsMoving = true;
                        // A press in the body starts a move and stores the grab offset in client
                        // coordinates. The checks that follow can still turn resizing back on.
                        m_IsResizing = false;
                        m_MousePosition = new Point(e.X, e.Y);
                        this.Cursor = Cursors.SizeAll;
                    }
                    if (m_R6.Contains(m_MousePosition))
                    {
                        // wanna resize from right
                        m_IsResizing = true;
                        m_IsResizingRight = true;
                        // take a note where the mouse was pressed
                        m_ResizeStart = this.PointToScreen(new Point(e.X, e.Y));
                    }
                    if (m_R7.Contains(m_MousePosition))
                    {
                        // wanna resize from bottom-left
                        m_IsResizing = true;
                        m_IsResizingBottomLeft = true;
                        // take a note where the mouse was pressed
                        m_ResizeStart = this.PointToScreen(new Point(e.X, e.Y));
                    }
                    if (m_R8.Contains(m_MousePosition))
                    {
                        // wanna resize from bottom
                        m_IsResizing = true;
                        m_IsResizingBottom = true;
                        // take a note where the mouse was pressed
                        m_ResizeStart = this.PointToScreen(new Point(e.X, e.Y));
                    }
                    if (m_R9.Contains(m_MousePosition))
                    {
                        // wanna resize from bottom-right
                        m_IsResizing = true;
                        m_IsResizingBottomRight = true;
                        // take a note where the mouse was pressed
                        m_ResizeStart = this.PointToScreen(new Point(e.X, e.Y));
                    }
                    break;
            }
            // base.OnMouseDown, and so the MouseDown event, is reached only for resize presses; a
            // move press in the body does not raise it.
            if (m_IsResizing)
            {
                base.OnMouseDown(e);
            }
        }
        /// <summary>
        /// While the button is held, either moves the window so it follows the pointer or adjusts
        /// Bounds by the pointer's movement since the last event. Otherwise it stores the hover
        /// point and sets the cursor for the grid rectangle under it.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Screen coordinates keep the resize deltas valid even though the window moves under
            // the pointer while an edge is dragged.
            m_ResizeDestination = this.PointToScreen(new Point(e.X, e.Y));

            // Bounds before this step; each resize rule below is relative to it.
            m_R0 = this.Bounds;

            if (this.Capture)
            {
                // dragging form around
                if (m_IsMoving)
                {
                    m_IsResizing = false;
                    // The window follows the pointer and keeps the grab offset: pressed at client
                    // (40,20) with the pointer now at screen (300,200), the window lands at
                    // (260,180).
                    this.Location = new Point(Control.MousePosition.X - m_MousePosition.X, Control.MousePosition.Y - m_MousePosition.Y);
                }

                // resizing form going on
                if (m_IsResizing)
                {
                    m_IsMoving = false;

                    //top-left
                    if (m_IsResizingTopLeft)
                    {
                        // Top-left: the left and top edges follow the pointer while the right and
                        // bottom edges stay fixed, so X and Width change by opposite amounts, and
                        // Y and Height likewise.
                        this.Bounds = new Rectangle(
                            m_R0.X + m_ResizeDestination.X - m_ResizeStart.X,
                            m_R0.Y + m_ResizeDestination.Y - m_ResizeStart.Y,
                            m_R0.Width - m_ResizeDestination.X + m_ResizeStart.X,
                            m_R0.Height - m_ResizeDestination.Y + m_ResizeStart.Y);
                    }
                    //top
                    if (m_IsResizingTop)
                    {
                        this.Bounds = new Rectangle(
                            m_R0.X,
                            m_R0.Y + m_ResizeDestination.Y - m_ResizeStart.Y,
                            m_R0.Width,
                            m_R0.Height - m_ResizeDestination.Y + m_ResizeStart.Y);
                    }
                    //top-right
                    if (m_IsResizingTopRight)
                    {
                        this.Bounds = new Rectangle(
                            m_R0.X,
                            m_R0.Y + m_ResizeDestination.Y - m_ResizeStart.Y,
                            m_R0.Width + m_ResizeDestination.X - m_ResizeStart.X,
                            m_R0.Height - m_ResizeDestination.Y + m_ResizeStart.Y);
                    }
                    //left
                    if (m_IsResizingLeft)
                    {
                        this.Bounds = new Rectangle(
                            m_R0.X + m_ResizeDestination.X - m_ResizeStart.X,
                            m_R0.Y,
                            m_R0.Width - m_ResizeDestination.X + m_ResizeStart.X,
                            m_R0.Height);
                    }
                    //right
                    if (m_IsResizingRight)
                    {
                        // Right edge: if the pointer moves from screen x 500 to 510, Width grows
                        // by 10 and X stays the same.
                        this.Bounds = new Rectangle(
                            m_R0.X,
                            m_R0.Y,
                            m_R0.Width + m_ResizeDestination.X - m_ResizeStart.X,
                            m_R0.Height);
                    }
                    //bottom-left
                    if (m_IsResizingBottomLeft)
                    {
                        this.Bounds = new Rectangle(
                            m_R0.X + m_ResizeDestination.X - m_ResizeStart.X,
                            m_R0.Y,
                            m_R0.Width - m_ResizeDestination.X + m_ResizeStart.X,
                            m_R0.Height + m_ResizeDestination.Y - m_ResizeStart.Y);
                    }
                    //bottom
                    if (m_IsResizingBottom)
                    {
                        this.Bounds = new Rectangle(
                            m_R0.X,
                            m_R0.Y,
                            m_R0.Width,
                            m_R0.Height + m_ResizeDestination.Y - m_ResizeStart.Y);
                    }
                    //bottom-right
                    if (m_IsResizingBottomRight)
                    {
                        this.Bounds = new Rectangle(
                            m_R0.X,
                            m_R0.Y,
                            m_R0.Width + m_ResizeDestination.X - m_ResizeStart.X,
                            m_R0.Height + m_ResizeDestination.Y - m_ResizeStart.Y);
                    }

                    // Moving the start point to the current point makes each step apply only the
                    // movement since the previous event, because m_R0 is read again on every call.
                    if (m_ResizeStart != m_ResizeDestination)
                    {
                        this.m_ResizeStart = m_ResizeDestination;
                        this.Invalidate();
                    }
                }

            }
            else
            {
                // if mouse is not being dragged, select appropriate mouse cursor
                m_MousePosition = new Point(e.X, e.Y);
                // The cursor comes from the first grid rectangle that contains the point, using
                // the rectangles from the last paint.
                if (m_R1.Contains(m_MousePosition)) this.Cursor = Cursors.SizeNWSE;
                else if (m_R2.Contains(m_MousePosition)) this.Cursor = Cursors.SizeNS;
                else if (m_R3.Contains(m_MousePosition)) this.Cursor = Cursors.SizeNESW;
                else if (m_R4.Contains(m_MousePosition)) this.Cursor = Cursors.SizeWE;
                else if (m_R5.Contains(m_MousePosition)) this.Cursor = Cursors.Default;
                else if (m_R6.Contains(m_MousePosition)) this.Cursor = Cursors.SizeWE;
                else if (m_R7.Contains(m_MousePosition)) this.Cursor = Cursors.SizeNESW;
                else if (m_R8.Contains(m_MousePosition)) this.Cursor = Cursors.SizeNS;
                else if (m_R9.Contains(m_MousePosition)) this.Cursor = Cursors.SizeNWSE;
            }

            // Remembers the position while the window is Normal and not screen-sized, so a later
            // restore from maximized returns here.
            if (this.WindowState == FormWindowState.Normal)
            {
                if (this.Size != Screen.PrimaryScreen.Bounds.Size)
                {
                    this.m_FormLocation = this.Location;
                }
            }
        }
        /// <summary>
        /// Ends any move or resize and repaints. base.OnMouseUp, and with it the MouseUp event,
        /// runs only when a resize was under way, which matches OnMouseDown.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.Cursor = Cursors.Default;

            bool wasResizing = m_IsResizing;
            m_IsMoving = false;
            m_IsResizing = false;
            m_IsResizingLeft = false;
            m_IsResizingRight = false;
            m_IsResizingTop = false;
            m_IsResizingBottom = false;
            m_IsResizingTopRight = false;
            m_IsResizingTopLeft = false;
            m_IsResizingBottomRight = false;
            m_IsResizingBottomLeft = false;
            this.Invalidate();
            if (wasResizing)
            {
                base.OnMouseUp(e);
            }
        }
        #endregion

        #region Eventos

        /// <summary>
        /// Clamps height and width to the min and max fields. Capture is released before each
        /// correction so that a drag stops at the limit. Assigning Height or Width raises Resize
        /// again, and by then the value is in range.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            //smaller then max size check
            if (this.Height > m_MaxFormHeight)
            {
                //needed for it to work properly
                this.Capture = false;
                this.Height = m_MaxFormHeight;
            }
            //also check for the minimum size
            if (this.Height < m_MinFormHeight)
            {
                this.Capture = false;
                this.Height = m_MinFormHeight;
            }
            //do the same for the width
            if (this.Width > m_MaxFormWidth)
            {
                this.Capture = false;
                this.Width = m_MaxFormWidth;
            }
            if (this.Width < m_MinFormWidth)
            {
                this.Capture = false;
                this.Width = m_MinFormWidth;
            }
            // Records the normal-state geometry used for restore and handed to an owner on close;
            // a screen-sized window is not recorded.
            if (WindowState == FormWindowState.Normal)
            {
                if (this.Size != Screen.PrimaryScreen.Bounds.Size)
                {
                    m_FormLocation = this.Location;
                    m_FormSize = this.Size;
                }
            }
            // The region is rebuilt for the new size except while minimized, when the previous
            // region is kept.
            if (WindowState != FormWindowState.Minimized)
            {
                ChangeFormRegion();
            }

            // The run-time controls are repositioned on every size change so the centered title
            // and the right-hand buttons follow the edges.
            RelocateRunTimeControls();
            base.OnResize(e);
        }
        private void MinimizeControl_MouseClick(object sender, MouseEventArgs e)
        {
            // The flag is set before the hook runs, so an override can already read it.
            m_IsFormMinimized = true;
            OnBeforeMinimizeForm(e);  
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Preparando la ventana antes de minimizar.
        /// </summary>
        /// <param name="e"></param>
        public virtual void OnBeforeMinimizeForm(MouseEventArgs e)
        { 
           //sobreescritura 
        }
        private void MinimizeControl_MouseHover(object sender, EventArgs e)
        {
            // Hover and leave swap the minimize image between its normal and highlighted versions.
            pctMinimize.Image = Resources.minimizeHover_64;
        }

        private void MinimizeControl_MouseLeave(object sender, EventArgs e)
        {
            pctMinimize.Image = Resources.minimize_64;
        }

        private void MaximizeControl_MouseClick(object sender, MouseEventArgs e)
        {
            // Toggles the state, then applies it; ChangeFormSize also switches this button's image
            // between restore and maximize.
            m_IsFormMaximized = !m_IsFormMaximized;
            ChangeFormSize();
        }

        private void MaximizeControl_MouseHover(object sender, EventArgs e)
        {
            // The hover image depends on the state, so it shows what a click will do.
            if (m_IsFormMaximized)
            {
                pctMaximize.Image = Resources.restoreHover_64;
            }
            else
            {
                pctMaximize.Image = Resources.maximizeHover_64;
            }
        }

        private void MaximizeControl_MouseLeave(object sender, EventArgs e)
        {
            if (m_IsFormMaximized)
            {
                pctMaximize.Image = Resources.restore_64;
            }
            else
            {
                pctMaximize.Image = Resources.maximize_64;
            }
        }

        private void BackControl_MouseClick(object sender, MouseEventArgs e)
        {
            // The back button goes through CloseForm: ReturnValue becomes Back, the geometry goes
            // to the owner, and then the form closes.
            CloseForm();
        }

        private void BackControl_MouseHover(object sender, EventArgs e)
        {
            pctBack.Image = Resources.backHover_64;
        }

        private void BackControl_MouseLeave(object sender, EventArgs e)
        {
            pctBack.Image = Resources.back_64;
        }

        private void CloseControl_MouseClick(object sender, MouseEventArgs e)
        {
            // Only notifies subscribers; with none attached, the click does nothing.
            if (Closing_Form != null)
            {
                Closing_Form();
            }
        }

        private void CloseControl_MouseHover(object sender, EventArgs e)
        {
            pctClose.Image = Resources.CloseHover2_64;
        }

        private void CloseControl_MouseLeave(object sender, EventArgs e)
        {
            pctClose.Image = Resources.Close2_64;
        }

        private void StaticControl_MouseDown(object sender, MouseEventArgs e)
        {
            // Starts a drag from a label. The grab offset is turned into form-client coordinates
            // by adding the label's location: a label at (60,10) pressed at (5,4) gives (65,14),
            // the same kind of offset that OnMouseDown stores for the body.
            m_IsMoving = true;
            Control frm = (Control)(sender);
            m_MousePosition = new Point(frm.Location.X + e.X, frm.Location.Y + e.Y);
            this.Cursor = Cursors.SizeAll;
        }
        private void StaticControl_MouseMove(object sender, MouseEventArgs e)
        {
            Control frm = (Control)(sender);
            // Capture here belongs to the label itself and is held while the button stays down on
            // it.
            if (frm.Capture && m_IsMoving)
            {
                this.Location = new Point(Control.MousePosition.X - m_MousePosition.X, Control.MousePosition.Y - m_MousePosition.Y);
            }
        }

        /// <summary>
        /// Attached to every control by ChangeStaticControlsProperties. It resets a resize cursor
        /// left by the form's hover logic once the pointer moves over a child control, unless a
        /// move is in progress.
        /// </summary>
        private void AllControls_MouseMove(object sender, MouseEventArgs e)
        {
            if (!m_IsMoving)
                this.Cursor = Cursors.Default;
        }

        private void StaticControl_MouseUp(object sender, MouseEventArgs e)
        {
            // Clears only the move flag; the form's resize flags are left untouched.
            m_IsMoving = false;
            this.Invalidate();
        }

        #endregion

        #region " User Methods "

        /// <summary>
        /// Copies the minimum size, the transparency color (through the property, so
        /// TransparencyKey follows) and a new settings object. It does not lay out or repaint
        /// anything.
        /// </summary>
        public void InitializeTemplateFromParent(CustomBorderForm frm)
        {

            MinimumSize = frm.MinimumSize;
            TransparentColor = frm.TransparentColor;
            m_FormProperties = new CustomBorderFormProperties(frm.FormProperties);

        }
        /// <summary>
        /// Stores the geometry only. Nothing moves until ChangeFormSize runs, either on load or
        /// through InitializeFormSizeWithRefresh.
        /// </summary>
        public void InitializeFormSize(bool isFormMaximized, Point formLocation, Size formSize)
        {
            m_IsFormMaximized = isFormMaximized;
            m_FormLocation = formLocation;
            m_FormSize = formSize;
        }

        /// <summary>
        /// SaveAndClose calls this on the owner, so the owner takes over the child's geometry at
        /// once.
        /// </summary>
        public void InitializeFormSizeWithRefresh(bool isFormMaximized, Point formLocation, Size formSize)
        {
            InitializeFormSize(isFormMaximized, formLocation, formSize);
            ChangeFormSize();
        }

        /// <summary>
        /// Opens the settings dialog on the current settings, and only OK replaces them. The old
        /// border size is captured first because RelocateStaticControls needs the change. The
        /// region and run-time controls then follow the new border, the static controls are shifted
        /// and recolored, and the window repaints.
        /// </summary>
        public void ChangeFormProperties()
        {
            CustomBorderFormSettingsForm frm = new CustomBorderFormSettingsForm(m_FormProperties);
            frm.StartPosition = FormStartPosition.CenterParent;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                int oldBorderSize = m_FormProperties.BorderSize;
                m_FormProperties = new CustomBorderFormProperties(frm.FormProperties);
                ChangeFormRegion();
                RelocateRunTimeControls();
                RelocateStaticControls(oldBorderSize, m_FormProperties.BorderSize);
                foreach (Control ctl in this.Controls)
                {
                    // Static means untagged, or tagged with anything other than RUNTIME_TAG.
                    bool isStaticControl = ctl.Tag == null || !(String.Compare(ctl.Tag.ToString(), RUNTIME_TAG) == 0);
                    if (isStaticControl)
                    {
                        ChangeStaticControlBackColor(ctl);
                    }
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// Comparing colors,System.Color.Equals return false when are same colors but some properties
        /// like KnownColors or IsKnownColors aren't the same.
        /// </summary>
        /// <param name="color1"></param>
        /// <param name="color2"></param>
        /// <returns></returns>
        private bool IsSameColor(Color color1, Color color2)
        {
            // Compares the alpha, blue, green and red channels directly; the first mismatch
            // returns false.
            if (color1.A != color2.A)
            {
                return false;
            }
            if (color1.B != color2.B)
            {
                return false;
            }
            if (color1.G != color2.G)
            {
                return false;
            }
            if (color1.R != color2.R)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The top row sits at y = border + 2, and the back button at x = border + 5. The null
        /// checks matter because OnResize can run from InitializeComponent before the constructor
        /// has created these controls.
        /// </summary>
        private void RelocateRunTimeControls()
        {
            int x = m_FormProperties.BorderSize;
            int y = m_FormProperties.BorderSize + 2;

            if (pctBack != null)
            {
                x = x + 5;
                pctBack.Location = new Point(x, y);
            }
            if (pctLogo != null && lblsTitle != null)
            {
                 // The logo and title are centered as one group with an 8-pixel gap. A 36-wide
                 // logo and a 200-wide title on a 390-wide form give a total of 244, a logo x of
                 // 73 and a title x of 117. The title is centered vertically on the logo, then
                 // moved 2 pixels down.
                 var lblsSize = lblsTitle.GetRealStringSize();
                  int ltotal = pctLogo.Width + lblsSize.Width + 8;
                
                 x = (Width -ltotal)/2;
                pctLogo.Location = new Point(x, y);
                int titleY = pctLogo.Top + pctLogo.Height / 2 - lblsSize.Height / 2+2;
                 x = x + pctLogo.Width + 8;
                lblsTitle.Location = new Point(x, titleY);
                
                lblsTitle.Invalidate();
            }  
            // buttons in no particular order, specify your own coords
            x = Width - m_FormProperties.BorderSize;

            // The buttons are laid out right to left from the inner right edge with 5-pixel gaps.
            // With border 10, width 390 and 36-pixel boxes, close sits at x 339, maximize at 298
            // and minimize at 257.
            if (pctClose != null)
            {
                x = x - pctClose.Size.Width - 5;
                pctClose.Location = new Point(x, y);
            }
            if (pctMaximize != null)
            {
                x = x - pctMaximize.Size.Width - 5;
                pctMaximize.Location = new Point(x, y);
            }
            if (pctMinimize != null)
            {
                x = x - pctMinimize.Size.Width - 5;
                pctMinimize.Location = new Point(x, y);
            }
           
        }

        /// <summary>
        /// Moves every static control by the border change on both axes; a border going from 10 to
        /// 15 shifts a control by (5,5). If the control's bottom-right corner then lies outside the
        /// inner rectangle, inset by the new border on each side, its width and height shrink by
        /// twice the change, which is 10 in that example.
        /// </summary>
        private void RelocateStaticControls(int oldBorderSize, int newBorderSize)
        {
            foreach (Control ctl in this.Controls)
            {
                // Primero que no sean controles de la forma
                bool isStaticControl = ctl.Tag == null || !(String.Compare(ctl.Tag.ToString(), RUNTIME_TAG) == 0);
                if (isStaticControl)
                {
                    //Obtenemos el nuevo punto de ubicación según el nuevo BorderSize
                    Point currentLocation = ctl.Location;
                    Point newLocation = new Point(currentLocation.X, ctl.Location.Y);
                    newLocation.X = newLocation.X + (newBorderSize - oldBorderSize);
                    newLocation.Y = newLocation.Y + (newBorderSize - oldBorderSize);
                    if(currentLocation.X != newLocation.X || ctl.Location.Y != newLocation.Y)
                    {
                        ctl.Location = newLocation;
                    }

                    //Obtenemos el nuevo tamaño de acuerdo al nuevo BorderSize
                    Rectangle clientRectangle = new Rectangle(newBorderSize, newBorderSize, this.Width - (2 * newBorderSize), this.Height - (2 * newBorderSize));
                    Point rightBottomPoint = new Point(ctl.Right, ctl.Bottom);
                    if (!clientRectangle.Contains(rightBottomPoint))
                    {
                        Size cSize = ctl.Size;
                        cSize = new Size(cSize.Width, ctl.Size.Height);
                        cSize.Width = cSize.Width - (2 * (newBorderSize - oldBorderSize));
                        cSize.Height = cSize.Height - (2 * (newBorderSize - oldBorderSize));
                        if (ctl.Size.Width != cSize.Width || ctl.Size.Height != cSize.Height)
                        {
                            ctl.Size = cSize;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called from OnLoad. It recolors the static controls, attaches the drag handlers to
        /// static labels so they act as part of the title bar, and attaches the cursor-reset
        /// handler to every control. Each call adds the handlers again.
        /// </summary>
        private void ChangeStaticControlsProperties()
        {
            foreach (Control ctl in this.Controls)
            {
                bool isStaticControl = ctl.Tag == null || !(String.Compare(ctl.Tag.ToString(), RUNTIME_TAG) == 0);
                if (isStaticControl)
                {
                    ChangeStaticControlBackColor(ctl);
                }
                if (isStaticControl && ctl is Label)
                {
                    ctl.MouseDown += new MouseEventHandler(StaticControl_MouseDown);
                    ctl.MouseMove += new MouseEventHandler(StaticControl_MouseMove);
                    ctl.MouseUp += new MouseEventHandler(StaticControl_MouseUp);
                }
                ctl.MouseMove += new MouseEventHandler(AllControls_MouseMove);
            }
        }

        private void ChangeStaticControlBackColor(Control ctl)
        {
            // Only Label, PictureBox and Panel, including their subclasses, are recolored, each
            // from its own setting; any other control keeps its color.
            if (ctl is Label)
            {
                ctl.BackColor = m_FormProperties.LabelBackColor;
            }
            else if (ctl is PictureBox)
            {
                ctl.BackColor = m_FormProperties.PictureBackColor;
            }
            else if (ctl is Panel)
            {
                ctl.BackColor = m_FormProperties.PanelBackColor;
            }
        }

        /// <summary>
        /// Scales by the smaller of the two ratios, so the result fits inside the target and keeps
        /// the aspect ratio. For example, 800x600 into 380x297 gives ratios 0.475 and 0.495, picks
        /// 0.475, and returns 380x285.
        /// </summary>
        private static Image ResizeImage(Image imgToResize, Size size)
        {
            int sourceWidth = imgToResize.Width;
            int sourceHeight = imgToResize.Height;

            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;

            nPercentW = ((float)size.Width / (float)sourceWidth);
            nPercentH = ((float)size.Height / (float)sourceHeight);

            if (nPercentH < nPercentW)
                nPercent = nPercentH;
            else
                nPercent = nPercentW;

            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);

            // The new bitmap belongs to the caller, who has to dispose it, as OnPaint does.
            Bitmap b = new Bitmap(destWidth, destHeight);
            Graphics g = Graphics.FromImage((Image)b);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            g.Dispose();

            return (Image)b;
        }
        /// <summary>
        /// Passes this form's maximized flag and restore geometry to an owning CustomBorderForm,
        /// then closes this form whatever the owner's type.
        /// </summary>
        private void SaveAndClose()
        {
            //If the Owner is a CustomBorderForm, we try to set the form properties
            if (this.Owner != null && this.Owner is CustomBorderForm)
            {
                CustomBorderForm formOwner = (CustomBorderForm)(this.Owner);
                // The owner is pushed only when something differs, which avoids a needless resize
                // and repaint of the owner.
                if (formOwner.IsFormMaximized != this.IsFormMaximized || formOwner.FormLocation != this.FormLocation || formOwner.FormSize != this.FormSize)
                {
                    formOwner.InitializeFormSizeWithRefresh(this.IsFormMaximized, this.FormLocation, this.FormSize);
                }
            }
            //If the owner is not a CustomBorderForm we still close this form
            this.Close();
        }
       

        private void ChangeFormSize()
        {
            // Maximized: shows the restore image, moves to the origin, takes the primary screen's
            // size, then sets the Maximized state. Otherwise the state goes to Normal before the
            // stored location and size are applied, so they land on the normal window.
            if (m_IsFormMaximized)
            {
                pctMaximize.Image = Resources.restore_64;
                this.Location = new Point(0, 0);
                this.Size = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {
                pctMaximize.Image = Resources.maximize_64;

                this.WindowState = FormWindowState.Normal;
                this.Location = m_FormLocation;
                this.Size = m_FormSize;
            }
            this.Invalidate();
        }

        /// <summary>
        /// Clips the window to a rounded rectangle made of four arcs of diameter twice the border
        /// size. With border 10 and width 390, the right corners start at x 369 and end at 389.
        /// </summary>
        private void ChangeFormRegion()
        {
            //define some rectangles
            Rectangle corner1 = new Rectangle(this.ClientRectangle.X,
                                              this.ClientRectangle.Y,
                                              m_FormProperties.BorderSize * 2,
                                              m_FormProperties.BorderSize * 2);
            Rectangle corner2 = new Rectangle(this.ClientRectangle.Width - m_FormProperties.BorderSize * 2 - 1,
                                              this.ClientRectangle.Y,
                                              m_FormProperties.BorderSize * 2,
                                              m_FormProperties.BorderSize * 2);
            Rectangle corner3 = new Rectangle(this.ClientRectangle.Width - m_FormProperties.BorderSize * 2 - 1,
                                              this.ClientRectangle.Height - m_FormProperties.BorderSize * 2 - 1,
                                              m_FormProperties.BorderSize * 2,
                                              m_FormProperties.BorderSize * 2);
            Rectangle corner4 = new Rectangle(this.ClientRectangle.X,
                                              this.ClientRectangle.Height - m_FormProperties.BorderSize * 2 - 1,
                                              m_FormProperties.BorderSize * 2,
                                              m_FormProperties.BorderSize * 2);
            GraphicsPath p = new GraphicsPath();
            p.StartFigure();
            p.AddArc(corner1, 180, 90);
            p.AddArc(corner2, 270, 90);
            p.AddArc(corner3, 0, 90);
            p.AddArc(corner4, 90, 90);
            p.CloseFigure();
            // The window region limits both drawing and mouse input to the rounded shape, so
            // pixels outside it are not part of the window.
            this.Region = new Region(p);
        }

        protected void CloseApplication()
        {
            // Records Close before saving the geometry to the owner and closing, so the caller can
            // tell this path apart from the back button.
            m_ReturnValue = RETURN_VALUE.Close;
            SaveAndClose();

        }

        protected void CloseForm()
        {
            // Records Back, the value the back button leads to, then saves the geometry to the
            // owner and closes.
            m_ReturnValue = RETURN_VALUE.Back;
            SaveAndClose();

        }
        #endregion
    }
}
