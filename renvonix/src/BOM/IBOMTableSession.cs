/*
 * Table session that joins the engineering session with the replicated table operations, and adds
 * a workspace, serialization, a conditional refresh and a client-side change note.
 */
namespace com.renvonix.BOM{
	public interface IBOMTableSession: engineering.IEngineeringSession, IBOMTableSessionReplicated{
		IBOMTableWorkspace BOMTableWorkspace{get;}
		utils.ISerializedWorkspace newSerializedWorkspace();
		void updateTableIfNeeded(admin.UserContext userContext);
		void noteClientSideChange();
	}
}
