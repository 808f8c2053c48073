namespace M3PailletteForms
{
    partial class PailletteGrid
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PailletteGrid));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.duplicateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.swapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cancelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Paillette_FixingImage = new System.Windows.Forms.DataGridViewImageColumn();
            this.Paillette_FixingPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Paillette_TypeImage = new System.Windows.Forms.DataGridViewImageColumn();
            this.Paillette_TypeValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Paillette_Dimension = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Paillette_Color = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Paillette_Outdent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Paillette_Eccentric = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Paillette_FixingImage,
            this.Paillette_TypeImage,
            this.Paillette_Dimension,
            this.Paillette_Color,
            this.Paillette_Outdent,
            this.Paillette_Eccentric,
            this.Paillette_FixingPath,
            this.Paillette_TypeValue});
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            // 
            // contextMenu
            // 
            resources.ApplyResources(this.contextMenu, "contextMenu");
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.duplicateToolStripMenuItem,
            this.swapToolStripMenuItem,
            this.cancelToolStripMenuItem});
            this.contextMenu.Name = "contextMenuStrip1";
            // 
            // duplicateToolStripMenuItem
            // 
            resources.ApplyResources(this.duplicateToolStripMenuItem, "duplicateToolStripMenuItem");
            this.duplicateToolStripMenuItem.Name = "duplicateToolStripMenuItem";
            this.duplicateToolStripMenuItem.Click += new System.EventHandler(this.duplicateToolStripMenuItem_Click);
            // 
            // swapToolStripMenuItem
            // 
            resources.ApplyResources(this.swapToolStripMenuItem, "swapToolStripMenuItem");
            this.swapToolStripMenuItem.Name = "swapToolStripMenuItem";
            this.swapToolStripMenuItem.Click += new System.EventHandler(this.swapToolStripMenuItem_Click);
            // 
            // cancelToolStripMenuItem
            // 
            resources.ApplyResources(this.cancelToolStripMenuItem, "cancelToolStripMenuItem");
            this.cancelToolStripMenuItem.Name = "cancelToolStripMenuItem";
            this.cancelToolStripMenuItem.Click += new System.EventHandler(this.cancelToolStripMenuItem_Click);
            // 
            // Paillette_FixingImage
            // 
            this.Paillette_FixingImage.FillWeight = 20F;
            resources.ApplyResources(this.Paillette_FixingImage, "Paillette_FixingImage");
            this.Paillette_FixingImage.Name = "Paillette_FixingImage";
            // 
            // Paillette_FixingPath
            // 
            resources.ApplyResources(this.Paillette_FixingPath, "Paillette_FixingPath");
            this.Paillette_FixingPath.Name = "Paillette_FixingPath";
            // 
            // Paillette_TypeImage
            // 
            this.Paillette_TypeImage.FillWeight = 18F;
            resources.ApplyResources(this.Paillette_TypeImage, "Paillette_TypeImage");
            this.Paillette_TypeImage.Name = "Paillette_TypeImage";
            // 
            // Paillette_TypeValue
            // 
            resources.ApplyResources(this.Paillette_TypeValue, "Paillette_TypeValue");
            this.Paillette_TypeValue.Name = "Paillette_TypeValue";
            // 
            // Paillette_Dimension
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Paillette_Dimension.DefaultCellStyle = dataGridViewCellStyle2;
            this.Paillette_Dimension.FillWeight = 18F;
            resources.ApplyResources(this.Paillette_Dimension, "Paillette_Dimension");
            this.Paillette_Dimension.Name = "Paillette_Dimension";
            this.Paillette_Dimension.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Paillette_Color
            // 
            this.Paillette_Color.FillWeight = 18F;
            resources.ApplyResources(this.Paillette_Color, "Paillette_Color");
            this.Paillette_Color.Name = "Paillette_Color";
            this.Paillette_Color.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Paillette_Outdent
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Paillette_Outdent.DefaultCellStyle = dataGridViewCellStyle3;
            this.Paillette_Outdent.FillWeight = 18F;
            resources.ApplyResources(this.Paillette_Outdent, "Paillette_Outdent");
            this.Paillette_Outdent.Name = "Paillette_Outdent";
            this.Paillette_Outdent.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Paillette_Eccentric
            // 
            this.Paillette_Eccentric.FillWeight = 18F;
            resources.ApplyResources(this.Paillette_Eccentric, "Paillette_Eccentric");
            this.Paillette_Eccentric.Name = "Paillette_Eccentric";
            // 
            // PailletteGrid
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView1);
            this.Name = "PailletteGrid";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem cancelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem duplicateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem swapToolStripMenuItem;
        private System.Windows.Forms.DataGridViewImageColumn Paillette_FixingImage;
        private System.Windows.Forms.DataGridViewTextBoxColumn Paillette_FixingPath;
        private System.Windows.Forms.DataGridViewImageColumn Paillette_TypeImage;
        private System.Windows.Forms.DataGridViewTextBoxColumn Paillette_TypeValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn Paillette_Dimension;
        private System.Windows.Forms.DataGridViewTextBoxColumn Paillette_Color;
        private System.Windows.Forms.DataGridViewTextBoxColumn Paillette_Outdent;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Paillette_Eccentric;
    }
}
