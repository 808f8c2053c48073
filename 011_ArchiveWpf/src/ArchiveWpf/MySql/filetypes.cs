/*
 * File-type row with a description, code, source and target extensions, a header extension and
 * optional options value. It links to the selrirafiles entries of that type. The constructor
 * starts that collection empty.
 */
namespace ArchiveWpf.MySql
{
    using System;
    using System.Collections.Generic;
    
    public partial class filetypes
    {
        public filetypes()
        {
            this.selrirafiles = new HashSet<selrirafiles>();
        }
    
        public int FileTypeID { get; set; }
        public string Description { get; set; }
        public string Code { get; set; }
        public string ExtensionFrom { get; set; }
        public string ExtensionTo { get; set; }
        public string ExtensionHeader { get; set; }
        public Nullable<int> Options { get; set; }
    
        public virtual ICollection<selrirafiles> selrirafiles { get; set; }
    }
}
