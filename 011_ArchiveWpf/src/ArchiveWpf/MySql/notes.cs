/*
 * Note row attached to one file and one note type, recording its creation time, author name and
 * text.
 */
namespace ArchiveWpf.MySql
{
    using System;
    
    public partial class notes
    {
        public long NoteID { get; set; }
        public System.DateTime CreationDate { get; set; }
        public string UserName { get; set; }
        public string Description { get; set; }
        public long FileID { get; set; }
        public int NoteTypeID { get; set; }
    
        public virtual notetypes notetypes { get; set; }
        public virtual selrirafiles selrirafiles { get; set; }
    }
}
