using System;
using System.Collections.Generic;
using ZensaNor;
using ITHit.Server;
using ITHit.WebDAV.Server;

namespace WelviZa.Database
{
    /// <summary>
    /// Holds one context for its lifetime; after MigrateSQLiteSchema returns, CurrentSchemaVersion
    /// still shows the version read before migration, not the one written at the end.
    /// </summary>
    public class PdmSchemaVersionManager
    {
        /// <summary>
        /// Public so other code can read the stored version with the same query; SQLite keeps
        /// user_version as an integer in the database header, and it reads 0 where it was never
        /// set.
        /// </summary>
        public const string GetCurrentSchemaVersionCommand = "PRAGMA user_version";
        /// <summary>
        /// The target version is appended as text after the trailing space, so no separator has to
        /// be added when the command is built.
        /// </summary>
        private const string UpdateSchemaVersionCommand = @"PRAGMA user_version = ";  
        private const string UserVersionPragma = "@UserVersion";

        /// <summary>
        /// Only MigrateSQLiteSchema writes this; it stays at its previous value, 0 on a new
        /// instance, when the method returns before the query or the query throws.
        /// </summary>
        public long CurrentSchemaVersion { get;private set; }
        /// <summary>
        /// Supplies the safe check, the expected SchemaVersion, the SQL execution methods and the
        /// Exception slot used for reporting failures.
        /// </summary>
        private PDMContext context;

        public PdmSchemaVersionManager(PDMContext contextIn)
        {
            // The context is stored as given; a null here shows up as an exception at the safe
            // check in MigrateSQLiteSchema, which sits outside the try block.
            context = contextIn;
        }
        public void MigrateSQLiteSchema()
        {
            // Without a safe there is nothing to migrate, so the method exits without touching the
            // database or the Exception slot.
            if (context.PDMSafe == null)
                return;
 
            // An exception from the version query, any step or the final stamp lands in the catch
            // and skips the stamp, so the next call reads the old version again and reruns the
            // steps from there.
            try
                {
                CurrentSchemaVersion = context.ExecuteScalar<long>(GetCurrentSchemaVersionCommand);

                //Perform no updates if current DB is already at or above the current version.
                if (CurrentSchemaVersion>= context.SchemaVersion) return;

                // A stored version of 0 gets only the stamp and no steps; for example, a database
                // reading 0 with SchemaVersion 3 is simply marked 3.
                if (CurrentSchemaVersion ==0)
                {
                    UpdateSchemaVerionInDB();
                    return;
                }

                // The stored version picks the entry point, and goto case carries each case into
                // the next, so a database at 1 passes through cases 1, 2 and 3 in order. A stored
                // version above 3 but below SchemaVersion matches no case and goes straight to the
                // stamp.
                switch (CurrentSchemaVersion)
                {
                    case 0:

                    case 1:
                        // With a stored version of 1, the guard in UpgradeSQLiteSchema passes this
                        // step over because 1 is not below 1; its command list is empty in any
                        // case.
                        UpgradeSQLiteSchema(SchemaUpgradeCommands_V1(), 1);
                        goto case 2;

                    case 2:
                        // Trace for stored version 1: 1 < 2, so all V2 commands run. For stored
                        // version 2, the guard skips them and control moves on to case 3.
                        UpgradeSQLiteSchema(SchemaUpgradeCommands_V2(), 2);
                        goto case 3;

                    case 3:
                        // Runs its commands for stored version 1 or 2; at 3 the guard skips them,
                        // which only happens here when SchemaVersion is above 3.
                        UpgradeSQLiteSchema(SchemaUpgradeCommands_V3(), 3);
                        break;

                        //Don't stop between versions when performing migration, just roll through and update the schema everytime.

                }

                // Writes context.SchemaVersion, which can be higher than the last step's target;
                // for example, stored 2 with SchemaVersion 4 runs V3 and then stamps 4.
                UpdateSchemaVerionInDB();
            }
            catch (System.Exception ex)
            {
                ((ContextAsync<IHierarchyItemAsync>)context).Exception = ex;
            }
        }

