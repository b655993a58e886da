CREATE TABLE Cities (Id INTEGER PRIMARY KEY, CityName TEXT);
CREATE TABLE Donors (Email TEXT PRIMARY KEY, Password TEXT, ContactNumber TEXT, City TEXT, BloodGroup TEXT, ImageName TEXT, JoinDate DATETIME);
CREATE TABLE UserFeedbacks (Id INTEGER PRIMARY KEY, Email TEXT, Feedback TEXT);
