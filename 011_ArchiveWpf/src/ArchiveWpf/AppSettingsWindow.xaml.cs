/*
 * Settings dialog that previews each change live on the application's main window and asks on
 * close whether to keep the changes. The constructor loads WindowProperties and
 * Settings.Default.OpenFileChoice into the controls and then subscribes the change handlers. The
 * handlers at once resize the main window, resize its toolbar controls, swap its background or
 * switch the language. Window_Closing compares the controls with the loaded values. On Yes it
 * copies them into WindowProperties and Settings, and on No it restores the main window's size and
 * background.
 */
using ArchiveWpf.Properties;
using BellarioMultiLanguages;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WpfControls;

namespace ArchiveWpf
{
    public partial class AppSettingsWindow : Window
    {
        /// <summary>
        /// Shown in txtBackgroundPath, and stored as BackgroundFilePath in place of a file path,
        /// when the built-in background is chosen.
        /// </summary>
        private const string DEFAULT_STRING = "Default Background";
        private WindowProperties _WindowProps = null;
        private LanguageManager _LanguageManager;
        /// <summary>
        /// Language in effect when the window opened; Window_Closing compares it with the
        /// LanguageManager's current language to tell whether the user switched language.
        /// </summary>
        private string _CurrentLanguage = "English";

        public string CurrentLanguage { get { return _CurrentLanguage; } }
        /// <summary>
        /// Program choice as loaded from settings; IsChangedDefaultProgram uses it to detect a
        /// different radio button choice.
        /// </summary>
        private AppChoice.APPLICATIONS _DefaultProgram = AppChoice.APPLICATIONS.NOTHING;

        public AppSettingsWindow()
        {
            InitializeComponent();
            _LanguageManager = new LanguageManager(this.Resources);
            _CurrentLanguage = _LanguageManager.CurrentLanguage;
            // Selects the combo item whose Tag equals the current language, ignoring case; First
            // throws if no item matches. The handler is attached only after this, so the initial
            // selection does not call ChangeLanguage.
            cboLanguage.SelectedItem = (from item in cboLanguage.Items.Cast<ComboBoxItem>() where String.Compare(item.Tag.ToString(), _CurrentLanguage, true) == 0 select item).First();
            cboLanguage.SelectionChanged += cboLanguage_SelectionChanged;

            _WindowProps = new WindowProperties();
            _WindowProps.Load();

            udWindowWidth.MaxValue = (int)SystemParameters.PrimaryScreenWidth;
            udWindowHeight.MaxValue = (int)SystemParameters.PrimaryScreenHeight;
            udWindowWidth.MinValue = 100;
            udWindowHeight.MinValue = 100;

            udWindowWidth.Value = (int)_WindowProps.WindowWidth;
            udWindowHeight.Value = (int)_WindowProps.WindowHeight;
            // Subscribed after the initial values are set, so loading them cannot reach the
            // handlers and resize the main window.
            udWindowWidth.ValueChanged += udWindowWidth_ValueChanged;
            udWindowHeight.ValueChanged += udWindowHeight_ValueChanged;

            udToolbarButtonsSize.MinValue = 20;
            udToolbarButtonsSize.MaxValue = 100;
            udToolbarButtonsSize.Value = _WindowProps.ToolbarButtonsSize;
            udToolbarButtonsSize.ValueChanged += udToolbarButtonsSize_ValueChanged;

            // An empty stored path means the built-in background, which is shown as
            // DEFAULT_STRING.
            if (string.IsNullOrEmpty(_WindowProps.BackgroundFilePath))
            {
                txtBackgroundPath.Text = DEFAULT_STRING;
            }
            else
            {
                txtBackgroundPath.Text = _WindowProps.BackgroundFilePath;
            }

            // An empty OpenFileChoice means ask each time. Any value other than empty, Millennium
            // or Focus leaves every radio button unchecked and _DefaultProgram at NOTHING.
            if (Settings.Default.OpenFileChoice == string.Empty)
            {
                rbAsk.IsChecked = true;
                _DefaultProgram = AppChoice.APPLICATIONS.NOTHING;
            }
            else
            {
                if (Settings.Default.OpenFileChoice == "Millennium")
                {
                    rbMillennium.IsChecked = true;
                    _DefaultProgram = AppChoice.APPLICATIONS.MILLENNIUM;
                }
                else
                {
                    if (Settings.Default.OpenFileChoice == "Focus")
                    {
                        rbFocus.IsChecked = true;
                        _DefaultProgram = AppChoice.APPLICATIONS.FOCUS;
                    }
                }
            }
        }	// AppSettingsWindow

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on Loaded because positioning uses ActualWidth and ActualHeight, which stay 0
            // until the window has been laid out.
            SetWindowLocation();
        }	// Window_Loaded

        private void udWindowWidth_ValueChanged(int currValue)
        {
            // Live preview: the main window follows the spinner, and Window_Closing restores the
            // saved size if the user declines.
            Window MainAppWindow = Application.Current.MainWindow;
            MainAppWindow.Width = currValue;
        }	// udWindowWidth_ValueChanged


