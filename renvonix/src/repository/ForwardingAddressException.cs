using System;

namespace com.renvonix.repository
{

	/// <summary> Exception thrown when a repository reference has been forwarded to another address.
	/// </summary>
	public class ForwardingAddressException : RepositoryException
	{
		private RepositoryReference repoReference;

		public ForwardingAddressException(RepositoryReference repoReference) : base("ERR_REPO_FORWARDING_ADDRESS", repoReference.ItemReference)
		{
			this.repoReference = repoReference;
		}

		public virtual RepositoryReference RepositoryReference
		{
			get
			{
				return repoReference;
			}
		}
	}
}
