-- The account database: one SQLite file per account, <EditorConfig.DataFolder>/<account id>.db.
-- DalFactory.DBManager.DBConn.GetConn runs this script when it first opens a file (user_version 0).
-- Conventions:
--   * every row has a UUID unique in the file (drawn from "Uuid"): "UUID", or for plans and groups
--     the column names that TreeViewTask reads;
--   * a group names its plan by the plan's UUID; every other item names its group by "GroupUUID";
--   * IsDeleted = 1 marks a row that is in the recycle bin; the list reads leave it out.

CREATE TABLE "Uuid" ("Value" INTEGER PRIMARY KEY AUTOINCREMENT);

CREATE TABLE "Account" (
    "UUID" INTEGER PRIMARY KEY,
    "ID" INTEGER NOT NULL DEFAULT 0,
    "Name" TEXT,
    "Budget" REAL NOT NULL DEFAULT 0,
    "ExcludeIp" TEXT,
    "ProvinceId" TEXT,
    "OnlineStatus" INTEGER NOT NULL DEFAULT 0,
    "IsDeleted" INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE "Plan" (
    "AGFPRgdjHFo8XFc4mm" INTEGER PRIMARY KEY,                                -- UUID
    "Kn07BTzn7" INTEGER GENERATED ALWAYS AS ("AGFPRgdjHFo8XFc4mm") VIRTUAL,  -- the UUID again, by the name TreeViewTask filters special plans on
    "GStIrF3E0V" INTEGER NOT NULL DEFAULT 0,                                  -- plan id on the platform
    "YJ91CGLJaW" TEXT,                                                        -- name
    "0uXqpOF2Bj" INTEGER NOT NULL DEFAULT 0,                                  -- pause
    "Budget" REAL NOT NULL DEFAULT 0,
    "NegativeWord" TEXT,
    "ExactNegativeWord" TEXT,
    "ShowProb" INTEGER NOT NULL DEFAULT 0,
    "ProvinceId" TEXT,
    "ExcludeIp" TEXT,
    "Schedule" TEXT,
    "OnlineStatus" INTEGER NOT NULL DEFAULT 0,
    "IsDeleted" INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE "Group" (
    "CM7YOyJav8k" INTEGER PRIMARY KEY,                                        -- UUID
    "BMGTY11QfE4" INTEGER NOT NULL,                                           -- the plan's UUID
    "GLPwm9exDE" INTEGER NOT NULL DEFAULT 0,                                  -- group id on the platform
    "dt9SEYLtt" TEXT,                                                         -- name
    "4in36M11qei" INTEGER NOT NULL DEFAULT 0,                                 -- pause
    "Price" REAL NOT NULL DEFAULT 0,
    "NegativeWord" TEXT,
    "ExactNegativeWord" TEXT,
    "AdPlatformOs" INTEGER NOT NULL DEFAULT 0,
    "Ratio" REAL NOT NULL DEFAULT 0,
    "OnlineStatus" INTEGER NOT NULL DEFAULT 0,
    "IsDeleted" INTEGER NOT NULL DEFAULT 0
);
CREATE INDEX "Group_Plan" ON "Group" ("BMGTY11QfE4");

CREATE TABLE "Keyword" (
    "UUID" INTEGER PRIMARY KEY,
    "ID" INTEGER NOT NULL DEFAULT 0,
    "GroupUUID" INTEGER NOT NULL,
    "Word" TEXT,
    "MatchType" INTEGER NOT NULL DEFAULT 0,
    "Price" REAL NOT NULL DEFAULT 0,
    "Url" TEXT,
    "Pause" INTEGER NOT NULL DEFAULT 0,
    "OnlineStatus" INTEGER NOT NULL DEFAULT 0,
    "IsDeleted" INTEGER NOT NULL DEFAULT 0
);
CREATE INDEX "Keyword_Group" ON "Keyword" ("GroupUUID");

CREATE TABLE "Idea" (
    "UUID" INTEGER PRIMARY KEY,
    "ID" INTEGER NOT NULL DEFAULT 0,
    "GroupUUID" INTEGER NOT NULL,
    "Title" TEXT,
    "Description1" TEXT,
    "Url" TEXT,
    "ShowUrl" TEXT,
    "Pause" INTEGER NOT NULL DEFAULT 0,
    "OnlineStatus" INTEGER NOT NULL DEFAULT 0,
    "IsDeleted" INTEGER NOT NULL DEFAULT 0
);
CREATE INDEX "Idea_Group" ON "Idea" ("GroupUUID");

-- The creatives: the attached ones and the advanced templates, one table each, all alike.
-- Content holds the template as JSON; the *LibRelations columns the library items it uses.

CREATE TABLE "Android" (
    "UUID" INTEGER PRIMARY KEY,
    "ID" INTEGER NOT NULL DEFAULT 0,
    "GroupUUID" INTEGER NOT NULL,
    "Content" TEXT,
    "AppLibRelations" TEXT,
    "ImageLibRelations" TEXT,
    "PhoneLibRelations" TEXT,
    "Pause" INTEGER NOT NULL DEFAULT 0,
    "OnlineStatus" INTEGER NOT NULL DEFAULT 0,
    "ConflictsStatus" INTEGER NOT NULL DEFAULT 0,
    "RepeatStatus" INTEGER NOT NULL DEFAULT 0,
    "LocalStatus" TEXT,
    "IsDeleted" INTEGER NOT NULL DEFAULT 0
);
CREATE INDEX "Android_Group" ON "Android" ("GroupUUID");

CREATE TABLE "Ios" (
    "UUID" INTEGER PRIMARY KEY,
    "ID" INTEGER NOT NULL DEFAULT 0,
    "GroupUUID" INTEGER NOT NULL,
    "Content" TEXT,
    "AppLibRelations" TEXT,
    "ImageLibRelations" TEXT,
    "PhoneLibRelations" TEXT,
    "Pause" INTEGER NOT NULL DEFAULT 0,
    "OnlineStatus" INTEGER NOT NULL DEFAULT 0,
    "ConflictsStatus" INTEGER NOT NULL DEFAULT 0,
    "RepeatStatus" INTEGER NOT NULL DEFAULT 0,
    "LocalStatus" TEXT,
    "IsDeleted" INTEGER NOT NULL DEFAULT 0
);
CREATE INDEX "Ios_Group" ON "Ios" ("GroupUUID");

CREATE TABLE "Phone" (
    "UUID" INTEGER PRIMARY KEY,
    "ID" INTEGER NOT NULL DEFAULT 0,
    "GroupUUID" INTEGER NOT NULL,
    "Content" TEXT,
    "AppLibRelations" TEXT,
    "ImageLibRelations" TEXT,
    "PhoneLibRelations" TEXT,
    "Pause" INTEGER NOT NULL DEFAULT 0,
    "OnlineStatus" INTEGER NOT NULL DEFAULT 0,
    "ConflictsStatus" INTEGER NOT NULL DEFAULT 0,
    "RepeatStatus" INTEGER NOT NULL DEFAULT 0,
    "LocalStatus" TEXT,
    "IsDeleted" INTEGER NOT NULL DEFAULT 0
);
CREATE INDEX "Phone_Group" ON "Phone" ("GroupUUID");

CREATE TABLE "Sublink" (
    "UUID" INTEGER PRIMARY KEY,
    "ID" INTEGER NOT NULL DEFAULT 0,
    "GroupUUID" INTEGER NOT NULL,
    "Content" TEXT,
    "AppLibRelations" TEXT,
    "ImageLibRelations" TEXT,
    "PhoneLibRelations" TEXT,
    "Pause" INTEGER NOT NULL DEFAULT 0,
    "OnlineStatus" INTEGER NOT NULL DEFAULT 0,
    "ConflictsStatus" INTEGER NOT NULL DEFAULT 0,
    "RepeatStatus" INTEGER NOT NULL DEFAULT 0,
    "LocalStatus" TEXT,
    "IsDeleted" INTEGER NOT NULL DEFAULT 0
);
CREATE INDEX "Sublink_Group" ON "Sublink" ("GroupUUID");

CREATE TABLE "Highlight" (
    "UUID" INTEGER PRIMARY KEY,
    "ID" INTEGER NOT NULL DEFAULT 0,
    "GroupUUID" INTEGER NOT NULL,
    "Content" TEXT,
    "AppLibRelations" TEXT,
    "ImageLibRelations" TEXT,
    "PhoneLibRelations" TEXT,
    "Pause" INTEGER NOT NULL DEFAULT 0,
    "OnlineStatus" INTEGER NOT NULL DEFAULT 0,
    "ConflictsStatus" INTEGER NOT NULL DEFAULT 0,
    "RepeatStatus" INTEGER NOT NULL DEFAULT 0,
    "LocalStatus" TEXT,
    "IsDeleted" INTEGER NOT NULL DEFAULT 0
);
CREATE INDEX "Highlight_Group" ON "Highlight" ("GroupUUID");

CREATE TABLE "SeniorCss" (
    "UUID" INTEGER PRIMARY KEY,
    "ID" INTEGER NOT NULL DEFAULT 0,
    "GroupUUID" INTEGER NOT NULL,
    "Content" TEXT,
    "AppLibRelations" TEXT,
    "ImageLibRelations" TEXT,
    "PhoneLibRelations" TEXT,
    "Pause" INTEGER NOT NULL DEFAULT 0,
    "OnlineStatus" INTEGER NOT NULL DEFAULT 0,
    "ConflictsStatus" INTEGER NOT NULL DEFAULT 0,
    "RepeatStatus" INTEGER NOT NULL DEFAULT 0,
    "LocalStatus" TEXT,
    "IsDeleted" INTEGER NOT NULL DEFAULT 0
);
CREATE INDEX "SeniorCss_Group" ON "SeniorCss" ("GroupUUID");

CREATE TABLE "SeniorAndroid" (
    "UUID" INTEGER PRIMARY KEY,
    "ID" INTEGER NOT NULL DEFAULT 0,
    "GroupUUID" INTEGER NOT NULL,
    "Content" TEXT,
    "AppLibRelations" TEXT,
    "ImageLibRelations" TEXT,
    "PhoneLibRelations" TEXT,
    "Pause" INTEGER NOT NULL DEFAULT 0,
    "OnlineStatus" INTEGER NOT NULL DEFAULT 0,
    "ConflictsStatus" INTEGER NOT NULL DEFAULT 0,
    "RepeatStatus" INTEGER NOT NULL DEFAULT 0,
    "LocalStatus" TEXT,
    "IsDeleted" INTEGER NOT NULL DEFAULT 0
);
CREATE INDEX "SeniorAndroid_Group" ON "SeniorAndroid" ("GroupUUID");

CREATE TABLE "SeniorImgLink" (
    "UUID" INTEGER PRIMARY KEY,
    "ID" INTEGER NOT NULL DEFAULT 0,
    "GroupUUID" INTEGER NOT NULL,
    "Content" TEXT,
    "AppLibRelations" TEXT,
    "ImageLibRelations" TEXT,
    "PhoneLibRelations" TEXT,
    "Pause" INTEGER NOT NULL DEFAULT 0,
    "OnlineStatus" INTEGER NOT NULL DEFAULT 0,
    "ConflictsStatus" INTEGER NOT NULL DEFAULT 0,
    "RepeatStatus" INTEGER NOT NULL DEFAULT 0,
    "LocalStatus" TEXT,
    "IsDeleted" INTEGER NOT NULL DEFAULT 0
);
CREATE INDEX "SeniorImgLink_Group" ON "SeniorImgLink" ("GroupUUID");

CREATE TABLE "SeniorGolden" (
    "UUID" INTEGER PRIMARY KEY,
    "ID" INTEGER NOT NULL DEFAULT 0,
    "GroupUUID" INTEGER NOT NULL,
    "Content" TEXT,
    "AppLibRelations" TEXT,
    "ImageLibRelations" TEXT,
    "PhoneLibRelations" TEXT,
    "Pause" INTEGER NOT NULL DEFAULT 0,
    "OnlineStatus" INTEGER NOT NULL DEFAULT 0,
    "ConflictsStatus" INTEGER NOT NULL DEFAULT 0,
    "RepeatStatus" INTEGER NOT NULL DEFAULT 0,
    "LocalStatus" TEXT,
    "IsDeleted" INTEGER NOT NULL DEFAULT 0
);
CREATE INDEX "SeniorGolden_Group" ON "SeniorGolden" ("GroupUUID");

CREATE TABLE "SeniorAndroidMulti" (
    "UUID" INTEGER PRIMARY KEY,
    "ID" INTEGER NOT NULL DEFAULT 0,
    "GroupUUID" INTEGER NOT NULL,
    "Content" TEXT,
    "AppLibRelations" TEXT,
    "ImageLibRelations" TEXT,
    "PhoneLibRelations" TEXT,
    "Pause" INTEGER NOT NULL DEFAULT 0,
    "OnlineStatus" INTEGER NOT NULL DEFAULT 0,
    "ConflictsStatus" INTEGER NOT NULL DEFAULT 0,
    "RepeatStatus" INTEGER NOT NULL DEFAULT 0,
    "LocalStatus" TEXT,
    "IsDeleted" INTEGER NOT NULL DEFAULT 0
);
CREATE INDEX "SeniorAndroidMulti_Group" ON "SeniorAndroidMulti" ("GroupUUID");

CREATE TABLE "SeniorBooth" (
    "UUID" INTEGER PRIMARY KEY,
    "ID" INTEGER NOT NULL DEFAULT 0,
    "GroupUUID" INTEGER NOT NULL,
    "Content" TEXT,
    "AppLibRelations" TEXT,
    "ImageLibRelations" TEXT,
    "PhoneLibRelations" TEXT,
    "Pause" INTEGER NOT NULL DEFAULT 0,
    "OnlineStatus" INTEGER NOT NULL DEFAULT 0,
    "ConflictsStatus" INTEGER NOT NULL DEFAULT 0,
    "RepeatStatus" INTEGER NOT NULL DEFAULT 0,
    "LocalStatus" TEXT,
    "IsDeleted" INTEGER NOT NULL DEFAULT 0
);
CREATE INDEX "SeniorBooth_Group" ON "SeniorBooth" ("GroupUUID");

CREATE TABLE "SeniorBanner" (
    "UUID" INTEGER PRIMARY KEY,
    "ID" INTEGER NOT NULL DEFAULT 0,
    "GroupUUID" INTEGER NOT NULL,
    "Content" TEXT,
    "AppLibRelations" TEXT,
    "ImageLibRelations" TEXT,
    "PhoneLibRelations" TEXT,
    "Pause" INTEGER NOT NULL DEFAULT 0,
    "OnlineStatus" INTEGER NOT NULL DEFAULT 0,
    "ConflictsStatus" INTEGER NOT NULL DEFAULT 0,
    "RepeatStatus" INTEGER NOT NULL DEFAULT 0,
    "LocalStatus" TEXT,
    "IsDeleted" INTEGER NOT NULL DEFAULT 0
);
CREATE INDEX "SeniorBanner_Group" ON "SeniorBanner" ("GroupUUID");

CREATE TABLE "SeniorBooking" (
    "UUID" INTEGER PRIMARY KEY,
    "ID" INTEGER NOT NULL DEFAULT 0,
    "GroupUUID" INTEGER NOT NULL,
    "Content" TEXT,
    "AppLibRelations" TEXT,
    "ImageLibRelations" TEXT,
    "PhoneLibRelations" TEXT,
    "Pause" INTEGER NOT NULL DEFAULT 0,
    "OnlineStatus" INTEGER NOT NULL DEFAULT 0,
    "ConflictsStatus" INTEGER NOT NULL DEFAULT 0,
    "RepeatStatus" INTEGER NOT NULL DEFAULT 0,
    "LocalStatus" TEXT,
    "IsDeleted" INTEGER NOT NULL DEFAULT 0
);
CREATE INDEX "SeniorBooking_Group" ON "SeniorBooking" ("GroupUUID");

CREATE TABLE "SeniorDetail" (
    "UUID" INTEGER PRIMARY KEY,
    "ID" INTEGER NOT NULL DEFAULT 0,
    "GroupUUID" INTEGER NOT NULL,
    "Content" TEXT,
    "AppLibRelations" TEXT,
    "ImageLibRelations" TEXT,
    "PhoneLibRelations" TEXT,
    "Pause" INTEGER NOT NULL DEFAULT 0,
    "OnlineStatus" INTEGER NOT NULL DEFAULT 0,
    "ConflictsStatus" INTEGER NOT NULL DEFAULT 0,
    "RepeatStatus" INTEGER NOT NULL DEFAULT 0,
    "LocalStatus" TEXT,
    "IsDeleted" INTEGER NOT NULL DEFAULT 0
);
CREATE INDEX "SeniorDetail_Group" ON "SeniorDetail" ("GroupUUID");

CREATE TABLE "SeniorHunter" (
    "UUID" INTEGER PRIMARY KEY,
    "ID" INTEGER NOT NULL DEFAULT 0,
    "GroupUUID" INTEGER NOT NULL,
    "Content" TEXT,
    "AppLibRelations" TEXT,
    "ImageLibRelations" TEXT,
    "PhoneLibRelations" TEXT,
    "Pause" INTEGER NOT NULL DEFAULT 0,
    "OnlineStatus" INTEGER NOT NULL DEFAULT 0,
    "ConflictsStatus" INTEGER NOT NULL DEFAULT 0,
    "RepeatStatus" INTEGER NOT NULL DEFAULT 0,
    "LocalStatus" TEXT,
    "IsDeleted" INTEGER NOT NULL DEFAULT 0
);
CREATE INDEX "SeniorHunter_Group" ON "SeniorHunter" ("GroupUUID");

CREATE TABLE "SeniorIos" (
    "UUID" INTEGER PRIMARY KEY,
    "ID" INTEGER NOT NULL DEFAULT 0,
    "GroupUUID" INTEGER NOT NULL,
    "Content" TEXT,
    "AppLibRelations" TEXT,
    "ImageLibRelations" TEXT,
    "PhoneLibRelations" TEXT,
    "Pause" INTEGER NOT NULL DEFAULT 0,
    "OnlineStatus" INTEGER NOT NULL DEFAULT 0,
    "ConflictsStatus" INTEGER NOT NULL DEFAULT 0,
    "RepeatStatus" INTEGER NOT NULL DEFAULT 0,
    "LocalStatus" TEXT,
    "IsDeleted" INTEGER NOT NULL DEFAULT 0
);
CREATE INDEX "SeniorIos_Group" ON "SeniorIos" ("GroupUUID");

CREATE TABLE "SeniorIosMulti" (
    "UUID" INTEGER PRIMARY KEY,
    "ID" INTEGER NOT NULL DEFAULT 0,
    "GroupUUID" INTEGER NOT NULL,
    "Content" TEXT,
    "AppLibRelations" TEXT,
    "ImageLibRelations" TEXT,
    "PhoneLibRelations" TEXT,
    "Pause" INTEGER NOT NULL DEFAULT 0,
    "OnlineStatus" INTEGER NOT NULL DEFAULT 0,
    "ConflictsStatus" INTEGER NOT NULL DEFAULT 0,
    "RepeatStatus" INTEGER NOT NULL DEFAULT 0,
    "LocalStatus" TEXT,
    "IsDeleted" INTEGER NOT NULL DEFAULT 0
);
CREATE INDEX "SeniorIosMulti_Group" ON "SeniorIosMulti" ("GroupUUID");

-- The account report, as the ad platform's report API gives it: one row a day, keyword, search word and region.
CREATE TABLE "AccountReport" (
    "ReportDate" TEXT NOT NULL,
    "Keyword" TEXT,
    "Queryword" TEXT,
    "Region" TEXT,
    "Impressions" INTEGER NOT NULL DEFAULT 0,
    "Clicks" INTEGER NOT NULL DEFAULT 0,
    "Cost" REAL NOT NULL DEFAULT 0
);
CREATE INDEX "AccountReport_Date" ON "AccountReport" ("ReportDate");

-- The editor report: one row a day for each item, named by its kind (EDataType) and its id on the platform.
CREATE TABLE "EditorReport" (
    "ReportDate" TEXT NOT NULL,
    "ItemType" INTEGER NOT NULL,
    "ItemId" INTEGER NOT NULL,
    "Impressions" INTEGER NOT NULL DEFAULT 0,
    "Clicks" INTEGER NOT NULL DEFAULT 0,
    "Cost" REAL NOT NULL DEFAULT 0
);
CREATE INDEX "EditorReport_Date" ON "EditorReport" ("ReportDate", "ItemType");
