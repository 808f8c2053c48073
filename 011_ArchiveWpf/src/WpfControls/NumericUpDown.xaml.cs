/*
 * Provides an integer spinner that shows its value in a label and has plus and minus buttons. The
 * buttons step by Increment only when the result stays within MinValue..MaxValue, and ValueChanged
 * is raised only after a button changes the value.
 */
using System.Windows;
using System.Windows.Controls;




namespace WpfControls
{
    /// <summary>
    /// Logica di interazione per NumericUpDown.xaml
    /// </summary>
    public partial class NumericUpDown : UserControl
    {
		
		public delegate void NotifyHandler(int currValue);
		/// <summary>
		/// Raised with the new value after a button click changes it; setting Value from code does
		/// not raise it.
		/// </summary>
		public event NotifyHandler ValueChanged;
		
        #region "variables"
        private int _Value;
        public int Value
        {
            get
            {
                return _Value;
            }
            // Stores the raw value even when it is out of range, but the label shows it clamped:
            // with MaxValue 300, setting 350 shows 300 while Value still returns 350.
            set
            {
                _Value = value;
                if (_Value > MaxValue)
                {
                    lblValue.Content = MaxValue;
                }
                else if (_Value < MinValue)
                {
                    lblValue.Content = MinValue;
                }
                else
                {
                    lblValue.Content = _Value;
                }
            }
        }
        private int _Increment = 1;
        public int Increment
        {
            get
            {
                return _Increment;
            }
            set
            {
                _Increment = value;
            }
        }

        private int _MinValue = 0;
        public int MinValue
        {
            get
            {
                return _MinValue;
            }
            set
            {
                _MinValue = value;
            }
        }

        private int _MaxValue = 300;
        public int MaxValue
        {
            get
            {
                return _MaxValue;
            }
            set
            {
                _MaxValue = value;
            }
        }

        #endregion

        public NumericUpDown()
        {
            InitializeComponent();
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // Out-of-range steps are dropped, not clamped: at 299 with Increment 5 and MaxValue
            // 300, the sum 304 is rejected and the value stays 299.
            int val = Value + _Increment;
            if ((val >= MinValue) && (val <= MaxValue))
            {
                Value = val;
				if (ValueChanged != null) {
					ValueChanged(val);
				}
            }
        }
        private void btnMinus_Click(object sender, RoutedEventArgs e)
        {
            int val = Value - _Increment;
            if ((val >= MinValue) && (val <= MaxValue))
            {
                Value = val;
				if (ValueChanged != null) {
					ValueChanged(val);
				}
            }
        }
    }
}
