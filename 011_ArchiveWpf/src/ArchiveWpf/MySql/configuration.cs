/*
 * Row of the configuration table: an integer key with a description and a string value.
 */
namespace ArchiveWpf.MySql
{
    public partial class configuration
    {
        public int ConfigID { get; set; }
        public string Description { get; set; }
        public string ConfigValue { get; set; }
    }
}
