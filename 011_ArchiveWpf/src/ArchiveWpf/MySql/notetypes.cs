/*
 * Note-type lookup row. The constructor gives it an empty notes collection, so new types start
 * with none.
 */
namespace ArchiveWpf.MySql
{
    using System.Collections.Generic;
    
    public partial class notetypes
    {
        public notetypes()
        {
            this.notes = new HashSet<notes>();
        }
    
        public int NoteTypeID { get; set; }
        public string NoteName { get; set; }
    
        public virtual ICollection<notes> notes { get; set; }
    }
}
