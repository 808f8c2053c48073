/*
 * A customer row with name, company, VAT, address and contact fields, plus the Sales rows that
 * refer to it.
 */
namespace ArchiveWpf.SqlServer
{
    using System.Collections.Generic;
    
    public class Customers
    {
        public Customers()
        {
            // Sales starts as an empty set, so a new customer's sales can be added without a null
            // check.
            this.Sales = new HashSet<Sales>();
        }
    
        public long CustomerID { get; set; }
        public string Surname { get; set; }
        public string Name { get; set; }
        public string Company { get; set; }
        public string VAT { get; set; }
        public string StreetAddress { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string Province { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
    
        public virtual ICollection<Sales> Sales { get; set; }
    }
}
