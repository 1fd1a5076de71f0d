/*
 * Database command contract: set the command text and target connection.
 */
namespace com.renvonix.database
{
	public interface IADOCommand
	{
		IADOConnection ActiveConnection { set;}
		void setCommandText(string commandText);
	}
}
