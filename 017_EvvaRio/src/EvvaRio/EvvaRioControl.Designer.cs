namespace EvvaRio
{
   using System.Resources;

   public partial class EvvaRioControl
   {
      /// <summary>
      /// The shared tooltip timer shows the hovered control's text after half a second.
      /// </summary>
      static EvvaRioControl()
      {
         m_ToolTipTimer.Interval = 500;
         m_ToolTipTimer.Tick += new System.EventHandler(TimerEventProc);
      }

      /// <summary>
      /// Builds the ribbon, reads its captions from the string table and prepares the states combo.
      /// </summary>
      public EvvaRioControl()
      {
         InitializeComponent();
         m_ResManager = new ResourceManager(typeof(EvvaRioControl));
         InitializeComboState();
         LocalizeControl();
      }

      /// <summary>
      /// Builds the ribbon: every control field created, named and placed; captions that the string
      /// table holds are set by LocalizeControl.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         // The ribbon controls are bound to the Command objects of this instance.
         ApplicationCommands commands = new ApplicationCommands();
         this.MyRibbon = new Elegant.Ui.Ribbon();
         this.m_recentDocumentsControl = new Elegant.Ui.RecentDocumentsControl();
         this.popupMenu7 = new Elegant.Ui.PopupMenu(this.components);
         this.contextMenuExtenderProvider1 = new Elegant.Ui.ContextMenuExtenderProvider(this.components);
         this.applicationMenu1 = new Elegant.Ui.ApplicationMenu(this.components);
         this.popupMenu1 = new Elegant.Ui.PopupMenu(this.components);
         this.popupMenu2 = new Elegant.Ui.PopupMenu(this.components);
         this.popupMenu3 = new Elegant.Ui.PopupMenu(this.components);
         this.popupMenu4 = new Elegant.Ui.PopupMenu(this.components);
         this.popupMenu5 = new Elegant.Ui.PopupMenu(this.components);
         this.popupMenu6 = new Elegant.Ui.PopupMenu(this.components);
         this.TabEdit = new Elegant.Ui.RibbonTabPage();
         this.TabDraw = new Elegant.Ui.RibbonTabPage();
         this.TabEmbroidery = new Elegant.Ui.RibbonTabPage();
         this.TabImpExp = new Elegant.Ui.RibbonTabPage();
         this.TabSettings = new Elegant.Ui.RibbonTabPage();
         this.TabView = new Elegant.Ui.RibbonTabPage();
         this.GrpEdit = new Elegant.Ui.RibbonGroup();
         this.GrpInsert = new Elegant.Ui.RibbonGroup();
         this.GrpEmbroidery = new Elegant.Ui.RibbonGroup();
         this.GrpDrawTools = new Elegant.Ui.RibbonGroup();
         this.GrpSelectors = new Elegant.Ui.RibbonGroup();
         this.GrpZoom = new Elegant.Ui.RibbonGroup();
         this.GrpShAlgebra = new Elegant.Ui.RibbonGroup();
         this.GrpShTools = new Elegant.Ui.RibbonGroup();
         this.GrpView = new Elegant.Ui.RibbonGroup();
         this.GrpEmbroideryView = new Elegant.Ui.RibbonGroup();
         this.GrpFunctions = new Elegant.Ui.RibbonGroup();
         this.GrpGenTools = new Elegant.Ui.RibbonGroup();
         this.GrpEmbrTools = new Elegant.Ui.RibbonGroup();
         this.GrpEmbroideryOp = new Elegant.Ui.RibbonGroup();
         this.GrpPunch = new Elegant.Ui.RibbonGroup();
         this.GrpEmbImport = new Elegant.Ui.RibbonGroup();
         this.GrpEmbroideryExport = new Elegant.Ui.RibbonGroup();
         this.GrpShapeExport = new Elegant.Ui.RibbonGroup();
         this.GrpApplications = new Elegant.Ui.RibbonGroup();
         this.GrpConfigurations = new Elegant.Ui.RibbonGroup();
         this.GrpPreferences = new Elegant.Ui.RibbonGroup();
         this.GrpTheme = new Elegant.Ui.RibbonGroup();
         this.GrpSystem = new Elegant.Ui.RibbonGroup();
         this.GrpWindows = new Elegant.Ui.RibbonGroup();
         this.GrpPanels = new Elegant.Ui.RibbonGroup();
         this.GrpHelp = new Elegant.Ui.RibbonGroup();
         this.BtnUndo = new Elegant.Ui.Button();
         this.BtnRedo = new Elegant.Ui.Button();
         this.separator1 = new Elegant.Ui.Separator();
         this.BtnCut = new Elegant.Ui.Button();
         this.BtnCopy = new Elegant.Ui.Button();
         this.BtnPaste = new Elegant.Ui.Button();
         this.checkBox1 = new Elegant.Ui.CheckBox();
         this.BtnSelectAll = new Elegant.Ui.Button();
         this.BtnInsertEmbroidery = new Elegant.Ui.Button();
         this.BtnInsertImage = new Elegant.Ui.Button();
         this.BtnInsertImageFromScanner = new Elegant.Ui.Button();
         this.BtnInsertMetafileWmf = new Elegant.Ui.Button();
         this.BtnInsertMetaFileEmf = new Elegant.Ui.Button();
         this.BtnInsertHpgl = new Elegant.Ui.Button();
         this.BtnInsertAutoDesk = new Elegant.Ui.Button();
         this.BtnInsertFrame = new Elegant.Ui.Button();
         this.BtnInsertMachineFrame = new Elegant.Ui.Button();
         this.BtnParamCopy = new Elegant.Ui.Button();
         this.separator8 = new Elegant.Ui.Separator();
         this.BtnParamPaste = new Elegant.Ui.Button();
         this.BtnDrawCurve = new Elegant.Ui.ToggleButton();
         this.BtmDrawEllipse = new Elegant.Ui.ToggleButton();
         this.BtnDrawRectangle = new Elegant.Ui.ToggleButton();
         this.BtnDrawPolygon = new Elegant.Ui.ToggleButton();
         this.BtnDrawOutline = new Elegant.Ui.ToggleButton();
         this.BtnDrawText = new Elegant.Ui.ToggleButton();
         this.BtnPaillDep = new Elegant.Ui.ToggleButton();
         this.BtnAutoText = new Elegant.Ui.Button();
         this.BtnLaserLettering = new Elegant.Ui.Button();
         this.BtnSelectorWorkTool = new Elegant.Ui.ToggleButton();
         this.BtnSelectorExtended = new Elegant.Ui.ToggleButton();
         this.BtnSelectorStitches = new Elegant.Ui.ToggleButton();
         this.Btn3D = new Elegant.Ui.ToggleButton();
         this.GrpZoomInOut = new Elegant.Ui.ButtonGroup();
         this.GrpZoomBoxAll = new Elegant.Ui.ButtonGroup();
         this.tButtonZoomValue2 = new Elegant.Ui.NumericUpDown();
         this.BtnZoomBoxIn = new Elegant.Ui.ToggleButton();
         this.BtnZoomBoxOut = new Elegant.Ui.ToggleButton();
         this.BtnZoomBox = new Elegant.Ui.ToggleButton();
         this.BtnZoomAll = new Elegant.Ui.ToggleButton();
         this.GrpShOp = new Elegant.Ui.ButtonGroup();
         this.ChkPreservShapes = new Elegant.Ui.CheckBox();
         this.ChkActivateShape = new Elegant.Ui.CheckBox();
         this.BtnDifferenceShapeTool = new Elegant.Ui.ToggleButton();
         this.BtnIntersectionShapeTool = new Elegant.Ui.ToggleButton();
         this.BtnContourShapeTool = new Elegant.Ui.ToggleButton();
         this.GrpShParDup = new Elegant.Ui.ButtonGroup();
         this.BtnContourExtShapeTool = new Elegant.Ui.Button();
         this.BtnSetActivateShape = new Elegant.Ui.ToggleButton();
         this.BtnShapeParallel = new Elegant.Ui.Button();
         this.BtnShapeDuplicate = new Elegant.Ui.Button();
         this.BtnViewImages = new Elegant.Ui.ToggleButton();
         this.BtnViewGrid = new Elegant.Ui.ToggleButton();
         this.BtnViewSnap = new Elegant.Ui.ToggleButton();
         this.BtnViewRulers = new Elegant.Ui.ToggleButton();
         this.BtnAutomaticPan = new Elegant.Ui.ToggleButton();
         this.BtnViewFrame = new Elegant.Ui.ToggleButton();
         this.BtnViewShapes = new Elegant.Ui.ToggleButton();
         this.BtnViewExtShapes = new Elegant.Ui.ToggleButton();
         this.BtnRedraw = new Elegant.Ui.Button();
         this.BtnShowAsReal = new Elegant.Ui.ToggleButton();
         this.BtnViewStitches = new Elegant.Ui.ToggleButton();
         this.BtnViewConnections = new Elegant.Ui.ToggleButton();
         this.BtnViewEmbroidery = new Elegant.Ui.ToggleButton();
         this.BtnViewFunction = new Elegant.Ui.ToggleButton();
         this.BtnViewPaillettes = new Elegant.Ui.ToggleButton();
         this.BtnFunctStop = new Elegant.Ui.Button();
         this.BtnFunctTrim = new Elegant.Ui.Button();
         this.BtnFunctFrameOut = new Elegant.Ui.Button();
         this.BtnFunctFrameOutCutBridge = new Elegant.Ui.Button();
         this.GrpOthersFunctions = new Elegant.Ui.DropDown();
         this.BtnFunctChenilleStart = new Elegant.Ui.Button();
         this.BtnFunctChenilleEnd = new Elegant.Ui.Button();
         this.BtnFunctSequinStart = new Elegant.Ui.Button();
         this.BtnFunctSequinEnd = new Elegant.Ui.Button();
         this.BtnFunctSequinDrop = new Elegant.Ui.Button();
         this.BtnFunctSequinDrop2 = new Elegant.Ui.Button();
         this.BtnFunctHighSpeed = new Elegant.Ui.Button();
         this.BtnFunctLowSpeed = new Elegant.Ui.Button();
         this.BtnGridOrigin = new Elegant.Ui.Button();
         this.BtnMeasure = new Elegant.Ui.Button();
         this.BtnDeactivate = new Elegant.Ui.Button();
         this.BtnEmbroideryReverse = new Elegant.Ui.Button();
         this.BtnEmbrActiveAll = new Elegant.Ui.Button();
         this.BtnEmbroideryFind = new Elegant.Ui.Button();
         this.BtnEmbProperties = new Elegant.Ui.Button();
         this.BtnEmbSaveParameters = new Elegant.Ui.Button();
         this.BtnParInternalArea = new Elegant.Ui.Button();
         this.BtnEmbReferencePoints = new Elegant.Ui.Button();
         this.BtnEmbCleanShortStitches = new Elegant.Ui.Button();
         this.BtnEmbStitchOutline = new Elegant.Ui.Button();
         this.dropDown3 = new Elegant.Ui.DropDown();
         this.dropDown9 = new Elegant.Ui.DropDown();
         this.dropDown8 = new Elegant.Ui.DropDown();
         this.button62 = new Elegant.Ui.Button();
         this.button63 = new Elegant.Ui.Button();
         this.button64 = new Elegant.Ui.Button();
         this.button56 = new Elegant.Ui.Button();
         this.button57 = new Elegant.Ui.Button();
         this.button58 = new Elegant.Ui.Button();
         this.button53 = new Elegant.Ui.Button();
         this.button54 = new Elegant.Ui.Button();
         this.button55 = new Elegant.Ui.Button();
         this.comboBox2 = new Elegant.Ui.ComboBox();
         this.BackgroundColorPicker = new Elegant.Ui.DropDownColorPicker();
         this.BtnImpFloppy = new Elegant.Ui.Button();
         this.BtnImpTapeReader = new Elegant.Ui.Button();
         this.BtnExportFile = new Elegant.Ui.Button();
         this.BtnExpFloppy = new Elegant.Ui.Button();
         this.BtnExpEmbMachine = new Elegant.Ui.Button();
         this.BtnExpTapePuncher = new Elegant.Ui.Button();
         this.BtnExpHappyLink = new Elegant.Ui.Button();
         this.BtnFileExpShapes = new Elegant.Ui.Button();
         this.BtnFileExpAllShapes = new Elegant.Ui.Button();
         this.BtnQuasaVia = new Elegant.Ui.Button();
         this.BtnFocus = new Elegant.Ui.Button();
         this.BtnFocusApp = new Elegant.Ui.Button();
         this.BtnControlPanel = new Elegant.Ui.Button();
         this.dropDown4 = new Elegant.Ui.DropDown();
         this.splitButton1 = new Elegant.Ui.DropDown();
         this.button48 = new Elegant.Ui.Button();
         this.button49 = new Elegant.Ui.Button();
         this.button50 = new Elegant.Ui.Button();
         this.separator6 = new Elegant.Ui.Separator();
         this.button51 = new Elegant.Ui.Button();
         this.button10 = new Elegant.Ui.Button();
         this.button11 = new Elegant.Ui.Button();
         this.button12 = new Elegant.Ui.Button();
         this.BtnPreferences = new Elegant.Ui.Button();
         this.separator7 = new Elegant.Ui.Separator();
         this.button47 = new Elegant.Ui.Button();
         this.comboBox1 = new Elegant.Ui.ComboBox();
         this.lblCurrentSystem = new Elegant.Ui.Label();
         this.btnSetSystem = new Elegant.Ui.Button();
         this.button65 = new Elegant.Ui.Button();
         this.button69 = new Elegant.Ui.Button();
         this.button68 = new Elegant.Ui.Button();
         this.button67 = new Elegant.Ui.Button();
         this.button66 = new Elegant.Ui.Button();
         this.BtnTreeView = new Elegant.Ui.ToggleButton();
         this.BtnStitchesView = new Elegant.Ui.ToggleButton();
         this.BtnAerialView = new Elegant.Ui.ToggleButton();
         this.BtnAppAbout = new Elegant.Ui.Button();
         this.BtnRegistration = new Elegant.Ui.Button();
         this.BtnReleaseNotes = new Elegant.Ui.Button();
         this.BtnHelp = new Elegant.Ui.Button();
         this.BtnRemoteSupport = new Elegant.Ui.Button();
         this.BtnFileNew = new Elegant.Ui.Button();
         this.BtnFileOpen = new Elegant.Ui.Button();
         this.BtnFileOpenArchive = new Elegant.Ui.Button();
         this.separator2 = new Elegant.Ui.Separator();
         this.BtnFileClose = new Elegant.Ui.Button();
         this.separator3 = new Elegant.Ui.Separator();
         this.BtnFileSave = new Elegant.Ui.Button();
         this.BtnFileSaveAs = new Elegant.Ui.Button();
         this.separator4 = new Elegant.Ui.Separator();
         this.BtnFilePrint = new Elegant.Ui.Button();
         this.separator5 = new Elegant.Ui.Separator();
         this.BtnOpenBackupFile = new Elegant.Ui.Button();
         this.tButtonPoly1 = new Elegant.Ui.ToggleButton();
         this.tButtonViewImg1 = new Elegant.Ui.ToggleButton();
         this.tButtonViewGrid1 = new Elegant.Ui.ToggleButton();
         this.tButtonViewShapes1 = new Elegant.Ui.ToggleButton();
         this.tButtonViewSnap1 = new Elegant.Ui.ToggleButton();
         this.tButtonEmbViewReal1 = new Elegant.Ui.ToggleButton();
         this.tButtonEmbViewStitches1 = new Elegant.Ui.ToggleButton();
         this.tButtonEmbViewConnections1 = new Elegant.Ui.ToggleButton();
         this.tButtonEmbViewEmbroidery1 = new Elegant.Ui.ToggleButton();
         this.tButtonEmbViewShapes1 = new Elegant.Ui.ToggleButton();
         this.tButtonEmbViewFunctions1 = new Elegant.Ui.ToggleButton();
         this.tButtonFunct1 = new Elegant.Ui.ToggleButton();
         this.numericUpDown1 = new Elegant.Ui.NumericUpDown();
         this.tcheckShDel1 = new Elegant.Ui.CheckBox();
         this.panel1 = new Elegant.Ui.Panel();
         this.panel2 = new Elegant.Ui.Panel();
         this.label1 = new Elegant.Ui.Label();
         this.label2 = new Elegant.Ui.Label();
         this.dropDown2 = new Elegant.Ui.DropDown();
         this.btnSwitchWin = new Elegant.Ui.Button();
         this.button91 = new Elegant.Ui.Button();
         this.button92 = new Elegant.Ui.Button();
         this.button93 = new Elegant.Ui.Button();
         this.button94 = new Elegant.Ui.Button();
         this.button95 = new Elegant.Ui.Button();
         this.button96 = new Elegant.Ui.Button();
         this.SuspendLayout();
         // 
         // MyRibbon
         // 
         this.MyRibbon.ApplicationButtonPopup = this.applicationMenu1;
         this.MyRibbon.Controls.Add(this.panel1);
         this.MyRibbon.Controls.Add(this.panel2);
         this.MyRibbon.Dock = System.Windows.Forms.DockStyle.Top;
         this.MyRibbon.Name = "MyRibbon";
         this.MyRibbon.TabPages.AddRange(new Elegant.Ui.RibbonTabPage[] {
            this.TabEdit,
            this.TabDraw,
            this.TabEmbroidery,
            this.TabImpExp,
            this.TabSettings,
            this.TabView});
         this.MyRibbon.QuickAccessToolbarControls.Add(this.tButtonPoly1);
         this.MyRibbon.QuickAccessToolbarControls.Add(this.tButtonViewImg1);
         this.MyRibbon.QuickAccessToolbarControls.Add(this.tButtonViewGrid1);
         this.MyRibbon.QuickAccessToolbarControls.Add(this.tButtonViewShapes1);
         this.MyRibbon.QuickAccessToolbarControls.Add(this.tButtonViewSnap1);
         this.MyRibbon.QuickAccessToolbarControls.Add(this.tButtonEmbViewReal1);
         this.MyRibbon.QuickAccessToolbarControls.Add(this.tButtonEmbViewStitches1);
         this.MyRibbon.QuickAccessToolbarControls.Add(this.tButtonEmbViewConnections1);
         this.MyRibbon.QuickAccessToolbarControls.Add(this.tButtonEmbViewEmbroidery1);
         this.MyRibbon.QuickAccessToolbarControls.Add(this.tButtonEmbViewShapes1);
         this.MyRibbon.QuickAccessToolbarControls.Add(this.tButtonEmbViewFunctions1);
         this.MyRibbon.QuickAccessToolbarControls.Add(this.tButtonFunct1);
         this.MyRibbon.QuickAccessToolbarControls.Add(this.numericUpDown1);
         this.MyRibbon.QuickAccessToolbarControls.Add(this.tcheckShDel1);
         this.MyRibbon.CurrentTabPageChanged += new System.EventHandler(this.RibbonControl_TabPageChanged);
         this.MyRibbon.MinimizedChanged += new System.EventHandler(this.RibbonControl_MinimizeChanged);
         this.MyRibbon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RibbonControl_MouseClick);
         // 
         // m_recentDocumentsControl
         // 
         this.m_recentDocumentsControl.Name = "m_recentDocumentsControl";
         // 
         // popupMenu7
         // 
         // 
         // contextMenuExtenderProvider1
         // 
         // 
         // applicationMenu1
         // 
         this.applicationMenu1.Items.AddRange(new System.Windows.Forms.Control[] {
            this.BtnFileNew,
            this.BtnFileOpen,
            this.BtnFileOpenArchive,
            this.separator2,
            this.BtnFileClose,
            this.separator3,
            this.BtnFileSave,
            this.BtnFileSaveAs,
            this.separator4,
            this.BtnFilePrint,
            this.separator5,
            this.BtnOpenBackupFile});
         this.applicationMenu1.RightPaneControl = this.m_recentDocumentsControl;
         // 
         // popupMenu1
         // 
         this.popupMenu1.Items.AddRange(new System.Windows.Forms.Control[] {
            this.BtnFunctChenilleStart,
            this.BtnFunctChenilleEnd,
            this.BtnFunctSequinStart,
            this.BtnFunctSequinEnd,
            this.BtnFunctSequinDrop,
            this.BtnFunctSequinDrop2,
            this.BtnFunctHighSpeed,
            this.BtnFunctLowSpeed});
         // 
         // popupMenu2
         // 
         this.popupMenu2.Items.AddRange(new System.Windows.Forms.Control[] {
            this.button10,
            this.button11,
            this.button12});
         // 
         // popupMenu3
         // 
         this.popupMenu3.Items.AddRange(new System.Windows.Forms.Control[] {
            this.button62,
            this.button63,
            this.button64});
         // 
         // popupMenu4
         // 
         this.popupMenu4.Items.AddRange(new System.Windows.Forms.Control[] {
            this.button48,
            this.button49,
            this.button50,
            this.separator6,
            this.button51});
         // 
         // popupMenu5
         // 
         this.popupMenu5.Items.AddRange(new System.Windows.Forms.Control[] {
            this.button53,
            this.button54,
            this.button55});
         // 
         // popupMenu6
         // 
         this.popupMenu6.Items.AddRange(new System.Windows.Forms.Control[] {
            this.button56,
            this.button57,
            this.button58});
         // 
         // TabEdit
         // 
         this.TabEdit.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.GrpEdit,
            this.GrpInsert,
            this.GrpEmbroidery});
         this.TabEdit.Name = "TabEdit";
         // 
         // TabDraw
         // 
         this.TabDraw.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.GrpDrawTools,
            this.GrpSelectors,
            this.GrpZoom,
            this.GrpShAlgebra,
            this.GrpShTools,
            this.GrpView,
            this.GrpEmbroideryView,
            this.GrpFunctions,
            this.GrpGenTools,
            this.GrpEmbrTools});
         this.TabDraw.Name = "TabDraw";
         // 
         // TabEmbroidery
         // 
         this.TabEmbroidery.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.GrpEmbroideryOp,
            this.GrpPunch});
         this.TabEmbroidery.Name = "TabEmbroidery";
         // 
         // TabImpExp
         // 
         this.TabImpExp.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.GrpEmbImport,
            this.GrpEmbroideryExport,
            this.GrpShapeExport,
            this.GrpApplications});
         this.TabImpExp.Name = "TabImpExp";
         // 
         // TabSettings
         // 
         this.TabSettings.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.GrpConfigurations,
            this.GrpPreferences,
            this.GrpTheme,
            this.GrpSystem});
         this.TabSettings.Name = "TabSettings";
         // 
         // TabView
         // 
         this.TabView.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.GrpWindows,
            this.GrpPanels,
            this.GrpHelp});
         this.TabView.Name = "TabView";
         // 
         // GrpEdit
         // 
         this.GrpEdit.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnUndo,
            this.BtnRedo,
            this.separator1,
            this.BtnCut,
            this.BtnCopy,
            this.BtnPaste,
            this.checkBox1,
            this.BtnSelectAll});
         this.GrpEdit.Name = "GrpEdit";
         // 
         // GrpInsert
         // 
         this.GrpInsert.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnInsertEmbroidery,
            this.BtnInsertImage,
            this.BtnInsertImageFromScanner,
            this.BtnInsertMetafileWmf,
            this.BtnInsertMetaFileEmf,
            this.BtnInsertHpgl,
            this.BtnInsertAutoDesk,
            this.BtnInsertFrame,
            this.BtnInsertMachineFrame});
         this.GrpInsert.Name = "GrpInsert";
         // 
         // GrpEmbroidery
         // 
         this.GrpEmbroidery.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnParamCopy,
            this.separator8,
            this.BtnParamPaste});
         this.GrpEmbroidery.Name = "GrpEmbroidery";
         // 
         // GrpDrawTools
         // 
         this.GrpDrawTools.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnDrawCurve,
            this.BtmDrawEllipse,
            this.BtnDrawRectangle,
            this.BtnDrawPolygon,
            this.BtnDrawOutline,
            this.BtnDrawText,
            this.BtnPaillDep,
            this.BtnAutoText,
            this.BtnLaserLettering});
         this.GrpDrawTools.Name = "GrpDrawTools";
         // 
         // GrpSelectors
         // 
         this.GrpSelectors.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnSelectorWorkTool,
            this.BtnSelectorExtended,
            this.BtnSelectorStitches,
            this.Btn3D});
         this.GrpSelectors.Name = "GrpSelectors";
         // 
         // GrpZoom
         // 
         this.GrpZoom.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.GrpZoomInOut,
            this.GrpZoomBoxAll,
            this.tButtonZoomValue2});
         this.GrpZoom.Name = "GrpZoom";
         this.GrpZoom.Text = "Zoom";
         // 
         // GrpShAlgebra
         // 
         this.GrpShAlgebra.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.GrpShOp,
            this.ChkPreservShapes,
            this.ChkActivateShape});
         this.GrpShAlgebra.Name = "GrpShAlgebra";
         // 
         // GrpShTools
         // 
         this.GrpShTools.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.GrpShParDup,
            this.BtnContourExtShapeTool,
            this.BtnSetActivateShape});
         this.GrpShTools.Name = "GrpShTools";
         // 
         // GrpView
         // 
         this.GrpView.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnViewImages,
            this.BtnViewGrid,
            this.BtnViewSnap,
            this.BtnViewRulers,
            this.BtnAutomaticPan,
            this.BtnViewFrame,
            this.BtnViewShapes,
            this.BtnViewExtShapes,
            this.BtnRedraw});
         this.GrpView.Name = "GrpView";
         // 
         // GrpEmbroideryView
         // 
         this.GrpEmbroideryView.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnShowAsReal,
            this.BtnViewStitches,
            this.BtnViewConnections,
            this.BtnViewEmbroidery,
            this.BtnViewFunction,
            this.BtnViewPaillettes});
         this.GrpEmbroideryView.Name = "GrpEmbroideryView";
         this.GrpEmbroideryView.Text = "Embroidery View";
         // 
         // GrpFunctions
         // 
         this.GrpFunctions.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnFunctStop,
            this.BtnFunctTrim,
            this.BtnFunctFrameOut,
            this.BtnFunctFrameOutCutBridge,
            this.GrpOthersFunctions});
         this.GrpFunctions.Name = "GrpFunctions";
         // 
         // GrpGenTools
         // 
         this.GrpGenTools.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnGridOrigin,
            this.BtnMeasure});
         this.GrpGenTools.Name = "GrpGenTools";
         // 
         // GrpEmbrTools
         // 
         this.GrpEmbrTools.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnDeactivate,
            this.BtnEmbroideryReverse,
            this.BtnEmbrActiveAll,
            this.BtnEmbroideryFind});
         this.GrpEmbrTools.Name = "GrpEmbrTools";
         // 
         // GrpEmbroideryOp
         // 
         this.GrpEmbroideryOp.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnEmbProperties,
            this.BtnEmbSaveParameters,
            this.BtnParInternalArea,
            this.BtnEmbReferencePoints,
            this.BtnEmbCleanShortStitches,
            this.BtnEmbStitchOutline,
            this.dropDown3,
            this.dropDown9,
            this.dropDown8});
         this.GrpEmbroideryOp.Name = "GrpEmbroideryOp";
         this.GrpEmbroideryOp.Text = "Embroidery";
         // 
         // GrpPunch
         // 
         this.GrpPunch.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.comboBox2,
            this.BackgroundColorPicker});
         this.GrpPunch.Name = "GrpPunch";
         this.GrpPunch.Text = "Punch";
         // 
         // GrpEmbImport
         // 
         this.GrpEmbImport.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnImpFloppy,
            this.BtnImpTapeReader});
         this.GrpEmbImport.Name = "GrpEmbImport";
         // 
         // GrpEmbroideryExport
         // 
         this.GrpEmbroideryExport.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnExportFile,
            this.BtnExpFloppy,
            this.BtnExpEmbMachine,
            this.BtnExpTapePuncher,
            this.BtnExpHappyLink});
         this.GrpEmbroideryExport.Name = "GrpEmbroideryExport";
         // 
         // GrpShapeExport
         // 
         this.GrpShapeExport.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnFileExpShapes,
            this.BtnFileExpAllShapes});
         this.GrpShapeExport.Name = "GrpShapeExport";
         // 
         // GrpApplications
         // 
         this.GrpApplications.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnQuasaVia,
            this.BtnFocus,
            this.BtnFocusApp});
         this.GrpApplications.Name = "GrpApplications";
         // 
         // GrpConfigurations
         // 
         this.GrpConfigurations.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnControlPanel,
            this.dropDown4,
            this.splitButton1});
         this.GrpConfigurations.Name = "GrpConfigurations";
         this.GrpConfigurations.Text = "Configurations";
         // 
         // GrpPreferences
         // 
         this.GrpPreferences.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnPreferences,
            this.separator7,
            this.button47});
         this.GrpPreferences.Name = "GrpPreferences";
         this.GrpPreferences.Text = "Preferences";
         // 
         // GrpTheme
         // 
         this.GrpTheme.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.comboBox1});
         this.GrpTheme.Name = "GrpTheme";
         this.GrpTheme.Text = "Theme";
         // 
         // GrpSystem
         // 
         this.GrpSystem.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lblCurrentSystem,
            this.btnSetSystem});
         this.GrpSystem.Name = "GrpSystem";
         this.GrpSystem.Visible = false;
         // 
         // GrpWindows
         // 
         this.GrpWindows.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.button65,
            this.button69,
            this.button68,
            this.button67,
            this.button66});
         this.GrpWindows.Name = "GrpWindows";
         this.GrpWindows.Text = "Windows";
         // 
         // GrpPanels
         // 
         this.GrpPanels.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnTreeView,
            this.BtnStitchesView,
            this.BtnAerialView});
         this.GrpPanels.Name = "GrpPanels";
         this.GrpPanels.Text = "Panels";
         // 
         // GrpHelp
         // 
         this.GrpHelp.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnAppAbout,
            this.BtnRegistration,
            this.BtnReleaseNotes,
            this.BtnHelp,
            this.BtnRemoteSupport});
         this.GrpHelp.Name = "GrpHelp";
         // 
         // BtnUndo
         // 
         this.BtnUndo.Command = commands.EDIT_UNDO;
         this.BtnUndo.Name = "BtnUndo";
         this.BtnUndo.Tag = "ID_EDIT_UNDO";
         this.BtnUndo.Text = "Undo";
         this.BtnUndo.MouseEnter += new System.EventHandler(this.button77_MouseEnter);
         this.BtnUndo.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnRedo
         // 
         this.BtnRedo.Command = commands.EDIT_REDO;
         this.BtnRedo.Name = "BtnRedo";
         this.BtnRedo.Tag = "ID_EDIT_REDO";
         this.BtnRedo.Text = "Redo";
         this.BtnRedo.MouseEnter += new System.EventHandler(this.button72_MouseEnter);
         this.BtnRedo.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // separator1
         // 
         this.separator1.Name = "separator1";
         // 
         // BtnCut
         // 
         this.BtnCut.Command = commands.EDIT_CUT;
         this.BtnCut.Name = "BtnCut";
         this.BtnCut.Tag = "ID_EDIT_CUT";
         this.BtnCut.MouseEnter += new System.EventHandler(this.button80_MouseEnter);
         this.BtnCut.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnCopy
         // 
         this.BtnCopy.Command = commands.EDIT_COPY;
         this.BtnCopy.Name = "BtnCopy";
         this.BtnCopy.Tag = "ID_EDIT_COPY";
         this.BtnCopy.MouseEnter += new System.EventHandler(this.button71_MouseEnter);
         this.BtnCopy.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnPaste
         // 
         this.BtnPaste.Command = commands.EDIT_PASTE;
         this.BtnPaste.Name = "BtnPaste";
         this.BtnPaste.Tag = "ID_EDIT_PASTE";
         this.BtnPaste.MouseEnter += new System.EventHandler(this.button70_MouseEnter);
         this.BtnPaste.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // checkBox1
         // 
         this.checkBox1.Command = commands.PASTE_WITH_OFFSET;
         this.checkBox1.Name = "checkBox1";
         this.checkBox1.Tag = "ID_PASTE_WITH_OFFSET";
         // 
         // BtnSelectAll
         // 
         this.BtnSelectAll.Command = commands.EDIT_SELECTALL;
         this.BtnSelectAll.Name = "BtnSelectAll";
         this.BtnSelectAll.Tag = "ID_EDIT_SELECTALL";
         this.BtnSelectAll.MouseEnter += new System.EventHandler(this.button88_MouseEnter);
         this.BtnSelectAll.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnInsertEmbroidery
         // 
         this.BtnInsertEmbroidery.Command = commands.EDIT_INSERT_EMBROIDERY;
         this.BtnInsertEmbroidery.Name = "BtnInsertEmbroidery";
         this.BtnInsertEmbroidery.Tag = "ID_EDIT_INSERT_EMBROIDERY";
         // 
         // BtnInsertImage
         // 
         this.BtnInsertImage.Command = commands.EDIT_INSERT_IMAGE;
         this.BtnInsertImage.Name = "BtnInsertImage";
         this.BtnInsertImage.Tag = "ID_EDIT_INSERT_IMAGE";
         this.BtnInsertImage.MouseEnter += new System.EventHandler(this.button86_MouseEnter);
         this.BtnInsertImage.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnInsertImageFromScanner
         // 
         this.BtnInsertImageFromScanner.Command = commands.EDIT_INSERT_IMAGEFROMSCANNER;
         this.BtnInsertImageFromScanner.Name = "BtnInsertImageFromScanner";
         this.BtnInsertImageFromScanner.Tag = "ID_EDIT_INSERT_IMAGEFROMSCANNER";
         this.BtnInsertImageFromScanner.Text = "Image from Scanner";
         // 
         // BtnInsertMetafileWmf
         // 
         this.BtnInsertMetafileWmf.Command = commands.EDIT_INSERT_METAFILE_WMF;
         this.BtnInsertMetafileWmf.Name = "BtnInsertMetafileWmf";
         this.BtnInsertMetafileWmf.Tag = "ID_EDIT_INSERT_METAFILE_WMF";
         this.BtnInsertMetafileWmf.Text = "Metafile WMF";
         // 
         // BtnInsertMetaFileEmf
         // 
         this.BtnInsertMetaFileEmf.Command = commands.EDIT_INSERT_METAFILE_EMF;
         this.BtnInsertMetaFileEmf.Name = "BtnInsertMetaFileEmf";
         this.BtnInsertMetaFileEmf.Tag = "ID_EDIT_INSERT_METAFILE_EMF";
         this.BtnInsertMetaFileEmf.Text = "Metafile EMF";
         // 
         // BtnInsertHpgl
         // 
         this.BtnInsertHpgl.Command = commands.EDIT_INSERT_HPGL;
         this.BtnInsertHpgl.Name = "BtnInsertHpgl";
         this.BtnInsertHpgl.Tag = "ID_EDIT_INSERT_HPGL";
         this.BtnInsertHpgl.Text = "HPGL";
         this.BtnInsertHpgl.MouseEnter += new System.EventHandler(this.button83_MouseEnter);
         this.BtnInsertHpgl.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnInsertAutoDesk
         // 
         this.BtnInsertAutoDesk.Command = commands.EDIT_INSERT_AUTODESK;
         this.BtnInsertAutoDesk.Name = "BtnInsertAutoDesk";
         this.BtnInsertAutoDesk.Tag = "ID_EDIT_INSERT_AUTODESK";
         this.BtnInsertAutoDesk.Text = "AutoCAD DXF";
         // 
         // BtnInsertFrame
         // 
         this.BtnInsertFrame.Command = commands.EDIT_INSERT_FRAME;
         this.BtnInsertFrame.Name = "BtnInsertFrame";
         this.BtnInsertFrame.Tag = "ID_EDIT_INSERT_FRAME";
         // 
         // BtnInsertMachineFrame
         // 
         this.BtnInsertMachineFrame.Command = commands.EDIT_INSERT_MACHINEFRAMES;
         this.BtnInsertMachineFrame.Name = "BtnInsertMachineFrame";
         this.BtnInsertMachineFrame.Tag = "ID_EDIT_INSERT_MACHINEFRAMES";
         // 
         // BtnParamCopy
         // 
         this.BtnParamCopy.Command = commands.EDIT_PARAM_COPY;
         this.BtnParamCopy.Name = "BtnParamCopy";
         this.BtnParamCopy.Tag = "ID_EDIT_PARAM_COPY";
         this.BtnParamCopy.MouseEnter += new System.EventHandler(this.button78_MouseEnter);
         this.BtnParamCopy.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // separator8
         // 
         this.separator8.Name = "separator8";
         // 
         // BtnParamPaste
         // 
         this.BtnParamPaste.Command = commands.EDIT_PARAM_PASTE;
         this.BtnParamPaste.Name = "BtnParamPaste";
         this.BtnParamPaste.Tag = "ID_EDIT_PARAM_PASTE";
         this.BtnParamPaste.MouseEnter += new System.EventHandler(this.button79_MouseEnter);
         this.BtnParamPaste.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnDrawCurve
         // 
         this.BtnDrawCurve.Command = commands.DRAW_CURVE;
         this.BtnDrawCurve.Name = "BtnDrawCurve";
         this.BtnDrawCurve.Tag = "ID_DRAW_CURVE";
         this.BtnDrawCurve.Text = "Polyline";
         this.BtnDrawCurve.MouseEnter += new System.EventHandler(this.BtnPolyline2_MouseEnter);
         this.BtnDrawCurve.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtmDrawEllipse
         // 
         this.BtmDrawEllipse.Command = commands.DRAW_ELLIPSE;
         this.BtmDrawEllipse.Name = "BtmDrawEllipse";
         this.BtmDrawEllipse.Tag = "ID_DRAW_ELLIPSE";
         this.BtmDrawEllipse.Text = "Ellipse";
         this.BtmDrawEllipse.MouseEnter += new System.EventHandler(this.BtnCircle2_MouseEnter);
         this.BtmDrawEllipse.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnDrawRectangle
         // 
         this.BtnDrawRectangle.Command = commands.DRAW_RECTANGLE;
         this.BtnDrawRectangle.Name = "BtnDrawRectangle";
         this.BtnDrawRectangle.Tag = "ID_DRAW_RECTANGLE";
         this.BtnDrawRectangle.Text = "Rectangle";
         this.BtnDrawRectangle.MouseEnter += new System.EventHandler(this.BtnRect2_MouseEnter);
         this.BtnDrawRectangle.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnDrawPolygon
         // 
         this.BtnDrawPolygon.Command = commands.DRAW_POLYGON;
         this.BtnDrawPolygon.Name = "BtnDrawPolygon";
         this.BtnDrawPolygon.Tag = "ID_DRAW_POLYGON";
         this.BtnDrawPolygon.Text = "Polygon";
         this.BtnDrawPolygon.MouseEnter += new System.EventHandler(this.BtnPolygon2_MouseEnter);
         this.BtnDrawPolygon.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnDrawOutline
         // 
         this.BtnDrawOutline.Command = commands.DRAW_OUTLINE;
         this.BtnDrawOutline.Name = "BtnDrawOutline";
         this.BtnDrawOutline.Tag = "ID_DRAW_OUTLINE";
         this.BtnDrawOutline.Text = "Outline";
         this.BtnDrawOutline.MouseEnter += new System.EventHandler(this.BtnOutline2_MouseEnter);
         this.BtnDrawOutline.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnDrawText
         // 
         this.BtnDrawText.Command = commands.DRAW_TEXT;
         this.BtnDrawText.Name = "BtnDrawText";
         this.BtnDrawText.Tag = "ID_DRAW_TEXT";
         this.BtnDrawText.Text = "Text";
         this.BtnDrawText.MouseEnter += new System.EventHandler(this.BtnText2_MouseEnter);
         this.BtnDrawText.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnPaillDep
         // 
         this.BtnPaillDep.Command = commands.EMBROIDERY_SEQUIN;
         this.BtnPaillDep.Name = "BtnPaillDep";
         this.BtnPaillDep.Tag = "ID_EMBROIDERY_SEQUIN";
         this.BtnPaillDep.Text = "Sequins";
         // 
         // BtnAutoText
         // 
         this.BtnAutoText.Command = commands.EMBROIDERY_AUTOTEXT;
         this.BtnAutoText.Name = "BtnAutoText";
         this.BtnAutoText.Tag = "ID_EMBROIDERY_AUTOTEXT";
         this.BtnAutoText.Text = "Auto Text";
         // 
         // BtnLaserLettering
         // 
         this.BtnLaserLettering.Command = commands.EMBROIDERY_LASERLETTERING;
         this.BtnLaserLettering.Name = "BtnLaserLettering";
         this.BtnLaserLettering.Tag = "ID_EMBROIDERY_LASERLETTERING";
         this.BtnLaserLettering.Text = "Laser Lettering";
         // 
         // BtnSelectorWorkTool
         // 
         this.BtnSelectorWorkTool.Command = commands.SELECTORWORKTOOL;
         this.BtnSelectorWorkTool.Name = "BtnSelectorWorkTool";
         this.BtnSelectorWorkTool.Tag = "IDC_SELECTORWORKTOOL";
         this.BtnSelectorWorkTool.MouseEnter += new System.EventHandler(this.toggleButton7_MouseEnter);
         this.BtnSelectorWorkTool.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnSelectorExtended
         // 
         this.BtnSelectorExtended.Command = commands.SELECTOR_EXTENDED;
         this.BtnSelectorExtended.Name = "BtnSelectorExtended";
         this.BtnSelectorExtended.Tag = "ID_SELECTOR_EXTENDED";
         this.BtnSelectorExtended.MouseEnter += new System.EventHandler(this.toggleButton4_MouseEnter);
         this.BtnSelectorExtended.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnSelectorStitches
         // 
         this.BtnSelectorStitches.Command = commands.SELECTOR_STITCHES;
         this.BtnSelectorStitches.Name = "BtnSelectorStitches";
         this.BtnSelectorStitches.Tag = "ID_SELECTOR_STITCHES";
         this.BtnSelectorStitches.MouseEnter += new System.EventHandler(this.toggleButton1_MouseEnter);
         this.BtnSelectorStitches.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // Btn3D
         // 
         this.Btn3D.Command = commands.SELECTOR_3D;
         this.Btn3D.Name = "Btn3D";
         this.Btn3D.Tag = "ID_SELECTOR_3D";
         this.Btn3D.Text = "3D";
         this.Btn3D.MouseEnter += new System.EventHandler(this.toggleButton13_MouseEnter);
         this.Btn3D.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // GrpZoomInOut
         // 
         this.GrpZoomInOut.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnZoomBoxIn,
            this.BtnZoomBoxOut});
         this.GrpZoomInOut.Name = "GrpZoomInOut";
         // 
         // GrpZoomBoxAll
         // 
         this.GrpZoomBoxAll.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnZoomBox,
            this.BtnZoomAll});
         this.GrpZoomBoxAll.Name = "GrpZoomBoxAll";
         // 
         // tButtonZoomValue2
         // 
         this.tButtonZoomValue2.Name = "tButtonZoomValue2";
         this.tButtonZoomValue2.Tag = "IDC_REALSPIN_VIEW_SCALE";
         this.tButtonZoomValue2.Maximum = new decimal(1000);
         this.tButtonZoomValue2.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
         this.tButtonZoomValue2.Increment = new decimal(new int[] { 25, 0, 0, 131072 });
         this.tButtonZoomValue2.Value = new decimal(1);
         // 
         // BtnZoomBoxIn
         // 
         this.BtnZoomBoxIn.Command = commands.VIEW_ZOOMBOXIN;
         this.BtnZoomBoxIn.Name = "BtnZoomBoxIn";
         this.BtnZoomBoxIn.Tag = "ID_VIEW_ZOOMBOXIN";
         this.BtnZoomBoxIn.Text = "Zoom In";
         this.BtnZoomBoxIn.MouseEnter += new System.EventHandler(this.tButtonZoomIn2_MouseEnter);
         this.BtnZoomBoxIn.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnZoomBoxOut
         // 
         this.BtnZoomBoxOut.Command = commands.VIEW_ZOOMBOXOUT;
         this.BtnZoomBoxOut.Name = "BtnZoomBoxOut";
         this.BtnZoomBoxOut.Tag = "ID_VIEW_ZOOMBOXOUT";
         this.BtnZoomBoxOut.Text = "Zoom Out";
         this.BtnZoomBoxOut.MouseEnter += new System.EventHandler(this.tButtonZoomOut2_MouseEnter);
         this.BtnZoomBoxOut.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnZoomBox
         // 
         this.BtnZoomBox.Command = commands.VIEW_ZOOMBOX;
         this.BtnZoomBox.Name = "BtnZoomBox";
         this.BtnZoomBox.Tag = "ID_VIEW_ZOOMBOX";
         this.BtnZoomBox.Text = "Zoom Box";
         this.BtnZoomBox.MouseEnter += new System.EventHandler(this.tButtonZoomBox2_MouseEnter);
         this.BtnZoomBox.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnZoomAll
         // 
         this.BtnZoomAll.Command = commands.VIEW_SHOWALL;
         this.BtnZoomAll.Name = "BtnZoomAll";
         this.BtnZoomAll.Tag = "ID_VIEW_SHOWALL";
         this.BtnZoomAll.Text = "Zoom All";
         this.BtnZoomAll.MouseEnter += new System.EventHandler(this.tButtonZoomAll2_MouseEnter);
         this.BtnZoomAll.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // GrpShOp
         // 
         this.GrpShOp.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnDifferenceShapeTool,
            this.BtnIntersectionShapeTool,
            this.BtnContourShapeTool});
         this.GrpShOp.Name = "GrpShOp";
         // 
         // ChkPreservShapes
         // 
         this.ChkPreservShapes.Name = "ChkPreservShapes";
         // 
         // ChkActivateShape
         // 
         this.ChkActivateShape.Name = "ChkActivateShape";
         // 
         // BtnDifferenceShapeTool
         // 
         this.BtnDifferenceShapeTool.Command = commands.DIFFERENCESHAPETOOL;
         this.BtnDifferenceShapeTool.Name = "BtnDifferenceShapeTool";
         this.BtnDifferenceShapeTool.Tag = "IDC_DIFFERENCESHAPETOOL";
         this.BtnDifferenceShapeTool.MouseEnter += new System.EventHandler(this.tButtonShDiff2_MouseEnter);
         this.BtnDifferenceShapeTool.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnIntersectionShapeTool
         // 
         this.BtnIntersectionShapeTool.Command = commands.INTERSECTIONSHAPETOOL;
         this.BtnIntersectionShapeTool.Name = "BtnIntersectionShapeTool";
         this.BtnIntersectionShapeTool.Tag = "IDC_INTERSECTIONSHAPETOOL";
         this.BtnIntersectionShapeTool.MouseEnter += new System.EventHandler(this.tButtonShInt2_MouseEnter);
         this.BtnIntersectionShapeTool.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnContourShapeTool
         // 
         this.BtnContourShapeTool.Command = commands.CONTOURSHAPETOOL;
         this.BtnContourShapeTool.Name = "BtnContourShapeTool";
         this.BtnContourShapeTool.Tag = "IDC_CONTOURSHAPETOOL";
         this.BtnContourShapeTool.MouseEnter += new System.EventHandler(this.tButtonShSum2_MouseEnter);
         this.BtnContourShapeTool.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // GrpShParDup
         // 
         this.GrpShParDup.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.BtnShapeParallel,
            this.BtnShapeDuplicate});
         this.GrpShParDup.Name = "GrpShParDup";
         // 
         // BtnContourExtShapeTool
         // 
         this.BtnContourExtShapeTool.Command = commands.CONTOUREXTSHAPETOOL;
         this.BtnContourExtShapeTool.Name = "BtnContourExtShapeTool";
         this.BtnContourExtShapeTool.Tag = "IDC_CONTOUREXTSHAPETOOL";
         // 
         // BtnSetActivateShape
         // 
         this.BtnSetActivateShape.Command = commands.SET_ACTIVE_SHAPE;
         this.BtnSetActivateShape.Name = "BtnSetActivateShape";
         this.BtnSetActivateShape.Tag = "IDC_SET_ACTIVE_SHAPE";
         this.BtnSetActivateShape.MouseEnter += new System.EventHandler(this.tButtonShActivate2_MouseEnter);
         this.BtnSetActivateShape.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnShapeParallel
         // 
         this.BtnShapeParallel.Command = commands.SHAPE_PARALLEL;
         this.BtnShapeParallel.Name = "BtnShapeParallel";
         this.BtnShapeParallel.Tag = "IDC_SHAPE_PARALLEL";
         this.BtnShapeParallel.MouseEnter += new System.EventHandler(this.button23_MouseEnter);
         this.BtnShapeParallel.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnShapeDuplicate
         // 
         this.BtnShapeDuplicate.Command = commands.SHAPE_DUPLICATE;
         this.BtnShapeDuplicate.Name = "BtnShapeDuplicate";
         this.BtnShapeDuplicate.Tag = "IDC_SHAPE_DUPLICATE";
         this.BtnShapeDuplicate.MouseEnter += new System.EventHandler(this.button24_MouseEnter);
         this.BtnShapeDuplicate.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnViewImages
         // 
         this.BtnViewImages.Command = commands.VIEW_IMAGES;
         this.BtnViewImages.Name = "BtnViewImages";
         this.BtnViewImages.Tag = "ID_VIEW_IMAGES";
         this.BtnViewImages.Text = "Images";
         this.BtnViewImages.MouseEnter += new System.EventHandler(this.tButtonViewImg2_MouseEnter);
         this.BtnViewImages.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnViewGrid
         // 
         this.BtnViewGrid.Command = commands.VIEW_GRID;
         this.BtnViewGrid.Name = "BtnViewGrid";
         this.BtnViewGrid.Tag = "ID_VIEW_GRID";
         this.BtnViewGrid.Text = "Grid";
         this.BtnViewGrid.MouseEnter += new System.EventHandler(this.tButtonViewGrig2_MouseEnter);
         this.BtnViewGrid.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnViewSnap
         // 
         this.BtnViewSnap.Command = commands.VIEW_SNAP;
         this.BtnViewSnap.Name = "BtnViewSnap";
         this.BtnViewSnap.Tag = "ID_VIEW_SNAP";
         this.BtnViewSnap.Text = "Snap";
         this.BtnViewSnap.MouseEnter += new System.EventHandler(this.tButtonViewSnap2_MouseEnter);
         this.BtnViewSnap.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnViewRulers
         // 
         this.BtnViewRulers.Command = commands.VIEW_RULERS;
         this.BtnViewRulers.Name = "BtnViewRulers";
         this.BtnViewRulers.Tag = "ID_VIEW_RULERS";
         this.BtnViewRulers.Text = "Rulers";
         this.BtnViewRulers.MouseEnter += new System.EventHandler(this.toggleButton9_MouseEnter);
         this.BtnViewRulers.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnAutomaticPan
         // 
         this.BtnAutomaticPan.Command = commands.VIEW_AUTOMATICPAN;
         this.BtnAutomaticPan.Name = "BtnAutomaticPan";
         this.BtnAutomaticPan.Tag = "ID_VIEW_AUTOMATICPAN";
         this.BtnAutomaticPan.Text = "Automatic Pan";
         this.BtnAutomaticPan.MouseEnter += new System.EventHandler(this.toggleButton10_MouseEnter);
         this.BtnAutomaticPan.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnViewFrame
         // 
         this.BtnViewFrame.Command = commands.VIEW_FRAME;
         this.BtnViewFrame.Name = "BtnViewFrame";
         this.BtnViewFrame.Tag = "ID_VIEW_FRAME";
         this.BtnViewFrame.Text = "Frame";
         // 
         // BtnViewShapes
         // 
         this.BtnViewShapes.Command = commands.VIEW_SHAPES;
         this.BtnViewShapes.Name = "BtnViewShapes";
         this.BtnViewShapes.Tag = "ID_VIEW_SHAPES";
         this.BtnViewShapes.Text = "Shapes";
         this.BtnViewShapes.MouseEnter += new System.EventHandler(this.tButtonViewShapes2_MouseEnter);
         this.BtnViewShapes.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnViewExtShapes
         // 
         this.BtnViewExtShapes.Command = commands.VIEW_EXTSHAPES;
         this.BtnViewExtShapes.Name = "BtnViewExtShapes";
         this.BtnViewExtShapes.Tag = "ID_VIEW_EXTSHAPES";
         this.BtnViewExtShapes.Text = "Embroidery Shapes";
         this.BtnViewExtShapes.MouseEnter += new System.EventHandler(this.tButtonEmbViewShapes2_MouseEnter);
         this.BtnViewExtShapes.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnRedraw
         // 
         this.BtnRedraw.Command = commands.VIEW_REDRAW;
         this.BtnRedraw.Name = "BtnRedraw";
         this.BtnRedraw.Tag = "ID_VIEW_REDRAW";
         this.BtnRedraw.Text = "Redraw";
         this.BtnRedraw.MouseEnter += new System.EventHandler(this.button28_MouseEnter);
         this.BtnRedraw.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnShowAsReal
         // 
         this.BtnShowAsReal.Command = commands.VIEW_SHOWASREAL;
         this.BtnShowAsReal.Name = "BtnShowAsReal";
         this.BtnShowAsReal.Tag = "ID_VIEW_SHOWASREAL";
         this.BtnShowAsReal.Text = "Real View";
         this.BtnShowAsReal.MouseEnter += new System.EventHandler(this.tButtonEmbViewReal2_MouseEnter);
         this.BtnShowAsReal.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnViewStitches
         // 
         this.BtnViewStitches.Command = commands.VIEW_STITCHES;
         this.BtnViewStitches.Name = "BtnViewStitches";
         this.BtnViewStitches.Tag = "ID_VIEW_STITCHES";
         this.BtnViewStitches.Text = "Stitches";
         this.BtnViewStitches.MouseEnter += new System.EventHandler(this.tButtonEmbViewStitches2_MouseEnter);
         this.BtnViewStitches.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnViewConnections
         // 
         this.BtnViewConnections.Command = commands.VIEW_CONNECTIONS;
         this.BtnViewConnections.Name = "BtnViewConnections";
         this.BtnViewConnections.Tag = "ID_VIEW_CONNECTIONS";
         this.BtnViewConnections.Text = "Connections";
         this.BtnViewConnections.MouseEnter += new System.EventHandler(this.tButtonEmbViewConnections2_MouseEnter);
         this.BtnViewConnections.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnViewEmbroidery
         // 
         this.BtnViewEmbroidery.Command = commands.VIEW_EMBROIDERY;
         this.BtnViewEmbroidery.Name = "BtnViewEmbroidery";
         this.BtnViewEmbroidery.Tag = "ID_VIEW_EMBROIDERY";
         this.BtnViewEmbroidery.Text = "Embroidery";
         this.BtnViewEmbroidery.MouseEnter += new System.EventHandler(this.tButtonEmbViewEmbroidery2_MouseEnter);
         this.BtnViewEmbroidery.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnViewFunction
         // 
         this.BtnViewFunction.Command = commands.VIEW_FUNCTION;
         this.BtnViewFunction.Name = "BtnViewFunction";
         this.BtnViewFunction.Tag = "ID_VIEW_FUNCTION";
         this.BtnViewFunction.Text = "Functions";
         this.BtnViewFunction.MouseEnter += new System.EventHandler(this.tButtonEmbViewFunctions2_MouseEnter);
         this.BtnViewFunction.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnViewPaillettes
         // 
         this.BtnViewPaillettes.Command = commands.VIEW_PAILLETTES;
         this.BtnViewPaillettes.Name = "BtnViewPaillettes";
         this.BtnViewPaillettes.Tag = "ID_VIEW_PAILLETTES";
         this.BtnViewPaillettes.Text = "Sequins";
         this.BtnViewPaillettes.MouseEnter += new System.EventHandler(this.toggleButton8_MouseEnter);
         this.BtnViewPaillettes.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnFunctStop
         // 
         this.BtnFunctStop.Command = commands.FUNCTION_STOP;
         this.BtnFunctStop.Name = "BtnFunctStop";
         this.BtnFunctStop.Tag = "IDC_FUNCTION_STOP";
         this.BtnFunctStop.Text = "Stop";
         // 
         // BtnFunctTrim
         // 
         this.BtnFunctTrim.Command = commands.FUNCTION_TRIM;
         this.BtnFunctTrim.Name = "BtnFunctTrim";
         this.BtnFunctTrim.Tag = "IDC_FUNCTION_TRIM";
         // 
         // BtnFunctFrameOut
         // 
         this.BtnFunctFrameOut.Command = commands.FUNCTION_FRAMEOUT;
         this.BtnFunctFrameOut.Name = "BtnFunctFrameOut";
         this.BtnFunctFrameOut.Tag = "IDC_FUNCTION_FRAMEOUT";
         // 
         // BtnFunctFrameOutCutBridge
         // 
         this.BtnFunctFrameOutCutBridge.Command = commands.FUNCTION_FRAMEOUT_CUTBRIDGE;
         this.BtnFunctFrameOutCutBridge.Name = "BtnFunctFrameOutCutBridge";
         this.BtnFunctFrameOutCutBridge.Tag = "IDC_FUNCTION_FRAMEOUT_CUTBRIDGE";
         // 
         // GrpOthersFunctions
         // 
         this.GrpOthersFunctions.Name = "GrpOthersFunctions";
         this.GrpOthersFunctions.Popup = this.popupMenu1;
         this.GrpOthersFunctions.Text = "Other Functions";
         // 
         // BtnFunctChenilleStart
         // 
         this.BtnFunctChenilleStart.Command = commands.FUNCTION_CHENILLESTART;
         this.BtnFunctChenilleStart.Name = "BtnFunctChenilleStart";
         this.BtnFunctChenilleStart.Tag = "IDC_FUNCTION_CHENILLESTART";
         // 
         // BtnFunctChenilleEnd
         // 
         this.BtnFunctChenilleEnd.Command = commands.FUNCTION_CHENILLEEND;
         this.BtnFunctChenilleEnd.Name = "BtnFunctChenilleEnd";
         this.BtnFunctChenilleEnd.Tag = "IDC_FUNCTION_CHENILLEEND";
         // 
         // BtnFunctSequinStart
         // 
         this.BtnFunctSequinStart.Command = commands.FUNCTION_SEQUINSTART;
         this.BtnFunctSequinStart.Name = "BtnFunctSequinStart";
         this.BtnFunctSequinStart.Tag = "IDC_FUNCTION_SEQUINSTART";
         // 
         // BtnFunctSequinEnd
         // 
         this.BtnFunctSequinEnd.Command = commands.FUNCTION_SEQUINEND;
         this.BtnFunctSequinEnd.Name = "BtnFunctSequinEnd";
         this.BtnFunctSequinEnd.Tag = "IDC_FUNCTION_SEQUINEND";
         // 
         // BtnFunctSequinDrop
         // 
         this.BtnFunctSequinDrop.Command = commands.FUNCTION_SEQUINDROP;
         this.BtnFunctSequinDrop.Name = "BtnFunctSequinDrop";
         this.BtnFunctSequinDrop.Tag = "IDC_FUNCTION_SEQUINDROP";
         this.BtnFunctSequinDrop.Text = "Sequin Drop";
         // 
         // BtnFunctSequinDrop2
         // 
         this.BtnFunctSequinDrop2.Command = commands.FUNCTION_SEQUINDROP2;
         this.BtnFunctSequinDrop2.Name = "BtnFunctSequinDrop2";
         this.BtnFunctSequinDrop2.Tag = "IDC_FUNCTION_SEQUINDROP2";
         this.BtnFunctSequinDrop2.Text = "Sequin Drop 2";
         // 
         // BtnFunctHighSpeed
         // 
         this.BtnFunctHighSpeed.Command = commands.FUNCTION_HIGHSPEED;
         this.BtnFunctHighSpeed.Name = "BtnFunctHighSpeed";
         this.BtnFunctHighSpeed.Tag = "IDC_FUNCTION_HIGHSPEED";
         // 
         // BtnFunctLowSpeed
         // 
         this.BtnFunctLowSpeed.Command = commands.FUNCTION_LOWSPEED;
         this.BtnFunctLowSpeed.Name = "BtnFunctLowSpeed";
         this.BtnFunctLowSpeed.Tag = "IDC_FUNCTION_LOWSPEED";
         // 
         // BtnGridOrigin
         // 
         this.BtnGridOrigin.Command = commands.VIEW_GRID_OR;
         this.BtnGridOrigin.Name = "BtnGridOrigin";
         this.BtnGridOrigin.Tag = "ID_VIEW_GRID_OR";
         // 
         // BtnMeasure
         // 
         this.BtnMeasure.Command = commands.VIEW_MEASURE;
         this.BtnMeasure.Name = "BtnMeasure";
         this.BtnMeasure.Tag = "ID_VIEW_MEASURE";
         // 
         // BtnDeactivate
         // 
         this.BtnDeactivate.Command = commands.DEACTIVATE;
         this.BtnDeactivate.Name = "BtnDeactivate";
         this.BtnDeactivate.Tag = "IDS_DEACTIVATE";
         this.BtnDeactivate.MouseEnter += new System.EventHandler(this.button17_MouseEnter);
         this.BtnDeactivate.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnEmbroideryReverse
         // 
         this.BtnEmbroideryReverse.Command = commands.EMBROIDERY_REVERSE;
         this.BtnEmbroideryReverse.Name = "BtnEmbroideryReverse";
         this.BtnEmbroideryReverse.Tag = "ID_EMBROIDERY_REVERSE";
         this.BtnEmbroideryReverse.MouseEnter += new System.EventHandler(this.button18_MouseEnter);
         this.BtnEmbroideryReverse.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnEmbrActiveAll
         // 
         this.BtnEmbrActiveAll.Command = commands.EMBROIDERY_ACTIVEALL;
         this.BtnEmbrActiveAll.Name = "BtnEmbrActiveAll";
         this.BtnEmbrActiveAll.Tag = "ID_EMBROIDERY_ACTIVEALL";
         this.BtnEmbrActiveAll.MouseEnter += new System.EventHandler(this.button19_MouseEnter);
         this.BtnEmbrActiveAll.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnEmbroideryFind
         // 
         this.BtnEmbroideryFind.Command = commands.EMBROIDERY_FIND;
         this.BtnEmbroideryFind.Name = "BtnEmbroideryFind";
         this.BtnEmbroideryFind.Tag = "ID_EMBROIDERY_FIND";
         this.BtnEmbroideryFind.MouseEnter += new System.EventHandler(this.button81_MouseEnter);
         this.BtnEmbroideryFind.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnEmbProperties
         // 
         this.BtnEmbProperties.Command = commands.EMBROIDERY_PROPERTIES;
         this.BtnEmbProperties.Name = "BtnEmbProperties";
         this.BtnEmbProperties.Tag = "ID_EMBROIDERY_PROPERTIES";
         // 
         // BtnEmbSaveParameters
         // 
         this.BtnEmbSaveParameters.Command = commands.EMBROIDERY_SAVEPARAMETERS;
         this.BtnEmbSaveParameters.Name = "BtnEmbSaveParameters";
         this.BtnEmbSaveParameters.Tag = "ID_EMBROIDERY_SAVEPARAMETERS";
         this.BtnEmbSaveParameters.MouseEnter += new System.EventHandler(this.button60_MouseEnter);
         this.BtnEmbSaveParameters.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnParInternalArea
         // 
         this.BtnParInternalArea.Command = commands.PARAMETERS_INTERNAL_AREA;
         this.BtnParInternalArea.Name = "BtnParInternalArea";
         this.BtnParInternalArea.Tag = "ID_PARAMETERS_INTERNAL_AREA";
         // 
         // BtnEmbReferencePoints
         // 
         this.BtnEmbReferencePoints.Command = commands.EMBROIDERY_REFERENCEPOINTS;
         this.BtnEmbReferencePoints.Name = "BtnEmbReferencePoints";
         this.BtnEmbReferencePoints.Tag = "ID_EMBROIDERY_REFERENCEPOINTS";
         this.BtnEmbReferencePoints.MouseEnter += new System.EventHandler(this.button61_MouseEnter);
         this.BtnEmbReferencePoints.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnEmbCleanShortStitches
         // 
         this.BtnEmbCleanShortStitches.Command = commands.EMBROIDERY_CLEANSHORTSTITCHES;
         this.BtnEmbCleanShortStitches.Name = "BtnEmbCleanShortStitches";
         this.BtnEmbCleanShortStitches.Tag = "ID_EMBROIDERY_CLEANSHORTSTITCHES";
         // 
         // BtnEmbStitchOutline
         // 
         this.BtnEmbStitchOutline.Command = commands.EMBROIDERY_STITCHOUTLINE;
         this.BtnEmbStitchOutline.Name = "BtnEmbStitchOutline";
         this.BtnEmbStitchOutline.Tag = "ID_EMBROIDERY_STITCHOUTLINE";
         // 
         // dropDown3
         // 
         this.dropDown3.Name = "dropDown3";
         this.dropDown3.Popup = this.popupMenu3;
         // 
         // dropDown9
         // 
         this.dropDown9.Name = "dropDown9";
         this.dropDown9.Popup = this.popupMenu6;
         // 
         // dropDown8
         // 
         this.dropDown8.Name = "dropDown8";
         this.dropDown8.Popup = this.popupMenu5;
         // 
         // button62
         // 
         this.button62.Name = "button62";
         // 
         // button63
         // 
         this.button63.Name = "button63";
         // 
         // button64
         // 
         this.button64.Name = "button64";
         // 
         // button56
         // 
         this.button56.Command = commands.NEEDLE_NEW_REARRANGE;
         this.button56.Name = "button56";
         this.button56.Tag = "ID_NEEDLE_NEW_REARRANGE";
         // 
         // button57
         // 
         this.button57.Command = commands.MACHINE_NEEDLES_TO_STOP;
         this.button57.Name = "button57";
         this.button57.Tag = "ID_MACHINE_NEEDLES_TO_STOP";
         // 
         // button58
         // 
         this.button58.Command = commands.MACHINE_STOP_TO_NEEDLES;
         this.button58.Name = "button58";
         this.button58.Tag = "ID_MACHINE_STOP_TO_NEEDLES";
         // 
         // button53
         // 
         this.button53.Name = "button53";
         // 
         // button54
         // 
         this.button54.Name = "button54";
         // 
         // button55
         // 
         this.button55.Name = "button55";
         // 
         // comboBox2
         // 
         this.comboBox2.Name = "comboBox2";
         this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.State_Changed);
         // 
         // BackgroundColorPicker
         // 
         this.BackgroundColorPicker.Name = "BackgroundColorPicker";
         this.BackgroundColorPicker.ItemCategories.Add(new Elegant.Ui.GalleryItemCategory("RecentColors", "Recent Colors"));
         this.BackgroundColorPicker.ItemCategories.Add(new Elegant.Ui.GalleryItemCategory("StandardColors", "Needle Colors"));
         this.BackgroundColorPicker.SelectedItemChanged += new System.EventHandler<Elegant.Ui.GallerySelectedItemChangedEventArgs>(this.ColorChanged);
         this.BackgroundColorPicker.HoveredItemChanged += new System.EventHandler<Elegant.Ui.GalleryHoveredItemChangedEventArgs>(this.HoveredItemChanged);
         // 
         // BtnImpFloppy
         // 
         this.BtnImpFloppy.Command = commands.FILE_IMPORT_FLOPPYDISK;
         this.BtnImpFloppy.Name = "BtnImpFloppy";
         this.BtnImpFloppy.Tag = "ID_FILE_IMPORT_FLOPPYDISK";
         this.BtnImpFloppy.Text = "Floppy Disk";
         // 
         // BtnImpTapeReader
         // 
         this.BtnImpTapeReader.Command = commands.FILE_IMPORT_TAPEREADER;
         this.BtnImpTapeReader.Name = "BtnImpTapeReader";
         this.BtnImpTapeReader.Tag = "ID_FILE_IMPORT_TAPEREADER";
         this.BtnImpTapeReader.Text = "Tape Reader";
         // 
         // BtnExportFile
         // 
         this.BtnExportFile.Command = commands.FILE_EXPORT_FILE;
         this.BtnExportFile.Name = "BtnExportFile";
         this.BtnExportFile.Tag = "ID_FILE_EXPORT_FILE";
         this.BtnExportFile.Text = "File";
         this.BtnExportFile.MouseEnter += new System.EventHandler(this.button38_MouseEnter);
         this.BtnExportFile.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnExpFloppy
         // 
         this.BtnExpFloppy.Command = commands.FILE_EXPORT_FLOPPYDISK;
         this.BtnExpFloppy.Name = "BtnExpFloppy";
         this.BtnExpFloppy.Tag = "ID_FILE_EXPORT_FLOPPYDISK";
         this.BtnExpFloppy.Text = "Floppy Disk";
         this.BtnExpFloppy.MouseEnter += new System.EventHandler(this.button39_MouseEnter);
         this.BtnExpFloppy.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnExpEmbMachine
         // 
         this.BtnExpEmbMachine.Command = commands.FILE_EXPORT_EMBMACHINE;
         this.BtnExpEmbMachine.Name = "BtnExpEmbMachine";
         this.BtnExpEmbMachine.Tag = "ID_FILE_EXPORT_EMBMACHINE";
         this.BtnExpEmbMachine.MouseEnter += new System.EventHandler(this.button40_MouseEnter);
         this.BtnExpEmbMachine.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnExpTapePuncher
         // 
         this.BtnExpTapePuncher.Command = commands.FILE_EXPORT_TAPEPUNCHER;
         this.BtnExpTapePuncher.Name = "BtnExpTapePuncher";
         this.BtnExpTapePuncher.Tag = "ID_FILE_EXPORT_TAPEPUNCHER";
         this.BtnExpTapePuncher.Text = "Tape Puncher";
         // 
         // BtnExpHappyLink
         // 
         this.BtnExpHappyLink.Command = commands.FILE_EXPORT_HAPPYLINK;
         this.BtnExpHappyLink.Name = "BtnExpHappyLink";
         this.BtnExpHappyLink.Tag = "ID_FILE_EXPORT_HAPPYLINK";
         this.BtnExpHappyLink.Text = "HappyLink";
         this.BtnExpHappyLink.MouseEnter += new System.EventHandler(this.button42_MouseEnter);
         this.BtnExpHappyLink.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnFileExpShapes
         // 
         this.BtnFileExpShapes.Command = commands.FILE_EXPORT_SHAPES;
         this.BtnFileExpShapes.Name = "BtnFileExpShapes";
         this.BtnFileExpShapes.Tag = "ID_FILE_EXPORT_SHAPES";
         // 
         // BtnFileExpAllShapes
         // 
         this.BtnFileExpAllShapes.Command = commands.FILE_EXPORT_ALL_SHAPES;
         this.BtnFileExpAllShapes.Name = "BtnFileExpAllShapes";
         this.BtnFileExpAllShapes.Tag = "ID_FILE_EXPORT_ALL_SHAPES";
         // 
         // BtnQuasaVia
         // 
         this.BtnQuasaVia.Command = commands.QUASAVIA;
         this.BtnQuasaVia.Name = "BtnQuasaVia";
         this.BtnQuasaVia.Tag = "ID_QUASAVIA";
         this.BtnQuasaVia.Text = "QuasaVia";
         // 
         // BtnFocus
         // 
         this.BtnFocus.Command = commands.FOCUS;
         this.BtnFocus.Name = "BtnFocus";
         this.BtnFocus.Tag = "ID_FOCUS";
         this.BtnFocus.Text = "Return to Focus";
         // 
         // BtnFocusApp
         // 
         this.BtnFocusApp.Command = commands.FOCUS_APP;
         this.BtnFocusApp.Name = "BtnFocusApp";
         this.BtnFocusApp.Tag = "ID_FOCUS_APP";
         this.BtnFocusApp.Text = "Focus";
         // 
         // BtnControlPanel
         // 
         this.BtnControlPanel.Command = commands.DEVICES_CONTROLPANEL;
         this.BtnControlPanel.Name = "BtnControlPanel";
         this.BtnControlPanel.Tag = "ID_DEVICES_CONTROLPANEL";
         // 
         // dropDown4
         // 
         this.dropDown4.Name = "dropDown4";
         this.dropDown4.Popup = this.popupMenu4;
         this.dropDown4.Click += new System.EventHandler(this.dropDown4_Click);
         // 
         // splitButton1
         // 
         this.splitButton1.Name = "splitButton1";
         this.splitButton1.Popup = this.popupMenu2;
         // 
         // button48
         // 
         this.button48.Name = "button48";
         // 
         // button49
         // 
         this.button49.Name = "button49";
         // 
         // button50
         // 
         this.button50.Name = "button50";
         // 
         // separator6
         // 
         this.separator6.Name = "separator6";
         // 
         // button51
         // 
         this.button51.Name = "button51";
         this.button51.Text = "Other Data";
         // 
         // button10
         // 
         this.button10.Name = "button10";
         // 
         // button11
         // 
         this.button11.Name = "button11";
         // 
         // button12
         // 
         this.button12.Name = "button12";
         // 
         // BtnPreferences
         // 
         this.BtnPreferences.Command = commands.TOOLS_CONFIGURATION;
         this.BtnPreferences.Name = "BtnPreferences";
         this.BtnPreferences.Tag = "ID_TOOLS_CONFIGURATION";
         // 
         // separator7
         // 
         this.separator7.Name = "separator7";
         // 
         // button47
         // 
         this.button47.Name = "button47";
         this.button47.Text = "Preferences";
         // 
         // comboBox1
         // 
         this.comboBox1.Name = "comboBox1";
         this.comboBox1.Items.AddRange(new object[] { "Black", "Blue", "Silver", "System", "Windows7" });
         this.comboBox1.SelectedIndex = 1;
         this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.Combo_IndexChanged);
         // 
         // lblCurrentSystem
         // 
         this.lblCurrentSystem.Name = "lblCurrentSystem";
         this.lblCurrentSystem.Text = "System";
         // 
         // btnSetSystem
         // 
         this.btnSetSystem.Command = commands.SETCURRENTSYSTEM;
         this.btnSetSystem.Name = "btnSetSystem";
         this.btnSetSystem.Tag = "ID_SETCURRENTSYSTEM";
         // 
         // button65
         // 
         this.button65.Command = commands.WINDOW_NEW;
         this.button65.Name = "button65";
         this.button65.Tag = "ID_WINDOW_NEW";
         // 
         // button69
         // 
         this.button69.Command = commands.WINDOW_CASCADE;
         this.button69.Name = "button69";
         this.button69.Tag = "ID_WINDOW_CASCADE";
         // 
         // button68
         // 
         this.button68.Command = commands.WINDOW_TILE_HORZ;
         this.button68.Name = "button68";
         this.button68.Tag = "ID_WINDOW_TILE_HORZ";
         // 
         // button67
         // 
         this.button67.Command = commands.WINDOW_TILE_VERT;
         this.button67.Name = "button67";
         this.button67.Tag = "ID_WINDOW_TILE_VERT";
         // 
         // button66
         // 
         this.button66.Command = commands.XEN_ARRANGE_WINDOWS;
         this.button66.Name = "button66";
         this.button66.Tag = "ID_XEN_ARRANGE_WINDOWS";
         // 
         // BtnTreeView
         // 
         this.BtnTreeView.Command = commands.WINDOW_TREEVIEW;
         this.BtnTreeView.Name = "BtnTreeView";
         this.BtnTreeView.Tag = "ID_WINDOW_TREEVIEW";
         // 
         // BtnStitchesView
         // 
         this.BtnStitchesView.Command = commands.WINDOW_STITCHESVIEW;
         this.BtnStitchesView.Name = "BtnStitchesView";
         this.BtnStitchesView.Tag = "ID_WINDOW_STITCHESVIEW";
         // 
         // BtnAerialView
         // 
         this.BtnAerialView.Command = commands.WINDOW_AERIALVIEW;
         this.BtnAerialView.Name = "BtnAerialView";
         this.BtnAerialView.Tag = "ID_WINDOW_AERIALVIEW";
         // 
         // BtnAppAbout
         // 
         this.BtnAppAbout.Command = commands.APP_ABOUT;
         this.BtnAppAbout.Name = "BtnAppAbout";
         this.BtnAppAbout.Tag = "ID_APP_ABOUT";
         // 
         // BtnRegistration
         // 
         this.BtnRegistration.Command = commands.AESREG;
         this.BtnRegistration.Name = "BtnRegistration";
         this.BtnRegistration.Tag = "IDR_AESREG";
         // 
         // BtnReleaseNotes
         // 
         this.BtnReleaseNotes.Command = commands.HELP_RELEASENOTES;
         this.BtnReleaseNotes.Name = "BtnReleaseNotes";
         this.BtnReleaseNotes.Tag = "ID_HELP_RELEASENOTES";
         // 
         // BtnHelp
         // 
         this.BtnHelp.Command = commands.HELP_MANUAL;
         this.BtnHelp.Name = "BtnHelp";
         this.BtnHelp.Tag = "ID_HELP_MANUAL";
         // 
         // BtnRemoteSupport
         // 
         this.BtnRemoteSupport.Command = commands.REMOTE_SUPPORT;
         this.BtnRemoteSupport.Name = "BtnRemoteSupport";
         this.BtnRemoteSupport.Tag = "ID_REMOTE_SUPPORT";
         // 
         // BtnFileNew
         // 
         this.BtnFileNew.Command = commands.FILE_NEW;
         this.BtnFileNew.Name = "BtnFileNew";
         this.BtnFileNew.Tag = "ID_FILE_NEW";
         this.BtnFileNew.MouseEnter += new System.EventHandler(this.button29_MouseEnter);
         this.BtnFileNew.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnFileOpen
         // 
         this.BtnFileOpen.Command = commands.FILE_OPEN;
         this.BtnFileOpen.Name = "BtnFileOpen";
         this.BtnFileOpen.Tag = "ID_FILE_OPEN";
         this.BtnFileOpen.MouseEnter += new System.EventHandler(this.button30_MouseEnter);
         this.BtnFileOpen.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnFileOpenArchive
         // 
         this.BtnFileOpenArchive.Command = commands.FILE_OPEN_FROM_ARCHIVE;
         this.BtnFileOpenArchive.Name = "BtnFileOpenArchive";
         this.BtnFileOpenArchive.Tag = "ID_FILE_OPEN_FROM_ARCHIVE";
         // 
         // separator2
         // 
         this.separator2.Name = "separator2";
         // 
         // BtnFileClose
         // 
         this.BtnFileClose.Command = commands.FILE_CLOSE;
         this.BtnFileClose.Name = "BtnFileClose";
         this.BtnFileClose.Tag = "ID_FILE_CLOSE";
         // 
         // separator3
         // 
         this.separator3.Name = "separator3";
         // 
         // BtnFileSave
         // 
         this.BtnFileSave.Command = commands.FILE_SAVE;
         this.BtnFileSave.Name = "BtnFileSave";
         this.BtnFileSave.Tag = "ID_FILE_SAVE";
         this.BtnFileSave.MouseEnter += new System.EventHandler(this.button33_MouseEnter);
         this.BtnFileSave.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // BtnFileSaveAs
         // 
         this.BtnFileSaveAs.Command = commands.FILE_SAVE_AS;
         this.BtnFileSaveAs.Name = "BtnFileSaveAs";
         this.BtnFileSaveAs.Tag = "ID_FILE_SAVE_AS";
         // 
         // separator4
         // 
         this.separator4.Name = "separator4";
         // 
         // BtnFilePrint
         // 
         this.BtnFilePrint.Command = commands.FILE_PRINT;
         this.BtnFilePrint.Name = "BtnFilePrint";
         this.BtnFilePrint.Tag = "ID_FILE_PRINT";
         this.BtnFilePrint.MouseEnter += new System.EventHandler(this.button35_MouseEnter);
         this.BtnFilePrint.MouseLeave += new System.EventHandler(this.BtnPolyline2_MouseLeave);
         // 
         // separator5
         // 
         this.separator5.Name = "separator5";
         // 
         // BtnOpenBackupFile
         // 
         this.BtnOpenBackupFile.Command = commands.OPEN_BACKUP_FILE;
         this.BtnOpenBackupFile.Name = "BtnOpenBackupFile";
         this.BtnOpenBackupFile.Tag = "ID_OPEN_BACKUP_FILE";
         // 
         // tButtonPoly1
         // 
         this.tButtonPoly1.Command = commands.DRAW_CURVE;
         this.tButtonPoly1.Name = "tButtonPoly1";
         this.tButtonPoly1.Tag = "ID_DRAW_CURVE";
         this.tButtonPoly1.Text = "Polyline";
         // 
         // tButtonViewImg1
         // 
         this.tButtonViewImg1.Command = commands.VIEW_IMAGES;
         this.tButtonViewImg1.Name = "tButtonViewImg1";
         this.tButtonViewImg1.Tag = "ID_VIEW_IMAGES";
         this.tButtonViewImg1.Text = "Images";
         // 
         // tButtonViewGrid1
         // 
         this.tButtonViewGrid1.Command = commands.VIEW_GRID;
         this.tButtonViewGrid1.Name = "tButtonViewGrid1";
         this.tButtonViewGrid1.Tag = "ID_VIEW_GRID";
         this.tButtonViewGrid1.Text = "Grid";
         // 
         // tButtonViewShapes1
         // 
         this.tButtonViewShapes1.Command = commands.VIEW_SHAPES;
         this.tButtonViewShapes1.Name = "tButtonViewShapes1";
         this.tButtonViewShapes1.Tag = "ID_VIEW_SHAPES";
         this.tButtonViewShapes1.Text = "Shapes";
         // 
         // tButtonViewSnap1
         // 
         this.tButtonViewSnap1.Command = commands.VIEW_SNAP;
         this.tButtonViewSnap1.Name = "tButtonViewSnap1";
         this.tButtonViewSnap1.Tag = "ID_VIEW_SNAP";
         this.tButtonViewSnap1.Text = "Snap";
         // 
         // tButtonEmbViewReal1
         // 
         this.tButtonEmbViewReal1.Command = commands.VIEW_SHOWASREAL;
         this.tButtonEmbViewReal1.Name = "tButtonEmbViewReal1";
         this.tButtonEmbViewReal1.Tag = "ID_VIEW_SHOWASREAL";
         this.tButtonEmbViewReal1.Text = "Real View";
         // 
         // tButtonEmbViewStitches1
         // 
         this.tButtonEmbViewStitches1.Command = commands.VIEW_STITCHES;
         this.tButtonEmbViewStitches1.Name = "tButtonEmbViewStitches1";
         this.tButtonEmbViewStitches1.Tag = "ID_VIEW_STITCHES";
         this.tButtonEmbViewStitches1.Text = "Stitches";
         // 
         // tButtonEmbViewConnections1
         // 
         this.tButtonEmbViewConnections1.Command = commands.VIEW_CONNECTIONS;
         this.tButtonEmbViewConnections1.Name = "tButtonEmbViewConnections1";
         this.tButtonEmbViewConnections1.Tag = "ID_VIEW_CONNECTIONS";
         this.tButtonEmbViewConnections1.Text = "Connections";
         // 
         // tButtonEmbViewEmbroidery1
         // 
         this.tButtonEmbViewEmbroidery1.Command = commands.VIEW_EMBROIDERY;
         this.tButtonEmbViewEmbroidery1.Name = "tButtonEmbViewEmbroidery1";
         this.tButtonEmbViewEmbroidery1.Tag = "ID_VIEW_EMBROIDERY";
         this.tButtonEmbViewEmbroidery1.Text = "Embroidery";
         // 
         // tButtonEmbViewShapes1
         // 
         this.tButtonEmbViewShapes1.Command = commands.VIEW_EXTSHAPES;
         this.tButtonEmbViewShapes1.Name = "tButtonEmbViewShapes1";
         this.tButtonEmbViewShapes1.Tag = "ID_VIEW_EXTSHAPES";
         this.tButtonEmbViewShapes1.Text = "Embroidery Shapes";
         // 
         // tButtonEmbViewFunctions1
         // 
         this.tButtonEmbViewFunctions1.Command = commands.VIEW_FUNCTION;
         this.tButtonEmbViewFunctions1.Name = "tButtonEmbViewFunctions1";
         this.tButtonEmbViewFunctions1.Tag = "ID_VIEW_FUNCTION";
         this.tButtonEmbViewFunctions1.Text = "Functions";
         // 
         // tButtonFunct1
         // 
         this.tButtonFunct1.Name = "tButtonFunct1";
         this.tButtonFunct1.Text = "Functions List";
         // 
         // numericUpDown1
         // 
         this.numericUpDown1.Name = "numericUpDown1";
         this.numericUpDown1.Tag = "IDC_REALSPIN_VIEW_SCALE";
         this.numericUpDown1.Maximum = new decimal(1000);
         this.numericUpDown1.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
         this.numericUpDown1.Increment = new decimal(new int[] { 25, 0, 0, 131072 });
         this.numericUpDown1.Value = new decimal(1);
         // 
         // tcheckShDel1
         // 
         this.tcheckShDel1.Name = "tcheckShDel1";
         this.tcheckShDel1.Text = "Delete Source";
         // 
         // panel1
         // 
         this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.label1,
            this.label2,
            this.dropDown2,
            this.btnSwitchWin,
            this.button91,
            this.button92,
            this.button93});
         this.panel1.Name = "panel1";
         // 
         // panel2
         // 
         this.panel2.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.button94,
            this.button95,
            this.button96});
         this.panel2.Name = "panel2";
         // 
         // label1
         // 
         this.label1.Name = "label1";
         this.label1.Text = "Document:";
         // 
         // label2
         // 
         this.label2.Name = "label2";
         this.label2.Text = "";
         // 
         // dropDown2
         // 
         this.dropDown2.Name = "dropDown2";
         this.dropDown2.Popup = this.popupMenu7;
         this.dropDown2.Text = "Documents";
         // 
         // btnSwitchWin
         // 
         this.btnSwitchWin.Name = "btnSwitchWin";
         this.btnSwitchWin.Text = "Switch Window";
         this.btnSwitchWin.Click += new System.EventHandler(this.btnSwitchWin_Click);
         // 
         // button91
         // 
         this.button91.Command = commands.APP_MINIMIZE;
         this.button91.Name = "button91";
         this.button91.Tag = "APP_MINIMIZE";
         this.button91.Text = "Minimize";
         // 
         // button92
         // 
         this.button92.Command = commands.APP_RESTORE;
         this.button92.Name = "button92";
         this.button92.Tag = "APP_RESTORE";
         this.button92.Text = "Restore";
         // 
         // button93
         // 
         this.button93.Command = commands.APP_EXIT;
         this.button93.Name = "button93";
         this.button93.Tag = "ID_APP_EXIT";
         this.button93.Text = "Exit";
         // 
         // button94
         // 
         this.button94.Command = commands.WIN_MINIMIZE;
         this.button94.Name = "button94";
         this.button94.Tag = "WIN_MINIMIZE";
         this.button94.Text = "Minimize Window";
         // 
         // button95
         // 
         this.button95.Command = commands.WIN_RESTORE;
         this.button95.Name = "button95";
         this.button95.Tag = "WIN_RESTORE";
         this.button95.Text = "Restore Window";
         // 
         // button96
         // 
         this.button96.Command = commands.WIN_CLOSE;
         this.button96.Name = "button96";
         this.button96.Tag = "WIN_CLOSE";
         this.button96.Text = "Close Window";
         this.popupMenu7.Showing += new System.EventHandler(this.Document_Showing);
         // 
         // EvvaRioControl
         // 
         this.Controls.Add(this.MyRibbon);
         this.Name = "EvvaRioControl";
         this.Size = new System.Drawing.Size(1200, 140);
         this.ResumeLayout(false);
      }
   }
}
