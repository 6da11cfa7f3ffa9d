-- Users database of the TDM Scheduler (SQL Server). Run once, e.g.
--   sqlcmd -S <server> -i TDMScheduler.sql
-- then add each user with the password in the form CryptoEngine.KeyEncrypt gives (see README).
IF DB_ID('TDMScheduler') IS NULL CREATE DATABASE TDMScheduler;
GO
USE TDMScheduler;
GO
IF OBJECT_ID('dbo.Users') IS NULL
CREATE TABLE dbo.Users (
    Id INT IDENTITY(1,1) PRIMARY KEY,
    Email NVARCHAR(256) NOT NULL UNIQUE,
    Password NVARCHAR(512) NOT NULL
);
GO
-- Returns 1 when the e-mail and the encrypted password match a user, else 0.
CREATE OR ALTER PROCEDURE dbo.user_Sp_Login @UserId NVARCHAR(256), @pass NVARCHAR(512)
AS
BEGIN
    SET NOCOUNT ON;
    SELECT COUNT(*) FROM dbo.Users WHERE Email = @UserId AND Password = @pass;
END
GO
-- Changes a user's e-mail; the caller reads the row count (1 on success).
CREATE OR ALTER PROCEDURE dbo.user_Sp_Update_email @UserIdNew NVARCHAR(256), @UserIdOld NVARCHAR(256)
AS
BEGIN
    UPDATE dbo.Users SET Email = @UserIdNew WHERE Email = @UserIdOld;
END
GO
-- Changes a user's password (already encrypted); the caller reads the row count (1 on success).
CREATE OR ALTER PROCEDURE dbo.user_Sp_Update_pwd @pwd NVARCHAR(512), @UserId NVARCHAR(256)
AS
BEGIN
    UPDATE dbo.Users SET Password = @pwd WHERE Email = @UserId;
END
GO
