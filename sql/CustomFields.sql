-- Tables and stored procedures of the CustomFields classes: one table a value type, each holding
-- one value per property (PropertyID) and record (ParentID) pair.
-- Row counts stay on: Add, Edit, Delete and Save report success only through them.

CREATE TABLE CustomFieldsValuesString (
	PropertyID int NOT NULL,
	ParentID int NOT NULL,
	PropertyValue varchar(1000) NOT NULL,
	PRIMARY KEY (PropertyID, ParentID)
);
GO

CREATE PROCEDURE CustomFieldsValuesString_INSERT @FKProperty int, @FKParent int, @PropertyValue varchar(1000)
AS
INSERT INTO CustomFieldsValuesString (PropertyID, ParentID, PropertyValue) VALUES (@FKProperty, @FKParent, @PropertyValue);
GO

CREATE PROCEDURE CustomFieldsValuesString_UPDATE @FKProperty int, @FKParent int, @PropertyValue varchar(1000)
AS
UPDATE CustomFieldsValuesString SET PropertyValue = @PropertyValue WHERE PropertyID = @FKProperty AND ParentID = @FKParent;
GO

CREATE PROCEDURE CustomFieldsValuesString_DELETE @FKProperty int, @FKParent int
AS
DELETE FROM CustomFieldsValuesString WHERE PropertyID = @FKProperty AND ParentID = @FKParent;
GO

CREATE PROCEDURE CustomFieldsValuesString_SELECT @FKProperty int, @FKParent int
AS
SELECT PropertyID, ParentID, PropertyValue FROM CustomFieldsValuesString WHERE PropertyID = @FKProperty AND ParentID = @FKParent;
GO

CREATE PROCEDURE CustomFieldsValuesString_CustomFieldsProperty_S @FKProperty int
AS
SELECT PropertyID, ParentID, PropertyValue FROM CustomFieldsValuesString WHERE PropertyID = @FKProperty;
GO

CREATE PROCEDURE CustomFieldsValuesString_SAVE @FKProperty int, @FKParent int, @PropertyValue varchar(1000)
AS
UPDATE CustomFieldsValuesString SET PropertyValue = @PropertyValue WHERE PropertyID = @FKProperty AND ParentID = @FKParent;
INSERT INTO CustomFieldsValuesString (PropertyID, ParentID, PropertyValue) SELECT @FKProperty, @FKParent, @PropertyValue
WHERE NOT EXISTS (SELECT 1 FROM CustomFieldsValuesString WHERE PropertyID = @FKProperty AND ParentID = @FKParent);
GO

CREATE TABLE CustomFieldsValuesDateTime (
	PropertyID int NOT NULL,
	ParentID int NOT NULL,
	PropertyValue datetime NOT NULL,
	PRIMARY KEY (PropertyID, ParentID)
);
GO

CREATE PROCEDURE CustomFieldsValuesDateTime_INSERT @FKProperty int, @FKParent int, @PropertyValue datetime
AS
INSERT INTO CustomFieldsValuesDateTime (PropertyID, ParentID, PropertyValue) VALUES (@FKProperty, @FKParent, @PropertyValue);
GO

CREATE PROCEDURE CustomFieldsValuesDateTime_UPDATE @FKProperty int, @FKParent int, @PropertyValue datetime
AS
UPDATE CustomFieldsValuesDateTime SET PropertyValue = @PropertyValue WHERE PropertyID = @FKProperty AND ParentID = @FKParent;
GO

CREATE PROCEDURE CustomFieldsValuesDateTime_DELETE @FKProperty int, @FKParent int
AS
DELETE FROM CustomFieldsValuesDateTime WHERE PropertyID = @FKProperty AND ParentID = @FKParent;
GO

CREATE PROCEDURE CustomFieldsValuesDateTime_SELECT @FKProperty int, @FKParent int
AS
SELECT PropertyID, ParentID, PropertyValue FROM CustomFieldsValuesDateTime WHERE PropertyID = @FKProperty AND ParentID = @FKParent;
GO

