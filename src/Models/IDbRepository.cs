/*
 * Contract for every data operation the site uses on donors, feedback and cities. DbRepository
 * implements it over Entity Framework, so callers can take it as an interface.
 */
using System.Collections.Generic;

namespace BloodDonationSystem.Models
{
    public interface IDbRepository
    {
        List<City> GetCities();
        void AddCity(string cityName);
        bool ValidateDonor(string email);
        void SaveDonors(Donor d);
        void UpdateDonorInfo(Donor d);
        Donor DonorLogin(string email, string password);
        List<Donor> MatchDonors(string city, params string[] options);
        List<Donor> FetchDonors();
        void DelDonor(string email);
        void SaveFeedback(UserFeedback fb);
        List<UserFeedback> FetchFeedbacks();
        void DelFeedback(string email);
    }
}
