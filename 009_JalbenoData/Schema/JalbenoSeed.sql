-- The first rows of a new database (a restored backup brought them before, which PostgreSQL cannot read): the user
-- "admin" that appsettings.Development.json's fake login signs in. Without a password hash the real login refuses it.
INSERT INTO "Users" ("UserName", "UserType", "IsAuthorizedByWindowsGroup", "IsInactive", "LC", "LM")
VALUES ('admin', 0, false, false, now(), now());

-- The version row of the database scripts (Nvdata.ByModulScript 1 = ModulKey.Database), as GeneratedDbContextSchemaVersion.
INSERT INTO "Nvdata" ("ByModulScript", "Major", "Minor", "Build", "VersionDate", "LastDatabaseUpdateDate", "LC", "LM")
VALUES (1, 4, 244, 3, '2024-07-18', '2024-08-09 17:19:50', now(), now());

-- The database roles (UserType 10) whose names the code checks, with "admin" a member of each, as the database owner is.
INSERT INTO "Users" ("UserName", "UserType", "IsAuthorizedByWindowsGroup", "IsInactive", "LC", "LM")
VALUES ('db_securityadmin', 10, false, false, now(), now()),
       ('WebSecurityAdmin', 10, false, false, now(), now()),
       ('Konfigurieren', 10, false, false, now(), now()),
       ('MasterAdmin', 10, false, false, now(), now()),
       ('JobManagement', 10, false, false, now(), now()),
       ('StaffAdmin', 10, false, false, now(), now()),
       ('PersoAdmin', 10, false, false, now(), now()),
       ('DispoAdmin', 10, false, false, now(), now()),
       ('OrderAdmin', 10, false, false, now(), now()),
       ('OrchesterAdmin', 10, false, false, now(), now()),
       ('ChorAdmin', 10, false, false, now(), now()),
       ('BallettAdmin', 10, false, false, now(), now()),
       ('StatisterieAdmin', 10, false, false, now(), now()),
       ('PersoReadOwnRoster', 10, false, false, now(), now()),
       ('PersoWriteOwnRoster', 10, false, false, now(), now()),
       ('PersoReadOwnRegularRoster', 10, false, false, now(), now()),
       ('PersoWriteOwnRegularRoster', 10, false, false, now(), now());
INSERT INTO "UserGroupMembers" ("UserGroupId", "UserId", "LC", "LM")
SELECT r."UserId", a."UserId", now(), now() FROM "Users" r, "Users" a WHERE r."UserType" = 10 AND a."UserName" = 'admin';

-- The base rows with the fixed ids that the code names: owner group -1, salutation 0, contract type 1, work area 1,
-- with the rows they need, and the mail communication type that a new web user's address is stored under.
INSERT INTO "ActivityStatuses" ("ActivityStatusId", "Name", "PrintName", "Sort", "StatusType", "LC", "LM")
VALUES (1, 'Standard', 'Standard', 0, 0, now(), now());
INSERT INTO "CastStatuses" ("CastStatusId", "CastStatusTyp", "Name", "NameShort", "Sort", "DefaultSecretState", "LC", "UC", "LM", "UM")
VALUES (1, 0, 'Standard', 'Std', 0, false, now(), 0, now(), 0);
INSERT INTO "OwnerGroups" ("OwnerGroupId", "Name", "Sort", "Modul", "DefaultPerformanceCastStatusId", "DefaultActivityStatusId",
                           "VacantCastCalculation", "BasicCastPerSeason", "ResourceModule", "LC", "LM")
VALUES (-1, 'Standard', 0, 0, 1, 1, 0, false, 0, now(), now());
INSERT INTO "Salutations" ("SalutationId", "Name", "SalutationType", "LC", "LM")
VALUES (0, '', 0, now(), now());
INSERT INTO "HolidayCompensationRuleSets" ("HolidayCompensationRuleSetId", "CompensationOnVariableWorkingDay", "LC", "UC", "LM", "UM")
VALUES (1, false, now(), 0, now(), 0);
INSERT INTO "PersoParameters" ("PersoParameterId", "Azmax", "Azmin", "Azgtmin", "Naruhe", "Naruhegk", "BegNachtAz", "BegSamAz",
                               "ZwischenGt", "EndeNachtAz", "FtPlusMaxAz", "ZwischenGtMin1", "ZwischenGtMin2", "RuhezeitFrei",
                               "UrlaubTageWo", "Freitage", "GtPause", "HolidayCompensationRuleSetId", "Module",
                               "Check24HourMaxWorkingTime", "UseRegularWorkingTimeByDateAsHolidayCreditValue",
                               "DynamicAssignRegularWorkingtime", "CreditMinWorkingMinutes", "WorkingTimeInterruptionIsBreakUntil", "LC", "LM")
