/*
 * End-to-end xUnit tests that walk the site through Site and check the HTML or text that each page
 * returns. xUnit builds a new SiteTests, and with it a Site with empty cookies, for every test; a
 * further new Site() gives a separate, logged-out session. GUIDs used as emails and cities keep
 * each run's rows apart from data already stored.
 */
using Xunit;

namespace BloodDonationSystem.Tests
{
    public class SiteTests
    {
        readonly Site site = new Site();

        [Fact]
        public void PagesAnswer()
        {
            // The empty path is the root, which the default route sends to My/Index.
            foreach (var page in new[] { "", "My/Date" })
            {
                Assert.Contains("<h1>", site.Get(page));
            }
        }

        [Fact]
        public void RegisterStoresTheDonorAndPhotoOnce()
        {
            string email = Guid.NewGuid() + "@x.org", fields = "Email=" + email + "&Password=pw&ContactNumber=0301&City=Lahore&BloodGroup=B-";
            // The stored image is named after the contact number plus the file name: 0301 plus the
            // email plus .png. Fetching it returns its content, which Site set to that name.
            Assert.Contains("<h1>" + email, site.Post("My/AddDonors", fields, email + ".png"));
            Assert.Equal(email + ".png", site.Get("Content/Images/0301" + email + ".png"));
            // A stored email must now be reported as taken.
            Assert.Equal("false", site.Get("My/CheckUserName?UserName=" + email));
            Assert.Contains("Email Already taken", site.Post("My/AddDonors", fields));
            // A GUID holds only hex digits and hyphens, so Replace blanks just the password value.
            Assert.Contains("Password field is required", site.Post("My/AddDonors", fields.Replace("pw", "")));
        }

        [Fact]
        public void LoginShowsTheProfile()
        {
            // Registering through another Site leaves site logged out, so the wrong password is
            // tried first.
            string email = new Site().Register();
            Assert.Contains("Wrong email", site.Post("My/DoLogin", "Email=" + email + "&Password=bad"));
            Assert.Contains("<h1>" + email, site.Post("My/DoLogin", "Email=" + email + "&Password=pw"));
            Assert.Contains("Admin/Login", site.Get("My/Logout"));
            // After logout the profile page falls back to the login page, which shows the session
            // was cleared.
            Assert.Contains("<h1>Log in", site.Get("My/Profile"));
        }

        [Fact]
        public void ChangedProfileIsStored()
        {
            // Register logs site in as the new donor, whose contact number is 0300.
            string email = site.Register(), fields = "Email=" + email + "&Password=pw2&ContactNumber=0302&City=Karachi&BloodGroup=O+";
            Assert.Contains("value=\"0300\"", site.Get("My/ChangeInfo"));
            Assert.Contains("ContactNumber field is required", site.Post("My/ChangeProfile", fields.Replace("0302", "")));
            Assert.Contains("0302me.png", site.Post("My/ChangeProfile", fields, "me.png"));
            // An upload named me.txt is expected to leave the earlier picture name in place.
            Assert.Contains("0302me.png", site.Post("My/ChangeProfile", fields, "me.txt"));
            Assert.Contains("Images/me.png", site.Post("My/ChangeProfile", fields, "a/me.png"));
            // A session with no login cannot change a profile.
            Assert.Contains("<h1>Log in", new Site().Post("My/ChangeProfile", fields));
            // Posting another donor's email, registered in a separate session, is expected to give
            // the login page rather than change that donor.
            Assert.Contains("<h1>Log in", site.Post("My/ChangeProfile", fields.Replace(email, new Site().Register())));
            // A fresh login with pw2 proves the new password, number, city and group were stored.
            Assert.Contains("0302, Karachi, O+", new Site().Post("My/DoLogin", "Email=" + email + "&Password=pw2"));
        }

