namespace WelviZa.Database
{
    /// <summary>
    /// Holds the SQL text for every store operation; each method returns a fresh string and runs
    /// nothing. Callers bind the @ or $ parameters, and where a string carries {0} or {1} they must
    /// fill it with string.Format before running it, because a brace left in place is an SQL syntax
    /// error.
    /// </summary>
    public class DBContext
    {
        #region PDM_CORE

        #region UTILS

        /// <summary>
        /// Run on the same connection, right after an INSERT, to read the key SQLite gave to the
        /// new row; a call on another connection sees that connection's last insert instead.
        /// </summary>
        public string GetLastInsertedRowId()
        {
            // last_insert_rowid() is tracked per connection and returns 0 when that connection has
            // inserted nothing yet.
            return "SELECT last_insert_rowid()";
        }
        #endregion

        #region INSTANCE CONTROLLER
        #region SETTERS

        /// <summary>
        /// {0} must name the typed value column the value goes into, such as StringValue or
        /// IntValue, so that each row fills exactly one column of the set that the COALESCE reads
        /// elsewhere try in turn.
        /// </summary>
        public string SetItemInstanceProperty()
        {
            // This is a plain INSERT, so calling it twice for the same item and property adds a
            // second row; an existing value has to go through UpdateItemInstanceProperty's sibling
            // UpdateItemPropertyValue instead.
            return "INSERT INTO ItemPropertyValue (ItemId, PropertyId, {0}) VALUES (@ItemID, @PropertyID, @PropVal)";
        }
        #endregion
        #endregion

        #region CONSTITUENTS_CONTROLLER

        #region GETTERS
        /// <summary>
        /// Lists the direct children (constituents) of one assembly, skipping items marked deleted;
        /// it does not walk further down the tree.
        /// </summary>
        public string GetAllConstituents()
        {
            // Created and Modified are filled with today's date from Date(), not read from the
            // Item row, so they always show the day of the query.
            return "SELECT Constituents.ItemId, ConstituentId, Item.ParentItemID, Guid, Item.ItemDefinitionId, ItemDefinition.ItemCategoryId, \r\n                                                            Date() as Created, Date() as Modified, Item.Name, Item.FileAttributes, Item.TemplateId  \r\n                                                            FROM Constituents \r\n                                                            JOIN Item ON Constituents.ConstituentId = Item.ItemID \r\n                                                            JOIN ItemDefinition ON Item.ItemDefinitionId = ItemDefinition.ItemDefinitionId\r\n                                                            WHERE Constituents.ItemId = @ItemId AND Item.IsDelete IS NOT TRUE";
        }

        /// <summary>
        /// Counts constituent links across every assembly, not for one item; a part used by three
        /// assemblies adds 3.
        /// </summary>
        public string GetAllConstituentsCount()
        {
            // IsDelete IS NOT TRUE also keeps rows where IsDelete is NULL, which a plain IsDelete
            // = 0 test would drop.
            return "SELECT COUNT(*) FROM Constituents JOIN Item ON Constituents.ConstituentId = Item.ItemID WHERE Item.IsDelete IS NOT TRUE";
        }

        /// <summary>
        /// Returns one link row when the part is a live constituent of the given assembly, and no
        /// row when the link is missing or the part is marked deleted.
        /// </summary>
        public string GetConstituentProperties()
        {
            return "SELECT Constituents.ItemId, ConstituentId, Guid, Date() as Created, Date() as Modified, Item.Name FROM Constituents \r\n                                                                JOIN Item ON Constituents.ConstituentId = Item.ItemID \r\n                                                                WHERE (Constituents.ItemId = @itemId AND Constituents.ConstituentId = @constituentId AND Item.IsDelete IS NOT TRUE);";
        }
        #endregion

        #region OTHERS (NotSorted)
        /// <summary>
        /// Removes the link for every revision version of the pair, since ItemRvrVersion is not in
        /// the filter; DeleteConstituentByItem is the one that removes a single version.
        /// </summary>
        public string DeleteConstituent()
        {
            return "DELETE FROM Constituents WHERE ItemId = @ItemId AND ConstituentId = @ConstituentId";
        }

        public string GetAllUpdatedItems()
        {
            // Both halves report ItemCategoryId as the fixed value 3 whatever the real category
            // is, so callers treat each row as a folder.
            return @"SELECT 
	                                                         DISTINCT P.ItemId 
	                                                        , P.ParentItemId 
	                                                        , P.ItemDefinitionId 
	                                                        , 3 as ItemCategoryId  
	                                                        , P.Name 
	                                                        , P.Created 
	                                                        , P.Modified                        
	                                                        , P.FileAttributes
	                                                        , P.ItemGuid
	                                                        , P.TemplateId
	                                                        FROM Item I
	                                                        INNER JOIN Item P ON I.ParentItemId = P.ItemId
	                                                        INNER JOIN ItemDefinition ON I.ItemDefinitionId = ItemDefinition.ItemDefinitionId
	                                                        WHERE ItemDefinition.ItemCategoryId IN (2, 51) AND I.Modified > @sinceTime
	
	                                                        UNION ALL
	
                                                        SELECT 
	                                                         I.ItemId 
	                                                        , I.ParentItemId 
	                                                        , I.ItemDefinitionId 
	                                                        , 3 as ItemCategoryId  
	                                                        , I.Name 
	                                                        , I.Created 
	                                                        , I.Modified                        
	                                                        , I.FileAttributes
	                                                        , I.ItemGuid
	                                                        , I.TemplateId
	                                                        FROM Item I
	                                                        INNER JOIN ItemDefinition ON I.ItemDefinitionId = ItemDefinition.ItemDefinitionId
	                                                        WHERE ItemCategoryId IN (3, 52) AND I.Modified > @sinceTime";
        }
        public string GetAllWhereUsed(bool includeDeleted = false)
        {
            // The two forms differ in more than the deleted filter: the default one also orders by
            // ConstituentId and groups by (ItemId, ConstituentId), while the other drops rows with
            // no ItemGuid and groups the other way round.
            if (!includeDeleted)
            {
                // The version limit applies only to the first level; the recursive step follows
                // every link, so parents higher up are found at any version. If the links ever
                // form a cycle, UNION ALL keeps the recursion going without end.
                return @"with ITM as
		                                (SELECT   Constituents.ItemId, Constituents.ConstituentId, Item.ParentItemID, Item.ItemDefinitionId, 2 as ItemCategoryId, Item.Created, Item.Modified, 
				                                Item.Name, Item.FileAttributes, Item.ItemGuid , Item.TemplateId, Constituents.ConstituentRvrVersion
					                                FROM Constituents 
					                                JOIN Item ON Constituents.ItemId = Item.ItemID 
					                                WHERE Constituents.ConstituentId = @ItemId AND ConstituentRvrVersion <= @RvrVersion
					                                AND Item.IsDelete IS NOT TRUE 
	                                 UNION ALL
	                                 SELECT c.ItemId, c.ConstituentId, i.ParentItemId, i.ItemDefinitionId, 2 as ItemCategoryId, i.Created, i.Modified, i.Name, i.FileAttributes, i.ItemGuid, i.TemplateId, c.ConstituentRvrVersion
			                                from Constituents c
			                                INNER JOIN Item i ON c.ItemId = i.ItemId
			                                INNER JOIN ITM ON c.ConstituentId = ITM.ItemId
	                )
                SELECT *, max(ConstituentRvrVersion) FROM ITM GROUP BY ItemId, ConstituentId ORDER by ConstituentId";
            }
            else
            {
                // Deleted parents stay in this form; only rows with a NULL ItemGuid are dropped,
                // and no ORDER BY is given, so row order is not fixed.
                return @"with ITM as
		                                (SELECT   Constituents.ItemId, Constituents.ConstituentId, Item.ParentItemID, Item.ItemDefinitionId, 2 as ItemCategoryId, Item.Created, Item.Modified, 
				                                Item.Name, Item.FileAttributes, Item.ItemGuid , Item.TemplateId, Constituents.ConstituentRvrVersion
					                                FROM Constituents 
					                                JOIN Item ON Constituents.ItemId = Item.ItemID 
					                                WHERE Constituents.ConstituentId = @ItemId AND ConstituentRvrVersion <= @RvrVersion
	                                 UNION ALL
	                                 SELECT c.ItemId, c.ConstituentId, i.ParentItemId, i.ItemDefinitionId, 2 as ItemCategoryId, i.Created, i.Modified, i.Name, i.FileAttributes, i.ItemGuid, i.TemplateId, c.ConstituentRvrVersion
			                                from Constituents c
			                                INNER JOIN Item i ON c.ItemId = i.ItemId
			                                INNER JOIN ITM ON c.ConstituentId = ITM.ItemId
	                )
                SELECT *, max(ConstituentRvrVersion) FROM ITM WHERE ItemGuid IS NOT NULL GROUP BY ConstituentId, ItemId";
            }
        }

        public string GetWhereUsed()
        {
            // The row-value IN compares the (ItemId, ItemRvrVersion) pair, which needs SQLite 3.15
            // or later. Deleted parents are not filtered out here.
            return @"SELECT Constituents.ItemId, Constituents.ConstituentId, Item.ParentItemID, Item.ItemDefinitionId, 2 as ItemCategoryId, Item.Created, Item.Modified, 
					                                Item.Name, Item.FileAttributes, Item.ItemGuid , Item.TemplateId, Constituents.ConstituentRvrVersion
					                                FROM Constituents 
					                                JOIN Item ON Constituents.ItemId = Item.ItemID 
                    where ConstituentId = @ItemId and(Constituents.ItemId, ItemRvrVersion) in 
                    (SELECT Constituents.ItemId, max(ItemRvrVersion) from Constituents group by Constituents.ItemId)";
        }

        /// <summary>
        /// Like GetAllWhereUsed, except that at every level only links written by a parent's
        /// current version (ItemRvrVersion = Item.RvrVersion) count, and deleted parents are
        /// skipped.
        /// </summary>
        public string GetAllWhereUsedCurrent()
        {
            // There is no GROUP BY, so a parent reached by two paths comes back twice; callers
            // must allow for repeated rows.
            return @"with ITM as
		                                (SELECT   Constituents.ItemId, Constituents.ConstituentId, Item.ParentItemID, Item.ItemDefinitionId, 2 as ItemCategoryId, Item.Created, Item.Modified, 
				                                Item.Name, Item.FileAttributes, Item.ItemGuid , Item.TemplateId, Item.RvrVersion, Constituents.ItemRvrVersion, Constituents.ConstituentRvrVersion
					                                FROM Constituents 
					                                JOIN Item ON Constituents.ItemId = Item.ItemID 
					                                WHERE Constituents.ConstituentId = @ItemId AND ConstituentRvrVersion <= @RvrVersion
                                                    AND ItemRvrVersion = RvrVersion
					                                AND Item.IsDelete IS NOT TRUE 
	                                 UNION ALL
	                                 SELECT c.ItemId, c.ConstituentId, i.ParentItemId, i.ItemDefinitionId, 2 as ItemCategoryId, i.Created, i.Modified, i.Name, i.FileAttributes, i.ItemGuid, i.TemplateId, i.RvrVersion, c.ItemRvrVersion, c.ConstituentRvrVersion
			                                from Constituents c
			                                INNER JOIN Item i ON c.ItemId = i.ItemId
			                                INNER JOIN ITM ON c.ConstituentId = ITM.ItemId
                                            WHERE c.ItemRvrVersion = i.RvrVersion
                                            AND i.IsDelete IS NOT TRUE
	                )
                SELECT * FROM ITM";
        }

