/*
 * A borderless wait window with one message label, which callers fill through the write-only
 * ResultMessage. Both constructors set the thread culture before building the components, so the
 * resources load localised. Each then replaces the form font with Arial. The sized constructor
 * also sets the label font, which otherwise keeps its resource setting. The window has no buttons,
 * and pressing Return closes it while m_AceptEsc is true.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Security_BELLARIO
{
    public class FormWait : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblWait;

        /// <summary>
        /// The only gate on closing by key; it is true from construction and nothing in this class
        /// changes it.
        /// </summary>
        private Boolean m_AceptEsc = true;
        public FormWait()
        {
            LanguageMan.LoadCulure();
            InitializeComponent();

            this.Font = new Font("Arial", 8, FontStyle.Regular);
        }
        public FormWait(float FontSize)
        {
            LanguageMan.LoadCulure();
            InitializeComponent();

            lblWait.Font = new Font("Arial", FontSize, FontStyle.Regular);
            this.Font = new Font("Arial", FontSize, FontStyle.Regular); 
        }
        private void FormWait_KeyDown(object sender, KeyEventArgs e)
        {
            // The key tested is Return.
            if (this.m_AceptEsc && (e.KeyCode == Keys.Return))
            {
                this.Close();
            }
        }

        public String ResultMessage
        {
            set{
                // Write-only; the text can be set again at any time to change the message shown.
                lblWait.Text = value;
            }
        }

        /// <summary>Callers Show and Refresh this window and then work without a message loop: Mono paints it only
        /// once its messages are pumped.</summary>
        public override void Refresh()
        {
            base.Refresh();
            Application.DoEvents();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // The flag is ORed in rather than assigned, so the class styles from the base form
                // are kept.
                cp.ClassStyle |= 0x00020000; //CS_DROPSHADOW 
                return cp;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWait));
            this.lblWait = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblWait
            // 
            resources.ApplyResources(this.lblWait, "lblWait");
            this.lblWait.Name = "lblWait";
            // 
            // FormWait
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblWait);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormWait";
            this.ShowInTaskbar = false;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormWait_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
