/*
 * Customer row holding name, company, tax number, postal address and contact fields, all as plain
 * strings. It links to the sales recorded for that customer. The constructor starts that
 * collection as an empty HashSet, so sales can be added to a new customer straight away.
 */
namespace ArchiveWpf.MySql
{
    using System.Collections.Generic;
    
    public partial class customers
    {
        public customers()
        {
            this.sales = new HashSet<sales>();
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
    
        public virtual ICollection<sales> sales { get; set; }
    }
}