CREATE PROCEDURE CustomFieldsValuesDateTime_CustomFieldsProperty_S @FKProperty int
AS
SELECT PropertyID, ParentID, PropertyValue FROM CustomFieldsValuesDateTime WHERE PropertyID = @FKProperty;
GO

CREATE PROCEDURE CustomFieldsValuesDateTime_SAVE @FKProperty int, @FKParent int, @PropertyValue datetime
AS
UPDATE CustomFieldsValuesDateTime SET PropertyValue = @PropertyValue WHERE PropertyID = @FKProperty AND ParentID = @FKParent;
INSERT INTO CustomFieldsValuesDateTime (PropertyID, ParentID, PropertyValue) SELECT @FKProperty, @FKParent, @PropertyValue
WHERE NOT EXISTS (SELECT 1 FROM CustomFieldsValuesDateTime WHERE PropertyID = @FKProperty AND ParentID = @FKParent);
GO

CREATE TABLE CustomFieldsValuesDecimal (
	PropertyID int NOT NULL,
	ParentID int NOT NULL,
	PropertyValue decimal(18,4) NOT NULL,
	PRIMARY KEY (PropertyID, ParentID)
);
GO

CREATE PROCEDURE CustomFieldsValuesDecimal_INSERT @FKProperty int, @FKParent int, @PropertyValue decimal(18,4)
AS
INSERT INTO CustomFieldsValuesDecimal (PropertyID, ParentID, PropertyValue) VALUES (@FKProperty, @FKParent, @PropertyValue);
GO

CREATE PROCEDURE CustomFieldsValuesDecimal_UPDATE @FKProperty int, @FKParent int, @PropertyValue decimal(18,4)
AS
UPDATE CustomFieldsValuesDecimal SET PropertyValue = @PropertyValue WHERE PropertyID = @FKProperty AND ParentID = @FKParent;
GO

CREATE PROCEDURE CustomFieldsValuesDecimal_DELETE @FKProperty int, @FKParent int
AS
DELETE FROM CustomFieldsValuesDecimal WHERE PropertyID = @FKProperty AND ParentID = @FKParent;
GO

CREATE PROCEDURE CustomFieldsValuesDecimal_SELECT @FKProperty int, @FKParent int
AS
SELECT PropertyID, ParentID, PropertyValue FROM CustomFieldsValuesDecimal WHERE PropertyID = @FKProperty AND ParentID = @FKParent;
GO

CREATE PROCEDURE CustomFieldsValuesDecimal_CustomFieldsProperty_S @FKProperty int
AS
SELECT PropertyID, ParentID, PropertyValue FROM CustomFieldsValuesDecimal WHERE PropertyID = @FKProperty;
GO

CREATE PROCEDURE CustomFieldsValuesDecimal_SAVE @FKProperty int, @FKParent int, @PropertyValue decimal(18,4)
AS
UPDATE CustomFieldsValuesDecimal SET PropertyValue = @PropertyValue WHERE PropertyID = @FKProperty AND ParentID = @FKParent;
INSERT INTO CustomFieldsValuesDecimal (PropertyID, ParentID, PropertyValue) SELECT @FKProperty, @FKParent, @PropertyValue
WHERE NOT EXISTS (SELECT 1 FROM CustomFieldsValuesDecimal WHERE PropertyID = @FKProperty AND ParentID = @FKParent);
GO

CREATE TABLE CustomFieldsValuesInteger (
	PropertyID int NOT NULL,
	ParentID int NOT NULL,
	PropertyValue int NOT NULL,
	PRIMARY KEY (PropertyID, ParentID)
);
GO

CREATE PROCEDURE CustomFieldsValuesInteger_INSERT @FKProperty int, @FKParent int, @PropertyValue int
AS
INSERT INTO CustomFieldsValuesInteger (PropertyID, ParentID, PropertyValue) VALUES (@FKProperty, @FKParent, @PropertyValue);
GO

