#pragma warning disable 1591

namespace EvvaRio
{
   using Elegant.Ui;
   using System;
   using System.Collections;
   using System.Windows.Forms;
   using System.IO;
   using Microsoft.Win32;
   using System.ComponentModel;
   using System.Drawing;
   using System.Resources;
   using System.Globalization;
   using System.Threading;
   using System.Collections.Generic;
   using Control = System.Windows.Forms.Control;

   /// <summary>
   /// Summary for EvvaRioControl
   /// </summary>
   public partial class EvvaRioControl : System.Windows.Forms.UserControl
   {      
      unsafe private IntPtr m_MainHWND;            // view HWND
      unsafe private CWnd*  m_pMainWnd;            // pointer to CMainFrame parent
      unsafe private CCmdUI* m_pDummyCmdUI;            // pointer to dummy command CCmdUI

      /// <summary>
      /// The ribbon every lookup starts from: its CurrentTabPage, ApplicationButtonPopup and
      /// QuickAccessToolbarControls are searched by the Tag-based methods. Its MinimumSize height
      /// is sent to the main window when it is minimized, when it switches to quick access mode,
      /// and the first time the View tab is shown after a language change.
      /// </summary>
      private Elegant.Ui.Ribbon MyRibbon;
      private Elegant.Ui.RibbonTabPage TabDraw;
      private Elegant.Ui.RibbonTabPage TabImpExp;
      /// <summary>
      /// Its Items hold file names only, while m_PathsRecent holds the matching full paths at the
      /// same indexes; AddRecentFile changes both together and removes the sixth entry before
      /// adding when six are already present.
      /// </summary>
      private Elegant.Ui.RecentDocumentsControl m_recentDocumentsControl;
      private Elegant.Ui.ToggleButton tButtonViewImg1;
      private Elegant.Ui.ToggleButton tButtonViewGrid1;
      private Elegant.Ui.ToggleButton tButtonViewShapes1;
      private Elegant.Ui.ToggleButton tButtonViewSnap1;
      private Elegant.Ui.ToggleButton tButtonEmbViewReal1;
      private Elegant.Ui.ToggleButton tButtonEmbViewStitches1;
      private Elegant.Ui.ToggleButton tButtonEmbViewConnections1;
      private Elegant.Ui.ToggleButton tButtonEmbViewEmbroidery1;
      private Elegant.Ui.ToggleButton tButtonEmbViewShapes1;
      private Elegant.Ui.ToggleButton tButtonEmbViewFunctions1;
      private Elegant.Ui.ToggleButton tButtonFunct1;
      private Elegant.Ui.ToggleButton tButtonPoly1;
      private Elegant.Ui.ToggleButton BtnSetActivateShape;
      private Elegant.Ui.ToggleButton BtmDrawEllipse;
      private Elegant.Ui.ToggleButton BtnDrawRectangle;
      private Elegant.Ui.ToggleButton BtnDrawPolygon;
      private Elegant.Ui.ToggleButton BtnDrawOutline;
      private Elegant.Ui.ToggleButton BtnDrawText;
      private Elegant.Ui.ToggleButton BtnDifferenceShapeTool;
      private Elegant.Ui.ToggleButton BtnIntersectionShapeTool;
      private Elegant.Ui.ToggleButton BtnContourShapeTool;
      private Elegant.Ui.ToggleButton BtnZoomAll;
      private Elegant.Ui.ToggleButton BtnZoomBox;
      private Elegant.Ui.ToggleButton BtnViewImages;
      private Elegant.Ui.ToggleButton BtnShowAsReal;
      private Elegant.Ui.ToggleButton BtnViewGrid;
      private Elegant.Ui.ToggleButton BtnViewSnap;
      private Elegant.Ui.ToggleButton BtnViewStitches;
      private Elegant.Ui.ToggleButton BtnViewConnections;
      private Elegant.Ui.ToggleButton BtnViewEmbroidery;
      private Elegant.Ui.ToggleButton BtnViewShapes;
      private Elegant.Ui.ToggleButton BtnViewExtShapes;
      private Elegant.Ui.ToggleButton BtnViewFunction;
      internal Elegant.Ui.ToggleButton BtnDrawCurve;
      /// <summary>
      /// The m_ToolTip string fields hold the localized tooltip texts loaded at the end of
      /// LocalizeControl; each MouseEnter handler copies one of them into m_ToolTipString, so they
      /// are null until LocalizeControl has run.
      /// </summary>
      private string m_ToolTipBtnPolyline;
      private string m_ToolTipBtnCircle;
      private string m_ToolTipBtnRect;
      private string m_ToolTipBtnPolygon;
      private string m_ToolTipBtnOutline;
      private string m_ToolTipBtnText;
      private string m_ToolTipBtnZoomIn2;
      private string m_ToolTipBtnZoomOut2;
      private string m_ToolTipBtnZoomAll2;
      private string m_ToolTipBtnZoomBox2;
      private string m_ToolTipBtnShDiff2;
      private string m_ToolTipBtnShInt2;
      private string m_ToolTipBtnShSum2;
      private string m_ToolTipBtnViewImg2;
      private string m_ToolTipBtnEmbViewReal2;
      private string m_ToolTipBtnViewGrig2;
      private string m_ToolTipBtnViewSnap2;
      private string m_ToolTipBtnEmbViewStitches2;
      private string m_ToolTipBtnEmbViewConnections2;
      private string m_ToolTipBtnEmbViewEmbroidery2;
      private string m_ToolTipBtnEmbViewShapes2;
      private string m_ToolTipBtnViewShapes2;
      private string m_ToolTipBtnEmbViewFunctions2;
      private string m_ToolTipParamCopy;
      private string m_ToolTipParamPaste;
      private string m_ToolTipSaveParam;
      private string m_ToolTip3D;
      private Elegant.Ui.ToggleButton BtnSelectorStitches;
      private Elegant.Ui.ToggleButton BtnSelectorExtended;
      private Elegant.Ui.ToggleButton BtnSelectorWorkTool;
      private Elegant.Ui.ToggleButton BtnViewPaillettes;
      private Elegant.Ui.ToggleButton BtnViewRulers;
      private Elegant.Ui.ToggleButton BtnAutomaticPan;
      private Elegant.Ui.ToggleButton Btn3D;
      private string m_ToolTipStitchSel;
      private string m_ToolTipExtSel;
      private string m_ToolTipSimpSel;
      private string m_ToolTipViewPaill;
      private string m_ToolTipViewRulers;
      private string m_ToolTipAutPan;
      /// <summary>
      /// Zoom field written by SetZoomScale, which only assigns values inside its Minimum and
      /// Maximum.
      /// </summary>
      private Elegant.Ui.NumericUpDown tButtonZoomValue2;
      private Elegant.Ui.NumericUpDown numericUpDown1;
      private Elegant.Ui.CheckBox ChkActivateShape;
      private Elegant.Ui.CheckBox ChkPreservShapes;
      private Elegant.Ui.CheckBox tcheckShDel1;
      private Elegant.Ui.ContextMenuExtenderProvider contextMenuExtenderProvider1;
      private Elegant.Ui.RibbonGroup GrpZoom;
      private Elegant.Ui.RibbonGroup GrpDrawTools;
      private Elegant.Ui.RibbonGroup GrpEmbImport;
      private Elegant.Ui.RibbonGroup GrpShAlgebra;
      private Elegant.Ui.RibbonGroup GrpShTools;
      private Elegant.Ui.RibbonGroup GrpEmbroideryExport;
      private Elegant.Ui.RibbonGroup GrpView;
      private Elegant.Ui.RibbonGroup GrpEmbroideryView;
      private Elegant.Ui.RibbonGroup GrpFunctions;
      private Elegant.Ui.RibbonGroup GrpSelectors;
      private Elegant.Ui.RibbonGroup GrpGenTools;
      private Elegant.Ui.RibbonGroup GrpShapeExport;
      private Elegant.Ui.RibbonGroup GrpEmbrTools;
      private Elegant.Ui.PopupMenu popupMenu1;
      private Elegant.Ui.Button BtnFunctFrameOut;
      private Elegant.Ui.Button BtnFunctChenilleEnd;
      private Elegant.Ui.Button BtnFunctChenilleStart;
      private Elegant.Ui.Button BtnFunctSequinStart;
      private Elegant.Ui.Button BtnFunctSequinEnd;
      private Elegant.Ui.Button BtnFunctHighSpeed;
      private Elegant.Ui.Button BtnFunctLowSpeed;
      private Elegant.Ui.Button BtnEmbroideryFind;
      private Elegant.Ui.Button BtnDeactivate;
      private Elegant.Ui.Button BtnEmbroideryReverse;
      private Elegant.Ui.Button BtnEmbrActiveAll;
      private Elegant.Ui.Button BtnFunctTrim;
      private Elegant.Ui.Button BtnFunctStop;
      private Elegant.Ui.Button BtnFunctSequinDrop;
      private Elegant.Ui.Button BtnFunctSequinDrop2;
      private Elegant.Ui.Button BtnShapeParallel;
      private Elegant.Ui.Button BtnShapeDuplicate;
      private Elegant.Ui.Button BtnContourExtShapeTool;
      private Elegant.Ui.Button BtnGridOrigin;
      private Elegant.Ui.Button BtnMeasure;
      private Elegant.Ui.Button BtnRedraw;
      private Elegant.Ui.Button BtnFileNew;
      private Elegant.Ui.Button BtnFileOpen;
      private Elegant.Ui.Button BtnFileOpenArchive;
      private Elegant.Ui.Button BtnFileClose;
      private Elegant.Ui.Button BtnFileSave;
      private Elegant.Ui.Button BtnFileSaveAs;
      private Elegant.Ui.Button BtnFilePrint;
      private Elegant.Ui.Button BtnImpFloppy;
      private Elegant.Ui.Button BtnImpTapeReader;
      private Elegant.Ui.Button BtnExportFile;
      private Elegant.Ui.Button BtnExpFloppy;
      private Elegant.Ui.Button BtnExpEmbMachine;
      private Elegant.Ui.Button BtnExpTapePuncher;
      private Elegant.Ui.Button BtnExpHappyLink;
      private Elegant.Ui.Button BtnFileExpShapes;
      private Elegant.Ui.Button BtnFileExpAllShapes;
      private string m_ToolTipBtnShPar;
      private string m_ToolTipBtnShDup;
      private string m_ToolTipRedraw;
      private string m_ToolTipDisable;
      private string m_ToolTipReverse;
      private string m_ToolTipActAll;
      private Elegant.Ui.ButtonGroup GrpZoomBoxAll;
      private Elegant.Ui.ButtonGroup GrpShOp;
      private Elegant.Ui.ButtonGroup GrpShParDup;
      private Elegant.Ui.DropDown GrpOthersFunctions;
      private Elegant.Ui.Separator separator2;
      private Elegant.Ui.Separator separator3;
      private Elegant.Ui.Separator separator4;
      private Elegant.Ui.ApplicationMenu applicationMenu1;
      private Elegant.Ui.Separator separator5;
      private Elegant.Ui.RibbonTabPage TabSettings;
      private Elegant.Ui.RibbonGroup GrpConfigurations;
      private Elegant.Ui.Button BtnControlPanel;
      private Elegant.Ui.RibbonGroup GrpPreferences;
      private Elegant.Ui.DropDown dropDown4;
      private Elegant.Ui.PopupMenu popupMenu4;
      private Elegant.Ui.Button button48;
      private Elegant.Ui.Button button49;
      private Elegant.Ui.Button button50;
      private Elegant.Ui.Separator separator6;
      private Elegant.Ui.Button button51;
      private Elegant.Ui.Separator separator7;
      private Elegant.Ui.Button BtnOpenBackupFile;
      private Elegant.Ui.RibbonTabPage TabEmbroidery;
      private Elegant.Ui.RibbonGroup GrpEmbroideryOp;
      private Elegant.Ui.DropDown dropDown8;
      private Elegant.Ui.PopupMenu popupMenu5;
      private Elegant.Ui.Button button53;
      private Elegant.Ui.Button button54;
      private Elegant.Ui.Button button55;
      private Elegant.Ui.DropDown dropDown9;
      private Elegant.Ui.PopupMenu popupMenu6;
      private Elegant.Ui.Button button56;
      private Elegant.Ui.Button button57;
      private Elegant.Ui.Button button58;
      private Elegant.Ui.Button BtnParInternalArea;
      private Elegant.Ui.Button BtnEmbStitchOutline;
      private Elegant.Ui.DropDown dropDown3;
      private Elegant.Ui.Button BtnEmbProperties;
      private Elegant.Ui.Button BtnEmbSaveParameters;
      private Elegant.Ui.Button BtnEmbCleanShortStitches;
      private Elegant.Ui.Button BtnEmbReferencePoints;
      private Elegant.Ui.PopupMenu popupMenu3;
      private Elegant.Ui.Button button62;
      private Elegant.Ui.Button button63;
      private Elegant.Ui.Button button64;
      private Elegant.Ui.DropDown splitButton1;
      private Elegant.Ui.PopupMenu popupMenu2;
      private Elegant.Ui.Button button10;
      private Elegant.Ui.Button button11;
      private Elegant.Ui.Button button12;
      private Elegant.Ui.Button BtnPreferences;
      private Elegant.Ui.Button button47;
      private Elegant.Ui.RibbonTabPage TabView;
      private Elegant.Ui.RibbonGroup GrpWindows;
      private Elegant.Ui.Button button65;
      private Elegant.Ui.Button button69;
      private Elegant.Ui.Button button68;
      private Elegant.Ui.Button button67;
      private Elegant.Ui.Button button66;
      private Elegant.Ui.RibbonGroup GrpPanels;
      private Elegant.Ui.RibbonGroup GrpHelp;
      private Elegant.Ui.Button BtnAppAbout;
      private Elegant.Ui.Button BtnRegistration;
      private Elegant.Ui.Button BtnReleaseNotes;
      private Elegant.Ui.Button BtnHelp;
      private Elegant.Ui.ToggleButton BtnTreeView;
      private Elegant.Ui.ToggleButton BtnStitchesView;
      private Elegant.Ui.ToggleButton BtnAerialView;
      private Elegant.Ui.RibbonTabPage TabEdit;
      private Elegant.Ui.RibbonGroup GrpEdit;
      private Elegant.Ui.Button BtnUndo;
      private Elegant.Ui.Button BtnRedo;
      private Elegant.Ui.Button BtnCopy;
      private Elegant.Ui.Button BtnPaste;
      private Elegant.Ui.Separator separator1;
      private Elegant.Ui.CheckBox checkBox1;
      private Elegant.Ui.Separator separator8;
      private Elegant.Ui.Button BtnParamCopy;
      private Elegant.Ui.Button BtnParamPaste;
      private Elegant.Ui.Button BtnCut;
      private Elegant.Ui.RibbonGroup GrpInsert;
      private Elegant.Ui.Button BtnSelectAll;
      private Elegant.Ui.Button BtnInsertEmbroidery;
      private Elegant.Ui.Button BtnInsertImage;
      private Elegant.Ui.Button BtnInsertImageFromScanner;
      private Elegant.Ui.Button BtnInsertMetafileWmf;
      private Elegant.Ui.Button BtnInsertHpgl;
      private Elegant.Ui.Button BtnInsertMetaFileEmf;
      private Elegant.Ui.Button BtnInsertAutoDesk;
      private Elegant.Ui.RibbonGroup GrpEmbroidery;
      private Elegant.Ui.RibbonGroup GrpApplications;
      private Elegant.Ui.Button BtnQuasaVia;
      private Elegant.Ui.Button BtnFocus;
      private Elegant.Ui.RibbonGroup GrpTheme;
      private Elegant.Ui.Label label1;
      /// <summary>
      /// Theme selector: Combo_IndexChanged maps its selected text item to an embedded ribbon theme
      /// and a theme number, and GetVisualTheme returns the selected item.
      /// </summary>
      private Elegant.Ui.ComboBox comboBox1;
      private Elegant.Ui.Panel panel1;
      private Elegant.Ui.Button button91;
      /// <summary>
      /// Shows the document title passed to SetTitle; Document_Showing presses the open-document
      /// entry whose text equals this label's text.
      /// </summary>
      private Elegant.Ui.Label label2;
      private Elegant.Ui.Button button92;
      private Elegant.Ui.Button button93;
      private Elegant.Ui.ToggleButton BtnViewFrame;
      private Elegant.Ui.RibbonGroup GrpPunch;
      /// <summary>
      /// State selector bound to m_dsComboState; its SelectedIndex is used directly as an index
      /// into that list by GetState and State_Changed.
      /// </summary>
      private Elegant.Ui.ComboBox comboBox2;
      /// <summary>
      /// Needle color picker: each item's TooltipText carries the needle ID as decimal text.
      /// Category 0 gets the recent-colors caption and category 1 the brand name. SelectColorNeedle
      /// and ColorChanged rewrite its Text as everything up to the first space followed by the
      /// one-based needle number.
      /// </summary>
      private Elegant.Ui.DropDownColorPicker BackgroundColorPicker;
      private Elegant.Ui.Panel panel2;
      private Elegant.Ui.Button button94;
      private Elegant.Ui.Button button95;
      private Elegant.Ui.Button button96;
      private Elegant.Ui.Button BtnInsertFrame;
      private Elegant.Ui.Button BtnInsertMachineFrame;
      private Elegant.Ui.Button BtnRemoteSupport;
      private Elegant.Ui.Button btnSwitchWin;
      private Elegant.Ui.DropDown dropDown2;
      /// <summary>
      /// Open-document list: one ToggleButton per document, matched by its Text; the index of a
      /// pressed entry is what Document_PressedChanged sends to the main window.
      /// </summary>
      private Elegant.Ui.PopupMenu popupMenu7;
      private Elegant.Ui.ButtonGroup GrpZoomInOut;
      private Elegant.Ui.ToggleButton BtnZoomBoxIn;
      private Elegant.Ui.ToggleButton BtnZoomBoxOut;
      internal Elegant.Ui.ToggleButton BtnPaillDep;
      internal Elegant.Ui.Button BtnAutoText;
      internal Elegant.Ui.Button BtnLaserLettering;
      private Elegant.Ui.Button BtnFunctFrameOutCutBridge;
      private Elegant.Ui.RibbonGroup GrpSystem;
      private Elegant.Ui.Label lblCurrentSystem;
      private Elegant.Ui.Button btnSetSystem;
      private Elegant.Ui.Button BtnFocusApp;
      /// <summary>
      /// Designer container released by DisposeComponents when Dispose runs with disposing set to
      /// true.
      /// </summary>
      private System.ComponentModel.IContainer components;

