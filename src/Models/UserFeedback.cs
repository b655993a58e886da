/*
 * Stored feedback entry; Id is its key by Entity Framework convention, so one email can send many
 * entries.
 */
using System.ComponentModel.DataAnnotations;

namespace BloodDonationSystem.Models
{
    public class UserFeedback
    {
        public int Id { get; set; }

        [Required]
        public string Email { get; set; }

        [Required]
        public string Feedback { get; set; }
    }
}
