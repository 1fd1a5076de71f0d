/*
 * Holds a repository service notification: a type code from the four TYPE_ constants, the
 * thumbnail it concerns, and a free-form argument array, all stored in read-only fields set once
 * by the constructor.
 */
using System;

namespace com.renvonix.repository
{
	[Serializable]
	public sealed class RepositoryServiceEvent
	{
		public readonly int type;
		public readonly DesignRepositoryThumbnail thumbnail;
		public readonly System.Object[] arguments;
		public const int TYPE_ADD_REPOSITORY = 0;
		public const int TYPE_REMOVE_REPOSITORY = 1;
		public const int TYPE_ITEM_UPDATE = 2;
		public const int TYPE_ADD_ITEM = 3;
		
		public RepositoryServiceEvent(int type, DesignRepositoryThumbnail thumbnail, System.Object[] arguments)
		{
			this.type = type;
			this.thumbnail = thumbnail;
			this.arguments = arguments;
		}
	} // RepositoryServiceEvent
} // com.renvonix.repository