      /// <summary>
      /// Return Ribbon Reference
      /// </summary>
      public Ribbon SuperRibbon 
      {
         get
         {
            return this.MyRibbon;
         }
      } // SuperRibbon

      /// <summary>
      /// Static, so one tooltip, one timer and one pending text are shared by every instance of
      /// this control. TimerToolTipStart records where to show the tooltip, and TimerEventProc
      /// shows it.
      /// </summary>
      private static System.Windows.Forms.ToolTip m_ToolTip = new System.Windows.Forms.ToolTip();
      /// <summary>
      /// TimerEventProc stops this timer before showing the text, so each start leads to at most
      /// one display through it; the MouseLeave handler, ColorChanged and HoveredItemChanged stop
      /// it early to cancel a pending tooltip.
      /// </summary>
      private static System.Windows.Forms.Timer m_ToolTipTimer = new System.Windows.Forms.Timer();
      /// <summary>
      /// Text for the next tooltip. Handlers assign it right after TimerToolTipStart, which is
      /// early enough because a Windows Forms timer raises Tick only after the handler returns to
      /// the message loop.
      /// </summary>
      private static string m_ToolTipString  = "ToolTip";

      /// <summary>
      /// The ribbon, whose client coordinates m_ToolTipPoint holds; set when the tooltip timer starts.
      /// </summary>
      private static IWin32Window m_ToolTipWnd = null;
      /// <summary>
      /// Position in MyRibbon client coordinates, offset 15 pixels right of and below the mouse as
      /// it was when the timer started.
      /// </summary>
      private static Point m_ToolTipPoint = new System.Drawing.Point();
      /// <summary>
      /// Raised around changes made from code, such as Pressed, data-source and color-selection
      /// changes; State_Changed and ColorChanged do nothing while it is set. It is a plain flag,
      /// not a count, so an inner reset to false also clears an outer raise.
      /// </summary>
      private           bool  m_LockChanged = false;             // lock combobox notification changed
      /// <summary>
      /// Backing store for the recent-color items. Only the first
      /// BackgroundColorPicker.RecentColorCount entries are read, and ColorChanged stops storing
      /// once 20 are recorded.
      /// </summary>
      private           ColorItem[] m_RecentCol = new Elegant.Ui.ColorItem[20];
      /// <summary>
      /// Set by UpdateLanguage and cleared by RibbonControl_TabPageChanged once it has resent the
      /// ribbon height on the first switch to the View tab.
      /// </summary>
      private           bool  m_ChangedLanguage = false;
      /// <summary>
      /// Lock change for generating messagges
      /// </summary>
      public bool LockChanged
      {
         get
         {
            return m_LockChanged;
         }
         // Lets the host raise the same flag around its own updates so that State_Changed and
         // ColorChanged stay quiet during them.
         set
         {
            m_LockChanged = value;
         }
      }      

      /// <summary>
      /// set the pointer to mainframe
      /// </summary>
      /// <param name="pwnd">pointer to CMainFrame object</param>
      unsafe public void SetMainWnd(void* pwnd)
      {
         // The pointer is stored as given and must stay valid while this control uses it. Every
         // event handler below that calls Module1 checks it for null first, but TabPgUpdateUI
         // passes it on without that check.
         m_pMainWnd = (CWnd*)pwnd;
      } // SetMainWnd


      /// <summary>
      /// Init dummy CmdUI
      /// </summary>
      /// <param name="pcmdui">pcmdui parameter</param>
      unsafe public void SetDummyCmdUI(void* pcmdui)
      {
         // TabPgUpdateUI reuses this one structure for every command, overwriting m_nID before
         // each call, and does nothing while this pointer is null.
         m_pDummyCmdUI = (CCmdUI*)pcmdui;
      } // SetDummyCmdUI


