using System;

namespace CataloguePrint
{
    partial class CatalogueForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CatalogueForm));
            this.SaveFileButton = new System.Windows.Forms.Button();
            this.btnDefault = new System.Windows.Forms.Button();
            this.CloseFormButton = new System.Windows.Forms.Button();
            this.PreviewButton = new System.Windows.Forms.Button();
            this.PrintButton = new System.Windows.Forms.Button();
            this.tbCatalogue = new System.Windows.Forms.TabControl();
            this.tpLayout = new System.Windows.Forms.TabPage();
            this.gbImage = new System.Windows.Forms.GroupBox();
            this.udImageDpi = new System.Windows.Forms.NumericUpDown();
            this.lblImageDpi = new System.Windows.Forms.Label();
            this.OrientationGroup = new System.Windows.Forms.GroupBox();
            this.LandscapeButton = new System.Windows.Forms.RadioButton();
            this.PortraitButton = new System.Windows.Forms.RadioButton();
            this.PaperGroup = new System.Windows.Forms.GroupBox();
            this.btnProperties = new System.Windows.Forms.Button();
            this.PrinterCombo = new System.Windows.Forms.ComboBox();
            this.PrinterLabel = new System.Windows.Forms.Label();
            this.SourceLabel = new System.Windows.Forms.Label();
            this.SourceCombo = new System.Windows.Forms.ComboBox();
            this.FormatLabel = new System.Windows.Forms.Label();
            this.FormatCombo = new System.Windows.Forms.ComboBox();
            this.MarginsGroupBox = new System.Windows.Forms.GroupBox();
            this.BottomUpDown = new System.Windows.Forms.NumericUpDown();
            this.BottomLabel = new System.Windows.Forms.Label();
            this.TopUpDown = new System.Windows.Forms.NumericUpDown();
            this.TopBottom = new System.Windows.Forms.Label();
            this.RightUpDown = new System.Windows.Forms.NumericUpDown();
            this.RightLabel = new System.Windows.Forms.Label();
            this.LeftUpDown = new System.Windows.Forms.NumericUpDown();
            this.LeftLabel = new System.Windows.Forms.Label();
            this.tpAdvanced = new System.Windows.Forms.TabPage();
            this.HeaderGroupBox = new System.Windows.Forms.GroupBox();
            this.HeaderLabel = new System.Windows.Forms.Label();
            this.HeaderTextBox = new System.Windows.Forms.TextBox();
            this.TitleLabel = new System.Windows.Forms.Label();
            this.HeaderCheckBox = new System.Windows.Forms.CheckBox();
            this.FontGroupBox = new System.Windows.Forms.GroupBox();
            this.FontNameLabel = new System.Windows.Forms.Label();
            this.FontSizeLabel = new System.Windows.Forms.Label();
            this.FontNameComboBox = new System.Windows.Forms.ComboBox();
            this.FontSizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.DetailsGroupBox = new System.Windows.Forms.GroupBox();
            this.StitchCountLabel = new System.Windows.Forms.Label();
            this.InformationLabel = new System.Windows.Forms.Label();
            this.RealViewLabel = new System.Windows.Forms.Label();
            this.ResolutionFactorUpDown = new System.Windows.Forms.NumericUpDown();
            this.ResolutionFactorLabel = new System.Windows.Forms.Label();
            this.StitchCountCheckBox = new System.Windows.Forms.CheckBox();
            this.RealViewCheckBox = new System.Windows.Forms.CheckBox();
            this.InformationCheckBox = new System.Windows.Forms.CheckBox();
            this.IconGroupBox = new System.Windows.Forms.GroupBox();
            this.SpacingGroupBox = new System.Windows.Forms.GroupBox();
            this.VerticalSpacingUpDown = new System.Windows.Forms.NumericUpDown();
            this.HorizontalSpacingLabel = new System.Windows.Forms.Label();
            this.VerticalSpacingLabel = new System.Windows.Forms.Label();
            this.HorizontalSpacingUpDown = new System.Windows.Forms.NumericUpDown();
            this.IconSizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.HeightLabel = new System.Windows.Forms.Label();
            this.tbCatalogue.SuspendLayout();
            this.tpLayout.SuspendLayout();
            this.gbImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udImageDpi)).BeginInit();
            this.OrientationGroup.SuspendLayout();
            this.PaperGroup.SuspendLayout();
            this.MarginsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BottomUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftUpDown)).BeginInit();
            this.tpAdvanced.SuspendLayout();
            this.HeaderGroupBox.SuspendLayout();
            this.FontGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FontSizeUpDown)).BeginInit();
            this.DetailsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ResolutionFactorUpDown)).BeginInit();
            this.IconGroupBox.SuspendLayout();
            this.SpacingGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VerticalSpacingUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HorizontalSpacingUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IconSizeUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // SaveFileButton
            // 
            resources.ApplyResources(this.SaveFileButton, "SaveFileButton");
            this.SaveFileButton.Name = "SaveFileButton";
            this.SaveFileButton.UseVisualStyleBackColor = true;
            this.SaveFileButton.Click += new System.EventHandler(this.SaveFileButton_Click);
            // 
            // btnDefault
            // 
            resources.ApplyResources(this.btnDefault, "btnDefault");
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.UseVisualStyleBackColor = true;
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // CloseFormButton
            // 
            resources.ApplyResources(this.CloseFormButton, "CloseFormButton");
            this.CloseFormButton.Name = "CloseFormButton";
            this.CloseFormButton.UseVisualStyleBackColor = true;
            this.CloseFormButton.Click += new System.EventHandler(this.CloseFormButton_Click);
            // 
            // PreviewButton
            // 
            resources.ApplyResources(this.PreviewButton, "PreviewButton");
            this.PreviewButton.Name = "PreviewButton";
            this.PreviewButton.UseVisualStyleBackColor = true;
            this.PreviewButton.Click += new System.EventHandler(this.PreviewButton_Click);
            // 
            // PrintButton
            // 
            resources.ApplyResources(this.PrintButton, "PrintButton");
            this.PrintButton.Name = "PrintButton";
            this.PrintButton.UseVisualStyleBackColor = true;
            this.PrintButton.Click += new System.EventHandler(this.PrintButton_Click);
            // 
            // tbCatalogue
            // 
            this.tbCatalogue.Controls.Add(this.tpLayout);
            this.tbCatalogue.Controls.Add(this.tpAdvanced);
            resources.ApplyResources(this.tbCatalogue, "tbCatalogue");
            this.tbCatalogue.Name = "tbCatalogue";
            this.tbCatalogue.SelectedIndex = 0;
            this.tbCatalogue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CatalogueForm_KeyDown);
            // 
            // tpLayout
            // 
            this.tpLayout.Controls.Add(this.gbImage);
            this.tpLayout.Controls.Add(this.OrientationGroup);
            this.tpLayout.Controls.Add(this.PaperGroup);
            this.tpLayout.Controls.Add(this.MarginsGroupBox);
            resources.ApplyResources(this.tpLayout, "tpLayout");
            this.tpLayout.Name = "tpLayout";
            this.tpLayout.UseVisualStyleBackColor = true;
            // 
            // gbImage
            // 
            this.gbImage.Controls.Add(this.udImageDpi);
            this.gbImage.Controls.Add(this.lblImageDpi);
            resources.ApplyResources(this.gbImage, "gbImage");
            this.gbImage.Name = "gbImage";
            this.gbImage.TabStop = false;
            // 
            // udImageDpi
            // 
            this.udImageDpi.Increment = new decimal(new int[] {
            50,
            0,
            0,
            0});
            resources.ApplyResources(this.udImageDpi, "udImageDpi");
            this.udImageDpi.Maximum = new decimal(new int[] {
            800,
            0,
            0,
            0});
            this.udImageDpi.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.udImageDpi.Name = "udImageDpi";
            this.udImageDpi.Value = new decimal(new int[] {
            200,
            0,
            0,
            0});
            // 
            // lblImageDpi
            // 
            resources.ApplyResources(this.lblImageDpi, "lblImageDpi");
            this.lblImageDpi.Name = "lblImageDpi";
            // 
            // OrientationGroup
            // 
            this.OrientationGroup.Controls.Add(this.LandscapeButton);
            this.OrientationGroup.Controls.Add(this.PortraitButton);
            resources.ApplyResources(this.OrientationGroup, "OrientationGroup");
            this.OrientationGroup.Name = "OrientationGroup";
            this.OrientationGroup.TabStop = false;
            // 
            // LandscapeButton
            // 
            resources.ApplyResources(this.LandscapeButton, "LandscapeButton");
            this.LandscapeButton.Name = "LandscapeButton";
            this.LandscapeButton.UseVisualStyleBackColor = true;
            // 
            // PortraitButton
            // 
            resources.ApplyResources(this.PortraitButton, "PortraitButton");
            this.PortraitButton.Checked = true;
            this.PortraitButton.Name = "PortraitButton";
            this.PortraitButton.TabStop = true;
            this.PortraitButton.UseVisualStyleBackColor = true;
            // 
            // PaperGroup
            // 
            this.PaperGroup.Controls.Add(this.btnProperties);
            this.PaperGroup.Controls.Add(this.PrinterCombo);
            this.PaperGroup.Controls.Add(this.PrinterLabel);
            this.PaperGroup.Controls.Add(this.SourceLabel);
            this.PaperGroup.Controls.Add(this.SourceCombo);
            this.PaperGroup.Controls.Add(this.FormatLabel);
            this.PaperGroup.Controls.Add(this.FormatCombo);
            resources.ApplyResources(this.PaperGroup, "PaperGroup");
            this.PaperGroup.Name = "PaperGroup";
            this.PaperGroup.TabStop = false;
            // 
            // btnProperties
            // 
            resources.ApplyResources(this.btnProperties, "btnProperties");
            this.btnProperties.Name = "btnProperties";
            this.btnProperties.UseVisualStyleBackColor = true;
            this.btnProperties.Click += new System.EventHandler(this.btnProperties_Click);
            // 
            // PrinterCombo
            // 
            this.PrinterCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PrinterCombo.DropDownWidth = 400;
            this.PrinterCombo.FormattingEnabled = true;
            resources.ApplyResources(this.PrinterCombo, "PrinterCombo");
            this.PrinterCombo.Name = "PrinterCombo";
            this.PrinterCombo.Sorted = true;
            this.PrinterCombo.DropDownClosed += new System.EventHandler(this.PrinterCombo_DropDownClosed);
            // 
            // PrinterLabel
            // 
            resources.ApplyResources(this.PrinterLabel, "PrinterLabel");
            this.PrinterLabel.Name = "PrinterLabel";
            // 
            // SourceLabel
            // 
            resources.ApplyResources(this.SourceLabel, "SourceLabel");
            this.SourceLabel.Name = "SourceLabel";
            // 
            // SourceCombo
            // 
            this.SourceCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SourceCombo.FormattingEnabled = true;
            resources.ApplyResources(this.SourceCombo, "SourceCombo");
            this.SourceCombo.Name = "SourceCombo";
            this.SourceCombo.Sorted = true;
            // 
            // FormatLabel
            // 
            resources.ApplyResources(this.FormatLabel, "FormatLabel");
            this.FormatLabel.Name = "FormatLabel";
            // 
            // FormatCombo
            // 
            this.FormatCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FormatCombo.FormattingEnabled = true;
            resources.ApplyResources(this.FormatCombo, "FormatCombo");
            this.FormatCombo.Name = "FormatCombo";
            this.FormatCombo.Sorted = true;
            // 
            // MarginsGroupBox
            // 
            this.MarginsGroupBox.Controls.Add(this.BottomUpDown);
            this.MarginsGroupBox.Controls.Add(this.BottomLabel);
            this.MarginsGroupBox.Controls.Add(this.TopUpDown);
            this.MarginsGroupBox.Controls.Add(this.TopBottom);
            this.MarginsGroupBox.Controls.Add(this.RightUpDown);
            this.MarginsGroupBox.Controls.Add(this.RightLabel);
            this.MarginsGroupBox.Controls.Add(this.LeftUpDown);
            this.MarginsGroupBox.Controls.Add(this.LeftLabel);
            resources.ApplyResources(this.MarginsGroupBox, "MarginsGroupBox");
            this.MarginsGroupBox.Name = "MarginsGroupBox";
            this.MarginsGroupBox.TabStop = false;
            // 
            // BottomUpDown
            // 
            resources.ApplyResources(this.BottomUpDown, "BottomUpDown");
            this.BottomUpDown.Name = "BottomUpDown";
            this.BottomUpDown.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.BottomUpDown.Enter += new System.EventHandler(this.BottomUpDown_Enter);
            // 
            // BottomLabel
            // 
            resources.ApplyResources(this.BottomLabel, "BottomLabel");
            this.BottomLabel.Name = "BottomLabel";
            // 
            // TopUpDown
            // 
            resources.ApplyResources(this.TopUpDown, "TopUpDown");
            this.TopUpDown.Name = "TopUpDown";
            this.TopUpDown.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.TopUpDown.Enter += new System.EventHandler(this.TopUpDown_Enter);
            // 
            // TopBottom
            // 
            resources.ApplyResources(this.TopBottom, "TopBottom");
            this.TopBottom.Name = "TopBottom";
            // 
            // RightUpDown
            // 
            resources.ApplyResources(this.RightUpDown, "RightUpDown");
            this.RightUpDown.Name = "RightUpDown";
            this.RightUpDown.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.RightUpDown.Enter += new System.EventHandler(this.RightUpDown_Enter);
            // 
            // RightLabel
            // 
            resources.ApplyResources(this.RightLabel, "RightLabel");
            this.RightLabel.Name = "RightLabel";
            // 
            // LeftUpDown
            // 
            resources.ApplyResources(this.LeftUpDown, "LeftUpDown");
            this.LeftUpDown.Name = "LeftUpDown";
            this.LeftUpDown.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.LeftUpDown.Enter += new System.EventHandler(this.LeftUpDown_Enter);
            // 
            // LeftLabel
            // 
            resources.ApplyResources(this.LeftLabel, "LeftLabel");
            this.LeftLabel.Name = "LeftLabel";
            // 
            // tpAdvanced
            // 
            this.tpAdvanced.Controls.Add(this.HeaderGroupBox);
            this.tpAdvanced.Controls.Add(this.FontGroupBox);
            this.tpAdvanced.Controls.Add(this.DetailsGroupBox);
            this.tpAdvanced.Controls.Add(this.IconGroupBox);
            resources.ApplyResources(this.tpAdvanced, "tpAdvanced");
            this.tpAdvanced.Name = "tpAdvanced";
            this.tpAdvanced.UseVisualStyleBackColor = true;
            // 
            // HeaderGroupBox
            // 
            this.HeaderGroupBox.Controls.Add(this.HeaderLabel);
            this.HeaderGroupBox.Controls.Add(this.HeaderTextBox);
            this.HeaderGroupBox.Controls.Add(this.TitleLabel);
            this.HeaderGroupBox.Controls.Add(this.HeaderCheckBox);
            resources.ApplyResources(this.HeaderGroupBox, "HeaderGroupBox");
            this.HeaderGroupBox.Name = "HeaderGroupBox";
            this.HeaderGroupBox.TabStop = false;
            // 
            // HeaderLabel
            // 
            resources.ApplyResources(this.HeaderLabel, "HeaderLabel");
            this.HeaderLabel.Name = "HeaderLabel";
            // 
            // HeaderTextBox
            // 
            resources.ApplyResources(this.HeaderTextBox, "HeaderTextBox");
            this.HeaderTextBox.Name = "HeaderTextBox";
            // 
            // TitleLabel
            // 
            resources.ApplyResources(this.TitleLabel, "TitleLabel");
            this.TitleLabel.Name = "TitleLabel";
            // 
            // HeaderCheckBox
            // 
            resources.ApplyResources(this.HeaderCheckBox, "HeaderCheckBox");
            this.HeaderCheckBox.Name = "HeaderCheckBox";
            this.HeaderCheckBox.UseVisualStyleBackColor = true;
            this.HeaderCheckBox.CheckedChanged += new System.EventHandler(this.HeaderCheckBox_CheckedChanged);
            // 
            // FontGroupBox
            // 
            this.FontGroupBox.Controls.Add(this.FontNameLabel);
            this.FontGroupBox.Controls.Add(this.FontSizeLabel);
            this.FontGroupBox.Controls.Add(this.FontNameComboBox);
            this.FontGroupBox.Controls.Add(this.FontSizeUpDown);
            resources.ApplyResources(this.FontGroupBox, "FontGroupBox");
            this.FontGroupBox.Name = "FontGroupBox";
            this.FontGroupBox.TabStop = false;
            // 
            // FontNameLabel
            // 
            resources.ApplyResources(this.FontNameLabel, "FontNameLabel");
            this.FontNameLabel.Name = "FontNameLabel";
            // 
            // FontSizeLabel
            // 
            resources.ApplyResources(this.FontSizeLabel, "FontSizeLabel");
            this.FontSizeLabel.Name = "FontSizeLabel";
            // 
            // FontNameComboBox
            // 
            this.FontNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FontNameComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.FontNameComboBox, "FontNameComboBox");
            this.FontNameComboBox.Name = "FontNameComboBox";
            // 
            // FontSizeUpDown
            // 
            resources.ApplyResources(this.FontSizeUpDown, "FontSizeUpDown");
            this.FontSizeUpDown.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.FontSizeUpDown.Name = "FontSizeUpDown";
            this.FontSizeUpDown.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            // 
            // DetailsGroupBox
            // 
            this.DetailsGroupBox.Controls.Add(this.StitchCountLabel);
            this.DetailsGroupBox.Controls.Add(this.InformationLabel);
            this.DetailsGroupBox.Controls.Add(this.RealViewLabel);
            this.DetailsGroupBox.Controls.Add(this.ResolutionFactorUpDown);
            this.DetailsGroupBox.Controls.Add(this.ResolutionFactorLabel);
            this.DetailsGroupBox.Controls.Add(this.StitchCountCheckBox);
            this.DetailsGroupBox.Controls.Add(this.RealViewCheckBox);
            this.DetailsGroupBox.Controls.Add(this.InformationCheckBox);
            resources.ApplyResources(this.DetailsGroupBox, "DetailsGroupBox");
            this.DetailsGroupBox.Name = "DetailsGroupBox";
            this.DetailsGroupBox.TabStop = false;
            // 
            // StitchCountLabel
            // 
            resources.ApplyResources(this.StitchCountLabel, "StitchCountLabel");
            this.StitchCountLabel.Name = "StitchCountLabel";
            // 
            // InformationLabel
            // 
            resources.ApplyResources(this.InformationLabel, "InformationLabel");
            this.InformationLabel.Name = "InformationLabel";
            // 
            // RealViewLabel
            // 
            resources.ApplyResources(this.RealViewLabel, "RealViewLabel");
            this.RealViewLabel.Name = "RealViewLabel";
            // 
            // ResolutionFactorUpDown
            // 
            resources.ApplyResources(this.ResolutionFactorUpDown, "ResolutionFactorUpDown");
            this.ResolutionFactorUpDown.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.ResolutionFactorUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ResolutionFactorUpDown.Name = "ResolutionFactorUpDown";
            this.ResolutionFactorUpDown.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // ResolutionFactorLabel
            // 
            resources.ApplyResources(this.ResolutionFactorLabel, "ResolutionFactorLabel");
            this.ResolutionFactorLabel.Name = "ResolutionFactorLabel";
            // 
            // StitchCountCheckBox
            // 
            resources.ApplyResources(this.StitchCountCheckBox, "StitchCountCheckBox");
            this.StitchCountCheckBox.Name = "StitchCountCheckBox";
            this.StitchCountCheckBox.UseVisualStyleBackColor = true;
            // 
            // RealViewCheckBox
            // 
            resources.ApplyResources(this.RealViewCheckBox, "RealViewCheckBox");
            this.RealViewCheckBox.Name = "RealViewCheckBox";
            this.RealViewCheckBox.UseVisualStyleBackColor = true;
            // 
            // InformationCheckBox
            // 
            resources.ApplyResources(this.InformationCheckBox, "InformationCheckBox");
            this.InformationCheckBox.Name = "InformationCheckBox";
            this.InformationCheckBox.UseVisualStyleBackColor = true;
            // 
            // IconGroupBox
            // 
            this.IconGroupBox.Controls.Add(this.SpacingGroupBox);
            this.IconGroupBox.Controls.Add(this.IconSizeUpDown);
            this.IconGroupBox.Controls.Add(this.HeightLabel);
            resources.ApplyResources(this.IconGroupBox, "IconGroupBox");
            this.IconGroupBox.Name = "IconGroupBox";
            this.IconGroupBox.TabStop = false;
            // 
            // SpacingGroupBox
            // 
            this.SpacingGroupBox.Controls.Add(this.VerticalSpacingUpDown);
            this.SpacingGroupBox.Controls.Add(this.HorizontalSpacingLabel);
            this.SpacingGroupBox.Controls.Add(this.VerticalSpacingLabel);
            this.SpacingGroupBox.Controls.Add(this.HorizontalSpacingUpDown);
            resources.ApplyResources(this.SpacingGroupBox, "SpacingGroupBox");
            this.SpacingGroupBox.Name = "SpacingGroupBox";
            this.SpacingGroupBox.TabStop = false;
            // 
            // VerticalSpacingUpDown
            // 
            resources.ApplyResources(this.VerticalSpacingUpDown, "VerticalSpacingUpDown");
            this.VerticalSpacingUpDown.Name = "VerticalSpacingUpDown";
            this.VerticalSpacingUpDown.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // HorizontalSpacingLabel
            // 
            resources.ApplyResources(this.HorizontalSpacingLabel, "HorizontalSpacingLabel");
            this.HorizontalSpacingLabel.Name = "HorizontalSpacingLabel";
            // 
            // VerticalSpacingLabel
            // 
            resources.ApplyResources(this.VerticalSpacingLabel, "VerticalSpacingLabel");
            this.VerticalSpacingLabel.Name = "VerticalSpacingLabel";
            // 
            // HorizontalSpacingUpDown
            // 
            resources.ApplyResources(this.HorizontalSpacingUpDown, "HorizontalSpacingUpDown");
            this.HorizontalSpacingUpDown.Name = "HorizontalSpacingUpDown";
            this.HorizontalSpacingUpDown.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // IconSizeUpDown
            // 
            resources.ApplyResources(this.IconSizeUpDown, "IconSizeUpDown");
            this.IconSizeUpDown.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.IconSizeUpDown.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.IconSizeUpDown.Name = "IconSizeUpDown";
            this.IconSizeUpDown.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // HeightLabel
            // 
            resources.ApplyResources(this.HeightLabel, "HeightLabel");
            this.HeightLabel.Name = "HeightLabel";
            // 
            // CatalogueForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbCatalogue);
            this.Controls.Add(this.SaveFileButton);
            this.Controls.Add(this.btnDefault);
            this.Controls.Add(this.CloseFormButton);
            this.Controls.Add(this.PreviewButton);
            this.Controls.Add(this.PrintButton);
            this.MaximizeBox = false;
            this.Name = "CatalogueForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.CatalogueForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CatalogueForm_KeyDown);
            this.tbCatalogue.ResumeLayout(false);
            this.tpLayout.ResumeLayout(false);
            this.gbImage.ResumeLayout(false);
            this.gbImage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udImageDpi)).EndInit();
            this.OrientationGroup.ResumeLayout(false);
            this.OrientationGroup.PerformLayout();
            this.PaperGroup.ResumeLayout(false);
            this.PaperGroup.PerformLayout();
            this.MarginsGroupBox.ResumeLayout(false);
            this.MarginsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BottomUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TopUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RightUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LeftUpDown)).EndInit();
            this.tpAdvanced.ResumeLayout(false);
            this.HeaderGroupBox.ResumeLayout(false);
            this.HeaderGroupBox.PerformLayout();
            this.FontGroupBox.ResumeLayout(false);
            this.FontGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FontSizeUpDown)).EndInit();
            this.DetailsGroupBox.ResumeLayout(false);
            this.DetailsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ResolutionFactorUpDown)).EndInit();
            this.IconGroupBox.ResumeLayout(false);
            this.IconGroupBox.PerformLayout();
            this.SpacingGroupBox.ResumeLayout(false);
            this.SpacingGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VerticalSpacingUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HorizontalSpacingUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IconSizeUpDown)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.Button SaveFileButton;
		private System.Windows.Forms.Button btnDefault;
		private System.Windows.Forms.Button CloseFormButton;
		private System.Windows.Forms.Button PreviewButton;
		private System.Windows.Forms.Button PrintButton;
		private System.Windows.Forms.TabControl tbCatalogue;
		private System.Windows.Forms.TabPage tpLayout;
		private System.Windows.Forms.GroupBox gbImage;
		private System.Windows.Forms.NumericUpDown udImageDpi;
		private System.Windows.Forms.Label lblImageDpi;
		private System.Windows.Forms.GroupBox OrientationGroup;
		private System.Windows.Forms.RadioButton LandscapeButton;
		private System.Windows.Forms.RadioButton PortraitButton;
		private System.Windows.Forms.GroupBox PaperGroup;
		private System.Windows.Forms.Button btnProperties;
		private System.Windows.Forms.ComboBox PrinterCombo;
		private System.Windows.Forms.Label PrinterLabel;
		private System.Windows.Forms.Label SourceLabel;
		private System.Windows.Forms.ComboBox SourceCombo;
		private System.Windows.Forms.Label FormatLabel;
		private System.Windows.Forms.ComboBox FormatCombo;
		private System.Windows.Forms.GroupBox MarginsGroupBox;
		private System.Windows.Forms.NumericUpDown BottomUpDown;
		private System.Windows.Forms.Label BottomLabel;
		private System.Windows.Forms.NumericUpDown TopUpDown;
		private System.Windows.Forms.Label TopBottom;
		private System.Windows.Forms.NumericUpDown RightUpDown;
		private System.Windows.Forms.Label RightLabel;
		private System.Windows.Forms.NumericUpDown LeftUpDown;
		private System.Windows.Forms.Label LeftLabel;
		private System.Windows.Forms.TabPage tpAdvanced;
		private System.Windows.Forms.GroupBox DetailsGroupBox;
		private System.Windows.Forms.CheckBox RealViewCheckBox;
		private System.Windows.Forms.CheckBox StitchCountCheckBox;
		private System.Windows.Forms.CheckBox InformationCheckBox;
		private System.Windows.Forms.GroupBox IconGroupBox;
		private System.Windows.Forms.NumericUpDown VerticalSpacingUpDown;
		private System.Windows.Forms.Label VerticalSpacingLabel;
		private System.Windows.Forms.NumericUpDown HorizontalSpacingUpDown;
		private System.Windows.Forms.Label HorizontalSpacingLabel;
		private System.Windows.Forms.NumericUpDown IconSizeUpDown;
		private System.Windows.Forms.Label HeightLabel;
		private System.Windows.Forms.Label TitleLabel;
		private System.Windows.Forms.TextBox HeaderTextBox;
		private System.Windows.Forms.Label FontNameLabel;
		private System.Windows.Forms.NumericUpDown FontSizeUpDown;
		private System.Windows.Forms.Label FontSizeLabel;
		private System.Windows.Forms.ComboBox FontNameComboBox;
		private System.Windows.Forms.CheckBox HeaderCheckBox;
		private System.Windows.Forms.GroupBox HeaderGroupBox;
		private System.Windows.Forms.GroupBox FontGroupBox;
		private System.Windows.Forms.Label HeaderLabel;
		private System.Windows.Forms.NumericUpDown ResolutionFactorUpDown;
		private System.Windows.Forms.Label ResolutionFactorLabel;
		private System.Windows.Forms.Label StitchCountLabel;
		private System.Windows.Forms.Label InformationLabel;
		private System.Windows.Forms.Label RealViewLabel;
		private System.Windows.Forms.GroupBox SpacingGroupBox;
    }
}
