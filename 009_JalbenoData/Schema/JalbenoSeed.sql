-- The first rows of a new database (a restored backup brought them before, which PostgreSQL cannot read): the user
-- "admin" that appsettings.Development.json's fake login signs in. Without a password hash the real login refuses it.
INSERT INTO "Users" ("UserName", "UserType", "IsAuthorizedByWindowsGroup", "IsInactive", "LC", "LM")
VALUES ('admin', 0, false, false, now(), now());
