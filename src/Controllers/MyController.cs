/*
 * Handles the public donor side: registration, login, profile editing, donor search and feedback.
 * The logged-in donor is the Donor object stored in Session["User"]; AddDonors and DoLogin set it,
 * ChangeProfile replaces it, and Profile and ChangeInfo send visitors without it to Login. Forms
 * that show a city list reload it from the repository on every render, because the list is not
 * posted back. Uploaded photos are accepted only when their name matches photoType, and are saved
 * under ~/Content/Images with the contact number as a prefix.
 */
using BloodDonationSystem.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;

namespace BloodDonationSystem.Controllers
{
    public class MyController : Controller
    {
        IDbRepository repo;
        /// <summary>
        /// Case-insensitive and anchored at the end: "Me.JPEG" and "a.gif" match, but "a.jpg.txt"
        /// and "a.bmp" do not.
        /// </summary>
        static readonly Regex photoType = new Regex(@"(?i)\.(png|jpe?g|gif)$");

        public MyController(IDbRepository obj)
        {

            repo = obj;
          
        }
        public ActionResult Index()
        {

            return View();
        }
        public ActionResult Login()
        {
            Session.Abandon();       
            return View();

        }
        public ActionResult Register()
        {
            Donor obj = new Donor();
            obj.Cities = repo.GetCities();
            return View(obj);

        }
        public ActionResult AboutUs()
        {
            return View();

        }
        public ActionResult AboutBlood()
        {
            return View();

        }
        public ActionResult AmazingStories()
        {
            return View();

        }
        public ActionResult NeedBlood()
        {
            Donor obj = new Donor();
            obj.Cities = repo.GetCities();
            return View(obj);

        }
        [HttpPost]
        public ActionResult AddDonors(Donor d)
        {
            // Filled before validation so that each Register view re-shown below still has its
            // city list.
            d.Cities = repo.GetCities();

            if (ModelState.IsValid)
            {
                // A true result means the email is free; false leads to the "Email Already taken"
                // error.
                if (repo.ValidateDonor(d.Email))
                {

                    // JoinDate is set on the server, so a value sent by the form is overwritten.
                    d.JoinDate = DateTime.Now;
                    try
                    {
                        // A missing upload makes file null and file.FileName throw; that and a
                        // rejected extension both land in the catch, so the donor is saved with no
                        // ImageName.
                        var file = Request.Files["img"];
                        if (!photoType.IsMatch(file.FileName)) throw new InvalidDataException();
                        // With ContactNumber 5551234 and file "me.png" the stored name is
                        // "5551234me.png"; GetFileName keeps only the part after the last path
                        // separator.
                        d.ImageName = Path.GetFileName(d.ContactNumber + file.FileName);
                        file.SaveAs(Server.MapPath("~/Content/Images/" + d.ImageName));

                    }
                    catch (Exception ex)
                    {

                    }
                    repo.SaveDonors(d);
                    // Storing the new donor in the session logs them in at once, so Profile
                    // renders without a separate login.
                    Session["User"] = d;
                    return View("Profile");
                }
                else
                {
                    ModelState.AddModelError("", "Email Already taken");

                    return View("Register", d);

                }
            }

            return View("Register", d);


        }
        public ActionResult ChangeProfile(Donor d)
        {
            // The pattern match rejects both a visitor who is not logged in and a post whose email
            // differs from the logged-in donor, so a donor can change only their own record.
            if (!(Session["User"] is Donor user) || user.Email != d.Email) return View("Login");
            d.Cities = repo.GetCities();
            // Keeps the earlier photo when the form sends none; a valid new upload below replaces
            // it.
            if (d.ImageName == null)
            {
                d.ImageName = user.ImageName;
            }

            try
            {
                var file = Request.Files["img"];
                // Here a wrong extension is simply ignored, unlike registration, and the earlier
                // image name stays.
                if (photoType.IsMatch(file.FileName))
                {
                    d.ImageName = Path.GetFileName(d.ContactNumber + file.FileName);
                    file.SaveAs(Server.MapPath("~/Content/Images/" + d.ImageName));
                }

            }
            catch (Exception ex)
            {

            }
            // The session gets the posted values before ModelState is checked, whichever view
            // follows.
            Session["User"] = d;


            if (ModelState.IsValid)
            {
                repo.UpdateDonorInfo(d);



                return View("Profile");
            }
            else
                return View("ChangeInfo", d);
        }
        public ActionResult FetchDonorInfo()
        {
            string city = Request["City"]; 
            string option1 = Request["option1"];
            string option2 = Request["option2"];
            string option3 = Request["option3"];
            string option4 = Request["option4"];
            string option5 = Request["option5"];
            string option6 = Request["option6"];
            string option7 = Request["option7"];
            string option8 = Request["option8"];

            // All eight option values are passed as sent; any the request lacks arrive as null.
            List<Donor> lit = repo.MatchDonors(city, option1, option2, option3, option4, option5, option6, option7, option8);
            return View(lit);

        }
        public ActionResult Profile()
        {
            if (Session["User"] != null)
            {
                return View();
            }
            else
                return View("Login");
        }
        public ActionResult DoLogin()
        {
            Donor obj = new Donor();
            // Three cases: not logged in with both fields sent tries a login; not logged in with
            // neither field sets the error flag; otherwise, including an existing login or only
            // one field sent, the Profile view is rendered.
            if(Session["User"] == null && Request["Email"] != null && Request["Password"] != null)
            { 
            
                try
                {
                    // Any exception from DonorLogin counts as a failed login and sets
                    // Session["Error"] for the Login page.
                    obj = repo.DonorLogin(Request["Email"], Request["Password"]);

                }
                catch (Exception ex)
                {
                    Session["Error"] = true;

                    return RedirectToAction("Login", "My");
                }

                Session["User"] = obj;
            }else if (Session["User"] == null && Request["Email"] == null && Request["Password"] == null)
            {
                Session["Error"] = true;
                return RedirectToAction("Login", "My");
            }
            return View("Profile");
        }
        public ActionResult FeedBack()
        {

            return View();

        }
        [HttpPost]
        public ActionResult AddFeedback(UserFeedback fb)
        {

            // On failure the FeedBack view is rendered without the posted model.
            if (ModelState.IsValid)
            {
                repo.SaveFeedback(fb);
                return View("ThankyouFeedback");
            }
            else
                return View("FeedBack");


        }
        public ActionResult ChangeInfo()
        {
            Donor obj = new Donor();
            obj.Cities = repo.GetCities();
            if (Session["User"]!=null)
            {
                return View(obj);
            }
            else
            {
                return View("Login");
            }
        }
        public ActionResult Logout()
        {
            Session.Abandon();           
            return RedirectToAction("Index", "My");
        }
        public ActionResult ThankyouFeedback()
        {

            return View();

        }
        public JsonResult CheckUserName()
        {
            string username = Request["UserName"];


            // The same availability check as registration, returned as JSON true or false for a
            // client-side lookup; GET is allowed explicitly because MVC's Json refuses GET by
            // default.
            Boolean data = repo.ValidateDonor(username);
            return Json(data, JsonRequestBehavior.AllowGet);


        }
        public ActionResult Delete(string id)
        {
            // Guarded by the admin flag, not the donor session, and it renders the admin list view
            // by full path because that view lives in the Admin folder.
            if (Session["adminLogin"] == null) return RedirectToAction("Login", "Admin");

            repo.DelDonor(id);
            return View("~/Views/Admin/ViewDonors.cshtml", repo.FetchDonors());
        }
        public ActionResult GetCities()
        {
            List<City> lit = repo.GetCities();
            // Returns the city list as JSON, with GET allowed as for CheckUserName.
            return Json(lit,JsonRequestBehavior.AllowGet);

        }
        public ActionResult Date()
        {
            return View();
        }
    }
}
