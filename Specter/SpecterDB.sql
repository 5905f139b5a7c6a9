-- The phone book's tables. Jet's COUNTER columns are written as SQLite's integer primary keys with
-- AUTOINCREMENT, which number the rows in the same way.
CREATE TABLE PhoneName (
    szUserName varchar(255) PRIMARY KEY,
    szSoundFile varchar(255),
    szUserID varchar(50),
    szPassword varchar(50)
);

CREATE TABLE PhoneNumber (
    autoID integer PRIMARY KEY AUTOINCREMENT,
    szUserName varchar(255),
    szNumber varchar(255),
    szService varchar(255),
    sConnection smallint,
    szSchedule varchar(255),
    sNumberOfRetries smallint,
    lDelayBeforeRetries int,
    bRetriesSecs bit,
    lDelayBeforeNextNumber int,
    bNextNumberSecs bit,
    lCallOrder int
);

CREATE TABLE NameList (
    autoID integer PRIMARY KEY AUTOINCREMENT,
    szGroupName varchar(255),
    szUserName varchar(255)
);

CREATE TABLE [Group] (
    szGroupName varchar(255) PRIMARY KEY,
    bEnableDiskLogging bit,
    bEnableHistory bit,
    bEnablePrinter bit,
    bEnableSound bit,
    sPopUpStyle smallint
);

CREATE TABLE Schedule (
    szSchedule varchar(255) PRIMARY KEY
);

CREATE TABLE [Connection] (
    ID smallint PRIMARY KEY,
    [Type] varchar(255)
);
