/*
 * Implements a drop-down image chooser on DropDownControl. The picture box shows the chosen image,
 * and clicking it opens a panel holding an ImagesGrid and, in folder mode, a path box and a browse
 * button. InitControl loads the grid from a folder, and InitControl_PailletteShape loads a palette
 * layout with the folder controls hidden. The selection lives in m_SelectedIndex and
 * m_CurrentImagePath and is pushed to the grid by the SelectedIndex and CurrentImagePath setters.
 * m_IsUpdating stops those programmatic changes from returning through the grid's handlers as user
 * choices.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace M3CustomControls
{
    public partial class ImagePicker : M3CustomControls.DropDownControl
    {
        /// <summary>
        /// Every event of this class is raised with a null sender and null arguments.
        /// </summary>
        public event EventHandler ImagesFolderPathChanged;
        public event EventHandler ImagePathChanged;
        public event EventHandler SelectedIndexChanged;

        #region " Properties Fields "

        /// <summary>
        /// Set while the control changes the selection itself, so the grid handlers return without
        /// closing the drop-down or raising events. It starts true, so nothing is handled before
        /// the constructor finishes.
        /// </summary>
        private bool m_IsUpdating = true;

        private int m_SelectedIndex = -1;

        private string m_CurrentImagePath = "";

        private string m_ImageFolderPath;
        public string ImageFolderPath
        {
            get { return m_ImageFolderPath; }
            set { m_ImageFolderPath = value; }
        }

        private string m_ImageSearchPattern;
        public string ImageSearchPattern
        {
            get { return m_ImageSearchPattern; }
            set { m_ImageSearchPattern = value; }
        }

        private int m_GridColsNumber;
        public int GridColsNumber
        {
            get { return m_GridColsNumber; }
            set { m_GridColsNumber = value; }
        }

        private int m_GridVisibleRowsNumber;
        public int GridVisibleRowsNumber
        {
            get { return m_GridVisibleRowsNumber; }
            set { m_GridVisibleRowsNumber = value; }
        }

        public int SelectedIndex
        {
            get { return m_SelectedIndex; }
            set
            {
                m_IsUpdating = true;

                m_SelectedIndex = value;

                // Values at or past the grid's image count fall back to -1, while values below -1
                // would index the list directly. Example: with 5 images, 7 becomes -1 and the
                // picture is cleared.
                if (m_SelectedIndex >= imagesGrid1.DropDownImageList.Count) m_SelectedIndex = -1;

                if (m_SelectedIndex == -1)
                {
                    pctImage.Image = null;
                    m_CurrentImagePath = "";
                }
                else
                {
                    pctImage.Image = imagesGrid1.DropDownImageList[m_SelectedIndex].FileImage;
                    m_CurrentImagePath = imagesGrid1.DropDownImageList[m_SelectedIndex].FilePath;
                }

                // The grid is updated while m_IsUpdating is still true, so its change event is
                // ignored here.
                imagesGrid1.SelectedIndex = m_SelectedIndex;

                // Setting false here also ends any update a caller began around this setter.
                m_IsUpdating = false;
            }
        }

        public string CurrentImagePath
        {
            get { return m_CurrentImagePath; }
            set
            {
                m_IsUpdating = true;

                // An empty path moves focus to the browse button before the selection is cleared.
                if (value == "")
                {
                    btnChangeFolderPath.Focus();
                }

                int selectedIndexValue = imagesGrid1.IndexOf(value);

                // A path that is not in the grid's list is still kept, and its image is loaded
                // from disk at m_ImageSize. CurrentImagePath can therefore name a file outside the
                // grid while SelectedIndex stays -1.
                if (selectedIndexValue == -1)
                {
                    m_CurrentImagePath = value;
                    m_SelectedIndex = -1;
                    if (m_CurrentImagePath.Length != 0)
                    {
                        pctImage.Image = DropDownImage.LoadImage(m_CurrentImagePath, m_ImageSize);
                    }
                    else
                    {
                        pctImage.Image = null;
                    }
                }
                else
                {
                    m_CurrentImagePath = value;
                    m_SelectedIndex = selectedIndexValue;
                    pctImage.Image = imagesGrid1.DropDownImageList[selectedIndexValue].FileImage;
                }

                imagesGrid1.SelectedIndex = selectedIndexValue;

                m_IsUpdating = false;
            }
        }

        public Image CurrentImage
        {
            get { return pctImage.Image; }
        }

        private Size m_ImageSize;
        public Size ImageSize
        {
            get { return m_ImageSize; }
            set { m_ImageSize = value; }
        }

        private bool m_IsEnabledGridToolTip;
        public bool IsEnabledGridToolTip
        {
            get { return m_IsEnabledGridToolTip; }
            set { m_IsEnabledGridToolTip = value; }
        }

        #endregion

        #region " Constructors "        

        /// <summary>
        /// The grid handlers are attached after InitializeComponent creates the grid. The default
        /// image size is 20 by 20, and m_IsUpdating is cleared only at the end.
        /// </summary>
        public ImagePicker()
        {
            m_IsUpdating = true;

            InitializeComponent();

            InitializeDropDown(pnlControls);

            imagesGrid1.SelectedIndexChanged += new EventHandler(imagesGrid1_SelectedIndexChanged);
            imagesGrid1.SelectedSameIndex += new EventHandler(imagesGrid1_SelectedSameIndex);

            m_SelectedIndex = -1;
            m_CurrentImagePath = "";
            m_ImageFolderPath = "";
            m_ImageSearchPattern = "";
            m_ImageSize = new Size(20, 20);
            m_GridColsNumber = 0;
            m_GridVisibleRowsNumber = 0;
            m_IsEnabledGridToolTip = false;
            m_IsUpdating = false;
        }

        #endregion

        #region " Events Handlers "

        /// <summary>
        /// The grid's selection handlers are detached while the drop-down opens and attached again
        /// afterwards, so selection events raised during opening go unhandled. Removing a new
        /// delegate works because delegates with the same target and method compare equal.
        /// </summary>
        private void pctImage_Click(object sender, EventArgs e)
        {
            imagesGrid1.SelectedIndexChanged -= new EventHandler(imagesGrid1_SelectedIndexChanged);
            imagesGrid1.SelectedSameIndex -= new EventHandler(imagesGrid1_SelectedSameIndex);

            OpenDropDown(pctImage);

            imagesGrid1.SelectedIndexChanged += new EventHandler(imagesGrid1_SelectedIndexChanged);
            imagesGrid1.SelectedSameIndex += new EventHandler(imagesGrid1_SelectedSameIndex);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Keeps the picture box filling the base class's anchor area after every resize.
            pctImage.Bounds = AnchorClientBounds;
        }

        private void imagesGrid1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_IsUpdating) return;

            CloseDropDown();

            OnSelectedImageChanged();
        }

        /// <summary>
        /// Picking the already selected image only closes the drop-down, and no event is raised.
        /// </summary>
        private void imagesGrid1_SelectedSameIndex(object sender, EventArgs e)
        {
            if (m_IsUpdating) return;

            CloseDropDown();
        }

        /// <summary>
        /// Attached only when a visible row count is set. With the browse button shown, it sits 2
        /// px below the grid, the text box 2 px lower, and the panel ends 2 px below the button. A
        /// grid bottom of 107 gives a button top of 109, a text top of 111 and a panel height of
        /// 131.
        /// </summary>
        private void imagesGrid1_ImagesGridHeightChanged(object sender, EventArgs e)
        {
            if (m_IsUpdating) return;

            if (btnChangeFolderPath.Visible)
            {
                btnChangeFolderPath.Top = imagesGrid1.Bounds.Bottom + 2;
                txtFolderPath.Top = btnChangeFolderPath.Top + 2;

                pnlControls.Height = btnChangeFolderPath.Bounds.Bottom + 2;
            }
            else
            {
                btnChangeFolderPath.Top = imagesGrid1.Top + 2;
                txtFolderPath.Top = btnChangeFolderPath.Top + 2;

                pnlControls.Height = imagesGrid1.Bounds.Bottom + 2;
            }
        }

        #endregion

        #region " Methods for Events' Generation "

        /// <summary>
        /// Publishes the grid's selection through only one event. ImagePathChanged is raised when
        /// it has subscribers, after the path is copied into CurrentImagePath. Otherwise
        /// SelectedIndexChanged is raised, after the index is copied into SelectedIndex.
        /// </summary>
        protected void OnSelectedImageChanged()
        {
            if (m_IsUpdating) return;

            int selectedIndexValue = imagesGrid1.SelectedIndex;

            if (ImagePathChanged != null)
            {
                if (selectedIndexValue == -1)
                {
                    this.CurrentImagePath = "";
                }
                else
                {
                    this.CurrentImagePath = imagesGrid1.DropDownImageList[selectedIndexValue].FilePath;
                }

                ImagePathChanged(null, null);
            }
            else
            {
                this.SelectedIndex = selectedIndexValue;
                if (SelectedIndexChanged != null) SelectedIndexChanged(null, null);
            }
        }

        /// <summary>
        /// Clears the current path and picture before subscribers learn that the folder changed.
        /// </summary>
        protected void OnImagesFolderPathChanged()
        {
            CurrentImagePath = "";

            if (ImagesFolderPathChanged != null) ImagesFolderPathChanged(null, null);
        }

        #endregion

        #region " InitControl "

        /// <summary>
        /// The shorter overloads pass 0 visible rows, no tooltips and a 0 by 0 image size. The full
        /// overload stores that size in m_ImageSize, replacing the 20 by 20 used when
        /// CurrentImagePath loads a file from disk.
        /// </summary>
        public void InitControl(string folderPath, string searchPattern, int gridColsNumber)
        {
            this.InitControl(folderPath, searchPattern, gridColsNumber, 0, false, new System.Drawing.Size(0, 0));
        }
        public void InitControl(string folderPath, string searchPattern, int gridColsNumber, int gridVisibleRowsNumber)
        {
            this.InitControl(folderPath, searchPattern, gridColsNumber, gridVisibleRowsNumber, false, new System.Drawing.Size(0, 0));
        }
        public void InitControl(string folderPath, string searchPattern, int gridColsNumber, Size imageSize)
        {
            this.InitControl(folderPath, searchPattern, gridColsNumber, 0, false, imageSize);
        }
        public void InitControl(string folderPath, string searchPattern, int gridColsNumber, bool isEnabledGridToolTip)
        {
            this.InitControl(folderPath, searchPattern, gridColsNumber, 0, isEnabledGridToolTip, new System.Drawing.Size(0, 0));
        }
        public void InitControl(string folderPath, string searchPattern, int gridColsNumber, bool isEnabledGridToolTip, Size imageSize)
        {
            this.InitControl(folderPath, searchPattern, gridColsNumber, 0, isEnabledGridToolTip, imageSize);
        }
        /// <summary>
        /// Stores the layout settings, then reloads the grid; the load result is not passed back to
        /// the caller.
        /// </summary>
        public void InitControl(string folderPath, string searchPattern, int gridColsNumber, int gridVisibleRowsNumber, bool isEnabledGridToolTip, Size imageSize)
        {
            m_ImageFolderPath = folderPath;
            m_ImageSearchPattern = searchPattern;
            m_GridColsNumber = gridColsNumber;
            m_GridVisibleRowsNumber = gridVisibleRowsNumber;
            m_ImageSize = imageSize;

            RefreshImagesGrid(isEnabledGridToolTip, imageSize);
        }

        public void InitControl_PailletteShape(int gridColsNumber)
        {
            this.InitControl_PailletteShape(gridColsNumber, 0, false, new System.Drawing.Size(0, 0));
        }
        public void InitControl_PailletteShape(int gridColsNumber, int gridVisibleRowsNumber)
        {
            this.InitControl_PailletteShape(gridColsNumber, gridVisibleRowsNumber, false, new System.Drawing.Size(0, 0));
        }
        public void InitControl_PailletteShape(int gridColsNumber, Size imageSize)
        {
            this.InitControl_PailletteShape(gridColsNumber, 0, false, imageSize);
        }
        public void InitControl_PailletteShape(int gridColsNumber, bool isEnabledGridToolTip)
        {
            this.InitControl_PailletteShape(gridColsNumber, 0, isEnabledGridToolTip, new System.Drawing.Size(0, 0));
        }
        public void InitControl_PailletteShape(int gridColsNumber, bool isEnabledGridToolTip, Size imageSize)
        {
            this.InitControl_PailletteShape(gridColsNumber, 0, isEnabledGridToolTip, imageSize);
        }
        /// <summary>
        /// Clears the folder and pattern and loads the grid's palette layout instead of files.
        /// </summary>
        public void InitControl_PailletteShape(int gridColsNumber, int gridVisibleRowsNumber, bool isEnabledGridToolTip, Size imageSize)
        {
            m_ImageFolderPath = "";
            m_ImageSearchPattern = "";
            m_GridColsNumber = gridColsNumber;
            m_GridVisibleRowsNumber = gridVisibleRowsNumber;
            m_ImageSize = imageSize;

            RefreshImagesGrid_PailletteShape(isEnabledGridToolTip, imageSize);
        }

        /// <summary>
        /// Reloads a new folder with every other setting kept from the last initialisation.
        /// </summary>
        private void InitControl(string folderPath)
        {
            this.InitControl(folderPath, m_ImageSearchPattern, m_GridColsNumber, m_GridVisibleRowsNumber, m_IsEnabledGridToolTip, m_ImageSize);
        }

        private bool RefreshImagesGrid()
        {
            return this.RefreshImagesGrid(false, new System.Drawing.Size(0, 0));
        }
        private bool RefreshImagesGrid(bool isEnabledGridToolTip)
        {
            return this.RefreshImagesGrid(isEnabledGridToolTip, new System.Drawing.Size(0, 0));
        }
        /// <summary>
        /// Shows the folder path, its tooltip and the browse button before loading. result starts
        /// true, so it ends equal to LoadImages' return value.
        /// </summary>
        private bool RefreshImagesGrid(bool isEnabledGridToolTip, Size imageSize)
        {
            bool result = true;

            txtFolderPath.Text = m_ImageFolderPath;

            toolTip1.Active = true;
            toolTip1.SetToolTip(txtFolderPath, txtFolderPath.Text);
            txtFolderPath.Visible = true;

            btnChangeFolderPath.Visible = true;

            m_IsEnabledGridToolTip = isEnabledGridToolTip;
            // The handler is removed first, so repeated refreshes keep it attached once.
            imagesGrid1.ImagesGridHeightChanged -= new EventHandler(imagesGrid1_ImagesGridHeightChanged);
            // The height handler is attached only when a visible row count limits the grid.
            if (m_GridVisibleRowsNumber > 0) imagesGrid1.ImagesGridHeightChanged += new EventHandler(imagesGrid1_ImagesGridHeightChanged);
            result &= imagesGrid1.LoadImages(m_ImageFolderPath, m_ImageSearchPattern, m_GridColsNumber, m_GridVisibleRowsNumber, isEnabledGridToolTip, imageSize);

            return result;
        }

        private bool RefreshImagesGrid_PailletteShape()
        {
            return this.RefreshImagesGrid_PailletteShape(false, new System.Drawing.Size(0, 0));
        }
        private bool RefreshImagesGrid_PailletteShape(bool isEnabledGridToolTip)
        {
            return this.RefreshImagesGrid_PailletteShape(isEnabledGridToolTip, new System.Drawing.Size(0, 0));
        }
        /// <summary>
        /// Palette counterpart of RefreshImagesGrid: the path box, its tooltip and the browse
        /// button are emptied and hidden.
        /// </summary>
        private bool RefreshImagesGrid_PailletteShape(bool isEnabledGridToolTip, Size imageSize)
        {
            bool result = true;

            txtFolderPath.Text = "";

            toolTip1.Active = false;
            toolTip1.SetToolTip(txtFolderPath, "");
            txtFolderPath.Visible = false;

            btnChangeFolderPath.Visible = false;

            m_IsEnabledGridToolTip = isEnabledGridToolTip;
            imagesGrid1.ImagesGridHeightChanged -= new EventHandler(imagesGrid1_ImagesGridHeightChanged);
            if (m_GridVisibleRowsNumber > 0) imagesGrid1.ImagesGridHeightChanged += new EventHandler(imagesGrid1_ImagesGridHeightChanged);
            result &= imagesGrid1.LoadImages_PailletteShape(m_GridColsNumber, m_GridVisibleRowsNumber, isEnabledGridToolTip, imageSize);

            return result;
        }

        #endregion

        #region " CommonDropDownFolderBrowser Methods "

        /// <summary>
        /// The drop-down is frozen while the modal folder dialog is open and unfrozen on either
        /// outcome.
        /// </summary>
        private void btnChangeFolderPath_Click(object sender, EventArgs e)
        {
            FreezeDropDown(true);

            ExtFolderBrowserDialog fbd = new ExtFolderBrowserDialog();

            if (fbd.ShowDialog() == DialogResult.OK)
            {
                UnFreezeDropDown();

                // The reload runs with m_IsUpdating set, so grid events it causes are ignored. The
                // CurrentImagePath setter inside OnImagesFolderPathChanged clears the flag before
                // the event is raised.
                m_IsUpdating = true;

                InitControl(fbd.SelectedPath);

                OnImagesFolderPathChanged();

                m_IsUpdating = false;
            }
            else
                UnFreezeDropDown();
        }

        /// <summary>
        /// Suppresses the key press for every key combination except Ctrl+C, so typing cannot
        /// change the shown path but Ctrl+C still reaches the box.
        /// </summary>
        private void txtFolderPath_KeyDown(object sender, KeyEventArgs e)
        {
            bool isCtrlCKeysPressed = ((e.Control) && (e.KeyCode == Keys.C));
            if (!isCtrlCKeysPressed)
            {
                e.SuppressKeyPress = true;
            }
        }

        /// <summary>
        /// Refreshes the tooltip with the current path on each hover.
        /// </summary>
        private void txtFolderPath_MouseHover(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(txtFolderPath, txtFolderPath.Text);
        }

        #endregion
    }
}
