namespace AlriRo
{
  partial class CustomBorderFormSettingsForm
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

    private void InitializeComponent()
    {
      this.splitMain = new System.Windows.Forms.SplitContainer();
      this.lblPanelBackColor = new System.Windows.Forms.Label();
      this.lblLabelBackColor = new System.Windows.Forms.Label();
      this.lblPictureBackColor = new System.Windows.Forms.Label();
      this.lblOutlineColor = new System.Windows.Forms.Label();
      this.lblOutlineSize = new System.Windows.Forms.Label();
      this.lblBodyTextureImage = new System.Windows.Forms.Label();
      this.lblBodyBackColor = new System.Windows.Forms.Label();
      this.lblBodyForeColor = new System.Windows.Forms.Label();
      this.lblBodyStyle = new System.Windows.Forms.Label();
      this.lblBorderTextureImage = new System.Windows.Forms.Label();
      this.lblBorderBackColor = new System.Windows.Forms.Label();
      this.lblBorderForeColor = new System.Windows.Forms.Label();
      this.lblBorderSize = new System.Windows.Forms.Label();
      this.lblBorderStyle = new System.Windows.Forms.Label();
      this.lblOpacity = new System.Windows.Forms.Label();
      this.chkPanelBackColor = new System.Windows.Forms.CheckBox();
      this.chkLabelBackColor = new System.Windows.Forms.CheckBox();
      this.chkPictureBackColor = new System.Windows.Forms.CheckBox();
      this.chkOutlineColor = new System.Windows.Forms.CheckBox();
      this.chkBodyBackColor = new System.Windows.Forms.CheckBox();
      this.chkBodyForeColor = new System.Windows.Forms.CheckBox();
      this.chkBorderForeColor = new System.Windows.Forms.CheckBox();
      this.chkBorderBackColor = new System.Windows.Forms.CheckBox();
      this.lblPanelBackColorValue = new System.Windows.Forms.Label();
      this.lblLabelBackColorValue = new System.Windows.Forms.Label();
      this.lblPictureBackColorValue = new System.Windows.Forms.Label();
      this.lblOutlineColorValue = new System.Windows.Forms.Label();
      this.lblOutlineSizeValue = new System.Windows.Forms.Label();
      this.pctBodyTextureImageValue = new System.Windows.Forms.PictureBox();
      this.lblBodyBackColorValue = new System.Windows.Forms.Label();
      this.lblBodyForeColorValue = new System.Windows.Forms.Label();
      this.lblBodyStyleValue = new System.Windows.Forms.Label();
      this.pctBorderTextureImageValue = new System.Windows.Forms.PictureBox();
      this.lblBorderBackColorValue = new System.Windows.Forms.Label();
      this.lblBorderForeColorValue = new System.Windows.Forms.Label();
      this.lblBorderSizeValue = new System.Windows.Forms.Label();
      this.lblBorderStyleValue = new System.Windows.Forms.Label();
      this.lblOpacityValue = new System.Windows.Forms.Label();
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnOk = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.splitMain)).BeginInit();
      this.splitMain.Panel1.SuspendLayout();
      this.splitMain.Panel2.SuspendLayout();
      this.splitMain.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pctBodyTextureImageValue)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pctBorderTextureImageValue)).BeginInit();
      this.SuspendLayout();
      // 
      // splitMain
      // 
      this.splitMain.Location = new System.Drawing.Point(0, 0);
      this.splitMain.Name = "splitMain";
      // 
      // splitMain.Panel1
      // 
      this.splitMain.Panel1.Controls.Add(this.lblPanelBackColor);
      this.splitMain.Panel1.Controls.Add(this.lblLabelBackColor);
      this.splitMain.Panel1.Controls.Add(this.lblPictureBackColor);
      this.splitMain.Panel1.Controls.Add(this.lblOutlineColor);
      this.splitMain.Panel1.Controls.Add(this.lblOutlineSize);
      this.splitMain.Panel1.Controls.Add(this.lblBodyTextureImage);
      this.splitMain.Panel1.Controls.Add(this.lblBodyBackColor);
      this.splitMain.Panel1.Controls.Add(this.lblBodyForeColor);
      this.splitMain.Panel1.Controls.Add(this.lblBodyStyle);
      this.splitMain.Panel1.Controls.Add(this.lblBorderTextureImage);
      this.splitMain.Panel1.Controls.Add(this.lblBorderBackColor);
      this.splitMain.Panel1.Controls.Add(this.lblBorderForeColor);
      this.splitMain.Panel1.Controls.Add(this.lblBorderSize);
      this.splitMain.Panel1.Controls.Add(this.lblBorderStyle);
      this.splitMain.Panel1.Controls.Add(this.lblOpacity);
      // 
      // splitMain.Panel2
      // 
      this.splitMain.Panel2.Controls.Add(this.chkPanelBackColor);
      this.splitMain.Panel2.Controls.Add(this.chkLabelBackColor);
      this.splitMain.Panel2.Controls.Add(this.chkPictureBackColor);
      this.splitMain.Panel2.Controls.Add(this.chkOutlineColor);
      this.splitMain.Panel2.Controls.Add(this.chkBodyBackColor);
      this.splitMain.Panel2.Controls.Add(this.chkBodyForeColor);
      this.splitMain.Panel2.Controls.Add(this.chkBorderForeColor);
      this.splitMain.Panel2.Controls.Add(this.chkBorderBackColor);
      this.splitMain.Panel2.Controls.Add(this.lblPanelBackColorValue);
      this.splitMain.Panel2.Controls.Add(this.lblLabelBackColorValue);
      this.splitMain.Panel2.Controls.Add(this.lblPictureBackColorValue);
      this.splitMain.Panel2.Controls.Add(this.lblOutlineColorValue);
      this.splitMain.Panel2.Controls.Add(this.lblOutlineSizeValue);
      this.splitMain.Panel2.Controls.Add(this.pctBodyTextureImageValue);
      this.splitMain.Panel2.Controls.Add(this.lblBodyBackColorValue);
      this.splitMain.Panel2.Controls.Add(this.lblBodyForeColorValue);
      this.splitMain.Panel2.Controls.Add(this.lblBodyStyleValue);
      this.splitMain.Panel2.Controls.Add(this.pctBorderTextureImageValue);
      this.splitMain.Panel2.Controls.Add(this.lblBorderBackColorValue);
      this.splitMain.Panel2.Controls.Add(this.lblBorderForeColorValue);
      this.splitMain.Panel2.Controls.Add(this.lblBorderSizeValue);
      this.splitMain.Panel2.Controls.Add(this.lblBorderStyleValue);
      this.splitMain.Panel2.Controls.Add(this.lblOpacityValue);
      this.splitMain.Size = new System.Drawing.Size(249, 512);
      this.splitMain.SplitterDistance = 133;
      this.splitMain.TabIndex = 10;
      // 
      // lblPanelBackColor
      // 
      this.lblPanelBackColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblPanelBackColor.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblPanelBackColor.Location = new System.Drawing.Point(0, 476);
      this.lblPanelBackColor.Name = "lblPanelBackColor";
      this.lblPanelBackColor.Size = new System.Drawing.Size(133, 34);
      this.lblPanelBackColor.TabIndex = 27;
      this.lblPanelBackColor.Text = "Panel BackColor";
      this.lblPanelBackColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblLabelBackColor
      // 
      this.lblLabelBackColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblLabelBackColor.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblLabelBackColor.Location = new System.Drawing.Point(0, 442);
      this.lblLabelBackColor.Name = "lblLabelBackColor";
      this.lblLabelBackColor.Size = new System.Drawing.Size(133, 34);
      this.lblLabelBackColor.TabIndex = 26;
      this.lblLabelBackColor.Text = "Label BackColor";
      this.lblLabelBackColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblPictureBackColor
      // 
      this.lblPictureBackColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblPictureBackColor.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblPictureBackColor.Location = new System.Drawing.Point(0, 408);
      this.lblPictureBackColor.Name = "lblPictureBackColor";
      this.lblPictureBackColor.Size = new System.Drawing.Size(133, 34);
      this.lblPictureBackColor.TabIndex = 25;
      this.lblPictureBackColor.Text = "Picture BackColor";
      this.lblPictureBackColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblOutlineColor
      // 
      this.lblOutlineColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblOutlineColor.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblOutlineColor.Location = new System.Drawing.Point(0, 374);
      this.lblOutlineColor.Name = "lblOutlineColor";
      this.lblOutlineColor.Size = new System.Drawing.Size(133, 34);
      this.lblOutlineColor.TabIndex = 24;
      this.lblOutlineColor.Text = "Outline Color";
      this.lblOutlineColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblOutlineSize
      // 
      this.lblOutlineSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblOutlineSize.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblOutlineSize.Location = new System.Drawing.Point(0, 340);
      this.lblOutlineSize.Name = "lblOutlineSize";
      this.lblOutlineSize.Size = new System.Drawing.Size(133, 34);
      this.lblOutlineSize.TabIndex = 23;
      this.lblOutlineSize.Text = "Outline Size";
      this.lblOutlineSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblBodyTextureImage
      // 
      this.lblBodyTextureImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblBodyTextureImage.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblBodyTextureImage.Location = new System.Drawing.Point(0, 306);
      this.lblBodyTextureImage.Name = "lblBodyTextureImage";
      this.lblBodyTextureImage.Size = new System.Drawing.Size(133, 34);
      this.lblBodyTextureImage.TabIndex = 19;
      this.lblBodyTextureImage.Text = "Body Texture Image";
      this.lblBodyTextureImage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblBodyBackColor
      // 
      this.lblBodyBackColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblBodyBackColor.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblBodyBackColor.Location = new System.Drawing.Point(0, 272);
      this.lblBodyBackColor.Name = "lblBodyBackColor";
      this.lblBodyBackColor.Size = new System.Drawing.Size(133, 34);
      this.lblBodyBackColor.TabIndex = 18;
      this.lblBodyBackColor.Text = "Body BackColor";
      this.lblBodyBackColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblBodyForeColor
      // 
      this.lblBodyForeColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblBodyForeColor.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblBodyForeColor.Location = new System.Drawing.Point(0, 238);
      this.lblBodyForeColor.Name = "lblBodyForeColor";
      this.lblBodyForeColor.Size = new System.Drawing.Size(133, 34);
      this.lblBodyForeColor.TabIndex = 17;
      this.lblBodyForeColor.Text = "Body ForeColor";
      this.lblBodyForeColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblBodyStyle
      // 
      this.lblBodyStyle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblBodyStyle.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblBodyStyle.Location = new System.Drawing.Point(0, 204);
      this.lblBodyStyle.Name = "lblBodyStyle";
      this.lblBodyStyle.Size = new System.Drawing.Size(133, 34);
      this.lblBodyStyle.TabIndex = 16;
      this.lblBodyStyle.Text = "Body Style";
      this.lblBodyStyle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblBorderTextureImage
      // 
      this.lblBorderTextureImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblBorderTextureImage.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblBorderTextureImage.Location = new System.Drawing.Point(0, 170);
      this.lblBorderTextureImage.Name = "lblBorderTextureImage";
      this.lblBorderTextureImage.Size = new System.Drawing.Size(133, 34);
      this.lblBorderTextureImage.TabIndex = 15;
      this.lblBorderTextureImage.Text = "Border Texture Image";
      this.lblBorderTextureImage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblBorderBackColor
      // 
      this.lblBorderBackColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblBorderBackColor.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblBorderBackColor.Location = new System.Drawing.Point(0, 136);
      this.lblBorderBackColor.Name = "lblBorderBackColor";
      this.lblBorderBackColor.Size = new System.Drawing.Size(133, 34);
      this.lblBorderBackColor.TabIndex = 14;
      this.lblBorderBackColor.Text = "Border BackColor";
      this.lblBorderBackColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblBorderForeColor
      // 
      this.lblBorderForeColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblBorderForeColor.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblBorderForeColor.Location = new System.Drawing.Point(0, 102);
      this.lblBorderForeColor.Name = "lblBorderForeColor";
      this.lblBorderForeColor.Size = new System.Drawing.Size(133, 34);
      this.lblBorderForeColor.TabIndex = 13;
      this.lblBorderForeColor.Text = "Border ForeColor";
      this.lblBorderForeColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblBorderSize
      // 
      this.lblBorderSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblBorderSize.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblBorderSize.Location = new System.Drawing.Point(0, 68);
      this.lblBorderSize.Name = "lblBorderSize";
      this.lblBorderSize.Size = new System.Drawing.Size(133, 34);
      this.lblBorderSize.TabIndex = 12;
      this.lblBorderSize.Text = "Border Size";
      this.lblBorderSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblBorderStyle
      // 
      this.lblBorderStyle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblBorderStyle.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblBorderStyle.Location = new System.Drawing.Point(0, 34);
      this.lblBorderStyle.Name = "lblBorderStyle";
      this.lblBorderStyle.Size = new System.Drawing.Size(133, 34);
      this.lblBorderStyle.TabIndex = 11;
      this.lblBorderStyle.Text = "Border Style";
      this.lblBorderStyle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblOpacity
      // 
      this.lblOpacity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblOpacity.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblOpacity.Location = new System.Drawing.Point(0, 0);
      this.lblOpacity.Name = "lblOpacity";
      this.lblOpacity.Size = new System.Drawing.Size(133, 34);
      this.lblOpacity.TabIndex = 10;
      this.lblOpacity.Text = "Opacity";
      this.lblOpacity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // chkPanelBackColor
      // 
      this.chkPanelBackColor.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.chkPanelBackColor.Location = new System.Drawing.Point(86, 479);
      this.chkPanelBackColor.Name = "chkPanelBackColor";
      this.chkPanelBackColor.Size = new System.Drawing.Size(24, 28);
      this.chkPanelBackColor.TabIndex = 77;
      this.chkPanelBackColor.UseVisualStyleBackColor = true;
      this.chkPanelBackColor.CheckedChanged += new System.EventHandler(this.chkPanelBackColor_CheckedChanged);
      // 
      // chkLabelBackColor
      // 
      this.chkLabelBackColor.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.chkLabelBackColor.Location = new System.Drawing.Point(86, 445);
      this.chkLabelBackColor.Name = "chkLabelBackColor";
      this.chkLabelBackColor.Size = new System.Drawing.Size(24, 28);
      this.chkLabelBackColor.TabIndex = 76;
      this.chkLabelBackColor.UseVisualStyleBackColor = true;
      this.chkLabelBackColor.CheckedChanged += new System.EventHandler(this.chkLabelBackColor_CheckedChanged);
      // 
      // chkPictureBackColor
      // 
      this.chkPictureBackColor.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.chkPictureBackColor.Location = new System.Drawing.Point(86, 412);
      this.chkPictureBackColor.Name = "chkPictureBackColor";
      this.chkPictureBackColor.Size = new System.Drawing.Size(24, 28);
      this.chkPictureBackColor.TabIndex = 75;
      this.chkPictureBackColor.UseVisualStyleBackColor = true;
      this.chkPictureBackColor.CheckedChanged += new System.EventHandler(this.chkPictureBackColor_CheckedChanged);
      // 
      // chkOutlineColor
      // 
      this.chkOutlineColor.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.chkOutlineColor.Location = new System.Drawing.Point(86, 378);
      this.chkOutlineColor.Name = "chkOutlineColor";
      this.chkOutlineColor.Size = new System.Drawing.Size(24, 28);
      this.chkOutlineColor.TabIndex = 74;
      this.chkOutlineColor.UseVisualStyleBackColor = true;
      this.chkOutlineColor.CheckedChanged += new System.EventHandler(this.chkOutlineColor_CheckedChanged);
      // 
      // chkBodyBackColor
      // 
      this.chkBodyBackColor.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.chkBodyBackColor.Location = new System.Drawing.Point(86, 276);
      this.chkBodyBackColor.Name = "chkBodyBackColor";
      this.chkBodyBackColor.Size = new System.Drawing.Size(24, 28);
      this.chkBodyBackColor.TabIndex = 73;
      this.chkBodyBackColor.UseVisualStyleBackColor = true;
      this.chkBodyBackColor.CheckedChanged += new System.EventHandler(this.chkBodyBackColor_CheckedChanged);
      // 
      // chkBodyForeColor
      // 
      this.chkBodyForeColor.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.chkBodyForeColor.Location = new System.Drawing.Point(86, 241);
      this.chkBodyForeColor.Name = "chkBodyForeColor";
      this.chkBodyForeColor.Size = new System.Drawing.Size(24, 28);
      this.chkBodyForeColor.TabIndex = 72;
      this.chkBodyForeColor.UseVisualStyleBackColor = true;
      this.chkBodyForeColor.CheckedChanged += new System.EventHandler(this.chkBodyForeColor_CheckedChanged);
      // 
      // chkBorderForeColor
      // 
      this.chkBorderForeColor.BackColor = System.Drawing.SystemColors.Control;
      this.chkBorderForeColor.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.chkBorderForeColor.ForeColor = System.Drawing.SystemColors.ControlText;
      this.chkBorderForeColor.Location = new System.Drawing.Point(86, 105);
      this.chkBorderForeColor.Name = "chkBorderForeColor";
      this.chkBorderForeColor.Size = new System.Drawing.Size(24, 28);
      this.chkBorderForeColor.TabIndex = 71;
      this.chkBorderForeColor.UseVisualStyleBackColor = false;
      this.chkBorderForeColor.CheckedChanged += new System.EventHandler(this.chkBorderForeColor_CheckedChanged);
      // 
      // chkBorderBackColor
      // 
      this.chkBorderBackColor.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.chkBorderBackColor.Location = new System.Drawing.Point(86, 140);
      this.chkBorderBackColor.Name = "chkBorderBackColor";
      this.chkBorderBackColor.Size = new System.Drawing.Size(24, 28);
      this.chkBorderBackColor.TabIndex = 70;
      this.chkBorderBackColor.UseVisualStyleBackColor = true;
      this.chkBorderBackColor.CheckedChanged += new System.EventHandler(this.chkBorderBackColor_CheckedChanged);
      // 
      // lblPanelBackColorValue
      // 
      this.lblPanelBackColorValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
      this.lblPanelBackColorValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblPanelBackColorValue.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblPanelBackColorValue.Location = new System.Drawing.Point(0, 476);
      this.lblPanelBackColorValue.Name = "lblPanelBackColorValue";
      this.lblPanelBackColorValue.Size = new System.Drawing.Size(112, 34);
      this.lblPanelBackColorValue.TabIndex = 69;
      this.lblPanelBackColorValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblPanelBackColorValue.Click += new System.EventHandler(this.lblPanelBackColorValue_Click);
      // 
      // lblLabelBackColorValue
      // 
      this.lblLabelBackColorValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
      this.lblLabelBackColorValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblLabelBackColorValue.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblLabelBackColorValue.Location = new System.Drawing.Point(0, 442);
      this.lblLabelBackColorValue.Name = "lblLabelBackColorValue";
      this.lblLabelBackColorValue.Size = new System.Drawing.Size(112, 34);
      this.lblLabelBackColorValue.TabIndex = 68;
      this.lblLabelBackColorValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblLabelBackColorValue.Click += new System.EventHandler(this.lblLabelBackColorValue_Click);
      // 
      // lblPictureBackColorValue
      // 
      this.lblPictureBackColorValue.BackColor = System.Drawing.Color.Blue;
      this.lblPictureBackColorValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblPictureBackColorValue.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblPictureBackColorValue.Location = new System.Drawing.Point(0, 408);
      this.lblPictureBackColorValue.Name = "lblPictureBackColorValue";
      this.lblPictureBackColorValue.Size = new System.Drawing.Size(112, 34);
      this.lblPictureBackColorValue.TabIndex = 67;
      this.lblPictureBackColorValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblPictureBackColorValue.Click += new System.EventHandler(this.lblPictureBackColorValue_Click);
      // 
      // lblOutlineColorValue
      // 
      this.lblOutlineColorValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
      this.lblOutlineColorValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblOutlineColorValue.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblOutlineColorValue.Location = new System.Drawing.Point(0, 374);
      this.lblOutlineColorValue.Name = "lblOutlineColorValue";
      this.lblOutlineColorValue.Size = new System.Drawing.Size(112, 34);
      this.lblOutlineColorValue.TabIndex = 66;
      this.lblOutlineColorValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblOutlineColorValue.Click += new System.EventHandler(this.lblOutlineColorValue_Click);
      // 
      // lblOutlineSizeValue
      // 
      this.lblOutlineSizeValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblOutlineSizeValue.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblOutlineSizeValue.Location = new System.Drawing.Point(0, 340);
      this.lblOutlineSizeValue.Name = "lblOutlineSizeValue";
      this.lblOutlineSizeValue.Size = new System.Drawing.Size(112, 34);
      this.lblOutlineSizeValue.TabIndex = 65;
      this.lblOutlineSizeValue.Text = "0.9";
      this.lblOutlineSizeValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblOutlineSizeValue.Click += new System.EventHandler(this.lblOutlineSizeValue_Click);
      // 
      // pctBodyTextureImageValue
      // 
      this.pctBodyTextureImageValue.BackColor = System.Drawing.SystemColors.Control;
      this.pctBodyTextureImageValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pctBodyTextureImageValue.Dock = System.Windows.Forms.DockStyle.Top;
      this.pctBodyTextureImageValue.Location = new System.Drawing.Point(0, 306);
      this.pctBodyTextureImageValue.Name = "pctBodyTextureImageValue";
      this.pctBodyTextureImageValue.Size = new System.Drawing.Size(112, 34);
      this.pctBodyTextureImageValue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pctBodyTextureImageValue.TabIndex = 64;
      this.pctBodyTextureImageValue.TabStop = false;
      this.pctBodyTextureImageValue.Click += new System.EventHandler(this.pctBodyTextureImageValue_Click);
      // 
      // lblBodyBackColorValue
      // 
      this.lblBodyBackColorValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
      this.lblBodyBackColorValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblBodyBackColorValue.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblBodyBackColorValue.Location = new System.Drawing.Point(0, 272);
      this.lblBodyBackColorValue.Name = "lblBodyBackColorValue";
      this.lblBodyBackColorValue.Size = new System.Drawing.Size(112, 34);
      this.lblBodyBackColorValue.TabIndex = 63;
      this.lblBodyBackColorValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblBodyBackColorValue.Click += new System.EventHandler(this.lblBodyBackColorValue_Click);
      // 
      // lblBodyForeColorValue
      // 
      this.lblBodyForeColorValue.BackColor = System.Drawing.Color.Silver;
      this.lblBodyForeColorValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblBodyForeColorValue.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblBodyForeColorValue.Location = new System.Drawing.Point(0, 238);
      this.lblBodyForeColorValue.Name = "lblBodyForeColorValue";
      this.lblBodyForeColorValue.Size = new System.Drawing.Size(112, 34);
      this.lblBodyForeColorValue.TabIndex = 62;
      this.lblBodyForeColorValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblBodyForeColorValue.Click += new System.EventHandler(this.lblBodyForeColorValue_Click);
      // 
      // lblBodyStyleValue
      // 
      this.lblBodyStyleValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblBodyStyleValue.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblBodyStyleValue.Location = new System.Drawing.Point(0, 204);
      this.lblBodyStyleValue.Name = "lblBodyStyleValue";
      this.lblBodyStyleValue.Size = new System.Drawing.Size(112, 34);
      this.lblBodyStyleValue.TabIndex = 61;
      this.lblBodyStyleValue.Text = "Image";
      this.lblBodyStyleValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblBodyStyleValue.Click += new System.EventHandler(this.lblBodyStyleValue_Click);
      // 
      // pctBorderTextureImageValue
      // 
      this.pctBorderTextureImageValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pctBorderTextureImageValue.Dock = System.Windows.Forms.DockStyle.Top;
      this.pctBorderTextureImageValue.Location = new System.Drawing.Point(0, 170);
      this.pctBorderTextureImageValue.Name = "pctBorderTextureImageValue";
      this.pctBorderTextureImageValue.Size = new System.Drawing.Size(112, 34);
      this.pctBorderTextureImageValue.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pctBorderTextureImageValue.TabIndex = 60;
      this.pctBorderTextureImageValue.TabStop = false;
      this.pctBorderTextureImageValue.Click += new System.EventHandler(this.pctBorderTextureImageValue_Click);
      // 
      // lblBorderBackColorValue
      // 
      this.lblBorderBackColorValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
      this.lblBorderBackColorValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblBorderBackColorValue.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblBorderBackColorValue.Location = new System.Drawing.Point(0, 136);
      this.lblBorderBackColorValue.Name = "lblBorderBackColorValue";
      this.lblBorderBackColorValue.Size = new System.Drawing.Size(112, 34);
      this.lblBorderBackColorValue.TabIndex = 59;
      this.lblBorderBackColorValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblBorderBackColorValue.Click += new System.EventHandler(this.lblBorderBackColorValue_Click);
      // 
      // lblBorderForeColorValue
      // 
      this.lblBorderForeColorValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
      this.lblBorderForeColorValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblBorderForeColorValue.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblBorderForeColorValue.Location = new System.Drawing.Point(0, 102);
      this.lblBorderForeColorValue.Name = "lblBorderForeColorValue";
      this.lblBorderForeColorValue.Size = new System.Drawing.Size(112, 34);
      this.lblBorderForeColorValue.TabIndex = 58;
      this.lblBorderForeColorValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblBorderForeColorValue.Click += new System.EventHandler(this.lblBorderForeColorValue_Click);
      // 
      // lblBorderSizeValue
      // 
      this.lblBorderSizeValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblBorderSizeValue.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblBorderSizeValue.Location = new System.Drawing.Point(0, 68);
      this.lblBorderSizeValue.Name = "lblBorderSizeValue";
      this.lblBorderSizeValue.Size = new System.Drawing.Size(112, 34);
      this.lblBorderSizeValue.TabIndex = 57;
      this.lblBorderSizeValue.Text = "0.9";
      this.lblBorderSizeValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblBorderSizeValue.Click += new System.EventHandler(this.lblBorderSizeValue_Click);
      // 
      // lblBorderStyleValue
      // 
      this.lblBorderStyleValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblBorderStyleValue.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblBorderStyleValue.Location = new System.Drawing.Point(0, 34);
      this.lblBorderStyleValue.Name = "lblBorderStyleValue";
      this.lblBorderStyleValue.Size = new System.Drawing.Size(112, 34);
      this.lblBorderStyleValue.TabIndex = 56;
      this.lblBorderStyleValue.Text = "Image";
      this.lblBorderStyleValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblBorderStyleValue.Click += new System.EventHandler(this.lblBorderStyleValue_Click);
      // 
      // lblOpacityValue
      // 
      this.lblOpacityValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.lblOpacityValue.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblOpacityValue.Location = new System.Drawing.Point(0, 0);
      this.lblOpacityValue.Name = "lblOpacityValue";
      this.lblOpacityValue.Size = new System.Drawing.Size(112, 34);
      this.lblOpacityValue.TabIndex = 55;
      this.lblOpacityValue.Text = "1.0";
      this.lblOpacityValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lblOpacityValue.Click += new System.EventHandler(this.lblOpacityValue_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(141, 524);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(83, 30);
      this.btnCancel.TabIndex = 12;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // btnOk
      // 
      this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOk.Location = new System.Drawing.Point(25, 524);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(83, 30);
      this.btnOk.TabIndex = 11;
      this.btnOk.Text = "Ok";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // CustomBorderFormSettingsForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(249, 566);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.splitMain);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "CustomBorderFormSettingsForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "Form Settings";
      this.splitMain.Panel1.ResumeLayout(false);
      this.splitMain.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitMain)).EndInit();
      this.splitMain.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pctBodyTextureImageValue)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pctBorderTextureImageValue)).EndInit();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.SplitContainer splitMain;
    private System.Windows.Forms.Label lblBodyTextureImage;
    private System.Windows.Forms.Label lblBodyBackColor;
    private System.Windows.Forms.Label lblBodyForeColor;
    private System.Windows.Forms.Label lblBodyStyle;
    private System.Windows.Forms.Label lblBorderTextureImage;
    private System.Windows.Forms.Label lblBorderBackColor;
    private System.Windows.Forms.Label lblBorderForeColor;
    private System.Windows.Forms.Label lblBorderSize;
    private System.Windows.Forms.Label lblBorderStyle;
    private System.Windows.Forms.Label lblOpacity;
    private System.Windows.Forms.Label lblOutlineColor;
    private System.Windows.Forms.Label lblOutlineSize;
    private System.Windows.Forms.Label lblPanelBackColor;
    private System.Windows.Forms.Label lblLabelBackColor;
    private System.Windows.Forms.Label lblPictureBackColor;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.CheckBox chkPanelBackColor;
    private System.Windows.Forms.CheckBox chkLabelBackColor;
    private System.Windows.Forms.CheckBox chkPictureBackColor;
    private System.Windows.Forms.CheckBox chkOutlineColor;
    private System.Windows.Forms.CheckBox chkBodyBackColor;
    private System.Windows.Forms.CheckBox chkBodyForeColor;
    private System.Windows.Forms.CheckBox chkBorderForeColor;
    private System.Windows.Forms.CheckBox chkBorderBackColor;
    private System.Windows.Forms.Label lblPanelBackColorValue;
    private System.Windows.Forms.Label lblLabelBackColorValue;
    private System.Windows.Forms.Label lblPictureBackColorValue;
    private System.Windows.Forms.Label lblOutlineColorValue;
    private System.Windows.Forms.Label lblOutlineSizeValue;
    private System.Windows.Forms.PictureBox pctBodyTextureImageValue;
    private System.Windows.Forms.Label lblBodyBackColorValue;
    private System.Windows.Forms.Label lblBodyForeColorValue;
    private System.Windows.Forms.Label lblBodyStyleValue;
    private System.Windows.Forms.PictureBox pctBorderTextureImageValue;
    private System.Windows.Forms.Label lblBorderBackColorValue;
    private System.Windows.Forms.Label lblBorderForeColorValue;
    private System.Windows.Forms.Label lblBorderSizeValue;
    private System.Windows.Forms.Label lblBorderStyleValue;
    private System.Windows.Forms.Label lblOpacityValue;
  }
}
