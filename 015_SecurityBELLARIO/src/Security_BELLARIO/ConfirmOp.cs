/*
 * A confirmation dialog that reports Cancel unless OK is clicked. Ticking the check box before OK
 * stores a flag in the current user's registry settings. The static IsActive reads that flag so
 * callers can decide whether to show the dialog at all. The thread culture is set before the
 * components are built, so the resources load in the chosen language.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Security_BELLARIO
{
    public class ConfirmOp : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblConfirm;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox chkAsk;

        public static Boolean IsActive()
        {
                       
            object val = Microsoft.Win32.Registry.GetValue(
                "HKEY_CURRENT_USER\\Software\\BELLARIO_UD\\AES\\Settings",
                "NeedleDontAsk", null);

            // A missing value means the flag was never stored, so the dialog stays active.
            if (val == null) return true;
            
            // A stored DWord of 1 turns the dialog off; any other integer keeps it on.
            Boolean Yes = ((int)val==1);
            return !Yes;

        }

        public ConfirmOp()
        {
            LanguageMan.LoadCulure();
            InitializeComponent();

            // Cancel is set first, so closing the window any other way reports Cancel.
            DialogResult = DialogResult.Cancel;

        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The bool is written as a DWord, which stores 1, the value IsActive treats as off. An
            // unticked box leaves any earlier value unchanged.
            if (chkAsk.Checked)
                Microsoft.Win32.Registry.SetValue(
                    "HKEY_CURRENT_USER\\Software\\BELLARIO_UD\\AES\\Settings",
                    "NeedleDontAsk", true, Microsoft.Win32.RegistryValueKind.DWord);

            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfirmOp));
            this.lblConfirm = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkAsk = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblConfirm
            // 
            resources.ApplyResources(this.lblConfirm, "lblConfirm");
            this.lblConfirm.Name = "lblConfirm";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // chkAsk
            // 
            resources.ApplyResources(this.chkAsk, "chkAsk");
            this.chkAsk.Name = "chkAsk";
            this.chkAsk.UseVisualStyleBackColor = true;
            // 
            // ConfirmOp
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.chkAsk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblConfirm);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ConfirmOp";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