VALUES (1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, false, 0, false, 1, 0, false, false, false, 0, 0, now(), now());
INSERT INTO "Rapports" ("RapportId", "IsLandscape", "ShowFreeDays", "ShowHoildayBalanceInfo", "Module", "LC", "LM")
VALUES (1, false, false, false, 0, now(), now());
INSERT INTO "ContractTypes" ("ContractTypeId", "Name", "PersoParameterId", "Module", "WorkPercent", "InBudget", "TemporaryOrderNumber",
                             "RapportId", "UnpaidOvertimeMinutes", "IsInactive", "LC", "LM")
VALUES (1, 'Standard', 1, 0, 100, false, 0, 1, 0, false, now(), now());
INSERT INTO "Departments" ("DepartmentId", "Name", "OwnerGroupId", "LC", "LM")
VALUES (1, 'Standard', -1, now(), now());
INSERT INTO "WorkAreas" ("WorkAreaId", "Name", "DepartmentId", "Sort", "BlockNo", "PageBreakBefore", "IsInactive", "LC", "LM")
VALUES (1, 'Standard', 1, 0, 0, false, false, now(), now());
INSERT INTO "CommunicationTypes" ("CommunicationTypeId", "Name", "Sort", "IsDefault", "IsCommercial", "Medium", "LC", "LM")
VALUES (1, 'E-Mail', 0, true, false, 50, now(), now());

-- Variant 0, the main plan that the activity queries read (the other variants are alternative plans).
INSERT INTO "Variants" ("VariantId", "Code", "VariantName", "Sort", "IsMaster", "CheckOverlap", "LC", "UC", "LM", "UM")
VALUES (0, '', 'Standard', 0, true, false, now(), 0, now(), 0);

-- Shift type 0, which a duty roster row names in its empty shift slots (its three shift type columns are foreign keys),
-- with the time account and year close type it needs.
INSERT INTO "YearCloseTypes" ("YearCloseTypeId", "Name", "DefaultNumberOfMonth", "LC", "UC", "LM", "UM")
VALUES (0, '', 12, now(), 0, now(), 0);
INSERT INTO "TimeAccounts" ("TimeAccountId", "Name", "Formel", "IsMonthWeekPeriod", "Unit", "NoRegularWorkingTime", "Module",
                            "CreditAccount", "YearCloseTypeId", "TransferValueOnYearClose", "LC", "LM")
VALUES (0, '', 0, false, 0, false, 0, 0, 0, 0, now(), now());
INSERT INTO "ShiftTypes" ("ShiftTypeId", "Name", "TimeAccountId", "NoPauseDefault", "ForeColor", "UseWorkTimeEveryWeekday", "IsInactive",
                          "WorktimeIgnoreWorkingPercentage", "Module", "DefaultApproveStatus", "IsCollectiveStatus", "CountOnlyFullDays",
                          "RequestablePersonStatus", "IsWebQuickAccess", "LC", "LM")
VALUES (0, '', 0, false, 0, false, false, false, 0, 0, false, false, false, false, now(), now());

-- Rows with given ids leave the identity sequences behind: the next generated id follows the highest one.
SELECT setval(pg_get_serial_sequence(quote_ident(t), c), 1)
FROM (VALUES ('ActivityStatuses', 'ActivityStatusId'), ('CastStatuses', 'CastStatusId'),
             ('HolidayCompensationRuleSets', 'HolidayCompensationRuleSetId'), ('PersoParameters', 'PersoParameterId'),
             ('Rapports', 'RapportId'), ('ContractTypes', 'ContractTypeId'), ('Departments', 'DepartmentId'),
             ('WorkAreas', 'WorkAreaId'), ('CommunicationTypes', 'CommunicationTypeId')) AS s(t, c);
