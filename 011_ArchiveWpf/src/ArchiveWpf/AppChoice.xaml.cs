/*
 * Modal chooser between the Millennium and Focus applications. Each button stores its choice and
 * closes the window, while the check box only updates the NotAsk flag. The caller reads AppChoised
 * and NotAsk after the window has closed.
 */
using BellarioMultiLanguages;
using System.Windows;

namespace ArchiveWpf
{
    public partial class AppChoice : Window
    {
        public enum APPLICATIONS { NOTHING, MILLENNIUM, FOCUS };
        /// <summary>
        /// Stays NOTHING, the first enum value, if the window is closed without pressing either
        /// button.
        /// </summary>
        private APPLICATIONS _Choice;
        private bool _NotAsk;
        private LanguageManager _LanguageManager;

        public AppChoice()
        {
            InitializeComponent();
            _LanguageManager = new LanguageManager(this.Resources);
        }	// AppChoice

        public APPLICATIONS AppChoised { get { return _Choice; } }
        public bool NotAsk { get { return _NotAsk; } }

        private void Millennium_Click(object sender, RoutedEventArgs e)
        {
            _Choice = APPLICATIONS.MILLENNIUM;
            this.Close();
        }	// Millennium_Click

        private void Focus_Click(object sender, RoutedEventArgs e)
        {
            _Choice = APPLICATIONS.FOCUS;
            this.Close();
        }	// Focus_Click

        private void Not_Ask_Click(object sender, RoutedEventArgs e)
        {
            _NotAsk = Not_Ask.IsChecked == true;
        }	// Not_Ask_Click
    }
}
