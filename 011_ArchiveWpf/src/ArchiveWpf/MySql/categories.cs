/*
 * Category row holding a name and a parent identifier. The constructor starts its filesincategory
 * links as an empty HashSet, so a new instance never has a null collection.
 */
namespace ArchiveWpf.MySql
{
    using System.Collections.Generic;
    
    public partial class categories
    {
        public categories()
        {
            this.filesincategory = new HashSet<filesincategory>();
        }
    
        public long CategoryID { get; set; }
        public string CategoryName { get; set; }
        public long ParentID { get; set; }
    
        public virtual ICollection<filesincategory> filesincategory { get; set; }
    }
}
