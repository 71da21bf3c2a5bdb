-- The tables and stored procedures that Data.cs calls. Data.cs passes the
-- parameters by position (UseProcedureBodies = false), in the order it adds them.
-- Loading it again keeps the data and replaces the procedures.

CREATE TABLE IF NOT EXISTS Users (
    UserName     VARCHAR(50)  NOT NULL PRIMARY KEY,
    Password     CHAR(40)     NOT NULL,
    Roles        VARCHAR(255) NOT NULL DEFAULT '',
    EmailAddress VARCHAR(255) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS ItemGroups (
    Id        INT          NOT NULL AUTO_INCREMENT PRIMARY KEY,
    GroupName VARCHAR(100) NOT NULL,
    ImageFile VARCHAR(255) NOT NULL DEFAULT '',
    Priority  INT          NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS Items (
    Guid         VARCHAR(36)  NOT NULL PRIMARY KEY,
    ItemNumber   VARCHAR(50)  NOT NULL DEFAULT '',
    ItemName_DK  VARCHAR(255) NOT NULL DEFAULT '',
    Price        DOUBLE       NULL,
    Height       DOUBLE       NULL,
    Length       DOUBLE       NULL,
    Width        DOUBLE       NULL,
    Weight       DOUBLE       NULL,
    Description  TEXT         NULL,
    ItemGroup    INT          NOT NULL DEFAULT 0,
    SortOrder    INT          NOT NULL DEFAULT 0,
    ImageFile    VARCHAR(255) NOT NULL DEFAULT '',
    Valuta_Kode  VARCHAR(3)   NOT NULL DEFAULT 'DKK',
    Active       TINYINT(1)   NOT NULL DEFAULT 1,
    CreationDate DATETIME     NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS Exhibitions (
    Id         INT          NOT NULL AUTO_INCREMENT PRIMARY KEY,
    MesseTitel VARCHAR(255) NOT NULL,
    UnderTitel VARCHAR(255) NOT NULL DEFAULT '',
    MesseSted  VARCHAR(255) NOT NULL DEFAULT '',
    StartDato  DATE         NOT NULL,
    SlutDato   DATE         NOT NULL,
    Hal        VARCHAR(50)  NOT NULL DEFAULT '',
    Stand      VARCHAR(50)  NOT NULL DEFAULT '',
    aktiv      TINYINT(1)   NOT NULL DEFAULT 1,
    Billede    VARCHAR(255) NOT NULL DEFAULT ''
);

CREATE OR REPLACE PROCEDURE CreateUser(pUserName VARCHAR(50), pPassword CHAR(40), pRoles VARCHAR(255), pEmailAddress VARCHAR(255))
    INSERT INTO Users (UserName, Password, Roles, EmailAddress) VALUES (pUserName, pPassword, pRoles, pEmailAddress);

CREATE OR REPLACE PROCEDURE GetUserIdentity(pPassword CHAR(40), pUserName VARCHAR(50))
    SELECT UserName, EmailAddress, Roles FROM Users WHERE UserName = pUserName AND Password = pPassword;

CREATE OR REPLACE PROCEDURE GetItemGroups()
    SELECT Id, GroupName, ImageFile, Priority FROM ItemGroups ORDER BY Priority;

CREATE OR REPLACE PROCEDURE GetItemGroup(pId INT)
    SELECT Id, GroupName, ImageFile, Priority FROM ItemGroups WHERE Id = pId;

CREATE OR REPLACE PROCEDURE CreateItem(pItemNumber VARCHAR(50), pItemName VARCHAR(255), pPrice DOUBLE, pHeight DOUBLE,
    pLength DOUBLE, pWidth DOUBLE, pWeight DOUBLE, pDescription TEXT, pItemGroup INT, pGuid VARCHAR(36), pSortOrder INT, pImageFile VARCHAR(255))
    INSERT INTO Items (ItemNumber, ItemName_DK, Price, Height, Length, Width, Weight, Description, ItemGroup, Guid, SortOrder, ImageFile)
    VALUES (pItemNumber, pItemName, pPrice, pHeight, pLength, pWidth, pWeight, pDescription, pItemGroup, pGuid, pSortOrder, pImageFile);

CREATE OR REPLACE PROCEDURE UpdateItem(pItemNumber VARCHAR(50), pItemName VARCHAR(255), pPrice DOUBLE, pHeight DOUBLE,
    pLength DOUBLE, pWidth DOUBLE, pWeight DOUBLE, pDescription TEXT, pItemGroup INT, pGuid VARCHAR(36), pSortOrder INT, pImageFile VARCHAR(255))
    UPDATE Items SET ItemNumber = pItemNumber, ItemName_DK = pItemName, Price = pPrice, Height = pHeight, Length = pLength,
        Width = pWidth, Weight = pWeight, Description = pDescription, ItemGroup = pItemGroup, SortOrder = pSortOrder, ImageFile = pImageFile
    WHERE Guid = pGuid;

CREATE OR REPLACE PROCEDURE GetItem(pGuid VARCHAR(36))
    SELECT * FROM Items WHERE Guid = pGuid;

CREATE OR REPLACE PROCEDURE DeleteItem(pGuid VARCHAR(36))
    DELETE FROM Items WHERE Guid = pGuid;

CREATE OR REPLACE PROCEDURE GetItemsForGroup(pItemGroup INT)
    SELECT * FROM Items WHERE ItemGroup = pItemGroup ORDER BY SortOrder;

CREATE OR REPLACE PROCEDURE SearchForItems(pSearchString VARCHAR(255))
    SELECT * FROM Items
    WHERE ItemNumber LIKE CONCAT('%', pSearchString, '%') OR ItemName_DK LIKE CONCAT('%', pSearchString, '%')
        OR Description LIKE CONCAT('%', pSearchString, '%')
    ORDER BY SortOrder;

CREATE OR REPLACE PROCEDURE GetExhibitions()
    SELECT MesseTitel, UnderTitel, MesseSted, StartDato, SlutDato, Hal, Stand, aktiv, Billede FROM Exhibitions ORDER BY StartDato;
