-- Fixed rows every new safe starts with: item categories, item definitions, property value
-- types, the built-in property definitions and the item tree (root 1, Current 2, ...).
-- Statements are split at semicolons, so none may stand inside them.
INSERT INTO ItemCategory (ItemCategoryId, ItemCategoryName) VALUES
    (1, 'Item'), (2, 'File'), (3, 'Folder'), (4, 'Version'), (5, 'Version History'), (51, 'Document'), (52, 'Folder Class');

INSERT INTO ItemDefinition (ItemDefinitionId, ItemDefinitionName, ItemCategoryId) VALUES
    (1, 'Unknown', 1), (2, 'File', 2), (3, 'Folder', 3),
    (31, 'Part', 51), (32, 'Sheet Metal Part', 51), (33, 'Assembly', 51), (34, 'Drawing', 51), (35, 'Bill Of Materials', 51),
    (36, 'Global Parameters', 51), (37, 'Custom Symbol', 51), (38, 'Part Catalog Feature', 51), (39, 'Sheet Metal Part Catalog Feature', 51),
    (52, 'Folder Class', 52);

INSERT INTO PropertyValueType (PropertyValueTypeId, PropertyValueTypeName) VALUES
    (1, 'Integer'), (2, 'Real'), (3, 'Text'), (4, 'Date'), (5, 'ItemSingleSelect'), (6, 'ItemMultiSelect'), (7, 'MultilineText');

INSERT INTO MtdProperty (PropertyId, Name, Namespace, ValueType, ItemDef, AddValuesOnTheFly) VALUES
    (1, 'PDM_DisplayName~1~DisplayName', 'PDMProperties', 3, NULL, 0),
    (2, 'Version_Comment', 'PartProperties', 7, NULL, 0),
    (3, 'description', 'PartProperties', 7, NULL, 0),
    (4, 'number', 'PartProperties', 3, NULL, 0),
    (5, 'name', 'PartProperties', 3, NULL, 0);

INSERT INTO ItemDefPropertyDef (ItemDefinitionId, PropertyDefinitionId, SetAsDisplayName, PropertySortOrder)
    SELECT d.ItemDefinitionId, p.PropertyId, 0, p.PropertyId FROM ItemDefinition d, MtdProperty p
    WHERE d.ItemDefinitionId BETWEEN 31 AND 39 AND p.PropertyId BETWEEN 2 AND 5;

INSERT INTO Item (ItemId, ParentItemId, ItemDefinitionId, Name, FileAttributes, ItemGuid, IsDelete) VALUES
    (1, 0, 3, '', 16, '00000000-0000-0000-0000-000000000001', 0),
    (2, 1, 3, 'Current', 16, '00000000-0000-0000-0000-000000000002', 0),
    (3, 2, 3, 'Recycle Bin', 16, '00000000-0000-0000-0000-000000000003', 0),
    (4, 2, 3, 'Libraries', 16, '00000000-0000-0000-0000-000000000004', 0),
    (5, 2, 3, 'Projects', 16, '00000000-0000-0000-0000-000000000005', 0),
    (6, 1, 3, '.system', 16, '00000000-0000-0000-0000-000000000006', 0),
    (7, 6, 3, '.data', 16, '00000000-0000-0000-0000-000000000007', 0),
    (8, 7, 52, '.iteminstances', 16, '00000000-0000-0000-0000-000000000008', 0),
    (9, 6, 3, '.metadata', 16, '00000000-0000-0000-0000-000000000009', 0),
    (10, 9, 3, '.propdefs', 16, '00000000-0000-0000-0000-000000000010', 0),
    (11, 9, 3, '.itemdefs', 16, '00000000-0000-0000-0000-000000000011', 0);
