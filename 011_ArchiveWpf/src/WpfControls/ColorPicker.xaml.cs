/*
 * Lets the user pick a colour either from a popup list of preset swatches or from four RGBA
 * sliders in a second popup, and keeps the choice in a single brush field. Each change, from the
 * property, the list or a slider, updates the summary swatch and name label and the advanced
 * swatch and hex label, and raises ValueChanged. The list and property paths also push the colour
 * into the sliders, and the sliders' own handler then refreshes everything except the sliders. A
 * mouse-down and mouse-up pair on the arrow shares a flag that decides whether the preset popup
 * opens.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
namespace WpfControls {
    public partial class ColorPicker : System.Windows.Controls.UserControl {
        public event ColorPicker.NotifyHandler ValueChanged;
        private BellarioMultiLanguages.LanguageManager _LanguageManager;
        /// <summary>
        /// Wanted open state of the preset popup; its Opened and Closed handlers keep it in step,
        /// and mouse-up applies it.
        /// </summary>
        private bool _IsOpenAvailable;
        private System.Windows.Media.SolidColorBrush _SelectedSolidColorBrush;
        /// <summary>
        /// Must not be set to null, since both refresh methods call ToString on the brush;
        /// afterwards the field may hold a new brush rebuilt from the sliders rather than the one
        /// assigned.
        /// </summary>
        public SolidColorBrush SelectedSolidColorBrush {
            get {
                return this._SelectedSolidColorBrush;
            }
            set {
                this._SelectedSolidColorBrush = value;
                this.ChangeSelectedColor();
                this.ChangedAdvancedColor();
            }
        }
        public ColorPicker() {
            InitializeComponent();
            this._LanguageManager = new BellarioMultiLanguages.LanguageManager(this.Resources);
            this.grdArrow.PreviewMouseDown += ColorPicker_PreviewMouseDown;
            this.grdArrow.PreviewMouseUp += ColorPicker_PreviewMouseUp;
            this.sldR.ValueChanged += ColorSlider_ValueChanged;
            this.sldG.ValueChanged += ColorSlider_ValueChanged;
            this.sldB.ValueChanged += ColorSlider_ValueChanged;
            this.sldA.ValueChanged += ColorSlider_ValueChanged;
            _IsOpenAvailable = false;
            this._SelectedSolidColorBrush = null;
        }
        /// <summary>
        /// A press while the advanced popup is open only closes that popup. Otherwise, if the
        /// preset popup is closed, the flag ends up true so the following mouse-up opens it; if it
        /// is open, the flag keeps its value.
        /// </summary>
        private void ColorPicker_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
            if (this.popAdvancedColors.IsOpen == true) {
                this.popAdvancedColors.IsOpen = false;
                return;
            }
            if (_IsOpenAvailable == true && this.popAvailableColors.IsOpen == false) {
                _IsOpenAvailable = false;
            }
            if (_IsOpenAvailable == false && this.popAvailableColors.IsOpen == false) {
                _IsOpenAvailable = true;
            }
            if (_IsOpenAvailable == false && this.popAvailableColors.IsOpen == true) {
                _IsOpenAvailable = false;
            }
        }
        private void ColorPicker_PreviewMouseUp(object sender, MouseButtonEventArgs e) {
            this.popAvailableColors.IsOpen = _IsOpenAvailable;
        }
        private void popAvailableColors_Opened(object sender, EventArgs e) {
            _IsOpenAvailable = true;
        }
        private void popAvailableColors_Closed(object sender, EventArgs e) {
            _IsOpenAvailable = false;
        }
        private void btnAdvanced_Click(object sender, RoutedEventArgs e) {
            _IsOpenAvailable = false;
            this.popAvailableColors.IsOpen = _IsOpenAvailable;
            this.popAdvancedColors.IsOpen = true;
        }
        private void btnStandard_Click(object sender, RoutedEventArgs e) {
            this.popAdvancedColors.IsOpen = false;
            _IsOpenAvailable = true;
            this.popAvailableColors.IsOpen = _IsOpenAvailable;
        }
        private void lstAvailableColors_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            // Needs the list's item template to hold an element named rectColor whose Fill is a
            // SolidColorBrush; that fill becomes the selection.
            ListBoxItem listBoxItem = (ListBoxItem)this.lstAvailableColors.ItemContainerGenerator.ContainerFromIndex(this.lstAvailableColors.SelectedIndex);
            ContentPresenter contentPresenter = FindVisualChild<ContentPresenter>(listBoxItem);
            DataTemplate dataTemplate = contentPresenter.ContentTemplate;
            System.Windows.Shapes.Rectangle rectColor = (System.Windows.Shapes.Rectangle)dataTemplate.FindName("rectColor", contentPresenter);
            this._SelectedSolidColorBrush = (SolidColorBrush)rectColor.Fill;
            this.ChangeSelectedColor();
            this.ChangedAdvancedColor();
        }
        /// <summary>
        /// The byte casts truncate the slider values. Passing false keeps ChangedAdvancedColor from
        /// setting the sliders again, which would re-enter this handler.
        /// </summary>
        private void ColorSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            byte red = (byte)this.sldR.Value;
            byte green = (byte)this.sldG.Value;
            byte blue = (byte)this.sldB.Value;
            byte alpha = (byte)this.sldA.Value;
            this.lblRValue.Content = red.ToString();
            this.lblGValue.Content = green.ToString();
            this.lblBValue.Content = blue.ToString();
            this.lblAValue.Content = alpha.ToString();
            this._SelectedSolidColorBrush = new SolidColorBrush(Color.FromArgb(alpha, red, green, blue));
            this.ChangeSelectedColor();
            this.ChangedAdvancedColor(false);
        }
        private void ChangeSelectedColor() {
            string colorHexCode = this._SelectedSolidColorBrush.ToString();
            string colorName = this.GetKnownColor(colorHexCode);
            this.rectSelectedColor.Fill = this._SelectedSolidColorBrush;
            this.lblSelectedColor.Content = colorName;
            if (this.ValueChanged != null) {
                this.ValueChanged(this._SelectedSolidColorBrush);
            }
        }
        /// <summary>
        /// With isChangingSlider true, setting each slider raises ColorSlider_ValueChanged in turn,
        /// so ValueChanged can fire several times with part-updated colours (new red with old
        /// green, blue and alpha, and so on) before it settles.
        /// </summary>
        private void ChangedAdvancedColor(bool isChangingSlider = true) {
            string colorHexCode = this._SelectedSolidColorBrush.ToString();
            this.rectAdvancedColor.Fill = this._SelectedSolidColorBrush;
            this.lblAdvancedColor.Content = colorHexCode;
            if (isChangingSlider) {
                // The brush text is #AARRGGBB, so alpha sits at index 1 and red, green and blue
                // follow in pairs. Example: #80FF0000 gives alpha 128, red 255, green 0 and blue
                // 0.
                int red = Convert.ToInt32(colorHexCode.Substring(3, 2), 16);
                int green = Convert.ToInt32(colorHexCode.Substring(5, 2), 16);
                int blue = Convert.ToInt32(colorHexCode.Substring(7, 2), 16);
                int alpha = Convert.ToInt32(colorHexCode.Substring(1, 2), 16);
                this.sldR.Value = (double)red;
                this.sldG.Value = (double)green;
                this.sldB.Value = (double)blue;
                this.sldA.Value = (double)alpha;
            }
        }
        /// <summary>
        /// Depth-first: checks each child before that child's own children and returns the first
        /// match, or null when none is found.
        /// </summary>
        private childItem FindVisualChild<childItem>(DependencyObject obj) where childItem : DependencyObject {
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(obj); i++) {
                DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is childItem) {
                    return (childItem)child;
                }
                childItem childOfChild = FindVisualChild<childItem>(child);
                if (childOfChild != null) {
                    return childOfChild;
                }
            }
            return null;
        }
        /// <summary>
        /// ToArgb includes alpha, so a translucent colour can match only a known colour with the
        /// same alpha. System colours are skipped, the first match in Enum.GetValues order wins,
        /// and with no match the input text itself is returned.
        /// </summary>
        public string GetKnownColor(string colorHexName) {
            string colorName = string.Empty;
            System.Drawing.Color sourceColor = System.Drawing.ColorTranslator.FromHtml(colorHexName);
            int argb = sourceColor.ToArgb();
            Array colors = System.Enum.GetValues(typeof(System.Drawing.KnownColor));
            foreach (System.Drawing.KnownColor knownColor in colors) {
                System.Drawing.Color clrTmp = System.Drawing.Color.FromKnownColor(knownColor);
                if (argb == clrTmp.ToArgb() && clrTmp.IsSystemColor == false) {
                    colorName = clrTmp.Name;
                    break;
                }
            }
            if (string.IsNullOrEmpty(colorName)) {
                colorName = colorHexName;
            }
            return colorName;
        }
        /// <summary>
        /// Receives the selected brush right after each change.
        /// </summary>
        public delegate void NotifyHandler(SolidColorBrush currSolidColorBrush);
    }
}
