/*
 * Workspace that owns one table and adds CSV and STEP export. It also returns the density units
 * through two ref parameters.
 */
namespace com.renvonix.BOM{
	public interface IBOMTableWorkspace:
		engineering.IEngineeringWorkspace,
		engineering.IDimensionStylesProvider{
		IBOMTable OwnedBOMTable{get;}
		void exportToCSVFile(
			string filename,
			bool includeHiddenRows);
		void saveToSTEP(string tempName);
		void getBOMDensityUnits(ref int MassUnit, ref int DistanceUnit);
	}
}
