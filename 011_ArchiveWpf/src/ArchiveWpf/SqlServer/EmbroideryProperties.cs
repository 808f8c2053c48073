/*
 * Holds optional stitch and color counts, yes/no traits and notes for one file, keyed by
 * EmbroideryID. A null in any nullable field means the value is unknown.
 */
namespace ArchiveWpf.SqlServer
{
    using System;
    
    public class EmbroideryProperties
    {
        public long EmbroideryID { get; set; }
        public Nullable<int> StitchCount { get; set; }
        public Nullable<int> ColorCount { get; set; }
        public Nullable<bool> HasAppliques { get; set; }
        public Nullable<bool> HasChenille { get; set; }
        public Nullable<bool> HasBorers { get; set; }
        public Nullable<bool> HasKordel { get; set; }
        public Nullable<bool> HasPaillettes { get; set; }
        public string Notes { get; set; }
    
        /// <summary>
        /// Virtual lets Entity Framework swap in a proxy that can load the related file row lazily.
        /// </summary>
        public virtual SelriRaFiles SelriRaFiles { get; set; }
    }
}