      /// <summary>
      /// Update command user Interface
      /// </summary>
      unsafe public void TabPgUpdateUI()
      {
         RibbonTabPage Pg = null;
         ApplicationMenu pMenu = null;

         // SetDummyCmdUI has to run before this method does anything. SetMainWnd is expected to
         // have run too, since m_pMainWnd is passed on as is.
         if (this.m_pDummyCmdUI == null)
            return;

         // File Menu
         pMenu = MyRibbon.ApplicationButtonPopup as Elegant.Ui.ApplicationMenu;
         // The file commands are passed on whenever the application button popup is an
         // ApplicationMenu, whether or not that menu is open.
         if (pMenu != null)
         {
            // Each pair sets the shared m_nID and then calls Module1 with it, so an assignment has
            // to stay directly before its call. Every call passes the main window as a CCmdTarget
            // pointer and 1 as the last argument.
            m_pDummyCmdUI->m_nID = (uint)57600;   // ID_FILE_NEW
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)57601;   // ID_FILE_OPEN
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32963;   // ID_APP_OPEN_FROM_FTP
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)57602;   // ID_FILE_CLOSE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)57603;   // ID_FILE_SAVE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)57604;  // ID_FILE_SAVE_AS
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)57607;  // ID_FILE_PRINT
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33064;  // ID_OPEN_BACKUP_FILE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);
         }

         // Current Tab 
         Pg = MyRibbon.CurrentTabPage;
         // Everything below runs only while the ribbon has a current tab page, and the list of
         // commands is the same whichever tab is current.
         if (Pg != null)
         {
            // Windows           IDM_NEW_WINDOW            == ID_WINDOW_NEW
            // Open .........    IDM_OPEN                  == ID_FILE_OPEN
            // Save .........    IDM_SAVE                  == ID_FILE_SAVE
            // Save As.......    IDM_SAVE_AS               == ID_FILE_SAVE_AS
            // Close ........    IDM_CLOSE                 == ID_FILE_CLOSE
            // Open Backup...    ID_OPEN_BACKUP_FILE       == ID_OPEN_BACKUP_FILE
            // Tree View ....    IDM_VIEW_TOOLBAR_TREE     == ID_VIEW_TOOLBAR_TREE
            // Table View....    IDM_VIEW_TOOLBAR_STITCHES == ID_VIEW_TOOLBAR_STITCHES
            // Rulers .......    IDM_TOGGLE_RULER          == ID_TOGGLE_RULER
            // Live Play.....    IDM_TOGGLE_FOLLOW_CURSOR  == ID_TOGGLE_FOLLOW_CURSOR
            // Aerial View...    IDM_AERIAL_VIEW           == ID_USE_AERIAL_VIEW
            // Background....    IDM_BACK_REAL_DESIGN      == ID_BACK_REAL_DESIGN
            // Image   ......    IDM_IMAGE_USE             == ID_IMAGE_USE
            // Cascade ......    IDM_CASCADE_WIN           == ID_WINDOW_CASCADE
            // Tile Horizon..    IDM_TILE_HORZ             == ID_WINDOW_TILE_HORZ
            // Tile vertical.    IDM_TILE_VERT             == ID_WINDOW_TILE_VERT
            // Arrange  .....    IDM_XEN_ARRANGE_WINDOWS   == ID_XEN_ARRANGE_WINDOWS

            // Help            ID_APP_ABOUT                == ID_APP_ABOUT
            //                 ID_HELP_MANUAL              == ID_HELP_MANUAL


            m_pDummyCmdUI->m_nID = (uint)32898;  // ID_WINDOW_NEW
            // Nothing is read back from the CCmdUI after the call; the next assignment simply
            // overwrites m_nID.
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32897;  // ID_WINDOW_CASCADE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32917;  // ID_WINDOW_TILE_HORZ
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33074;  // ID_WINDOW_TILE_VERT
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32899;  // ID_XEN_ARRANGE_WINDOWS
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32916;  // ID_VIEW_TOOLBAR_TREE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32896;  // ID_VIEW_TOOLBAR_STITCHES
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33042;  // ID_USE_AERIAL_VIEW
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33043;  // ID_TOGGLE_RULER	
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33086;  // ID_TOGGLE_FOLLOW_CURSOR
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33089;  // ID_USE_PAILLETTE_DEPLACEMENTS
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33104;  // ID_USE_UPDATE_EMB_FILE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)1091;   // ID_USE_USB_PEN_SERIAL
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)1092;   // ID_USE_USB_MOUSE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32848;  // ID_IMAGE_SCANNER
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33079;  // ID_USE_UNITS_MM
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33083;  // ID_USE_UNITS_INCH
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32857;  // ID_COOR_CENTIMETRI
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32858;  // ID_COOR_DECIMETRI
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32859;  // ID_COOR_MILLIMETRI
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32860;  // ID_COOR_DECIMO_MM
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32862;  // ID_COOR_INCH
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32863;  // ID_COOR_DECIMO_INCH
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)1094;   // ID_POWER_CONTROL
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32816;  // ID_WINSTART_RUNNING
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32817;  // ID_WINSTART_MANAGER
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)1681;   // ID_EMB_DRAW_POLYLINE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)1682;   // ID_EMB_DRAW_CIRCLE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)1683;   // ID_EMB_DRAW_RECTANGLE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)1684;   // ID_EMB_DRAW_POLYGON
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)1688;   // ID_EMB_OUTLINE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)1689;   // ID_EMB_DRAW_TEXT
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33080;  // ID_EMB_SELECT_RECTANGLE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)1686;   // ID_EMB_SEL_DIFFERENCE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)1687;   // ID_EMB_SEL_INTERSECT
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)1689;   // ID_EMB_SEL_UNION
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32822;  // ID_VIEW_ZOOM_IN
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32823;  // ID_VIEW_ZOOM_OUT
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32824;  // ID_VIEW_ZOOM_ON_ALL
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32826;  // ID_VIEW_ZOOM_WINDOW
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)1182;   // ID_GRID_ORIGIN
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32914;  // ID_VIEW_REDRAW
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32827;  // ID_TOGGLE_RECT_SEL
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33075;  // ID_TOGGLE_SEL_STITCHES
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32909;  // ID_SOSTA_TO_AGHI
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32833;  // ID_AGHI_TO_SOSTA
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32970;  // ID_TAGLI_E_RIENTRI
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33090;  // ID_VIEW_STITCHES_POINT				
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32910;  // ID_DELETE_AGHI_LEFT
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32830;  // ID_DISABLE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32918;  // ID_DISABLE_NEXT
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32821;  // ID_RUOTA_SELEZIONE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32913;  // ID_ACTIVATE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32835;  // ID_ACTIVATE_NEXT
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32915;  // ID_ACTIVATE_ALL
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32825;  // ID_REVERSE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)1542;  // ID_RECTANGULAR_SELECTION
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)1554;   // ID_SEL_DIFFERENCE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)1553;   // ID_SEL_INTERSECT
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33084;  // ID_SEL_CONTOUR
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)1547;   // ID_EMB_SEL_SAME_SIZE_DIST
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33046;  // ID_TOGGLE_POINTSEL
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)1549;   // ID_SEL_PAR_SHAPE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)1550;   // ID_SEL_DUPL_SHAPE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)1551;   // ID_DELETE_START_SHAPE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)1552;   // ID_STORE_SHAPE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)1545;   // ID_EMB_SEL_ALL
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)1546;   // ID_EMB_DESELECT
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32919;  // IDM_IMAGE_SCAN
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33036;  // ID_EMBPRG_PROGRAM_OPEN
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33028;  // ID_EMBPRG_FILE_NEW
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33077;  // ID_FILE_PLAY_LIVE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)461;   // ID_EMB_APPLY_SPEED
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32977;  // IDM_PR_EXE_PUNCHING_ONLY
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32976;  // IDM_PR_EXE_PUNCHING_AND_EMBROIDERY
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33103;  // ID_CONFIGURE_CLIPS
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32811;  // ID_PUNCH_SINGLE_NEEDLE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33032;  // ID_BTN_JUMP_POINTVIEW_NEXT
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32907;  // ID_POS_XY_REFERENCE_POINT
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32908;  // ID_MOVE_REFERENCE_POINT
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32906;  // ID_MACHINE_ENABLE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32864;  // ID_MACHINE_READ_CONFIGURATION
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32923;  // ID_MACHINE_PRG_VIEW
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32924;  // ID_MACHINE_WORK_VIEW
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32922;  // ID_MACHINE_WORK_EDIT
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32894;  // ID_OPEN_WORK_PRG
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32962;  // ID_MACHINE_PRG_OPEN
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33035;  // ID_MACHINE_PRG_START
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)759;    // ID_NEEDLE_NEW_REARRANGE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32997;  // ID_NEEDLE_NEW
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32996;  // ID_NEEDLE_EDIT
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32992;  // ID_NEEDLE_NEW_2
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32994;  // ID_DUMP_NEEDLE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32993;  // ID_DUMP_NEEDLE_SWAP
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32989;  // ID_SELECT_REG_NEXT
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32990;  // ID_SET_REG_UP
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32991;  // ID_SET_REG_DOWN
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32865;  // ID_MACHINE_NEEDLES_TO_STOP
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32867;  // ID_MACHINE_NEEDLES_FROM_STOP
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32866;  // ID_MACHINE_STOP_TO_NEEDLES
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)57635;  // ID_EMB_VIEW_STITCHES
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)57634;  // ID_VIEW_STITCHES_CONNECTIONS_ONLY
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)57637;  // ID_VIEW_STITCHES_ALL
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33047;  // ID_TOGGLE_EXTENDED_EMB_FILE_MODE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)57643;  // ID_REC_TO_ADD
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)57644;  // ID_ADD_TO_RECT
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32925;  // ID_TOGGLE_NEEDLES_STOP
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33065;  // ID_TOGGLE_JUMPS_STOP
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32813;  // ID_SEWING_COMPATIBILITY
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32814;  // ID_PAILLETTE_COMPATIBILITY
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33031;  // ID_TOGGLE_COMPATIBILITY
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32998;  // ID_MOTIF_DISPLAY_EDIT
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33097;  // ID_MOTIF_UPDATE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32995;  // ID_MACHINE_MOTIF_OPEN
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)750;    // ID_STITCH_OUTLINE_PARAM_SETUP
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)751;    // ID_PARAM_INTERNAL_AREAS
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32985;  // ID_CLEAN_SHORT_STITCHES
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32986;  // ID_EMB_PROPERTIES
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            // The edit commands sit in this second block, not with the file commands, so they are
            // skipped while the ribbon has no current tab page.
            m_pDummyCmdUI->m_nID = (uint)57648;  // ID_EDIT_UNDO
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)57650;  // ID_EDIT_REDO
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)57651;  // ID_EDIT_CUT
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)57652;  // ID_EDIT_COPY
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)57649;  // ID_EDIT_PASTE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32965;  // ID_PASTE_WITH_OFFSET
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32975;  // IDM_SELECT_ALL
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)32966;  // ID_EMB_DUPLICATE_D
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)57664;  // ID_EMB_ADD_EMB_FILE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33034;  // ID_EMB_PARAM_COPY
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)33085;  // ID_EMB_PARAM_PASTE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);

            m_pDummyCmdUI->m_nID = (uint)57667;  // ID_EMB_PARAM_SAVE
            Module1.WndShapesDlg_CmdMainFrame__UpdateCmdUI(m_pDummyCmdUI, (CCmdTarget*)m_pMainWnd, 1);
         }
      } // TabPgUpdateUI


      /// <summary>
      /// Disable or enable a commad user interface
      /// </summary>
      /// <param name="TagName">Command User Interface Name</param>
      /// <param name="Enable">if Enable true Enable Command User interface</param>
      /// <param name="Check">if Check true push Command User Interface</param>
      public void UpdateUiControl(string TagName, bool Enable, bool Check)
      {
         RibbonTabPage Pg = null;
         Control myCtrl = null;
         CommandCollection myComms = null;
         ApplicationMenu pMenu = null;
         bool bSet = false;
         IEnumerator myEnum;
         Command command;

         pMenu = null;
         myEnum = null;
         myCtrl = null;
         command = null;
         myComms = null;


         // Only the current tab page is walked below, so a control on another tab keeps its state
         // unless it was matched in the application menu.
         Pg = MyRibbon.CurrentTabPage;

         bSet = false;
         // check Application Menu
         pMenu = MyRibbon.ApplicationButtonPopup as Elegant.Ui.ApplicationMenu;
         // The application menu is searched only while it is open, and only its direct items are
         // compared, not controls nested inside them.
         if (pMenu != null && pMenu.Visible)
         {
            myEnum = pMenu.Items.GetEnumerator();
            while (myEnum.MoveNext())
            {
               myCtrl = (Control)myEnum.Current;

               // Tag is compared as text, so a control matches when Tag.ToString() equals TagName
               // exactly, letter case included.
               if ((myCtrl.Tag != null) && (myCtrl.Tag.ToString() == TagName))
               {
                  myCtrl.Enabled = Enable;
                  // In the menu only a ToggleButton takes the Check value; any other matching item
                  // is only enabled or disabled.
                  if (myCtrl is Elegant.Ui.ToggleButton)
                  {
                     // The flag brackets the Pressed change so that handlers testing m_LockChanged
                     // treat it as a change made from code.
                     m_LockChanged = true;
                     ((Elegant.Ui.ToggleButton)myCtrl).Pressed = Check;
                     m_LockChanged = false;

                  }
                  bSet = true;
                  // The first matching item ends the menu search, and bSet then skips both steps
                  // below.
                  break;
               }
            }
         }
         // check commands
         if (!bSet)
         {
            // Every command whose Name equals TagName is enabled or disabled, not only the first
            // one; Check has no effect on commands.
            myComms = Elegant.Ui.CommandManager.Commands;
            foreach (Elegant.Ui.Command myCom in myComms)
            {
               if (myCom.Name == TagName)
                  myCom.Enabled = Enable;
            }
         }
         // Check Main Menu
         if (!bSet)
         {
            // This runs even when a command matched above, because the command step does not set
            // bSet.
            _UpdateUiControl(Pg, TagName, Enable, Check);
         }
      }
      /// <summary>
      /// Disable or enable a commad user interface 
      /// </summary>
      /// <param name="mainCtrl">start control</param>
      /// <param name="TagName">Command User Interface Name</param>
      /// <param name="Enable">if Enable true Enable Command User interface</param>
      /// <param name="Check">if Check true push Command User Interface</param>
      private bool _UpdateUiControl(Control mainCtrl, string TagName, bool Enable, bool Check)
      {
         // bRet stays true, so comparing bSet with it below ends the loop at the first match.
         bool bRet = true;
         Control myCtrl=null;
         bool bSet = false;
         Elegant.Ui.ToggleButton myBtn = null;
         IEnumerator myEnum = null;
         Control.ControlCollection myColls = null;
         myEnum = null;
         myCtrl = null;
         Elegant.Ui.CheckBox myCheck = null;
         Elegant.Ui.CheckBox myCheck2 = null;
         Elegant.Ui.ToggleButton myBtn2 = null; ;
         myCheck2 = null;
         myBtn2 = null;
         myCheck = null;
         myBtn = null;
         

         bSet = false;
         myColls = mainCtrl.Controls;

         // A control with children is searched through its children and is never matched by its
         // own Tag; only a childless control, or mainCtrl itself when it has no children, is
         // compared.
         if (myColls != null && myColls.Count > 0)
         {
            myEnum = myColls.GetEnumerator();
            while (myEnum.MoveNext())
            {
               myCtrl = (Control)myEnum.Current;

               // myColls is reused for the child's collection, while the enumerator created above
               // keeps walking the parent's collection.
               myColls = myCtrl.Controls;
               if (myColls != null && myColls.Count > 0)
               {
                  // The subtree's result replaces bSet, so the loop ends as soon as any subtree
                  // reports a match. Example: on a tab page holding a group that holds a button
                  // tagged X, the group has children, the recursive call matches the button and
                  // returns true, and the loops at both levels break.
                  bSet = _UpdateUiControl(myCtrl, TagName, Enable, Check);
               }
               else
               {
                  if ((myCtrl.Tag != null) && (myCtrl.Tag.ToString() == TagName))
                  {
                     bSet = true;
                     myCtrl.Enabled = Enable;
                     // A ToggleButton gets Pressed and a CheckBox gets Checked; other control
                     // types are only enabled or disabled.
                     myBtn2 = myCtrl as Elegant.Ui.ToggleButton;
                     if (myBtn2 != null)
                     {
                        m_LockChanged = true;
                        myBtn2.Pressed = Check;
                        m_LockChanged = false;
                     }
                     else
                     {
                        myCheck2 = myCtrl as Elegant.Ui.CheckBox;
                        if (myCheck2 != null)
                           myCheck2.Checked = Check;
                     }
                  }
               }
               if (bSet == bRet)
                  break;
            }
         }
         else if (mainCtrl.Tag != null)
         {
            // Reached only when the start control has no children, so the start control itself is
            // the candidate.
            if (mainCtrl.Tag.ToString() == TagName)
            {
               bSet = true;
               mainCtrl.Enabled = Enable;
               myBtn = mainCtrl as Elegant.Ui.ToggleButton;
               if (myBtn != null)
               {
                  m_LockChanged = true;
                  myBtn.Pressed = Check;
                  m_LockChanged = false;
               }
               else
               {
                  myCheck = mainCtrl as Elegant.Ui.CheckBox;
                  if (myCheck != null)
                     myCheck.Checked = Check;
               }
            }
         }

         // True when a control in this subtree matched. UpdateUiControl ignores the value; the
         // recursion uses it to stop early.
         return bSet;
      }

      /// <summary>
      /// Enable or disable a commad user interface
      /// </summary>
      /// <param name="TagName">Command User Interface Name</param>
      /// <param name="Enable">if Enable true Enable Command User interface</param>
      public void EnableUiControl(string TagName, bool Enable)
      {
         RibbonTabPage Pg = null; 
         Control myCtrl = null;
         CommandCollection myComms = null;
         ApplicationMenu pMenu = null;
         bool bSet = false;
         IEnumerator myEnum;
         Command command;

         pMenu = null;
         myEnum = null;
         myCtrl = null;
         command = null;
         myComms = null;


         Pg = MyRibbon.CurrentTabPage;

         bSet = false;
         // check Application Menu
         pMenu = MyRibbon.ApplicationButtonPopup as Elegant.Ui.ApplicationMenu;
         // The search order is the same as in UpdateUiControl: the open application menu, then
         // every command with that Name, then the current tab page, which is walked whenever the
         // menu had no match.
         if (pMenu != null && pMenu.Visible)
         {
            myEnum = pMenu.Items.GetEnumerator();
            while (myEnum.MoveNext())
            {
               myCtrl = (Control)myEnum.Current;

               if ((myCtrl.Tag != null) && (myCtrl.Tag.ToString() == TagName))
               {
                  myCtrl.Enabled = Enable;
                  bSet = true;
                  break;
               }
            }
         }
         // check commands
         if (!bSet)
         {
            myComms = Elegant.Ui.CommandManager.Commands;
            foreach (Elegant.Ui.Command myCom in myComms)
            {
               if (myCom.Name == TagName)
                  myCom.Enabled = Enable;
            }
         }
         // Check Main Menu
         if (!bSet)
         {
            // Reached even when a command matched above, because that step leaves bSet false.
            _EnableUiControl(Pg, TagName, Enable);
         }
      }
      /// <summary>
      /// Enable or disable a commad user interface
      /// </summary>
      /// <param name="mainCtrl">start control</param>
      /// <param name="TagName">Command User Interface Name</param>
      /// <param name="Enable">if Enable true Enable Command User interface</param>
      private bool _EnableUiControl(Control mainCtrl, string TagName, bool Enable)
      {
         // Same walk as _UpdateUiControl: the first leaf with the matching Tag is set and ends it.
         bool bSet = false;
         Control.ControlCollection myColls = mainCtrl.Controls;

         if (myColls != null && myColls.Count > 0)
         {
            foreach (Control myCtrl in myColls)
            {
               // Containers are searched, never matched themselves, so a Tag set on a group has no
               // effect here.
               if (myCtrl.Controls.Count > 0)
                  bSet = _EnableUiControl(myCtrl, TagName, Enable);
               else if ((myCtrl.Tag != null) && (myCtrl.Tag.ToString() == TagName))
               {
                  bSet = true;
                  myCtrl.Enabled = Enable;
               }
               // A subtree that found the control returns true, which stops the loop at this level
               // as well.
               if (bSet)
                  break;
            }
         }
         else if (mainCtrl.Tag != null && mainCtrl.Tag.ToString() == TagName)
         {
            // Reached only when the start control has no children.
            bSet = true;
            mainCtrl.Enabled = Enable;
         }
         return bSet;
      }


      /// <summary>
      /// set zoom scale
      /// </summary>
      /// <param name="Scale">scale</param>
      public void SetZoomScale(float Scale)
      {
         decimal tScale;
         // A scale outside the field's Minimum and Maximum is ignored, and the field keeps its
         // last value. Casting NaN or an infinity to decimal throws OverflowException before the
         // comparison is made.
         if ((decimal)Scale >= tButtonZoomValue2.Minimum && (decimal)Scale <= tButtonZoomValue2.Maximum)
         {
            tScale = (decimal)Scale;
            tButtonZoomValue2.Value = tScale;
         }
      }

      /// <summary>
      /// Add New Recent File
      /// </summary>
      /// <param name="File">file name</param>
      public void AddRecentFile(string File)
      {
         int p;
         IEnumerator drCur;
         string a = null;
         drCur = null;
         List<string> ts;
         ts = null;
         string dd, qq;
         dd = null;
         qq = null;
         int pos;

         // pos is the index of the last backslash, or -1 when there is none, and the name is what
         // follows it. Example: C:\Work\rose.emb has its last backslash at index 7, giving
         // rose.emb; a bare rose.emb gives pos -1 and the whole string. A forward slash is not
         // treated as a separator.
         pos = File.LastIndexOf("\\");
         a = File.Substring(pos+1, File.Length-pos-1);

         // add a recent file
         bool bFnd = false;
         // Duplicates are detected by file name only, so the same name in another folder counts as
         // already present and nothing changes, not even the order of the entries.
         drCur = this.m_recentDocumentsControl.Items.GetEnumerator();
         while (drCur.MoveNext())
         {
            dd = (String)drCur.Current;
            if (dd == a)
            {
               bFnd = true;
               break;
            }
         }

         if (!bFnd)
         {
            // Removing index 5 from both lists before adding keeps the list at six entries after
            // the insert and keeps m_PathsRecent aligned with the visible names.
            if ((this.m_recentDocumentsControl.Items.Count >= 6))
            {
               this.m_PathsRecent.RemoveAt(5);
               this.m_recentDocumentsControl.Items.RemoveAt(5);
            }

            // The names are copied out, the control is emptied from the end, and the new name is
            // added before the old ones, which leaves it at index 0 with the rest in their
            // previous order.
            ts = new List<string>();
            drCur = this.m_recentDocumentsControl.Items.GetEnumerator();
            while (drCur.MoveNext())
            {
               qq = (String)drCur.Current;
               ts.Add(qq);
            }
            p = this.m_recentDocumentsControl.Items.Count - 1;
            while (p >= 0)
            {
               this.m_recentDocumentsControl.Items.RemoveAt(p);
               p = p-1;
            }
            this.m_recentDocumentsControl.Items.Add(a);
            foreach (string ss in ts)
            {
               this.m_recentDocumentsControl.Items.Add(ss);
            }

            // The full path goes to index 0 to match the name just placed first in the control.
            this.m_PathsRecent.Insert(0, File);
         }
      } // AddRecentFile

      /// <summary>
      /// Path Recent Files
      /// </summary>
      public List<string> m_PathsRecent = new List<string>();

      private LANGUAGE_ID                m_Language;            // current language
      /// <summary>
      /// LocalizeControl reads every caption through it, and GetString without a culture argument
      /// uses the thread's CurrentUICulture, which is why UpdateLanguage sets that culture before
      /// calling LocalizeControl.
      /// </summary>
      private ResourceManager            m_ResManager;          // resources

      /// <summary>
      /// Update Language
      /// </summary>
      /// <param name="Language">language Id</param>
      public void UpdateLanguage(LANGUAGE_ID Language)
      {
         string strIsoCode=null;

         // Each language ID picks a culture name. RUSSIAN, CHINESE and any unlisted value fall
         // through to en-US and set the local Language to ENGLISH_USA, and SPANISH_BR selects
         // pt-PT.
         switch(Language)
         {
            case LANGUAGE_ID.ENGLISH_USA:
               strIsoCode="en-US";
               break;
            case LANGUAGE_ID.ITALIAN_ITALY:
               strIsoCode="it-IT";
               break;
            case LANGUAGE_ID.SPANISH_SPAIN:
               strIsoCode="es-ES";
               break;
            case LANGUAGE_ID.SPANISH_BR:
               strIsoCode="pt-PT";
               break;
            case LANGUAGE_ID.FRENCH_FRANCE:
               strIsoCode="fr-FR";
               break;
            case LANGUAGE_ID.RUSSIAN:
            case LANGUAGE_ID.CHINESE:
            // default
            default:
               Language=LANGUAGE_ID.ENGLISH_USA;
               strIsoCode="en-US";
               break;
            case LANGUAGE_ID.GERMAN_GERMANY:
               strIsoCode="de-DE";
               break;
         }


         // Both the UI culture, used for resource lookup, and the formatting culture of the
         // calling thread change. Later GetString calls on this thread, such as the needle tooltip
         // in HoveredItemChanged, use the same culture.
         Thread.CurrentThread.CurrentUICulture = new CultureInfo(strIsoCode);
         Thread.CurrentThread.CurrentCulture = new CultureInfo(strIsoCode);
         LocalizeControl();
         // Makes the next switch to the View tab resend the ribbon height to the main window; see
         // RibbonControl_TabPageChanged.
         m_ChangedLanguage = true;
      } // UpdateLanguage

      /// <summary>
      /// Get visual theme name
      /// </summary>
      /// <returns>visul theme name</returns>
      public string GetVisualTheme()
      {
         // Returns null when nothing is selected; the cast expects the items to be strings.
         return (string)this.comboBox1.SelectedItem;
      } // GetVisualTheme

      /// <summary>
      /// Set Document Title
      /// </summary>
      /// <param name="Title">Full Document title</param>
      public void SetTitle(string Title)
      {
         this.label2.Text = Title;
      } // SetTitle

      /// <summary>
      /// Set Panel Visible
      /// </summary>
      /// <param name="Visible">set Visible</param>
      public void SetPanelTitleVisible(bool Visible)
      {
         this.panel1.Visible = Visible;
      } // SetPanelTitleVisible

      /// <summary>
      /// Set Panel Buttons Visible
      /// </summary>
      /// <param name="Visible">set Visible</param>
      public void SetPanelButtonsVisible(bool Visible)
      {
         this.panel2.Visible = Visible;
      } // SetPanelButtonsVisible


      /// <summary>
      /// Add open new Document Title
      /// </summary>
      /// <param name="FileName">file name</param>
      public void AddOpenDocument(string FileName)
      {
         Elegant.Ui.ToggleButton tb=null;
	      // Entries are matched by text everywhere, so adding the same name twice leaves two
	      // entries, of which only the first is found by RemoveOpenDocument and
	      // Document_PressedChanged.
	      tb = new Elegant.Ui.ToggleButton();
	      tb.Text = FileName;
	      // Pressing the entry sends its index to the main window through Document_PressedChanged.
	      tb.PressedChanged += new System.EventHandler(this.Document_PressedChanged);
	      this.popupMenu7.Items.Add(tb);
      }

      /// <summary>
      /// Remove open Document
      /// </summary>
      /// <param name="FileName">file name</param>
      public void RemoveOpenDocument(string FileName)
      {
         int i;
         Elegant.Ui.ToggleButton tb=null;
         tb=null;

         i=0;
         // Stops at the first entry whose Text equals FileName; a name that is not in the list
         // leaves the menu unchanged.
         while(i<this.popupMenu7.Items.Count)
         {
            if(this.popupMenu7.Items[i].Text == FileName)
            {
               // The items are cast to ToggleButton, the type AddOpenDocument creates.
               tb = (Elegant.Ui.ToggleButton)this.popupMenu7.Items[i];
               break;
            }
            i++;
         }
         if(tb!=null)
            this.popupMenu7.Items.Remove(tb);
      }

      /// <summary>
      /// State list that comboBox2 is bound to, so a list index equals a combo index. It is null
      /// until InitializeComboState runs, and State_Changed replaces it with a reordered copy.
      /// </summary>
      private List<ComboItem> m_dsComboState;


      /// <summary>
      /// Init Combo State
      /// </summary>      
      private void InitializeComboState()
      {
         // This has to run before DeleteStates, AddState, ExistState, SelectState or GetState,
         // which all use the list without a null check.
         m_dsComboState = new List<ComboItem>();

         // ItemImage and Text name properties of ComboItem, from which the combo reads each item's
         // image and caption.
         comboBox2.ItemImagePropertyName = "ItemImage";
         comboBox2.DisplayMember         = "Text";
         comboBox2.ItemHeight            = 40;
         // Nothing is bound yet; AssignDataSource_State binds the list once it has been filled.
         comboBox2.DataSource            = null;

      } // InitializeComboState


      /// <summary>
      /// Delete States.
      /// </summary>
      public void DeleteStates()
      {
         // The combo is not rebound here; AssignDataSource_State has to be called to show the
         // emptied list.
         m_dsComboState.Clear();
      }

      /// <summary>
      /// Add State; shown after AssignDataSource_State.
      /// </summary>
      /// <param name="Text">state name</param>
      /// <param name="ID">state Id</param>
      public void AddState(string Text, int ID)
      {
         // IDs are not checked for duplicates; ExistState can be used first.
         m_dsComboState.Add(new ComboItem(Text, ID));
      } // AddState

      /// <summary>
      /// Refresh to DataSource
      /// </summary>
      public void AssignDataSource_State()
      {

         // Clearing DataSource first turns the next assignment into a new binding, even when
         // m_dsComboState is the same list object as before, so that items added or removed since
         // then are picked up.
         this.comboBox2.DataSource = null;
         this.comboBox2.ItemImagePropertyName = "ItemImage";
         this.comboBox2.DisplayMember = "Text";
         // Binding can move the selection, and the flag keeps State_Changed from notifying the
         // main window or reordering the list while it happens.
         this.m_LockChanged = true;
         this.comboBox2.DataSource = m_dsComboState;
         this.m_LockChanged = false;

      } // AssignDataSource_State

      /// <summary>
      /// Get Selected State
      /// </summary>
      /// <returns>State ID</returns>
      public int GetState()
      {
         int n=0;
         ComboItem m_Rec = null;

         // Returns 0 when the list is empty or nothing is selected, the same value that a selected
         // item with ID 0 gives.
         if (m_dsComboState.Count > 0 && this.comboBox2.SelectedIndex != -1)
         {
            // SelectedIndex indexes m_dsComboState directly, which holds as long as the combo is
            // bound to this list.
            m_Rec = (ComboItem)this.m_dsComboState[this.comboBox2.SelectedIndex];
            n = m_Rec.ItemID;
         }
         return (n);
      } // GetState


      /// <summary>
      /// Exist State Id.
      /// </summary>
      /// <param name="ID">Id</param>
      /// <returns>if true Id find</returns>
      public bool ExistState(int ID)
      {
         bool bFind=false;
         int i = 0;
         // Linear scan that stops at the first item with the requested ID.
         while (i < this.m_dsComboState.Count && !bFind)
         {
            if (this.m_dsComboState[i].ItemID == ID)
               bFind = true;
            i++;
         }
         return(bFind);
      } // ExistState

      /// <summary>
      /// Set State On Combo
      /// </summary>
      /// <param name="ID">Id</param>
      public void SelectState(int ID)
      {
         int i = 0;
         // The loop does not break, so with repeated IDs the last match is selected, and an ID
         // that is not present leaves the selection as it was. Example: for IDs 4, 7, 4, asking
         // for ID 4 selects index 2.
         while (i < this.m_dsComboState.Count)
         {
            if (this.m_dsComboState[i].ItemID == ID)
               this.comboBox2.SelectedIndex = i;
            i++;
         }
         return;
      } // SelectState

      //// -------- Recent Color Function

      /// <summary>
      /// Add New Color Needle
      /// </summary>
      /// <param name="RGBColor">rgb color</param>
      /// <param name="ID">Color Id</param>
      public void AddColorNeedle(Int32 RGBColor, int ID)
      {
         ColorItem myCol = null;
         Color myColor;
         myColor = new Color();
         // The lowest byte of RGBColor is treated as red, so reading it with FromArgb puts red
         // into B, and the ColorItem is built with B and R swapped back. Example: 0x000000FF gives
         // B = 255 and becomes pure red. The top byte is dropped, and the result has alpha 255.
         myColor = Color.FromArgb(RGBColor);
         // The ID is stored as the item's tooltip text, which GetCurrentColorNeedle and
         // HoveredItemChanged parse back, and the item goes into the StandardColors category.
         myCol = new Elegant.Ui.ColorItem(Color.FromArgb(myColor.B, myColor.G, myColor.R), ID.ToString(), "StandardColors");
         // Items are appended, so when needles are added in ID order starting at 0, an item's
         // index equals its ID, which SelectColorNeedle relies on.
         BackgroundColorPicker.Items.Add(myCol);
      } // AddColorNeedle

      /// <summary>
      /// Delete Color
      /// </summary>
      public void DeleteColorNeedle()
      {
         DropDownColorPicker picker;
         picker = this.BackgroundColorPicker;
         // Removes every item, recent colors included; RestoreRecentColors can add the recent ones
         // back from m_RecentCol.
         picker.Items.Clear();
      }

      /// <summary>
      /// Select Color Needle on Color picker
      /// </summary>
      /// <param name="ID">ID</param>
      /// <param name="Brand">brand Name</param>
      public void SelectColorNeedle(int ID, string Brand)
      {
         ColorItem tp = null;
         GalleryItemCategory t=null;
         string s=null;
         DropDownColorPicker dx;
         // With no items nothing changes, neither the selection nor the caption nor the brand.
         if (BackgroundColorPicker.Items.Count != 0)
         {
            // The selection is changed under the lock, so ColorChanged neither notifies the main
            // window nor records a recent color for it.
            this.LockChanged = true;
            // ID is used as an item index, not looked up by tooltip text, so it has to be a valid
            // index into Items.
            tp = ((ColorItem)(BackgroundColorPicker.Items[ID]));
            BackgroundColorPicker.SelectedItem = tp;
            BackgroundColorPicker.SelectedColor = tp.Color;
            BackgroundColorPicker.RecentColor = BackgroundColorPicker.SelectedColor;
            this.LockChanged = false;
            int P,P2;
            // Keeps the caption up to and including its first space and appends the one-based
            // needle number. Example: Text "Needle 3" with ID 4 becomes "Needle 5". Without a
            // space, IndexOf gives -1, Remove(0) empties the string and the text becomes just "5".
            P2 = BackgroundColorPicker.Text.IndexOf(" ");
            s = BackgroundColorPicker.Text.Remove(P2 + 1);
            P = ID + 1;
            BackgroundColorPicker.Text = s + P.ToString();

            if (!string.IsNullOrEmpty(Brand))
            {
               // Category 1 takes the brand as its caption; category 0 keeps the recent-colors
               // caption set in LocalizeControl.
               t = this.BackgroundColorPicker.ItemCategories[1];
               t.Caption = Brand;
            }
         }

      }

      /// <summary>
      /// Restore Recent Color
      /// </summary>
      public void RestoreRecentColors()
      {
         int n = 0;
         // Adds the first RecentColorCount entries of m_RecentCol to the picker again, for example
         // after DeleteColorNeedle has cleared the items; calling it while they are still present
         // adds them a second time.
         while (n < BackgroundColorPicker.RecentColorCount)
         {

            BackgroundColorPicker.Items.Add(m_RecentCol.GetValue(n));
            n++;
         }
      } // RestoreRecentColors

      /// <summary>
      /// Delete Recent Color Picker
      /// </summary>
      public void DeleteRecentColors()
      {
         // Only the count is reset. m_RecentCol keeps its old entries, which are no longer read
         // and are overwritten as new colors are chosen, and items already added to the picker
         // stay where they are.
         BackgroundColorPicker.RecentColorCount=0;
      } // DeleteRecentColors

      /// <summary>
      /// Get Selected Needle Color Id
      /// </summary>
      public int GetCurrentColorNeedle()
      {
         String s = null;
         // Expects the selected item to be a ColorItem whose tooltip holds the needle ID as text;
         // text that does not parse yields 0.
         s = ((ColorItem)this.BackgroundColorPicker.SelectedItem).TooltipText;
         int x;
         Int32.TryParse(s, out x);
         return x;
      } // GetCurrentColorNeedle

      // --------------  Current System

      /// <summary>
      /// Set tGroup current System Visible
      /// </summary>
      public void SetVisibleGrpCurrentSystem()
      {
         this.GrpSystem.Visible = true;
      } // SetVisibleGrpCurrentSystem

      /// <summary>
      /// Update Current  System Name
      /// </summary>
      /// <param name="Text">The text</param>
      public void SetCurrentSystem(String Text)
      {
         this.lblCurrentSystem.Text = Text;
      } // SetCurrentSystem

