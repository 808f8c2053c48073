/*
 * A configuration row: an ID, a description, and its value kept as a string.
 */
namespace ArchiveWpf.SqlServer
{
    public class Configuration
    {
        public int ConfigID { get; set; }
        public string Description { get; set; }
        public string ConfigValue { get; set; }
    }
}
