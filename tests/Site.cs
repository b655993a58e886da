using System.Net;

namespace BloodDonationSystem.Tests
{
    // A browser's session with the running site at SITE_URL, else http://127.0.0.1:8080/.
    public class Site
    {
        readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() })
        {
            BaseAddress = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/")
        };

        public string Get(string path)
        {
            return client.GetStringAsync(path).Result;
        }
    }
}
