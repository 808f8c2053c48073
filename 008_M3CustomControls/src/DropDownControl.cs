using System;
using System.Drawing;
using System.Windows.Forms;

namespace M3CustomControls
{
    /// <summary>
    /// Base of drop-down controls such as ImagePicker: the control itself shows only its anchor area
    /// (AnchorSize); the control given to InitializeDropDown opens below it in a pop-up.
    /// </summary>
    public class DropDownControl : UserControl
    {
        public event EventHandler DropDownClosing;

        private Size m_AnchorSize = new Size(121, 21);
        private ToolStripDropDown m_DropDown;
        private ToolStripControlHost m_DropDownHost;
        private Control m_DropDownAnchor;
        private bool m_IsFrozen;
        private bool m_IsHiding;

        public Size AnchorSize
        {
            get { return m_AnchorSize; }
            set
            {
                m_AnchorSize = value;
                if (m_DropDown != null) this.Size = value;
            }
        }

        /// <summary>
        /// The area inside the anchor where a derived control shows its value.
        /// </summary>
        public Rectangle AnchorClientBounds
        {
            get { return new Rectangle(3, 3, Math.Max(m_AnchorSize.Width - 6, 0), Math.Max(m_AnchorSize.Height - 5, 0)); }
        }

        public bool IsDropDownOpen
        {
            get { return m_DropDown != null && m_DropDown.Visible; }
        }

        /// <summary>
        /// Moves dropDownItem from this control into the pop-up and shrinks the control to its anchor.
        /// </summary>
        protected void InitializeDropDown(Control dropDownItem)
        {
            if (Controls.Contains(dropDownItem)) Controls.Remove(dropDownItem);
            // Mono's host keeps the control's own location inside the pop-up; .NET moves it to the top left.
            dropDownItem.Location = Point.Empty;

            m_DropDownHost = new ToolStripControlHost(dropDownItem);
            m_DropDownHost.Margin = Padding.Empty;
            m_DropDownHost.Padding = Padding.Empty;
            m_DropDownHost.AutoSize = false;
            m_DropDownHost.Size = dropDownItem.Size;

            m_DropDown = new ToolStripDropDown();
            m_DropDown.Padding = Padding.Empty;
            m_DropDown.Items.Add(m_DropDownHost);
            m_DropDown.Closing += new ToolStripDropDownClosingEventHandler(DropDown_Closing);

            this.Size = m_AnchorSize;
        }

        /// <summary>
        /// Once the drop-down exists, the control's size is its anchor size.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (m_DropDown != null) m_AnchorSize = this.Size;
            base.OnResize(e);
        }

        public void OpenDropDown()
        {
            OpenDropDown(this);
        }

        /// <summary>
        /// Opens the pop-up below anchor, at least as wide as this control.
        /// </summary>
        public void OpenDropDown(Control anchor)
        {
            if (m_DropDown == null) return;
            m_DropDownAnchor = anchor;
            m_DropDownHost.Control.Width = Math.Max(m_DropDownHost.Control.Width, this.Width);
            m_DropDownHost.Size = m_DropDownHost.Control.Size;
            m_DropDown.Show(anchor, new Point(0, anchor.Height));
        }

        public void CloseDropDown()
        {
            if (m_DropDown == null) return;
            m_IsFrozen = false;
            m_DropDown.AutoClose = true;
            m_DropDown.Close(ToolStripDropDownCloseReason.CloseCalled);
        }

        /// <summary>
        /// Keeps the pop-up from closing (for example while a modal dialog is open over it);
        /// remainVisible false hides it until UnFreezeDropDown.
        /// </summary>
        public void FreezeDropDown(bool remainVisible)
        {
            if (m_DropDown == null) return;
            m_IsFrozen = true;
            m_DropDown.AutoClose = false;
            if (!remainVisible)
            {
                m_IsHiding = true;
                m_DropDown.Visible = false;
                m_IsHiding = false;
            }
        }

        public void UnFreezeDropDown()
        {
            if (m_DropDown == null) return;
            m_IsFrozen = false;
            m_DropDown.AutoClose = true;
            if (!m_DropDown.Visible && m_DropDownAnchor != null) OpenDropDown(m_DropDownAnchor);
        }

        private void DropDown_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (m_IsHiding) return;
            if (m_IsFrozen)
            {
                e.Cancel = true;
                return;
            }
            if (DropDownClosing != null) DropDownClosing(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_DropDown != null) m_DropDown.Dispose();
            base.Dispose(disposing);
        }
    }
}
