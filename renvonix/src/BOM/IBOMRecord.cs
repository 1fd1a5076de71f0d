/*
 * Remotely accessible, read-only view of one table row. It exposes the row's flags and reads cell
 * values by column index, or as a whole for all cells or only visible ones.
 */
namespace com.renvonix.BOM{
	public interface IBOMRecord:net.IRemote{
		double Height{get;}
		string ItemNumber{get;}
		BOMRecordID BOMRecordID{get;}
		bool Deletable{get;}
		bool Visible{get;}
		bool UserRecord{get;}
		bool SummaryRecord{get;}
		int[] getAlignments(bool onlyVisibleCells);
		string getValue(int columnIndex);
		string getValueOriginal(int columnIndex);
		objectspace.jgl.Sequence getValues(bool onlyVisibleCells);
	}
}
