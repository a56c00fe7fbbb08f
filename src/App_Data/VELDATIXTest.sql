-- Schema and seed data of KendoDateSample (MariaDB). Loading it again resets the data.
DROP TABLE IF EXISTS Users, UserTypes, States, MobileCarriers;

CREATE TABLE UserTypes (
  Id TINYINT UNSIGNED NOT NULL PRIMARY KEY,
  Name VARCHAR(50) NOT NULL
);

CREATE TABLE States (
  Id CHAR(2) NOT NULL PRIMARY KEY,
  Name VARCHAR(50) NOT NULL
);

CREATE TABLE MobileCarriers (
  Id TINYINT UNSIGNED NOT NULL PRIMARY KEY,
  Name VARCHAR(50) NOT NULL,
  Suffix VARCHAR(50) NOT NULL
);

CREATE TABLE Users (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Created DATETIME NOT NULL,
  UserTypeId TINYINT UNSIGNED NOT NULL,
  FirstName VARCHAR(50) NOT NULL,
  LastName VARCHAR(50) NOT NULL,
  Email VARCHAR(100),
  Password VARCHAR(100),
  AddressLine1 VARCHAR(100),
  AddressLine2 VARCHAR(100),
  City VARCHAR(50),
  StateId CHAR(2),
  Zipcode VARCHAR(10),
  Phone1 VARCHAR(20),
  SalesManagerId INT NOT NULL DEFAULT 0,
  SalesRepId INT NOT NULL DEFAULT 0,
  DoctorId INT NOT NULL DEFAULT 0,
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  DOB DATETIME NULL,
  CarrierId TINYINT UNSIGNED NOT NULL DEFAULT 0,
  FOREIGN KEY (UserTypeId) REFERENCES UserTypes (Id)
);

INSERT INTO UserTypes (Id, Name) VALUES
  (1, 'Administrator'), (2, 'Pharmacy'), (3, 'Regional Service Consultant'), (4, 'Service Consultant'), (5, 'Provider');

INSERT INTO States (Id, Name) VALUES
  ('CA', 'California'), ('FL', 'Florida'), ('NY', 'New York'), ('TX', 'Texas');

INSERT INTO MobileCarriers (Id, Name, Suffix) VALUES
  (1, 'Verizon', '@vtext.com'), (2, 'AT&T', '@txt.att.net'), (3, 'T-Mobile', '@tmomail.net');

INSERT INTO Users (Created, UserTypeId, FirstName, LastName, Email, City, StateId, Zipcode, Phone1, SalesManagerId, SalesRepId, DoctorId, DOB, CarrierId) VALUES
  ('2013-01-02', 1, 'Ann', 'Admin', 'ann@example.com', 'Austin', 'TX', '73301', '5125550101', 3, 4, 0, '1970-03-04', 1),
  ('2013-01-02', 2, 'Paul', 'Pharma', 'paul@example.com', 'Miami', 'FL', '33101', NULL, 3, 4, 6, NULL, 1),
  ('2013-01-03', 3, 'Rita', 'Regional', 'rita@example.com', 'Dallas', 'TX', '75201', '2145550103', 3, 4, 0, '1975-05-06', 2),
  ('2013-01-03', 4, 'Sam', 'Service', 'sam@example.com', 'Tampa', 'FL', '33601', NULL, 3, 4, 0, NULL, 3),
  ('2013-01-04', 4, 'Sue', 'Consult', 'sue@example.com', 'Albany', 'NY', '12201', NULL, 3, 5, 0, NULL, 1),
  ('2013-01-04', 5, 'Dora', 'Doctor', 'dora@example.com', 'Fresno', 'CA', '93650', '5595550106', 3, 4, 0, '1980-07-08', 3),
  ('2013-01-05', 5, 'Bob', 'Bones', 'bob@example.com', 'Buffalo', 'NY', '14201', NULL, 3, 5, 0, NULL, 2);
