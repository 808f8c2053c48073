/*
 * Edits a set of custom border form properties in a modal dialog. The constructor builds a new
 * CustomBorderFormProperties from the one passed in, fills every value label, picture box and
 * transparency checkbox from it, and enables the border and body controls according to their
 * styles. Clicking a value control opens a trackbar, list, color or file dialog; on OK the result
 * is written both to the display and to m_FormProperties. The transparency checkboxes only change
 * label text while the dialog is open; btnOk_Click turns each checked one into Color.Transparent
 * on the edited instance, which is exposed through FormProperties.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AlriRo
{
  public partial class CustomBorderFormSettingsForm : Form
  {
    /// <summary>
    /// The instance this dialog edits. Every handler reads the current value from it and writes
    /// accepted changes back into it.
    /// </summary>
    CustomBorderFormProperties m_FormProperties;
    /// <summary>
    /// Assigning this replaces the edited instance but does not refresh any of the controls filled
    /// by the constructor.
    /// </summary>
    public CustomBorderFormProperties FormProperties
    {
      get { return m_FormProperties; }
      set { m_FormProperties = value; }
    }
    /// <summary>
    /// Display names for the color styles. The constructor and both style handlers index this list
    /// with the integer value of a ColorStyle and parse list indexes back into ColorStyle values,
    /// so its order has to follow the enum's numeric values.
    /// </summary>
    List<string> m_ColorStyleList;  
   
    public CustomBorderFormSettingsForm(CustomBorderFormProperties formProperties)
    {
      // Runs first so the controls exist and their CheckedChanged handlers are already wired
      // before the values below are assigned.
      InitializeComponent();

      m_FormProperties = new CustomBorderFormProperties(formProperties);
      m_ColorStyleList = new List<string>();
      m_ColorStyleList.Add("Image");
      m_ColorStyleList.Add("Solid");
      m_ColorStyleList.Add("Horizontal Gradient");
      m_ColorStyleList.Add("Vertical Gradient");
      m_ColorStyleList.Add("Forward Diagonal Gradient");
      m_ColorStyleList.Add("Backward Diagonal Gradient");

      lblOpacityValue.Text = m_FormProperties.OpacityValue.ToString();
      // The style's numeric value picks its name, e.g. a BorderStyle whose value is 2 shows
      // "Horizontal Gradient".
      int colorStyleIndex = (int)m_FormProperties.BorderStyle;
      lblBorderStyleValue.Text = m_ColorStyleList[colorStyleIndex];      
      lblBorderSizeValue.Text = m_FormProperties.BorderSize.ToString();
      lblBorderForeColorValue.BackColor = m_FormProperties.BorderForeColor;
      // The checkbox background also shows the color, so the checkbox and the value label always
      // change together.
      chkBorderForeColor.BackColor = m_FormProperties.BorderForeColor;
      // Color equality also compares whether a color is named, so only Color.Transparent itself
      // checks the box, not an ARGB value built to match it. Checking it fires
      // chkBorderForeColor_CheckedChanged, which writes "Transparent" into the value label.
      chkBorderForeColor.Checked = (m_FormProperties.BorderForeColor == Color.Transparent);
      lblBorderBackColorValue.BackColor = m_FormProperties.BorderBackColor;
      chkBorderBackColor.BackColor = m_FormProperties.BorderBackColor;
      chkBorderBackColor.Checked = (m_FormProperties.BorderBackColor == Color.Transparent);
      // File.Exists is false for a null, empty or missing path, so in those cases the picture box
      // is left without an image.
      if (System.IO.File.Exists(m_FormProperties.BorderTextureImageFilePath) == true)
      {
        pctBorderTextureImageValue.Image = Image.FromFile(m_FormProperties.BorderTextureImageFilePath);
      }
      else
      {
        pctBorderTextureImageValue.Image = null;
      }
      // Called only after BorderStyle is known, so the color controls and the texture controls
      // start in the state that matches it.
      EnableBorderStyleControls();
     
      colorStyleIndex = (int)m_FormProperties.BodyStyle;
      lblBodyStyleValue.Text = m_ColorStyleList[colorStyleIndex];            
      lblBodyForeColorValue.BackColor = m_FormProperties.BodyForeColor;
      chkBodyForeColor.BackColor = m_FormProperties.BodyForeColor;
      chkBodyForeColor.Checked = (m_FormProperties.BodyForeColor == Color.Transparent);
      lblBodyBackColorValue.BackColor = m_FormProperties.BodyBackColor;
      chkBodyBackColor.BackColor = m_FormProperties.BodyBackColor;
      chkBodyBackColor.Checked = (m_FormProperties.BodyBackColor == Color.Transparent);
      if (System.IO.File.Exists(m_FormProperties.BodyTextureImageFilePath) == true)
      {
        pctBodyTextureImageValue.Image = Image.FromFile(m_FormProperties.BodyTextureImageFilePath);
      }
      else
      {
        pctBodyTextureImageValue.Image = null;
      }
      EnableBodyStyleControls();

      // The outline, picture, label and panel settings have no style, so their controls are never
      // disabled.
      lblOutlineSizeValue.Text = m_FormProperties.OutlineSize.ToString();
      lblOutlineColorValue.BackColor = m_FormProperties.OutlineColor;
      chkOutlineColor.BackColor = m_FormProperties.OutlineColor;
      chkOutlineColor.Checked = (m_FormProperties.OutlineColor == Color.Transparent);
      lblPictureBackColorValue.BackColor = m_FormProperties.PictureBackColor;
      chkPictureBackColor.BackColor = m_FormProperties.PictureBackColor;
      chkPictureBackColor.Checked = (m_FormProperties.PictureBackColor == Color.Transparent);
      lblLabelBackColorValue.BackColor = m_FormProperties.LabelBackColor;
      chkLabelBackColor.BackColor = m_FormProperties.LabelBackColor;
      chkLabelBackColor.Checked = (m_FormProperties.LabelBackColor == Color.Transparent);
      lblPanelBackColorValue.BackColor = m_FormProperties.PanelBackColor;
      chkPanelBackColor.BackColor = m_FormProperties.PanelBackColor;
      chkPanelBackColor.Checked = (m_FormProperties.PanelBackColor == Color.Transparent);
    }

    /// <summary>
    /// Opens TrackBarForm with the opacity range and current value, converted from float to
    /// decimal, and a display precision of 2. On Cancel nothing changes; on OK the label and the
    /// property both take the chosen value.
    /// </summary>
    private void lblOpacityValue_Click(object sender, EventArgs e)
    {
      decimal minValue = (decimal)m_FormProperties.OpacityMinValue;
      decimal maxValue = (decimal)m_FormProperties.OpacityMaxValue;
      decimal currentValue = (decimal)m_FormProperties.OpacityValue;
      decimal displayPrecision = 2;

      TrackBarForm trackBarForm = new TrackBarForm(minValue, maxValue, currentValue, displayPrecision);
      DialogResult result = trackBarForm.ShowDialog(this);
      if (result == DialogResult.OK)
      {
        currentValue = trackBarForm.CurrentValue;
        lblOpacityValue.Text = currentValue.ToString();
        m_FormProperties.OpacityValue = (float)currentValue;
      }
    }

    /// <summary>
    /// Lets the user choose a border style from m_ColorStyleList with the current style
    /// preselected. On OK the chosen index sets the label text and is turned back into a ColorStyle
    /// through Enum.Parse on its digits, e.g. index 3 becomes the value whose number is 3. The
    /// enabled state of the border controls is then refreshed.
    /// </summary>
    private void lblBorderStyleValue_Click(object sender, EventArgs e)
    {
      int currentIndex = (int)m_FormProperties.BorderStyle;
      ListBoxForm listBoxForm = new ListBoxForm(m_ColorStyleList, currentIndex, 12.0f, 12.0f);      
      listBoxForm.IsEnabledAlignment = false;
      listBoxForm.StartPosition = FormStartPosition.CenterParent;
      DialogResult dialogResult = listBoxForm.ShowDialog(this);
      if (dialogResult == DialogResult.OK)
      {
        currentIndex = listBoxForm.SelectedIndex;
        lblBorderStyleValue.Text = m_ColorStyleList[currentIndex];
        m_FormProperties.BorderStyle = (CustomBorderFormProperties.ColorStyle)Enum.Parse(typeof(CustomBorderFormProperties.ColorStyle), currentIndex.ToString());
        EnableBorderStyleControls();
      }
    }

    /// <summary>
    /// Uses TrackBarForm with precision 0 between BorderMinSize and BorderMaxSize. The label shows
    /// the returned decimal, while the property stores it cast to int, which cuts off the fraction,
    /// e.g. 4.7 is stored as 4.
    /// </summary>
    private void lblBorderSizeValue_Click(object sender, EventArgs e)
    {
      decimal minValue = (decimal)m_FormProperties.BorderMinSize;
      decimal maxValue = (decimal)m_FormProperties.BorderMaxSize;
      decimal currentValue = (decimal)m_FormProperties.BorderSize;
      decimal displayPrecision = (decimal)0.0;

      TrackBarForm trackBarForm = new TrackBarForm(minValue, maxValue, currentValue, displayPrecision);
      DialogResult result = trackBarForm.ShowDialog(this);
      if (result == DialogResult.OK)
      {
        currentValue = trackBarForm.CurrentValue;
        lblBorderSizeValue.Text = currentValue.ToString();
        m_FormProperties.BorderSize = (int)currentValue;
      }
    }

    /// <summary>
    /// The color dialog starts on the current color. On OK the value label, the checkbox background
    /// and the property all take the new color. The transparency checkbox is left as it is, so if
    /// it is still checked, Ok replaces this color with Transparent.
    /// </summary>
    private void lblBorderForeColorValue_Click(object sender, EventArgs e)
    {
      ColorDialog colorDialog = new ColorDialog();
      colorDialog.Color = m_FormProperties.BorderForeColor;
      if (colorDialog.ShowDialog(this) == DialogResult.OK)
      {
        lblBorderForeColorValue.BackColor = colorDialog.Color;
        chkBorderForeColor.BackColor = colorDialog.Color;
        m_FormProperties.BorderForeColor = colorDialog.Color;
      }
    }

    private void lblBorderBackColorValue_Click(object sender, EventArgs e)
    {
      ColorDialog colorDialog = new ColorDialog();
      colorDialog.Color = m_FormProperties.BorderBackColor;
      if (colorDialog.ShowDialog(this) == DialogResult.OK)
      {
        lblBorderBackColorValue.BackColor = colorDialog.Color;
        chkBorderBackColor.BackColor = colorDialog.Color;
        m_FormProperties.BorderBackColor = colorDialog.Color;
      }
    }

    /// <summary>
    /// The file dialog opens in the folder of the current texture path. If there is no path or that
    /// folder no longer exists, it opens in c:\ instead. RestoreDirectory puts the process's
    /// current directory back after the dialog closes.
    /// </summary>
    private void pctBorderTextureImageValue_Click(object sender, EventArgs e)
    {
      OpenFileDialog openFileDialog = new OpenFileDialog();
      string initialDirectory = "";
      if (String.IsNullOrEmpty(m_FormProperties.BorderTextureImageFilePath) == false)
      {
        initialDirectory = System.IO.Path.GetDirectoryName(m_FormProperties.BorderTextureImageFilePath);
      }
      if (System.IO.Directory.Exists(initialDirectory) == false) { initialDirectory = "c:\\"; }
      openFileDialog.InitialDirectory = initialDirectory;
      openFileDialog.Filter = "Image files|*.bmp;*.jpeg;*.jpg;*.png;*.gif";
      openFileDialog.FilterIndex = 2;
      openFileDialog.RestoreDirectory = true;
      if (openFileDialog.ShowDialog() == DialogResult.OK)
      {
        // The loaded image is shown in the picture box and also stored on the properties together
        // with its path, so the path and the image stay in step.
        Image image = Image.FromFile(openFileDialog.FileName);
        pctBorderTextureImageValue.Image = image;
        m_FormProperties.BorderTextureImage = image;
        m_FormProperties.BorderTextureImageFilePath = openFileDialog.FileName;
      }
    }

    /// <summary>
    /// Works like lblBorderStyleValue_Click, but sets BodyStyle and refreshes the body controls.
    /// </summary>
    private void lblBodyStyleValue_Click(object sender, EventArgs e)
    {
      int currentIndex = (int)m_FormProperties.BodyStyle;
      ListBoxForm listBoxForm = new ListBoxForm(m_ColorStyleList, currentIndex, 12.0f, 12.0f);
      listBoxForm.IsEnabledAlignment = false;
      listBoxForm.StartPosition = FormStartPosition.CenterParent;
      DialogResult dialogResult = listBoxForm.ShowDialog(this);
      if (dialogResult == DialogResult.OK)
      {
        currentIndex = listBoxForm.SelectedIndex;
        lblBodyStyleValue.Text = m_ColorStyleList[currentIndex];
        m_FormProperties.BodyStyle = (CustomBorderFormProperties.ColorStyle)Enum.Parse(typeof(CustomBorderFormProperties.ColorStyle), currentIndex.ToString());
        EnableBodyStyleControls();
      }
    }

    private void lblBodyForeColorValue_Click(object sender, EventArgs e)
    {
      ColorDialog colorDialog = new ColorDialog();
      colorDialog.Color = m_FormProperties.BodyForeColor;
      if (colorDialog.ShowDialog(this) == DialogResult.OK)
      {
        lblBodyForeColorValue.BackColor = colorDialog.Color;
        chkBodyForeColor.BackColor = colorDialog.Color;
        m_FormProperties.BodyForeColor = colorDialog.Color;
      }
    }

    private void lblBodyBackColorValue_Click(object sender, EventArgs e)
    {
      ColorDialog colorDialog = new ColorDialog();
      colorDialog.Color = m_FormProperties.BodyBackColor;
      if (colorDialog.ShowDialog(this) == DialogResult.OK)
      {
        lblBodyBackColorValue.BackColor = colorDialog.Color;
        chkBodyBackColor.BackColor = colorDialog.Color;
        m_FormProperties.BodyBackColor = colorDialog.Color;
      }
    }

    /// <summary>
    /// Works like pctBorderTextureImageValue_Click, but for the body texture image and its path.
    /// </summary>
    private void pctBodyTextureImageValue_Click(object sender, EventArgs e)
    {
      OpenFileDialog openFileDialog = new OpenFileDialog();
      string initialDirectory = "";
      if (String.IsNullOrEmpty(m_FormProperties.BodyTextureImageFilePath) == false)
      {
        initialDirectory = System.IO.Path.GetDirectoryName(m_FormProperties.BodyTextureImageFilePath);
      }
      if (System.IO.Directory.Exists(initialDirectory) == false) { initialDirectory = "c:\\"; }
      openFileDialog.InitialDirectory = initialDirectory;
      openFileDialog.Filter = "Image files|*.bmp;*.jpeg;*.jpg;*.png;*.gif";
      openFileDialog.FilterIndex = 2;
      openFileDialog.RestoreDirectory = true;
      if (openFileDialog.ShowDialog() == DialogResult.OK)
      {
        Image image = Image.FromFile(openFileDialog.FileName);
        pctBodyTextureImageValue.Image = image;
        m_FormProperties.BodyTextureImage = image;
        m_FormProperties.BodyTextureImageFilePath = openFileDialog.FileName;
      }
    }

    /// <summary>
    /// Works like lblBorderSizeValue_Click within OutlineMinSize and OutlineMaxSize. The property
    /// keeps only the whole-number part of the chosen value.
    /// </summary>
    private void lblOutlineSizeValue_Click(object sender, EventArgs e)
    {
      decimal minValue = (decimal)m_FormProperties.OutlineMinSize;
      decimal maxValue = (decimal)m_FormProperties.OutlineMaxSize;
      decimal currentValue = (decimal)m_FormProperties.OutlineSize;
      decimal displayPrecision = (decimal)0.0;

      TrackBarForm trackBarForm = new TrackBarForm(minValue, maxValue, currentValue, displayPrecision);
      DialogResult result = trackBarForm.ShowDialog(this);
      if (result == DialogResult.OK)
      {
        currentValue = trackBarForm.CurrentValue;
        lblOutlineSizeValue.Text = currentValue.ToString();
        m_FormProperties.OutlineSize = (int)currentValue;
      }
    }

    private void lblOutlineColorValue_Click(object sender, EventArgs e)
    {
      ColorDialog colorDialog = new ColorDialog();
      colorDialog.Color = m_FormProperties.OutlineColor;
      if (colorDialog.ShowDialog(this) == DialogResult.OK)
      {
        lblOutlineColorValue.BackColor = colorDialog.Color;
        chkOutlineColor.BackColor = colorDialog.Color;
        m_FormProperties.OutlineColor = colorDialog.Color;
      }
    }

    private void lblPictureBackColorValue_Click(object sender, EventArgs e)
    {
      ColorDialog colorDialog = new ColorDialog();
      colorDialog.Color = m_FormProperties.PictureBackColor;
      if (colorDialog.ShowDialog(this) == DialogResult.OK)
      {
        lblPictureBackColorValue.BackColor = colorDialog.Color;
        chkPictureBackColor.BackColor = colorDialog.Color;
        m_FormProperties.PictureBackColor = colorDialog.Color;
      }
    }

    private void lblLabelBackColorValue_Click(object sender, EventArgs e)
    {
      ColorDialog colorDialog = new ColorDialog();
      colorDialog.Color = m_FormProperties.LabelBackColor;
      if (colorDialog.ShowDialog(this) == DialogResult.OK)
      {
        lblLabelBackColorValue.BackColor = colorDialog.Color;
        chkLabelBackColor.BackColor = colorDialog.Color;
        m_FormProperties.LabelBackColor = colorDialog.Color;
      }
    }

    private void lblPanelBackColorValue_Click(object sender, EventArgs e)
    {
      ColorDialog colorDialog = new ColorDialog();
      colorDialog.Color = m_FormProperties.PanelBackColor;
      if (colorDialog.ShowDialog(this) == DialogResult.OK)
      {
        lblPanelBackColorValue.BackColor = colorDialog.Color;
        chkPanelBackColor.BackColor = colorDialog.Color;
        m_FormProperties.PanelBackColor = colorDialog.Color;
      }
    }

    /// <summary>
    /// Changes only the label text; BorderForeColor itself is set to Transparent only when Ok is
    /// pressed with this box still checked. The same pattern holds for the checkbox handlers below.
    /// </summary>
    private void chkBorderForeColor_CheckedChanged(object sender, EventArgs e)
    {
      if (chkBorderForeColor.Checked == true)
      {
        lblBorderForeColorValue.Text = "Transparent";
      }
      else
      {
        lblBorderForeColorValue.Text = "";
      }
    }

    private void chkBorderBackColor_CheckedChanged(object sender, EventArgs e)
    {
      if (chkBorderBackColor.Checked == true)
      {
        lblBorderBackColorValue.Text = "Transparent";
      }
      else
      {
        lblBorderBackColorValue.Text = "";
      }
    }

    private void chkBodyForeColor_CheckedChanged(object sender, EventArgs e)
    {
      if (chkBodyForeColor.Checked == true)
      {
        lblBodyForeColorValue.Text = "Transparent";
      }
      else
      {
        lblBodyForeColorValue.Text = "";
      }
    }

    private void chkBodyBackColor_CheckedChanged(object sender, EventArgs e)
    {
      if (chkBodyBackColor.Checked == true)
      {
        lblBodyBackColorValue.Text = "Transparent";
      }
      else
      {
        lblBodyBackColorValue.Text = "";
      }
    }

    private void chkOutlineColor_CheckedChanged(object sender, EventArgs e)
    {
      if (chkOutlineColor.Checked == true)
      {
        lblOutlineColorValue.Text = "Transparent";
      }
      else
      {
        lblOutlineColorValue.Text = "";
      }
    }

    private void chkPictureBackColor_CheckedChanged(object sender, EventArgs e)
    {
      if (chkPictureBackColor.Checked == true)
      {
        lblPictureBackColorValue.Text = "Transparent";
      }
      else
      {
        lblPictureBackColorValue.Text = "";
      }
    }

    private void chkLabelBackColor_CheckedChanged(object sender, EventArgs e)
    {
      if (chkLabelBackColor.Checked == true)
      {
        lblLabelBackColorValue.Text = "Transparent";
      }
      else
      {
        lblLabelBackColorValue.Text = "";
      }
    }

    private void chkPanelBackColor_CheckedChanged(object sender, EventArgs e)
    {
      if (chkPanelBackColor.Checked == true)
      {
        lblPanelBackColorValue.Text = "Transparent";
      }
      else
      {
        lblPanelBackColorValue.Text = "";
      }
    }

    /// <summary>
    /// Applies the transparency checkboxes: each checked box overwrites its color with
    /// Color.Transparent, and each unchecked box leaves the last picked color. The Designer gives
    /// this button DialogResult.OK, so the owner's ShowDialog returns OK after Close.
    /// </summary>
    private void btnOk_Click(object sender, EventArgs e)
    {
      if (chkBorderForeColor.Checked == true)
      {
        m_FormProperties.BorderForeColor = Color.Transparent;
      }
      if (chkBorderBackColor.Checked == true)
      {
        m_FormProperties.BorderBackColor = Color.Transparent;
      }
      if (chkBodyForeColor.Checked == true)
      {
        m_FormProperties.BodyForeColor = Color.Transparent;
      }
      if (chkBodyBackColor.Checked == true)
      {
        m_FormProperties.BodyBackColor = Color.Transparent;
      }
      if (chkOutlineColor.Checked == true)
      {
        m_FormProperties.OutlineColor = Color.Transparent;
      }
      if (chkPictureBackColor.Checked == true)
      {
        m_FormProperties.PictureBackColor = Color.Transparent;
      }
      if (chkLabelBackColor.Checked == true)
      {
        m_FormProperties.LabelBackColor = Color.Transparent;
      }
      if (chkPanelBackColor.Checked == true)
      {
        m_FormProperties.PanelBackColor = Color.Transparent;
      }
      Close();
    }

    /// <summary>
    /// Closes with DialogResult.Cancel from the Designer. Edits already accepted in the sub-dialogs
    /// stay in m_FormProperties, so FormProperties still holds them after a cancel.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
      Close();
    }
    
    /// <summary>
    /// The Image style turns on only the border texture label and picture box; any other style
    /// turns them off and turns on the fore and back color labels, value labels and checkboxes.
    /// Called from the constructor and after each border style change.
    /// </summary>
    private void EnableBorderStyleControls()
    {
      bool isBorderStyleImage = (m_FormProperties.BorderStyle == CustomBorderFormProperties.ColorStyle.Image);
      lblBorderForeColor.Enabled = !isBorderStyleImage;
      lblBorderForeColorValue.Enabled = !isBorderStyleImage;
      chkBorderForeColor.Enabled = !isBorderStyleImage;
      lblBorderBackColor.Enabled = !isBorderStyleImage;
      lblBorderBackColorValue.Enabled = !isBorderStyleImage;
      chkBorderBackColor.Enabled = !isBorderStyleImage;
      lblBorderTextureImage.Enabled = isBorderStyleImage;
      pctBorderTextureImageValue.Enabled = isBorderStyleImage;     
    }

    /// <summary>
    /// The same switch as EnableBorderStyleControls, applied to the body controls and BodyStyle.
    /// </summary>
    private void EnableBodyStyleControls()
    {
      bool isBodyStyleImage = (m_FormProperties.BodyStyle == CustomBorderFormProperties.ColorStyle.Image);
      lblBodyForeColor.Enabled = !isBodyStyleImage;
      lblBodyForeColorValue.Enabled = !isBodyStyleImage;
      chkBodyForeColor.Enabled = !isBodyStyleImage;
      lblBodyBackColor.Enabled = !isBodyStyleImage;
      lblBodyBackColorValue.Enabled = !isBodyStyleImage;
      chkBodyBackColor.Enabled = !isBodyStyleImage;
      lblBodyTextureImage.Enabled = isBodyStyleImage;
      pctBodyTextureImageValue.Enabled = isBodyStyleImage;    
    }
  }
}