#region VSDESIGNER


      /// <summary>
      /// Sets every localized caption from m_ResManager for the current UI culture, then copies
      /// captions into Name and loads the tooltip strings; any exception shows its text in a
      /// message box and leaves the remaining controls as they were.
      /// </summary>
      private void LocalizeControl()
      {
         try
         {
            ///////////////////////////////////////////////////
            /// External functions
            /// //////////////////////////////////////////////
            /// 

            // File
            this.BtnFileNew.Text          = m_ResManager.GetString("_New");
            // File captions; the _New key is read again later for button53 on the Embroidery tab.
            this.BtnFileOpen.Text         = m_ResManager.GetString("_Open");
            this.BtnFileOpenArchive.Text  = m_ResManager.GetString("_OpenArchive");
            this.BtnFileClose.Text        = m_ResManager.GetString("_Close");
            this.BtnFileSave.Text         = m_ResManager.GetString("_Save");
            this.BtnFileSaveAs.Text       = m_ResManager.GetString("_SaveAs");
            this.BtnFilePrint.Text        = m_ResManager.GetString("_Print");

            this.BtnOpenBackupFile.Text   = m_ResManager.GetString("_OpenBackup");

            //// View
            this.TabView.Text    = m_ResManager.GetString("_ViewHelp");
            this.button65.Text   = m_ResManager.GetString("_NewWindow");
            this.button69.Text   = m_ResManager.GetString("_Cascade");
            this.button68.Text   = m_ResManager.GetString("_TileHorz");
            this.button67.Text   = m_ResManager.GetString("_TileVert");
            this.button66.Text   = m_ResManager.GetString("_Arrange");

            this.BtnTreeView.Text     = m_ResManager.GetString("_TreeView");
            this.BtnStitchesView.Text = m_ResManager.GetString("_StitchesView");
            this.BtnAerialView.Text   = m_ResManager.GetString("_AerialView");

            // Help
            this.GrpHelp.Text = m_ResManager.GetString("_Help");
            this.BtnAppAbout.Text         = m_ResManager.GetString("_About");
            this.BtnRegistration.Text     = m_ResManager.GetString("_Registration");
            this.BtnReleaseNotes.Text     = m_ResManager.GetString("_ReleaseNotes");
            this.BtnHelp.Text             = m_ResManager.GetString("_HelpUP");
            this.BtnRemoteSupport.Text    = m_ResManager.GetString("_RemoteSupport");


            // Draw
            this.TabDraw.Text = m_ResManager.GetString("_TabDrawName");
            this.GrpDrawTools.Text = m_ResManager.GetString("_DrawTools");
            this.GrpSelectors.Text = m_ResManager.GetString("_Selectors");
            // These selector captions stay as set here in Text, but their Name is replaced at the
            // end by the tooltip strings.
            this.BtnSelectorWorkTool.Text = m_ResManager.GetString("_SImpleSel");
            this.BtnSelectorExtended.Text = m_ResManager.GetString("_ShapeSel");
            this.BtnSelectorStitches.Text = m_ResManager.GetString("_StitchSel");

            this.GrpShAlgebra.Text = m_ResManager.GetString("_ShAlgebra");
            // The shape algebra and shape tool captions are fixed abbreviations that stay the same
            // in every language; only their tooltips, loaded below, are localized.
            this.BtnDifferenceShapeTool.Text = "Diff.";
            this.BtnContourShapeTool.Text = "Sum";
            this.BtnIntersectionShapeTool.Text = "Int.";
            // ChkPreservShapes shows the _DelSource text, and the _Activate text labels both
            // ChkActivateShape and BtnSetActivateShape.
            this.ChkPreservShapes.Text = m_ResManager.GetString("_DelSource");
            this.ChkActivateShape.Text = m_ResManager.GetString("_Activate");


            this.GrpShTools.Text = m_ResManager.GetString("_ShTools");
            this.BtnShapeParallel.Text = "Par.";
            this.BtnShapeDuplicate.Text = "Dupl.";
            this.BtnContourExtShapeTool.Text = m_ResManager.GetString("_Contour");
            this.BtnSetActivateShape.Text = m_ResManager.GetString("_Activate");

            this.GrpView.Text = m_ResManager.GetString("_View");

            this.GrpFunctions.Text = m_ResManager.GetString("_Functions");
            this.BtnFunctTrim.Text = m_ResManager.GetString("_Trim");
            this.BtnFunctFrameOut.Text = m_ResManager.GetString("_FrameOut");
            this.BtnFunctFrameOutCutBridge.Text = m_ResManager.GetString("_LaserCut");
            this.BtnFunctChenilleEnd.Text = m_ResManager.GetString("_ChenilleM");
            this.BtnFunctChenilleStart.Text = m_ResManager.GetString("_ChenilleP");
            this.BtnFunctSequinStart.Text = m_ResManager.GetString("_PaillP");
            this.BtnFunctSequinEnd.Text = m_ResManager.GetString("_PaillM");
            this.BtnFunctHighSpeed.Text = m_ResManager.GetString("_SpeedP");
            this.BtnFunctLowSpeed.Text = m_ResManager.GetString("_SpeedM");

            this.GrpGenTools.Text = m_ResManager.GetString("_GenTools");
            this.BtnGridOrigin.Text = m_ResManager.GetString("_GridOrig");
            this.BtnMeasure.Text = m_ResManager.GetString("_Meter");


            this.GrpEmbrTools.Text = m_ResManager.GetString("_EmbTools");
            this.BtnDeactivate.Text = m_ResManager.GetString("_Deactivate");
            this.BtnEmbroideryReverse.Text = m_ResManager.GetString("_Reverse");
            this.BtnEmbrActiveAll.Text = m_ResManager.GetString("_ActiveAll");
            this.BtnEmbroideryFind.Text = m_ResManager.GetString("_Find");


            // Edit
            this.TabEdit.Text = m_ResManager.GetString("_Edit");
            this.GrpEdit.Text = m_ResManager.GetString("_EditUP");
            this.BtnCut.Text = m_ResManager.GetString("_Cut");
            this.BtnCopy.Text = m_ResManager.GetString("_Copy");
            this.BtnPaste.Text = m_ResManager.GetString("_Paste");
            this.checkBox1.Text = m_ResManager.GetString("_PasteOffset");
            this.BtnSelectAll.Text = m_ResManager.GetString("_SelectAll");

            this.GrpInsert.Text = m_ResManager.GetString("_Insert");

            this.BtnInsertImage.Text = m_ResManager.GetString("_Image");
            this.BtnInsertEmbroidery.Text = m_ResManager.GetString("_Embroidery");
            this.BtnInsertFrame.Text = m_ResManager.GetString("_Frame");
            this.BtnInsertMachineFrame.Text = m_ResManager.GetString("_MachineFrame");

            this.GrpEmbroidery.Text = m_ResManager.GetString("_Embroidery");
            this.BtnParamCopy.Text = m_ResManager.GetString("_CopyParam");
            this.BtnParamPaste.Text = m_ResManager.GetString("_PasteParam");

            // IMPEXP
            this.TabImpExp.Text = m_ResManager.GetString("_ImpExp");
            this.GrpEmbroideryExport.Text = m_ResManager.GetString("_EmbExport");
            this.BtnExpEmbMachine.Text = m_ResManager.GetString("_EmbMachine");


            this.GrpEmbImport.Text = m_ResManager.GetString("_EmbImport");

            this.GrpShapeExport.Text = m_ResManager.GetString("_ShExport");
            this.BtnFileExpShapes.Text = m_ResManager.GetString("_ShOnly");
            this.BtnFileExpAllShapes.Text = m_ResManager.GetString("_ShEmbr");

            this.GrpApplications.Text = m_ResManager.GetString("_Applications");

            // TAB SETTINGS
            this.TabSettings.Text = m_ResManager.GetString("_Settings");
            this.BtnControlPanel.Text = m_ResManager.GetString("_ControlPanel");
            this.dropDown4.Text = m_ResManager.GetString("_AdvDataConfig");
            this.button48.Text = m_ResManager.GetString("_ThreadsMan");
            this.button49.Text = m_ResManager.GetString("_PunchParMan");
            this.button50.Text = m_ResManager.GetString("_DevicesMan");
            this.splitButton1.Text = m_ResManager.GetString("_ProgrOpt");
            this.button10.Text = m_ResManager.GetString("_EnableOpt");
            this.button11.Text = m_ResManager.GetString("_EnableOptFile");
            this.button12.Text = m_ResManager.GetString("_ViewOptStatus");
            this.BtnPreferences.Text = m_ResManager.GetString("_Configuration");

            // EMBROIDERY
            this.TabEmbroidery.Text = m_ResManager.GetString("_Embroidery");
            this.BtnEmbProperties.Text = m_ResManager.GetString("_Properties");
            this.BtnEmbSaveParameters.Text = m_ResManager.GetString("_UpdStyle");
            this.BtnParInternalArea.Text = m_ResManager.GetString("_IntAreaPar");
            this.BtnEmbReferencePoints.Text = m_ResManager.GetString("_MotRefPoints");
            this.BtnEmbCleanShortStitches.Text = m_ResManager.GetString("_CleanShortSt");
            this.BtnEmbStitchOutline.Text = m_ResManager.GetString("_StitchOutline");
            this.dropDown3.Text = m_ResManager.GetString("_NameDrop");
            this.button62.Text = m_ResManager.GetString("_NameDropEn");
            this.button63.Text = m_ResManager.GetString("_NameDropDel");
            this.button64.Text = m_ResManager.GetString("_NameDropRead");
            this.dropDown9.Text = m_ResManager.GetString("_NeedlesMan");
            this.button56.Text = m_ResManager.GetString("_NeedleRearrange");
            this.button57.Text = m_ResManager.GetString("_NeedlestoStop");
            this.button58.Text = m_ResManager.GetString("_StoptoNeedles");
            this.dropDown8.Text = m_ResManager.GetString("_Backgrounds");
            this.button53.Text = m_ResManager.GetString("_New");
            this.button54.Text = m_ResManager.GetString("_Modify");
            this.button55.Text = m_ResManager.GetString("_SelImage");

            this.btnSetSystem.Text = m_ResManager.GetString("_SetSystem");
            this.GrpSystem.Text = m_ResManager.GetString("_GrpSystem");

            ///////////////////////////////////////////////////
            /// Internal functions
            /// //////////////////////////////////////////////
            ///

            // Menu APP
            this.applicationMenu1.ExitButtonText = m_ResManager.GetString("_AppExit");

            // Theme
            this.comboBox1.LabelText = m_ResManager.GetString("_Theme");
            // Colors
            this.BackgroundColorPicker.Text = m_ResManager.GetString("_Needle");
            // The needle picker caption set just above is the prefix that SelectColorNeedle and
            // ColorChanged keep up to its first space.
            this.m_recentDocumentsControl.Caption = m_ResManager.GetString("_RecentFiles");
            // Category 0 of the color picker gets the recent-colors caption, while
            // SelectColorNeedle later sets category 1 to the brand name.
            this.BackgroundColorPicker.ItemCategories[0].Caption = m_ResManager.GetString("_RecentColors");


            // Set Public control name
            this.BtnFileNew.Name = this.BtnFileNew.Text;
            // Each Name becomes the localized caption just set, so these control names change with
            // the language, and anything that finds a control by Name has to use the caption of
            // the current language.
            this.BtnFileOpen.Name = this.BtnFileOpen.Text;
            this.BtnFileOpenArchive.Name = this.BtnFileOpenArchive.Text;
            this.BtnFileClose.Name = this.BtnFileClose.Text;
            this.BtnFileSave.Name = this.BtnFileSave.Text;
            this.BtnFileSaveAs.Name = this.BtnFileSaveAs.Text;
            this.BtnFilePrint.Name = this.BtnFilePrint.Text;

            this.BtnOpenBackupFile.Name = this.BtnOpenBackupFile.Text;


            //// View
            this.TabView.Name = this.TabView.Text;
            this.button65.Name = this.button65.Text;
            this.button69.Name = this.button69.Text;
            this.button68.Name = this.button68.Text;
            this.button67.Name = this.button67.Text;
            this.button66.Name = this.button66.Text;

            this.BtnTreeView.Name = this.BtnTreeView.Text;
            this.BtnStitchesView.Name = this.BtnStitchesView.Text;
            this.BtnAerialView.Name = this.BtnAerialView.Text;

            // Help
            this.GrpHelp.Name = this.GrpHelp.Text;
            this.BtnAppAbout.Name = this.BtnAppAbout.Text;
            this.BtnRegistration.Name = this.BtnRegistration.Text;
            this.BtnReleaseNotes.Name = this.BtnReleaseNotes.Text;
            this.BtnHelp.Name = this.BtnHelp.Text;
            this.BtnRemoteSupport.Name = this.BtnRemoteSupport.Text;


            // Draw
            this.TabDraw.Name = this.TabDraw.Text;
            this.GrpDrawTools.Name = this.GrpDrawTools.Text;
            this.GrpSelectors.Name = this.GrpSelectors.Text;
            this.BtnSelectorWorkTool.Name = this.BtnSelectorWorkTool.Text;
            this.BtnSelectorExtended.Name = this.BtnSelectorExtended.Text;
            this.BtnSelectorStitches.Name = this.BtnSelectorStitches.Text;

            this.GrpShAlgebra.Name = this.GrpShAlgebra.Text;
            this.BtnDifferenceShapeTool.Name = this.BtnDifferenceShapeTool.Text;
            this.BtnContourShapeTool.Name = this.BtnContourShapeTool.Text;
            this.BtnIntersectionShapeTool.Name = this.BtnIntersectionShapeTool.Text;
            this.ChkPreservShapes.Name = this.ChkPreservShapes.Text;
            this.ChkActivateShape.Name = this.ChkActivateShape.Text;


            this.GrpShTools.Name = this.GrpShTools.Text;
            this.BtnShapeParallel.Name = this.BtnShapeParallel.Text;
            this.BtnShapeDuplicate.Name = this.BtnShapeDuplicate.Text;
            this.BtnContourExtShapeTool.Name = this.BtnContourExtShapeTool.Text;
            this.BtnSetActivateShape.Name = this.BtnSetActivateShape.Text;

            this.GrpView.Name = this.GrpView.Text;

            this.GrpFunctions.Name = this.GrpFunctions.Text;
            this.BtnFunctTrim.Name = this.BtnFunctTrim.Text;
            this.BtnFunctFrameOut.Name = this.BtnFunctFrameOut.Text;
            this.BtnFunctFrameOutCutBridge.Name = this.BtnFunctFrameOutCutBridge.Text;
            this.BtnFunctChenilleEnd.Name = this.BtnFunctChenilleEnd.Text;
            this.BtnFunctChenilleStart.Name = this.BtnFunctChenilleStart.Text;
            this.BtnFunctSequinStart.Name = this.BtnFunctSequinStart.Text;
            this.BtnFunctSequinEnd.Name = this.BtnFunctSequinEnd.Text;
            this.BtnFunctHighSpeed.Name = this.BtnFunctHighSpeed.Text;
            this.BtnFunctLowSpeed.Name = this.BtnFunctLowSpeed.Text;

            this.GrpGenTools.Name = this.GrpGenTools.Text;
            this.BtnGridOrigin.Name = this.BtnGridOrigin.Text;
            this.BtnMeasure.Name = this.BtnMeasure.Text;


            this.GrpEmbrTools.Name = this.GrpEmbrTools.Text;
            this.BtnDeactivate.Name = this.BtnDeactivate.Text;
            this.BtnEmbroideryReverse.Name = this.BtnEmbroideryReverse.Text;
            this.BtnEmbrActiveAll.Name = this.BtnEmbrActiveAll.Text;
            this.BtnEmbroideryFind.Name = this.BtnEmbroideryFind.Text;


            // EDIT
            this.TabEdit.Name = this.TabEdit.Text;
            this.GrpEdit.Name = this.GrpEdit.Text;
            this.BtnCut.Name = this.BtnCut.Text;
            this.BtnCopy.Name = this.BtnCopy.Text;
            this.BtnPaste.Name = this.BtnPaste.Text;
            this.checkBox1.Name = this.checkBox1.Text;
            this.BtnSelectAll.Name = this.BtnSelectAll.Text;

            this.GrpInsert.Name = this.GrpInsert.Text;

            this.BtnInsertImage.Name = this.BtnInsertImage.Text;
            this.BtnInsertEmbroidery.Name = this.BtnInsertEmbroidery.Text;
            this.BtnInsertFrame.Name = this.BtnInsertFrame.Text;
            this.BtnInsertMachineFrame.Name = this.BtnInsertMachineFrame.Text;

            this.GrpEmbroidery.Name = this.GrpEmbroidery.Text;
            this.BtnParamCopy.Name = this.BtnParamCopy.Text;
            this.BtnParamPaste.Name = this.BtnParamPaste.Text;


            this.TabImpExp.Name = this.TabImpExp.Text;
            this.GrpEmbroideryExport.Name = this.GrpEmbroideryExport.Text;
            this.BtnExpEmbMachine.Name = this.BtnExpEmbMachine.Text;


            this.GrpEmbImport.Name = this.GrpEmbImport.Text;

            this.GrpShapeExport.Name = this.GrpShapeExport.Text;
            this.BtnFileExpShapes.Name = this.BtnFileExpShapes.Text;
            this.BtnFileExpAllShapes.Name = this.BtnFileExpAllShapes.Text;

            this.GrpApplications.Name = this.GrpApplications.Text;


            // Settings
            this.TabSettings.Name = this.TabSettings.Text;
            this.BtnControlPanel.Name = this.BtnControlPanel.Text;
            this.dropDown4.Name = this.dropDown4.Text;
            this.button48.Name = this.button48.Text;
            this.button49.Name = this.button49.Text;
            this.button50.Name = this.button50.Text;
            this.splitButton1.Name = this.splitButton1.Text;
            this.button10.Name = this.button10.Text;
            this.button11.Name = this.button11.Text;
            this.button12.Name = this.button12.Text;
            this.BtnPreferences.Name = this.BtnPreferences.Text;

            // EMBROIDERY
            this.TabEmbroidery.Name = this.TabEmbroidery.Text;
            this.BtnEmbProperties.Name = this.BtnEmbProperties.Text;
            this.BtnEmbSaveParameters.Name = this.BtnEmbSaveParameters.Text;
            this.BtnParInternalArea.Name = this.BtnParInternalArea.Text;
            this.BtnEmbReferencePoints.Name = this.BtnEmbReferencePoints.Text;
            this.BtnEmbCleanShortStitches.Name = this.BtnEmbCleanShortStitches.Text;
            this.BtnEmbStitchOutline.Name = this.BtnEmbStitchOutline.Text;
            this.dropDown3.Name = this.dropDown3.Text;
            this.button62.Name = this.button62.Text;
            this.button63.Name = this.button63.Text;
            this.button64.Name = this.button64.Text;
            this.dropDown9.Name = this.dropDown9.Text;
            this.button56.Name = this.button56.Text;
            this.button57.Name = this.button57.Text;
            this.button58.Name = this.button58.Text;
            this.dropDown8.Name = this.dropDown8.Text;
            this.button53.Name = this.button53.Text;
            this.button54.Name = this.button54.Text;
            this.button55.Name = this.button55.Text;

            // From here on the names are fixed strings that do not depend on the language.
            this.BtnFocus.Name = "Return to Focus";
            this.BtnQuasaVia.Name = "QuasaVia";
            this.BtnFocusApp.Name = "Focus";


            // The import, export, extra insert, undo, redo and stop/sequin function buttons get no
            // caption here, only these fixed names.
            this.BtnImpFloppy.Name = "ImportFloppyDisk";
            this.BtnImpTapeReader.Name = "ImportTapeReader";

            this.BtnExpHappyLink.Name = "ExportHappyLink";
            this.BtnExpTapePuncher.Name = "ExportTapePuncher";
            this.BtnExpFloppy.Name = "ExportFile";

            this.BtnInsertImageFromScanner.Name = "InsertImageFromScanner";
            this.BtnInsertMetaFileEmf.Name = "InsertMetaFileEmf";
            this.BtnInsertMetafileWmf.Name = "InsertMetaFileWmf";
            this.BtnInsertHpgl.Name = "InsertHpgl";

            this.BtnUndo.Name = "Undo";
            this.BtnRedo.Name = "Redo";

            this.BtnFunctStop.Name = "FunctionStop";
            this.BtnFunctSequinDrop.Name = "FunctionSequinDrop";
            this.BtnFunctSequinDrop2.Name = "FunctionSequinDrop2";
            this.btnSetSystem.Name = this.btnSetSystem.Text;

            // Each tooltip string is kept in its field for the MouseEnter handlers and also
            // written to the button's Name. This replaces the caption-based Name set above for
            // buttons such as BtnSelectorWorkTool, BtnDifferenceShapeTool and BtnDeactivate.
            m_ToolTipBtnPolyline = (m_ResManager.GetString("_ToolTipPolyline"));
            this.BtnDrawCurve.Name = m_ToolTipBtnPolyline;
            m_ToolTipBtnCircle = (m_ResManager.GetString("_ToolTipCircle"));
            this.BtmDrawEllipse.Name = m_ToolTipBtnCircle;
            m_ToolTipBtnRect = (m_ResManager.GetString("_ToolTipRectangle"));
            this.BtnDrawRectangle.Name = m_ToolTipBtnRect;
            m_ToolTipBtnPolygon = (m_ResManager.GetString("_ToolTipPolygon"));
            this.BtnDrawPolygon.Name = m_ToolTipBtnPolygon;
            m_ToolTipBtnOutline = (m_ResManager.GetString("_ToolTipOutline"));
            this.BtnDrawOutline.Name = m_ToolTipBtnOutline;
            m_ToolTipBtnText = (m_ResManager.GetString("_ToolTipText"));
            this.BtnDrawText.Name = m_ToolTipBtnText;
            m_ToolTipStitchSel = (m_ResManager.GetString("_ToolTipStitchSel"));
            this.BtnSelectorStitches.Name = m_ToolTipStitchSel;
            m_ToolTipExtSel = (m_ResManager.GetString("_ToolTipExtSel"));
            this.BtnSelectorExtended.Name = m_ToolTipExtSel;
            m_ToolTipSimpSel = (m_ResManager.GetString("_ToolTipSimpSel"));
            this.BtnSelectorWorkTool.Name = m_ToolTipSimpSel;
            m_ToolTipBtnZoomIn2 = (m_ResManager.GetString("_ToolTipZoomIn"));
            this.BtnZoomBoxIn.Name = m_ToolTipBtnZoomIn2;
            m_ToolTipBtnZoomOut2 = (m_ResManager.GetString("_ToolTipZoomOut"));
            this.BtnZoomBoxOut.Name = m_ToolTipBtnZoomOut2;
            m_ToolTipBtnZoomAll2 = (m_ResManager.GetString("_ToolTipZoomAll"));
            this.BtnZoomAll.Name = m_ToolTipBtnZoomAll2;
            m_ToolTipBtnZoomBox2 = (m_ResManager.GetString("_ToolTipZoomBox"));
            this.BtnZoomBox.Name = m_ToolTipBtnZoomBox2;
            m_ToolTipBtnShDiff2 = (m_ResManager.GetString("_ToolTipShDiff"));
            this.BtnDifferenceShapeTool.Name = m_ToolTipBtnShDiff2;
            m_ToolTipBtnShInt2 = (m_ResManager.GetString("_ToolTipShInt"));
            this.BtnIntersectionShapeTool.Name = m_ToolTipBtnShInt2;
            m_ToolTipBtnShSum2 = (m_ResManager.GetString("_ToolTipShSum"));
            this.BtnContourShapeTool.Name = m_ToolTipBtnShSum2;
            m_ToolTipBtnShPar = (m_ResManager.GetString("_ToolTipShPar"));
            this.BtnShapeParallel.Name = m_ToolTipBtnShPar;

            m_ToolTipBtnShDup = (m_ResManager.GetString("_ToolTipShDup"));
            this.BtnShapeDuplicate.Name = m_ToolTipBtnShDup;

            m_ToolTipBtnViewImg2 = (m_ResManager.GetString("_ToolTipViewImg"));
            this.BtnViewImages.Name = m_ToolTipBtnViewImg2;
            m_ToolTipBtnEmbViewReal2 = (m_ResManager.GetString("_ToolTipViewReal"));
            this.BtnShowAsReal.Name = m_ToolTipBtnEmbViewReal2;
            m_ToolTipBtnViewGrig2 = (m_ResManager.GetString("_ToolTipViewGrid"));
            this.BtnViewGrid.Name = m_ToolTipBtnViewGrig2;
            m_ToolTipBtnViewSnap2 = (m_ResManager.GetString("_ToolTipViewSnap"));
            this.BtnViewSnap.Name = m_ToolTipBtnViewSnap2;
            m_ToolTipBtnEmbViewStitches2 = (m_ResManager.GetString("_ToolTipViewStitches"));
            this.BtnViewStitches.Name = m_ToolTipBtnEmbViewStitches2;
            m_ToolTipBtnEmbViewConnections2 = (m_ResManager.GetString("_ToolTipViewConn"));
            this.BtnViewConnections.Name = m_ToolTipBtnEmbViewConnections2;
            m_ToolTipBtnEmbViewEmbroidery2 = (m_ResManager.GetString("_ToolTipViewEmbr"));
            this.BtnViewEmbroidery.Name = m_ToolTipBtnEmbViewEmbroidery2;
            m_ToolTipBtnEmbViewShapes2 = (m_ResManager.GetString("_ToolTipViewEmbShapes"));
            this.BtnViewExtShapes.Name = m_ToolTipBtnEmbViewShapes2;
            m_ToolTipBtnViewShapes2 = (m_ResManager.GetString("_ToolTipViewShapes"));
            this.BtnViewShapes.Name = m_ToolTipBtnViewShapes2;
            m_ToolTipBtnEmbViewFunctions2 = (m_ResManager.GetString("_ToolTipViewFunct"));
            this.BtnViewFunction.Name = m_ToolTipBtnEmbViewFunctions2;
            m_ToolTipViewPaill = (m_ResManager.GetString("_ToolTipViewPaill"));
            BtnViewPaillettes.Name = m_ToolTipViewPaill;
            m_ToolTipViewRulers = (m_ResManager.GetString("_ToolTipViewRulers"));
            this.BtnViewRulers.Name = m_ToolTipViewRulers;
            m_ToolTipAutPan = (m_ResManager.GetString("_ToolTipAutPan"));
            this.BtnAutomaticPan.Name = m_ToolTipAutPan;
            m_ToolTipRedraw = (m_ResManager.GetString("_ToolTipRedraw"));
            this.BtnRedraw.Name = m_ToolTipRedraw;
            m_ToolTipDisable = (m_ResManager.GetString("_ToolTipDisable"));
            this.BtnDeactivate.Name = m_ToolTipDisable;
            m_ToolTipReverse = (m_ResManager.GetString("_ToolTipReverse"));
            this.BtnEmbroideryReverse.Name = m_ToolTipReverse;
            m_ToolTipActAll = (m_ResManager.GetString("_ToolTipActAll"));
            this.BtnEmbrActiveAll.Name = m_ToolTipActAll;
            m_ToolTipParamCopy = (m_ResManager.GetString("_ToolTipParamCopy"));
            this.BtnParamCopy.Name = m_ToolTipParamCopy;
            m_ToolTipParamPaste = (m_ResManager.GetString("_ToolTipParamPaste"));
            this.BtnParamPaste.Name = m_ToolTipParamPaste;
            m_ToolTipSaveParam = (m_ResManager.GetString("_ToolTipSaveParam"));
            BtnEmbSaveParameters.Name = m_ToolTipSaveParam;
            m_ToolTip3D = (m_ResManager.GetString("_ToolTip3D"));
            // Btn3D gets only a tooltip-based name here; its caption is not set by this method.
            this.Btn3D.Name = m_ToolTip3D;
         }
         catch (Exception e)
         {
            // Any failure, such as a null m_ResManager, stops localization at that point and is
            // only reported in a message box; the method does not rethrow.
            MessageBox.Show(e.ToString());
         }

      }


      /// <summary>
      /// Save Quick Commands
      /// </summary>
      public void SaveQuickCommands()
      {
         // Save the quick access toolbar
         PersistentStateManager.SaveToIsolatedStorageForDomain();
      } // SaveQuickCommands

      /// <summary>
      /// Set Check Status to a control
      /// </summary>
      /// <param name="TagName">Control Name</param>
      /// <param name="Check">if true set</param>
      public void SetCheckUiControl(string TagName, bool Check)
      {
         int i;
         RibbonTabPage Pg = null;
         Control myCtrl = null;
         ApplicationMenu pMenu = null;
         bool bSet = false;
         IEnumerator myEnum=null;
         Control mainCtrl=null;
         Elegant.Ui.ToggleButton myBtn = null;
         Elegant.Ui.ToggleButton myBtn2 = null;
         Elegant.Ui.ToggleButton myBtn3 = null;

         pMenu = null;
         myEnum = null;
         myCtrl = null;
         mainCtrl = null;


         // The search order is the open application menu, then the quick access toolbar, then the
         // current tab page.
         Pg = MyRibbon.CurrentTabPage;

         bSet = false;
         myBtn = null;
         // check Application Menu
         pMenu = MyRibbon.ApplicationButtonPopup as Elegant.Ui.ApplicationMenu;
         // In the menu only a ToggleButton takes the Check value, but a matching item of another
         // type still ends the search.
         if (pMenu != null && pMenu.Visible)
         {
            myEnum = pMenu.Items.GetEnumerator();
            while (myEnum.MoveNext())
            {
               myCtrl = (Control)myEnum.Current;

               if ((myCtrl.Tag != null) && (myCtrl.Tag.ToString() == TagName))
               {
                  myBtn = myCtrl as Elegant.Ui.ToggleButton;
                  if (myBtn != null)
                  {
                     m_LockChanged = true;
                     myBtn.Pressed = Check;
                     m_LockChanged = false;
                  }
                  bSet = true;
                  break;
               }
            }
         }
         // check Quik Command
         if (!bSet)
         {
            // A match on the quick access toolbar does not set bSet, so the tab page is searched
            // as well, and a control there with the same Tag is updated too.
            for (i = 0; i < MyRibbon.QuickAccessToolbarControls.Count; i++)
            {
               mainCtrl = MyRibbon.QuickAccessToolbarControls[i];
               if ((mainCtrl.Tag != null) && (mainCtrl.Tag.ToString() == TagName))
               {
                  myBtn2 = mainCtrl as Elegant.Ui.ToggleButton;
                  if (myBtn2 != null)
                  {
                     m_LockChanged = true;
                     myBtn2.Pressed = Check;
                     m_LockChanged = false;
                  }
                  // Only the first toolbar control with that Tag is changed.
                  break;
               }
            }
         }
         // check Main Menu
         if (!bSet)
         {
            _SetCheckUiControl(Pg, TagName, Check);
         }
      }
        /// <summary>
        /// Set Check Ui control 
        /// </summary>
        /// <param name="mainCtrl">start control</param>
        /// <param name="TagName">Command User Interface Name</param>
        /// <param name="Check">if true set</param>
        private bool _SetCheckUiControl(Control mainCtrl, string TagName, bool Check)
      {
         // bRet stays true; comparing bSet with it below ends the walk at the first match.
         bool bRet = true;
         Control myCtrl;
         bool bSet = false;
         Elegant.Ui.ToggleButton myBtn = null;
         IEnumerator myEnum = null;
         Control.ControlCollection myColls = null;
         myEnum = null;
         myCtrl = null;
         Elegant.Ui.CheckBox myCheck = null;
         Elegant.Ui.CheckBox myCheck2 = null;
         Elegant.Ui.ToggleButton myBtn2 = null; ;
         myCheck2 = null;
         myBtn2 = null;
         myCheck = null;
         myBtn = null;


         bSet = false;
         myColls = mainCtrl.Controls;

         if (myColls != null && myColls.Count > 0)
         {
            myEnum = myColls.GetEnumerator();
            while (myEnum.MoveNext())
            {
               myCtrl = (Control)myEnum.Current;

               myColls = myCtrl.Controls;
               if (myColls != null)
               {
                  bSet = _SetCheckUiControl(myCtrl, TagName, Check);
               }
               else
               {
                  if (myCtrl.Tag.ToString() == TagName)
                  {
                     bSet = true;
                     myBtn2 = myCtrl as Elegant.Ui.ToggleButton;
                     if (myBtn2 != null)
                     {
                        m_LockChanged = true;
                        myBtn2.Pressed = Check;
                        m_LockChanged = false;
                     }
                     else
                     {
                        myCheck2 = myCtrl as Elegant.Ui.CheckBox;
                        if (myCheck2 != null)
                           myCheck2.Checked = Check;
                     }
                  }
               }
               // Stops at the first child whose subtree reports a match.
               if (bSet == bRet)
                  break;
            }
         }
         else if (mainCtrl.Tag != null)
         {
            // mainCtrl itself is compared only when it has no children.
            if (mainCtrl.Tag.ToString() == TagName)
            {
               bSet = true;
               myBtn = mainCtrl as Elegant.Ui.ToggleButton;
               if (myBtn != null)
               {
                  m_LockChanged = true;
                  myBtn.Pressed = Check;
                  m_LockChanged = false;
               }
               else
               {
                  myCheck = mainCtrl as Elegant.Ui.CheckBox;
                  if (myCheck != null)
                     myCheck.Checked = Check;
               }
            }
         }

         return bSet;
      }

      private void dropDown4_Click(object sender, EventArgs e)
      {

      }

