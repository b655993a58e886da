/*
 * Serves the administrator area: login, listing and deleting donors and feedback, and adding
 * cities. Being logged in means only that Session["adminLogin"] is non-null, which DoLogin sets
 * and Logout clears by abandoning the session. Data goes through the injected repository, except
 * DeleteDon and DeleteFed, which remove rows through the entity context directly. After every
 * delete the list is fetched again and rendered in the matching list view.
 */
using BloodDonationSystem.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace BloodDonationSystem.Controllers
{
    public class AdminController : Controller
    {
        IDbRepository rep;
        public AdminController ( IDbRepository  ob)
        {
            rep = ob;
        }


        public ActionResult Index()
        {
           
            // Only the key's presence is tested; its value is never read.
            if(Session["adminLogin"]==null)
            {
                return View("Login");
            }
            else{
                return View();
             }
       
        }
        public ActionResult Login()
        {
            
            return View();
        }
        public ActionResult DoLogin()
        {
            // Both fields must match exactly; on success the Index view is rendered directly
            // rather than redirected to.
            if(Request["Email"]=="admin@bloodbank.example"&&Request["Password"]=="ADMIN_PASSWORD_PLACEHOLDER")
            {
                Session["adminLogin"] = "Ok";
               return View("Index");
            }  
            else
            return View("Login");

        }
        public ActionResult ViewFeedBack()
        {
            if(Session["adminLogin"] != null)
            {
                List<UserFeedback> lit = rep.FetchFeedbacks();
                   return View(lit);
            }
            else
            {
                return View("Login");
            }
            
        }
        public ActionResult ViewDonors()
        {
            if(Session["adminLogin"] != null)
            {
                List<Donor> lit = rep.FetchDonors();
                return View(lit);
            }
            else
            {
                return View("Login");
            }        
        }
        public ActionResult DeleteDonor()
        {
            if (Session["adminLogin"] != null)
            {
                string email = Request["Email"];
                rep.DelDonor(email);
                // The list is fetched after the delete so the rendered view no longer shows the
                // removed donor.
                return View("ViewDonors", rep.FetchDonors());
            }

            else
            {
                return View("Login");
            }
        }
        public ActionResult DeleteFeedback()
        {
            if (Session["adminLogin"] != null)
            {
                string email = Request["Email"];
                rep.DelFeedback(email);
                return View("ViewFeedBack", rep.FetchFeedbacks());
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
        /// <summary>
        /// The id is a donor's email. First throws when no donor has that email, so an unknown id
        /// ends in an error instead of a view.
        /// </summary>
        public ActionResult DeleteDon(string id)
        {
            if (Session["adminLogin"] == null) return View("Login");
            // A fresh context is created per call, so the Remove and SaveChanges act only on the
            // row loaded here.
            Database1Entities7 bank = new Database1Entities7();
            Donor obj = bank.Donors.First(x => x.Email == id);
            bank.Donors.Remove(obj);
            bank.SaveChanges();
            return View("ViewDonors",rep.FetchDonors());
        }
        public ActionResult DeleteFed(string id)
        {
            if (Session["adminLogin"] == null) return View("Login");
            Database1Entities7 bank = new Database1Entities7();
            // Only the first feedback entry with that email is removed; others with the same email
            // stay.
            UserFeedback obj = bank.UserFeedbacks.First(x => x.Email == id);
            bank.UserFeedbacks.Remove(obj);
            bank.SaveChanges();
            return View("ViewFeedBack",rep.FetchFeedbacks());
        }
        /// <summary>
        /// Unlike the other admin pages, this form is shown without checking the login flag;
        /// CityAdd, which it posts to, does check it.
        /// </summary>
        public ActionResult AddCity()
        {
            return View();
        }
        /// <summary>
        /// Returns plain text instead of a view, for the form's caller to display.
        /// </summary>
        public string CityAdd()
        {
            if (Session["adminLogin"] == null) return "Log in first";
            string city = Request["city"];
            rep.AddCity(city);
             return "City Added";
        }
    }
   
}