CREATE PROCEDURE CustomFieldsValuesInteger_UPDATE @FKProperty int, @FKParent int, @PropertyValue int
AS
UPDATE CustomFieldsValuesInteger SET PropertyValue = @PropertyValue WHERE PropertyID = @FKProperty AND ParentID = @FKParent;
GO

CREATE PROCEDURE CustomFieldsValuesInteger_DELETE @FKProperty int, @FKParent int
AS
DELETE FROM CustomFieldsValuesInteger WHERE PropertyID = @FKProperty AND ParentID = @FKParent;
GO

CREATE PROCEDURE CustomFieldsValuesInteger_SELECT @FKProperty int, @FKParent int
AS
SELECT PropertyID, ParentID, PropertyValue FROM CustomFieldsValuesInteger WHERE PropertyID = @FKProperty AND ParentID = @FKParent;
GO

CREATE PROCEDURE CustomFieldsValuesInteger_CustomFieldsProperty_S @FKProperty int
AS
SELECT PropertyID, ParentID, PropertyValue FROM CustomFieldsValuesInteger WHERE PropertyID = @FKProperty;
GO

CREATE PROCEDURE CustomFieldsValuesInteger_SAVE @FKProperty int, @FKParent int, @PropertyValue int
AS
UPDATE CustomFieldsValuesInteger SET PropertyValue = @PropertyValue WHERE PropertyID = @FKProperty AND ParentID = @FKParent;
INSERT INTO CustomFieldsValuesInteger (PropertyID, ParentID, PropertyValue) SELECT @FKProperty, @FKParent, @PropertyValue
WHERE NOT EXISTS (SELECT 1 FROM CustomFieldsValuesInteger WHERE PropertyID = @FKProperty AND ParentID = @FKParent);
GO

CREATE TABLE CustomFieldsValuesBool (
	PropertyID int NOT NULL,
	ParentID int NOT NULL,
	PropertyValue bit NOT NULL,
	PRIMARY KEY (PropertyID, ParentID)
);
GO

CREATE PROCEDURE CustomFieldsValuesBool_INSERT @FKProperty int, @FKParent int, @PropertyValue bit
AS
INSERT INTO CustomFieldsValuesBool (PropertyID, ParentID, PropertyValue) VALUES (@FKProperty, @FKParent, @PropertyValue);
GO

CREATE PROCEDURE CustomFieldsValuesBool_UPDATE @FKProperty int, @FKParent int, @PropertyValue bit
AS
UPDATE CustomFieldsValuesBool SET PropertyValue = @PropertyValue WHERE PropertyID = @FKProperty AND ParentID = @FKParent;
GO

CREATE PROCEDURE CustomFieldsValuesBool_DELETE @FKProperty int, @FKParent int
AS
DELETE FROM CustomFieldsValuesBool WHERE PropertyID = @FKProperty AND ParentID = @FKParent;
GO

CREATE PROCEDURE CustomFieldsValuesBool_SELECT @FKProperty int, @FKParent int
AS
SELECT PropertyID, ParentID, PropertyValue FROM CustomFieldsValuesBool WHERE PropertyID = @FKProperty AND ParentID = @FKParent;
GO

CREATE PROCEDURE CustomFieldsValuesBool_CustomFieldsProperty_S @FKProperty int
AS
SELECT PropertyID, ParentID, PropertyValue FROM CustomFieldsValuesBool WHERE PropertyID = @FKProperty;
GO

CREATE PROCEDURE CustomFieldsValuesBool_SAVE @FKProperty int, @FKParent int, @PropertyValue bit
AS
UPDATE CustomFieldsValuesBool SET PropertyValue = @PropertyValue WHERE PropertyID = @FKProperty AND ParentID = @FKParent;
INSERT INTO CustomFieldsValuesBool (PropertyID, ParentID, PropertyValue) SELECT @FKProperty, @FKParent, @PropertyValue
WHERE NOT EXISTS (SELECT 1 FROM CustomFieldsValuesBool WHERE PropertyID = @FKProperty AND ParentID = @FKParent);
GO