#endregion

      private void RibbonControl_MinimizeClick(object sender, EventArgs e)
      {
         int a=0;
      } // RibbonControl_MinimizeClick

      unsafe private void RibbonControl_MinimizeChanged(object sender, EventArgs e)
      {
         if (m_pMainWnd != null)
         {
            // Sends code 1051 with the ribbon's minimum height and 0.
            // RibbonControl_QuickAccessMode and RibbonControl_TabPageChanged send the same code
            // with half that height.
            Size minSize = MyRibbon.MinimumSize;
            Module1.WndShapesDlg_CmdMainFrame__OnBtnCmdForms(m_pMainWnd, 1051, (uint)(minSize.Height), 0);
         }
      } // RibbonControl_MinimizeChanged

      private void RibbonControl_MouseClick(object sender, MouseEventArgs e)
      {
      } // RibbonControl_MouseClick


      private void toggleButton7_MouseEnter(object sender, EventArgs e)
      {
         // TimerToolTipStart records the position and starts the delay; the text set on the next
         // line is what TimerEventProc will show.
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipSimpSel;
      }

      /// <summary>
      /// tool tip event time
      /// </summary>
      /// <param name="sender">sender id</param>
      /// <param name="e">event</param>
      private static void TimerEventProc(Object sender, EventArgs e)
      {
         // Stopping first makes the timer one-shot, so later ticks do not show the tooltip again.
         m_ToolTipTimer.Stop();
	      // Shown for 2000 milliseconds at the position recorded when the timer started, not where
	      // the mouse is now.
	      m_ToolTip.Show(m_ToolTipString, m_ToolTipWnd, m_ToolTipPoint, 2000);
      }

      /// <summary>
      /// tooltip timer manager
      /// </summary>
      private void TimerToolTipStart()
      {
         // The timer is started before the position is recorded, which is harmless because a
         // Windows Forms timer cannot tick until this handler has returned.
         m_ToolTipTimer.Start();
         Point pg;
         // Control.MousePosition is in screen coordinates. PointToClient converts it to MyRibbon's
         // client area, and the 15-pixel offset moves the tooltip below and to the right of the
         // pointer. Example: screen point (400, 120) over a ribbon whose client origin is at
         // screen (100, 80) gives (300, 40), shown at (315, 55).
         pg = Control.MousePosition;
	      m_ToolTipWnd = this.MyRibbon;
	      m_ToolTipPoint = this.MyRibbon.PointToClient(pg);
	      m_ToolTipPoint.X = m_ToolTipPoint.X+15;
	      m_ToolTipPoint.Y = m_ToolTipPoint.Y+15;
      }


