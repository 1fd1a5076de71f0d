/*
 * Two tapped-thread definition kinds, TPI and Pitch, valued zero and one.
 */
namespace com.renvonix.engineering
{ 
	public enum TappedThreadDefinitionType
	{
		TPI,
		Pitch,
	} // TappedThreadDefinitionType
} // com.renvonix.engineering
