/*
 * Mutating table operations, declared on the collaboration replicated-methods interface. They
 * cover style setters, column and record insertion, hiding, moving and deletion, cell edits,
 * sorting, resequencing and refresh. Columns and rows are addressed by integer index, while hide
 * and unhide take sequences of header or record objects.
 */
namespace com.renvonix.BOM{
	public interface IBOMTableSessionReplicated: net.collaboration.IReplicatedMethods{
		objectspace.jgl.Sequence AllMissingConfigsMessages{get;}
		/// <summary>
		/// The style members here are setters only; their getters are declared on the table
		/// interface.
		/// </summary>
		double DefaultColumnWidth{set;}
		double DefaultRowHeight{set;}
		double HeaderRowHeight{set;}
		utils.FontDescription HeaderFont{set;}
		int HeaderFontColor{set;}
		utils.FontDescription DataFont{set;}
		int DataFontColor{set;}
		int TableStyle{set;}
		void initializeRepositoryWorkspace(repository.RepositoryVersionReference version);
		IBOMRecord appendNewUserRecord();
		void setColumnHasSummary(int columnIndex, bool bTargetIsSummarized);
		void hideColumns(objectspace.jgl.Sequence columnHeaders);
		/// <summary>
		/// Unlike hideColumns, which returns nothing, hiding records returns an int.
		/// </summary>
		int hideRecords(objectspace.jgl.Sequence bomRecords);
		IBOMColumnHeader insertNewColumn(
			int columnIndex,
			engineering.EngineeringProperty property,
			string displayName,
			double width,
			bool bValuesQuantitized);
		void invertTable();
		/// <summary>
		/// configurationID is nullable, so a design can be loaded without naming a configuration.
		/// </summary>
		void loadBOMTableSession(repository.RepositoryVersionReference designVersion, int? configurationID);
		void moveColumn(int oldPosition, int newPosition);
		void moveRecord(int oldPosition, int newPosition);
		void setCellValue(int rowIndex, int columnIndex, string value);
		void setColumnDisplayName(int columnIndex, string name);
		void setColumns(admin.UserContext userContext, objectspace.jgl.Sequence columnDataList);
		void setColumnWidth(int columnIndex, double width);
		void setRowHeight(int rowIndex, double height);
		void setHeaderAlignment(int columnIndex, int alignment);
		void setDataAlignment(int columnIndex, int alignment);
		/// <summary>
		/// Column deletion takes a user context, but record deletion takes only row indices.
		/// </summary>
		void deleteColumns(admin.UserContext userContext, int[] columnIndices);
		void deleteRecords(int[] rowIndices);
		void resequenceItems();
		void sort(int columnIndex, bool sortAscending);
		bool toggleSummaryForm(admin.UserContext userContext, bool useLatestVersion);
		void toggleWordWrap();
		void unhideColumns(objectspace.jgl.Sequence columnHeaders);
		void unhideRecords(objectspace.jgl.Sequence bomRecords);
		bool updateTable(admin.UserContext userContext);
		/// <summary>
		/// This overload adds the useLatestVersion flag, which toggleSummaryForm also takes.
		/// </summary>
		bool updateTable(admin.UserContext userContext, bool useLatestVersion);
	}
}