#region TOOLTIPVIEW
      /// <summary>
      /// Each MouseEnter handler below takes the same two steps, starting the delay and then
      /// setting the text; they differ only in the text they pick.
      /// </summary>
      private void BtnPolyline2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnPolyline;
      }

      /// <summary>
      /// Stopping cancels a tooltip still waiting on the timer, and Hide removes one already shown,
      /// for whichever button started it, since the timer, text and window are shared.
      /// </summary>
      private void BtnPolyline2_MouseLeave(object sender, EventArgs e)
      {
	      m_ToolTipTimer.Stop();
	      m_ToolTip.Hide(m_ToolTipWnd);
      }

      private void BtnCircle2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnCircle;
      }

      private void BtnRect2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnRect;
      }

      private void BtnPolygon2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnPolygon;
      }

      private void BtnOutline2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnOutline;
      }

      private void BtnText2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnText;
      }

      private void toggleButton1_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipStitchSel;
      }

      private void toggleButton4_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipExtSel;
      }

      private void tButtonZoomIn2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnZoomIn2;
      }

      private void tButtonZoomOut2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnZoomOut2;
      }

      private void tButtonZoomBox2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnZoomBox2;
      }

      private void tButtonZoomAll2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnZoomAll2;
      }

      private void tButtonShSum2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnShSum2;
      }

      private void tButtonShInt2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnShInt2;
      }

      private void tButtonShDiff2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnShDiff2;
      }

      private void button23_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnShPar;
      }

      private void button24_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnShDup;
      }

      private void tButtonViewImg2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnViewImg2;
      }

      private void tButtonViewGrig2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnViewGrig2;
      }

      private void tButtonViewShapes2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnViewShapes2;
      }

      private void tButtonViewSnap2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnViewSnap2;
      }

      private void tButtonEmbViewReal2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnEmbViewReal2;
      }

      private void tButtonEmbViewConnections2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnEmbViewConnections2;
      }

      private void tButtonEmbViewStitches2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnEmbViewStitches2;
      }

      private void tButtonEmbViewEmbroidery2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnEmbViewEmbroidery2;
      }

      private void tButtonEmbViewShapes2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnEmbViewShapes2;
      }

      private void tButtonEmbViewFunctions2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipBtnEmbViewFunctions2;
      }

      private void toggleButton8_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipViewPaill;
      }

      private void toggleButton9_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipViewRulers;
      }

      private void toggleButton10_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipAutPan;
      }

      private void button28_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipRedraw;
      }

      private void button17_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipDisable;
      }

      private void button18_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipReverse;
      }

      private void button19_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipActAll;
      }

      private void button29_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         // Shortcut hints such as this one are fixed text and are not localized, unlike the
         // tooltips loaded in LocalizeControl.
         m_ToolTipString = "(Ctrl+N)";
      }

      private void button30_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+O)";
      }

      private void button33_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+S)";
      }

      private void button35_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+P)";
      }

      private void tButtonShActivate2_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Alt+Shift+A)";
      }

      private void button27_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(F7)";
      }

      private void button9_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(F3)";
      }

      private void toggleButton13_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTip3D;
      }

      private void button80_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+X)";
      }

      private void button71_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+C)";
      }

      private void button70_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+V)";
      }

      private void button77_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+Z)";
      }

      private void button72_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+Y)";
      }

      private void button81_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+F)";
      }

      private void button88_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+Shift+A)";
      }

      private void button86_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+I)";
      }

      private void button87_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+M)";
      }

      private void button97_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+Shift+K)";
      }

      private void button98_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+K)";
      }

      private void button84_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+Shift+M)";
      }

      private void button83_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+H)";
      }

      private void button82_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Shift+M)";
      }

      private void button78_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipParamCopy;
      }

      private void button79_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipParamPaste;
      }

      private void button40_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+Shift+E)";
      }

      private void button38_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+Shift+F)";
      }

      private void button39_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+Shift+D)";
      }

      private void button42_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+Shift+H)";
      }

      private void button41_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+Shift+B)";
      }

      private void button36_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+D)";
      }

      private void button37_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+B)";
      }

      private void button14_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+G)";
      }

      private void button60_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = m_ToolTipSaveParam;
      }

      private void button61_MouseEnter(object sender, EventArgs e)
      {
         TimerToolTipStart();
         m_ToolTipString = "(Ctrl+R)";
      } //button61_MouseEnter

