namespace CataloguePrint {
    partial class SaveFileForm {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.RadioButton rbBmpFormat;
        private System.Windows.Forms.RadioButton rbJpgFormat;
        private System.Windows.Forms.Label lblImageQuality;
        private M3CustomControls.ImagePanel ipImage;
        private System.Windows.Forms.Label lblZoom;
        private System.Windows.Forms.TrackBar tbZoom;
        private System.Windows.Forms.GroupBox gbSaveSettings;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblImageFormat;
        private System.Windows.Forms.NumericUpDown udImageQuality;
        private System.Windows.Forms.Button btnAdaptToImagePanel;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblPage;
        private System.Windows.Forms.NumericUpDown udPage;
        private System.Windows.Forms.TextBox txtTotalPages;
        private System.Windows.Forms.Label lblOf;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveFileForm));
            this.btnSave = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.rbBmpFormat = new System.Windows.Forms.RadioButton();
            this.rbJpgFormat = new System.Windows.Forms.RadioButton();
            this.lblImageQuality = new System.Windows.Forms.Label();
            this.lblZoom = new System.Windows.Forms.Label();
            this.tbZoom = new System.Windows.Forms.TrackBar();
            this.gbSaveSettings = new System.Windows.Forms.GroupBox();
            this.lblImageFormat = new System.Windows.Forms.Label();
            this.udImageQuality = new System.Windows.Forms.NumericUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnAdaptToImagePanel = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip();
            this.ipImage = new M3CustomControls.ImagePanel();
            this.lblPage = new System.Windows.Forms.Label();
            this.udPage = new System.Windows.Forms.NumericUpDown();
            this.txtTotalPages = new System.Windows.Forms.TextBox();
            this.lblOf = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.tbZoom)).BeginInit();
            this.gbSaveSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udImageQuality)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udPage)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.toolTip1.SetToolTip(this.btnSave, resources.GetString("btnSave.ToolTip"));
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // saveFileDialog1
            // 
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // rbBmpFormat
            // 
            resources.ApplyResources(this.rbBmpFormat, "rbBmpFormat");
            this.rbBmpFormat.Name = "rbBmpFormat";
            this.toolTip1.SetToolTip(this.rbBmpFormat, resources.GetString("rbBmpFormat.ToolTip"));
            this.rbBmpFormat.UseVisualStyleBackColor = true;
            this.rbBmpFormat.CheckedChanged += new System.EventHandler(this.rbBmpFormat_CheckedChanged);
            // 
            // rbJpgFormat
            // 
            resources.ApplyResources(this.rbJpgFormat, "rbJpgFormat");
            this.rbJpgFormat.Name = "rbJpgFormat";
            this.toolTip1.SetToolTip(this.rbJpgFormat, resources.GetString("rbJpgFormat.ToolTip"));
            this.rbJpgFormat.UseVisualStyleBackColor = true;
            this.rbJpgFormat.CheckedChanged += new System.EventHandler(this.rbJpgFormat_CheckedChanged);
            // 
            // lblImageQuality
            // 
            resources.ApplyResources(this.lblImageQuality, "lblImageQuality");
            this.lblImageQuality.Name = "lblImageQuality";
            this.toolTip1.SetToolTip(this.lblImageQuality, resources.GetString("lblImageQuality.ToolTip"));
            // 
            // lblZoom
            // 
            resources.ApplyResources(this.lblZoom, "lblZoom");
            this.lblZoom.Name = "lblZoom";
            this.toolTip1.SetToolTip(this.lblZoom, resources.GetString("lblZoom.ToolTip"));
            // 
            // tbZoom
            // 
            resources.ApplyResources(this.tbZoom, "tbZoom");
            this.tbZoom.Maximum = 200;
            this.tbZoom.Minimum = 1;
            this.tbZoom.Name = "tbZoom";
            this.tbZoom.TickFrequency = 10;
            this.tbZoom.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.toolTip1.SetToolTip(this.tbZoom, resources.GetString("tbZoom.ToolTip"));
            this.tbZoom.Value = 100;
            this.tbZoom.Scroll += new System.EventHandler(this.tbZoom_Scroll);
            // 
            // gbSaveSettings
            // 
            resources.ApplyResources(this.gbSaveSettings, "gbSaveSettings");
            this.gbSaveSettings.Controls.Add(this.lblImageFormat);
            this.gbSaveSettings.Controls.Add(this.udImageQuality);
            this.gbSaveSettings.Controls.Add(this.lblImageQuality);
            this.gbSaveSettings.Controls.Add(this.groupBox1);
            this.gbSaveSettings.Name = "gbSaveSettings";
            this.gbSaveSettings.TabStop = false;
            this.toolTip1.SetToolTip(this.gbSaveSettings, resources.GetString("gbSaveSettings.ToolTip"));
            // 
            // lblImageFormat
            // 
            resources.ApplyResources(this.lblImageFormat, "lblImageFormat");
            this.lblImageFormat.Name = "lblImageFormat";
            this.toolTip1.SetToolTip(this.lblImageFormat, resources.GetString("lblImageFormat.ToolTip"));
            // 
            // udImageQuality
            // 
            resources.ApplyResources(this.udImageQuality, "udImageQuality");
            this.udImageQuality.Name = "udImageQuality";
            this.toolTip1.SetToolTip(this.udImageQuality, resources.GetString("udImageQuality.ToolTip"));
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.rbBmpFormat);
            this.groupBox1.Controls.Add(this.rbJpgFormat);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.toolTip1.SetToolTip(this.groupBox1, resources.GetString("groupBox1.ToolTip"));
            // 
            // btnAdaptToImagePanel
            // 
            resources.ApplyResources(this.btnAdaptToImagePanel, "btnAdaptToImagePanel");
            this.btnAdaptToImagePanel.Image = global::CataloguePrint.Properties.Resources.page;
            this.btnAdaptToImagePanel.Name = "btnAdaptToImagePanel";
            this.toolTip1.SetToolTip(this.btnAdaptToImagePanel, resources.GetString("btnAdaptToImagePanel.ToolTip"));
            this.btnAdaptToImagePanel.UseVisualStyleBackColor = true;
            this.btnAdaptToImagePanel.Click += new System.EventHandler(this.btnAdaptToImagePanel_Click);
            // 
            // ipImage
            // 
            resources.ApplyResources(this.ipImage, "ipImage");
            this.ipImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ipImage.CanvasSize = new System.Drawing.Size(60, 40);
            this.ipImage.Image = null;
            this.ipImage.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            this.ipImage.Name = "ipImage";
            this.toolTip1.SetToolTip(this.ipImage, resources.GetString("ipImage.ToolTip"));
            this.ipImage.Zoom = 1F;
            // 
            // lblPage
            // 
            resources.ApplyResources(this.lblPage, "lblPage");
            this.lblPage.Name = "lblPage";
            this.toolTip1.SetToolTip(this.lblPage, resources.GetString("lblPage.ToolTip"));
            // 
            // udPage
            // 
            resources.ApplyResources(this.udPage, "udPage");
            this.udPage.Name = "udPage";
            this.toolTip1.SetToolTip(this.udPage, resources.GetString("udPage.ToolTip"));
            // 
            // txtTotalPages
            // 
            resources.ApplyResources(this.txtTotalPages, "txtTotalPages");
            this.txtTotalPages.Name = "txtTotalPages";
            this.txtTotalPages.ReadOnly = true;
            this.toolTip1.SetToolTip(this.txtTotalPages, resources.GetString("txtTotalPages.ToolTip"));
            // 
            // lblOf
            // 
            resources.ApplyResources(this.lblOf, "lblOf");
            this.lblOf.Name = "lblOf";
            this.toolTip1.SetToolTip(this.lblOf, resources.GetString("lblOf.ToolTip"));
            // 
            // SaveFileForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtTotalPages);
            this.Controls.Add(this.lblOf);
            this.Controls.Add(this.lblPage);
            this.Controls.Add(this.udPage);
            this.Controls.Add(this.btnAdaptToImagePanel);
            this.Controls.Add(this.ipImage);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.gbSaveSettings);
            this.Controls.Add(this.tbZoom);
            this.Controls.Add(this.lblZoom);
            this.Name = "SaveFileForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SaveFileForm_FormClosing);
            this.Load += new System.EventHandler(this.SaveFileForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tbZoom)).EndInit();
            this.gbSaveSettings.ResumeLayout(false);
            this.gbSaveSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udImageQuality)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udPage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
