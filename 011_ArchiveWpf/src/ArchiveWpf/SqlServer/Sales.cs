/*
 * A sale or quotation of a file to a customer, with a date and an optional cost.
 */
namespace ArchiveWpf.SqlServer
{
    using System;
    
    public class Sales
    {
        public long SaleID { get; set; }
        public long FileID { get; set; }
        public long CustomerID { get; set; }
        public System.DateTime SaleDate { get; set; }
        public string Description { get; set; }
        public Nullable<float> Cost { get; set; }
        /// <summary>
        /// When true, the row is a quotation rather than a completed sale.
        /// </summary>
        public bool IsQuotation { get; set; }
    
        public virtual Customers Customers { get; set; }
        public virtual SelriRaFiles SelriRaFiles { get; set; }
    }
}
