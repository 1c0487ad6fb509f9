-- Schema of the Schools database (SQLite), read through the Jet stand-in in stubs/OleDb.
-- Jet types: Long -> INT (reads back Int32), Yes/No -> BIT, Date/Time -> DATETIME, Text -> TEXT.
-- Dates are stored as 'yyyy-MM-dd HH:mm:ss' text, the form the stand-in writes and compares.

CREATE TABLE tbl_Config (
	Title TEXT,
	About TEXT,
	Contact TEXT,
	UserType TEXT
);

CREATE TABLE tbl_SOATO (
	Obl TEXT NOT NULL,
	Rajon TEXT NOT NULL,
	Name TEXT,
	PRIMARY KEY (Obl, Rajon)
);

CREATE TABLE tbl_Curators (
	CuratorID INT PRIMARY KEY,
	CuratorName TEXT,
	CuratorShortName TEXT
);

CREATE TABLE tbl_Proprieties (
	ProprietyID INT PRIMARY KEY,
	ProprietyName TEXT
);

CREATE TABLE tbl_SchoolTypes (
	TypeID INT PRIMARY KEY,
	TypeName TEXT,
	EducationLevel INT
);

CREATE TABLE tbl_DocumentTypes (
	TypeID INT PRIMARY KEY,
	TypeName TEXT
);

CREATE TABLE tbl_EducationLevels (
	EducationLevelID INT PRIMARY KEY,
	EducationLevelName TEXT,
	DocumentTypeFrom INT,
	DocumentTypeTo INT,
	UVZFrom INT,
	UVZTo INT
);

CREATE TABLE tbl_Schools (
	SchoolID INTEGER PRIMARY KEY AUTOINCREMENT,
	TypeID INT,
	Name TEXT,
	YearFrom TEXT,
	YearTo TEXT,
	ProprietyID INT,
	CuratorID INT,
	Locality TEXT,
	Obl TEXT,
	Rajon TEXT,
	Address TEXT,
	Phone TEXT,
	NDoc INT NOT NULL DEFAULT 0
);

CREATE TABLE tbl_Documents (
	DocumentID INTEGER PRIMARY KEY AUTOINCREMENT,
	DocumentTypeID INT,
	FirstName TEXT,
	LastName TEXT,
	FatherName TEXT,
	YearBorn TEXT,
	YearComplete TEXT,
	SchoolID INT,
	DateIssue DATETIME,
	Series TEXT,
	DocNumber TEXT,
	DateCreated DATETIME NOT NULL DEFAULT (strftime('%Y-%m-%d 00:00:00', 'now', 'localtime')),
	DateEdited DATETIME,
	IDNumber TEXT,
	IsHidden BIT NOT NULL DEFAULT 0
);

-- One row per document, for the protocol: its education level (by the document type ranges),
-- region, district, school and year of issue.
CREATE VIEW v_Protocol AS
SELECT e.EducationLevelID, s.Obl, s.Rajon, o.Name AS OblName, r.Name AS RajonName, d.SchoolID, s.Name,
	CAST(strftime('%Y', d.DateIssue) AS INTEGER) AS YearOut, d.DocumentTypeID, t.TypeName
FROM tbl_Documents d
	JOIN tbl_Schools s ON s.SchoolID = d.SchoolID
	JOIN tbl_DocumentTypes t ON t.TypeID = d.DocumentTypeID
	JOIN tbl_EducationLevels e ON t.TypeID BETWEEN e.DocumentTypeFrom AND e.DocumentTypeTo
	JOIN tbl_SOATO o ON o.Obl = s.Obl AND o.Rajon = '000'
	JOIN tbl_SOATO r ON r.Obl = s.Obl AND r.Rajon = s.Rajon;

-- The visible documents with a real series and number, as the duplicate search reads them:
-- PogonyaAll for all time, then "до 1992 года", "в период с 1992 г. по 1995 г." and "после 1995 года".
CREATE VIEW PogonyaAll AS
SELECT d.DocumentID, d.DocumentTypeID, d.FirstName, d.LastName, d.FatherName, d.YearBorn, d.YearComplete,
	d.SchoolID, d.DateIssue, d.Series, d.DocNumber, d.DateCreated, d.DateEdited, d.IDNumber, d.IsHidden,
	o.Name AS OblName, r.Name AS RajonName, s.Name, s.YearFrom, s.YearTo, t.TypeName AS DocumentTypeName, c.CuratorName
FROM tbl_Documents d
	JOIN tbl_Schools s ON s.SchoolID = d.SchoolID
	JOIN tbl_Curators c ON c.CuratorID = s.CuratorID
	JOIN tbl_DocumentTypes t ON t.TypeID = d.DocumentTypeID
	JOIN tbl_SOATO o ON o.Obl = s.Obl AND o.Rajon = '000'
	JOIN tbl_SOATO r ON r.Obl = s.Obl AND r.Rajon = s.Rajon
WHERE d.Series NOT IN ('--', '-', '') AND d.DocNumber NOT IN ('0000000', '000000') AND d.IsHidden <> 1;

CREATE VIEW BeforePogonya AS
SELECT * FROM PogonyaAll WHERE DateIssue < '1992-01-01 00:00:00';

CREATE VIEW Pogonya AS
SELECT * FROM PogonyaAll WHERE DateIssue > '1991-12-31 00:00:00' AND DateIssue < '1996-01-01 00:00:00';

CREATE VIEW AfterPogonya AS
SELECT * FROM PogonyaAll WHERE DateIssue > '1995-12-31 00:00:00';

INSERT INTO tbl_Config (Title, About, Contact, UserType) VALUES (
	'Общеобразовательные учреждения',
	'Реестр общеобразовательных учреждений и выданных ими документов об образовании.',
	'По вопросам работы программы обращайтесь к администратору базы данных.',
	'admin');
