/*
 * A Windows Forms base form that paints its background either as a linear colour gradient or as an
 * image, and restyles its child controls from a SpartacusUiSettings object. A Load call creates
 * the settings object and asks it to read its data. ApplySpartacusSkin then copies the image path,
 * gradient colours and angle onto the form and walks the child controls to push colours onto them.
 * Changing any of the four appearance properties invalidates the form, so OnPaintBackground
 * repaints with the new values. The save methods pass through to the settings object and return
 * false when none has been loaded or assigned.
 */
namespace AlriRo
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public class BaseFormGradient : Form
    {
        private Color _StartColor = Color.Gainsboro;
        private Color _EndColor = Color.White;
        /// <summary>
        /// The angle in degrees given to LinearGradientBrush, measured clockwise from the x axis.
        /// </summary>
        private float _ColorAngle = 30f;
        /// <summary>
        /// When this is not null, OnPaintBackground lets the base class draw this image and skips
        /// the gradient.
        /// </summary>
        private Image _BackImage;

        /// <summary>
        /// Shared by the load, apply and save methods. It stays null until a Load call or the
        /// UiSettings setter assigns it.
        /// </summary>
        private SpartacusUiSettings m_UiSettings;

        private IContainer components;

        public BaseFormGradient()
        {
            this.InitializeComponent();
            // ResizeRedraw is needed because the gradient spans the whole Width and Height, so
            // every resize must repaint all of it.
            this.SetStyles();
        }

        public Color StartColor
        {
            get
            {
                return _StartColor;
            }
            set
            {
                _StartColor = value;
                // Invalidate queues a repaint, so the new colour shows without waiting for another
                // paint event.
                this.Invalidate();
            }
        }
        public Color EndColor
        {
            get
            {
                return _EndColor;
            }
            set
            {
                _EndColor = value;
                this.Invalidate();
            }
        }
        public float ColorAngle
        {
            get
            {
                return _ColorAngle;
            }
            set
            {
                _ColorAngle = value;
                this.Invalidate();
            }
        }
        public Image BackImage
        {
            get
            {
                return _BackImage;
            }
            set
            {
                _BackImage = value;
                this.Invalidate();
            }
        }

        public SpartacusUiSettings UiSettings
        {
            get
            {
                return m_UiSettings;
            }
            set
            {
                // Assigning settings changes nothing on screen until ApplySpartacusSkin is called.
                m_UiSettings = value;
            }
        }

        public bool LoadSpartacusSkin()
        {
            // This replaces any earlier settings even when LoadData then fails. The caller gets
            // LoadData's result.
            m_UiSettings = new SpartacusUiSettings();
            return m_UiSettings.LoadData();
        }

        public bool LoadSpartacusSkin(string filePath)
        {
            m_UiSettings = new SpartacusUiSettings(filePath);
            return m_UiSettings.LoadData();
        }

        public void ApplySpartacusSkin()
        {
            // Without settings the call does nothing, so the form keeps its current look.
            if (m_UiSettings == null)
                return;

            // Handle image setup
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.BackgroundImageLayout = ImageLayout.Stretch;

            // The image is cleared first so that a disabled, missing or unreadable image leaves
            // the gradient in use.
            _BackImage = null;
            string strBackImagePath = m_UiSettings.BackgroundImagePath;
            // An image is tried only when it is enabled, the path is non-empty and the file
            // exists.
            bool bOk = m_UiSettings.IsEnabledBackgroundImage &&
                       !string.IsNullOrEmpty(strBackImagePath) &&
                       System.IO.File.Exists(strBackImagePath);

            if (bOk)
            {
                try
                {
                    // Image.FromFile throws for files it cannot decode. The catch turns that into
                    // the gradient fallback and clears the enabled flag below.
                    _BackImage = Image.FromFile(strBackImagePath);
                }
                catch(Exception)
                {
                    _BackImage = null;
                    bOk = false;
                }
            }
            // Update status if image can not be loaded
            m_UiSettings.IsEnabledBackgroundImage = bOk;
            
            this.BackgroundImage = _BackImage;

            // Handle color gradient
            Color oTempCol = m_UiSettings.BackgroundStartColor;
            // These go through the properties rather than the fields so each assignment
            // invalidates the form.
            this.StartColor = oTempCol;
            oTempCol = m_UiSettings.BackgroundEndColor;
            this.EndColor = oTempCol;
            float iTempAngle = Convert.ToSingle(m_UiSettings.BackgroundGradientAngle);
            this.ColorAngle = iTempAngle;

            // Skinning starts at the form itself and recurses only into group boxes.
            this.ApplySpartacusSkinToControls(this);
        }

        public bool SaveSpartacusSkin()
        {
            // With no settings this returns false and writes nothing.
            bool bRes = m_UiSettings != null;
            if (bRes)
            {
                bRes = m_UiSettings.SaveData();
            }
            return bRes;
        }

        public bool SaveSpartacusSkin(string filePath)
        {
            bool bRes = m_UiSettings != null;
            if (bRes)
            {
                bRes = m_UiSettings.SaveData(filePath);
            }
            return bRes;
        }

        private void SetStyles()
        {
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// Only the first matching branch runs for each control. The custom types are tested before
        /// the plain Label and TextBox checks. Containers other than GroupBox, such as panels, are
        /// not descended into.
        /// </summary>
        private void ApplySpartacusSkinToControls(Control ctrlContainer)
        {
            foreach (Control ctrlCurr in ctrlContainer.Controls)
            {
                if (ctrlCurr is CustomButton)
                {
                    ((CustomButton)ctrlCurr).StartColor = m_UiSettings.ButtonsStartColor;
                    ((CustomButton)ctrlCurr).EndColor = m_UiSettings.ButtonsEndColor;
                    ((CustomButton)ctrlCurr).ColorAngle = m_UiSettings.ButtonsGradientAngle;
                    ((CustomButton)ctrlCurr).TextColor = m_UiSettings.TextColor;
                }
                else if (ctrlCurr is CustomRoundButton)
                {
                    ((CustomRoundButton)ctrlCurr).StartColor = m_UiSettings.ButtonsStartColor;
                    ((CustomRoundButton)ctrlCurr).EndColor = m_UiSettings.ButtonsEndColor;
                    ((CustomRoundButton)ctrlCurr).ColorAngle = m_UiSettings.ButtonsGradientAngle;
                    ((CustomRoundButton)ctrlCurr).TextColor = m_UiSettings.TextColor;
                }
                else if (ctrlCurr is CustomLabel)
                {
                    ((CustomLabel)ctrlCurr).StartColor = m_UiSettings.ButtonsStartColor;
                    ((CustomLabel)ctrlCurr).EndColor = m_UiSettings.ButtonsEndColor;
                    ((CustomLabel)ctrlCurr).ColorAngle = m_UiSettings.ButtonsGradientAngle;
                    ((CustomLabel)ctrlCurr).TextColor = m_UiSettings.TextColor;
                }
                else if (ctrlCurr is System.Windows.Forms.Label)
                {
                    ((System.Windows.Forms.Label)ctrlCurr).ForeColor = m_UiSettings.TextColor;
                }
                else if (ctrlCurr is CustomCheckBox)
                {
                    ((CustomCheckBox)ctrlCurr).LabelTextColor = m_UiSettings.TextColor;
                }
                else if (ctrlCurr is System.Windows.Forms.TextBox)
                {
                    System.Windows.Forms.TextBox txtBox = (System.Windows.Forms.TextBox)ctrlCurr;
                    txtBox.BackColor = txtBox.BackColor;
                    txtBox.ForeColor = m_UiSettings.TextColor;
                    // Every skinned text box becomes read-only.
                    txtBox.ReadOnly = true;
                }
                else if (ctrlCurr is NumericUpDownExt)
                {
                    ((NumericUpDownExt)ctrlCurr).TextColor = m_UiSettings.TextColor;
                }
                else if (ctrlCurr is System.Windows.Forms.ToolStrip)
                {
                    // ToolStrip items are not in the Controls collection, so their text colour is
                    // set through Items.
                    foreach (ToolStripItem ctrlItemCurr in ((System.Windows.Forms.ToolStrip)ctrlCurr).Items)
                    {
                        ctrlItemCurr.ForeColor = m_UiSettings.TextColor;
                    }
                }
                else if (ctrlCurr is System.Windows.Forms.GroupBox)
                {
                    // A transparent group box lets the form's gradient or image show through
                    // before its own children are skinned.
                    ctrlCurr.BackColor = System.Drawing.Color.Transparent;
                    ctrlCurr.ForeColor = m_UiSettings.TextColor;

                    this.ApplySpartacusSkinToControls(ctrlCurr);
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // A minimised or zero-sized form would give an empty rectangle, and
            // LinearGradientBrush throws for a rectangle with zero width or height.
            if (Width == 0 || Height == 0)
                return;

            if (_BackImage == null)
            {
                Graphics graph = pevent.Graphics;

                Rectangle rectBack = new Rectangle(0, 0, Width, Height);
                // At the default 424 by 279 size, the fill runs from StartColor to EndColor along
                // a 30 degree line across the whole client area.
                LinearGradientBrush brush = new LinearGradientBrush(rectBack, _StartColor, _EndColor, _ColorAngle);

                // Fill
                graph.FillRectangle(brush, rectBack);

                // The brush holds a GDI+ resource, so it is released after every paint.
                brush.Dispose();
            }
            else
            {
                // The image is reassigned before the base paint so the base class draws it with
                // the Stretch layout set in ApplySpartacusSkin.
                this.BackgroundImage = _BackImage;
                base.OnPaintBackground(pevent);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                // components holds designer-created components, which are disposed only on an
                // explicit Dispose and not from the finalizer.
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BaseFormGradient
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 279);
            this.Name = "BaseFormGradient";
            this.Text = "BaseFormGradient";
            this.ResumeLayout(false);
        }
    }
}
