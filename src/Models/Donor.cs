/*
 * Entity for a registered donor, keyed by email, so one address holds one donor. The required
 * fields are validated, and the list of cities travels with the donor for forms without being
 * stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BloodDonationSystem.Models
{
    public class Donor
    {
        [Key, Required]
        public string Email { get; set; }

        [Required]
        public string Password { get; set; }

        [Required]
        public string ContactNumber { get; set; }

        [Required]
        public string City { get; set; }

        [Required]
        public string BloodGroup { get; set; }

        public string ImageName { get; set; }

        /// <summary>
        /// This field is not required; a DateTime that is never set holds DateTime.MinValue.
        /// </summary>
        public DateTime JoinDate { get; set; }

        [NotMapped]
        public List<City> Cities { get; set; }
    }
}
