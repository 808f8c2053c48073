/*
 * Shows a dialog for the archive page's thumbnail settings and previews every change live on that
 * page. It loads a stored copy of the thumbnail properties and fills the controls from it. After
 * that, each control writes its new value straight into the owner page's ThumbsProps. On closing,
 * it compares the controls with the loaded copy. If anything differs, it asks the user whether to
 * save: Yes persists the new values, and No puts the loaded values back on the owner. It also
 * offers a button that empties the thumbnail cache folder, and it places itself against the owner
 * window's right edge once rendered.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using WpfControls;
using BellarioMultiLanguages;
using FormHlpLibWpf;

namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for ThumbSettingsWindow.xaml
    /// </summary>
    public partial class ThumbSettingsWindow : Window
    {
        /// <summary>
        /// Baseline loaded when the window opens. Closing compares the controls against it, and
        /// answering No copies it back onto the owner to undo the live preview.
        /// </summary>
        ThumbsProperties _ThumbsProps;
        ArchivePage _Owner;
        LanguageManager _LanguageManager;
        /// <summary>
        /// Applied to the height up-down in the constructor; the width control keeps whatever limit
        /// it already has.
        /// </summary>
        private int MAX_VALUE_THUMB_HEIGHT = 500;

        public ThumbSettingsWindow(ArchivePage owner)
        {
            InitializeComponent();

            _LanguageManager = new LanguageManager(this.Resources);

            _Owner = owner;

            _ThumbsProps = new ThumbsProperties();
            // Must run before the controls are filled below, since every initial control value
            // comes from this loaded copy.
            _ThumbsProps.Load();

            udThumbHeight.MaxValue = MAX_VALUE_THUMB_HEIGHT;

            udThumbWidth.Value = _ThumbsProps.ThumbWidth;
            udThumbHeight.Value = _ThumbsProps.ThumbHeight;
            udMaxThumbsCount.Value = _ThumbsProps.MaxThumbsCount;
            cpThumbBackgroundColorBrush.SelectedSolidColorBrush = (SolidColorBrush)_ThumbsProps.ThumbBackgroundBrush;
            udImageSizePercentage.Value = _ThumbsProps.ImageSizePercentage;
            chkIsSizeVisible.IsChecked = _ThumbsProps.IsSizeVisible;
            chkIsStitchCountVisible.IsChecked = _ThumbsProps.IsStitchCountVisible;
            chkIsColorCountVisible.IsChecked = _ThumbsProps.IsColorCountVisible;
            chkIsLastWriteTimeVisible.IsChecked = _ThumbsProps.IsLastWriteTimeVisible;
            chkIsCommandsVisible.IsChecked = _ThumbsProps.IsCommandsVisible;

            // Handlers are attached only after the initial values are assigned, so filling the
            // controls from the stored settings pushes nothing to the owner.
            udThumbWidth.ValueChanged += udThumbWidth_ValueChanged;
            udThumbHeight.ValueChanged += udThumbHeight_ValueChanged;
            udMaxThumbsCount.ValueChanged += udMaxThumbsCount_ValueChanged;
            cpThumbBackgroundColorBrush.ValueChanged += cpThumbBackgroundColorBrush_ValueChanged;

            udImageSizePercentage.ValueChanged += udImageSizePercentage_ValueChanged;
            // Checked and Unchecked share one handler per box, which reads IsChecked itself
            // instead of relying on which event fired.
            chkIsSizeVisible.Checked += chkIsSizeVisible_ValueChanged;
            chkIsSizeVisible.Unchecked += chkIsSizeVisible_ValueChanged;
            chkIsStitchCountVisible.Checked += chkIsStitchCountVisible_ValueChanged;
            chkIsStitchCountVisible.Unchecked += chkIsStitchCountVisible_ValueChanged;
            chkIsColorCountVisible.Checked += chkIsColorCountVisible_ValueChanged;
            chkIsColorCountVisible.Unchecked += chkIsColorCountVisible_ValueChanged;
            chkIsLastWriteTimeVisible.Checked += chkIsLastWriteTimeVisible_ValueChanged;
            chkIsLastWriteTimeVisible.Unchecked += chkIsLastWriteTimeVisible_ValueChanged;
            chkIsCommandsVisible.Checked += chkIsCommandsVisible_ValueChanged;
            chkIsCommandsVisible.Unchecked += chkIsCommandsVisible_ValueChanged;
        }
        /// <summary>
        /// Positioning waits for ContentRendered because SetWindowLocation needs this window's
        /// ActualWidth and ActualHeight, which are known only after layout.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            SetWindowLocation();
        }

        void chkIsCommandsVisible_ValueChanged(object sender, RoutedEventArgs e)
        {
            // Comparing with true turns an indeterminate (null) state into false.
            if (_Owner != null)
                _Owner.ThumbsProps.IsCommandsVisible = chkIsCommandsVisible.IsChecked == true;
        }

        void chkIsLastWriteTimeVisible_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (_Owner != null)
                _Owner.ThumbsProps.IsLastWriteTimeVisible = chkIsLastWriteTimeVisible.IsChecked == true;
        }

        void chkIsSizeVisible_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (_Owner != null)
                _Owner.ThumbsProps.IsSizeVisible = chkIsSizeVisible.IsChecked == true;
        }

        void chkIsStitchCountVisible_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (_Owner != null)
                _Owner.ThumbsProps.IsStitchCountVisible = chkIsStitchCountVisible.IsChecked == true;
        }

        void chkIsColorCountVisible_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (_Owner != null)
                _Owner.ThumbsProps.IsColorCountVisible = chkIsColorCountVisible.IsChecked == true;
        }

        /// <summary>
        /// Reads the control's Value rather than the currValue argument passed in.
        /// </summary>
        void udImageSizePercentage_ValueChanged(Int32 currValue)
        {
            if (_Owner != null)
                _Owner.ThumbsProps.ImageSizePercentage = udImageSizePercentage.Value;
        }

        void udThumbHeight_ValueChanged(Int32 currValue)
        {
            if (_Owner != null)
                _Owner.ThumbsProps.ThumbHeight = currValue;
        }

        void udThumbWidth_ValueChanged(Int32 currValue)
        {
            if (_Owner != null)
                _Owner.ThumbsProps.ThumbWidth = currValue;
        }

        void udMaxThumbsCount_ValueChanged(Int32 currValue)
        {
            if (_Owner != null)
                _Owner.ThumbsProps.MaxThumbsCount = currValue;
        }

        void cpThumbBackgroundColorBrush_ValueChanged(SolidColorBrush currSolidColorBrush)
        {
            if (_Owner != null)
                _Owner.ThumbsProps.ThumbBackgroundBrush = currSolidColorBrush;
        }

        /// <summary>
        /// Ctrl+A reveals the max thumbs count label and control; nothing in this class hides them
        /// again.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.A) && ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control))
            {
                lblMaxThumbsCount.Visibility = Visibility.Visible;
                udMaxThumbsCount.Visibility = Visibility.Visible;
            }
        }
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The brush test compares the brushes' string forms ignoring case, so "#FF00FF00" and
            // "#ff00ff00" count as equal and raise no prompt. If nothing differs, the window
            // closes silently.
            if (udThumbWidth.Value != _ThumbsProps.ThumbWidth ||
                udThumbHeight.Value != _ThumbsProps.ThumbHeight ||
                udMaxThumbsCount.Value != _ThumbsProps.MaxThumbsCount ||
                udImageSizePercentage.Value != _ThumbsProps.ImageSizePercentage ||
                chkIsSizeVisible.IsChecked != _ThumbsProps.IsSizeVisible ||
                chkIsStitchCountVisible.IsChecked != _ThumbsProps.IsStitchCountVisible ||
                chkIsColorCountVisible.IsChecked != _ThumbsProps.IsColorCountVisible ||
                chkIsLastWriteTimeVisible.IsChecked != _ThumbsProps.IsLastWriteTimeVisible ||
                chkIsCommandsVisible.IsChecked != _ThumbsProps.IsCommandsVisible ||
                (string.Compare(cpThumbBackgroundColorBrush.SelectedSolidColorBrush.ToString(), ((SolidColorBrush)_ThumbsProps.ThumbBackgroundBrush).ToString(), true) != 0))
            {
                // No is the default button, so a plain Enter leaves the stored settings untouched.
                // Neither answer cancels the close.
                MessageBoxResult msgResult = MessageBox.Show(_LanguageManager.GetStringResource("ThumbSettingsWindow_ConfirmNewSettingsQuest"), _LanguageManager.GetStringResource("ThumbSettingsWindow_Save"), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                if (msgResult == MessageBoxResult.Yes)
                {
                    // Yes moves every control value into the baseline copy and persists it. The
                    // owner already holds the same values from the live handlers.
                    _ThumbsProps.ThumbWidth = udThumbWidth.Value;
                    _ThumbsProps.ThumbHeight = udThumbHeight.Value;
                    _ThumbsProps.MaxThumbsCount = udMaxThumbsCount.Value;
                    _ThumbsProps.ThumbBackgroundBrush = cpThumbBackgroundColorBrush.SelectedSolidColorBrush;
                    _ThumbsProps.ImageSizePercentage = udImageSizePercentage.Value;
                    _ThumbsProps.IsSizeVisible = chkIsSizeVisible.IsChecked.Value;
                    _ThumbsProps.IsStitchCountVisible = chkIsStitchCountVisible.IsChecked.Value;
                    _ThumbsProps.IsColorCountVisible = chkIsColorCountVisible.IsChecked.Value;
                    _ThumbsProps.IsLastWriteTimeVisible = chkIsLastWriteTimeVisible.IsChecked.Value;
                    _ThumbsProps.IsCommandsVisible = chkIsCommandsVisible.IsChecked.Value;
                    _ThumbsProps.Save();
                }
                else
                {
                    // No undoes the live preview by writing each baseline value back onto the
                    // owner's properties.
                    if (_Owner != null)
                    {
                        _Owner.ThumbsProps.IsCommandsVisible = _ThumbsProps.IsCommandsVisible;
                        _Owner.ThumbsProps.IsLastWriteTimeVisible = _ThumbsProps.IsLastWriteTimeVisible;
                        _Owner.ThumbsProps.IsSizeVisible = _ThumbsProps.IsSizeVisible;
                        _Owner.ThumbsProps.IsStitchCountVisible = _ThumbsProps.IsStitchCountVisible;
                        _Owner.ThumbsProps.IsColorCountVisible = _ThumbsProps.IsColorCountVisible;
                        _Owner.ThumbsProps.ImageSizePercentage = _ThumbsProps.ImageSizePercentage;
                        _Owner.ThumbsProps.ThumbHeight = _ThumbsProps.ThumbHeight;
                        _Owner.ThumbsProps.ThumbWidth = _ThumbsProps.ThumbWidth;
                        _Owner.ThumbsProps.MaxThumbsCount = _ThumbsProps.MaxThumbsCount;
                        _Owner.ThumbsProps.ThumbBackgroundBrush = _ThumbsProps.ThumbBackgroundBrush;
                    }
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then empties the thumbnail cache folder under the user's temp
        /// path, keeping the folder itself.
        /// </summary>
        private void btnClearCache_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult msgResult = MessageBox.Show(_LanguageManager.GetStringResource("ThumbSettingsWindow_DeleteCacheWarning"), _LanguageManager.GetStringResource("ThumbSettingsWindow_Warning"), MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.No);
            if (msgResult == MessageBoxResult.Yes)
            {
                try
                {
                    // The separator check means a temp path of "C:\Tmp" or "C:\Tmp\" both become
                    // "C:\Tmp\_thumbnails".
                    String cacheTempPath = Path.GetTempPath();
                    if (!cacheTempPath.EndsWith("\\"))
                        cacheTempPath += "\\";
                    cacheTempPath += "_thumbnails";

                    // A missing folder means nothing to clear, and the method ends quietly.
                    if (Directory.Exists(cacheTempPath))
                    {
                        this.Cursor = Cursors.Wait;
                        DirectoryInfo folder = new DirectoryInfo(cacheTempPath);
                        // Top-level files are deleted one by one, and each subfolder is removed
                        // recursively with its contents.
                        foreach (FileInfo file in folder.GetFiles())
                            file.Delete();
                        foreach (DirectoryInfo subDir in folder.GetDirectories())
                            subDir.Delete(true);
                        this.Cursor = null;
                    }
                }
                catch (Exception)
                {
                }
                // Resetting the cursor again here also covers the case where a delete throws
                // before the reset inside the try runs.
                this.Cursor = null;
            }
        }
        /// <summary>
        /// Expects Owner to be set before the window is shown. The right edge lines up with the
        /// owner's right edge, capped at the primary screen width. The window is centred vertically
        /// on the owner's height, capped at the screen height and measured from a top clamped to
        /// zero. Example: an owner at Left 100 with width 800 gives a right edge of 900, so a
        /// dialog 300 wide gets Left 600. An owner at Top -50 with height 600 gives top 0 and
        /// height 600, so a dialog 400 high gets Top 300 + 0 - 200 = 100.
        /// </summary>
        private void SetWindowLocation()
        {
            Window parL = this.Owner;

            Double maxWEdge = Math.Min((Double)SystemParameters.PrimaryScreenWidth, (parL.Left + parL.ActualWidth));
            Double minHEdge = Math.Max(0, parL.Top);
            Double maxHEdge = Math.Min((Double)SystemParameters.PrimaryScreenHeight, (parL.Top + parL.ActualHeight));
            Double actHeight = Math.Min((Double)SystemParameters.PrimaryScreenHeight, parL.ActualHeight);
            

            Left = maxWEdge - this.ActualWidth;
            Top = (actHeight / 2) + minHEdge - (this.ActualHeight / 2);
        }
    }
}
