/*
 * Entity Framework context that exposes the donor, feedback and city tables for queries and saves.
 */
using System.Data.Entity;

namespace BloodDonationSystem.Models
{
    public class Database1Entities7 : DbContext
    {
        static Database1Entities7()
        {
            // A null initializer stops Entity Framework from creating or checking the schema.
            Database.SetInitializer<Database1Entities7>(null);
        }

        public DbSet<Donor> Donors { get; set; }
        public DbSet<UserFeedback> UserFeedbacks { get; set; }
        public DbSet<City> Cities { get; set; }
    }
}
