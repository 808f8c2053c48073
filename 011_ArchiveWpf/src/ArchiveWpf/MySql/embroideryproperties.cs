/*
 * Properties row for one embroidery, tied to a single selrirafiles entry. Counts and feature flags
 * are nullable, so an unknown value is stored as null rather than as zero or false.
 */
namespace ArchiveWpf.MySql
{
    using System;
    
    public partial class embroideryproperties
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
    
        public virtual selrirafiles selrirafiles { get; set; }
    }
}
