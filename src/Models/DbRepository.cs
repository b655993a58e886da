/*
 * Wraps one Entity Framework context and turns each donor, feedback and city operation into a
 * query, or into one add, update or remove followed by SaveChanges. Every method shares the
 * context held in db, so entities it loads stay tracked across calls on the same repository.
 */
using System.Collections.Generic;
using System.Linq;

namespace BloodDonationSystem.Models
{
    public class DbRepository : IDbRepository
    {
        /// <summary>
        /// Created with the repository; Find and Entry in UpdateDonorInfo work only on entities
        /// that this same context tracks.
        /// </summary>
        Database1Entities7 db = new Database1Entities7();

        public List<City> GetCities()
        {
            return db.Cities.ToList();
        }

        public void AddCity(string cityName)
        {
            // There is no check for duplicates, so adding the same name twice stores two rows.
            db.Cities.Add(new City { CityName = cityName });
            db.SaveChanges();
        }

        public bool ValidateDonor(string email)
        {
            // True means no stored donor has this address, so it is free to register.
            return !db.Donors.Any(x => x.Email == email);
        }

        public void SaveDonors(Donor d)
        {
            db.Donors.Add(d);
            db.SaveChanges();
        }

        public void UpdateDonorInfo(Donor d)
        {
            // Find looks the donor up by its Email key; when no donor has that address, old is
            // null and reading JoinDate throws.
            Donor old = db.Donors.Find(d.Email);
            // Keeps the stored join date, because SetValues copies every mapped property of d,
            // JoinDate included, onto the tracked row.
            d.JoinDate = old.JoinDate;
            db.Entry(old).CurrentValues.SetValues(d);
            db.SaveChanges();
        }

        // Throws for a wrong pair.
        public Donor DonorLogin(string email, string password)
        {
            // First throws InvalidOperationException when no row matches both values.
            return db.Donors.First(x => x.Email == email && x.Password == password);
        }

        public List<Donor> MatchDonors(string city, params string[] options)
        {
            // The database filters on city and memory filters on blood group. For example, city
            // Lahore with options A+ and A- returns the Lahore donors of either group, and no
            // options returns an empty list.
            return db.Donors.Where(x => x.City == city).ToList().FindAll(x => options.Contains(x.BloodGroup));
        }

        public List<Donor> FetchDonors()
        {
            return db.Donors.ToList();
        }

        public void DelDonor(string email)
        {
            // First throws when no donor has the address.
            db.Donors.Remove(db.Donors.First(x => x.Email == email));
            db.SaveChanges();
        }

        public void SaveFeedback(UserFeedback fb)
        {
            db.UserFeedbacks.Add(fb);
            db.SaveChanges();
        }

        public List<UserFeedback> FetchFeedbacks()
        {
            return db.UserFeedbacks.ToList();
        }

        public void DelFeedback(string email)
        {
            // Feedback emails are not unique, so only the first matching entry is removed.
            db.UserFeedbacks.Remove(db.UserFeedbacks.First(x => x.Email == email));
            db.SaveChanges();
        }
    }
}
