/*
 * Describes an assembly mate between two members, each with its original member and a target
 * fetched with an option to refresh the proxy timestamp.
 */
namespace com.renvonix.design
{
	public interface IMateOperation:IDesignAssemblyOperation
	{
		IMember FirstMember{get;}
		IMember FirstMemberOriginal{get;}
		IMember SecondMember{get;}
		IMember SecondMemberOriginal{get;}
		object getFirstTarget(bool refreshProxyTimeStamp);
		object getSecondTarget(bool refreshProxyTimeStamp);
	}

}
