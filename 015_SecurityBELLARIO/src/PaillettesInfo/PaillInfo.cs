/*
 * Shows a grid of colors, each with two integer counts, and draws each color cell as a filled
 * swatch instead of text. The constructor pairs the i-th color with the i-th entries of both count
 * lists and stores the color as its ARGB integer in text form. CellPainting parses that text back
 * into a color. OK, Escape or Return close the form.
 */
namespace PaillettesInfo
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Security_BELLARIO;

	/// <summary>
	/// Summary description for PaillInfo.
	/// </summary>
	public class PaillInfo : System.Windows.Forms.Form
	{
		#region Designer definitions

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.DataGridView dataGridPaillettes;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.DataGridViewTextBoxColumn Color;
		private System.Windows.Forms.DataGridViewTextBoxColumn Paill1;
		private System.Windows.Forms.DataGridViewTextBoxColumn Paill2;

		#endregion

		/// <summary>
		/// Paill1 and Paill2 are read by the position in Colors, so each needs at least as many
		/// items as Colors or indexing throws; any extra items are ignored.
		/// </summary>
		public PaillInfo(List<Color> Colors, List<int> Paill1, List<int> Paill2)
		{
			LanguageMan.LoadCulure();
			
			InitializeComponent();
			int i = 0;
			foreach (Color color in Colors)
			{
				// An opaque red, for example, is stored as "-65536", which CellPainting turns back
				// into a color with int.Parse.
				this.dataGridPaillettes.Rows.Add(new object[] { color.ToArgb().ToString(), Paill1[i].ToString(), Paill2[i].ToString() });
				i++;
			}
		}

		private void CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			// Inserire colori
			if (this.dataGridPaillettes.Columns["Color"].Index == e.ColumnIndex && e.RowIndex >= 0)
			{
				// The swatch is inset one pixel from the top left and four pixels narrower and
				// shorter, leaving room for the right and bottom grid lines.
				Rectangle rect = new Rectangle(e.CellBounds.X + 1, e.CellBounds.Y + 1, e.CellBounds.Width - 4, e.CellBounds.Height - 4);

				using (Brush gridBrush = new SolidBrush(this.dataGridPaillettes.GridColor), backColorBrush = new SolidBrush(e.CellStyle.BackColor))
				using (Pen gridLinePen = new Pen(gridBrush))
				{
					// Erasing the cell
					e.Graphics.FillRectangle(backColorBrush, e.CellBounds);

					// Drawing the grid lines
					e.Graphics.DrawLine(gridLinePen, e.CellBounds.Left, e.CellBounds.Bottom - 1, e.CellBounds.Right - 1, e.CellBounds.Bottom - 1);
					e.Graphics.DrawLine(gridLinePen, e.CellBounds.Right - 1, e.CellBounds.Top, e.CellBounds.Right - 1, e.CellBounds.Bottom);

					// The RowIndex check above keeps the header out, so only cells filled by the
					// constructor reach this parse.
					int ARGB = int.Parse((string)e.Value);

					e.Graphics.FillRectangle(new SolidBrush(System.Drawing.Color.FromArgb(ARGB)), rect);

					// Marking the event handled skips default painting, so the number never
					// appears over the swatch.
					e.Handled = true;
				}
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void PaillInfo_Load(object sender, EventArgs e)
		{
		}

		private void PaillInfo_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview lets the form see these keys before the grid does.
			if (e.KeyCode == Keys.Escape || e.KeyCode == Keys.Return)
			{
				Close();
			}
		}

		#region Designer code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PaillInfo));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.dataGridPaillettes = new System.Windows.Forms.DataGridView();
			this.Color = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Paill1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Paill2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.btnOK = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGridPaillettes)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridPaillettes
			// 
			resources.ApplyResources(this.dataGridPaillettes, "dataGridPaillettes");
			this.dataGridPaillettes.AllowUserToAddRows = false;
			this.dataGridPaillettes.AllowUserToDeleteRows = false;
			this.dataGridPaillettes.AllowUserToResizeColumns = false;
			this.dataGridPaillettes.AllowUserToResizeRows = false;
			this.dataGridPaillettes.BackgroundColor = System.Drawing.Color.White;
			this.dataGridPaillettes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridPaillettes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Color,
            this.Paill1,
            this.Paill2});
			this.dataGridPaillettes.MultiSelect = false;
			this.dataGridPaillettes.Name = "dataGridPaillettes";
			this.dataGridPaillettes.ReadOnly = true;
			this.dataGridPaillettes.RowHeadersVisible = false;
			this.dataGridPaillettes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.dataGridPaillettes.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.CellPainting);
			// 
			// Color
			// 
			this.Color.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.Color.FillWeight = 20F;
			resources.ApplyResources(this.Color, "Color");
			this.Color.Name = "Color";
			this.Color.ReadOnly = true;
			// 
			// Paill1
			// 
			this.Paill1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Paill1.DefaultCellStyle = dataGridViewCellStyle1;
			this.Paill1.FillWeight = 40F;
			resources.ApplyResources(this.Paill1, "Paill1");
			this.Paill1.Name = "Paill1";
			this.Paill1.ReadOnly = true;
			// 
			// Paill2
			// 
			this.Paill2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Paill2.DefaultCellStyle = dataGridViewCellStyle2;
			this.Paill2.FillWeight = 40F;
			resources.ApplyResources(this.Paill2, "Paill2");
			this.Paill2.Name = "Paill2";
			this.Paill2.ReadOnly = true;
			// 
			// btnOK
			// 
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// PaillInfo
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.dataGridPaillettes);
			this.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PaillInfo";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.PaillInfo_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PaillInfo_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.dataGridPaillettes)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
	}
}
