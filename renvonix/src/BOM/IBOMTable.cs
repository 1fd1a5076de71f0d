/*
 * Remotely accessible query surface of a bill-of-materials table. It covers layout defaults,
 * fonts, column headers and records, and lookups between item numbers, parts and record
 * identifiers. Rows and columns are addressed by integer index. Several queries take a flag that
 * limits results to visible headers or records.
 */
using System.Collections;
namespace com.renvonix.BOM{
	public interface IBOMTable:net.IRemote{
		int ColumnHeaderCount{get;}
		double DefaultColumnWidth{get;}
		double DefaultRowHeight{get;}
		repository.RepositoryVersionReference DesignVersion{get;}
		design.IDesignWorkspace DesignWorkspace{get;}
		double HeaderRowHeight{get;}
		utils.FontDescription HeaderFont{get;}
		int HeaderFontColor{get;}
		utils.FontDescription DataFont{get;}
		int DataFontColor{get;}
		int TableStyle{get;}
		int ItemNumberColumnIndex{get;}
		double LastRowHeight{get;}
		IBOMTableWorkspace Owner{get;}
		IEnumerator PartReferences{get;}
		IEnumerator PartBOMRecordIDs{get;}
		int ConfigurationID{get;}
		int RecordCount{get;}
		bool isInverted();
		bool SummaryForm{get;}
		bool Template{get;}
		BOMRecordID getBOMRecordIDForItemNumber(string itemNumber);
		/// <summary>
		/// configID is nullable, so a lookup can be made without naming a configuration.
		/// </summary>
		BOMRecordID getBOMRecordIDForPartAndConfigID(repository.RepositoryReference partRef, int? configID);
		IBOMColumnHeader getColumnHeader(int columnIndex);
		objectspace.jgl.Sequence getColumnHeaders(bool onlyVisibleOnes);
		int getHeaderAlignment(int columnIndex);
		int getDataAlignment(int columnIndex);
		bool getColumnHasSummary(int columnIndex);
		bool getColumnCanBeSummarized(int columnIndex);
		bool HasSummaryRecord{get;}
		System.Collections.Generic.List<IBOMColumnHeader> getSummarizedColumnHeaders();
		int getColumnIndex(string column, bool bValuesQuantitized);
		string getItemNumberForBOMRecordID(BOMRecordID bomRecordID);
		/// <summary>
		/// itemConfigID is passed by ref, so the call can both read and overwrite the caller's
		/// nullable value.
		/// </summary>
		string getItemNumberForPart(
			repository.RepositoryReference partRef,
			design.IDesignMember member,
			int viewConfigID,
			ref int? itemConfigID);
		engineering.MeasurementFormat getMeasurementFormat(string propertyID, design.IDesignWorkspace designWorkspace);
		/// <summary>
		/// getRecord is overloaded: one form takes a row index and the other takes a record
		/// identifier.
		/// </summary>
		IBOMRecord getRecord(int rowIndex);
		IBOMRecord getRecord(BOMRecordID identifier);
		repository.RepositoryVersionReference getRelatedRVR(repository.RepositoryReference item);
		objectspace.jgl.Sequence getRecords(bool onlyVisibleOnes);
		double getRowHeight(int rowIndex);
		string getValue(int rowIndex, int columnIndex);
		string getValueOriginal(int rowIndex, int columnIndex);
		bool isConfigurationColumnShown();
		bool isItemNumberUnique(int number);
		bool isRecordDeletable(int rowIndex);
		bool WordWrap{get;}
		int numberOfColumns();
		int numberOfRows();
		void updateBOMRecords(objectspace.jgl.HashMap oldNewMap);
	}
}