        [Fact]
        public void FindDonorsByCityAndGroup()
        {
            // A GUID city holds only this donor, who is A+, and the search always asks for A-.
            string city = Guid.NewGuid().ToString(), email = site.Register(city), find = "My/FetchDonorInfo?City=" + city + "&option2=A-";
            // %2B is the encoded +, so option1 asks for A+ and the donor matches.
            Assert.Contains(email, site.Get(find + "&option1=A%2B"));
            Assert.DoesNotContain(email, site.Get(find));
        }

        [Fact]
        public void FeedbackIsThankedWhenFilled()
        {
            Assert.Contains("Thank you", site.Post("My/AddFeedback", "Email=a&Feedback=Good"));
            // Email a is accepted, while an empty Feedback fails its Required check.
            Assert.Contains("Feedback field is required", site.Post("My/AddFeedback", "Email=a&Feedback="));
        }

        /// <summary>
        /// Without an argument it sends the password that the tests expect to succeed; a wrong one
        /// returns the login page.
        /// </summary>
        string LogIn(string password = "ADMIN_PASSWORD_PLACEHOLDER")
        {
            return site.Post("Admin/DoLogin", "Email=admin@bloodbank.example&Password=" + password);
        }

        [Fact]
        public void AdminPagesNeedTheRightPair()
        {
            // Every admin page and every delete route, My/Delete included, must answer with the
            // login page before an admin logs in.
            foreach (var page in new[] { "Admin/Index", "Admin/ViewDonors", "Admin/ViewFeedBack", "Admin/DeleteDonor?Email=a", "Admin/DeleteFeedback?Email=a", "Admin/DeleteDon/a", "Admin/DeleteFed/a", "My/Delete/a" })
            {
                Assert.Contains("<h1>Log in", site.Get(page));
            }
            Assert.Contains("<h1>Log in", LogIn("bad"));
            Assert.Contains("Admin/AddCity", LogIn());
            Assert.Contains("Admin/Login", site.Get("Admin/Logout"));
            Assert.Contains("<h1>Log in", site.Get("Admin/Index"));
        }

        [Fact]
        public void AdminDeletesDonors()
        {
            // Register logs site in as a donor, and LogIn then adds the admin login on the same
            // cookies. Three donors let each of the three delete routes remove a different one.
            string first = site.Register(), second = site.Register(), third = site.Register();
            LogIn();
            Assert.Contains("DeleteDon/" + first, site.Get("Admin/ViewDonors"));
            // Each delete route returns the donor list without the removed donor.
            Assert.DoesNotContain(first, site.Get("Admin/DeleteDon/" + first));
            Assert.DoesNotContain(second, site.Get("Admin/DeleteDonor?Email=" + second));
            Assert.DoesNotContain(third, site.Get("My/Delete/" + third));
        }

        [Fact]
        public void AdminDeletesFeedback()
        {
            // Unique feedback emails make sure that removing the first match removes exactly this
            // entry.
            string first = Guid.NewGuid().ToString(), second = Guid.NewGuid().ToString();
            site.Post("My/AddFeedback", "Feedback=Good&Email=" + first);
            site.Post("My/AddFeedback", "Feedback=Good&Email=" + second);
            LogIn();
            Assert.Contains("DeleteFed/" + first, site.Get("Admin/ViewFeedBack"));
            Assert.DoesNotContain(first, site.Get("Admin/DeleteFed/" + first));
            Assert.DoesNotContain(second, site.Get("Admin/DeleteFeedback?Email=" + second));
        }

        [Fact]
        public void AddedCityStandsInTheLists()
        {
            string city = Guid.NewGuid().ToString();
            LogIn();
            // The reply body must be exactly City Added.
            Assert.Equal("City Added", site.Post("Admin/CityAdd", "city=" + city));
            // The new city must appear in the registration form, the blood search form and the
            // GetCities output.
            Assert.Contains(city, site.Get("My/Register"));
            Assert.Contains(city, site.Get("My/NeedBlood"));
            Assert.Contains(city, site.Get("My/GetCities"));
        }
    }
}
