-- One-off upgrade run on every existing safe at the next start, then deleted by the server.
-- Brings safes made before the Recycle Bin kept the original folder up to date.
CREATE TABLE IF NOT EXISTS PDMSafe (SafeId INTEGER PRIMARY KEY, Name TEXT, Guid TEXT);
UPDATE Item SET IsDelete = 0 WHERE IsDelete IS NULL;