        //Empty placeholder for Migration 1.
        //Version 1 was already written, and in prior installs, no migration needed to be performed.
        private string[] SchemaUpgradeCommands_V1()
        {
            // The empty array makes UpgradeSQLiteSchema's loop a no-op even when its guard would
            // pass.
            string[] results = {};
            return results;
        }
         
        //Version 2 performs the following migrations:
        //1) Adds MultilineText property to support properties. It is a duplicate of the existing Text property.
        //      This is done because of a bug in RenvonixDAV 1.2 that lists the ValueType in the WebDAV property metadata as one higher than the actual.
        //2) Updates existing Version_Comment and description properties to the new MultilineText property type.
        //3) Link the Version_Comment, description, number and name properties to specific item types.
        private string[] SchemaUpgradeCommands_V2()
        {
            // Commands run in list order, and that order matters: the type rename and insert must
            // come before the UPDATEs that look the type up by name.
            List<string> SQLCommands = new List<string>();

            //1) Create new MultilineText type
            SQLCommands.Add
                ("UPDATE PropertyValueType SET PropertyValueTypeName='Text' WHERE PropertyValueTypeName='MultilineText'");

            // The preceding UPDATE renames any existing MultilineText rows to Text, so after this
            // insert exactly one row has that name, and the subqueries below each resolve to a
            // single id.
            SQLCommands.Add
                ("INSERT INTO PropertyValueType (PropertyValueTypeName) " +
                    "VALUES ('MultilineText')");

            //2) Change current to use new type
            SQLCommands.Add
                ("UPDATE MtdProperty " +
                    "SET ValueType = " +
                    "(SELECT PropertyValueTypeId " +
                    "   FROM PropertyValueType " +
                    "  WHERE PropertyValueTypeName = 'MultilineText') " +
                "WHERE MtdProperty.Name = 'Version_Comment' AND MtdProperty.Namespace = 'PartProperties' ");

            // Same lookup as the previous statement, for the description property; rows outside
            // the PartProperties namespace keep their type, and if no row matches, nothing
            // changes.
            SQLCommands.Add
                ("UPDATE MtdProperty " +
                    "SET ValueType = " +
                    "(SELECT PropertyValueTypeId " +
                    "   FROM PropertyValueType " +
                    "  WHERE PropertyValueTypeName = 'MultilineText') " +
                "WHERE MtdProperty.Name = 'description' AND MtdProperty.Namespace = 'PartProperties'");

            //3) Create property->type linkages
            //Part
            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Part' AND P.Name = 'Version_Comment' ");

            // Each link insert cross joins ItemDefinition with MtdProperty filtered by name,
            // adding one row per matching pair. That gives zero rows if either name is absent, and
            // several if more than one MtdProperty row has the name, since no namespace filter
            // applies here. Nothing checks for an existing link before inserting.
            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef(ItemDefinitionId, PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Part' AND P.Name = 'description'");

            // Same pattern for the number property; the trailing space inside some of these
            // strings has no effect on the query.
            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Part' AND P.Name = 'number'");

            // Same pattern for the name property; SQLite's default comparison is case-sensitive,
            // so the names must match the stored text exactly.
            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Part' AND P.Name = 'name'");

            //Sheet Metal Part
            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Sheet Metal Part' AND P.Name = 'Version_Comment' ");

            // Identical to the Part links except for the item definition name, which must match
            // the stored name including its spaces.
            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Sheet Metal Part' AND P.Name = 'description'");

            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Sheet Metal Part' AND P.Name = 'number'");

            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Sheet Metal Part' AND P.Name = 'name'");

            //Assembly
            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Assembly' AND P.Name = 'Version_Comment' ");

            // Assembly links follow the same four-property pattern as Part and Sheet Metal Part.
            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Assembly' AND P.Name = 'description'");

            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Assembly' AND P.Name = 'number' ");

            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Assembly' AND P.Name = 'name'");

            //Drawing
            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Drawing' AND P.Name = 'Version_Comment' ");

            // Drawing links complete the set of four item types handled by this step.
            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Drawing' AND P.Name = 'description'");

            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Drawing' AND P.Name = 'number'");

            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Drawing' AND P.Name = 'name'");
            // Returns 20 statements: one rename, one insert, two type updates and sixteen links,
            // four properties for each of four item types.
            return SQLCommands.ToArray();
        }
        //Version 3 performs the following migrations:
        //1) Add Version_Comment, description, number and name properties to Bill Of Materials, Global Parameters, Custom Symbol, Part Catalog Feature and Sheet Metal Part Catalog Feature item types.
        private string[] SchemaUpgradeCommands_V3()
        {
            // Adds only links, with no type or property changes, using the same cross-join pattern
            // as V2 for five more item types; a database entering the chain at 1 has already run
            // V2 earlier in the same call.
            List<string> SQLCommands = new List<string>();

            // Bill Of Materials links; as in V2, a missing item definition name makes each of
            // these inserts add nothing rather than fail.
            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Bill Of Materials' AND P.Name = 'Version_Comment' ");

            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef(ItemDefinitionId, PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Bill Of Materials' AND P.Name = 'description'");

            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Bill Of Materials' AND P.Name = 'number'");

            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Bill Of Materials' AND P.Name = 'name'");

            // Global Parameters links, the same four properties in the same order.
            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Global Parameters' AND P.Name = 'Version_Comment' ");

            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Global Parameters' AND P.Name = 'description'");

            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Global Parameters' AND P.Name = 'number'");

            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Global Parameters' AND P.Name = 'name'");

            // Custom Symbol links.
            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Custom Symbol' AND P.Name = 'Version_Comment' ");

            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Custom Symbol' AND P.Name = 'description'");

            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Custom Symbol' AND P.Name = 'number'");

            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Custom Symbol' AND P.Name = 'name'");

            // Part Catalog Feature links; the name is matched exactly, so this does not match the
            // Sheet Metal Part Catalog Feature definition below.
            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Part Catalog Feature' AND P.Name = 'Version_Comment' ");

            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Part Catalog Feature' AND P.Name = 'description'");

            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Part Catalog Feature' AND P.Name = 'number' ");

            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Part Catalog Feature' AND P.Name = 'name'");

            // Sheet Metal Part Catalog Feature links, the last item type in this step.
            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Sheet Metal Part Catalog Feature' AND P.Name = 'Version_Comment' ");

            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Sheet Metal Part Catalog Feature' AND P.Name = 'description'");

            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Sheet Metal Part Catalog Feature' AND P.Name = 'number'");

            SQLCommands.Add
                ("INSERT INTO ItemDefPropertyDef (ItemDefinitionId,PropertyDefinitionId) " +
                    "SELECT I.ItemDefinitionId, P.PropertyId " +
                    "FROM ItemDefinition I, MtdProperty P " +
                    "WHERE I.ItemDefinitionName = 'Sheet Metal Part Catalog Feature' AND P.Name = 'name'");

            // Returns 20 statements, four for each of the five item types.
            return SQLCommands.ToArray();
        }


        /// <summary>
        /// targetVersion is the version these commands bring the database to, and they run only
        /// when the version read at the start is below it. Statements execute one at a time in
        /// array order, and an exception stops the loop, leaving the later statements unrun.
        /// </summary>
        private void UpgradeSQLiteSchema(string[] sqlCommands, long targetVersion)
        {
            if (CurrentSchemaVersion < targetVersion)
            {
                foreach (string sqlCommand in sqlCommands)
                {
                    context.ExecuteNonQuery(sqlCommand);
                }
            }
        }

        /// <summary>
        /// Storing the PRAGMA value but using a parameter caused the PRAGMA to fail for unknown reasons.
        /// </summary>
        private void UpdateSchemaVerionInDB()
        {
            context.ExecuteNonQuery(UpdateSchemaVersionCommand + context.SchemaVersion.ToString());
        }        
    }
}
