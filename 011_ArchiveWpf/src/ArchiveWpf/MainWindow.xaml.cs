/*
 * Sizes the main window from saved settings (full screen on first run), sets its background image,
 * and at construction chooses between database archive mode and folder mode. Database mode applies
 * when the saved source type is database or openFrom is 1 or 2; the credentials file must load and
 * the current server and database must validate, otherwise LoginWindow is shown modally. If login
 * fails, the user can go on in folder mode, which is also saved; declining sets IsShowing to false
 * and nothing is navigated. On success the frame shows an ArchivePage, the splash closes, and
 * Closing disposes that page.
 */
using ArchiveWpf;
using ArchiveWpf.Properties;
using ArchiveWpf.Utility;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;

namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Fallback used when the saved background path is not an existing file.
        /// </summary>
        public const string DEFAULT_BACKGROUND = "pack://application:,,,/ArchiveWpf;component/Resources/Sfondo.jpg";

        /// <summary>
        /// False after construction means the user declined both login and folder mode; no page is
        /// shown and no Closing handler is attached.
        /// </summary>
        public bool IsShowing { get { return _IsShowing; } set { _IsShowing = value; } }
        private bool _IsShowing = true;
        private BellarioMultiLanguages.LanguageManager _LanguageManager;

        /// <summary>
        /// openFrom values 1 and 2 force database mode whatever the saved source type, and are
        /// passed on to ArchivePage.
        /// </summary>
        public MainWindow(Int16 openFrom = 0)
        {
            InitializeComponent();

            _LanguageManager = new BellarioMultiLanguages.LanguageManager(this.Resources);


            _IsShowing = true;
            bool isOk = true;

            // The first run opens maximized at screen size; later runs restore the size saved by
            // Window_SizeChanged.
            if (WindowProperties.GetIsFirstTimeFromPropertiesSettings())
            {
                this.Width = SystemParameters.PrimaryScreenWidth;
                this.Height = SystemParameters.PrimaryScreenHeight;
                this.WindowState = WindowState.Maximized;

                WindowProperties.SetIsFirstTimeFromPropertiesSettings(false);
            }
            else
            {          
                this.Width = WindowProperties.GetWindowWidthFromPropertiesSettings();
                this.Height = WindowProperties.GetWindowHeightFromPropertiesSettings();
            }

            //Set the correct background image
            String filePath = WindowProperties.GetBackgroundPathFromPropertiesSettings();
            // File.Exists is also false for a null or empty path, so a missing setting falls back
            // as well.
            if (!File.Exists(filePath))
                filePath = DEFAULT_BACKGROUND;

            ImageBrush imageBrush = new ImageBrush();
            Image img = new Image();
            img.Source = new BitmapImage(new Uri(filePath));
            imageBrush.ImageSource = img.Source;
            this.Background = imageBrush;


            Archive_SelriRa.ServerCredentialsList SvrCredentialsList = new Archive_SelriRa.ServerCredentialsList();

            UtilityCode.SOURCE_TYPE sourceType = ThumbsProperties.GetSourceTypeFromPropertiesSettings();
            bool isArchive = (sourceType == UtilityCode.SOURCE_TYPE.DATABASE || openFrom == 1 || openFrom == 2);
            if (isArchive)
            {
                // If the data file fails to load, the window goes to folder mode without asking.
                isArchive = SvrCredentialsList.LoadServersFromDataFile();
                if (isArchive)
                {
                    isOk = SvrCredentialsList.IsAvailableCurrentServer();
                    if (isOk)
                        isOk = SvrCredentialsList.IsCorrectCurrentDatabaseData();

                    if (!isOk)
                    {
                        LoginWindow loginWindow = new LoginWindow(SvrCredentialsList);
                        bool? result = loginWindow.ShowDialog();
                        isOk = result != null && (bool)result;

                        // The login window's list replaces the local one only when the dialog
                        // returned true.
                        if (isOk)
                            SvrCredentialsList = new Archive_SelriRa.ServerCredentialsList(loginWindow.SvrCredentialsList);

                        if (!isOk)
                        {
                            MessageBoxResult messageBoxResult = MessageBox.Show(_LanguageManager.GetStringResource("MainWindow_ArchiveExplorerQuest"), _LanguageManager.GetStringResource("MainWindow_Info"), MessageBoxButton.YesNo, MessageBoxImage.Asterisk, MessageBoxResult.Yes);
                            // Yes means continue without the archive; No leaves isOk false.
                            isOk = messageBoxResult == MessageBoxResult.Yes;

                            if (isOk)
                                isArchive = false;
                        }
                    }
                }

                // For example, with a saved type of DATABASE, a cancelled login and Yes chosen,
                // isArchive is false and isOk true, so FOLDERS is saved and the next start skips
                // the database check unless openFrom is 1 or 2.
                if (isOk && !isArchive)
                    ThumbsProperties.SetSourceTypeToPropertiesSettings(UtilityCode.SOURCE_TYPE.FOLDERS);
            }

            if (isOk)
            {
                this.Closing += new CancelEventHandler(Window_Closing);

                if (isArchive)
                {
                    this.MainFrame.NavigationService.Navigate(new ArchivePage(SvrCredentialsList, openFrom));
                }
                else
                {
                    this.MainFrame.NavigationService.Navigate(new ArchivePage(ArchivePage.OPEN_DIALOG_MODE.ARCHIVE, "", "", BrowserOperation.Null, null));
                }
                ((App)Application.Current).CloseSplash();
            }
            else
            {
                _IsShowing = false;
            }
        }

        private void Configuration_Click(object sender, RoutedEventArgs e)
        {
            // Shared by the radio buttons; only rbArchive navigates, the other names do nothing.
            RadioButton rb = (RadioButton)sender;
            switch (rb.Name)
            {
                case "rbArchive":
                    this.MainFrame.NavigationService.Navigate(new ArchivePage(ArchivePage.OPEN_DIALOG_MODE.ARCHIVE, "", "", BrowserOperation.Null, null));
                    break;
                case "rbLastActivities":
                    break;
                case "rbConfig":
                    break;
            }
        }
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Matches the page by type name and lets the ArchivePage release its resources when
            // the window closes.
            if (MainFrame.NavigationService.Content.GetType().Name == "ArchivePage")
                ((ArchivePage)MainFrame.NavigationService.Content).DisposeAll();
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Saved on every resize, so the next start restores the last size.
            WindowProperties.SetWindowWidthFromPropertiesSettings(this.ActualWidth);
            WindowProperties.SetWindowHeightFromPropertiesSettings(this.ActualHeight);
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Starts a process for the link's absolute URI; marking the event handled keeps the
            // frame from navigating to it.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F3)
            {
                // F3 is passed to the search popup handling only while an ArchivePage is shown;
                // the null check avoids calling GetType on an empty frame.
                if (this.MainFrame.NavigationService.Content != null && this.MainFrame.NavigationService.Content.GetType().Name == "ArchivePage")
                    ((ArchivePage)this.MainFrame.NavigationService.Content).ManageSearchPopup();
            }
        }


    }
}