#endregion

      unsafe private void RibbonControl_QuickAccessMode(object sender, EventArgs e)
      {
         if (m_pMainWnd != null)
         {
            Size minSize = MyRibbon.MinimumSize;
            // Uses the Post variant with half the minimum height, while
            // RibbonControl_MinimizeChanged uses the direct call with the full height.
            Module1.WndShapesDlg_CmdMainFrame__PostBtnCmdForms(m_pMainWnd, 1051, (uint)(minSize.Height/2), 0);
         }

      } // RibbonControl_QuickAccessMode

      unsafe private void Combo_IndexChanged(object sender, EventArgs e)
      {
         int t;
         bool bReload;

         t=0;
         bReload=false;
         // bReload is set when the ribbon currently shows Office2010Black or Office2010Silver.
         if (SkinManager.GetCurrentThemeName(Product.Ribbon).EmbeddedTheme == EmbeddedTheme.Office2010Black 
            || SkinManager.GetCurrentThemeName(Product.Ribbon).EmbeddedTheme == EmbeddedTheme.Office2010Silver)
         {
            bReload=true;
         }
         // Choosing Black or Silver while either of those themes is active loads Office2010Blue
         // first and then the chosen theme; Blue, System and Windows7 load their theme directly.
         if (this.comboBox1.SelectedItem == "Black")
         {
            if (bReload)
               SkinManager.LoadEmbeddedTheme(EmbeddedTheme.Office2010Blue, Product.Ribbon);
            SkinManager.LoadEmbeddedTheme(EmbeddedTheme.Office2010Black, Product.Ribbon); 
            // t is the theme number sent to the main window: Black 1, Blue 2, Silver 3, System 5
            // and Windows7 6. It stays 0 when the item matches none of these, and then no theme is
            // loaded.
            t=1;
         }
         else if (this.comboBox1.SelectedItem == "Blue")
         {

            SkinManager.LoadEmbeddedTheme(EmbeddedTheme.Office2010Blue, Product.Ribbon); 
            t=2;
         }
         else if (this.comboBox1.SelectedItem == "Silver")
         {            
            if (bReload)
               SkinManager.LoadEmbeddedTheme(EmbeddedTheme.Office2010Blue, Product.Ribbon);
            SkinManager.LoadEmbeddedTheme(EmbeddedTheme.Office2010Silver, Product.Ribbon); 
            t=3;
         }
         else if (this.comboBox1.SelectedItem == "System")
         {
            SkinManager.LoadEmbeddedTheme(EmbeddedTheme.Office2003, Product.Ribbon);
            t=5;
         }
         else if (this.comboBox1.SelectedItem == "Windows7")
         {
            SkinManager.LoadEmbeddedTheme(EmbeddedTheme.Office2007Aqua, Product.Ribbon);
            t=6;
         }

         // Standard
         if (sender != null && m_pMainWnd != null)
         {
            // Only a call with a non-null sender notifies the main window, so calling this method
            // with a null sender changes the theme without a notification.
            Size minSize = MyRibbon.MinimumSize;
            Module1.WndShapesDlg_CmdMainFrame__OnBtnCmdForms(m_pMainWnd, 1051, (uint)(minSize.Height), t);
         }
         // Repaints the panel shown by SetPanelTitleVisible so that it picks up the new theme.
         panel1.Invalidate();

      }


      unsafe private void Document_PressedChanged(object sender, EventArgs e)
      {
         int i;

         ToggleButton tb=null;
         // A null sender casts to null and is caught below; a sender of another type throws
         // InvalidCastException at this cast.
         tb = (Elegant.Ui.ToggleButton)sender;

         if(tb==null)
            return;

         // Only a press is reported; releasing an entry sends nothing.
         if(tb.Pressed)
         {
            i=0;
            // Finds the first entry with the same text, so with duplicate names the earlier index
            // is sent.
            while(i<this.popupMenu7.Items.Count)
            {
               if(this.popupMenu7.Items[i].Text == tb.Text)
                  break;
               i++;
            }
            // Sends code 1052 with the entry index as the third argument; btnSwitchWin_Click sends
            // the same code with 9.
            if (m_pMainWnd != null)
               Module1.WndShapesDlg_CmdMainFrame__OnBtnCmdForms((CWnd*)m_pMainWnd, 1052, (System.UInt32)i, 0);

         }
      }

      private void Document_Showing(object sender, EventArgs e)
      {
         int i;

         i=0;
         // Presses the entry whose text equals the title in label2 and releases all the others, so
         // the list reflects the title set by SetTitle; when nothing matches, every entry is
         // released.
         while(i<this.popupMenu7.Items.Count)
         {
            if(this.popupMenu7.Items[i].Text == this.label2.Text)
            {
               ((Elegant.Ui.ToggleButton)this.popupMenu7.Items[i]).Pressed = true;
            }
            else
            {
               ((Elegant.Ui.ToggleButton)this.popupMenu7.Items[i]).Pressed = false;
            }
            i++;
         }

      }

      private void StateDrawItem(object sender, Elegant.Ui.DrawComboBoxItemEventArgs e)
      {

      }

      private void NeedlesDrawItem(object sender, Elegant.Ui.DrawComboBoxItemEventArgs e)
      {
      }

      unsafe private void State_Changed(object sender, EventArgs e)
      {
         int p;
         List<ComboItem> m_dsC=null;
         ComboItem m_Rec=null;

         // p stays -1 unless the main window is set, a list is bound and the lock is off.
         p=-1;
         // Selection changes made while m_LockChanged is set, such as those raised by the
         // rebinding in AssignDataSource_State, are neither reported nor reordered.
         if (m_pMainWnd != null && this.comboBox2.DataSource != null && !m_LockChanged)
         {
            p = this.comboBox2.SelectedIndex;                   
            // Reports the change with codes 273 and 1091 before the list is reordered below.
            Module1.WndShapesDlg_CmdMainFrame__OnBtnCmdForms((CWnd*)m_pMainWnd, 273, 1091, 0);
         }

         // The list is rebuilt with the selected state first, then the state at p when it differs
         // from the current selection, then the rest in their old order. Example: states A, B, C,
         // D with C selected and p equal to 2 become C, A, B, D.
         if (this.comboBox2.SelectedIndex >= 0 && !m_LockChanged)
         {
            m_dsC = new List<ComboItem>();

            m_Rec = (ComboItem)this.m_dsComboState[this.comboBox2.SelectedIndex];
            m_dsC.Add(m_Rec);

            if (p != this.comboBox2.SelectedIndex)
            {
               m_Rec = (ComboItem)this.m_dsComboState[p];
               m_dsC.Add(m_Rec);
            }

            for (int i = 0; i < this.m_dsComboState.Count; i++)
            {
               if (i != this.comboBox2.SelectedIndex && i != p)
               {
                  m_Rec = (ComboItem)this.m_dsComboState[i];
                  m_dsC.Add(m_Rec);
               }
            }

            // The old list is emptied before the reordered one replaces it; both hold the same
            // ComboItem objects.
            this.m_dsComboState.Clear();

            this.m_dsComboState = m_dsC;

            // Rebinds under the lock, so the combo shows the new order without this handler
            // reporting the change again.
            this.AssignDataSource_State();
         }
      }

      
      void StateV_Changed(object sender, EventArgs e)
      {
      }

      unsafe private void ColorChanged(object sender, GallerySelectedItemChangedEventArgs e)
      {
         int t;

         // Codes 273 and 1092 report the change, unless it was made from code under the lock.
         if(m_pMainWnd!=null && !m_LockChanged)
            Module1.WndShapesDlg_CmdMainFrame__OnBtnCmdForms((CWnd*)m_pMainWnd, 273, 1092, 0);

         // if no select set current needle color
         if (m_LockChanged)
            return;

         // The recent entry copies the selected color and its needle ID text and is placed in the
         // RecentColors category.
         ColorItem colorItem = new ColorItem(this.BackgroundColorPicker.SelectedColor,
         ((ColorItem)this.BackgroundColorPicker.SelectedItem).TooltipText,
         "RecentColors");
         bool bFind = false;

         int n=0;
         // A color already among the first RecentColorCount entries is not added again; the
         // comparison uses the Color values.
         while (n < BackgroundColorPicker.RecentColorCount && !bFind)
         {
            Color c = m_RecentCol[n].Color;
            if (colorItem.Color == c)
               bFind = true;
            n++;
         }
         if (!bFind)
         {
            // The item is added to the picker even when 20 colors are already recorded; only then
            // is it left out of m_RecentCol and the count.
            BackgroundColorPicker.Items.Add(colorItem);

            if (BackgroundColorPicker.RecentColorCount < 20)
            {
               // Stores the item at the current count and then raises RecentColorCount by one.
               // Example: with 3 recent colors, the new one goes to index 3 and the count becomes
               // 4.
               m_RecentCol.SetValue((ColorItem)colorItem, BackgroundColorPicker.RecentColorCount);
               t= BackgroundColorPicker.RecentColorCount;
               BackgroundColorPicker.RecentColorCount  = ++t;
            }
         }
         int p,p3;
         string s;
         // Same caption rewrite as SelectColorNeedle: the text up to the first space, plus the
         // one-based needle number taken from the selected item's ID.
         p3 = this.BackgroundColorPicker.Text.IndexOf(" ");
         s = this.BackgroundColorPicker.Text.Remove(p3 + 1);
         p = this.GetCurrentColorNeedle()+1;
         this.BackgroundColorPicker.Text = s+p.ToString();

         // Hides any needle tooltip left over from hovering the gallery.
         m_ToolTipTimer.Stop();
         m_ToolTip.Hide(m_ToolTipWnd);
      }


      unsafe private void HoveredItemChanged(object sender, GalleryHoveredItemChangedEventArgs e)
      {
         int number;
         String s=null;
         String s2=null;
         // Leaving the gallery, when NewValue is null, leaves any current tooltip as it is.
         if (e.NewValue != null)
         {
            // Any pending or visible tooltip is cancelled before the new one starts.
            m_ToolTipTimer.Stop();
            m_ToolTip.Hide(m_ToolTipWnd);


            s=((ColorItem)e.NewValue).TooltipText;
            // The tooltip text is the ID, shown one-based after the _Needle caption; text that
            // fails to parse counts as 0 and shows 1. Example: tooltip 4 shows the _Needle text
            // followed by 5.
            Int32.TryParse(s, out number);
            number++;
            s2 = m_ResManager.GetString("_Needle") + number.ToString();
            TimerToolTipStart();
            m_ToolTipString = s2;
         }

      }

      unsafe private void RibbonControl_TabPageChanged(object sender, EventArgs e)
      {
         // Runs once after each language change. The first time the View tab becomes current, the
         // ribbon height is resent, and the flag is cleared even when no main window is set.
         if (MyRibbon.CurrentTabPage != null && MyRibbon.CurrentTabPage == TabView && m_ChangedLanguage)
         {
            // simulate minimization
            if (m_pMainWnd != null)
            {
               Size minSize = MyRibbon.MinimumSize;
               Module1.WndShapesDlg_CmdMainFrame__OnBtnCmdForms(m_pMainWnd, 1051, (uint)(minSize.Height/2), 0);
            }
            m_ChangedLanguage = false;
         }

      }

      unsafe private void btnSwitchWin_Click(object sender, EventArgs e)
      {
         if (m_pMainWnd != null)
            Module1.WndShapesDlg_CmdMainFrame__OnBtnCmdForms((CWnd*)m_pMainWnd, 1052, (System.UInt32)(9), 0);
      }

      /// <summary>
      /// Release designer components
      /// </summary>
      private void DisposeComponents()
      {
         if (components != null)
         {
            components.Dispose();
         }
      }

      /// <summary>
      /// Lets this method's exception handling see corrupted-state exceptions such as access
      /// violations, which the runtime otherwise does not pass to managed handlers.
      /// </summary>
      [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            // The finally makes base.Dispose run even when releasing the designer components
            // throws.
            try
            {
               DisposeComponents();
            }
            finally
            {
               base.Dispose(true);
            }
         }
         else
         {
            // On the finalizer path, managed components are left alone and only the base class
            // cleans up.
            base.Dispose(false);
         }
      }

   } // EvvaRioControl

}
