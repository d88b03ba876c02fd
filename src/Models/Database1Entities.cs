/*
 * Entity Framework context over the Users and Shares tables, using the Database1Entities
 * connection string. OnModelCreating throws, so the mapping must come from an existing model, not
 * these classes.
 */
namespace TermProject_Ead.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class Database1Entities : DbContext
    {
        public Database1Entities()
            : base("name=Database1Entities")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        public DbSet<Share> Shares { get; set; }
        public DbSet<User> Users { get; set; }
    }
}
