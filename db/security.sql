-- Users, groups, permissions, users' access to customers and the login log.
-- Procedure parameters share the column names, so columns are always named through a table alias.
DROP TABLE IF EXISTS tbl_user;
CREATE TABLE tbl_user (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Username VARCHAR(50) NOT NULL UNIQUE,
    Password CHAR(64) NOT NULL,
    GroupId INT NOT NULL DEFAULT 0
);

DROP TABLE IF EXISTS tbl_group;
CREATE TABLE tbl_group (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    Name VARCHAR(50) NOT NULL
);

-- The methods a permission can allow; IsValidUser is asked by their Id.
DROP TABLE IF EXISTS tbl_method;
CREATE TABLE tbl_method (
    Id INT PRIMARY KEY,
    Name VARCHAR(50) NOT NULL
);
INSERT INTO tbl_method (Id, Name) VALUES
    (1, 'Users and groups'), (2, 'Permissions'), (3, 'Base data'), (4, 'Tariffs'),
    (5, 'Customers and cards'), (6, 'Traffic'), (7, 'Devices'), (8, 'Settings');

-- The permissions of users (IsGroup false) and of groups (IsGroup true, OwnerId a group's Id).
DROP TABLE IF EXISTS tbl_permission;
CREATE TABLE tbl_permission (
    IsGroup BOOLEAN NOT NULL,
    OwnerId INT NOT NULL,
    MethodId INT NOT NULL,
    Allowed BOOLEAN NOT NULL,
    PRIMARY KEY (IsGroup, OwnerId, MethodId)
);

DROP TABLE IF EXISTS tbl_useraccesscustomer;
CREATE TABLE tbl_useraccesscustomer (
    UserId INT NOT NULL,
    CustomerCode INT NOT NULL,
    PRIMARY KEY (UserId, CustomerCode)
);

DROP TABLE IF EXISTS tbl_loginlog;
CREATE TABLE tbl_loginlog (
    Id INT AUTO_INCREMENT PRIMARY KEY,
    UserId INT NOT NULL,
    State INT NOT NULL,
    LogDate DATETIME NOT NULL
);

DELIMITER //

CREATE OR REPLACE PROCEDURE sp_GetUserName(Username VARCHAR(50))
BEGIN
    SELECT u.Id FROM tbl_user u WHERE u.Username = Username;
END //

CREATE OR REPLACE PROCEDURE sp_Login(Username VARCHAR(50), Password CHAR(64))
BEGIN
    SELECT u.Id, u.GroupId FROM tbl_user u WHERE u.Username = Username AND u.Password = Password;
END //

CREATE OR REPLACE PROCEDURE sp_UpdateLogin(Username VARCHAR(50), Password CHAR(64))
BEGIN
    UPDATE tbl_user u SET u.Password = Password WHERE u.Username = Username;
END //

CREATE OR REPLACE PROCEDURE sp_AddUser(Username VARCHAR(50), Password CHAR(64), GroupId INT)
BEGIN
    INSERT INTO tbl_user (Username, Password, GroupId) VALUES (Username, Password, GroupId);
END //

-- A null Password keeps the stored one.
CREATE OR REPLACE PROCEDURE sp_UpdateUserAccount(Id INT, Username VARCHAR(50), Password CHAR(64), GroupId INT)
BEGIN
    UPDATE tbl_user u SET u.Username = Username, u.Password = IFNULL(Password, u.Password), u.GroupId = GroupId
    WHERE u.Id = Id;
END //

CREATE OR REPLACE PROCEDURE sp_DeleteUser(Id INT)
BEGIN
    DELETE p FROM tbl_permission p WHERE NOT p.IsGroup AND p.OwnerId = Id;
    DELETE FROM tbl_useraccesscustomer WHERE UserId = Id;
    DELETE u FROM tbl_user u WHERE u.Id = Id;
END //

CREATE OR REPLACE PROCEDURE sp_GetListUser()
BEGIN
    SELECT u.Id, u.Username, u.GroupId FROM tbl_user u ORDER BY u.Username;
END //

CREATE OR REPLACE PROCEDURE sp_GetListGroupUser()
BEGIN
    SELECT u.Id, u.Username, u.GroupId, g.Name AS GroupName
    FROM tbl_user u LEFT JOIN tbl_group g ON g.Id = u.GroupId ORDER BY g.Name, u.Username;
END //

CREATE OR REPLACE PROCEDURE sp_GetListCity()
BEGIN
    SELECT c.Code, c.Name FROM tbl_city c ORDER BY c.Name;
END //

CREATE OR REPLACE PROCEDURE sp_AddGroup(Name VARCHAR(50))
BEGIN
    INSERT INTO tbl_group (Name) VALUES (Name);
END //

CREATE OR REPLACE PROCEDURE sp_UpdateGroup(Id INT, Name VARCHAR(50))
BEGIN
    UPDATE tbl_group g SET g.Name = Name WHERE g.Id = Id;
END //

CREATE OR REPLACE PROCEDURE sp_DeleteGroup(Id INT)
BEGIN
    DELETE p FROM tbl_permission p WHERE p.IsGroup AND p.OwnerId = Id;
    DELETE g FROM tbl_group g WHERE g.Id = Id;
END //

CREATE OR REPLACE PROCEDURE sp_GetListGroup()
BEGIN
    SELECT g.Id, g.Name FROM tbl_group g ORDER BY g.Name;
END //

-- One row per method; the caller edits Allowed and saves the rows back. Methods without a row
-- get one (not allowed) first, so that Allowed comes straight from the BOOLEAN column.
CREATE OR REPLACE PROCEDURE sp_GetPermission(IsGroup BOOLEAN, Id INT)
BEGIN
    INSERT IGNORE INTO tbl_permission (IsGroup, OwnerId, MethodId, Allowed) SELECT IsGroup, Id, m.Id, FALSE FROM tbl_method m;
    SELECT p.IsGroup, p.OwnerId, p.MethodId, m.Name, p.Allowed
    FROM tbl_permission p JOIN tbl_method m ON m.Id = p.MethodId WHERE p.IsGroup = IsGroup AND p.OwnerId = Id ORDER BY m.Id;
END //

CREATE OR REPLACE PROCEDURE sp_UpdatePermission(IsGroup BOOLEAN, OwnerId INT, MethodId INT, Allowed BOOLEAN)
BEGIN
    INSERT INTO tbl_permission (IsGroup, OwnerId, MethodId, Allowed) VALUES (IsGroup, OwnerId, MethodId, Allowed)
    ON DUPLICATE KEY UPDATE Allowed = VALUES(Allowed);
END //

-- The methods allowed to the user, by its own permissions or its group's.
CREATE OR REPLACE PROCEDURE sp_GetUserMethods(UserId INT)
BEGIN
    SELECT DISTINCT p.MethodId FROM tbl_user u JOIN tbl_permission p
        ON p.OwnerId = IF(p.IsGroup, u.GroupId, u.Id)
    WHERE u.Id = UserId AND p.Allowed;
END //

CREATE OR REPLACE PROCEDURE sp_DeleteAccessCustomer(CustomerCode INT)
BEGIN
    DELETE a FROM tbl_useraccesscustomer a WHERE a.CustomerCode = CustomerCode;
END //

CREATE OR REPLACE PROCEDURE sp_SetAccessUserBeCustomer(UserId INT, CustomerCode INT)
BEGIN
    INSERT IGNORE INTO tbl_useraccesscustomer (UserId, CustomerCode) VALUES (UserId, CustomerCode);
END //

CREATE OR REPLACE PROCEDURE sp_GetListUserAccessPerson(CustomerCode INT)
BEGIN
    SELECT u.Id, u.Username FROM tbl_useraccesscustomer a JOIN tbl_user u ON u.Id = a.UserId
    WHERE a.CustomerCode = CustomerCode ORDER BY u.Username;
END //

CREATE OR REPLACE PROCEDURE sp_StateLoginUser(UserId INT, State INT)
BEGIN
    INSERT INTO tbl_loginlog (UserId, State, LogDate) VALUES (UserId, State, NOW());
END //

CREATE OR REPLACE PROCEDURE sp_GetListLog()
BEGIN
    SELECT l.Id, l.UserId, u.Username, l.State, l.LogDate
    FROM tbl_loginlog l LEFT JOIN tbl_user u ON u.Id = l.UserId ORDER BY l.Id DESC;
END //

DELIMITER ;