        private void udWindowHeight_ValueChanged(int currValue)
        {
            Window MainAppWindow = Application.Current.MainWindow;
            MainAppWindow.Height = currValue;
        } // udWindowHeight_ValueChanged

        private void udToolbarButtonsSize_ValueChanged(int currValue)
        {
            Window MainAppWindow = Application.Current.MainWindow;

            // Search for all Stack Panels that contain UIElements to resize
            foreach (StackPanel stackPanel in FindVisualChildren<StackPanel>(MainAppWindow))
            {
                // Only stack panels with these names are touched; controls elsewhere in the main
                // window keep their size.
                switch (stackPanel.Name)
                {
                    case "spSource":
                    case "spFilters":
                    case "spMainFilters":
                    case "spOrderBy":
                    case "spShowDetails":
                    case "spFileOperations":
                    case "spDatabaseToolbox":
                    case "spFileExport":
                        // Resize Checkbox and Radio Buttons inside all COntrols
                        foreach (FrameworkElement child in stackPanel.Children.OfType<FrameworkElement>())
                        {
                            // Only direct children of the panel are resized, to a square of
                            // currValue; for example, a value of 40 gives 40 by 40.
                            if ((child is CheckBox) || (child is RadioButton) || (child is ButtonExtended))
                            {
                                child.Width = currValue;
                                child.Height = currValue;
                            }

                            // A list box's check boxes sit inside its generated items, not in the
                            // panel's Children, so they are found through the visual tree. Only
                            // items currently present in that tree are reached.
                            if (child is ListBox)
                            {
                                // Search for all Checkbox inside Source - Drop Down Menu of StackPanel
                                foreach (CheckBox checkBox in FindVisualChildren<CheckBox>(child))
                                {
                                    checkBox.Width = currValue;
                                    checkBox.Height = currValue;
                                }
                            }
                        }
                        break;
                }
            }
        }	// udToolbarButtonsSize_ValueChanged 

