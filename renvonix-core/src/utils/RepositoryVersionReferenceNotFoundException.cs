using System;
using com.renvonix.executive;
using com.renvonix.executive.locale;

namespace com.renvonix.utils
{
	//this exception is throwed when a filename can't be found given a file version
	
	public class RepositoryVersionReferenceNotFoundException:LRuntimeException, IUserException
	{
		public RepositoryVersionReferenceNotFoundException( System.String messageOrResourceID, bool isResourceID):base(messageOrResourceID, isResourceID)
		{
		}
	}
}
