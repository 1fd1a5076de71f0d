/*
 * Remotely accessible, read-only description of one table column: its property source, display
 * names, width, visibility, alignments and whether its values are quantitized.
 */
namespace com.renvonix.BOM{
	public interface IBOMColumnHeader:net.IRemote{
		BOMColumnData ColumnData{get;}
		int DataAlignment{get;}
		int DataType{get;}
		string DisplayName{get;}
		bool ValuesQuantitized{get;}
		int HeaderAlignment{get;}
		string PropertyID{get;}
		int PropertyType{get;}
		double Width{get;}
		bool Visible{get;}
		string PropertyDisplayName{get;}
	}
}