        /// <summary>
        /// {0} and {1} must each be a non-empty, comma-separated list of category ids to leave out;
        /// an empty list gives "NOT IN ()", which some SQL engines reject.
        /// </summary>
        public string GetAllItemInstancesByItemDefinitionByInstanceParentId()
        {
            // DisplayName is taken from the item's StringValue for the property named
            // @displayNamePropertyName; it is NULL when that value is missing. If an item has more
            // than one such row, SQLite uses the first it finds.
            return @"SELECT *,
                                                                                                (SELECT ItemPropertyValue.StringValue from ItemPropertyValue 
	                                                                                            JOIN MtdProperty ON MtdProperty.PropertyId = ItemPropertyValue.PropertyId 
	                                                                                            WHERE MtdProperty.Name = @displayNamePropertyName AND ItemPropertyValue.ItemId = Item.ItemId) as DisplayName
                                                                                            FROM Item 
                                                                                            JOIN ItemDefinition ON Item.ItemDefinitionId = ItemDefinition.ItemDefinitionId 
                                                                                            WHERE (ItemDefinition.ItemCategoryId NOT IN ({0}) AND ItemDefinition.ItemCategoryId NOT IN ({1})) AND Item.ItemDefinitionId = @ItemDefinitionId AND ParentItemId = @instanceParentId";
        }

        public string GetAllItemInstancesByPropertyDefinition()
        {
            // Only items below item 1 are reached. The path is cast to nvarchar(255), but SQLite
            // ignores the length and never cuts the text.
            return @"with itm as 
                                                                        (
	                                                                        SELECT a.ItemId, a.ParentItemId, a.Name, a.Name as InstancePath,
	                                                                        a.ItemDefinitionId, a.ParentItemId, a.FileAttributes, a.ItemGuid, a.ItemSortOrder
	                                                                        FROM Item a
	                                                                        where a.ParentItemId = 1
	                                                                        union all 
	                                                                        SELECT x.ItemId, x.ParentItemId, x.Name, CAST(itm.InstancePath || '/' || x.Name as nvarchar(255)),
	                                                                        x.ItemDefinitionId, x.ParentItemId, x.FileAttributes, x.ItemGuid, x.ItemSortOrder
	                                                                        FROM Item x
	                                                                        inner join itm on x.ParentItemId = itm.ItemId
                                                                        )
                                                                        select itm.ItemId, itm.ParentItemId, itm.Name, itm.InstancePath,
	                                                                        itm.ItemDefinitionId, itm.ParentItemId, itm.FileAttributes, itm.ItemGuid, itm.ItemSortOrder,
	                                                                        (SELECT d.StringValue from ItemPropertyValue d 
	                                                                        JOIN MtdProperty e ON e.PropertyId = d.PropertyId 
	                                                                        WHERE e.Name = @displayNamePropertyName AND d.ItemId = itm.ItemId) as DisplayName
                                                                        from itm
                                                                        JOIN ItemPropertyValue b ON b.ItemId = itm.ItemId 
                                                                        JOIN MtdProperty c ON c.PropertyId = b.PropertyId 
                                                                        where c.PropertyId = @filterPropertyId";
        }

        public string GetAllReferringItemsByInstances()
        {
            // There is one row per referring property value; an item that points to @ItemId
            // through two properties comes back twice with different PropertyId.
            return @"with itm as 
                                                                    (
	                                                                    SELECT a.ItemId, a.ParentItemId, a.Name, a.Name as InstancePath,
	                                                                    a.ItemDefinitionId, a.ParentItemId, a.FileAttributes, a.ItemGuid, a.ItemSortOrder
	                                                                    FROM Item a
	                                                                    where a.ParentItemId = 1
	                                                                    union all 
	                                                                    SELECT x.ItemId, x.ParentItemId, x.Name, CAST(itm.InstancePath || '/' || x.Name as nvarchar(255)),
	                                                                    x.ItemDefinitionId, x.ParentItemId, x.FileAttributes, x.ItemGuid, x.ItemSortOrder
	                                                                    FROM Item x
	                                                                    inner join itm on x.ParentItemId = itm.ItemId
                                                                    )
                                                                    SELECT itm.ItemId, itm.Name,ItemPropertyValue.PropertyId, itm.ItemDefinitionId, itm.ParentItemId, itm.FileAttributes, itm.ItemGuid, itm.ItemSortOrder,itm.InstancePath,
	                                                                    (SELECT ItemPropertyValue.StringValue from ItemPropertyValue 
	                                                                    JOIN MtdProperty ON MtdProperty.PropertyId = ItemPropertyValue.PropertyId 
	                                                                    WHERE MtdProperty.Name = @displayNamePropertyName AND ItemPropertyValue.ItemId = itm.ItemId) as DisplayName
                                                                    from itm JOIN ItemPropertyValue ON itm.ItemId = ItemPropertyValue.ItemId WHERE ItemPropertyValue.ObjectValue =  @ItemId";
        }
        /// <summary>
        /// {0} is the whole SET list and {1} the item id, both placed into the text as-is; ItemId
        /// is not bound as a parameter here.
        /// </summary>
        public string UpdateItemInstance()
        {
            return "UPDATE Item SET {0} WHERE ItemId = {1}";
        }

        /// <summary>
        /// Moves and renames in a single statement so the item never sits under its new parent with
        /// its old name.
        /// </summary>
        public string UpdateItemParent()
        {
            return "UPDATE Item SET Name = @Name, ParentItemId = @Parent \r\n                                                            WHERE ItemId = @ItemID";
        }

        /// <summary>
        /// Removes every lock on the item, shared and exclusive, whatever its token.
        /// </summary>
        public string DeleteItemInstanceLock()
        {
            return "DELETE FROM Lock WHERE ItemID = @ItemID";
        }

        public string GetAllItemInstances()
        {
            return "SELECT *,\r\n                                                            (SELECT ItemPropertyValue.StringValue from ItemPropertyValue \r\n\t                                                        JOIN MtdProperty ON MtdProperty.PropertyId = ItemPropertyValue.PropertyId \r\n\t                                                        WHERE MtdProperty.Name = @displayNamePropertyName AND ItemPropertyValue.ItemId = Item.ItemId) as DisplayName\r\n                                                        FROM Item \r\n                                                        JOIN ItemDefinition ON Item.ItemDefinitionId = ItemDefinition.ItemDefinitionId \r\n                                                        WHERE (ItemDefinition.ItemCategoryId NOT IN ({0}) AND ItemDefinition.ItemCategoryId NOT IN ({1})) AND ParentItemId = @ParentItemId";
        }

        public string GetItemInstancesSinceTime()
        {
            return "SELECT COUNT(*) from Item WHERE ItemId = @ItemId AND Modified > @sinceTime";
        }

        public string GetDefaultItemDefinitionId()
        {
            return "SELECT ItemDefinitionId, ItemDefinitionName, ItemCategoryId, ItemDefinitionIcon FROM ItemDefinition WHERE ItemDefinitionName = @UNKNOWN_VALUE";
        }

        /// <summary>
        /// ItemId is NULL, so SQLite gives the next rowid; read it with GetLastInsertedRowId. Both
        /// timestamps use STRFTIME with %f to keep milliseconds, so Modified sorts correctly
        /// against later writes.
        /// </summary>
        public string CreateNewItemInstance()
        {
            return "INSERT INTO Item(\r\n                      ItemId\r\n                    , ItemDefinitionId\r\n                    , Name\r\n                    , Created\r\n                    , Modified\r\n                    , ParentItemId\r\n                    , Comment\r\n                    , CreatorDisplayName\r\n                    , AutoVersion\r\n                    , AutoCheckedOut\r\n                    , TotalContentLength\r\n                    , FileAttributes\r\n                    )\r\n                VALUES(\r\n                     NULL\r\n                    , @ItemDefinition\r\n                   , @Name\r\n                   , STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW')\r\n                   , STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW')\r\n                   , @Parent\r\n                   , ''\r\n                   , @CreatorDisplayName\r\n                   , 0\r\n                   , 0\r\n                   , 0\r\n                   , @FileAttributes\r\n                   )";
        }

        public string GetItemInstanceProperty()
        {
            return "SELECT PropertyId, Name, ValueType, '' as PropertyValueTypeName, ItemDef, Namespace, Date() as Created, Date() as Modified, PropertyIcon, AddValuesOnTheFly FROM MtdProperty WHERE Name = $Name";
        }

        /// <summary>
        /// Matches on Name alone, so items with the same name under different parents all come
        /// back.
        /// </summary>
        public string GetItemInstanceDefinition()
        {
            return "SELECT * FROM Item JOIN ItemDefinition ON Item.ItemDefinitionId = ItemDefinition.ItemDefinitionId WHERE Name = @targetItem";
        }

        public string UpdateInstanceReferenceDisplayName()
        {
            // The inner SELECT gives NULL when @ItemId has no property-1 value, and the referring
            // rows are then set to NULL.
            return @"UPDATE ItemPropertyValue SET StringValue = 
                                                                        (select ItemPropertyValue.StringValue  from ItemPropertyValue WHERE ItemPropertyValue.ItemId = @ItemId AND ItemPropertyValue.PropertyId='1')
                                                                        WHERE PropertyId = '1' AND ItemPropertyValue.ItemId 
                                                                        in (select Item.ItemId from Item
                                                                        INNER JOIN ItemDefinition on ItemDefinition.ItemDefinitionId = Item.ItemDefinitionId 
                                                                        INNER JOIN ItemDefPropertyDef on ItemDefPropertyDef.ItemDefinitionId = Item.ItemDefinitionId 
                                                                        INNER JOIN ItemPropertyValue on ItemPropertyValue.ItemId = Item.ItemId 
                                                                        WHERE ItemDefPropertyDef.SetAsDisplayName = TRUE AND ItemPropertyValue.ObjectValue = @ItemId)";
        }
        #endregion
        #endregion

        #region ITEMCATEGORY_CONTROLLER
        /// <summary>
        /// Returns every category with no filter or ordering.
        /// </summary>
        public string GetAllItemcategory()
        {
            return "SELECT ItemCategoryId, ItemCategoryName from ItemCategory";
        }

