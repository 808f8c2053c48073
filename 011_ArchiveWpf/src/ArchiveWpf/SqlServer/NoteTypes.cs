/*
 * Names a kind of note and gathers the Notes rows of that kind.
 */
namespace ArchiveWpf.SqlServer
{
    using System.Collections.Generic;
    
    public class NoteTypes
    {
        public NoteTypes()
        {
            // An empty set from the start keeps Notes non-null on new instances.
            this.Notes = new HashSet<Notes>();
        }
    
        public int NoteTypeID { get; set; }
        public string NoteName { get; set; }
    
        public virtual ICollection<Notes> Notes { get; set; }
    }
}
