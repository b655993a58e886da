using Xunit;

namespace BloodDonationSystem.Tests
{
    public class DonorTests
    {
        readonly Site site = new Site();

        [Fact]
        public void PagesAnswer()
        {
            foreach (var page in new[] { "", "My/AboutUs", "My/AboutBlood", "My/AmazingStories", "My/Date" })
            {
                Assert.Contains("<h1>", site.Get(page));
            }
        }

        [Fact]
        public void RegisterStoresTheDonorAndPhotoOnce()
        {
            string email = Guid.NewGuid() + "@x.org", fields = "Email=" + email + "&Password=pw&ContactNumber=0301&City=Lahore&BloodGroup=B-";
            Assert.Contains("<h1>" + email, site.Post("My/AddDonors", fields, "me.png"));
            Assert.Equal("me.png", site.Get("Content/Images/0301me.png"));
            Assert.Equal("false", site.Get("My/CheckUserName?UserName=" + email));
            Assert.Contains("Email Already taken", site.Post("My/AddDonors", fields));
            Assert.Contains("Password field is required", site.Post("My/AddDonors", fields.Replace("pw", "")));
        }

        [Fact]
        public void LoginShowsTheProfile()
        {
            string email = new Site().Register();
            Assert.Contains("Wrong email", site.Post("My/DoLogin", "Email=" + email + "&Password=bad"));
            Assert.Contains("<h1>Log in", site.Get("My/Profile"));
            Assert.Contains("<h1>" + email, site.Post("My/DoLogin", "Email=" + email + "&Password=pw"));
            Assert.Contains("Admin/Login", site.Get("My/Logout"));
            Assert.Contains("<h1>Log in", site.Get("My/Profile"));
        }

        [Fact]
        public void ChangedProfileIsStored()
        {
            string email = site.Register(), fields = "Email=" + email + "&Password=pw2&ContactNumber=0302&City=Karachi&BloodGroup=O+";
            Assert.Contains("value=\"0300\"", site.Get("My/ChangeInfo"));
            Assert.Contains("ContactNumber field is required", site.Post("My/ChangeProfile", fields.Replace("0302", "")));
            Assert.Contains("0302me.png", site.Post("My/ChangeProfile", fields, "me.png"));
            Assert.Contains("0302, Karachi, O+", new Site().Post("My/DoLogin", "Email=" + email + "&Password=pw2"));
        }

        [Fact]
        public void FindDonorsByCityAndGroup()
        {
            string city = Guid.NewGuid().ToString(), email = site.Register(city), find = "My/FetchDonorInfo?City=" + city + "&option2=A-";
            Assert.Contains(email, site.Get(find + "&option1=A%2B"));
            Assert.DoesNotContain(email, site.Get(find));
        }

        [Fact]
        public void FeedbackIsThankedWhenFilled()
        {
            Assert.Contains("Thank you", site.Post("My/AddFeedback", "Email=a&Feedback=Good"));
            Assert.Contains("Feedback field is required", site.Post("My/AddFeedback", "Email=a&Feedback="));
        }

        [Fact]
        public void DeleteByLinkRemovesTheDonor()
        {
            string email = site.Register();
            Assert.DoesNotContain(email, site.Get("My/Delete/" + email));
            Assert.Equal("true", site.Get("My/CheckUserName?UserName=" + email));
        }
    }
}
