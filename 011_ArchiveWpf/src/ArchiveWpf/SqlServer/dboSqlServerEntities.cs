/*
 * An Entity Framework DbContext exposing one DbSet per table of the SQL Server archive database,
 * through which rows are queried and saved.
 */
namespace ArchiveWpf.SqlServer
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public class dboSqlServerEntities : DbContext
    {
        /// <summary>
        /// The "name=" form reads the connection string of that name from the application config.
        /// </summary>
        public dboSqlServerEntities()
            : base("name=dboSqlServerEntities")
        {
        }
    
        /// <summary>
        /// Takes a full connection string or a "name=" key.
        /// </summary>
        public dboSqlServerEntities(string strConn)
            : base(strConn)
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing here means the model must come from the mapping named in the connection
            // string; starting the context in Code First mode throws.
            throw new UnintentionalCodeFirstException();
        }
    
        public DbSet<Categories> Categories { get; set; }
        public DbSet<Configuration> Configuration { get; set; }
        public DbSet<Customers> Customers { get; set; }
        public DbSet<EmbroideryProperties> EmbroideryProperties { get; set; }
        public DbSet<FilesInCategory> FilesInCategory { get; set; }
        public DbSet<FileTypes> FileTypes { get; set; }
        public DbSet<Notes> Notes { get; set; }
        public DbSet<NoteTypes> NoteTypes { get; set; }
        public DbSet<SelriRaFiles> SelriRaFiles { get; set; }
        public DbSet<Sales> Sales { get; set; }
        public DbSet<sysdiagrams> sysdiagrams { get; set; }
    }
}
