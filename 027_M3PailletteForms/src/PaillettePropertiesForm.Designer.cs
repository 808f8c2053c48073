namespace M3PailletteForms
{
    partial class PaillettePropertiesForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PaillettePropertiesForm));
            M3PailletteForms.PailletteGridStyle pailletteGridStyle1 = new M3PailletteForms.PailletteGridStyle();
            M3PailletteForms.PaillettesListData paillettesListData1 = new M3PailletteForms.PaillettesListData();
            M3XmlDataManager.IntegerData integerData1 = new M3XmlDataManager.IntegerData();
            M3PailletteForms.PailletteData pailletteData1 = new M3PailletteForms.PailletteData();
            M3XmlDataManager.IntegerData integerData2 = new M3XmlDataManager.IntegerData();
            M3XmlDataManager.DoubleData doubleData1 = new M3XmlDataManager.DoubleData();
            M3XmlDataManager.StringData stringData1 = new M3XmlDataManager.StringData();
            M3XmlDataManager.BooleanData booleanData1 = new M3XmlDataManager.BooleanData();
            M3XmlDataManager.DoubleData doubleData2 = new M3XmlDataManager.DoubleData();
            M3XmlDataManager.StringData stringData2 = new M3XmlDataManager.StringData();
            M3XmlDataManager.XmlDataFile xmlDataFile1 = new M3XmlDataManager.XmlDataFile();
            M3XmlDataManager.XmlDataFile xmlDataFile2 = new M3XmlDataManager.XmlDataFile();
            this.tabProperties = new System.Windows.Forms.TabControl();
            this.tabPageDeposit = new System.Windows.Forms.TabPage();
            this.chkAvoidCtrlDist = new M3CustomControls.XmlCheckBox();
            this.btnInclination = new System.Windows.Forms.RadioButton();
            this.lblDepositType = new System.Windows.Forms.Label();
            this.cboDepositType = new M3CustomControls.XmlComboBox();
            this.btnAddSwapPaillette = new System.Windows.Forms.Button();
            this.paillettesGrid = new M3PailletteForms.PailletteGrid();
            this.chkOverlappedPaillettes = new M3CustomControls.XmlCheckBox();
            this.tabDepositType = new System.Windows.Forms.TabControl();
            this.tabPageSegmentation = new System.Windows.Forms.TabPage();
            this.lblMeasureUnit_SegmentationPassagesStitchLength = new System.Windows.Forms.Label();
            this.lblSegmentationPassagesStitchLength = new System.Windows.Forms.Label();
            this.udSegmentationPassagesStitchLength = new M3CustomControls.XmlNumericUpDown();
            this.lblSegmentationPartsNumber = new System.Windows.Forms.Label();
            this.udSegmentationPartsNumber = new M3CustomControls.XmlNumericUpDown();
            this.lblMeasureUnit_SegmentationRandomPercentage = new System.Windows.Forms.Label();
            this.lblSegmentationRandomPercentage = new System.Windows.Forms.Label();
            this.udSegmentationRandomPercentage = new M3CustomControls.XmlNumericUpDown();
            this.lblMeasureUnit_SegmentationRandomDepositDistance = new System.Windows.Forms.Label();
            this.lblSegmentationRandomDepositDistance = new System.Windows.Forms.Label();
            this.udSegmentationRandomDepositDistance = new M3CustomControls.XmlNumericUpDown();
            this.lblMeasureUnit_SegmentationRegularDepositDistance = new System.Windows.Forms.Label();
            this.lblSegmentationRegularDepositDistance = new System.Windows.Forms.Label();
            this.udSegmentationRegularDepositDistance = new M3CustomControls.XmlNumericUpDown();
            this.lblSegmentationType = new System.Windows.Forms.Label();
            this.cboSegmentationType = new M3CustomControls.XmlComboBox();
            this.tabOther = new System.Windows.Forms.TabPage();
            this.lblMeasureUnit_PartDistance = new System.Windows.Forms.Label();
            this.lblPartDistance = new System.Windows.Forms.Label();
            this.udPartDistance = new M3CustomControls.XmlNumericUpDown();
            this.tabPageFixing = new System.Windows.Forms.TabPage();
            this.lblMeasureUnit_FixingMaxStitchLength = new System.Windows.Forms.Label();
            this.lblFixingMaxStitchLength = new System.Windows.Forms.Label();
            this.lblFixingEndEntityTrim = new System.Windows.Forms.Label();
            this.lblMeasureUnit_FixingTieLength = new System.Windows.Forms.Label();
            this.lblFixingTieLength = new System.Windows.Forms.Label();
            this.lblFixingTieOut = new System.Windows.Forms.Label();
            this.lblFixingTieIn = new System.Windows.Forms.Label();
            this.udFixingMaxStitchLength = new M3CustomControls.XmlNumericUpDown();
            this.cboFixingEndEntityTrim = new M3CustomControls.XmlComboBox();
            this.udFixingTieLength = new M3CustomControls.XmlNumericUpDown();
            this.cboFixingTieOut = new M3CustomControls.XmlComboBox();
            this.cboFixingTieIn = new M3CustomControls.XmlComboBox();
            this.imlCheckBox = new System.Windows.Forms.ImageList(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.tabProperties.SuspendLayout();
            this.tabPageDeposit.SuspendLayout();
            this.tabDepositType.SuspendLayout();
            this.tabPageSegmentation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udSegmentationPassagesStitchLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udSegmentationPartsNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udSegmentationRandomPercentage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udSegmentationRandomDepositDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udSegmentationRegularDepositDistance)).BeginInit();
            this.tabOther.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udPartDistance)).BeginInit();
            this.tabPageFixing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udFixingMaxStitchLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udFixingTieLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabProperties
            // 
            this.tabProperties.Controls.Add(this.tabPageDeposit);
            this.tabProperties.Controls.Add(this.tabPageFixing);
            resources.ApplyResources(this.tabProperties, "tabProperties");
            this.tabProperties.Name = "tabProperties";
            this.tabProperties.SelectedIndex = 0;
            // 
            // tabPageDeposit
            // 
            this.tabPageDeposit.Controls.Add(this.chkAvoidCtrlDist);
            this.tabPageDeposit.Controls.Add(this.btnInclination);
            this.tabPageDeposit.Controls.Add(this.lblDepositType);
            this.tabPageDeposit.Controls.Add(this.cboDepositType);
            this.tabPageDeposit.Controls.Add(this.btnAddSwapPaillette);
            this.tabPageDeposit.Controls.Add(this.paillettesGrid);
            this.tabPageDeposit.Controls.Add(this.chkOverlappedPaillettes);
            this.tabPageDeposit.Controls.Add(this.tabDepositType);
            resources.ApplyResources(this.tabPageDeposit, "tabPageDeposit");
            this.tabPageDeposit.Name = "tabPageDeposit";
            this.tabPageDeposit.UseVisualStyleBackColor = true;
            // 
            // chkAvoidCtrlDist
            // 
            resources.ApplyResources(this.chkAvoidCtrlDist, "chkAvoidCtrlDist");
            this.chkAvoidCtrlDist.DefaultChecked = false;
            this.chkAvoidCtrlDist.IsNullValue = false;
            this.chkAvoidCtrlDist.LinkedLabel = null;
            this.chkAvoidCtrlDist.MeasureLabel = null;
            this.chkAvoidCtrlDist.Name = "chkAvoidCtrlDist";
            this.chkAvoidCtrlDist.UseVisualStyleBackColor = true;
            // 
            // btnInclination
            // 
            resources.ApplyResources(this.btnInclination, "btnInclination");
            this.btnInclination.Image = global::M3PailletteForms.Properties.Resources.InsIncl;
            this.btnInclination.Name = "btnInclination";
            this.btnInclination.UseVisualStyleBackColor = true;
            this.btnInclination.Click += new System.EventHandler(this.btnInclination_Click);
            // 
            // lblDepositType
            // 
            resources.ApplyResources(this.lblDepositType, "lblDepositType");
            this.lblDepositType.Name = "lblDepositType";
            // 
            // cboDepositType
            // 
            resources.ApplyResources(this.cboDepositType, "cboDepositType");
            this.cboDepositType.DefaultIndex = -1;
            this.cboDepositType.DefaultValue = "";
            this.cboDepositType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDepositType.FormattingEnabled = true;
            this.cboDepositType.IsMandatory = false;
            this.cboDepositType.IsNullValue = false;
            this.cboDepositType.LinkedLabel = null;
            this.cboDepositType.MeasureLabel = null;
            this.cboDepositType.Name = "cboDepositType";
            this.cboDepositType.SelectedIndexChanged += new System.EventHandler(this.cboDepositType_SelectedIndexChanged);
            // 
            // btnAddSwapPaillette
            // 
            this.btnAddSwapPaillette.Image = global::M3PailletteForms.Properties.Resources.piu;
            resources.ApplyResources(this.btnAddSwapPaillette, "btnAddSwapPaillette");
            this.btnAddSwapPaillette.Name = "btnAddSwapPaillette";
            this.btnAddSwapPaillette.UseVisualStyleBackColor = true;
            this.btnAddSwapPaillette.Click += new System.EventHandler(this.btnAddSwapPaillette_Click);
            // 
            // paillettesGrid
            // 
            resources.ApplyResources(this.paillettesGrid, "paillettesGrid");
            pailletteGridStyle1.GridBorderStyle = System.Windows.Forms.BorderStyle.None;
            pailletteGridStyle1.GridColor = System.Drawing.SystemColors.ControlDark;
            pailletteGridStyle1.IsAdaptedToRowsNumber = false;
            pailletteGridStyle1.IsAddEnabled = false;
            pailletteGridStyle1.IsCancelEnabled = false;
            pailletteGridStyle1.IsColumnHeadersVisible = false;
            pailletteGridStyle1.IsDuplicateEnabled = false;
            pailletteGridStyle1.IsEditEnabled = false;
            pailletteGridStyle1.IsHighlightEnabled = false;
            pailletteGridStyle1.IsInsertEnabled = false;
            pailletteGridStyle1.IsReplaceEnabled = false;
            pailletteGridStyle1.IsSortEnabled = false;
            pailletteGridStyle1.IsSwapEnabled = false;
            pailletteGridStyle1.VisibleRowsNumber = 1;
            this.paillettesGrid.GridStyle = pailletteGridStyle1;
            this.paillettesGrid.ImageSize = new System.Drawing.Size(20, 20);
            this.paillettesGrid.Name = "paillettesGrid";
            this.paillettesGrid.PailletteExtension = "";
            this.paillettesGrid.PailletteFolderPath = "";
            integerData1.CurrentLanguage = "";
            integerData1.CurrentValue = int.MinValue;
            integerData1.DefaultValue = int.MinValue;
            integerData1.FieldName = "FixNumb";
            integerData1.Increment = 1;
            integerData1.IsEnabled = true;
            integerData1.IsMandatory = false;
            integerData1.IsNull = false;
            integerData1.IsUsed = true;
            integerData1.IsVisible = true;
            integerData1.MaxValue = int.MaxValue;
            integerData1.MinValue = int.MinValue;
            paillettesListData1.Count = integerData1;
            paillettesListData1.CurrentLanguage = "";
            integerData2.CurrentLanguage = "";
            integerData2.CurrentValue = int.MinValue;
            integerData2.DefaultValue = int.MinValue;
            integerData2.FieldName = "PaillColor";
            integerData2.Increment = 1;
            integerData2.IsEnabled = true;
            integerData2.IsMandatory = false;
            integerData2.IsNull = false;
            integerData2.IsUsed = true;
            integerData2.IsVisible = true;
            integerData2.MaxValue = int.MaxValue;
            integerData2.MinValue = int.MinValue;
            pailletteData1.ColorData = integerData2;
            doubleData1.CurrentLanguage = "";
            doubleData1.CurrentValue = double.MinValue;
            doubleData1.DecimalPlaces = 0;
            doubleData1.DefaultValue = double.MinValue;
            doubleData1.FieldName = "PaillSize";
            doubleData1.Increment = 1D;
            doubleData1.IsEnabled = true;
            doubleData1.IsMandatory = false;
            doubleData1.IsNull = false;
            doubleData1.IsUsed = true;
            doubleData1.IsVisible = true;
            doubleData1.MaxValue = double.MaxValue;
            doubleData1.MinValue = double.MinValue;
            pailletteData1.DimensionData = doubleData1;
            stringData1.ComboSeparator = "|";
            stringData1.CurrentIndex = -1;
            stringData1.CurrentLanguage = "";
            stringData1.CurrentValue = "";
            stringData1.DefaultIndex = -1;
            stringData1.DefaultValue = "";
            stringData1.FieldName = "PathFixing";
            stringData1.IsEnabled = true;
            stringData1.IsMandatory = false;
            stringData1.IsNull = false;
            stringData1.IsUsed = true;
            stringData1.IsVisible = true;
            stringData1.Items = null;
            stringData1.ItemsListWithSeparator = "";
            pailletteData1.FixingPathData = stringData1;
            booleanData1.CurrentLanguage = "";
            booleanData1.CurrentValue = false;
            booleanData1.DefaultValue = false;
            booleanData1.FieldName = "Eccentric";
            booleanData1.IsEnabled = true;
            booleanData1.IsMandatory = false;
            booleanData1.IsNull = false;
            booleanData1.IsUsed = true;
            booleanData1.IsVisible = true;
            pailletteData1.IsEccentricPaillettesData = booleanData1;
            doubleData2.CurrentLanguage = "";
            doubleData2.CurrentValue = double.MinValue;
            doubleData2.DecimalPlaces = 0;
            doubleData2.DefaultValue = double.MinValue;
            doubleData2.FieldName = "PaillOutdent";
            doubleData2.Increment = 1D;
            doubleData2.IsEnabled = true;
            doubleData2.IsMandatory = false;
            doubleData2.IsNull = false;
            doubleData2.IsUsed = true;
            doubleData2.IsVisible = true;
            doubleData2.MaxValue = double.MaxValue;
            doubleData2.MinValue = double.MinValue;
            pailletteData1.OutdentData = doubleData2;
            stringData2.ComboSeparator = "|";
            stringData2.CurrentIndex = -1;
            stringData2.CurrentLanguage = "";
            stringData2.CurrentValue = "";
            stringData2.DefaultIndex = -1;
            stringData2.DefaultValue = "";
            stringData2.FieldName = "PaillType";
            stringData2.IsEnabled = true;
            stringData2.IsMandatory = false;
            stringData2.IsNull = false;
            stringData2.IsUsed = true;
            stringData2.IsVisible = true;
            stringData2.Items = null;
            stringData2.ItemsListWithSeparator = "";
            pailletteData1.TypeData = stringData2;
            paillettesListData1.CurrentPailletteData = pailletteData1;
            paillettesListData1.CurrentPailletteIndex = -1;
            paillettesListData1.DataFile = xmlDataFile1;
            paillettesListData1.DefaultFile = xmlDataFile2;
            this.paillettesGrid.Paillettes = paillettesListData1;
            this.paillettesGrid.Resize += new System.EventHandler(this.paillettesGrid_Resize);
            // 
            // chkOverlappedPaillettes
            // 
            resources.ApplyResources(this.chkOverlappedPaillettes, "chkOverlappedPaillettes");
            this.chkOverlappedPaillettes.DefaultChecked = false;
            this.chkOverlappedPaillettes.IsNullValue = false;
            this.chkOverlappedPaillettes.LinkedLabel = null;
            this.chkOverlappedPaillettes.MeasureLabel = null;
            this.chkOverlappedPaillettes.Name = "chkOverlappedPaillettes";
            this.chkOverlappedPaillettes.UseVisualStyleBackColor = true;
            // 
            // tabDepositType
            // 
            resources.ApplyResources(this.tabDepositType, "tabDepositType");
            this.tabDepositType.Controls.Add(this.tabPageSegmentation);
            this.tabDepositType.Controls.Add(this.tabOther);
            this.tabDepositType.Name = "tabDepositType";
            this.tabDepositType.SelectedIndex = 0;
            this.tabDepositType.Resize += new System.EventHandler(this.tabDepositType_Resize);
            // 
            // tabPageSegmentation
            // 
            this.tabPageSegmentation.Controls.Add(this.lblMeasureUnit_SegmentationPassagesStitchLength);
            this.tabPageSegmentation.Controls.Add(this.lblSegmentationPassagesStitchLength);
            this.tabPageSegmentation.Controls.Add(this.udSegmentationPassagesStitchLength);
            this.tabPageSegmentation.Controls.Add(this.lblSegmentationPartsNumber);
            this.tabPageSegmentation.Controls.Add(this.udSegmentationPartsNumber);
            this.tabPageSegmentation.Controls.Add(this.lblMeasureUnit_SegmentationRandomPercentage);
            this.tabPageSegmentation.Controls.Add(this.lblSegmentationRandomPercentage);
            this.tabPageSegmentation.Controls.Add(this.udSegmentationRandomPercentage);
            this.tabPageSegmentation.Controls.Add(this.lblMeasureUnit_SegmentationRandomDepositDistance);
            this.tabPageSegmentation.Controls.Add(this.lblSegmentationRandomDepositDistance);
            this.tabPageSegmentation.Controls.Add(this.udSegmentationRandomDepositDistance);
            this.tabPageSegmentation.Controls.Add(this.lblMeasureUnit_SegmentationRegularDepositDistance);
            this.tabPageSegmentation.Controls.Add(this.lblSegmentationRegularDepositDistance);
            this.tabPageSegmentation.Controls.Add(this.udSegmentationRegularDepositDistance);
            this.tabPageSegmentation.Controls.Add(this.lblSegmentationType);
            this.tabPageSegmentation.Controls.Add(this.cboSegmentationType);
            resources.ApplyResources(this.tabPageSegmentation, "tabPageSegmentation");
            this.tabPageSegmentation.Name = "tabPageSegmentation";
            this.tabPageSegmentation.UseVisualStyleBackColor = true;
            // 
            // lblMeasureUnit_SegmentationPassagesStitchLength
            // 
            resources.ApplyResources(this.lblMeasureUnit_SegmentationPassagesStitchLength, "lblMeasureUnit_SegmentationPassagesStitchLength");
            this.lblMeasureUnit_SegmentationPassagesStitchLength.Name = "lblMeasureUnit_SegmentationPassagesStitchLength";
            // 
            // lblSegmentationPassagesStitchLength
            // 
            resources.ApplyResources(this.lblSegmentationPassagesStitchLength, "lblSegmentationPassagesStitchLength");
            this.lblSegmentationPassagesStitchLength.Name = "lblSegmentationPassagesStitchLength";
            // 
            // udSegmentationPassagesStitchLength
            // 
            resources.ApplyResources(this.udSegmentationPassagesStitchLength, "udSegmentationPassagesStitchLength");
            this.udSegmentationPassagesStitchLength.DefaultValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.udSegmentationPassagesStitchLength.ForeColor = System.Drawing.SystemColors.WindowText;
            this.udSegmentationPassagesStitchLength.IsMandatory = false;
            this.udSegmentationPassagesStitchLength.IsNullValue = false;
            this.udSegmentationPassagesStitchLength.LinkedLabel = null;
            this.udSegmentationPassagesStitchLength.MeasureLabel = null;
            this.udSegmentationPassagesStitchLength.Name = "udSegmentationPassagesStitchLength";
            this.udSegmentationPassagesStitchLength.OldValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // lblSegmentationPartsNumber
            // 
            resources.ApplyResources(this.lblSegmentationPartsNumber, "lblSegmentationPartsNumber");
            this.lblSegmentationPartsNumber.Name = "lblSegmentationPartsNumber";
            // 
            // udSegmentationPartsNumber
            // 
            resources.ApplyResources(this.udSegmentationPartsNumber, "udSegmentationPartsNumber");
            this.udSegmentationPartsNumber.DefaultValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.udSegmentationPartsNumber.ForeColor = System.Drawing.SystemColors.WindowText;
            this.udSegmentationPartsNumber.IsMandatory = false;
            this.udSegmentationPartsNumber.IsNullValue = false;
            this.udSegmentationPartsNumber.LinkedLabel = null;
            this.udSegmentationPartsNumber.MeasureLabel = null;
            this.udSegmentationPartsNumber.Name = "udSegmentationPartsNumber";
            this.udSegmentationPartsNumber.OldValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // lblMeasureUnit_SegmentationRandomPercentage
            // 
            resources.ApplyResources(this.lblMeasureUnit_SegmentationRandomPercentage, "lblMeasureUnit_SegmentationRandomPercentage");
            this.lblMeasureUnit_SegmentationRandomPercentage.Name = "lblMeasureUnit_SegmentationRandomPercentage";
            // 
            // lblSegmentationRandomPercentage
            // 
            resources.ApplyResources(this.lblSegmentationRandomPercentage, "lblSegmentationRandomPercentage");
            this.lblSegmentationRandomPercentage.Name = "lblSegmentationRandomPercentage";
            // 
            // udSegmentationRandomPercentage
            // 
            resources.ApplyResources(this.udSegmentationRandomPercentage, "udSegmentationRandomPercentage");
            this.udSegmentationRandomPercentage.DefaultValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.udSegmentationRandomPercentage.ForeColor = System.Drawing.SystemColors.WindowText;
            this.udSegmentationRandomPercentage.IsMandatory = false;
            this.udSegmentationRandomPercentage.IsNullValue = false;
            this.udSegmentationRandomPercentage.LinkedLabel = null;
            this.udSegmentationRandomPercentage.MeasureLabel = null;
            this.udSegmentationRandomPercentage.Name = "udSegmentationRandomPercentage";
            this.udSegmentationRandomPercentage.OldValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // lblMeasureUnit_SegmentationRandomDepositDistance
            // 
            resources.ApplyResources(this.lblMeasureUnit_SegmentationRandomDepositDistance, "lblMeasureUnit_SegmentationRandomDepositDistance");
            this.lblMeasureUnit_SegmentationRandomDepositDistance.Name = "lblMeasureUnit_SegmentationRandomDepositDistance";
            // 
            // lblSegmentationRandomDepositDistance
            // 
            resources.ApplyResources(this.lblSegmentationRandomDepositDistance, "lblSegmentationRandomDepositDistance");
            this.lblSegmentationRandomDepositDistance.Name = "lblSegmentationRandomDepositDistance";
            // 
            // udSegmentationRandomDepositDistance
            // 
            resources.ApplyResources(this.udSegmentationRandomDepositDistance, "udSegmentationRandomDepositDistance");
            this.udSegmentationRandomDepositDistance.DefaultValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.udSegmentationRandomDepositDistance.ForeColor = System.Drawing.SystemColors.WindowText;
            this.udSegmentationRandomDepositDistance.IsMandatory = false;
            this.udSegmentationRandomDepositDistance.IsNullValue = false;
            this.udSegmentationRandomDepositDistance.LinkedLabel = null;
            this.udSegmentationRandomDepositDistance.MeasureLabel = null;
            this.udSegmentationRandomDepositDistance.Name = "udSegmentationRandomDepositDistance";
            this.udSegmentationRandomDepositDistance.OldValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // lblMeasureUnit_SegmentationRegularDepositDistance
            // 
            resources.ApplyResources(this.lblMeasureUnit_SegmentationRegularDepositDistance, "lblMeasureUnit_SegmentationRegularDepositDistance");
            this.lblMeasureUnit_SegmentationRegularDepositDistance.Name = "lblMeasureUnit_SegmentationRegularDepositDistance";
            // 
            // lblSegmentationRegularDepositDistance
            // 
            resources.ApplyResources(this.lblSegmentationRegularDepositDistance, "lblSegmentationRegularDepositDistance");
            this.lblSegmentationRegularDepositDistance.Name = "lblSegmentationRegularDepositDistance";
            // 
            // udSegmentationRegularDepositDistance
            // 
            resources.ApplyResources(this.udSegmentationRegularDepositDistance, "udSegmentationRegularDepositDistance");
            this.udSegmentationRegularDepositDistance.DefaultValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.udSegmentationRegularDepositDistance.ForeColor = System.Drawing.SystemColors.WindowText;
            this.udSegmentationRegularDepositDistance.IsMandatory = false;
            this.udSegmentationRegularDepositDistance.IsNullValue = false;
            this.udSegmentationRegularDepositDistance.LinkedLabel = null;
            this.udSegmentationRegularDepositDistance.MeasureLabel = null;
            this.udSegmentationRegularDepositDistance.Name = "udSegmentationRegularDepositDistance";
            this.udSegmentationRegularDepositDistance.OldValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // lblSegmentationType
            // 
            resources.ApplyResources(this.lblSegmentationType, "lblSegmentationType");
            this.lblSegmentationType.Name = "lblSegmentationType";
            // 
            // cboSegmentationType
            // 
            resources.ApplyResources(this.cboSegmentationType, "cboSegmentationType");
            this.cboSegmentationType.DefaultIndex = -1;
            this.cboSegmentationType.DefaultValue = "";
            this.cboSegmentationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSegmentationType.FormattingEnabled = true;
            this.cboSegmentationType.IsMandatory = false;
            this.cboSegmentationType.IsNullValue = false;
            this.cboSegmentationType.LinkedLabel = null;
            this.cboSegmentationType.MeasureLabel = null;
            this.cboSegmentationType.Name = "cboSegmentationType";
            // 
            // tabOther
            // 
            this.tabOther.Controls.Add(this.lblMeasureUnit_PartDistance);
            this.tabOther.Controls.Add(this.lblPartDistance);
            this.tabOther.Controls.Add(this.udPartDistance);
            resources.ApplyResources(this.tabOther, "tabOther");
            this.tabOther.Name = "tabOther";
            this.tabOther.UseVisualStyleBackColor = true;
            // 
            // lblMeasureUnit_PartDistance
            // 
            resources.ApplyResources(this.lblMeasureUnit_PartDistance, "lblMeasureUnit_PartDistance");
            this.lblMeasureUnit_PartDistance.Name = "lblMeasureUnit_PartDistance";
            // 
            // lblPartDistance
            // 
            resources.ApplyResources(this.lblPartDistance, "lblPartDistance");
            this.lblPartDistance.Name = "lblPartDistance";
            // 
            // udPartDistance
            // 
            resources.ApplyResources(this.udPartDistance, "udPartDistance");
            this.udPartDistance.DefaultValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.udPartDistance.ForeColor = System.Drawing.SystemColors.WindowText;
            this.udPartDistance.IsMandatory = false;
            this.udPartDistance.IsNullValue = false;
            this.udPartDistance.LinkedLabel = null;
            this.udPartDistance.MeasureLabel = null;
            this.udPartDistance.Name = "udPartDistance";
            this.udPartDistance.OldValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // tabPageFixing
            // 
            this.tabPageFixing.Controls.Add(this.lblMeasureUnit_FixingMaxStitchLength);
            this.tabPageFixing.Controls.Add(this.lblFixingMaxStitchLength);
            this.tabPageFixing.Controls.Add(this.lblFixingEndEntityTrim);
            this.tabPageFixing.Controls.Add(this.lblMeasureUnit_FixingTieLength);
            this.tabPageFixing.Controls.Add(this.lblFixingTieLength);
            this.tabPageFixing.Controls.Add(this.lblFixingTieOut);
            this.tabPageFixing.Controls.Add(this.lblFixingTieIn);
            this.tabPageFixing.Controls.Add(this.udFixingMaxStitchLength);
            this.tabPageFixing.Controls.Add(this.cboFixingEndEntityTrim);
            this.tabPageFixing.Controls.Add(this.udFixingTieLength);
            this.tabPageFixing.Controls.Add(this.cboFixingTieOut);
            this.tabPageFixing.Controls.Add(this.cboFixingTieIn);
            resources.ApplyResources(this.tabPageFixing, "tabPageFixing");
            this.tabPageFixing.Name = "tabPageFixing";
            this.tabPageFixing.UseVisualStyleBackColor = true;
            // 
            // lblMeasureUnit_FixingMaxStitchLength
            // 
            resources.ApplyResources(this.lblMeasureUnit_FixingMaxStitchLength, "lblMeasureUnit_FixingMaxStitchLength");
            this.lblMeasureUnit_FixingMaxStitchLength.Name = "lblMeasureUnit_FixingMaxStitchLength";
            // 
            // lblFixingMaxStitchLength
            // 
            resources.ApplyResources(this.lblFixingMaxStitchLength, "lblFixingMaxStitchLength");
            this.lblFixingMaxStitchLength.Name = "lblFixingMaxStitchLength";
            // 
            // lblFixingEndEntityTrim
            // 
            resources.ApplyResources(this.lblFixingEndEntityTrim, "lblFixingEndEntityTrim");
            this.lblFixingEndEntityTrim.Name = "lblFixingEndEntityTrim";
            // 
            // lblMeasureUnit_FixingTieLength
            // 
            resources.ApplyResources(this.lblMeasureUnit_FixingTieLength, "lblMeasureUnit_FixingTieLength");
            this.lblMeasureUnit_FixingTieLength.Name = "lblMeasureUnit_FixingTieLength";
            // 
            // lblFixingTieLength
            // 
            resources.ApplyResources(this.lblFixingTieLength, "lblFixingTieLength");
            this.lblFixingTieLength.Name = "lblFixingTieLength";
            // 
            // lblFixingTieOut
            // 
            resources.ApplyResources(this.lblFixingTieOut, "lblFixingTieOut");
            this.lblFixingTieOut.Name = "lblFixingTieOut";
            // 
            // lblFixingTieIn
            // 
            resources.ApplyResources(this.lblFixingTieIn, "lblFixingTieIn");
            this.lblFixingTieIn.Name = "lblFixingTieIn";
            // 
            // udFixingMaxStitchLength
            // 
            resources.ApplyResources(this.udFixingMaxStitchLength, "udFixingMaxStitchLength");
            this.udFixingMaxStitchLength.DefaultValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.udFixingMaxStitchLength.ForeColor = System.Drawing.SystemColors.WindowText;
            this.udFixingMaxStitchLength.IsMandatory = false;
            this.udFixingMaxStitchLength.IsNullValue = false;
            this.udFixingMaxStitchLength.LinkedLabel = null;
            this.udFixingMaxStitchLength.MeasureLabel = null;
            this.udFixingMaxStitchLength.Name = "udFixingMaxStitchLength";
            this.udFixingMaxStitchLength.OldValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // cboFixingEndEntityTrim
            // 
            resources.ApplyResources(this.cboFixingEndEntityTrim, "cboFixingEndEntityTrim");
            this.cboFixingEndEntityTrim.DefaultIndex = -1;
            this.cboFixingEndEntityTrim.DefaultValue = "";
            this.cboFixingEndEntityTrim.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFixingEndEntityTrim.FormattingEnabled = true;
            this.cboFixingEndEntityTrim.IsMandatory = false;
            this.cboFixingEndEntityTrim.IsNullValue = false;
            this.cboFixingEndEntityTrim.LinkedLabel = null;
            this.cboFixingEndEntityTrim.MeasureLabel = null;
            this.cboFixingEndEntityTrim.Name = "cboFixingEndEntityTrim";
            // 
            // udFixingTieLength
            // 
            resources.ApplyResources(this.udFixingTieLength, "udFixingTieLength");
            this.udFixingTieLength.DefaultValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.udFixingTieLength.ForeColor = System.Drawing.SystemColors.WindowText;
            this.udFixingTieLength.IsMandatory = false;
            this.udFixingTieLength.IsNullValue = false;
            this.udFixingTieLength.LinkedLabel = null;
            this.udFixingTieLength.MeasureLabel = null;
            this.udFixingTieLength.Name = "udFixingTieLength";
            this.udFixingTieLength.OldValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // cboFixingTieOut
            // 
            resources.ApplyResources(this.cboFixingTieOut, "cboFixingTieOut");
            this.cboFixingTieOut.DefaultIndex = -1;
            this.cboFixingTieOut.DefaultValue = "";
            this.cboFixingTieOut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFixingTieOut.FormattingEnabled = true;
            this.cboFixingTieOut.IsMandatory = false;
            this.cboFixingTieOut.IsNullValue = false;
            this.cboFixingTieOut.LinkedLabel = null;
            this.cboFixingTieOut.MeasureLabel = null;
            this.cboFixingTieOut.Name = "cboFixingTieOut";
            // 
            // cboFixingTieIn
            // 
            resources.ApplyResources(this.cboFixingTieIn, "cboFixingTieIn");
            this.cboFixingTieIn.DefaultIndex = -1;
            this.cboFixingTieIn.DefaultValue = "";
            this.cboFixingTieIn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFixingTieIn.FormattingEnabled = true;
            this.cboFixingTieIn.IsMandatory = false;
            this.cboFixingTieIn.IsNullValue = false;
            this.cboFixingTieIn.LinkedLabel = null;
            this.cboFixingTieIn.MeasureLabel = null;
            this.cboFixingTieIn.Name = "cboFixingTieIn";
            // 
            // imlCheckBox
            // 
            this.imlCheckBox.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imlCheckBox, "imlCheckBox");
            this.imlCheckBox.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // PaillettePropertiesForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabProperties);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "PaillettePropertiesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PaillettePropertiesForm_FormClosing);
            this.Load += new System.EventHandler(this.PaillettePropertiesForm_Load);
            this.Shown += new System.EventHandler(this.PaillettePropertiesForm_Shown);
            this.Resize += new System.EventHandler(this.PaillettePropertiesForm_Resize);
            this.tabProperties.ResumeLayout(false);
            this.tabPageDeposit.ResumeLayout(false);
            this.tabPageDeposit.PerformLayout();
            this.tabDepositType.ResumeLayout(false);
            this.tabPageSegmentation.ResumeLayout(false);
            this.tabPageSegmentation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udSegmentationPassagesStitchLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udSegmentationPartsNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udSegmentationRandomPercentage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udSegmentationRandomDepositDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udSegmentationRegularDepositDistance)).EndInit();
            this.tabOther.ResumeLayout(false);
            this.tabOther.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udPartDistance)).EndInit();
            this.tabPageFixing.ResumeLayout(false);
            this.tabPageFixing.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udFixingMaxStitchLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udFixingTieLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabProperties;
        private System.Windows.Forms.TabPage tabPageDeposit;
        private System.Windows.Forms.TabControl tabDepositType;
        private System.Windows.Forms.TabPage tabPageSegmentation;
        private System.Windows.Forms.TabPage tabPageFixing;
        private System.Windows.Forms.Label lblFixingTieLength;
        private M3CustomControls.XmlNumericUpDown udFixingTieLength;
        private System.Windows.Forms.Label lblFixingTieOut;
        private M3CustomControls.XmlComboBox cboFixingTieOut;
        private System.Windows.Forms.Label lblFixingTieIn;
        private M3CustomControls.XmlComboBox cboFixingTieIn;
        private System.Windows.Forms.Label lblMeasureUnit_FixingMaxStitchLength;
        private System.Windows.Forms.Label lblFixingMaxStitchLength;
        private M3CustomControls.XmlNumericUpDown udFixingMaxStitchLength;
        private System.Windows.Forms.Label lblFixingEndEntityTrim;
        private M3CustomControls.XmlComboBox cboFixingEndEntityTrim;
        private System.Windows.Forms.Label lblMeasureUnit_FixingTieLength;
        private M3CustomControls.XmlCheckBox chkOverlappedPaillettes;
        private System.Windows.Forms.Label lblSegmentationType;
        private M3CustomControls.XmlComboBox cboSegmentationType;
        private System.Windows.Forms.Label lblMeasureUnit_SegmentationPassagesStitchLength;
        private System.Windows.Forms.Label lblSegmentationPassagesStitchLength;
        private M3CustomControls.XmlNumericUpDown udSegmentationPassagesStitchLength;
        private System.Windows.Forms.Label lblSegmentationPartsNumber;
        private M3CustomControls.XmlNumericUpDown udSegmentationPartsNumber;
        private System.Windows.Forms.Label lblMeasureUnit_SegmentationRandomPercentage;
        private System.Windows.Forms.Label lblSegmentationRandomPercentage;
        private M3CustomControls.XmlNumericUpDown udSegmentationRandomPercentage;
        private System.Windows.Forms.Label lblMeasureUnit_SegmentationRandomDepositDistance;
        private System.Windows.Forms.Label lblSegmentationRandomDepositDistance;
        private M3CustomControls.XmlNumericUpDown udSegmentationRandomDepositDistance;
        private System.Windows.Forms.Label lblMeasureUnit_SegmentationRegularDepositDistance;
        private System.Windows.Forms.Label lblSegmentationRegularDepositDistance;
        private M3CustomControls.XmlNumericUpDown udSegmentationRegularDepositDistance;
        private System.Windows.Forms.ImageList imlCheckBox;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private PailletteGrid paillettesGrid;
        private System.Windows.Forms.Button btnAddSwapPaillette;
        private System.Windows.Forms.Label lblDepositType;
        private M3CustomControls.XmlComboBox cboDepositType;
        private System.Windows.Forms.TabPage tabOther;
        private System.Windows.Forms.Label lblMeasureUnit_PartDistance;
        private System.Windows.Forms.Label lblPartDistance;
        private M3CustomControls.XmlNumericUpDown udPartDistance;
        private System.Windows.Forms.RadioButton btnInclination;
        private M3CustomControls.XmlCheckBox chkAvoidCtrlDist;
    }
}
