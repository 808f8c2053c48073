/*
 * Row linking one file to one category through two ID keys.
 */
namespace ArchiveWpf.SqlServer
{
    public class FilesInCategory
    {
        public long FileCategoryID { get; set; }
        public long FileID { get; set; }
        public long CategoryID { get; set; }
    
        public virtual Categories Categories { get; set; }
        public virtual SelriRaFiles SelriRaFiles { get; set; }
    }
}
