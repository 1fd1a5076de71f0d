-- Schema of one PDM safe (SQLite). Run by the server when it creates a safe, and the server manager
-- also uses it to make metadata exports. Statements are split at semicolons, so none may stand inside them.
CREATE TABLE IF NOT EXISTS ItemCategory (
    ItemCategoryId INTEGER PRIMARY KEY,
    ItemCategoryName TEXT NOT NULL
);

CREATE TABLE IF NOT EXISTS ItemDefinition (
    ItemDefinitionId INTEGER PRIMARY KEY,
    ItemDefinitionName TEXT NOT NULL,
    ItemCategoryId INTEGER NOT NULL REFERENCES ItemCategory(ItemCategoryId),
    ItemDefinitionIcon BLOB,
    CreatedDateTime DATETIME DEFAULT (STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW')),
    ModifiedDateTime DATETIME DEFAULT (STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW'))
);

CREATE TABLE IF NOT EXISTS PropertyValueType (
    PropertyValueTypeId INTEGER PRIMARY KEY,
    PropertyValueTypeName TEXT NOT NULL
);

CREATE TABLE IF NOT EXISTS MtdProperty (
    PropertyId INTEGER PRIMARY KEY,
    Name TEXT NOT NULL,
    Namespace TEXT NOT NULL DEFAULT '',
    ValueType INTEGER REFERENCES PropertyValueType(PropertyValueTypeId),
    ItemDef INTEGER,
    Format TEXT,
    AddValuesOnTheFly BOOLEAN DEFAULT 0,
    PropertyIcon BLOB,
    CreatedDateTime DATETIME DEFAULT (STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW')),
    ModifiedDateTime DATETIME DEFAULT (STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW'))
);

CREATE TABLE IF NOT EXISTS ItemDefPropertyDef (
    ItemDefinitionId INTEGER NOT NULL,
    PropertyDefinitionId INTEGER NOT NULL,
    SetAsDisplayName BOOLEAN DEFAULT 0,
    PropertySortOrder INTEGER,
    ObjectValue INTEGER,
    IntValue INTEGER,
    FloatValue REAL,
    StringValue TEXT,
    DateValue DATETIME
);

CREATE TABLE IF NOT EXISTS MtdTemplate (
    TemplateId INTEGER PRIMARY KEY,
    Name TEXT NOT NULL
);

CREATE TABLE IF NOT EXISTS MtdLevel (
    LevelId INTEGER PRIMARY KEY,
    TemplateId INTEGER REFERENCES MtdTemplate(TemplateId),
    Name TEXT,
    ItemDefinitionId INTEGER
);

CREATE TABLE IF NOT EXISTS MtdLevelProperty (
    LevelId INTEGER NOT NULL,
    PropertyId INTEGER NOT NULL,
    DisplayName TEXT
);

CREATE TABLE IF NOT EXISTS Item (
    ItemId INTEGER PRIMARY KEY,
    ParentItemId INTEGER,
    ItemDefinitionId INTEGER NOT NULL REFERENCES ItemDefinition(ItemDefinitionId),
    Name TEXT NOT NULL,
    Created DATETIME NOT NULL DEFAULT (STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW')),
    Modified DATETIME NOT NULL DEFAULT (STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW')),
    FileAttributes INTEGER NOT NULL DEFAULT 0,
    ItemGuid TEXT,
    TemplateId INTEGER,
    IsDelete BOOLEAN DEFAULT 0,
    PreDeleteParentItemId INTEGER,
    Content BLOB,
    ContentType TEXT,
    TotalContentLength INTEGER DEFAULT 0,
    LastChunkSaved DATETIME,
    ResetContent BOOLEAN DEFAULT 0,
    SerialNumber INTEGER DEFAULT 0,
    RvrVersion INTEGER DEFAULT 0,
    AutoVersion INTEGER DEFAULT 0,
    AutoCheckedOut BOOLEAN DEFAULT 0,
    Comment TEXT DEFAULT '',
    CreatorDisplayName TEXT,
    Image BLOB,
    ItemSortOrder INTEGER,
    ItemType INTEGER,
    LockUnlockedTime DATETIME
);
CREATE INDEX IF NOT EXISTS IX_Item_Parent ON Item(ParentItemId, Name);

CREATE TABLE IF NOT EXISTS ItemPropertyValue (
    PropertyValueId INTEGER PRIMARY KEY,
    ItemId INTEGER NOT NULL,
    PropertyId INTEGER NOT NULL,
    ObjectValue INTEGER,
    IntValue INTEGER,
    FloatValue REAL,
    StringValue TEXT,
    DateValue DATETIME
);
CREATE INDEX IF NOT EXISTS IX_ItemPropertyValue_Item ON ItemPropertyValue(ItemId, PropertyId);

CREATE TABLE IF NOT EXISTS Revisions (
    RevisionId INTEGER PRIMARY KEY,
    Description TEXT,
    Created DATETIME DEFAULT (STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW'))
);

CREATE TABLE IF NOT EXISTS Version (
    VersionId INTEGER PRIMARY KEY,
    ItemId INTEGER NOT NULL,
    VersionNumber INTEGER NOT NULL,
    RvrVersion INTEGER,
    Name TEXT NOT NULL,
    SerialNumber INTEGER DEFAULT 0,
    Content BLOB,
    ContentType TEXT,
    Created DATETIME NOT NULL DEFAULT (STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW')),
    CreatorDisplayName TEXT,
    Comment TEXT,
    Image BLOB,
    ItemGuid TEXT,
    RevisionId INTEGER
);
CREATE INDEX IF NOT EXISTS IX_Version_Item ON Version(ItemId, VersionNumber);

CREATE TABLE IF NOT EXISTS VersionPropertyValue (
    VersionId INTEGER NOT NULL,
    PropertyId INTEGER NOT NULL,
    ObjectValue INTEGER,
    IntValue INTEGER,
    FloatValue REAL,
    StringValue TEXT,
    DateValue DATETIME
);

CREATE TABLE IF NOT EXISTS Constituents (
    ItemId INTEGER NOT NULL,
    ConstituentId INTEGER NOT NULL,
    ItemRvrVersion INTEGER,
    ConstituentRvrVersion INTEGER,
    Guid TEXT,
    RelativePath TEXT
);

CREATE TABLE IF NOT EXISTS Lock (
    ItemID INTEGER NOT NULL,
    Token TEXT NOT NULL,
    Shared BOOLEAN NOT NULL DEFAULT 0,
    Deep BOOLEAN NOT NULL DEFAULT 0,
    Expires DATETIME,
    Owner TEXT,
    LockedFrom TEXT
);

CREATE TABLE IF NOT EXISTS PDMSafe (
    SafeId INTEGER PRIMARY KEY,
    Name TEXT,
    Guid TEXT
);
