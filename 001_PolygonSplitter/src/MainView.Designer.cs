namespace PolygonSplitter
{
    partial class MainView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainView));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MainToolBar = new System.Windows.Forms.ToolStrip();
            this.tsb_Cutter = new System.Windows.Forms.ToolStripButton();
            this.tsb_Slanter = new System.Windows.Forms.ToolStripButton();
            this.tsb_Insert = new System.Windows.Forms.ToolStripButton();
            this.tsb_DeleteAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsb_EntryPt = new System.Windows.Forms.ToolStripButton();
            this.tsb_ExitPt = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsb_Zoom = new System.Windows.Forms.ToolStripButton();
            this.tsnud_Zoom = new System.Windows.Forms.NumericUpDown();
            this.panel1 = new System.Windows.Forms.Panel();
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.menuStrip1.SuspendLayout();
            this.MainToolBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tsnud_Zoom)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.closeToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Click += new System.EventHandler(this.FileOpenMenuItem_Click);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            resources.ApplyResources(this.closeToolStripMenuItem, "closeToolStripMenuItem");
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.FileCloseMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.FileSaveMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Click += new System.EventHandler(this.FileSaveAndExitMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.FileExitMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomAllToolStripMenuItem,
            this.zoomToolStripMenuItem,
            this.zoomToolStripMenuItem1});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            // 
            // zoomAllToolStripMenuItem
            // 
            this.zoomAllToolStripMenuItem.Name = "zoomAllToolStripMenuItem";
            resources.ApplyResources(this.zoomAllToolStripMenuItem, "zoomAllToolStripMenuItem");
            // 
            // zoomToolStripMenuItem
            // 
            this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
            resources.ApplyResources(this.zoomToolStripMenuItem, "zoomToolStripMenuItem");
            // 
            // zoomToolStripMenuItem1
            // 
            this.zoomToolStripMenuItem1.Name = "zoomToolStripMenuItem1";
            resources.ApplyResources(this.zoomToolStripMenuItem1, "zoomToolStripMenuItem1");
            // 
            // MainToolBar
            // 
            this.MainToolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.MainToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsb_Cutter,
            this.tsb_Slanter,
            this.tsb_Insert,
            this.tsb_DeleteAll,
            this.toolStripSeparator1,
            this.tsb_EntryPt,
            this.tsb_ExitPt,
            this.toolStripSeparator3,
            this.tsb_Zoom});
            resources.ApplyResources(this.MainToolBar, "MainToolBar");
            this.MainToolBar.Name = "MainToolBar";
            // 
            // tsb_Cutter
            // 
            this.tsb_Cutter.CheckOnClick = true;
            this.tsb_Cutter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_Cutter.Image = global::PolygonSplitter.Properties.Resources.Cutter;
            resources.ApplyResources(this.tsb_Cutter, "tsb_Cutter");
            this.tsb_Cutter.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
            this.tsb_Cutter.Name = "tsb_Cutter";
            // 
            // tsb_Slanter
            // 
            this.tsb_Slanter.CheckOnClick = true;
            this.tsb_Slanter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_Slanter.Image = global::PolygonSplitter.Properties.Resources.Slanter;
            resources.ApplyResources(this.tsb_Slanter, "tsb_Slanter");
            this.tsb_Slanter.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
            this.tsb_Slanter.Name = "tsb_Slanter";
            // 
            // tsb_Insert
            // 
            this.tsb_Insert.CheckOnClick = true;
            this.tsb_Insert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_Insert.Image = global::PolygonSplitter.Properties.Resources.Insert;
            resources.ApplyResources(this.tsb_Insert, "tsb_Insert");
            this.tsb_Insert.Name = "tsb_Insert";
            // 
            // tsb_DeleteAll
            // 
            this.tsb_DeleteAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_DeleteAll.Image = global::PolygonSplitter.Properties.Resources.DeleteAll;
            resources.ApplyResources(this.tsb_DeleteAll, "tsb_DeleteAll");
            this.tsb_DeleteAll.Name = "tsb_DeleteAll";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsb_EntryPt
            // 
            this.tsb_EntryPt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_EntryPt.Image = global::PolygonSplitter.Properties.Resources.EntryPt;
            resources.ApplyResources(this.tsb_EntryPt, "tsb_EntryPt");
            this.tsb_EntryPt.Name = "tsb_EntryPt";
            // 
            // tsb_ExitPt
            // 
            this.tsb_ExitPt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_ExitPt.Image = global::PolygonSplitter.Properties.Resources.ExitPt;
            resources.ApplyResources(this.tsb_ExitPt, "tsb_ExitPt");
            this.tsb_ExitPt.Name = "tsb_ExitPt";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // tsb_Zoom
            // 
            resources.ApplyResources(this.tsb_Zoom, "tsb_Zoom");
            this.tsb_Zoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsb_Zoom.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
            this.tsb_Zoom.Name = "tsb_Zoom";
            // 
            // tsnud_Zoom
            // 
            this.tsnud_Zoom.DecimalPlaces = 1;
            this.tsnud_Zoom.Increment = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            resources.ApplyResources(this.tsnud_Zoom, "tsnud_Zoom");
            this.tsnud_Zoom.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.tsnud_Zoom.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.tsnud_Zoom.Name = "tsnud_Zoom";
            this.tsnud_Zoom.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.tsnud_Zoom.ValueChanged += new System.EventHandler(this.tsnud_Zoom_ValueChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tsnud_Zoom);
            this.panel1.Controls.Add(this.MainToolBar);
            this.panel1.Controls.Add(this.menuStrip1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // vScrollBar
            // 
            resources.ApplyResources(this.vScrollBar, "vScrollBar");
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.MainView_ScrollY);
            // 
            // hScrollBar
            // 
            resources.ApplyResources(this.hScrollBar, "hScrollBar");
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.MainView_ScrollX);
            // 
            // MainView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.hScrollBar);
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainView";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainView_Paint);
            this.SizeChanged += new System.EventHandler(this.MainView_SizeChanged);
            this.Shown += new System.EventHandler(this.MainView_OnShow);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainView_MouseUp);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainView_FormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainView_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainView_MouseDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.MainToolBar.ResumeLayout(false);
            this.MainToolBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tsnud_Zoom)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomToolStripMenuItem1;
        public System.Windows.Forms.ToolStrip MainToolBar;
        private System.Windows.Forms.ToolStripButton tsb_Slanter;
        private System.Windows.Forms.ToolStripButton tsb_Cutter;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.NumericUpDown tsnud_Zoom;
        private System.Windows.Forms.ToolStripButton tsb_Insert;
        private System.Windows.Forms.ToolStripButton tsb_Zoom;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.VScrollBar vScrollBar;
        private System.Windows.Forms.HScrollBar hScrollBar;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tsb_DeleteAll;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripButton tsb_EntryPt;
        private System.Windows.Forms.ToolStripButton tsb_ExitPt;
    }
}
