<%@ Application Inherits="BloodDonationSystem.MvcApplication" %>
