/*
 * Drives the running site over HTTP for the tests, at SITE_URL or a local default. Each Site holds
 * its own cookie container, so its logins last across its calls and a new Site starts logged out.
 * Get and Post block until the body arrives and return it as text.
 */
using System.Net;

namespace BloodDonationSystem.Tests
{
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

        public string Post(string path, string fields, string photo = null)
        {
            var form = new MultipartFormDataContent();
            // Fields are split on & and = with no URL decoding, so Email=a&Feedback=Good gives two
            // parts and A+ is sent as it is.
            foreach (var pair in fields.Split('&').Select(field => field.Split('=')))
            {
                form.Add(new StringContent(pair[1]), pair[0]);
            }
            if (photo != null)
            {
                // The file field img carries the photo's name as both its file name and its
                // content.
                form.Add(new StringContent(photo), "img", photo);
            }
            return client.PostAsync(path, form).Result.Content.ReadAsStringAsync().Result;
        }

        // Registers and logs in a new A+ donor.
        public string Register(string city = "Lahore")
        {
            string email = Guid.NewGuid() + "@example.org";
            Post("My/AddDonors", "Email=" + email + "&Password=pw&ContactNumber=0300&BloodGroup=A+&City=" + city);
            return email;
        }
    }
}
