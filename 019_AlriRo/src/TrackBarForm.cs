/*
 * Maps a decimal range onto the integer positions of a track bar. Position n stands for minValue +
 * n × step, where step is ten to the power of minus the decimal count. The constructor clamps the
 * starting value into range, and each move of the bar recomputes CurrentValue and the label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlriRo
{
    /// <summary>
    /// Dialog that picks a value between a minimum and a maximum with a track bar, in steps of one unit of
    /// the last of <c>displayPrecision</c> decimals (0: whole numbers, 2: hundredths). CurrentValue holds the
    /// choice after OK.
    /// </summary>
    public class TrackBarForm : Form
    {
        private readonly decimal m_MinValue;
        private readonly decimal m_Step;
        private readonly int m_Decimals;
        private readonly TrackBar trbValue;
        private readonly Label lblValue;

        public decimal CurrentValue { get; private set; }

        public TrackBarForm(decimal minValue, decimal maxValue, decimal currentValue, decimal displayPrecision)
        {
            m_MinValue = minValue;
            // The cast drops any fraction, so a displayPrecision of 2.7 counts as 2 decimals.
            m_Decimals = (int)displayPrecision;
            m_Step = 1m;
            for (int i = 0; i < m_Decimals; i++)
                m_Step /= 10m;
            CurrentValue = Math.Min(Math.Max(currentValue, minValue), maxValue);

            Text = "Value";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 130);

            lblValue = new Label { Location = new Point(10, 10), Size = new Size(340, 24), TextAlign = ContentAlignment.MiddleCenter, Font = new Font(Font.FontFamily, 12f) };
            trbValue = new TrackBar { Location = new Point(10, 40), Size = new Size(340, 45), Minimum = 0, TickStyle = TickStyle.None };
            // Example: min 1, max 5 and 2 decimals give a step of 0.01 and positions 0 to 400, and
            // a start of 2.5 is position 150. The int cast truncates, so a range that is not a
            // whole number of steps loses its last partial step.
            trbValue.Maximum = (int)((maxValue - minValue) / m_Step);
            trbValue.Value = (int)((CurrentValue - minValue) / m_Step);
            trbValue.ValueChanged += delegate
            {
                // The value is rebuilt from the position, never accumulated, so it always lies
                // exactly on the step grid.
                CurrentValue = m_MinValue + trbValue.Value * m_Step;
                ShowValue();
            };
            Button btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(190, 95), Size = new Size(75, 26) };
            Button btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(275, 95), Size = new Size(75, 26) };
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lblValue, trbValue, btnOk, btnCancel });
            ShowValue();
        }

        private void ShowValue()
        {
            // The F format shows exactly m_Decimals digits, so 2.5 with 2 decimals shows as
            // "2.50".
            lblValue.Text = CurrentValue.ToString("F" + m_Decimals);
        }
    }
}
