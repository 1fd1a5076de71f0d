/*
 * Keyed catalog part with its IDs, its standard, generic and specific names, a primary parameter,
 * and template and thumbnail strings, all settable.
 */
namespace com.renvonix.partgen
{
	public interface IDBPart : IDBKeyed
	{
		#region Public Properties
		string GenericName { get; set; }
		int PartID { get; set; }
		string PartName { get; set; }
		IDBParameter PrimaryParameter { get; set;}
		int SpecificID { get; set; }
		string SpecificName { get; set; }
		string StandardName { get; set; }
		string TemplateFile { get; set; }
		string Thumbnail { get; set; }
		#endregion
		#region Public Methods
		string ToString();
		#endregion
	} // IDBPart
} // com.renvonix.partgen
