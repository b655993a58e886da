using Xunit;

namespace BloodDonationSystem.Tests
{
    public class HomeTests
    {
        [Fact]
        public void HomePageLinksTheDonorAndAdminPages()
        {
            string page = new Site().Get("/");
            Assert.Contains("href=\"/My/Register\"", page);
            Assert.Contains("href=\"/Admin/Login\"", page);
        }
    }
}
