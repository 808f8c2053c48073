/*
 * A window that only displays the message passed to its constructor, putting it into the txtMsg
 * control once the XAML components exist.
 */
using System.Windows;
using System.Windows.Controls;
using System.Transactions;
using System.Data.SqlClient;
using System.Data.OleDb;


namespace ArchiveWpf
{
    /// <summary>
    /// Interaction logic for WaitingWindow.xaml
    /// </summary>
    public partial class WaitingWindow : Window
    {
        public WaitingWindow(string stringToShow)
        {
            InitializeComponent();
            txtMsg.Text = stringToShow;
        }
    }
 
}
