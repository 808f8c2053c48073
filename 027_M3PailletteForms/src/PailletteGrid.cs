/*
 * Shows a list of paillettes in a DataGridView bound through a BindingSource, and lets the user
 * change each one: a fixing image and a shape chosen from two ImagePicker controls laid over the
 * clicked cell, dimension and outdent values kept inside the current paillette's DoubleData range,
 * a color from a ColorDialog, and an eccentric checkbox. Rows can also be duplicated, swapped or
 * removed from the context menu. Callers run InitControl first and then AddDataBindings; every
 * rebinding goes through the DataBindingComplete sequence, which maps columns, sets the menu,
 * sizes the control and loads images. The PaillettesListData object is shared with the caller: its
 * list is the binding source's data, its CurrentPailletteIndex follows the grid selection, and
 * each change made through the grid is reported by PailletteData_Changed with null sender and
 * args. Fixing images load lazily, one visible row per 100 ms timer tick, until a first quick load
 * switches to loading every visible row in one pass.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using M3XmlDataManager;
using M3CustomControls;

namespace M3PailletteForms
{
    public partial class PailletteGrid : UserControl
    {
        #region membres

        /// <summary>
        /// Supplies the CancelRow message box texts by index: 0 is the caption for both boxes, 1 is
        /// the text shown when only one row is left, and 2 is the removal prompt.
        /// </summary>
        LanguageManager m_LanguageManager;

        public enum AlignmentType
        {
            Left,
            Center,
            Right
        }
        /// <summary>
        /// Raised with null sender and args after the fixing picker reports a new image folder; by
        /// then PailletteFolderPath already holds the new folder.
        /// </summary>
        public event EventHandler PailletteFolderPath_Changed;
        /// <summary>
        /// Raised with null sender and args after a change made through this grid: a numeric value,
        /// the eccentric checkbox, the fixing image, the shape type, the color, or a duplicate,
        /// swap or removal.
        /// </summary>
        public event EventHandler PailletteData_Changed;
        /// <summary>
        /// Raised through OnCellEdit when editing starts in the Dimension or Outdent column; the
        /// grid's EditOnEnter mode starts an edit as soon as such a cell becomes current.
        /// </summary>
        public event EventHandler CellEdit;

        /// <summary>
        /// The integer TypeValue of a row maps to these shapes in declaration order, 0 for Circle
        /// up to 4 for Square. Flower (2) and Cross (3) lock the Eccentric checkbox, and
        /// LoadTypeImageCell uses the same names as resource keys.
        /// </summary>
        private enum PaillettesType{ Circle, Diamond, Flower, Cross, Square }
        private PailletteGridStyle m_GridStyle;
        /// <summary>
        /// The setter only stores the object. Grid settings and the style's change events are
        /// applied by AdjustGridProperties and AdjustGridContextMenu, which run from InitControl
        /// and from each rebinding.
        /// </summary>
        public PailletteGridStyle GridStyle
        {
            get { return m_GridStyle; }
            set { m_GridStyle = value; }
        }
        /// <summary>
        /// Gives callers the inner grid. Every handler in this class finds columns by their
        /// designer names (Paillette_...), so renaming a column breaks its handling.
        /// </summary>
        public DataGridView DataGrid
        {
            get { return dataGridView1; }
        }
        /// <summary>
        /// The selected index in the binding source; BindingSource reports -1 when it holds no
        /// items, which the row operations treat as "nothing selected".
        /// </summary>
        public int Position
        {
            get { return m_PailletteBindingSource.Position; }
        }

        /// <summary>
        /// Shared with the caller. AddDataBindings binds its PaillettesList, and
        /// BindingSource_PositionChanged keeps CurrentPailletteIndex equal to the grid selection,
        /// so CurrentPailletteData is the selected row's data when formatting and validation read
        /// it.
        /// </summary>
        private PaillettesListData m_PaillettesListData;
        public PaillettesListData Paillettes
        {
            get { return m_PaillettesListData; }
            // Assigning here does not rebind the grid; only AddDataBindings attaches the list to
            // the binding source.
            set { m_PaillettesListData = value; }
        }

        /// <summary>
        /// Size at which fixing and shape images are built, and the base of the row height:
        /// AdjustGridProperties sets rows to this height plus 6, so 20x20 images give 26-pixel
        /// rows.
        /// </summary>
        private Size m_ImageSize;
        public Size ImageSize
        {
            get { return m_ImageSize; }
            set { m_ImageSize = value; }
        }
        /// <summary>
        /// Folder the fixing picker browses. It is passed to the picker by InitControl and replaced
        /// whenever the picker reports a new folder.
        /// </summary>
        private string m_PailletteFolderPath;
        public string PailletteFolderPath
        {
            get { return m_PailletteFolderPath; }
            set { m_PailletteFolderPath = value; }
        }
        /// <summary>
        /// Image file extension handed to the fixing picker together with the folder.
        /// </summary>
        private string m_PailletteExtension;
        public string PailletteExtension
        {
            get { return m_PailletteExtension; }
            set { m_PailletteExtension = value; }
        }

        /// <summary>
        /// Starts false and is set by the first timed fixing-image load, measured while it is still
        /// false. Once true, refreshes load all visible fixing images in one pass instead of one
        /// per timer tick.
        /// </summary>
        private bool m_IsFastLoadFixingImage;
        /// <summary>
        /// Added to the grid's own Controls and kept hidden until a fixing image cell is pressed;
        /// it is then placed over that cell with its drop-down open.
        /// </summary>
        private ImagePicker m_FixingImagePicker;
        /// <summary>
        /// Same arrangement as the fixing picker, for the Paillette_TypeImage column; its
        /// SelectedIndex is the shape's TypeValue.
        /// </summary>
        private ImagePicker m_TypeImagePicker;
        /// <summary>
        /// Drives the row-by-row loading of fixing images. Its Tag holds, as a string, the offset
        /// of the next row to load from the first displayed row.
        /// </summary>
        private Timer m_ImageTimer;
        /// <summary>
        /// Sits between the shared list and the grid. Its Position is the selection that duplicate,
        /// swap, remove and color editing act on.
        /// </summary>
        private BindingSource m_PailletteBindingSource;
        private PailletteComparer m_PailletteComparer;
        #endregion

        public PailletteGrid()
        {
            // Specific localization settings for PailletteGrid.
            m_LanguageManager = new LanguageManager(M3PailletteForms.Properties.Resources.ResourceManager, M3PailletteFormFunctions.PAILLETTE_GRID_BASE_RESOURCE);
            // The UI culture is set before InitializeComponent so that the ApplyResources calls in
            // the designer code read the strings of that culture.
            m_LanguageManager.SetUICulture();

            InitializeComponent();

            this.m_IsFastLoadFixingImage = false;
            this.m_GridStyle = new PailletteGridStyle();
            this.m_PaillettesListData = new PaillettesListData();
            this.m_PailletteComparer = new PailletteComparer();
            this.m_PailletteFolderPath = "";
            this.m_PailletteExtension = "";
            this.m_PailletteBindingSource = new BindingSource();
            // Keeps the shared data's current index in step with the selection; without it
            // CellFormatting and CellValidating would read the range and decimal places of a stale
            // paillette.
            this.m_PailletteBindingSource.PositionChanged += new EventHandler(this.BindingSource_PositionChanged);
            // Default used until InitControl replaces it; the row height is only applied when
            // InitControl runs AdjustGridProperties.
            this.m_ImageSize = new Size(20, 20);

            // Réglages de>DataGrid
            this.dataGridView1.ColumnHeadersVisible = true;
            // The grid handlers are attached here rather than in the designer, and each of them
            // tells columns apart by their designer names.
            this.dataGridView1.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataGridView1_CellFormatting);
            this.dataGridView1.Scroll += new ScrollEventHandler(this.dataGridView1_Scroll);
            this.dataGridView1.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dataGridView1_DataBindingComplete);
            this.dataGridView1.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dataGridView1_CellBeginEdit);
            this.dataGridView1.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataGridView1_CellValidating);
            this.dataGridView1.CellMouseDown += new DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseDown);
            this.dataGridView1.CellContentClick += new DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);

            // Contrôle pour la sélection de l'image du fixing
            this.m_FixingImagePicker = new ImagePicker();
            this.m_FixingImagePicker.Visible = false;
            // As children of the grid, the pickers are positioned in grid coordinates, the same
            // coordinates GetCellDisplayRectangle returns.
            this.dataGridView1.Controls.Add(this.m_FixingImagePicker);

            // Contrôle pour la sélection de l'image du type de paillette
            this.m_TypeImagePicker = new ImagePicker();
            this.m_TypeImagePicker.Visible = false;
            this.dataGridView1.Controls.Add(this.m_TypeImagePicker);

            // Fast loading images
            this.m_ImageTimer = new Timer();
            // Ticks every 100 ms. It starts disabled and is enabled by RefreshGridImages; Tag "0"
            // means the next load starts at the first displayed row.
            this.m_ImageTimer.Interval = 100;
            this.m_ImageTimer.Enabled = false;
            this.m_ImageTimer.Tag = "0";
            this.m_ImageTimer.Tick += new EventHandler(this.ImageTimer_Tick);
        }

        #region Events DataGrid

        //----------------------------------------------------------------------
        //		dataGridView1_Scroll
        //----------------------------------------------------------------------
        private void dataGridView1_Scroll(object sender, ScrollEventArgs e)
        {
            // Scrolling can bring rows without images into view, so loading restarts from the new
            // first displayed row.
            this.RefreshGridImages();

            // Repositionnement des contrôles sur la cellule.
            if (this.m_FixingImagePicker.Visible)
            {
                Rectangle rectImage = this.dataGridView1.GetCellDisplayRectangle(
                    this.dataGridView1.CurrentCell.ColumnIndex, this.dataGridView1.CurrentCell.RowIndex, true);
                this.m_FixingImagePicker.Location = rectImage.Location;
                this.m_FixingImagePicker.Size = rectImage.Size;
            }

            if (this.m_TypeImagePicker.Visible)
            {
                Rectangle rectImage = this.dataGridView1.GetCellDisplayRectangle(
                    this.dataGridView1.CurrentCell.ColumnIndex, this.dataGridView1.CurrentCell.RowIndex, true);
                this.m_TypeImagePicker.Location = rectImage.Location;
                this.m_TypeImagePicker.Size = rectImage.Size;
            }
        }

        /// <summary>
        /// Changes only the displayed value and style, never the bound data. A null value is left
        /// as is, and any exception leaves the cell with its default formatting.
        /// </summary>
        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if (e.Value == null) { return; }

                DataGridViewColumn gridColumn = this.dataGridView1.Columns[e.ColumnIndex];
                switch (gridColumn.Name)
                {
                    case "Paillette_Dimension":
                        double doubleValue = 0f;
                        if (Double.TryParse(e.Value.ToString(), out doubleValue))
                        {
                            // The decimal places come from CurrentPailletteData, that is from the
                            // selected paillette, for every row being formatted.
                            DoubleData doubleData = this.m_PaillettesListData.CurrentPailletteData.DimensionData;
                            // The format string is built from the decimal places: with
                            // DecimalPlaces 2 it is "{0:F2}", so 3.14159 is shown as "3.14", and
                            // with 0 the same value is shown as "3".
                            string strFormat = "{0:F" + doubleData.DecimalPlaces.ToString() + "}";
                            e.Value = String.Format(strFormat, doubleValue);
                        }
                        break;

                    case "Paillette_Outdent":
                        // The value parsed by TryParse is shown rounded to the decimal places of
                        // OutdentData; text that does not parse is shown unchanged.
                        doubleValue = 0f;
                        if (Double.TryParse(e.Value.ToString(), out doubleValue))
                        {
                            DoubleData doubleData = this.m_PaillettesListData.CurrentPailletteData.OutdentData;
                            string strFormat = "{0:F" + doubleData.DecimalPlaces.ToString() + "}";
                            e.Value = String.Format(strFormat, doubleValue);
                        }
                        break;

                    case "Paillette_Color":
                        int intColor = 0;

                        try
                        {
                            // A non-numeric string throws FormatException here, which is turned
                            // into color 0. Other conversion errors fall to the outer catch, which
                            // leaves the cell's default style.
                            intColor = Convert.ToInt32(e.Value);
                        }
                        catch (FormatException)
                        {
                            intColor = 0;
                        }
                        // ColorFromVcRgb turns the stored integer into a Color. Setting fore and
                        // back colors alike hides the number, and setting the selection colors
                        // alike keeps the cell showing the same color when selected.
                        Color gridCellColor = ColorManager.ColorFromVcRgb(intColor);

                        e.CellStyle.ForeColor = gridCellColor;
                        e.CellStyle.BackColor = gridCellColor;
                        e.CellStyle.SelectionForeColor = gridCellColor;
                        e.CellStyle.SelectionBackColor = gridCellColor;
                        break;

                    default:
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        //----------------------------------------------------------------------
        //		dataGridView1_CellBeginEdit
        //----------------------------------------------------------------------
        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Header cells report index -1, and these handlers index Columns with it, so they
            // return before doing so.
            if (e.ColumnIndex == -1 || e.RowIndex == -1) { return; }

            DataGridViewColumn gridColumn = this.dataGridView1.Columns[e.ColumnIndex];
            switch (gridColumn.Name)
            {
                // Only the two numeric columns report the start of an edit; the image, color and
                // checkbox columns are handled on mouse down or content click.
                case "Paillette_Dimension":
                case "Paillette_Outdent":
                    this.OnCellEdit();
                    break;

                default:
                    break;
            }
        }

        //----------------------------------------------------------------------
        //		dataGridView1_CellValidating
        //----------------------------------------------------------------------
        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == -1 || e.RowIndex == -1) { return; }
            // With AllowUserToAddRows false in the designer, no placeholder row exists, but such a
            // row would hold no paillette to check against.
            if (this.dataGridView1.Rows[e.RowIndex].IsNewRow) { return; }

            bool isValid = true;

            DataGridViewColumn gridColumn = this.dataGridView1.Columns[e.ColumnIndex];
            switch (gridColumn.Name)
            {
                case "Paillette_Dimension":
                    double newValue = 0f;
                    // The typed text must parse as a double and lie within the inclusive MinValue
                    // to MaxValue range of the current paillette. With a range of 1 to 10, "10"
                    // passes while "10.5" and "abc" fail.
                    isValid = Double.TryParse(e.FormattedValue.ToString(), out newValue);
                    if (isValid)
                    {
                        DoubleData doubleData = this.m_PaillettesListData.CurrentPailletteData.DimensionData;
                        isValid = (newValue >= doubleData.MinValue && newValue <= doubleData.MaxValue);
                    }
                    break;

                case "Paillette_Outdent":
                    newValue = 0f;
                    isValid = Double.TryParse(e.FormattedValue.ToString(), out newValue);
                    if (isValid)
                    {
                        DoubleData doubleData = this.m_PaillettesListData.CurrentPailletteData.OutdentData;
                        isValid = (newValue >= doubleData.MinValue && newValue <= doubleData.MaxValue);
                    }
                    break;

                default:
                    isValid = true;
                    break;
            }

            if (!isValid)
            {
                // Cancelling the event keeps the edit open in the cell, so the value is not
                // committed and CellValueChanged does not fire until a valid value is typed.
                e.Cancel = true;
            }
        }

        //----------------------------------------------------------------------
        //		dataGridView1_CellValueChanged
        //----------------------------------------------------------------------
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // DuplicateRow, SwapRow and CancelRow detach this handler while they rebuild the rows,
            // so only edits made by the user reach it.
            if (e.ColumnIndex == -1 || e.RowIndex == -1) { return; }

            DataGridViewColumn gridColumn = this.dataGridView1.Columns[e.ColumnIndex];
            switch (gridColumn.Name)
            {
                case "Paillette_Dimension":
                case "Paillette_Outdent":
                    // Only the numeric columns raise the data change here. Image, type and color
                    // changes raise it from their own handlers, so their cases below do nothing.
                    if (this.PailletteData_Changed != null)
                    {
                        this.PailletteData_Changed(null, null);
                    }
                    break;

                case "Paillette_FixingPath":
                case "Paillette_TypeValue":
                case "Paillette_Color":
                    break;

                default:
                    break;
            }
        }
        /// <summary>
        /// The checkbox value is committed and listeners are told on the click itself, instead of
        /// waiting for the cell to lose focus.
        /// </summary>
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == -1 || e.RowIndex == -1) { return; }

            DataGridViewColumn gridColumn = this.dataGridView1.Columns[e.ColumnIndex];
            switch (gridColumn.Name)
            {
                case "Paillette_Eccentric":
                    if (this.PailletteData_Changed != null)
                    {
                        // EndEdit pushes the new checkbox state into the bound item before
                        // listeners read the data; it only runs when some handler is attached.
                        this.dataGridView1.EndEdit();
                        this.PailletteData_Changed(null, null);
                    }
                    break;

                default:
                    break;
            }
        }

        //----------------------------------------------------------------------
        //		dataGridView1_CellMouseDown
        //----------------------------------------------------------------------
        private void dataGridView1_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Right clicks are left to the context menu attached in InitControl.
            if (e.Button == MouseButtons.Right) { return; }
            if (e.ColumnIndex == -1 || e.RowIndex == -1) { return; }

            DataGridViewColumn gridColumn = this.dataGridView1.Columns[e.ColumnIndex];
            switch (gridColumn.Name)
            {
                case "Paillette_FixingImage":
                    // The picker is laid over the pressed cell, one pixel smaller in width and
                    // height than the cell's display rectangle.
                    this.m_FixingImagePicker.Location = this.dataGridView1.GetCellDisplayRectangle(
                        e.ColumnIndex, e.RowIndex, true).Location;
                    this.m_FixingImagePicker.Size = this.dataGridView1.GetCellDisplayRectangle(
                        e.ColumnIndex, e.RowIndex, true).Size - new Size(1, 1);

                    // The hidden FixingPath cell of the same row gives the path the picker starts
                    // with; a null value becomes an empty string.
                    int currentColumnIndex = this.dataGridView1.Columns["Paillette_FixingPath"].Index;
                    string currentImagePath = "";
                    if (dataGridView1[currentColumnIndex, e.RowIndex].Value != null)
                    {
                        currentImagePath = dataGridView1[currentColumnIndex, e.RowIndex].Value.ToString();
                    }
                    this.m_FixingImagePicker.CurrentImagePath = currentImagePath;

                    this.m_FixingImagePicker.Visible = true;
                    this.m_FixingImagePicker.OpenDropDown();
                    // The path handler detaches itself when it runs, so each press attaches it
                    // again once. The folder handler is attached on each press as well.
                    this.m_FixingImagePicker.ImagePathChanged += new EventHandler(this.fixingImagePicker_ImagePathChanged);
                    this.m_FixingImagePicker.ImagesFolderPathChanged += new EventHandler(this.fixingImagePicker_ImagesFolderPathChanged);
                    break;

                case "Paillette_TypeImage":
                    this.m_TypeImagePicker.Location = this.dataGridView1.GetCellDisplayRectangle(
                        e.ColumnIndex, e.RowIndex, true).Location;
                    this.m_TypeImagePicker.Size = this.dataGridView1.GetCellDisplayRectangle(
                        e.ColumnIndex, e.RowIndex, true).Size - new Size(1, 1);

                    // The hidden TypeValue cell gives the shape index to preselect; when it is
                    // null, -1 is passed to the picker.
                    int indexColumnTypeValue = this.dataGridView1.Columns["Paillette_TypeValue"].Index;
                    int selectedTypeValue = -1;
                    if (dataGridView1[indexColumnTypeValue, e.RowIndex].Value != null)
                    {
                        // TypeValue is held as text, so for example "3" becomes index 3, the Cross
                        // shape.
                        selectedTypeValue = Convert.ToInt32(dataGridView1[indexColumnTypeValue, e.RowIndex].Value);
                    }
                    this.m_TypeImagePicker.SelectedIndex = selectedTypeValue;

                    this.m_TypeImagePicker.Visible = true;
                    this.m_TypeImagePicker.OpenDropDown();
                    this.m_TypeImagePicker.SelectedIndexChanged += new EventHandler(this.typeImagePicker_SelectedIndexChanged);
                    break;

                case "Paillette_Color":
                    // The color column is read-only in the grid, so a press opens the color dialog
                    // for that row instead of an edit.
                    this.EditColor(e.RowIndex);
                    break;

                default:
                    break;
            }
        }

        //----------------------------------------------------------------------
        //		fixingImagePicker_ImagePathChanged
        //----------------------------------------------------------------------
        private void fixingImagePicker_ImagePathChanged(object sender, EventArgs e)
        {
            // Detached first, so that the next press, which attaches it again, leaves a single
            // subscription.
            this.m_FixingImagePicker.ImagePathChanged -= new EventHandler(this.fixingImagePicker_ImagePathChanged);
            this.m_FixingImagePicker.Visible = false;

            string selectedImagePath = this.m_FixingImagePicker.CurrentImagePath;
            // The row to update is taken from the grid's current cell, and the stored path is read
            // from its hidden FixingPath column.
            int dataRowIndex = this.dataGridView1.CurrentCell.RowIndex;
            string initialImagePath = Convert.ToString(this.dataGridView1["Paillette_FixingPath", dataRowIndex].Value);

            // Choosing the same path again changes nothing and raises no event. Otherwise the
            // image cell and the path cell are written together, so the shown image matches the
            // stored path.
            if (String.Compare(initialImagePath, selectedImagePath) != 0)
            {
                this.dataGridView1["Paillette_FixingImage", dataRowIndex].Value = this.m_FixingImagePicker.CurrentImage;
                this.dataGridView1["Paillette_FixingPath", dataRowIndex].Value = selectedImagePath;

                if (this.PailletteData_Changed != null)
                {
                    this.PailletteData_Changed(null, null);
                }
            }
        }

        //----------------------------------------------------------------------
        //		fixingImagePicker_ImagesFolderPathChanged
        //----------------------------------------------------------------------
        private void fixingImagePicker_ImagesFolderPathChanged(object sender, EventArgs e)
        {
            // The new folder is stored before the event is raised, so a handler can read it
            // through PailletteFolderPath.
            this.m_PailletteFolderPath = this.m_FixingImagePicker.ImageFolderPath;

            if (this.PailletteFolderPath_Changed != null)
            {
                this.PailletteFolderPath_Changed(null, null);
            }
        }

        private void fixingImagePicker_DropDownClosing(object sender, EventArgs e)
        {
            // Attached once in InitControl; hides the picker whether or not a new image was
            // chosen.
            this.m_FixingImagePicker.Visible = false;
        }

        //----------------------------------------------------------------------
        //		typeImagePicker_SelectedIndexChanged
        //----------------------------------------------------------------------
        private void typeImagePicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Detached first, for the same reason as in the fixing picker handler.
            this.m_TypeImagePicker.SelectedIndexChanged -= new EventHandler(this.typeImagePicker_SelectedIndexChanged);
            this.m_TypeImagePicker.Visible = false;

            int selectedValue = this.m_TypeImagePicker.SelectedIndex;
            int dataRowIndex = this.dataGridView1.CurrentCell.RowIndex;
            // TypeValue is stored as text: it is compared as an integer here and written back with
            // ToString, so choosing index 1 stores "1".
            int initialValue = Convert.ToInt32(this.dataGridView1["Paillette_TypeValue", dataRowIndex].Value);

            if (initialValue != selectedValue)
            {
                this.dataGridView1["Paillette_TypeImage", dataRowIndex].Value = this.m_TypeImagePicker.CurrentImage;
                this.dataGridView1["Paillette_TypeValue", dataRowIndex].Value = selectedValue.ToString();
                DataGridViewCell eccentricCell = this.dataGridView1["Paillette_Eccentric", dataRowIndex];
                DataGridViewCheckBoxCell eccentricCheckBox = (DataGridViewCheckBoxCell)eccentricCell;

                // Example: choosing Flower (2) or Cross (3) clears the eccentric value, greys the
                // checkbox and makes it read-only. Choosing Circle, Diamond or Square makes it
                // editable again but keeps its current value.
                switch (selectedValue)
                {
                    case (int)PaillettesType.Flower:
                    case (int)PaillettesType.Cross:
                        eccentricCheckBox.Value = false;
                        eccentricCheckBox.FlatStyle = FlatStyle.Flat;
                        eccentricCheckBox.Style.ForeColor = Color.Gray;
                        eccentricCell.ReadOnly = true;
                        break;
                    default:
                        eccentricCheckBox.FlatStyle = FlatStyle.Standard;
                        eccentricCheckBox.Style.ForeColor = Color.White;
                        eccentricCell.ReadOnly = false;
                        break;
                }

                // Listeners are only told when the shape actually changed, since the event is
                // raised inside the comparison with the initial value.
                if (this.PailletteData_Changed != null)
                {
                    this.PailletteData_Changed(null, null);
                }
            }
        }

        private void typeImagePicker_DropDownClosing(object sender, EventArgs e)
        {
            // Attached once in InitControl; hides the shape picker when its drop-down closes.
            this.m_TypeImagePicker.Visible = false;
        }

        //----------------------------------------------------------------------
        //		dataGridView1_DataBindingComplete
        //----------------------------------------------------------------------
        private void dataGridView1_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Order matters: columns are bound and arranged first, then the menu reads the row
            // count, and the grid is sized before images load, because image loading depends on
            // which rows are displayed. Mono raises this event only when the grid's data source is
            // set, not after ResetBindings, so each ResetBindings here is followed by a call.
            this.AdjustGridColumnsProperties();
            this.AdjustGridContextMenu();
            this.AdaptGridToDataSource();
            this.RefreshGridImages();
        }
        #endregion

        #region Events ContextMenu
        //----------------------------------------------------------------------
        //		duplicateToolStripMenuItem_Click
        //----------------------------------------------------------------------
        private void duplicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.m_GridStyle.IsDuplicateEnabled)
            {
                // The menu item is hidden when the operation is disabled, and the style is checked
                // again here before duplicating.
                this.DuplicateRow();
            }
        }

        //----------------------------------------------------------------------
        //		swapToolStripMenuItem_Click
        //----------------------------------------------------------------------
        private void swapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.m_GridStyle.IsSwapEnabled)
            {
                // Checked against the style again, as for duplicate; SwapRow also refuses when
                // there is no neighbour row.
                this.SwapRow();
            }
        }

        //----------------------------------------------------------------------
        //		cancelToolStripMenuItem_Click
        //----------------------------------------------------------------------
        private void cancelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.m_GridStyle.IsCancelEnabled)
            {
                // Checked against the style again; CancelRow still asks for confirmation and
                // refuses to remove the last row.
                this.CancelRow();
            }
        }
        #endregion

        #region Events Grid Style
        /// <summary>
        /// Raised by the style object; re-applies grid-level settings such as header visibility,
        /// border and highlighting.
        /// </summary>
        private void Changed_GridProperties(object sender, EventArgs e)
        {
            this.AdjustGridProperties();
        }
        /// <summary>
        /// Raised by the style object when the enabled operations change; recomputes which menu
        /// items show for the current row count.
        /// </summary>
        private void Changed_GridAvailableOperations(object sender, EventArgs e)
        {
            this.AdjustGridContextMenu();
        }
        #endregion

        #region Events Pilette
        private void BindingSource_PositionChanged(object sender, EventArgs e)
        {
            // This is the single place where the shared data's current index follows the grid,
            // including moves made by the row operations.
            this.m_PaillettesListData.CurrentPailletteIndex = this.m_PailletteBindingSource.Position;
        }
        #endregion

        #region Events Divers
        //----------------------------------------------------------------------
        //		ImageTimer_Tick
        //----------------------------------------------------------------------
        private void ImageTimer_Tick(object sender, EventArgs e)
        {
            // Loads at most one fixing image per tick, for the row at the first displayed index
            // plus the offset in Tag.
            bool success = true;
            int rowIndexInScreen = 0;
            int dataRowIndex = 0;
            int gridFirstDisplayIndex = this.dataGridView1.FirstDisplayedScrollingRowIndex;
            // FirstDisplayedScrollingRowIndex is -1 when no row is shown, which ends the pass.
            success = (gridFirstDisplayIndex != -1);

            if (success)
            {
                string strData = m_ImageTimer.Tag.ToString();
                success = Int32.TryParse(strData, out rowIndexInScreen);
            }
            if (success)
            {
                dataRowIndex = gridFirstDisplayIndex + rowIndexInScreen;
                // An offset beyond the last row ends the pass, for example when the grid holds
                // fewer rows than VisibleRowsNumber.
                success = (dataRowIndex < this.dataGridView1.Rows.Count);
            }
            if (success)
            {
                // A row whose image cell already holds an image is skipped, but the offset still
                // advances.
                if (this.dataGridView1.Rows[dataRowIndex].Cells["Paillette_FixingImage"].Value == null)
                {
                    this.LoadFixingImageCell(dataRowIndex);
                }

                // The offset runs 0, 1, … up to VisibleRowsNumber - 1 and then wraps to 0. With
                // VisibleRowsNumber 4 and row 10 first displayed, ticks load rows 10, 11, 12 and
                // 13, and the wrap to 0 stops the timer.
                rowIndexInScreen = (rowIndexInScreen < this.m_GridStyle.VisibleRowsNumber - 1) ? rowIndexInScreen + 1 : 0;
            }
            else
            {
                // When no row is shown, Tag does not parse, or the offset passes the last row, the
                // offset resets to 0, which stops the timer below.
                rowIndexInScreen = 0;
            }
            m_ImageTimer.Tag = rowIndexInScreen.ToString();

            if (rowIndexInScreen == 0)
            {
                m_ImageTimer.Enabled = false;
            }
            else
            {
                // If this tick's load showed that loading is fast, the timer stops and the
                // remaining visible rows, from the new offset on, are loaded in one pass.
                if (this.m_IsFastLoadFixingImage)
                {
                    m_ImageTimer.Enabled = false;
                    this.FastLoadFixingImages();
                }
            }
        }

        /// <summary>
        /// Raises CellEdit only when someone listens and the current cell lies in the Dimension or
        /// Outdent column.
        /// </summary>
        private void OnCellEdit()
        {
            if (CellEdit != null)
            {
                DataGridViewCell currentCell = dataGridView1.CurrentCell;
                if (currentCell != null)
                {
                    int rowIndex = currentCell.ColumnIndex;
                    DataGridViewColumn gridColumn = this.dataGridView1.Columns[rowIndex];
                    switch (gridColumn.Name)
                    {
                        case "Paillette_Dimension":
                        case "Paillette_Outdent":
                            this.CellEdit(null, null);
                            break;

                        default:
                            break;
                    }
                }
            }
        }
        #endregion

        #region Méthodes publiques
        //----------------------------------------------------------------------
        //		InitControl
        //----------------------------------------------------------------------
        public bool InitControl(PailletteGridStyle gridStyle, string pailletteFolderPath, string pailletteExtension, Size imageSize)
        {
            // Stores a new PailletteGridStyle built from gridStyle, sets the pickers up, attaches
            // the context menu and applies the grid settings. It must run before AddDataBindings
            // and returns true.
            bool success = true;

            this.m_GridStyle = new PailletteGridStyle(gridStyle);
            this.m_PailletteFolderPath = pailletteFolderPath;
            this.m_PailletteExtension = pailletteExtension;
            this.m_ImageSize = imageSize;

            // Counts given to the pickers: visibleFixingNumber 4 for the fixing image picker and
            // visiblePailletteTypeNumber 3 for the shape picker.
            int visibleFixingNumber = 4;
            this.m_FixingImagePicker.InitControl(
                this.m_PailletteFolderPath, this.m_PailletteExtension,
                visibleFixingNumber, true, this.m_ImageSize);
            // Attached on each call, so calling InitControl twice attaches the closing handlers
            // twice; hiding the picker twice has the same effect.
            this.m_FixingImagePicker.DropDownClosing += new EventHandler(this.fixingImagePicker_DropDownClosing);

            int visiblePailletteTypeNumber = 3;
            this.m_TypeImagePicker.InitControl_PailletteShape(visiblePailletteTypeNumber, false, this.m_ImageSize);
            this.m_TypeImagePicker.DropDownClosing += new EventHandler(this.typeImagePicker_DropDownClosing);

            // The menu is attached here rather than in the designer, so right clicks show it only
            // after InitControl.
            this.dataGridView1.ContextMenuStrip = this.contextMenu;
            // Runs before any binding, so rows created by the first binding use the row template
            // height computed from the image size.
            this.AdjustGridProperties();

            return success;
        }

        public bool InitControl(PailletteGridStyle gridStyle, string pailletteFolderPath, string pailletteExtension)
        {
            // Passes a 0x0 image size, which makes the row template 6 pixels high and hands 0x0 to
            // the pickers and to image loading.
            return this.InitControl(gridStyle, pailletteFolderPath, pailletteExtension, new Size(0, 0));
        }

        //----------------------------------------------------------------------
        //		AddDataBindings
        //----------------------------------------------------------------------
        public bool AddDataBindings(PaillettesListData dataValue)
        {
            // Replaces the shared data and binds its list. Any exception returns false and leaves
            // whatever was already assigned before the failure.
            bool success = true;

            try
            {
                this.m_PaillettesListData = dataValue;
                // List change events must be on, so that changes made through the binding source
                // reach the grid.
                this.m_PailletteBindingSource.RaiseListChangedEvents = true;
                this.m_PailletteBindingSource.DataSource = this.m_PaillettesListData.PaillettesList;
                this.m_PailletteBindingSource.ResetBindings(false);
                // Columns, menu, size and images are set up before the grid receives its data
                // source; assigning the data source below raises the binding event on its own.
                this.dataGridView1_DataBindingComplete(null, null);
                this.dataGridView1.DataSource = this.m_PailletteBindingSource;
            }
            catch (Exception)
            {
                success = false;
            }
            return success;
        }

        //----------------------------------------------------------------------
        //		ClearDataBindings
        //----------------------------------------------------------------------
        public bool ClearDataBindings()
        {
            bool success = true;

            try
            {
                // BindingSource.Clear removes the items from the underlying list, so the caller's
                // PaillettesList is emptied, not just detached from the grid. A list that cannot
                // be cleared makes this return false.
                this.m_PailletteBindingSource.Clear();
            }
            catch (Exception)
            {
                success = false;
            }

            return success;
        }

        //----------------------------------------------------------------------
        //		DuplicatePaillette
        //----------------------------------------------------------------------
        public void DuplicatePaillette()
        {
            if (this.m_GridStyle.IsDuplicateEnabled)
            {
                // Public route to the same operation as the menu item, gated by the same style
                // flag.
                this.DuplicateRow();
            }
        }

        //----------------------------------------------------------------------
        //		SwapPaillette
        //----------------------------------------------------------------------
        public void SwapPaillette()
        {
            if (this.m_GridStyle.IsSwapEnabled)
            {
                // Public route to the swap, gated by the same style flag as the menu item.
                this.SwapRow();
            }
        }

        //----------------------------------------------------------------------
        //		RefreshCurrentCell
        //----------------------------------------------------------------------
        public void RefreshCurrentCell()
        {
            // Commits an edit in progress in a numeric cell, so that a caller reading the data
            // sees the typed value. The commit runs CellValidating first, and CellValueChanged if
            // the value changed.
            DataGridViewCell currentCell = this.dataGridView1.CurrentCell;

            if (currentCell != null)
            {
                int columnIndex = currentCell.ColumnIndex;
                DataGridViewColumn gridColumn = this.dataGridView1.Columns[columnIndex];
                switch (gridColumn.Name)
                {
                    case "Paillette_Dimension":
                    case "Paillette_Outdent":
                        this.dataGridView1.EndEdit();
                        break;

                    default:
                        break;
                }
            }
        }
        #endregion

        #region Méthodes privées
        //----------------------------------------------------------------------
        //		AdjustGridProperties
        //----------------------------------------------------------------------
        private bool AdjustGridProperties()
        {
            // Applies the grid-level settings from the style; any exception returns false and may
            // leave the change handler detached.
            bool success = true;

            try
            {
                // Detaching before attaching again keeps the handler subscribed at most once,
                // however often this method runs.
                this.m_GridStyle.Changed_GridProperties -= new System.EventHandler(this.Changed_GridProperties);

                this.dataGridView1.MultiSelect = false;
                // Single-cell selection matches the row operations, which all act on the one
                // selected row.
                this.dataGridView1.SelectionMode = DataGridViewSelectionMode.CellSelect;
                // Scroll bars are off; the visible height is set by AdaptGridToDataSource from
                // VisibleRowsNumber.
                this.dataGridView1.ScrollBars = ScrollBars.None;
                this.dataGridView1.ColumnHeadersVisible = this.m_GridStyle.IsColumnHeadersVisible;
                this.dataGridView1.BorderStyle = this.m_GridStyle.GridBorderStyle;
                // EditOnEnter opens the editor as soon as a cell becomes current, which is what
                // makes CellBeginEdit fire when a numeric cell is selected.
                this.dataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;
                // Rows get room for the image plus 6 pixels, so 20-pixel images give 26-pixel
                // rows. The template only affects rows created afterwards, that is, at the next
                // rebinding.
                this.dataGridView1.RowTemplate.Height = this.m_ImageSize.Height + 6;
                this.ChangeHighlightStyle(this.m_GridStyle.IsHighlightEnabled);

                this.m_GridStyle.Changed_GridProperties += new System.EventHandler(this.Changed_GridProperties);
            }
            catch (Exception)
            {
                success = false;
            }

            return success;
        }

        //----------------------------------------------------------------------
        //		AdjustGridColumnsProperties
        //----------------------------------------------------------------------
        private bool AdjustGridColumnsProperties()
        {
            // Maps each designer column to a property of the bound items. FixingPath and TypeValue
            // stay hidden but hold the data from which the image cells are built; the image and
            // color columns are read-only so they only change through the pickers and the color
            // dialog.
            bool success = true;

            try
            {
                foreach (DataGridViewColumn gridColumn in this.dataGridView1.Columns)
                {
                    switch (gridColumn.Name)
                    {
                        case "Paillette_FixingImage":
                            gridColumn.DataPropertyName = "FixingImage";
                            gridColumn.Visible = true;
                            gridColumn.ReadOnly = true;
                            break;
                        case "Paillette_FixingPath":
                            gridColumn.DataPropertyName = "FixingPath";
                            gridColumn.Visible = false;
                            gridColumn.ReadOnly = false;
                            break;
                        case "Paillette_TypeImage":
                            gridColumn.DataPropertyName = "TypeImage";
                            gridColumn.Visible = true;
                            gridColumn.ReadOnly = true;
                            break;
                        case "Paillette_TypeValue":
                            gridColumn.DataPropertyName = "TypeValue";
                            gridColumn.Visible = false;
                            gridColumn.ReadOnly = false;
                            break;
                        case "Paillette_Dimension":
                            gridColumn.DataPropertyName = "Dimension";
                            gridColumn.Visible = true;
                            gridColumn.ReadOnly = false;
                            break;
                        case "Paillette_Color":
                            gridColumn.DataPropertyName = "Color";
                            gridColumn.Visible = true;
                            gridColumn.ReadOnly = true;
                            break;
                        case "Paillette_Outdent":
                            gridColumn.DataPropertyName = "Outdent";
                            gridColumn.Visible = true;
                            gridColumn.ReadOnly = false;
                            break;
                        case "Paillette_Eccentric":
                            gridColumn.DataPropertyName = "Eccentric";
                            gridColumn.Visible = true;
                            gridColumn.ReadOnly = false;
                            break;
                        // Any other column, such as one the grid generated from another property
                        // of the bound items, is hidden.
                        default:
                            gridColumn.Visible = false;
                            gridColumn.ReadOnly = false;
                            break;
                    }
                }

                // DisplayIndex values are set in sequence so the on-screen column order is fixed
                // after every rebind, even though the user may reorder columns. The hidden columns
                // come last, as in the Designer's column list: Mono's grid counts display positions
                // among the visible columns only, and its DisplayIndex moves no other column.
                int index = 0;
                // The order set here matches the designer's column list, the visible columns first
                // and the two hidden data columns last.
                this.dataGridView1.Columns["Paillette_FixingImage"].DisplayIndex = index++;
                this.dataGridView1.Columns["Paillette_TypeImage"].DisplayIndex = index++;
                this.dataGridView1.Columns["Paillette_Dimension"].DisplayIndex = index++;
                this.dataGridView1.Columns["Paillette_Color"].DisplayIndex = index++;
                this.dataGridView1.Columns["Paillette_Outdent"].DisplayIndex = index++;
                this.dataGridView1.Columns["Paillette_Eccentric"].DisplayIndex = index++;
                this.dataGridView1.Columns["Paillette_FixingPath"].DisplayIndex = index++;
                this.dataGridView1.Columns["Paillette_TypeValue"].DisplayIndex = index++;
            }
            catch (Exception)
            {
                success = false;
            }

            return success;
        }

        //----------------------------------------------------------------------
        //		AdjustGridContextMenu
        //----------------------------------------------------------------------
        private bool AdjustGridContextMenu()
        {
            // Shows menu items by row count: with 0 rows none, with 1 only duplicate, with 2 swap
            // and remove, with 3 or more only remove, each also gated by its style flag.
            bool success = true;

            try
            {
                // Detached and attached again, as in AdjustGridProperties, so the handler is
                // subscribed at most once.
                this.m_GridStyle.Changed_GridAvailableOperations -= new System.EventHandler(this.Changed_GridAvailableOperations);

                int rowCount = this.dataGridView1.Rows.Count;
                switch (rowCount)
                {
                    case 0:
                        this.duplicateToolStripMenuItem.Visible = false;
                        this.swapToolStripMenuItem.Visible = false;
                        this.cancelToolStripMenuItem.Visible = false;
                        break;

                    case 1:
                        this.duplicateToolStripMenuItem.Visible = this.m_GridStyle.IsDuplicateEnabled;
                        this.swapToolStripMenuItem.Visible = false;
                        this.cancelToolStripMenuItem.Visible = false;
                        break;

                    case 2:
                        this.duplicateToolStripMenuItem.Visible = false;
                        this.swapToolStripMenuItem.Visible = this.m_GridStyle.IsSwapEnabled;
                        this.cancelToolStripMenuItem.Visible = this.m_GridStyle.IsCancelEnabled;
                        break;

                    default:
                        this.duplicateToolStripMenuItem.Visible = false;
                        this.swapToolStripMenuItem.Visible = false;
                        this.cancelToolStripMenuItem.Visible = this.m_GridStyle.IsCancelEnabled;
                        break;
                }

                this.m_GridStyle.Changed_GridAvailableOperations += new System.EventHandler(this.Changed_GridAvailableOperations);

            }
            catch (Exception)
            {
                // On failure every item is hidden rather than leaving a mix of old and new states.
                this.duplicateToolStripMenuItem.Visible = false;
                this.swapToolStripMenuItem.Visible = false;
                this.cancelToolStripMenuItem.Visible = false;
                success = false;
            }

            return success;
        }

        //----------------------------------------------------------------------
        //		AdaptGridToDataSource
        //----------------------------------------------------------------------
        private void AdaptGridToDataSource()
        {
            // Sizes the control to show a set number of rows. With VisibleRowsNumber 5, 3 rows of
            // 26 pixels and a visible 23-pixel header, the grid is 26 * 3 + 1 = 79 plus 22, which
            // gives 101 pixels.
            try
            {
                // When the style does not ask for it, nothing below runs: no resize, no scroll
                // restore and no locking of eccentric cells.
                if (!this.m_GridStyle.IsAdaptedToRowsNumber) { return; }

                int gridHeight = 0;

                int displayedRow = this.m_GridStyle.VisibleRowsNumber;
                if (displayedRow > 0 && this.dataGridView1.Rows.Count > 0)
                {
                    // Fewer rows than VisibleRowsNumber shrink the grid to the rows that exist.
                    if (displayedRow > this.dataGridView1.Rows.Count)
                    {
                        displayedRow = this.dataGridView1.Rows.Count;
                    }
                }
                else
                {
                    // With no rows, or a VisibleRowsNumber of 0 or less, the grid still keeps the
                    // height of one row.
                    displayedRow = 1;
                }

                int rowHeight = 0;
                if (this.dataGridView1.Rows.Count > 0)
                {
                    // The first row's real height is used when a row exists; otherwise the
                    // template height is used.
                    rowHeight = this.dataGridView1.Rows[0].Height;
                }
                else
                {
                    rowHeight = this.dataGridView1.RowTemplate.Height;
                }

                gridHeight += rowHeight * displayedRow + 1;
                if (this.dataGridView1.ColumnHeadersVisible)
                {
                    gridHeight += this.dataGridView1.ColumnHeadersHeight - 1;
                }

                // The control's height includes the grid's top offset, so the grid fits below it.
                this.Height = this.dataGridView1.Bounds.Y + gridHeight;
                this.dataGridView1.Height = gridHeight;

                if (this.dataGridView1.Rows.Count == 0)
                {
                    // An empty grid gets a 3D border so its area stays visible; a filled grid
                    // shows no border.
                    this.dataGridView1.BorderStyle = BorderStyle.Fixed3D;
                }
                else
                {
                    this.dataGridView1.BorderStyle = BorderStyle.None;
                }

                // Tag holds the first displayed row that DuplicateRow, SwapRow or CancelRow saved
                // before rebuilding. It is restored once and then cleared, and -1 (no row
                // displayed) is not restored.
                if (this.dataGridView1.Tag != null)
                {
                    string strTag = this.dataGridView1.Tag.ToString();
                    int intTag = 0;
                    if (Int32.TryParse(strTag, out intTag))
                    {
                        if (intTag != -1)
                        {
                            this.dataGridView1.FirstDisplayedScrollingRowIndex = intTag;
                        }
                    }
                    this.dataGridView1.Tag = null;
                }

                // The rows are rebuilt on every rebinding, and their per-cell styles and read-only
                // flags with them, so Flower and Cross rows get their eccentric cell locked again
                // here.
                for (int i = 0; i < this.dataGridView1.Rows.Count; i++)
                {
                    int typeValue = Convert.ToInt32(this.dataGridView1["Paillette_TypeValue", i].Value);
                    switch (typeValue)
                    {
                        case (int)PaillettesType.Flower:
                        case (int)PaillettesType.Cross:
                            DataGridViewCell eccentricCell = this.dataGridView1["Paillette_Eccentric", i];
                            DataGridViewCheckBoxCell eccentricCheckBox = (DataGridViewCheckBoxCell)eccentricCell;
                            eccentricCheckBox.FlatStyle = FlatStyle.Flat;
                            eccentricCheckBox.Style.ForeColor = Color.Gray;
                            eccentricCell.ReadOnly = true;
                            break;

                        default:
                            break;
                    }
                }
            }
            catch (Exception)
            {
                // A failure also drops the saved scroll position, so it is not applied at a later
                // rebinding.
                this.dataGridView1.Tag = null;
            }
        }

        //----------------------------------------------------------------------
        //		ChangeHighlightStyle
        //----------------------------------------------------------------------
        private void ChangeHighlightStyle(bool isEnabled)
        {
            // With highlighting off, the selection uses the normal cell colors, so a selected cell
            // looks unselected. Color cells set their own selection colors in CellFormatting
            // either way.
            if (isEnabled)
            {
                this.dataGridView1.DefaultCellStyle.SelectionForeColor = Color.FromKnownColor(KnownColor.HighlightText);
                this.dataGridView1.DefaultCellStyle.SelectionBackColor = Color.FromKnownColor(KnownColor.Highlight);
            }
            else
            {
                this.dataGridView1.DefaultCellStyle.SelectionForeColor = this.dataGridView1.DefaultCellStyle.ForeColor;
                this.dataGridView1.DefaultCellStyle.SelectionBackColor = this.dataGridView1.DefaultCellStyle.BackColor;
            }
        }

        //----------------------------------------------------------------------
        //		DuplicateRow
        //----------------------------------------------------------------------
        private bool DuplicateRow()
        {
            // Inserts a new Paillette built from the selected one right after it and selects it:
            // with row 2 of 4 selected, the new item goes to index 3 and becomes the selection.
            // Returns false when nothing is selected or an exception occurs.
            bool success = true;

            // Detached while the rows are rebuilt so that cell updates do not reach listeners; a
            // single data change is raised at the end. It is attached again after the try, on
            // failure too.
            this.dataGridView1.CellValueChanged -= new DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);

            try
            {
                int currentIndex = this.m_PailletteBindingSource.Position;
                success = (currentIndex != -1);
                if (success)
                {
                    int firstDisplayedIndex = this.dataGridView1.FirstDisplayedScrollingRowIndex;
                    // Saves the scroll position for AdaptGridToDataSource to restore after the
                    // rebuild.
                    this.dataGridView1.Tag = firstDisplayedIndex.ToString();

                    Paillette currentPaillette = new Paillette(this.m_PaillettesListData.PaillettesList[currentIndex]);

                    this.m_PaillettesListData.PaillettesList.Insert(currentIndex + 1, currentPaillette);
                    // The rows are rebuilt before the selection moves to the new one; Mono's grid
                    // rejects a position past its old rows.
                    this.m_PailletteBindingSource.ResetBindings(false);
                    this.dataGridView1_DataBindingComplete(null, null);
                    this.m_PailletteBindingSource.Position = currentIndex + 1;

                    if (this.PailletteData_Changed != null)
                    {
                        this.PailletteData_Changed(null, null);
                    }
                }
            }
            catch (Exception)
            {
                success = false;
            }

            this.dataGridView1.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            return success;
        }

        //----------------------------------------------------------------------
        //		SwapRow
        //----------------------------------------------------------------------
        private bool SwapRow()
        {
            // Exchanges the selected paillette with the next one, or with the previous one when
            // the last row is selected; the selection keeps its index and so now shows the other
            // paillette.
            bool success = true;

            this.dataGridView1.CellValueChanged -= new DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            // Mono's grid edits the right-clicked cell and, when ResetBindings clears the rows,
            // writes that edit into the row now in its place: the edit is ended first.
            this.dataGridView1.EndEdit();

            try
            {
                int currentIndex = this.m_PailletteBindingSource.Position;
                int swappedIndex = currentIndex + 1;

                // With 2 rows and row 1 selected, index 2 is past the end, so row 1 swaps with row
                // 0. With one row this gives -1, and with no rows -2, and both fail the check
                // below.
                if (swappedIndex > this.m_PailletteBindingSource.Count - 1)
                {
                    swappedIndex = currentIndex - 1;
                }
                success = (currentIndex != -1 && swappedIndex >= 0);

                if (success)
                {
                    int firstDisplayedIndex = this.dataGridView1.FirstDisplayedScrollingRowIndex;
                    this.dataGridView1.Tag = firstDisplayedIndex.ToString();

                    // Both items are rebuilt from their source entries and written to each other's
                    // slot.
                    Paillette currentPaillette = new Paillette(this.m_PaillettesListData.PaillettesList[currentIndex]);
                    Paillette swappedPaillette = new Paillette(this.m_PaillettesListData.PaillettesList[swappedIndex]);
                    this.m_PaillettesListData.PaillettesList[currentIndex] = swappedPaillette;
                    this.m_PaillettesListData.PaillettesList[swappedIndex] = currentPaillette;
                    // The position is set again to the same index, so the selection stays on that
                    // index while the rows are rebuilt.
                    this.m_PailletteBindingSource.Position = currentIndex;
                    this.m_PailletteBindingSource.ResetBindings(false);
                    this.dataGridView1_DataBindingComplete(null, null);

                    if (this.PailletteData_Changed != null)
                    {
                        this.PailletteData_Changed(null, null);
                    }
                }
            }
            catch (Exception)
            {
                success = false;
            }

            this.dataGridView1.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            return success;
        }


        //----------------------------------------------------------------------
        //		CancelRow
        //----------------------------------------------------------------------
        private bool CancelRow()
        {
            // Removes the selected paillette after a Yes/No prompt that defaults to No. It
            // refuses, with an error box, when only one row remains.
            bool success = true;

            this.dataGridView1.CellValueChanged -= new DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            // The edit is ended first, as in SwapRow.
            this.dataGridView1.EndEdit();

            try
            {
                int currentIndex = this.m_PailletteBindingSource.Position;
                success = (currentIndex != -1);

                if (success)
                {
                    // At least one paillette must remain; with a single row the error box is shown
                    // and nothing is removed.
                    success = (this.dataGridView1.Rows.Count > 1);
                    if (!success)
                    {
                        MessageBox.Show(
                            this.m_LanguageManager.GetResourceString(1),
                            this.m_LanguageManager.GetResourceString(0),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }

                    if (success)
                    {
                        // Read before the prompt, while the grid still shows its current rows.
                        int firstDisplayedIndex = this.dataGridView1.FirstDisplayedScrollingRowIndex;

                        DialogResult result = MessageBox.Show(
                            this.m_LanguageManager.GetResourceString(2),
                            this.m_LanguageManager.GetResourceString(0),
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Warning,
                            MessageBoxDefaultButton.Button2);
                        success = (result == DialogResult.Yes);

                        if (success)
                        {
                            this.dataGridView1.Tag = firstDisplayedIndex.ToString();
                            // The removal goes through the binding source's data source, which
                            // AddDataBindings set to the shared PaillettesList.
                            PaillettesList pailletteList = this.m_PailletteBindingSource.DataSource as PaillettesList;

                            pailletteList.RemoveAt(currentIndex);
                            // The rows are rebuilt before the selection moves, as in DuplicateRow;
                            // Mono's grid rejected a position while it still held the removed row.
                            this.m_PailletteBindingSource.ResetBindings(false);
                            this.dataGridView1_DataBindingComplete(null, null);

                            // The selection keeps its index, or moves to the new last row when the
                            // last was removed: removing row 3 of 4 leaves 3 rows and selects row
                            // 2.
                            if (currentIndex < pailletteList.Count)
                            {
                                this.m_PailletteBindingSource.Position = currentIndex;
                            }
                            else
                            {
                                this.m_PailletteBindingSource.Position = pailletteList.Count - 1;
                            }

                            if (this.PailletteData_Changed != null)
                            {
                                this.PailletteData_Changed(null, null);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                success = false;
            }

            this.dataGridView1.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            return success;
        }


        //----------------------------------------------------------------------
        //		EditColor
        //----------------------------------------------------------------------
        private bool EditColor()
        {
            // Edits the color of the selected row; with nothing selected the position is -1 and
            // the overload below returns false.
            int index = this.m_PailletteBindingSource.Position;
            return this.EditColor(index);
        }

        //----------------------------------------------------------------------
        //		EditColor
        //----------------------------------------------------------------------
        private bool EditColor(int rowIndex)
        {
            // Opens a ColorDialog preset with the row's stored color and the shared custom colors.
            // On OK the converted value goes into the bound item and only that row is refreshed.
            // Returns false for row -1 or a cancelled dialog.
            bool success = true;

            try
            {
                success = (rowIndex != -1);
                if (success)
                {
                    ColorDialog colorDlg = new ColorDialog();
                    int[] customColors = ColorManager.GetCustomColors();
                    if (customColors != null)
                    {
                        colorDlg.CustomColors = customColors;
                    }

                    // The stored integer is converted with ColorFromVcRgb, the same conversion
                    // CellFormatting uses to paint the cell.
                    int intColor = this.m_PaillettesListData.PaillettesList[rowIndex].Color;
                    colorDlg.Color = ColorManager.ColorFromVcRgb(intColor);

                    success = (colorDlg.ShowDialog() == DialogResult.OK);
                    if (success)
                    {
                        Color color = colorDlg.Color;
                        // VcRgbFromColor turns the chosen color back into the stored integer form
                        // that CellFormatting reads.
                        int darbeColor = ColorManager.VcRgbFromColor(color);
                        PaillettesList pailletteList = this.m_PailletteBindingSource.DataSource as PaillettesList;
                        pailletteList[rowIndex].Color = darbeColor;
                        // ResetItem makes the grid read and format that row again, so the color
                        // cell is repainted without a full rebinding.
                        this.m_PailletteBindingSource.ResetItem(rowIndex);

                        if (this.PailletteData_Changed != null)
                        {
                            this.PailletteData_Changed(null, null);
                        }
                    }

                    // Custom colors are saved back even when the dialog was cancelled, so colors
                    // defined in the dialog are kept for the next time it opens.
                    customColors = colorDlg.CustomColors;
                    ColorManager.SetCustomColors(customColors);
                }
            }
            catch (Exception)
            {
            }

            return success;
        }

        //----------------------------------------------------------------------
        //		RefreshGridImages
        //----------------------------------------------------------------------
        private void RefreshGridImages()
        {
            // Restarts fixing-image loading at the first displayed row, either at once or through
            // the timer, then loads the shape images of the visible rows at once.
            this.m_ImageTimer.Tag = "0";

            if (this.m_IsFastLoadFixingImage)
            {
                m_ImageTimer.Enabled = false;
                this.FastLoadFixingImages();
            }
            else
            {
                m_ImageTimer.Enabled = true;
            }

            // Shape images come from resources by name and are loaded for all visible rows at
            // once, without the timer.
            this.FastLoadTypeImages();
        }

        //----------------------------------------------------------------------
        //		FastLoadFixingImages
        //----------------------------------------------------------------------
        private void FastLoadFixingImages()
        {
            // Loads the missing fixing images from the Tag offset to the last displayed row,
            // partly shown rows included. With row 10 first displayed, 4 rows displayed and Tag
            // "1", rows 11 to 13 are loaded.
            int gridFirstDisplayIndex = this.dataGridView1.FirstDisplayedScrollingRowIndex;

            if (gridFirstDisplayIndex != -1)
            {
                string strData = m_ImageTimer.Tag.ToString();
                int rowIndexInScreen = 0;
                if (!Int32.TryParse(strData, out rowIndexInScreen))
                {
                    rowIndexInScreen = 0;
                }

                int LastRowIndex = gridFirstDisplayIndex + this.dataGridView1.DisplayedRowCount(true) - 1;
                for (int i = gridFirstDisplayIndex + rowIndexInScreen; i <= LastRowIndex; i++)
                {
                    // Rows that already hold an image are skipped, so a refresh only loads what is
                    // missing.
                    if (this.dataGridView1.Rows[i].Cells["Paillette_FixingImage"].Value == null)
                    {
                        this.LoadFixingImageCell(i);
                    }
                }
            }
        }

        //----------------------------------------------------------------------
        //		LoadFixingImageCell
        //----------------------------------------------------------------------
        private void LoadFixingImageCell(int rowIndex)
        {
            // Builds the image from the path in the row's hidden FixingPath cell. A failed load
            // stores null, so the row is tried again at the next refresh. Any exception, such as a
            // null path, leaves the cell as it was.
            try
            {
                DataGridViewRow row = this.dataGridView1.Rows[rowIndex];

                if (row != null)
                {
                    string currentImagePath = row.Cells["Paillette_FixingPath"].Value.ToString();
                    DropDownImage imagePicker = new DropDownImage(currentImagePath);

                    DateTime timeStart = DateTime.Now;
                    bool loadSucceeded = imagePicker.LoadImage(this.m_ImageSize);
                    DateTime timeStop = DateTime.Now;
                    if (!this.m_IsFastLoadFixingImage)
                    {
                        TimeSpan ts = timeStop - timeStart;
                        // Only the first load is timed: once a load finishes under 100 ms the flag
                        // stays true and later refreshes load every visible fixing image in one
                        // pass instead of one row per timer tick. The total elapsed time is
                        // compared, so a 1.05 s load does not set the flag.
                        this.m_IsFastLoadFixingImage = (ts.TotalMilliseconds < 100);
                    }

                    // The image is stored in the grid cell, which is bound to the item's
                    // FixingImage property.
                    if (loadSucceeded)
                    {
                        row.Cells["Paillette_FixingImage"].Value = imagePicker.FileImage;
                    }
                    else
                    {
                        row.Cells["Paillette_FixingImage"].Value = null;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        //----------------------------------------------------------------------
        //		FastLoadTypeImages
        //----------------------------------------------------------------------
        private void FastLoadTypeImages()
        {
            // Loads the missing shape image of every displayed row, from the first displayed row
            // through the last, partly shown rows included.
            int gridFirstDisplayIndex = this.dataGridView1.FirstDisplayedScrollingRowIndex;

            if (gridFirstDisplayIndex != -1)
            {
                int LastRowIndex = gridFirstDisplayIndex + this.dataGridView1.DisplayedRowCount(true) - 1;
                for (int i = gridFirstDisplayIndex; i <= LastRowIndex; i++)
                {
                    if (this.dataGridView1.Rows[i].Cells["Paillette_TypeImage"].Value == null)
                    {
                        this.LoadTypeImageCell(i);
                    }
                }
            }
        }

        //----------------------------------------------------------------------
        //		LoadTypeImageCell
        //----------------------------------------------------------------------
        private void LoadTypeImageCell(int rowIndex)
        {
            // Maps TypeValue 0 to 4 to a resource name and builds an image of ImageSize from that
            // bitmap; "1" gives the Diamond image. Any other or unparsable value stores null, and
            // any exception leaves the cell as it was.
            try
            {
                DataGridViewRow row = this.dataGridView1.Rows[rowIndex];
                if (row != null)
                {
                    string strImageKey = "";
                    int typeIndex = -1;

                    if (!Int32.TryParse(row.Cells["Paillette_TypeValue"].Value.ToString(), out typeIndex))
                    {
                        typeIndex = -1;
                    }

                    switch (typeIndex)
                    {
                        case (int)PaillettesType.Circle:
                            strImageKey = "Circle";
                            break;
                        case (int)PaillettesType.Diamond:
                            strImageKey = "Diamond";
                            break;
                        case (int)PaillettesType.Flower:
                            strImageKey = "Flower";
                            break;
                        case (int)PaillettesType.Cross:
                            strImageKey = "Cross";
                            break;
                        case (int)PaillettesType.Square:
                            strImageKey = "Square";
                            break;
                        default:
                            strImageKey = "";
                            break;
                    }

                    // An empty key means the value matched no shape, so the cell is cleared rather
                    // than left with an earlier image.
                    if (strImageKey == "")
                    {
                        row.Cells["Paillette_TypeImage"].Value = null;
                    }
                    else
                    {
                        // The bitmap is looked up by the shape's name and passed to DropDownImage
                        // together with ImageSize.
                        Bitmap currentImage = (Bitmap)CtrlResourceManager.GetResource(strImageKey);
                        DropDownImage imagePicker = new DropDownImage(currentImage, this.m_ImageSize);
                        row.Cells["Paillette_TypeImage"].Value = imagePicker.FileImage;
                    }

                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

    }
}
