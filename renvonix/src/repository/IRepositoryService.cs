using com.renvonix.admin;
using com.renvonix.net;
using com.renvonix.utils;
using com.objectspace.jgl;

namespace com.renvonix.repository
{
	/// <summary>
	/// An object of this type reponses to the open file notification, and opens a repository window if appropriate
	/// </summary>
	public interface IRepositoryService : IServiceAdapter, IRemoteObservable
	{
		/// <summary>
		/// Close a repository
		/// </summary>
		/// <param name="thumbnail"></param>
		void closeRepository( DesignRepositoryThumbnail thumbnail );

		/// <summary>
		/// Close a repository uniquely identified by a combination 
		/// </summary>
		/// <param name="identifier"></param>
		void closeRepository( RepositoryIdentifier identifier );

		/// <summary>
		/// Get a repository for read/write access. This repository object is used more by the server than by the client
		/// Everyone that calls getRepository will get the same object
		/// </summary>
		/// <param name="identifier"></param>
		/// <returns></returns>
		IRepository getRepository( RepositoryIdentifier identifier );

		/// <summary>
		/// Get a list of all thumbnails that are currently open as a Sequence. Each item will be a DesignReposityThumbnail.
		/// </summary>
		/// <param name="includePrivates"></param>
		/// <returns></returns>
		Sequence getRepositoryThumbnails( bool includePrivates );

		/// <summary>
		/// Open a Thumbnail as read only or the session owner, with the given owner (User) and location
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="identifier"></param>
		/// <param name="location"></param>
		/// <param name="renameHandler"></param>
		/// <param name="isReadOnly"></param>
		/// <param name="isPublic"></param>
		/// <returns></returns>
		DesignRepositoryThumbnail openRepository( BoundUser owner, RepositoryIdentifier identifier, string location, IRepositoryRenameHandler renameHandler, bool isReadOnly, bool isPublic );
	}

	/// <summary>
	/// Static methods for repository service
	/// </summary>
	public struct IRepositoryService_Fields
	{
		/// <summary>
		/// This must be unique per DesignTeam scope, and precisely identical on client and server
		/// </summary>
		public const string DEFAULT_MARKER = "RepositoryService";

		/// <summary>
		/// When compiling a repository name, this character is used to separate the components
		/// </summary>
		public const char COMPONENT_SEPARATOR = '|';
	}
}
