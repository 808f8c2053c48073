namespace M3CustomControls
{
    partial class ImagePicker
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pctImage = new System.Windows.Forms.PictureBox();
            this.pnlControls = new System.Windows.Forms.Panel();
            this.txtFolderPath = new System.Windows.Forms.TextBox();
            this.btnChangeFolderPath = new System.Windows.Forms.Button();
            this.imagesGrid1 = new M3CustomControls.ImagesGrid();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pctImage)).BeginInit();
            this.pnlControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // pctImage
            // 
            this.pctImage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pctImage.Location = new System.Drawing.Point(3, 3);
            this.pctImage.Name = "pctImage";
            this.pctImage.Size = new System.Drawing.Size(149, 16);
            this.pctImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pctImage.TabIndex = 4;
            this.pctImage.TabStop = false;
            this.pctImage.Click += new System.EventHandler(this.pctImage_Click);
            // 
            // pnlControls
            // 
            this.pnlControls.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlControls.Controls.Add(this.txtFolderPath);
            this.pnlControls.Controls.Add(this.btnChangeFolderPath);
            this.pnlControls.Controls.Add(this.imagesGrid1);
            this.pnlControls.Location = new System.Drawing.Point(3, 23);
            this.pnlControls.Name = "pnlControls";
            this.pnlControls.Size = new System.Drawing.Size(149, 133);
            this.pnlControls.TabIndex = 8;
            // 
            // txtFolderPath
            // 
            this.txtFolderPath.Location = new System.Drawing.Point(30, 109);
            this.txtFolderPath.Name = "txtFolderPath";
            this.txtFolderPath.Size = new System.Drawing.Size(113, 20);
            this.txtFolderPath.TabIndex = 10;
            this.txtFolderPath.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFolderPath_KeyDown);
            this.txtFolderPath.MouseHover += new System.EventHandler(this.txtFolderPath_MouseHover);
            // 
            // btnChangeFolderPath
            // 
            this.btnChangeFolderPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnChangeFolderPath.Location = new System.Drawing.Point(3, 108);
            this.btnChangeFolderPath.Name = "btnChangeFolderPath";
            this.btnChangeFolderPath.Size = new System.Drawing.Size(24, 20);
            this.btnChangeFolderPath.TabIndex = 8;
            this.btnChangeFolderPath.Text = "...";
            this.btnChangeFolderPath.UseVisualStyleBackColor = true;
            this.btnChangeFolderPath.Click += new System.EventHandler(this.btnChangeFolderPath_Click);
            // 
            // imagesGrid1
            // 
            this.imagesGrid1.FolderPath = null;
            this.imagesGrid1.GridColsNumber = 0;
            this.imagesGrid1.GridVisibleRowsNumber = 0;
            this.imagesGrid1.IsEnabledToolTip = false;
            this.imagesGrid1.Location = new System.Drawing.Point(4, 4);
            this.imagesGrid1.Name = "imagesGrid1";
            this.imagesGrid1.SearchPattern = null;
            this.imagesGrid1.SelectedIndex = -1;
            this.imagesGrid1.Size = new System.Drawing.Size(139, 103);
            this.imagesGrid1.TabIndex = 6;
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 0;
            this.toolTip1.ReshowDelay = 100;
            // 
            // ImagePicker
            // 
            this.AnchorSize = new System.Drawing.Size(155, 21);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlControls);
            this.Controls.Add(this.pctImage);
            this.Name = "ImagePicker";
            this.Size = new System.Drawing.Size(155, 158);
            ((System.ComponentModel.ISupportInitialize)(this.pctImage)).EndInit();
            this.pnlControls.ResumeLayout(false);
            this.pnlControls.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox pctImage;
        private System.Windows.Forms.Panel pnlControls;
        private ImagesGrid imagesGrid1;
        private System.Windows.Forms.Button btnChangeFolderPath;
        private System.Windows.Forms.TextBox txtFolderPath;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
