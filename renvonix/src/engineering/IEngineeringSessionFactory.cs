namespace com.renvonix.engineering {
/**
 * IEngineeringSessionFactory a Factory for creating an EngineeringSession.
 *
 * @version   V1.0 October 01, 1999
 */
public interface IEngineeringSessionFactory : com.renvonix.net.IServiceAdapter, com.renvonix.net.IRemoteObservable, com.renvonix.net.IRemote
{

	/// <summary>
	/// The sessions currently open through this factory.
	/// </summary>
	com.objectspace.jgl.Sequence ActiveSessions {get;}

}

}
