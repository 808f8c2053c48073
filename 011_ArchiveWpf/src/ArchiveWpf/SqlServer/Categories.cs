/*
 * A category row holding its name, the ID of its parent and the FilesInCategory rows linked to it.
 */
namespace ArchiveWpf.SqlServer
{
    using System.Collections.Generic;
    
    public class Categories
    {
        public Categories()
        {
            // The links start as an empty set, so they can be added at once.
            this.FilesInCategory = new HashSet<FilesInCategory>();
        }
    
        public long CategoryID { get; set; }
        public string CategoryName { get; set; }
        public long ParentID { get; set; }
    
        public virtual ICollection<FilesInCategory> FilesInCategory { get; set; }
    }
}
