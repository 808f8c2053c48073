/*
 * Shows a set of images as a grid of square cells in a UserControl that wraps a DataGridView, and
 * reports which image the user picks. The LoadImages and LoadImages_PailletteShape methods fill
 * the image list (from a folder search or from five embedded bitmaps), rebuild the grid's columns
 * and hook its events, then fill the rows in row-major order. They stop at the first step that
 * fails. The flat list index and the grid cell are linked by the formula index = row * columns +
 * column, which the selection, mouse, tooltip and painting handlers all repeat. Cells past the end
 * of the list are padding; they map to -1 and are painted in the workspace color. The control
 * resizes itself on each grid paint to show at most GridVisibleRowsNumber rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace M3CustomControls
{
    public partial class ImagesGrid : UserControl
    {
        #region Event Handler

        /// <summary>
        /// Raised with a null sender and null arguments, so handlers must read SelectedIndex from
        /// the control itself.
        /// </summary>
        public event EventHandler SelectedIndexChanged;
        /// <summary>
        /// Raised when the user presses the mouse on the cell that already holds the selection. The
        /// SelectedIndex setter raises nothing when the value does not change, so this event is the
        /// only signal for that click.
        /// </summary>
        public event EventHandler SelectedSameIndex;
        /// <summary>
        /// Raised from each paint of the inner grid once the control's height has been recomputed,
        /// even when the height did not change.
        /// </summary>
        public event EventHandler ImagesGridHeightChanged;

        #endregion

        #region Members

        private string m_FolderPath;
        private string m_SearchPattern;
        /// <summary>
        /// Used as a divisor when mapping an index to a cell and when counting rows. Its
        /// constructor value of zero makes those mappings throw, and the surrounding try blocks
        /// turn that into failure.
        /// </summary>
        private int m_GridColsNumber;
        private int m_GridVisibleRowsNumber;

        /// <summary>
        /// Holds the images in grid order. Entry i appears at row i / columns, column i % columns.
        /// </summary>
        private List<DropDownImage> m_DropDownImageList = new List<DropDownImage>();
      
        DataGridView m_DataGridView = new DataGridView();
        FolderBrowserDialog folderBrowserDialog;

        /// <summary>
        /// -1 means no selection. This includes a click on a padding cell past the end of the list.
        /// </summary>
        private int m_SelectedIndex=-1;

        CustomizedToolTip m_GridCellToolTip;
        bool m_IsEnabledToolTip;

        #endregion

        #region Properties

        public List<DropDownImage> DropDownImageList
        {
            get { return m_DropDownImageList; }
        }

        public DataGridView DataGridView
        {
            get { return m_DataGridView; }
        }

        public string FolderPath
        {
            get { return m_FolderPath; }
            set { m_FolderPath = value; }
        }

        public string SearchPattern
        {
            get { return m_SearchPattern; }
            set { m_SearchPattern = value; }
        }

        public int GridColsNumber
        {
            get { return m_GridColsNumber; }
            set { m_GridColsNumber = value; }
        }

        public int GridVisibleRowsNumber
        {
            get { return m_GridVisibleRowsNumber; }
            set { m_GridVisibleRowsNumber = value; }
        }

        /// <summary>
        /// Setting a new index moves the grid's current cell. With 4 columns, index 6 maps to
        /// column 6 % 4 = 2 and row 6 / 4 = 1. An index with no matching cell, or a column count of
        /// zero, throws inside the try block and leaves the selection at -1. The control is still
        /// invalidated and SelectedIndexChanged is still raised. Setting CurrentCell can raise
        /// CellEnter, which assigns the same index back. The equality check at the top keeps that
        /// from looping.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return m_SelectedIndex;
            }
            set
            {
                if (m_SelectedIndex != value)
                {
                    m_SelectedIndex = value;

                    if (m_SelectedIndex != -1)
                    {
                        try
                        {
                            int colIndex = m_SelectedIndex % m_GridColsNumber;
                            int rowIndex = (int)((float)m_SelectedIndex / (float)m_GridColsNumber);

                            m_DataGridView.CurrentCell = m_DataGridView[colIndex, rowIndex];
                        }
                        catch (Exception)
                        {
                            m_SelectedIndex = -1;
                        }
                    }

                    this.Invalidate();
                    OnSelectedIndexChanged();
                }
            }
        }

        /// <summary>
        /// Turning tooltips off also removes any tooltip text already registered, so a tooltip that
        /// is showing does not stay behind.
        /// </summary>
        public bool IsEnabledToolTip
        {
            get
            {
                return m_IsEnabledToolTip;
            }
            set
            {
                m_IsEnabledToolTip = value;

                if (!m_IsEnabledToolTip)
                {
                    m_GridCellToolTip.RemoveAll();
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The custom tooltip is created here, before any call that may reach RemoveAll on it
        /// through IsEnabledToolTip or LoadImages. The grid's built-in cell tooltips are turned off
        /// so they do not overlap the image tooltip.
        /// </summary>
        public ImagesGrid()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint |
                      ControlStyles.OptimizedDoubleBuffer |
                      ControlStyles.UserPaint, true);

            Controls.Add(m_DataGridView);

            m_FolderPath = "";
            m_SearchPattern = "";
            m_GridColsNumber = 0;
            m_GridVisibleRowsNumber = 0;
            m_SelectedIndex = -1;

            m_IsEnabledToolTip = false;
            m_GridCellToolTip = new CustomizedToolTip();
            m_GridCellToolTip.IsAutoSize = false;
            m_DataGridView.ShowCellToolTips = false;
        }

        /// <summary>
        /// Sizes the control to min(row count, visible rows) rows of square cells. For example,
        /// with a column width of 30, 5 rows and 3 visible rows, the height is 90. With 2 rows it
        /// is 60. An empty grid reserves the full visible-row height. Nothing is resized when the
        /// visible-row count is zero or less.
        /// </summary>
        private void dataGridView_Paint(object sender, PaintEventArgs e)
        {
            if (m_GridVisibleRowsNumber > 0)
            {
                int columnSize = GetGridColumnWidth();
                int rowSize = columnSize;

                if (m_DataGridView.Rows.Count == 0)
                {
                    int height = m_GridVisibleRowsNumber * rowSize;
                    this.Height = height;
                }
                else
                {
                    int height1 = m_DataGridView.Rows.Count * rowSize;
                    int height2 = m_GridVisibleRowsNumber * rowSize;

                    if (height1 < height2)
                    {
                        this.Height = height1;
                    }
                    else
                    {
                        this.Height = height2;
                    }
                }

                // The inner grid is docked to fill the control, but its height is also set
                // directly so it matches at once within this paint.
                m_DataGridView.Height = this.Height;

                if (ImagesGridHeightChanged != null)
                {
                    ImagesGridHeightChanged(null, null);
                }
            }
        }

        /// <summary>
        /// Sets each data row's height to the current column width, which keeps the cells square as
        /// the control's width changes. A row index of -1 is a header cell and is skipped.
        /// </summary>
        private void dataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            e.CellStyle.BackColor = System.Drawing.Color.White;

            if (e.RowIndex != -1)
            {
                m_DataGridView.Rows[e.RowIndex].Height = GetGridColumnWidth();
            }
        }

        private void dataGridView_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            m_DataGridView.Invalidate();
        }

        /// <summary>
        /// Maps the pressed cell to a list index the same way CellEnter does. A padding cell gives
        /// -1 and never raises SelectedSameIndex.
        /// </summary>
        private void dataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                int index = e.ColumnIndex;
                if (e.RowIndex > 0)
                {
                    index += e.RowIndex * m_DataGridView.ColumnCount;
                }

                if (index >= m_DropDownImageList.Count)
                {
                    index = -1;
                }
                if (index != -1 && index==m_SelectedIndex)
                {
                    OnSelectedSameIndex();
                }
            }
        }

        /// <summary>
        /// Only turns the tooltip on or off as the pointer crosses cell borders. Its content is set
        /// in the mouse-move handler.
        /// </summary>
        private void dataGridView_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (m_IsEnabledToolTip)
            {
                m_GridCellToolTip.Active = true;
            }
        }

        private void dataGridView_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            if (m_IsEnabledToolTip)
            {
                m_GridCellToolTip.Active = false;
            }
        }

        /// <summary>
        /// Rebuilds the tooltip only when the pointer reaches a cell whose image path differs from
        /// the one already shown. The paths are compared without regard to case, so moving within
        /// one cell does not flicker. Header and padding cells are ignored.
        /// </summary>
        private void dataGridView_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
            {
                return;
            }
    
            if (m_IsEnabledToolTip)
            {
                int index = e.ColumnIndex;
                if (e.RowIndex > 0)
                {
                    index += e.RowIndex * m_DataGridView.ColumnCount;
                }

                if (index >= m_DropDownImageList.Count)
                {
                    index = -1;
                }

                if (index != -1)
                {
                    string imageFilePath = m_DropDownImageList[index].FilePath;

                    bool isRefreshGridCellToolTip = (String.Compare(imageFilePath, m_GridCellToolTip.ImageFilePath, true) != 0);

                    if (isRefreshGridCellToolTip)
                    {
                        m_GridCellToolTip.RemoveAll();

                        // With a 40-pixel column, the preview image is 60 by 60 pixels and the
                        // tooltip is 120 by 60, leaving room beside the image for the caption.
                        int imageSize = GetGridColumnWidth() * 150 / 100;  // imageSize: grid_column_width * 1.5

                        m_GridCellToolTip.ImageSize = new Size(imageSize, imageSize);

                        m_GridCellToolTip.ImageFilePath = imageFilePath;

                        m_GridCellToolTip.Size = new Size(imageSize * 2, imageSize);

                        string caption = m_DropDownImageList[index].FileName;
                        Rectangle cellRect = m_DataGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);  // In cellRect i have the dimension of the origin cell
                        // The tooltip is shown at the cell's center, in coordinates relative to
                        // the grid control.
                        Point gridCenterPoint = new Point(cellRect.Location.X + cellRect.Size.Width / 2, cellRect.Location.Y + cellRect.Size.Height / 2);

                        try
                        {
                            // If the grid has been disposed while the pointer moves, the exception
                            // is swallowed and no tooltip is shown.
                            m_GridCellToolTip.Show(caption, m_DataGridView, gridCenterPoint);
                        }
                        catch (ObjectDisposedException)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This is where a user's keyboard or mouse move becomes a SelectedIndex change. Entering a
        /// padding cell sets the selection to -1. The grid is invalidated so the red frame moves to
        /// the new cell.
        /// </summary>
        private void dataGridView_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                int index = e.ColumnIndex;
                if (e.RowIndex > 0)
                {
                    index += e.RowIndex * m_DataGridView.ColumnCount;
                }

                if (index >= m_DropDownImageList.Count)
                {
                    index = -1;
                }

                SelectedIndex = index;
            }

            m_DataGridView.Invalidate();
        }

        /// <summary>
        /// Takes over the painting of two kinds of cell. The current cell gets a red frame when a
        /// selection exists. Padding cells are painted over in the workspace color, the same color
        /// the grid uses for its lines, so they blend into the background. When no cell is current,
        /// nothing is custom painted.
        /// </summary>
        private void dataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (m_DataGridView.CurrentCell == null)
            {
                return;
            }

            if (e.RowIndex != -1 && e.ColumnIndex != -1 && m_SelectedIndex != -1)
            {
                bool isCellSelected = (e.ColumnIndex == m_DataGridView.CurrentCell.ColumnIndex && e.RowIndex == m_DataGridView.CurrentCell.RowIndex);
                if (isCellSelected)
                {
                    e.Paint(e.CellBounds, DataGridViewPaintParts.Background | DataGridViewPaintParts.Border |
                                          DataGridViewPaintParts.ContentBackground | DataGridViewPaintParts.ContentForeground |
                                          DataGridViewPaintParts.ErrorIcon | DataGridViewPaintParts.SelectionBackground);

                    // The frame is inset by one pixel and shrunk by four, so it stays inside the
                    // cell border.
                    System.Drawing.Rectangle gridCellRect = new System.Drawing.Rectangle(e.CellBounds.X + 1, e.CellBounds.Y + 1, e.CellBounds.Width - 4, e.CellBounds.Height - 4);
                    e.Graphics.DrawRectangle(Pens.Red, gridCellRect);

                    e.Handled = true;
                }
            }

            if (e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                int index = e.ColumnIndex;
                if (e.RowIndex > 0)
                {
                    index += e.RowIndex * m_DataGridView.ColumnCount;
                }

                if (index >= m_DropDownImageList.Count)
                {
                    index = -1;
                }

                // Fill the dataGridView cell with the bckColor of the form
                if (index == -1)
                {
                    e.Paint(e.CellBounds, DataGridViewPaintParts.Background | DataGridViewPaintParts.Border |
                                  DataGridViewPaintParts.ContentBackground | DataGridViewPaintParts.ContentForeground |
                                  DataGridViewPaintParts.ErrorIcon | DataGridViewPaintParts.SelectionBackground);

                    // Justify the rectangle that replace the black
                    System.Drawing.Rectangle gridCellRect = new System.Drawing.Rectangle(e.CellBounds.X, e.CellBounds.Y, e.CellBounds.Width, e.CellBounds.Height);
                    System.Drawing.Brush bckBrush = new SolidBrush(System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.AppWorkspace));
                    e.Graphics.FillRectangle(bckBrush, gridCellRect);

                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Raises the event with a null sender and null arguments. Callers read the state from the
        /// control.
        /// </summary>
        protected void OnSelectedIndexChanged()
        {
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(null, null);
            }
        }

        protected void OnSelectedSameIndex()
        {
            if (SelectedSameIndex != null)
            {
                SelectedSameIndex(null, null);
            }
        }

        /// <summary>
        /// Uses no tooltips and a (0, 0) image size. The full overload passes the size to
        /// DropDownImage.LoadImage unchanged.
        /// </summary>
        public bool LoadImages(string folderPath, string searchPattern, int gridColsNumber, int gridVisibleRowsNumber)
        {
            return LoadImages(folderPath, searchPattern, gridColsNumber, gridVisibleRowsNumber, false, new Size(0, 0));
        }

        public bool LoadImages(string folderPath, string searchPattern, int gridColsNumber, int gridVisibleRowsNumber, bool isEnabledToolTip)
        {
            return LoadImages(folderPath, searchPattern, gridColsNumber, gridVisibleRowsNumber, isEnabledToolTip, new Size(0, 0));
        }

        /// <summary>
        /// Runs three steps in order: fill the image list, rebuild the grid, then fill the rows.
        /// Each step runs only if the previous one returned true, because the rows depend on both
        /// the list and the column count. The tooltip setting is stored first and does not depend
        /// on whether loading succeeds.
        /// </summary>
        public bool LoadImages(string folderPath, string searchPattern, int gridColsNumber, int gridVisibleRowsNumber, bool isEnabledToolTip, Size imageSize)
        {
            m_IsEnabledToolTip = isEnabledToolTip;
            if (!m_IsEnabledToolTip)
            {
                m_GridCellToolTip.RemoveAll();
            }

            bool isLoadImages = LoadImagesList(folderPath, searchPattern, imageSize);
            if (isLoadImages)
            {
                isLoadImages = CreateImagesGrid(gridColsNumber, gridVisibleRowsNumber);
            }
            if (isLoadImages)
            {
                isLoadImages = LoadImagesGridData();
            }

            return isLoadImages;
        }

        /// <summary>
        /// Loads the five embedded shape bitmaps instead of a folder. Like LoadImages, it uses no
        /// tooltips and a (0, 0) image size.
        /// </summary>
        public bool LoadImages_PailletteShape(int gridColsNumber, int gridVisibleRowsNumber)
        {
            return LoadImages_PailletteShape(gridColsNumber, gridVisibleRowsNumber, false, new Size(0, 0));
        }

        public bool LoadImages_PailletteShape(int gridColsNumber, int gridVisibleRowsNumber, bool isEnabledToolTip)
        {
            return LoadImages_PailletteShape(gridColsNumber, gridVisibleRowsNumber, isEnabledToolTip, new Size(0, 0));
        }

        /// <summary>
        /// Follows the same three-step order as the folder LoadImages overload, with only the list
        /// source changed.
        /// </summary>
        public bool LoadImages_PailletteShape(int gridColsNumber, int gridVisibleRowsNumber, bool isEnabledToolTip, Size imageSize)
        {
            m_IsEnabledToolTip = isEnabledToolTip;
            if (!m_IsEnabledToolTip)
            {
                m_GridCellToolTip.RemoveAll();
            }

            bool isLoadImages = LoadImagesList_PailletteShape(imageSize);
            if (isLoadImages)
            {
                isLoadImages = CreateImagesGrid(gridColsNumber, gridVisibleRowsNumber);
            }
            if (isLoadImages)
            {
                isLoadImages = LoadImagesGridData();
            }

            return isLoadImages;
        }

        /// <summary>
        /// Returns the first entry whose FilePath matches, compared without regard to case, or -1
        /// when none does. The result can be assigned to SelectedIndex.
        /// </summary>
        public int IndexOf(string filePath)
        {
            int index = -1;

            int divCount = m_DropDownImageList.Count;
            for (int i = 0; i < divCount; i++)
            {
                int same = String.Compare(m_DropDownImageList[i].FilePath, filePath, true);

                bool isFind = (same == 0);
                if (isFind)
                {
                    index = i;
                    break;
                }
            }

            return index;
        }

        /// <summary>
        /// Uses a (0, 0) image size.
        /// </summary>
        private bool LoadImagesList(string folderPath, string searchPattern)
        {
            return LoadImagesList(folderPath, searchPattern, new Size(0, 0));
        }

        /// <summary>
        /// Load Image List
        /// </summary>
        private bool LoadImagesList(string folderPath, string searchPattern, Size imageSize)
        {
            // The folder, the pattern and the list are cleared before loading. A failure therefore
            // leaves an empty list and empty folder settings, never the previous load's values. A
            // folder that does not exist returns false without throwing.
            bool isLoadImageList = true;

            try
            {
                FolderPath = "";
                m_SearchPattern = "";
                m_DropDownImageList.Clear();

                isLoadImageList = System.IO.Directory.Exists(folderPath);
                if (isLoadImageList)
                {
                    // The files are sorted by full path, so the grid order depends only on the
                    // names found.
                    string[] filePathList = System.IO.Directory.GetFiles(folderPath, searchPattern);

                    /* force sorting because on windows 7 I'm not sure that the GetFiles()
                        * return a ordered list
                        */
                    Array.Sort(filePathList);

                    // Create DropDownImage list
                    foreach (string filePath in filePathList)
                    {
                        DropDownImage newDropDownImage = new DropDownImage(filePath);
                        newDropDownImage.LoadImage(imageSize);

                        m_DropDownImageList.Add(newDropDownImage);
                    }

                    // The folder and pattern are recorded only after every file has loaded, so
                    // they describe the list now held.
                    FolderPath = folderPath;
                    m_SearchPattern = searchPattern;
                }
            }
            catch (Exception)
            {
                isLoadImageList = false;
            }

            return isLoadImageList;
        }

        private bool LoadImagesList_PailletteShape()
        {
            return LoadImagesList_PailletteShape(new Size(0, 0));
        }

        /// <summary>
        /// A (0, 0) size selects the one-argument DropDownImage constructor. Any other size is
        /// passed to the two-argument one. FolderPath and SearchPattern are left empty, since this
        /// list has no folder.
        /// </summary>
        private bool LoadImagesList_PailletteShape(Size imageSize)
        {
            bool isLoadImageList = true;

            try
            {
                FolderPath = "";
                m_SearchPattern = "";
                m_DropDownImageList.Clear();

                // Create DropDownImage list
                if (imageSize.Equals(new Size(0, 0)))
                {
                  // The order here becomes the grid order and the index order: Circle is 0 and
                  // Square is 4.
                  DropDownImage[] divArray = 
                    {
                      new DropDownImage((Bitmap)Properties.Resources.ResourceManager.GetObject("Circle")),
                      new DropDownImage((Bitmap)Properties.Resources.ResourceManager.GetObject("Diamond")),
                      new DropDownImage((Bitmap)Properties.Resources.ResourceManager.GetObject("Flower")),
                      new DropDownImage((Bitmap)Properties.Resources.ResourceManager.GetObject("Cross")),
                      new DropDownImage((Bitmap)Properties.Resources.ResourceManager.GetObject("Square"))
                    };

                    m_DropDownImageList.AddRange(divArray);
                }
                else
                {
                    DropDownImage[] divArray = 
                    {
                      new DropDownImage((Bitmap)Properties.Resources.ResourceManager.GetObject("Circle"), imageSize),
                      new DropDownImage((Bitmap)Properties.Resources.ResourceManager.GetObject("Diamond"), imageSize),
                      new DropDownImage((Bitmap)Properties.Resources.ResourceManager.GetObject("Flower"), imageSize),
                      new DropDownImage((Bitmap)Properties.Resources.ResourceManager.GetObject("Cross"), imageSize),
                      new DropDownImage((Bitmap)Properties.Resources.ResourceManager.GetObject("Square"), imageSize)
                    };

                    m_DropDownImageList.AddRange(divArray);
                }
            }
            catch (Exception)
            {
                isLoadImageList = false;
            }

            return isLoadImageList;
        }

        /// <summary>
        /// Create Images Grids
        /// </summary>
        private bool CreateImagesGrid(int colsNumber, int visibleRowsNumber)
        {
            bool isCreateImageGrid = true;

            try
            {
                // save current grid dimensions
                m_GridColsNumber = colsNumber;
                m_GridVisibleRowsNumber = visibleRowsNumber;

                /* Create grid
                 */
                m_DataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                m_DataGridView.ColumnHeadersVisible = false;
                m_DataGridView.AllowUserToResizeColumns = false;
                m_DataGridView.AllowUserToAddRows = false;
                m_DataGridView.AllowUserToDeleteRows = false;
                m_DataGridView.AllowUserToResizeRows = false;
                m_DataGridView.ReadOnly = true;

                m_DataGridView.Columns.Clear();
                for (int i = 0; i < colsNumber; i++)
                {
                    DataGridViewImageColumn imageColumn = new DataGridViewImageColumn();
                    m_DataGridView.Columns.Add(imageColumn);
                }

                m_DataGridView.Name = "ImagesGridView";
                m_DataGridView.Dock = DockStyle.Fill;

                m_DataGridView.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.White;
                m_DataGridView.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.Color.White;
                m_DataGridView.ColumnHeadersDefaultCellStyle.Font = new Font(m_DataGridView.Font, FontStyle.Bold);
                m_DataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;

                m_DataGridView.CellBorderStyle = DataGridViewCellBorderStyle.Single;
                m_DataGridView.GridColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.AppWorkspace);

                m_DataGridView.RowHeadersVisible = false;

                m_DataGridView.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
                m_DataGridView.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Azure;
                m_DataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
                m_DataGridView.MultiSelect = false;

                /* Binding
                 */
                m_DataGridView.Paint -= dataGridView_Paint;
                m_DataGridView.Paint += dataGridView_Paint;
                // These handlers are removed first on each call, so each stays attached once.
                m_DataGridView.CellFormatting -= dataGridView_CellFormatting;
                m_DataGridView.CellFormatting += dataGridView_CellFormatting;
                m_DataGridView.CellLeave -= dataGridView_CellLeave;
                m_DataGridView.CellLeave += dataGridView_CellLeave;
                m_DataGridView.CellEnter -= dataGridView_CellEnter;
                m_DataGridView.CellEnter += dataGridView_CellEnter;
                m_DataGridView.CellPainting -= dataGridView_CellPainting;
                m_DataGridView.CellPainting += dataGridView_CellPainting;
                m_DataGridView.CellMouseDown -= dataGridView_CellMouseDown;
                m_DataGridView.CellMouseDown += dataGridView_CellMouseDown;
                
                m_DataGridView.CellMouseEnter -= dataGridView_CellMouseEnter;
                m_DataGridView.CellMouseEnter += dataGridView_CellMouseEnter;
                m_DataGridView.CellMouseLeave -= dataGridView_CellMouseLeave;
                m_DataGridView.CellMouseLeave += dataGridView_CellMouseLeave;
                m_DataGridView.CellMouseMove -= dataGridView_CellMouseMove;
                m_DataGridView.CellMouseMove += dataGridView_CellMouseMove;
            }
            catch (Exception)
            {
                isCreateImageGrid = false;
            }

            return isCreateImageGrid;
        }

        /// <summary>
        /// Load data in the Images Grids
        /// </summary>
        private bool LoadImagesGridData()
        {
            bool isLoadImageGrid = true;

            try
            {
                int itemsNum = m_DropDownImageList.Count;
                int gridRowsNum = (int)((float)itemsNum / (float)m_GridColsNumber);
                if ((itemsNum % m_GridColsNumber) > 0)
                {
                    gridRowsNum++;
                }

                m_DataGridView.Rows.Clear();

                for (int rowIndex = 0; rowIndex < gridRowsNum; rowIndex++)
                {
                    System.Drawing.Image[] rowData = new System.Drawing.Image[m_GridColsNumber];

                    for (int colIndex = 0; colIndex < m_GridColsNumber; colIndex++)
                    {
                        int listFileIndex = (rowIndex * m_GridColsNumber + colIndex);

                        if (listFileIndex < itemsNum)
                        {
                            // Each cell gets the image object from the list entry, so the cell and
                            // the list refer to the same image.
                            rowData[colIndex] = m_DropDownImageList[listFileIndex].FileImage;
                        }
                        else
                        {
                            rowData[colIndex] = null;
                        }
                    }

                    m_DataGridView.Rows.Add(rowData);
                }
            }
            catch (Exception)
            {
                isLoadImageGrid = false;
            }

            return isLoadImageGrid;
        }

        /// <summary>
        /// Estimates one column's width, which the handlers also use as the row height to make the
        /// cells square. The scroll bar width is taken off whenever the grid height divided by the
        /// column count is above 1. For a 200-pixel grid with a 17-pixel scroll bar and 4 columns,
        /// 183 / 4 = 45.75 truncates to 45.
        /// </summary>
        private int GetGridColumnWidth()
        {
            int columnSize = 0;

            int dataGridWidth = m_DataGridView.Width;
            bool gridHaveVScrollBar = ((float)m_DataGridView.Height / (float)m_GridColsNumber > 1.0f);
            if (gridHaveVScrollBar)
            {
                dataGridWidth -= SystemInformation.VerticalScrollBarWidth;
            }

            columnSize = (int)((float)dataGridWidth / (float)m_GridColsNumber);

            return columnSize;
        }

        #endregion
    }
}
