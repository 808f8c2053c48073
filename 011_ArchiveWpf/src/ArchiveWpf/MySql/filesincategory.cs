/*
 * Join row linking one file to one category by their IDs, with navigation properties to both.
 */
namespace ArchiveWpf.MySql
{
    public partial class filesincategory
    {
        public long FileCategoryID { get; set; }
        public long FileID { get; set; }
        public long CategoryID { get; set; }
    
        public virtual categories categories { get; set; }
        public virtual selrirafiles selrirafiles { get; set; }
    }
}
