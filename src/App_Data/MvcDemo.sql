CREATE TABLE ContactReasons (
    ContactReasonId INTEGER PRIMARY KEY,
    ContactReasonText NVARCHAR(100) NOT NULL);

CREATE TABLE Messages (
    MessageId INTEGER PRIMARY KEY,
    Name NVARCHAR(50) NOT NULL,
    Email NVARCHAR(50) NOT NULL,
    ContactReasonId INT REFERENCES ContactReasons (ContactReasonId),
    Subject NVARCHAR(100) NOT NULL,
    Message NVARCHAR(4000) NOT NULL);

CREATE TABLE UserRoles (
    UserRoleId INTEGER PRIMARY KEY,
    UserRoleName NVARCHAR(50) NOT NULL);

CREATE TABLE Users (
    UserId INTEGER PRIMARY KEY,
    UserName NVARCHAR(50) NOT NULL UNIQUE,
    UserRoleId INT NOT NULL REFERENCES UserRoles (UserRoleId));

INSERT INTO ContactReasons VALUES (1, 'I like your site'), (2, 'I don''t like your site');
INSERT INTO UserRoles VALUES (1, 'Administrator'), (2, 'User');
INSERT INTO Users VALUES (1, 'admin', 1), (2, 'user', 2);