        /// <summary>
        /// Lazily walks the visual tree of depObj depth first, yielding each descendant of type T
        /// before that descendant's own children. depObj itself is never yielded, and null yields
        /// nothing. Matches nested inside other matches are yielded too.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }

        } // FindVisualChildren

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // If no setting differs from the values loaded at open, the window closes with no
            // prompt and nothing is saved. Background paths and languages are compared ignoring
            // case.
            if ((String.Compare(_LanguageManager.CurrentLanguage, _CurrentLanguage, true) != 0) ||
                ((int)_WindowProps.WindowWidth != udWindowWidth.Value) ||
                ((int)_WindowProps.WindowHeight != udWindowHeight.Value) ||
                (String.Compare(_WindowProps.BackgroundFilePath, txtBackgroundPath.Text, true) != 0) ||
                (_WindowProps.ToolbarButtonsSize != udToolbarButtonsSize.Value) ||
                IsChangedDefaultProgram())
            {
                // No is the default result, so pressing Enter discards the changes.
                MessageBoxResult result = MessageBox.Show(_LanguageManager.GetStringResource("AppSettingsWindow_ConfirmNewSettingsQuest"),
                    _LanguageManager.GetStringResource("AppSettingsWindow_Save"),
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question,
                    MessageBoxResult.No);

                if (result == MessageBoxResult.Yes)
                {
                    // Yes: the language chosen in the combo, already applied by ChangeLanguage, is
                    // persisted and becomes the new baseline.
                    _LanguageManager.SaveLanguageInRegistry();
                    _CurrentLanguage = _LanguageManager.CurrentLanguage;
                    _WindowProps.WindowWidth = udWindowWidth.Value;
                    _WindowProps.WindowHeight = udWindowHeight.Value;

                    if (String.Compare(txtBackgroundPath.Text, DEFAULT_STRING, true) == 0)
                    {
                        _WindowProps.BackgroundFilePath = DEFAULT_STRING;
                    }
                    else
                    {
                        _WindowProps.BackgroundFilePath = txtBackgroundPath.Text;
                    }

                    _WindowProps.ToolbarButtonsSize = udToolbarButtonsSize.Value;

                    // The radio button choice is written as empty, Millennium or Focus, the same
                    // strings the constructor reads.
                    if ((bool)rbAsk.IsChecked)
                    {
                        Settings.Default.OpenFileChoice = string.Empty;
                    }
                    else
                    {
                        if ((bool)rbMillennium.IsChecked)
                        {
                            Settings.Default.OpenFileChoice = "Millennium";
                        }
                        else
                        {
                            if ((bool)rbFocus.IsChecked)
                            {
                                Settings.Default.OpenFileChoice = "Focus";
                            }
                        }
                    }
                }
                else
                {
                    // No: the main window gets back its saved size and background, and the saved
                    // values themselves are left unchanged.
                    Window MainAppWindow = Application.Current.MainWindow;
                    MainAppWindow.Width = _WindowProps.WindowWidth;
                    MainAppWindow.Height = _WindowProps.WindowHeight;
                    SetBackground(_WindowProps.BackgroundFilePath);
                }

                // Save the window properties changes also if the user do not pressed OK
                _WindowProps.Save();
            }
        }   // Window_Closing

        private void btnBackgroundPath_Click(object sender, RoutedEventArgs e)
        {
            // Picks one image file. The main window background changes at once as a preview, and
            // the path is kept only if the user confirms on close.
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Multiselect = false;
            openFileDialog.Filter = "File Immagine (*.bmp;*.jpg;*.jpeg;*.gif;*.png;*.tif;*.tiff)|*.bmp;*.jpg;*.jpeg;*.gif;*.png;*.tif;*.tiff";
            bool? dlgResult = openFileDialog.ShowDialog();

            if ((bool)dlgResult)
            {
                string backgroundFilePath = openFileDialog.FileName;
                txtBackgroundPath.Text = backgroundFilePath;
                SetBackground(backgroundFilePath);
            }
        }   // btnBackgroundPath_Click

        private void btnDefaultBackgroundPath_Click(object sender, RoutedEventArgs e)
        {
            // The text box shows DEFAULT_STRING while the preview uses the built-in pack resource,
            // which SetBackground accepts without checking the file system.
            string defaultBackgroundPath = "pack://application:,,,/ArchiveWpf;component/Resources/Sfondo.jpg";
            txtBackgroundPath.Text = DEFAULT_STRING;
            SetBackground(defaultBackgroundPath);
        }   // btnDefaultBackgroundPath_Click

        #region Language
        private void cboLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem cbiLanguage = (ComboBoxItem)cboLanguage.SelectedItem;
            string newLanguage = cbiLanguage.Tag.ToString();
            // Switches the UI language at once; Window_Closing writes it to the registry only when
            // the user answers Yes.
            _LanguageManager.ChangeLanguage(newLanguage, false);
        }	//cboLanguage_SelectionChanged
        #endregion

        /// <summary>
        /// Aligns this window's right edge with the main window's right edge, clipped to the
        /// primary screen width, and centres it vertically on the main window; a negative main
        /// window Top counts as 0. Example: main window Left 100, Width 800, Top 50, Height 600 and
        /// this window 300 by 200 give Left 900 - 300 = 600 and Top 600 / 2 + 50 - 200 / 2 = 250.
        /// </summary>
        private void SetWindowLocation()
        {
            Window AppMainWindow = Application.Current.MainWindow;

            double screenRight = Math.Min(SystemParameters.PrimaryScreenWidth, AppMainWindow.Left + AppMainWindow.Width);
            double screenLeft = Math.Max(0, AppMainWindow.Top);
            double screenBottom = Math.Min(SystemParameters.PrimaryScreenHeight, AppMainWindow.Top + AppMainWindow.Height);
            double screenHeight = Math.Min(SystemParameters.PrimaryScreenHeight, AppMainWindow.Height);

            this.Left = screenRight - this.ActualWidth;
            this.Top = (screenHeight / 2) + screenLeft - (this.ActualHeight / 2);
        }   // SetWindowLocation

        /// <summary>
        /// Applies the image to the main window's background only if the path is non-empty, does
        /// not start with two backslashes, and is either an existing file or the built-in pack
        /// resource; otherwise nothing changes. The path is turned into a Uri, so it must be
        /// absolute.
        /// </summary>
        private void SetBackground(string backgroundFilePath)
        {
            if (!String.IsNullOrEmpty(backgroundFilePath) &&
                !backgroundFilePath.StartsWith(@"\\") &&
                (File.Exists(backgroundFilePath) ||
                String.Compare(backgroundFilePath, "pack://application:,,,/ArchiveWpf;component/Resources/Sfondo.jpg", true) == 0))
            {
                ImageBrush brush = new ImageBrush();
                // The Image control only carries the BitmapImage on its way to the brush and is
                // never shown.
                Image image = new Image();
                image.Source = new BitmapImage(new Uri(backgroundFilePath));
                brush.ImageSource = image.Source;

                Window MainAppWindow = Application.Current.MainWindow;

                MainAppWindow.Background = brush;
            }
        }   // SetBackground

        /// <summary>
        /// Returns true when the checked radio button no longer matches the program loaded at open.
        /// For example, FOCUS loaded with rbAsk now checked gives true.
        /// </summary>
        private bool IsChangedDefaultProgram()
        {
            bool defaultProgramChanged = false;

            switch (_DefaultProgram)
            {
                case AppChoice.APPLICATIONS.NOTHING:
                    if (!(bool)rbAsk.IsChecked)
                    {
                        defaultProgramChanged = true;
                    }
                    break;

                case AppChoice.APPLICATIONS.MILLENNIUM:
                    if (!(bool)rbMillennium.IsChecked)
                    {
                        defaultProgramChanged = true;
                    }
                    break;

                case AppChoice.APPLICATIONS.FOCUS:
                    if (!(bool)rbFocus.IsChecked)
                    {
                        defaultProgramChanged = true;
                    }
                    break;
            }

            return defaultProgramChanged;
        }   // IsChangedDefaultProgram
    }    // AppSettingsWindow class end
}
