/*
 * City record with numeric id and name, served as donor-form options.
 */
namespace BloodDonationSystem.Models
{
    public class City
    {

        public int Id { get; set;}

        public string CityName { get; set; }
    
    }
}
