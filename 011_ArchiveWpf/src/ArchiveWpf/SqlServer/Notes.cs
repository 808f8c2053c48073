/*
 * A dated, user-attributed note on a file, tied to its file and note type by ID.
 */
namespace ArchiveWpf.SqlServer
{
    using System;
    
    public class Notes
    {
        public long NoteID { get; set; }
        public System.DateTime CreationDate { get; set; }
        public string UserName { get; set; }
        public string Description { get; set; }
        public long FileID { get; set; }
        public int NoteTypeID { get; set; }
    
        /// <summary>
        /// The NoteTypeID and FileID values above hold the keys behind these two navigation
        /// properties.
        /// </summary>
        public virtual NoteTypes NoteTypes { get; set; }
        public virtual SelriRaFiles SelriRaFiles { get; set; }
    }
}
