/*
 * Sale or quotation row linking one file to one customer, with date, description, an optional cost
 * and a flag marking quotations.
 */
namespace ArchiveWpf.MySql
{
    using System;
    
    public partial class sales
    {
        public long SaleID { get; set; }
        public long FileID { get; set; }
        public long CustomerID { get; set; }
        public System.DateTime SaleDate { get; set; }
        public string Description { get; set; }
        public Nullable<float> Cost { get; set; }
        public bool IsQuotation { get; set; }
    
        public virtual customers customers { get; set; }
        public virtual selrirafiles selrirafiles { get; set; }
    }
}
