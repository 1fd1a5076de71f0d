namespace com.renvonix.utils
{
	/// <summary>
	/// Part of the Monitorable System. Allows objects to report
	/// information about the state of themselves. Takes into account
	/// slow connections and such by requiring connections to specify
	/// a 'Last Query Sequence' as well as a 'New Query Sequence' on
	/// every Query to the Monitorable. Monitorable can compare these
	/// sequence points to determine what information to return, and
	/// even possibly to only return information that would make up
	/// many smaller queries from the client.
	/// </summary>
	public interface IMonitorable
	{
		/// <summary>
		/// Key that identifies this monitorable within a monitor query.
		/// </summary>
		string Identifier { get; }

		/// <summary>
		/// Sets the starting sequence point.
		/// </summary>
		void initialize(long sequence);
		/// <summary>
		/// Fills update with the changes between lastSequence and newSequence. Data may cover
		/// several smaller queries when the client falls behind.
		/// </summary>
		void query(MonitorUpdate update, long lastSequence, long newSequence, MonitorExtendedQueryInfo extended);
		/// <summary>
		/// Records a new sequence point.
		/// </summary>
		void update(long sequence);
	}
}
