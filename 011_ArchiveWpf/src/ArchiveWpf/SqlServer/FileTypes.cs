/*
 * Describes a file type by code, description, extensions and optional options, and lists the files
 * of that type.
 */
namespace ArchiveWpf.SqlServer
{
    using System;
    using System.Collections.Generic;
    
    public class FileTypes
    {
        public FileTypes()
        {
            // A new instance starts with an empty set, so files can be added at once without a
            // null check.
            this.SelriRaFiles = new HashSet<SelriRaFiles>();
        }
    
        public int FileTypeID { get; set; }
        public string Description { get; set; }
        public string Code { get; set; }
        public string ExtensionFrom { get; set; }
        public string ExtensionTo { get; set; }
        public string ExtensionHeader { get; set; }
        public Nullable<int> Options { get; set; }
    
        public virtual ICollection<SelriRaFiles> SelriRaFiles { get; set; }
    }
}
