/*
 * Entity Framework context for the archive's MySQL database, with one DbSet per table. Each
 * constructor passes either the named entry or a caller-supplied connection string to DbContext.
 * OnModelCreating throws UnintentionalCodeFirstException, so the model comes from the
 * database-first mapping rather than from code-first conventions.
 */
namespace ArchiveWpf.MySql
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class dboMySqlEntities : DbContext
    {
        public dboMySqlEntities()
            : base("name=dboMySqlEntities")
        {
        }
        /// <summary>
        /// Takes a full connection string or "name=..." form, letting callers point at a different
        /// server or database.
        /// </summary>
        public dboMySqlEntities(string strConn)
            : base(strConn)
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        public DbSet<categories> categories { get; set; }
        public DbSet<configuration> configuration { get; set; }
        public DbSet<customers> customers { get; set; }
        public DbSet<embroideryproperties> embroideryproperties { get; set; }
        public DbSet<filesincategory> filesincategory { get; set; }
        public DbSet<filetypes> filetypes { get; set; }
        public DbSet<notes> notes { get; set; }
        public DbSet<notetypes> notetypes { get; set; }
        public DbSet<selrirafiles> selrirafiles { get; set; }
        public DbSet<sales> sales { get; set; }
    }
}