        public string GetItemCategoryCount()
        {
            return "SELECT COUNT(*) FROM ItemCategory";
        }

        /// <summary>
        /// {0} is the column list and {1} the matching value list; both must have the same number
        /// of entries, in the same order.
        /// </summary>
        public string CreateNewItemCategory()
        {
            return "INSERT INTO Itemcategory ({0}) VALUES ({1})";
        }

        public string GetItemCategoryDefintion()
        {
            return "SELECT ItemCategoryId, ItemCategoryName from ItemCategory WHERE ItemCategoryName = @ItemCategoryName";
        }

        public string RenameItemCategory()
        {
            return "UPDATE ItemCategory SET ItemCategoryName = @NewName WHERE ItemCategoryId = @ItemCategoryId";
        }

        public string UpdateItemCategory()
        {
            return "UPDATE ItemCategory SET {0} WHERE ItemCategoryId = @ItemCategoryId";
        }

        public string DeleteItemCategory()
        {
            return "DELETE FROM ItemCategory WHERE ItemCategoryId = @catId";
        }
        #endregion

        #region ITEMDEFINITION_CONTROLLER

        public string GetItemDefinitonWithFilter()
        {
            return "SELECT ItemDefinitionId, ItemDefinitionName, ItemCategoryId, ItemDefinitionIcon FROM ItemDefinition WHERE ItemCategoryId = @filterCategory";
        }

        /// <summary>
        /// {0} and {1} are the column and value lists, as in CreateNewItemCategory.
        /// </summary>
        public string AddNewItemDefinition()
        {
            return "INSERT INTO ItemDefinition ({0}) VALUES ({1})";
        }

        public string GetAllItemDefinition()
        {
            return "SELECT ItemDefinitionId, ItemDefinitionName, ItemCategoryId, ItemDefinitionIcon FROM ItemDefinition";
        }

        public string GetItemDefinitionSinceTime()
        {
            return "SELECT COUNT(*) from Item WHERE ItemId = @ItemId AND Modified > @sinceTime";
        }

        public string GetAllItemDefinitionCount()
        {
            return "SELECT COUNT(*) FROM ItemDefinition";
        }

        /// <summary>
        /// Stamps ModifiedDateTime along with the rename so change checks see the new name.
        /// </summary>
        public string UpdateItemDefinitionName()
        {
            return "UPDATE ItemDefinition SET ItemDefinitionName = @NewName, ModifiedDateTime = STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW') WHERE ItemDefinitionId = @ItemDefinitionId";
        }

        /// <summary>
        /// PropVal takes the first non-NULL of ObjectValue, IntValue, FloatValue, StringValue and
        /// DateValue, and falls back to '' when all are NULL.
        /// </summary>
        public string GetItemDefinitionProperty()
        {
            return "SELECT MtdProperty.Name as Name, MtdProperty.Namespace as Namespace, \r\n                                                                    COALESCE(ObjectValue, IntValue, FloatValue, StringValue, DateValue, '') as PropVal \r\n                                                                    FROM ItemDefPropertyDef \r\n                                                                    INNER JOIN MtdProperty ON ItemDefPropertyDef.PropertyDefinitionId = MtdProperty.PropertyId \r\n                                                                    WHERE ItemDefPropertyDef.ItemDefinitionId = @ItemDefId";
        }


        /// <summary>
        /// {0} is the full SET list; ModifiedDateTime is not touched unless the caller adds it.
        /// </summary>
        public string UpdateItemDefinitionProperty()
        {
            return "UPDATE ItemDefinition SET {0} WHERE ItemDefinitionId = @ItemDefinitionId";
        }

        /// <summary>
        /// Writes the default value as text in StringValue whatever the property's value type.
        /// </summary>
        public string UpdateItemDefPropDefValues()
        {
            return "UPDATE ItemDefPropertyDef \r\n                                                                    SET StringValue = @ItemDefValue \r\n                                                                    WHERE ItemDefPropertyDef.ItemDefinitionId = @ItemDefinitionId \r\n                                                                    AND ItemDefPropertyDef.PropertyDefinitionId = @PropertyDefinitionId";
        }

        /// <summary>
        /// Only the definition row goes; its ItemDefPropertyDef links are removed by
        /// DeleteItemDefPropertyDefByItemDefinition.
        /// </summary>
        public string DeleteItemDefinition()
        {
            return "DELETE FROM ItemDefinition WHERE ItemDefinitionId = @ItemDefinitionId";
        }

        public string GetItemDefinitionClassByPropertyId()
        {
            return "SELECT ItemDefinition.ItemDefinitionName, ItemDefinition.ItemDefinitionId, ItemDefinition.ItemCategoryId, ItemDefinition.ItemDefinitionIcon\r\n                                                                    FROM ItemDefinition JOIN ItemDefPropertyDef ON ItemDefPropertyDef.ItemDefinitionId = ItemDefinition.ItemDefinitionId \r\n                                                                    WHERE ItemDefPropertyDef.PropertyDefinitionId = @filterPropertyId";
        }        

        public string UpdateItemDefinitionModifiedDate()
        {
            return  "UPDATE ItemDefinition SET ModifiedDateTime = STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW') WHERE ItemDefinitionId = @ItemDefinitionId";
        }
        #endregion

        #region PDMPROPERTY_CONTROLLER
        /// <summary>
        /// The inner JOIN drops properties whose ValueType has no PropertyValueType row.
        /// </summary>
        public string GetPDMPropertyByValueType()
        {
            return "SELECT PropertyId, ValueType, PropertyValueType.PropertyValueTypeName, ItemDef, Name, Date() as Created, Date() as Modified, Namespace, PropertyIcon, AddValuesOnTheFly \r\n                                                                FROM MtdProperty \r\n                                                                JOIN PropertyValueType ON MtdProperty.ValueType = PropertyValueType.PropertyValueTypeId \r\n                                                                WHERE MtdProperty.ValueType = @filterValueType";
        }

        public string GetPDMPropertyByItemDef()
        {
            return "SELECT PropertyId, ValueType, PropertyValueType.PropertyValueTypeName, ItemDef, Name, Date() as Created, Date() as Modified,\r\n                                                                ItemDefPropertyDef.PropertySortOrder, ItemDefPropertyDef.SetAsDisplayname,\r\n                                                                MtdProperty.PropertyIcon, MtdProperty.AddValuesOnTheFly, MtdProperty.Namespace\r\n                                                                FROM ItemDefPropertyDef \r\n                                                                JOIN MtdProperty ON ItemDefPropertyDef.PropertyDefinitionId = MtdProperty.PropertyId \r\n                                                                JOIN PropertyValueType ON MtdProperty.ValueType = PropertyValueType.PropertyValueTypeId \r\n                                                                WHERE ItemDefPropertyDef.ItemDefinitionId = @filterItemDef";
        }

        public string GetPDMProperty()
        {
            return "SELECT PropertyId, ValueType, PropertyValueType.PropertyValueTypeName, ItemDef, Name, Date() as Created, Date() as Modified, Namespace, PropertyIcon, AddValuesOnTheFly \r\n                                                    FROM MtdProperty \r\n                                                    JOIN PropertyValueType ON MtdProperty.ValueType = PropertyValueType.PropertyValueTypeId";
        }

        public string GetPDMPropertyCount()
        {
            return "SELECT COUNT(*) FROM MtdProperty";
        }

        /// <summary>
        /// Same item change check as GetItemInstancesSinceTime; it does not read MtdProperty.
        /// </summary>
        public string GetPDMPropertyCountSinceTime()
        {
            return "SELECT COUNT(*) from Item WHERE ItemId = @ItemId AND Modified > @sinceTime";
        }

        /// <summary>
        /// {0} and {1} are the column and value lists, as in CreateNewItemCategory.
        /// </summary>
        public string AddNewPDMProperty()
        {
            return "INSERT INTO MtdProperty ({0}) VALUES ({1})";
        }

        public string UpdatePDMPropertyName()
        {
            return "UPDATE MtdProperty SET Name = @NewName, ModifiedDateTime = STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW') WHERE PropertyId = @PropertyId";
        }

        public string UpdatePDMProperty()
        {
            // {0} is the full SET list; ModifiedDateTime is not set unless the caller adds it.
            return "UPDATE MtdProperty SET {0} WHERE PropertyId = @PropertyId";
        }

        public string UpdatePropertyDefinitionModifiedDate()
        {
            return "UPDATE MtdProperty SET ModifiedDateTime = STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW') WHERE PropertyId = @PropertyId";
        }

        public string DeletePDMProperty()
        {
            // Only the property row goes; values in ItemPropertyValue and links in
            // ItemDefPropertyDef stay.
            return "DELETE FROM MtdProperty WHERE PropertyId = @PropertyId";
        }
        #endregion

        #region PROPERTYVALUETYPE_CONTROLLER
        public string UpdatePropertyValueTypeName()
        {
            return "UPDATE PropertyValueType SET PropertyValueTypeName = @NewName WHERE PropertyValueTypeId = @PropertyValueTypeId";
        }

        public string UpdatePropertyValueType()
        {
            // {0} is the full SET list for the type row.
            return "UPDATE PropertyValueType SET {0} WHERE PropertyValueTypeId = @PropertyValueTypeId";
        }

        public string DeletePropertyValueType()
        {
            return "DELETE FROM PropertyValueType WHERE PropertyValueTypeId = @PropertyValueTypeId";
        }

        public string GetAllPropertyValueType()
        {
            return "SELECT PropertyValueTypeId, PropertyValueTypeName from PropertyValueType";
        }

        public string GetPropertyValueTypeCount()
        {
            return "SELECT COUNT(*) FROM PropertyValueType";
        }

        public string AddNewPropertyvalueType()
        {
            // {0} and {1} are the column and value lists, as in CreateNewItemCategory.
            return "INSERT INTO PropertyValueType ({0}) VALUES ({1})";
        }
        #endregion

        #region PROPERTY_CONTROLLER

