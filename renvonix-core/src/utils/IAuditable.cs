using com.objectspace.jgl;

namespace com.renvonix.utils
{
	/// <summary>
    /// A simple Interface used to mark the possessor of Audit Items.
    /// </summary>
	public interface IAuditable
	{
		/// <summary>
		/// Get the Audit Items for this <see cref="IAuditable">IAuditable</see> possessor using the optionally provided
		/// <see cref="Auditor">Auditor</see>.
		/// </summary>
		/// <param name="auditor">The <see cref="Auditor">Auditor</see>, or <b>null</b> for default behavior.</param>
		/// <returns>The <see cref="Sequence">Sequence</see>.</returns>
		Sequence getAuditItems(Auditor auditor);
	}
}
