/*
 * Builds a fixed-size dialog in code: a list box filled with the given texts, plus OK and Cancel
 * buttons. The list and the buttons take separate font sizes. The caller shows it modally and then
 * reads SelectedIndex, which comes straight from the list box, so it is -1 when nothing is picked.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AlriRo
{
    /// <summary>
    /// Dialog that picks one of a list of texts; SelectedIndex holds the choice after OK (or a double click).
    /// With IsEnabledAlignment (the default) it opens at the mouse pointer, else where StartPosition says.
    /// </summary>
    public class ListBoxForm : Form
    {
        private readonly ListBox lsbItems;

        public bool IsEnabledAlignment { get; set; } = true;

        public int SelectedIndex
        {
            get { return lsbItems.SelectedIndex; }
        }

        public ListBoxForm(List<string> items, int selectedIndex, float listFontSize, float buttonFontSize)
        {
            Text = "Select";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 260);

            lsbItems = new ListBox { Location = new Point(10, 10), Size = new Size(280, 196), Font = new Font(Font.FontFamily, listFontSize), IntegralHeight = false };
            lsbItems.Items.AddRange(items.ToArray());
            // A starting index out of range, such as -1 or items.Count, leaves the list with no
            // selection.
            if (selectedIndex >= 0 && selectedIndex < items.Count)
                lsbItems.SelectedIndex = selectedIndex;
            // A double click closes the dialog with OK only when an item is selected.
            // Double-clicking empty space in the list does nothing.
            lsbItems.DoubleClick += delegate
            {
                if (lsbItems.SelectedIndex >= 0)
                {
                    DialogResult = DialogResult.OK;
                }
            };
            Font buttonFont = new Font(Font.FontFamily, buttonFontSize);
            // Both buttons share one font. The DialogResult set on each button closes the dialog
            // without a click handler.
            Button btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(110, 214), Size = new Size(85, 36), Font = buttonFont };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(205, 214), Size = new Size(85, 36), Font = buttonFont };
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lsbItems, btnOk, btnCancel });
        }

        protected override void OnLoad(System.EventArgs e)
        {
            if (IsEnabledAlignment)
            {
                // Manual start position makes the form keep the Location set here, so its top-left
                // corner opens at the mouse pointer.
                StartPosition = FormStartPosition.Manual;
                Location = Cursor.Position;
            }
            base.OnLoad(e);
        }
    }
}