        /// <summary>
        /// Merges the item's own values with its definition's defaults: the first half prefers an
        /// item value and falls back to the default, and the second half adds item values for
        /// properties the definition lacks.
        /// </summary>
        public string GetAllItemProperties()
        {
            // The first half falls back to '' and the second half does not, so a property set on
            // the item with all value columns NULL can show up twice, once with '' and once with
            // NULL, because UNION only drops exact duplicates.
            return "SELECT @ItemID as Item, MtdProperty.Name as Name, MtdProperty.Namespace as Namespace, \r\n                                                            COALESCE(\r\n                                                            COALESCE(ItemPropertyValue.ObjectValue, ItemPropertyValue.IntValue, ItemPropertyValue.FloatValue, ItemPropertyValue.StringValue, ItemPropertyValue.DateValue),\r\n                                                            COALESCE(ItemDefPropertyDef.ObjectValue, ItemDefPropertyDef.IntValue, ItemDefPropertyDef.FloatValue, ItemDefPropertyDef.StringValue, ItemDefPropertyDef.DateValue), '') as PropVal \r\n                                                            FROM ItemDefPropertyDef\r\n                                                            LEFT JOIN ItemPropertyValue ON ItemDefPropertyDef.PropertyDefinitionId = ItemPropertyValue.PropertyId AND ItemId = @ItemID\r\n                                                            JOIN MtdProperty ON ItemDefPropertyDef.PropertyDefinitionId = MtdProperty.PropertyId\r\n                                                            WHERE ItemDefinitionId = @ItemDefinitionID\r\n                                                            UNION\r\n                                                            SELECT @ItemID as Item, MtdProperty.Name as Name, MtdProperty.Namespace as Namespace,\r\n                                                            COALESCE(ItemPropertyValue.ObjectValue, ItemPropertyValue.IntValue, ItemPropertyValue.FloatValue, ItemPropertyValue.StringValue, ItemPropertyValue.DateValue) as PropVal\r\n                                                            FROM ItemPropertyValue \r\n                                                            JOIN MtdProperty ON MtdProperty.PropertyId = ItemPropertyValue.PropertyId \r\n                                                            WHERE ItemId = @ItemID";
        }
             
        public string GetAllItemPropertiesForFolderContents()
        {
            // The defaults half always reads definitions 2, 3 and 31 to 39, whatever definitions
            // the children use.
            return @"WITH ITEMS as (SELECT item.ItemId FROM Item WHERE ParentItemId = @ParentId)
                                                                            SELECT 0 as Item, ItemDefPropertyDef.ItemDefinitionId, MtdProperty.Name as Name, MtdProperty.Namespace as Namespace, 
		                                                                            COALESCE(COALESCE(ItemDefPropertyDef.ObjectValue, ItemDefPropertyDef.IntValue, ItemDefPropertyDef.FloatValue, ItemDefPropertyDef.StringValue, ItemDefPropertyDef.DateValue), '') as PropVal 
		                                                                            FROM ItemDefPropertyDef
		                                                                            JOIN MtdProperty ON ItemDefPropertyDef.PropertyDefinitionId = MtdProperty.PropertyId
		                                                                            WHERE ItemDefPropertyDef.ItemDefinitionId IN (2,3,31,32,33,34,35,36,37,38,39) 
		                                                                            UNION
		                                                                            SELECT Item.ItemID as Item, Item.ItemDefinitionId, MtdProperty.Name as Name, MtdProperty.Namespace as Namespace,
                                                                                                                                        COALESCE(ItemPropertyValue.ObjectValue, ItemPropertyValue.IntValue, ItemPropertyValue.FloatValue, ItemPropertyValue.StringValue, ItemPropertyValue.DateValue) as PropVal
                                                                                                                                        FROM ItemPropertyValue 
                                                                                                                                        JOIN MtdProperty ON MtdProperty.PropertyId = ItemPropertyValue.PropertyId 
			                                                                            JOIN Item ON ItemPropertyValue.ItemId = Item.ItemId
                                                                                                                                        WHERE Item.ItemId IN ITEMS";
        }

        /// <summary>
        /// Returns every VersionId of the item, in no fixed order.
        /// </summary>
        public string GetItemVersion()
        {
            return "SELECT VersionId\r\n                                                      FROM Version\r\n                                                      WHERE ItemId = @ItemId";
        }

        public string SetItemContent()
        {
            return "UPDATE Item\r\n                                                      SET\r\n                                                          Modified = STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW'),\r\n                                                          TotalContentLength = CASE WHEN @TotalContentLength >= 0 THEN @TotalContentLength ELSE 0 END,\r\n                                                          ContentType = @ContentType,\r\n                                                          Content = CASE WHEN @ResetContent = 1 THEN 0x0 ELSE Content END,\r\n                                                          SerialNumber = IFNULL(SerialNumber, 0) + 1\r\n                                                      WHERE ItemId = @ItemId";
        }

        public string CheckItemConstituentExists()
        {
            return @"SELECT EXISTS(select* from Constituents where ConstituentId = @ItemId and (ItemId, ItemRvrVersion) in
                                                            (SELECT ItemId, max(ItemRvrVersion) from Constituents group by ItemId)) as IsReferred";
        }

        /// <summary>
        /// Snapshots the item's current row into a new Version, so it must run before the Item row
        /// is changed.
        /// </summary>
        public string CreateItemVersion()
        {
            // VersionId is NULL so SQLite gives the key. A NULL @CreatorDisplayName keeps the
            // item's own name, and a NULL SerialNumber is saved as 1.
            return @"INSERT INTO Version
                                                         (ItemId,
                                                          VersionId,
                                                          VersionNumber,
                                                          Name,
                                                          Comment,
                                                          CreatorDisplayName,
                                                          Content,
                                                          ContentType,
                                                          Created,
                                                          SerialNumber,
                                                          Image,
                                                          ItemGuid,
                                                          RvrVersion)
                                                      SELECT
                                                          @ItemId,
                                                          NULL,
                                                          @VersionNumber,
                                                          Name,
                                                          Comment,
                                                          ifnull(@CreatorDisplayName, CreatorDisplayName),
                                                          Content,
                                                          ContentType,
                                                          STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW'),
                                                          COALESCE(SerialNumber, 1),
                                                          Image,
                                                          ItemGuid,
                                                          RvrVersion
                                                      FROM Item
                                                      WHERE ItemId = @ItemId";
        }

        /// <summary>
        /// Clears the item comment to '' regardless of any parameter; the text to keep is expected
        /// to be in the version already.
        /// </summary>
        public string UpdateItemComment()
        {
            return "UPDATE Item SET Comment = '' WHERE ItemId = @ItemId";
        }

        public string CopyVersionProperty() {
            return @"INSERT INTO VersionPropertyValue (VersionId, PropertyId, ObjectValue, IntValue, FloatValue, StringValue, DateValue)
                                                        SELECT @VersionId, PropertyId, ObjectValue, IntValue, FloatValue, StringValue, DateValue
                                                        FROM ItemPropertyValue 
                                                        WHERE ItemId = @ItemId";
        }

        /// <summary>
        /// Removes every property value of the item; CopyItemPropertyValue then refills them from a
        /// version.
        /// </summary>
        public string DeleteItemPropertyValue() {
            return "DELETE FROM ItemPropertyValue WHERE ItemId = @ItemId";
        }

        public string CopyItemPropertyValue() {
            return @"INSERT INTO ItemPropertyValue(ItemId, PropertyId, ObjectValue, IntValue, FloatValue, StringValue, DateValue) 
                                                            SELECT @ItemId, PropertyId, ObjectValue, IntValue, FloatValue, StringValue, DateValue
                                                            FROM VersionPropertyValue 
                                                            WHERE VersionId = @VersionId";
        }

        public string UpdateItemContent()
        {
            return @"UPDATE Item
                                                       SET Content = (SELECT Content FROM [Version] WHERE VersionId = @VersionId)
                                                       WHERE ItemId = @ItemId";
        }

        public string CopyItemVersion() {
            // Nothing is inserted when @VersionId belongs to another item, because the join needs
            // v.ItemId = i.ItemId.
            return @"INSERT INTO Version(
                                                       ItemId,
                                                       VersionId,
                                                       VersionNumber,
                                                       Name,
                                                       Comment,
                                                       CreatorDisplayName,
                                                       Content,
                                                       ContentType,
                                                       Created,
                                                       SerialNumber,
                                                       Image,
                                                       ItemGuid,
                                                       RvrVersion
                                                       )
                                                   SELECT 
                                                       @ItemId,
                                                       NULL,
                                                       @VersionNumber,
                                                       i.Name,
                                                       v.Comment,
                                                       i.CreatorDisplayName,
                                                       v.Content,
                                                       i.ContentType,
                                                       STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW'),
                                                       v.SerialNumber,
                                                       v.Image,
                                                       v.ItemGuid,
                                                       @NewRvrVersion
                                                   FROM Item i
                                                   INNER JOIN [Version] v ON v.ItemId = i.ItemId
                                                   WHERE i.ItemId = @ItemId AND v.VersionId = @VersionId";
        }

        public string UpdateItemContentByVersion() {
            return @"UPDATE Item
                                                                    SET Content = v.Content, SerialNumber = v.SerialNumber, Image = v.Image
                                                                    FROM (SELECT * FROM Version WHERE VersionId = @VersionId) AS v
                                                                    WHERE Item.ItemId = v.ItemId AND Item.ItemId = @ItemId";
        }

        public string AddVersionPropertyByVersionId() {
            return @"INSERT INTO VersionPropertyValue(VersionId, PropertyId, ObjectValue, IntValue, FloatValue, StringValue, DateValue)
                                                                    SELECT @NewVerId, PropertyId, ObjectValue, IntValue, FloatValue, StringValue, DateValue
                                                                    FROM VersionPropertyValue 
                                                                    WHERE VersionId = @VersionId";
        }

        /// <summary>
        /// Makes a version 0 with SerialNumber 0 from the item's current row; the version number
        /// does not go up, so calling it twice gives two version-0 rows.
        /// </summary>
        public string AddVersionByItem() {
            return @"INSERT INTO Version(
                                                          ItemId,
                                                          VersionId,
                                                          VersionNumber,
                                                          Name,
                                                          Comment,
                                                          CreatorDisplayName,
                                                          Content,
                                                          ContentType,
                                                          Created,
                                                          SerialNumber,
                                                          Image,
                                                          ItemGuid,
                                                          RvrVersion)
                                                       SELECT
                                                          @ItemId,
                                                          NULL,
                                                          0,
                                                          Name,
                                                          Comment,
                                                          @CreatorDisplayName,
                                                          Content,
                                                          ContentType,
                                                          STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW'),
                                                          0,
                                                          Image,
                                                          ItemGuid,
                                                          RvrVersion
                                                        FROM Item
                                                        WHERE ItemId = @ItemId";
        }

        /// <summary>
        /// Removes every version of the item, but not their VersionPropertyValue rows.
        /// </summary>
        public string DeleteVersion() {
            return "DELETE FROM Version WHERE ItemId = @ItemId";
        }

        /// <summary>
        /// {0} is the column list placed into the text as-is.
        /// </summary>
        public string GetColumnValueByItemId() {
            return "SELECT {0} FROM Item WHERE ItemId = @ItemId";
        }

        public string UpdateItem() {
            return "UPDATE Item SET \r\n                                                Name = @Name,\r\n                                                ParentItemId = @Parent\r\n                                                WHERE ItemId = @ItemID";
        }

        /// <summary>
        /// Returns every property in the two built-in namespaces, with the item's value or '' when
        /// it has none, plus any other property the item has a value for.
        /// </summary>
        public string GetPDMPropertyByItemPropertyValue() {
            // The doubled quotes become "..." in SQL, which SQLite reads as identifiers but treats
            // as string literals when no such column exists.
            return @"select ItemPropertyValue.ItemId as Item, MtdProperty.Name as Name, MtdProperty.Namespace as Namespace, 
                                                                        COALESCE(ItemPropertyValue.ObjectValue, ItemPropertyValue.IntValue, 
                                                                        ItemPropertyValue.FloatValue, ItemPropertyValue.StringValue, ItemPropertyValue.DateValue, '') as PropVal 
                                                                        FROM MtdProperty
                                                                        LEFT JOIN ItemPropertyValue on MtdProperty.PropertyId = ItemPropertyValue.PropertyId AND ItemPropertyValue.ItemId = @ItemID
                                                                        WHERE Namespace IN (""standardDesignProperties"", ""customItemProperties"") OR ItemPropertyValue.ItemId = @ItemID";
        }

        /// <summary>
        /// Same text as GetItemInstanceProperty; the parameter must be bound as "$Name".
        /// </summary>
        public string GetMetadataPropertyByCustomProperty() {
            return @"SELECT PropertyId, Name, ValueType, '' as PropertyValueTypeName, ItemDef, Namespace, Date() as Created, Date()
                                                                        as Modified, PropertyIcon, AddValuesOnTheFly from MtdProperty where Name = $Name";
        }

        /// <summary>
        /// ItemDef and Format are always NULL for properties made here.
        /// </summary>
        public string AddNewMetadata() {
            return @"INSERT INTO MtdProperty(Name, ValueType, ItemDef,Format,Namespace, CreatedDateTime, ModifiedDateTime)
                                            VALUES(@Name, @ValueType, NULL, NULL, @Namespace, STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW'), STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW'))";
        }

