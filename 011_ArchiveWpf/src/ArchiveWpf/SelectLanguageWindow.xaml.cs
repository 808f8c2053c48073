/*
 * Dialog that lets the user pick one of six fixed interface languages. It preselects the language
 * manager's current language and exposes the choice through SelectedLanguage, setting DialogResult
 * to true when the select button is pressed.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for SelectLanguageWindow.xaml
    /// </summary>
    public partial class SelectLanguageWindow : Window
    {
        /// <summary>
        /// Holds "English" only until the constructor replaces it with the language manager's
        /// current language.
        /// </summary>
        private string _SelectedLanguage = "English";
        private BellarioMultiLanguages.LanguageManager _LanguageManager;

        public string SelectedLanguage
        {
            get { return _SelectedLanguage; }
            set { _SelectedLanguage = value; }
        }

        public SelectLanguageWindow()
        {
            // Init all components
            InitializeComponent();

            this._LanguageManager = new BellarioMultiLanguages.LanguageManager(this.Resources);
            // Must be set before LoadLanguageComboBox, which uses it to choose the preselected
            // entry.
            this._SelectedLanguage = _LanguageManager.CurrentLanguage;

            this.LoadLanguageComboBox();
        }

        /// <summary>
        /// An index of -1, as when the list is cleared, is ignored so the last chosen language is
        /// kept.
        /// </summary>
        private void cboLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int intIndex = cboLanguage.SelectedIndex;
            if (intIndex >= 0)
            {
                this._SelectedLanguage = cboLanguage.Items[intIndex].ToString();                
            }
        }

        private void btnLanguageSelect_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Fills the fixed list and selects the first entry matching _SelectedLanguage, ignoring
        /// case. A current language not in the list falls back to index 0, the first entry.
        /// </summary>
        private void LoadLanguageComboBox()
        {
            this.cboLanguage.Items.Clear();
            this.cboLanguage.Items.Add("English");
            this.cboLanguage.Items.Add("Italian");
            this.cboLanguage.Items.Add("French");
            this.cboLanguage.Items.Add("Spanish");
            this.cboLanguage.Items.Add("Portuguese");
            this.cboLanguage.Items.Add("German");

            int intIndex = 0;
            for (int i = 0; i < this.cboLanguage.Items.Count; i++)
            {
                if (String.Compare(this.cboLanguage.Items[i].ToString(), _SelectedLanguage, true) == 0)
                {
                    intIndex = i;
                    break;
                }
            }
            this.cboLanguage.SelectedIndex = intIndex;
        }        
    }// End class
}// End namespace