#endregion

        #region FOLDER_CONTROLLER

        public string GetFilteredItemsForFolder()
        {
            // RowNum has no tie-break beyond {0}, so rows that sort equal can move between pages
            // from one call to the next.
            return "SELECT * FROM (SELECT \r\n                                                                    ROW_NUMBER() OVER (ORDER BY {0}) AS RowNum \r\n                                                                    , Item.ItemDefinitionId \r\n                                                                    , ItemDefinition.ItemCategoryId \r\n                                                                    , ParentItemId \r\n                                                                    , Name \r\n                                                                    , Created \r\n                                                                    , Modified                    \r\n                                                                    , FileAttributes\r\n                                                                    , Item.TemplateId\r\n                                                                    FROM Item \r\n                                                                    INNER JOIN ItemDefinition ON Item.ItemDefinitionId = ItemDefinition.ItemDefinitionId \r\n                                                                    WHERE ParentItemId = @Parent) AS PageResults \r\n                                                                    WHERE RowNum >= @StartRow \r\n                                                                   AND RowNum <= @EndRow \r\n                                                                   ORDER BY RowNum";
        }

        public string GetPDMFolderItems()
        {
            return "SELECT \r\n                                                          ItemId \r\n                                                        , ParentItemId \r\n                                                        , Item.ItemDefinitionId \r\n                                                        , ItemDefinition.ItemCategoryId \r\n                                                        , Name \r\n                                                        , Created \r\n                                                        , Modified                        \r\n                                                        , FileAttributes\r\n                                                        , ItemGuid\r\n                                                        , TemplateId\r\n                                                        FROM Item \r\n                                                        INNER JOIN ItemDefinition ON Item.ItemDefinitionId = ItemDefinition.ItemDefinitionId \r\n                                                        WHERE ParentItemId = @Parent";
        }

        /// <summary>
        /// Returns every item below item 1 with its slash path, at every depth; items not under
        /// item 1 are not reached.
        /// </summary>
        public string GetPDMFolderItemsRecursive()
        {
            return @"with ITM as
                                                                (
                                                                SELECT ItemId, ParentItemId, Item.ItemDefinitionId, ItemDefinition.ItemCategoryId , Name, Name as Path, Created, Modified, ItemGuid, TemplateId, FileAttributes
                                                                from Item  
														        INNER JOIN ItemDefinition ON Item.ItemDefinitionId = ItemDefinition.ItemDefinitionId 
														        WHERE ParentItemId = 1
                                                                UNION ALL
                                                                SELECT c.ItemId, c.ParentItemId, c.ItemDefinitionId, ItemDefinition.ItemCategoryId, c.Name, CAST(ITM.Path || '/' || c.Name as nvarchar(255)), 
                                                                c.Created, c.Modified, c.ItemGuid, c.TemplateId, c.FileAttributes from Item c
														        INNER JOIN ItemDefinition ON c.ItemDefinitionId = ItemDefinition.ItemDefinitionId 
                                                                INNER JOIN ITM ON c.ParentItemId = ITM.ItemId
                                                                )
                                                                select* from ITM";
        }

        /// <summary>
        /// Counts every child of the folder, of any category and whether or not it is marked
        /// deleted.
        /// </summary>
        public string GetPDMFolderCount()
        {
            return "SELECT COUNT(*) FROM Item WHERE ParentItemId = @Parent";
        }
        public string UpdateParentForItem()
        {
            return "UPDATE Item SET ParentItemId = @Parent WHERE ItemId = @ItemID";
        }
        #endregion

        #region USER_HOMEFOLDER_CONTROLLER
        /// <summary>
        /// Sums stored content size over every item of every user, not one user. SUM gives NULL,
        /// not 0, when there are no rows.
        /// </summary>
        public string GetBytesUsedByUser()
        {
            return "SELECT SUM(length(Content)) FROM Item";
        }

        /// <summary>
        /// Returns every item below @Parent, at every depth, with its slash path relative to
        /// @Parent as RelativePath.
        /// </summary>
        public string GetItemBySearchfilter()
        {
            return @"                                                    WITH RECURSIVE Hierarchy 
                                                    AS (
                                                    SELECT 
                                                          ItemId 
                                                        , ParentItemId 
                                                        , ItemType 
                                                        , Name 
                                                        , Created 
                                                        , Modified 
                                                        , FileAttributes 
                                                        , Cast(Name as nvarchar) AS RelativePath
                                                        , ItemGuid
                                                    FROM Item 
                                                    Where ParentItemId = @Parent 
                                                    UNION ALL 
                                                    SELECT 
                                                         Child.ItemId 
                                                        , Child.ParentItemId 
                                                        , Child.ItemType 
                                                        , Child.Name 
                                                        , Child.Created 
                                                        , Child.Modified 
                                                        , Child.FileAttributes 
                                                        , Cast(Parent.RelativePath || '/' || Child.Name as nvarchar) AS RelativePath 
                                                        , Child.ItemGuid
                                                    FROM Item Child 
                                                    Join Hierarchy Parent ON Child.ParentItemId = Parent.ItemId
                                                    )
                                                    SELECT * FROM Hierarchy";
        }

        /// <summary>
        /// Returns only the child folders, which are definitions 3 and 52.
        /// </summary>
        public string GetChildFolders()
        {
            return "SELECT \r\n                                                          ItemId\r\n                                                        , ParentItemId\r\n                                                        , Item.ItemDefinitionId\r\n                                                        , ItemDefinition.ItemCategoryId\r\n                                                        , Name\r\n                                                        , Created\r\n                                                        , Modified\r\n                                                        , FileAttributes\r\n                                                        , ItemGuid\r\n                                                        , TemplateId\r\n                                                       FROM Item\r\n                                                       JOIN ItemDefinition ON Item.ItemDefinitionId = ItemDefinition.ItemDefinitionId\r\n                                                       WHERE ParentItemId = @Parent AND Item.ItemDefinitionId IN (3, 52)";
        }

        /// <summary>
        /// Name is compared with SQLite's default case-sensitive = test.
        /// </summary>
        public string GetChildItemByName()
        {
            return "SELECT \r\n                                                         ItemId\r\n                                                       , ParentItemId\r\n                                                       , Item.ItemDefinitionId\r\n                                                       , ItemDefinition.ItemCategoryId\r\n                                                       , Name\r\n                                                       , Created\r\n                                                       , Modified \r\n                                                       , FileAttributes\r\n                                                       , ItemGuid\r\n                                                       , TemplateId\r\n                                                      FROM Item\r\n                                                      JOIN ItemDefinition ON Item.ItemDefinitionId = ItemDefinition.ItemDefinitionId\r\n                                                      WHERE ParentItemId = @Parent\r\n                                                      AND Name = @Name";
        }

        /// <summary>
        /// Same insert as CreateNewItemInstance; read the new ItemId with GetLastInsertedRowId.
        /// </summary>
        public string AddNewItem()
        {
            return @"INSERT INTO Item(
                                                  ItemId
                                                , ItemDefinitionId
                                                , Name
                                                , Created
                                                , Modified
                                                , ParentItemId
                                                , Comment
                                                , CreatorDisplayName
                                                , AutoVersion
                                                , AutoCheckedOut
                                                , TotalContentLength
                                                , FileAttributes
                                                )
                                            VALUES(
                                                 NULL
                                                , @ItemDefinition
                                               , @Name
                                               , STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW')
                                               , STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW')
                                               , @Parent
                                               , ''
                                               , @CreatorDisplayName
                                               , 0
                                               , 0
                                               , 0
                                               , @FileAttributes
                                               )";
        }
        #endregion

        #region ITEM_CONTROLLER

        public string GetItemParent() {
            return "SELECT \r\n                                                     ItemID\r\n                                                   , ParentItemId\r\n                                                   , Item.ItemDefinitionId\r\n                                                   , ItemDefinition.ItemCategoryId\r\n                                                   , Name\r\n                                                   , Created\r\n                                                   , Modified\r\n                                                   , FileAttributes, ItemGuid  \r\n                                                   , TemplateId\r\n                                                  FROM Item\r\n                                                 JOIN ItemDefinition ON Item.ItemDefinitionId = ItemDefinition.ItemDefinitionId\r\n                                                  WHERE ItemId = @ItemId";
        }

        /// <summary>
        /// Adds a new lock row. Expires is stored as given, and GetLockByItemByDate treats a NULL
        /// Expires as never expiring.
        /// </summary>
        public string AddExpirationTime()
        {
            return "INSERT INTO Lock (ItemID,Token,Shared,Deep,Expires,Owner,LockedFrom) \r\n                                                     VALUES(@ItemID, @Token, @Shared, @Deep, @Expires, @Owner, @LockedFrom)";
        }

        /// <summary>
        /// Renews one lock by its token; no row changes for an unknown token.
        /// </summary>
        public string UpdateExpirationTime()
        {
            return "UPDATE Lock SET Expires = @Expires WHERE Token = @Token";
        }

        public string DeleteLockByToken()
        {
            return "DELETE FROM Lock WHERE Token = @Token";
        }

        public string GetParentIdByItem() {
            return "SELECT ParentItemId FROM Item WHERE ItemId = @ItemId";
        }

        /// <summary>
        /// Property names are unique per namespace, so both keys are needed to pick one property.
        /// </summary>
        public string GetPDMPropertyByNamespaceAndName()
        {
            return "SELECT PropertyId, ValueType, PropertyValueType.PropertyValueTypeName, ItemDef, Name, DATE() as Created, DATE() as Modified, Namespace, PropertyIcon, AddValuesOnTheFly\r\n                                                                        from MtdProperty \r\n                                                                        JOIN PropertyValueType ON MtdProperty.ValueType = PropertyValueType.PropertyValueTypeId\r\n                                                                        WHERE Name = @Name AND Namespace = @Namespace";
        }

        public string GetItemPropertyValueByItemAndProperty()
        {
            return "SELECT * from ItemPropertyValue WHERE ItemId = @ItemID AND PropertyId = @PropertyId";
        }

        /// <summary>
        /// {0} is the typed value column to overwrite; the other typed columns keep their values,
        /// so the COALESCE order decides which one is read.
        /// </summary>
        public string UpdateItemPropertyValue()
        {
            return "UPDATE ItemPropertyValue \r\n                                                          SET {0} = @PropVal\r\n                                                          WHERE PropertyValueId = @ValueId";
        }

        public string UpdateItemName()
        {
            return "UPDATE Item SET Name = @NewName WHERE ItemId = @ItemID";
        }

        /// <summary>
        /// Returns the value row id of a named property on the item, for update or delete by
        /// PropertyValueId.
        /// </summary>
        public string GetItemPropertyValueByNameByNamespaceByItemId() {
            return @"SELECT ItemPropertyValue.PropertyValueId FROM ItemPropertyValue 
                                                                                    INNER JOIN MtdProperty on ItemPropertyValue.PropertyId = MtdProperty.PropertyId
                                                                                    WHERE ItemId = @ItemID AND MtdProperty.Name = @Name AND MtdProperty.Namespace = @Namespace";
        }

        public string DeleteItemPropertyValueByPropertyId() {
            return "DELETE FROM ItemPropertyValue WHERE PropertyValueId = @PropertyValueId";
        }

        public string FindItemInstanceReference()
        {
            return "SELECT * FROM ItemPropertyValue WHERE ItemPropertyValue.ObjectValue = @ItemInstanceId";
        }

        /// <summary>
        /// DISTINCT keeps one row per property even when many items refer to the instance through
        /// it.
        /// </summary>
        public string FindPropertyByInstance()
        {
            return "SELECT DISTINCT MtdProperty.PropertyId, MtdProperty.Name, MtdProperty.ValueType, '' as PropertyValueTypeName, MtdProperty.ItemDef, MtdProperty.Namespace,Date() as Created, Date() as Modified, MtdProperty.PropertyIcon, MtdProperty.AddValuesOnTheFly FROM MtdProperty JOIN ItemPropertyValue ON MtdProperty.PropertyId = ItemPropertyValue.PropertyId WHERE ItemPropertyValue.ObjectValue = @ItemInstanceId";
        }

        /// <summary>
        /// Copies the row under a new parent and name; ItemGuid, Image, TemplateId and ItemType are
        /// not copied. UpdateItemOnCopy fills ItemType and ContentType afterwards.
        /// </summary>
        public string CopyItem() {
            return "INSERT INTO Item(\r\n                                               ItemId\r\n                                             , Name\r\n                                             , Created\r\n                                             , Modified\r\n                                             , ParentItemId\r\n                                             , ItemDefinitionId\r\n                                             , Content\r\n                                             , ContentType\r\n                                             , SerialNumber\r\n                                             , CreatorDisplayName, Comment, AutoVersion, AutoCheckedOut\r\n                                             , TotalContentLength\r\n                                             , LastChunkSaved\r\n                                             , FileAttributes\r\n                                             )\r\n                                          SELECT\r\n                                               NULL\r\n                                             , @Name\r\n                                             , STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW')\r\n                                             , STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW')\r\n                                             , @Parent\r\n                                             , ItemDefinitionId\r\n                                             , Content\r\n                                             , ContentType\r\n                                             , SerialNumber\r\n                                             , CreatorDisplayName\r\n                                             , Comment\r\n                                             , AutoVersion\r\n                                             , AutoCheckedOut\r\n                                             , TotalContentLength\r\n                                             , LastChunkSaved\r\n                                             , FileAttributes\r\n                                          FROM Item\r\n                                          WHERE ItemId = @ItemId";
        }

        public string UpdateItemOnCopy()
        {
            return @"UPDATE Item SET 
                                                       Modified = STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW')
                                                       , ItemType = src.ItemType
                                                       , ContentType = src.ContentType
                                                       FROM (SELECT * FROM Item WHERE ItemId=@SrcID) src
                                                       WHERE Item.ItemId=@DestID";
        }

        /// <summary>
        /// Copies every property value of the source item onto the copy; it only adds rows.
        /// </summary>
        public string AddItemPropertyValueOnCopy() {
            return @"INSERT INTO ItemPropertyValue(ItemId, PropertyId, ObjectValue, IntValue, FloatValue, StringValue, DateValue) 
                                                                    SELECT @DestID, PropertyId, ObjectValue, IntValue, FloatValue, StringValue, DateValue
                                                                    FROM ItemPropertyValue 
                                                                    WHERE ItemId = @SrcID";
        }

        /// <summary>
        /// Matches on name in any namespace, so two properties with one name return two ids.
        /// </summary>
        public string GetPropertyValueByItemByName() {
            return @"SELECT ItemPropertyValue.PropertyValueId FROM ItemPropertyValue 
                                                                        INNER JOIN MtdProperty ON ItemPropertyValue.PropertyId = MtdProperty.PropertyId
                                                                        WHERE ItemId = @ItemID AND MtdProperty.Name = @Name";
        }

        /// <summary>
        /// Removes only the Item row; its property values, versions, locks and constituent links
        /// are removed by their own statements.
        /// </summary>
        public string DeleteItem()
        {
            return "DELETE FROM Item WHERE ItemId = @ItemID";
        }

        /// <summary>
        /// Locks with NULL Expires never lapse. Expires is compared with the current date and time,
        /// so a lock counts as live only until its expiry moment.
        /// </summary>
        public string GetLockByItemByDate()
        {
            return "SELECT Token, Shared, Deep, Expires, Owner, LockedFrom \r\n                                                                FROM Lock\r\n                                                                WHERE ItemID = @ItemID AND Deep = @Deep AND (Expires IS NULL OR Expires > STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW'))";
        }

        /// <summary>
        /// Like GetLockByItemByDate, but for both shallow and deep locks.
        /// </summary>
        public string GetTokenByItemByDate()
        {
            return "SELECT Token, Shared, Deep, Expires, Owner, LockedFrom \r\n                                                                FROM Lock\r\n                                                                WHERE ItemID = @ItemID AND (Expires IS NULL OR Expires > STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW'))";
        }

        public string UpdateItemModifiedDate() {
            return "UPDATE Item SET Modified = STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW') WHERE ItemId = @ItemId";
        }

        public string UpdateItemLockedUnlockedTime() {
            return "UPDATE Item SET LockUnlockedTime = STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW') WHERE ItemId = @ItemId";
        }

        public string UpdateItemDBField() {
            return "UPDATE Item SET {0} = @value WHERE ItemId = @ItemId";
        }
        #endregion

        #region LEVEL_CONTROLLER
        /// <summary>
        /// Name holds the level's display name for the property, not MtdProperty.Name.
        /// </summary>
        public string GetPDMPropertyByLevelID() {
            return "SELECT MtdProperty.PropertyId, MtdProperty.ValueType, MtdProperty.ItemDef, MtdLevelProperty.DisplayName as Name, \r\n                                                                Date() as Created, Date() as Modified, MtdProperty.PropertyIcon, MtdProperty.AddValuesOnTheFly \r\n                                                                from MtdLevelProperty INNER JOIN MtdProperty ON MtdLevelProperty.PropertyId = MtdProperty.PropertyId \r\n                                                                where LevelId = @LevelId";
        }

        public string GetPDMPropertyByLevelByDisplayName() {
            return @"SELECT MtdProperty.PropertyId, MtdProperty.ValueType, MtdProperty.ItemDef, MtdLevelProperty.DisplayName as Name, 
                                                                            Date() as Created, Date() as Modified, MtdProperty.PropertyIcon, MtdProperty.AddValuesOnTheFly 
                                                                            from MtdLevelProperty INNER JOIN MtdProperty ON MtdLevelProperty.PropertyId = MtdProperty.PropertyId 
                                                                            where LevelId = @LevelId AND MtdLevelProperty.DisplayName = @DisplayName";
        }

        /// <summary>
        /// {0} and {1} are the column and value lists.
        /// </summary>
        public string AddNewLevel() {
            return "INSERT INTO MtdLevel({0}) VALUES({1})";
        }

        /// <summary>
        /// Removes every level of the template.
        /// </summary>
        public string DeleteLevel() {
            return "DELETE FROM MtdLevel WHERE TemplateId = @TemplateId";
        }

        #endregion

        #region VERSION_CONTROLLER
        /// <summary>
        /// Created and Modified come from Date(), not from the Version row.
        /// </summary>
        public string GetVersionByRevision()
        {
            return "SELECT VersionId, ItemId, VersionNumber, Name, Comment, SerialNumber, RevisionId, Date() as Created, Date() as Modified , RvrVersion\r\n                                                            FROM Version WHERE RevisionId = @RevisionId";
        }
        #endregion

        #region REVISION_CONTROLLER

        public string GetRevisionCount()
        {
            return "SELECT COUNT(*) FROM Revisions";
        }

        public string GetRevisions()
        {
            return "SELECT RevisionId, Description, Date() as Created, Date() as Modified FROM Revisions";
        }

        /// <summary>
        /// Returns no row when Revisions is empty, since MAX gives NULL there.
        /// </summary>
        public string GetMaxRevision()
        {
            return "SELECT RevisionId, Description, Date() as Created, Date() as Modified FROM Revisions WHERE RevisionId = (SELECT MAX(RevisionId) FROM Revisions)";
        }

        /// <summary>
        /// Created takes only the date from DATE(), with no time part.
        /// </summary>
        public string AddNewRevision()
        {
            return "INSERT INTO Revisions(RevisionId, Description, Created) VALUES (NULL, @Name, DATE())";
        }

        public string GetRevisionByRevisionId()
        {
            return "SELECT RevisionId, Description, Date() as Created, Date() as Modified from Revisions WHERE RevisionId = @RevisionId";
        }

        public string GetVersionByRevisionID()
        {
            return "SELECT * from Version WHERE RevisionId = @RevisionId";
        }

        /// <summary>
        /// {0} must be a non-empty, comma-separated list of version ids.
        /// </summary>
        public string UpdateVersionByRevisionId() {
            return "UPDATE Version SET RevisionId = @RevisionId WHERE VersionId IN ({0})";
        }

        public string GetVersionByRevisionByVersion()
        {
            return "SELECT * from Version WHERE RevisionId = @RevisionId AND VersionId = @VersionId";
        }
        #endregion
        /// <summary>
        /// SELECT * returns columns of both tables; a column name they share appears twice.
        /// </summary>
        public string GetItemByItemID()
        {
            return "SELECT * FROM Item INNER JOIN ItemDefinition ON Item.ItemDefinitionId = ItemDefinition.ItemDefinitionId WHERE ItemId = @ItemId";
        }

        #region MTDTEMPLATE_CONTROLLER
        public string GetTemplateByLevel() {
            // Despite the name it filters by @TemplateId and returns every level of that template.
            return "SELECT LevelId, TemplateId, Name, Date() as Created, Date() as Modified, MtdLevel.ItemDefinitionId FROM MtdLevel WHERE TemplateId = @TemplateId";
        }

        public string GetMTDTemplateCount()
        {
            return "SELECT COUNT(*) FROM MtdTemplate";
        }

        public string GetMTDTemplate()
        {
            // The second column is the fixed value 5, so it has no name.
            return "SELECT TemplateId, 5, Name, Date() as Created, Date() as Modified FROM MtdTemplate";
        }

        public string AddNewTemplate()
        {
            // 'Name' in single quotes is read by SQLite as the column Name.
            return "INSERT INTO MtdTemplate('Name') Values(@TemplateName)";
        }

        public string DeleteTemplate()
        {
            return "DELETE FROM MtdTemplate WHERE TemplateId = @TemplateId";
        }
        #endregion

        #region MISC_FUNCTIONS
        public string GetContentTypeFromVersion() {
            return "SELECT ContentType FROM Version WHERE VersionId = @VersionId";
        }

        public string GetMinVersionOfItem() {
            return @"SELECT VersionId, ItemId, VersionNumber, Name, Created, SerialNumber, RevisionId 
                                                  FROM Version
                                                  WHERE (ItemId = @ItemId) AND (VersionNumber =
                                                        (SELECT MIN(VersionNumber)
                                                         FROM Version
                                                         WHERE (ItemId = @ItemId) AND (VersionNumber > @VersionNumber))) ";
        }

        public string GetMaxVersionOfItem() {
            return @"SELECT VersionId, ItemId, VersionNumber, Name, Created, SerialNumber, RevisionId 
                  FROM Version
                  WHERE (ItemId = @ItemId) AND (VersionNumber =
                        (SELECT MAX(VersionNumber)
                         FROM Version
                         WHERE (ItemId = @ItemId) AND (VersionNumber < @VersionNumber)))";
        }

        public string GetVersionComment() {
            return "SELECT Comment FROM Version WHERE VersionId = @VersionId";
        }

        public string UpdateVersionComment() {
            return "UPDATE Version SET Comment = @Comment WHERE VersionId = @VersionId";
        }

        public string UpdateVersionContent()
        {
            return "UPDATE Version SET Content = @Content WHERE VersionId = @VersionId";
        }

        public string GetCreatorDisplayName() {
            return "SELECT CreatorDisplayName FROM Version WHERE VersionId = @VersionId";
        }

        public string UpdateCreatorDisplayName() {
            return "UPDATE Version SET CreatorDisplayName = @CreatorDisplayName \r\n                                                            WHERE VersionId = @VersionId";
        }

        public string GetVersionPropertyByVersion() {
            return "SELECT Name, Namespace, PropVal \r\n                                                                      FROM VersionProperty\r\n                                                                      WHERE VersionId = @VersionId";
        }

        public string DeleteVersionByVersion() {
            return "DELETE FROM Version WHERE VersionId = @VersionId";
        }

        public string GetRevisionByVersionId() {
            return "SELECT r.RevisionId, r.Description, Date() as Created, Date() as Modified from Revisions r JOIN Version v ON r.RevisionId = v.RevisionId WHERE v.VersionId=@VersionId";
        }

        /// <summary>
        /// Returns the latest version of the item; no row when it has none.
        /// </summary>
        public string GetMaxVersionByItemByVersion() {
            return @"SELECT VersionId, ItemId, VersionNumber, Name, Content, Created, SerialNumber, RevisionId , RvrVersion
                                                                      FROM Version
                                                                      WHERE ItemId = @ItemId AND VersionNumber = 
                                                                           (SELECT MAX(VersionNumber) FROM Version WHERE ItemId = @ItemId)";
        }

        public string GetAllItemVersions() {
            return @"SELECT VersionId, ItemId, VersionNumber, Name, Content, Created, SerialNumber, RevisionId , RvrVersion
                                                          FROM Version
                                                          WHERE ItemId = @ItemId";
        }

        /// <summary>
        /// Returns the earliest version of the item.
        /// </summary>
        public string GetMinVersionByItemByVersion() {
            return @"SELECT VersionId, ItemId, VersionNumber, Name, Content, Created, SerialNumber, RevisionId, RvrVersion 
                                                                  FROM Version
                                                                  WHERE ItemId = @ItemId AND VersionNumber =
                                                                                   (SELECT MIN(VersionNumber) FROM Version WHERE ItemId = @ItemId)";
        }

        public string GetItemByNameByParentId() {
            return "SELECT ItemId FROM Item WHERE Name = @Name AND ParentItemId = @Parent";
        }

        /// <summary>
        /// Only items that hold at least one property value are found; DISTINCT gives one row each.
        /// </summary>
        public string GetItemByInstanceName() {
            return "SELECT DISTINCT Item.ItemId FROM Item JOIN ItemPropertyValue ON Item.ItemId = ItemPropertyValue.ItemId WHERE Item.Name = @ItemInstanceName";
        }

        public string GetItemPropertiesByNameByDefinitionByParent()
        {
            return "SELECT\r\n                                                       ItemId\r\n                                                     , ParentItemId\r\n                                                     , Item.ItemDefinitionId\r\n                                                     , ItemDefinition.ItemCategoryId\r\n                                                     , Name\r\n                                                     , Created\r\n                                                     , Modified\r\n                                                     , FileAttributes\r\n                                                     , ItemGuid\r\n                                                     , TemplateId\r\n                                                     FROM Item\r\n                                                     JOIN ItemDefinition ON Item.ItemDefinitionId = ItemDefinition.ItemDefinitionId \r\n                                                    WHERE Name = @Name AND ParentItemId = @Parent";
        }

        /// <summary>
        /// Despite the name it filters only by ItemGuid.
        /// </summary>
        public string GetItemByGuidAndProjectId()
        {
            return "SELECT\r\n                                                       ItemId\r\n                                                     , ParentItemId\r\n                                                     , Item.ItemDefinitionId\r\n                                                     , ItemDefinition.ItemCategoryId\r\n                                                     , Name\r\n                                                     , Created\r\n                                                     , Modified\r\n                                                     , FileAttributes\r\n                                                     , ItemGuid\r\n                                                     , TemplateId\r\n                                                     FROM Item\r\n                                                    JOIN ItemDefinition ON Item.ItemDefinitionId = ItemDefinition.ItemDefinitionId \r\n                                                    WHERE ItemGuid = @Guid";
        }

        /// <summary>
        /// Name is always '' here.
        /// </summary>
        public string GetItemByItemDefinitionByItemId() {
            return @"SELECT 
                                                                      ItemId
                                                                    , ParentItemId
                                                                    , Item.ItemDefinitionId
                                                                    , ItemDefinition.ItemCategoryId
                                                                    , '' as Name
                                                                    , Created
                                                                    , Modified
                                                                    , FileAttributes
                                                                    , Item.ItemGuid
                                                                    , Item.TemplateId
                                                                    FROM Item
                                                                    INNER JOIN ItemDefinition ON Item.ItemDefinitionId = ItemDefinition.ItemDefinitionId
                                                                 WHERE ItemId = @ItemId";
        }

        /// <summary>
        /// Removes only the links written by one revision version of the assembly.
        /// </summary>
        public string DeleteConstituentByItem() {
            return "DELETE FROM Constituents WHERE ItemID = @ItemID AND ItemRvrVersion = @ItemRvrVersion";
        }

        public string GetItemPropertiesByItem() {
            return @"SELECT 
                                                              ItemId
                                                            , ParentItemId
                                                            , Item.ItemDefinitionId
                                                            , ItemDefinition.ItemCategoryId
                                                            , Name
                                                            , Created
                                                            , Modified
                                                            , FileAttributes
                                                            , ItemGuid
                                                            , TemplateId
                                                            FROM Item
                                                            INNER JOIN ItemDefinition ON Item.ItemDefinitionId = ItemDefinition.ItemDefinitionId
                                                         WHERE ItemId = @ItemId";
        }

        public string GetItemVersionDetails() {
            return @"SELECT 
                                                          ItemId
                                                        , VersionId
                                                        , VersionNumber
                                                        , Name
                                                        , Created
                                                        , Content
                                                        , SerialNumber
                                                        , RevisionId
                                                        , RvrVersion
                                                      FROM Version
                                                      WHERE ItemId = @ItemId";
        }

        public string GetItemVersionByVersionNo() {
            return @"SELECT 
                                                                  ItemId
                                                                , VersionId
                                                                , VersionNumber
                                                                , Name
                                                                , Created
                                                                , Content
                                                                , SerialNumber
                                                                , RevisionId
                                                                , RvrVersion
                                                              FROM Version
                                                              WHERE ItemId = @ItemId AND VersionNumber = @versionNum";
        }

        public string GetItemVersionByRvrVersionNo()
        {
            return @"SELECT 
                                                                  ItemId
                                                                , VersionId
                                                                , VersionNumber
                                                                , Name
                                                                , Content
                                                                , Created
                                                                , SerialNumber
                                                                , RevisionId
                                                                , RvrVersion
                                                              FROM Version
                                                              WHERE ItemId = @ItemId AND RvrVersion = @rvrVersionNum";
        }

        public string GetTemplateByName() {
            // The second column is the fixed value 0.
            return "SELECT TemplateId, 0, Name, Date() as Created, Date() as Modified FROM MtdTemplate WHERE Name = @TemplateName";
        }

        public string GetLevelByLevelNameByTemplateName() {
            return @"SELECT LevelId, MtdLevel.TemplateId, MtdLevel.Name, Date() as Created, Date() as Modified, MtdLevel.ItemDefinitionId
                                                                        FROM MtdLevel INNER JOIN MtdTemplate
                                                                        ON MtdLevel.TemplateId = MtdTemplate.TemplateId
                                                                        WHERE MtdLevel.Name = @LevelName
                                                                        AND MtdTemplate.Name = @TemplateName";
        }

        public string GetPropertyByPropertyName() {
            return @"SELECT PropertyId, ValueType, PropertyValueType.PropertyValueTypeName, ItemDef, Name, Date() as Created, Date() as Modified, Namespace, PropertyIcon, AddValuesOnTheFly  
                                                                FROM MtdProperty 
                                                                JOIN PropertyValueType ON MtdProperty.ValueType = PropertyValueType.PropertyValueTypeId
                                                                where Name = @PropertyName";
        }

        public string GetItemDefinitionByName()
        {
            return "SELECT ItemDefinitionId, ItemDefinitionName, ItemCategoryId, ItemDefinitionIcon from ItemDefinition WHERE ItemDefinitionName = @defName";
        }

        public string GetPropertyValueTypeByPropertyValueTypeName() {
            return "SELECT PropertyValueTypeId, PropertyValueTypeName from PropertyValueType WHERE PropertyValueTypeName=@typeName";
        }

        /// <summary>
        /// {0} and {1} are non-empty category id lists to leave out, as in GetAllItemInstances.
        /// </summary>
        public string GetItemInstances() {
            return "SELECT * from Item JOIN ItemDefinition ON Item.ItemDefinitionId = ItemDefinition.ItemDefinitionId WHERE (ItemDefinition.ItemCategoryId NOT IN ({0}) AND ItemDefinition.ItemCategoryId NOT IN ({1})) AND Name = @Name AND ParentItemId = @instanceParentId";
        }

        public string GetRevisionByRevisonId() {
            return "SELECT RevisionId, Description, Date() as Created, Date() as Modified FROM Revisions WHERE RevisionId = @RevisionId";
        }

        public string GetVersionByNameByRevision() {
            return @"SELECT VersionId, 
                                                                    ItemId, 
                                                                    VersionNumber, 
                                                                    Name, 
                                                                    Comment, 
                                                                    Content,
                                                                    SerialNumber, 
                                                                    RevisionId, 
                                                                    Date() as Created, 
                                                                    Date() as Modified,
                                                                    RvrVersion
                                                                    FROM Version 
                                                                    WHERE RevisionId = @RevisionId
                                                                    AND Name = @Name";
        }
        #endregion

        #region CONSTITUENTS_FUNCTIONS
        /// <summary>
        /// Only the head of the statement: the caller adds one or more "(...)" tuples in this
        /// column order before running it.
        /// </summary>
        public string AddConstituent() {
            return "INSERT INTO Constituents(ItemId, ItemRvrVersion, ConstituentId, ConstituentRvrVersion, Guid, RelativePath) VALUES ";
        }
        #endregion

        #region PDMSAFE_CONTROLLER
        public string GetAllSafe() {
            return "SELECT SafeId, Name, Guid from PDMSafe";
        }

        public string GetSafeProperties() {
            return "SELECT SafeId, Name, Guid FROM PDMSafe WHERE SafeId = @SafeId AND Name = @SafeName";
        }

        public string AddNewSafe() {
            return "INSERT INTO PDMSafe ({0}) VALUES ({1})";
        }
        #endregion

        #region IMAGE_PREVIEW_CONTROLLER
        public string SetPreviewImage()
        {
            // Overwrites the item's preview; older previews stay in their Version rows.
            return "UPDATE Item SET Image = @PreviewImageByte WHERE ItemId = @ItemId";
        }

        public string GetPreviewImage()
        {
            return "SELECT * FROM Item INNER JOIN ItemDefinition ON Item.ItemDefinitionId = ItemDefinition.ItemDefinitionId WHERE Item.ItemGuid = @GuidValue";
        }

        /// <summary>
        /// Reads the preview stored with one version, found by item guid and version number.
        /// </summary>
        public string GetVersionPreviewImage()
        {
            return @"SELECT Item.ItemID, ParentItemID,
                                                            Version.VersionId, Version.VersionNumber,
                                                            Version.Comment, Version.CreatorDisplayName,
                                                            Version.SerialNumber, Version.Name,
                                                            ItemCategoryId, Item.ItemDefinitionId,
                                                            Item.Created, Item.Modified,
                                                            Version.Image, FileAttributes, Version.ItemGuid 
                                                            FROM Version INNER JOIN Item ON 
                                                            Item.ItemId = Version.ItemId INNER JOIN ItemDefinition ON Item.ItemDefinitionId = ItemDefinition.ItemDefinitionId
                                                            WHERE Version.ItemGuid = @GuidValue AND Version.VersionNumber = @VersionNumber";
        }
        #endregion

        public string DeleteVersionProperty()
        {
            return "DELETE FROM VersionPropertyValue WHERE VersionId = @VersionId";
        }

        /// <summary>
        /// Sets the guid on every version of the item.
        /// </summary>
        public string UpdateVersionGuid()
        {
            return "UPDATE Version SET ItemGuid = @Guid WHERE ItemId = @ItemId";
        }

        public string checkTemplateAssigned()
        {
            // Returns 1 when any item still uses the template, and 0 otherwise; check this before
            // DeleteTemplate.
            return "SELECT EXISTS(SELECT 1 FROM ITEM WHERE TemplateId = @TemplateId)";
        }

        public string GetPropertyIconImageById()
        {
            return "SELECT * FROM MtdProperty  WHERE PropertyId = @PropertyId";
        }

        public string GetItemDefinitionImageById()
        {
            return "SELECT * FROM ItemDefinition  WHERE ItemDefinitionId = @ItemDefinitionId";
        }

        public string UpdatePropertyImageById()
        {
            return "UPDATE MtdProperty SET PropertyIcon = @PropertyIcon, ModifiedDateTime = STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW') WHERE PropertyId = @PropertyId";
        }

        public string UpdateItemDefintionImageById()
        {
            return "UPDATE ItemDefinition SET ItemDefinitionIcon = @ItemDefinitionIcon, ModifiedDateTime = STRFTIME('%Y-%m-%d %H:%M:%f', 'NOW') WHERE ItemDefinitionId = @ItemDefinitionId";
        }

        public string GetPropertyByItemDefintiionId()
        {
            // Returns the properties whose ItemDef points at @filterItemDef.
            return @"select MtdProperty.PropertyId, MtdProperty.Name, MtdProperty.ValueType, MtdProperty.ItemDef, 
                                                                                MtdProperty.Namespace, MtdProperty.PropertyIcon, Date() as Created, Date() as Modified,
                                                                                MtdProperty.AddValuesOnTheFly, PropertyValueType.PropertyValueTypeName
                                                                                from MtdProperty 
                                                                                JOIN PropertyValueType ON MtdProperty.ValueType = PropertyValueType.PropertyValueTypeId
                                                                                JOIN ItemDefinition ON ItemDefinition.ItemDefinitionId = MtdProperty.ItemDef 
                                                                                WHERE ItemDefinition.ItemDefinitionId = @filterItemDef";
        }

        public string GetInstancesByItemDefintionId()
        {
            return @"SELECT Item.ItemId, Item.Name, Item.ItemDefinitionId, Item.ParentItemId, Item.FileAttributes, Item.ItemGuid, Item.ItemSortOrder,
                                                                                            (SELECT ItemPropertyValue.StringValue from ItemPropertyValue 
	                                                                                        JOIN MtdProperty ON MtdProperty.PropertyId = ItemPropertyValue.PropertyId 
	                                                                                        WHERE MtdProperty.Name = @displayNamePropertyName AND ItemPropertyValue.ItemId = Item.ItemId) as DisplayName
                                                                                        FROM Item JOIN ItemDefinition ON Item.ItemDefinitionId = ItemDefinition.ItemDefinitionId 
                                                                                        WHERE ItemDefinition.ItemDefinitionId = @filterItemDefinitionId AND Item.ParentItemId=@ParentItemId";
        }

        public string GetAllInstancesByItemDefintionId()
        {
            return @"SELECT Item.ItemId, Item.Name, Item.ItemDefinitionId, Item.ParentItemId, Item.FileAttributes, Item.ItemGuid, Item.ItemSortOrder,
                                                                                    (SELECT ItemPropertyValue.StringValue from ItemPropertyValue 
	                                                                                JOIN MtdProperty ON MtdProperty.PropertyId = ItemPropertyValue.PropertyId 
	                                                                                WHERE MtdProperty.Name = @displayNamePropertyName AND ItemPropertyValue.ItemId = Item.ItemId) as DisplayName
                                                                                FROM Item JOIN ItemDefinition ON Item.ItemDefinitionId = ItemDefinition.ItemDefinitionId 
                                                                                WHERE ItemDefinition.ItemDefinitionId = @filterItemDefinitionId AND Item.IsDelete IS NOT TRUE";
        }

        /// <summary>
        /// ORDER BY ItemId DESC LIMIT 1 picks the newest live instance when several share a name
        /// under one parent.
        /// </summary>
        public string GetItemInstanceByItemNameAndParentId()
        {
            return @"SELECT Item.ItemId, Item.Name, Item.ItemDefinitionId, Item.ParentItemId, Item.FileAttributes, Item.ItemGuid, Item.ItemSortOrder,
                                                                                    (SELECT ItemPropertyValue.StringValue from ItemPropertyValue 
	                                                                                JOIN MtdProperty ON MtdProperty.PropertyId = ItemPropertyValue.PropertyId 
	                                                                                WHERE MtdProperty.Name = @displayNamePropertyName AND ItemPropertyValue.ItemId = Item.ItemId) as DisplayName
                                                                            FROM Item JOIN ItemDefinition ON Item.ItemDefinitionId = ItemDefinition.ItemDefinitionId 
                                                                            WHERE Item.Name=@InstanceName AND Item.ParentItemId=@ParentItemId AND Item.IsDelete IS NOT TRUE 
                                                                            ORDER BY ItemId DESC LIMIT 1";
        }

        /// <summary>
        /// Removes every property link of the definition.
        /// </summary>
        public string DeleteItemDefPropertyDefByItemDefinition()
        {
            return "DELETE FROM ItemDefPropertyDef WHERE ItemDefinitionId = @ItemDefinitionId";
        }

        public string DeleteItemDefPropDefByItemDefByPropId()
        {
            return "DELETE FROM ItemDefPropertyDef WHERE ItemDefinitionId = @ItemDefinitionId AND PropertyDefinitionId = @PropertyId";
        }

        public string GetPropertyByNameByNamespace()
        {
            return "SELECT PropertyId, Name, ValueType, '' as PropertyValueTypeName, ItemDef, Namespace, Date() as Created, Date() as Modified, PropertyIcon, \r\n                                                                    AddValuesOnTheFly FROM MtdProperty WHERE Name = @PropName AND Namespace = @PropNamespace";
        }

}


#endregion
}
