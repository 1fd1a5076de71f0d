/*
 * Resolves repository identifiers to IRepository objects through one process-wide instance, and
 * holds OLE structured-storage locks on files that are open. File-system identifiers go first to a
 * single file repository provider, whose answers are cached per identifier. Any other identifier,
 * or a file-system identifier that provider cannot resolve, is offered to an ordered provider list
 * where the first non-null answer wins. Locking opens a file with StgOpenStorage and keeps the
 * IStorage under its path until unlocking releases it; when a thread broker is set, both steps run
 * through it. Public members synchronize on the instance, and the singleton field on the type.
 */
using System;
using BinaryFunction = com.objectspace.jgl.BinaryFunction;
using HashMap = com.objectspace.jgl.HashMap;
using Map = com.objectspace.jgl.Map;
using SList = com.objectspace.jgl.SList;
using UserContext = com.renvonix.admin.UserContext;
using Guid = com.renvonix.utils.Guid;
using IAutoSingleton = com.renvonix.utils.IAutoSingleton;
using IStorage = com.renvonix.utils.IStorage;
using IThreadBroker = com.renvonix.utils.IThreadBroker;
using ApplicationContext = com.renvonix.utils.ApplicationContext;
using System.Runtime.InteropServices;
using com.renvonix.utils;
using System.IO;

namespace com.renvonix.repository
{
	/// <summary>
	/// On construction the instance registers with ApplicationContext as an auto singleton;
	/// selfDestruct only clears the static field, so the next Singleton read builds and registers a
	/// new instance.
	/// </summary>
	public sealed class RepositoryProviderManager : IAutoSingleton
	{
		/// <summary>
		/// The guid is created per instance, so a recreated singleton reports a different value.
		/// </summary>
		public Guid GuidForFileSytem
		{
			get { return fileSystemGuid; }
		}
		/// <summary>
		/// While no broker is set, lock and unlock run on the calling thread; once set, they are
		/// wrapped in the nested BinaryFunction classes and handed to the broker with the path as
		/// the first argument.
		/// </summary>
		public IThreadBroker UIThreadBroker
		{
			set { this.threadBroker = value; }
		}
		private IRepositoryProvider fileRepositoryProvider;
		/// <summary>
		/// Order is the lookup order for getRepository and unRegisterRepository; priority
		/// registrations go to the front.
		/// </summary>
		private readonly SList providers = new SList();
		private readonly HashMap fileSystemRepositories = new HashMap();
		private IThreadBroker threadBroker;
		/// <summary>
		/// Maps a file path string to the IStorage opened on it; an entry exists only between a
		/// lock and its matching unlock.
		/// </summary>
		private readonly HashMap openFileItemStorageMap = new HashMap();
		private static RepositoryProviderManager singleton = null;
		private readonly Guid fileSystemGuid = Guid.NewGuid();

		private RepositoryProviderManager()
		{
			ApplicationContext.Singleton.registerAutoSingleton(this);
		}

		public void selfDestruct()
		{
			lock (typeof(RepositoryProviderManager))
			{
				singleton = null;
			}
		}

		public static RepositoryProviderManager Singleton
		{
			get
			{
				lock (typeof(RepositoryProviderManager))
				{
					if (singleton == null)
						singleton = new RepositoryProviderManager();
					return singleton;
				}
			}
		}

		/// <summary>
		/// Acts only on PDM identifiers; for any other type it does nothing. Every provider that
		/// resolves the identifier and also implements IRepositoryUnregistrar is asked to
		/// unregister it. An exception from one provider is swallowed so that the remaining
		/// providers are still visited.
		/// </summary>
		public void unRegisterRepository(UserContext userContext, RepositoryIdentifier identifier)
		{
			lock (this)
			{
				if (identifier.type == RepositoryIdentifier.TYPE_REPO_PDM)
				{
					for (int i = 0; i < providers.size(); i++)
					{
						try
						{
							IRepositoryProvider provider = (IRepositoryProvider)providers.at(i);
							IRepository repo = provider.getRepository(userContext, identifier);
							if (repo != null)
							{
								IRepositoryUnregistrar unreg = provider as IRepositoryUnregistrar;
								if (unreg != null)
								{
									unreg.unregisterRepository(userContext, identifier);
								}
							}
						}
						catch (System.Exception)
						{
						}
					}
				}
			}
		}

		/// <summary>
		/// For a file-system identifier the cached or file-provider result wins; a null there falls
		/// through to the provider list like any other type. Provider exceptions are ignored and
		/// the next provider is tried. If no source answers, RepositoryUserException is thrown with
		/// the identifier's name.
		/// </summary>
		public IRepository getRepository(UserContext userContext, RepositoryIdentifier identifier)
		{
			lock (this)
			{
				if (identifier.type == RepositoryIdentifier.TYPE_FILE_SYSTEM)
				{
					IRepository repository = getFileSystemRepository(userContext, identifier);
					if (repository != null)
						return repository;
				}
				for (int i = 0; i < providers.size(); i++)
				{
					try
					{
						IRepository rep = ((IRepositoryProvider)providers.at(i)).getRepository(userContext, identifier);
						if (rep != null)
							return rep;
					}
					catch (System.Exception)
					{
					}
				}
				throw new RepositoryUserException("ERR_REPO_REPO_NOT_FOUND", identifier.name);
			}
		}

		/// <summary>
		/// Returns null for a path that is not currently locked.
		/// </summary>
		public IStorage getStorageForFileItem(System.String filePath)
		{
			lock (this)
			{
				return (IStorage)openFileItemStorageMap.get(filePath);
			}
		}

		/// <summary> Attempts to update the original reference using any available information from repositories.</summary>
		public void getUpdatedReferenceAndItemThumbnail(string filePath, UserContext userContext, out RepositoryReference updatedReference, out ItemThumbnail itemThumbnail)
		{
			// Both outputs stay null when the path is empty or the file does not exist.
			updatedReference = null;
			itemThumbnail = null;

			if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
				return;

			RepositoryReference originalReference = RepositoryReference.createReferenceFromFilePath(filePath);
			// The reference built from the path has its extension stripped and no type, so the
			// type is derived here from the extension and passed separately to doesItemExist.
			int type = RepositoryReference.getRenvonixFileTypeFromExtension(Path.GetExtension(filePath));
			ReferenceParser parser = new ReferenceParser(originalReference.ItemReference);

			// Exceptions from getRepository are not caught here and reach the caller with both
			// outputs still null.
			IRepository repository = getRepository(userContext, originalReference.RepositoryIdentifier);
			// Get the updated reference.
			updatedReference = repository.doesItemExist(userContext, parser.FolderReference, parser.ItemName, type);
			itemThumbnail = repository.getItem(userContext, updatedReference);
		}

		/// <summary>
		/// These three checks classify by the interfaces of the resolved repository: a PDM
		/// repository counts only as PDM, a vault only as vault, and a plain file-system repository
		/// only as Windows file, so at most one returns true; any failure to resolve yields false.
		/// </summary>
		public bool isFileVaultReference(UserContext userContext, RepositoryReference repoRef)
		{
			try
			{
				IRepository repository = getRepository(userContext, repoRef.RepositoryIdentifier);
				return repository is IFileVaultRepository && !(repository is com.renvonix.pdm.IPdmRepository);
			}
			catch (System.Exception)
			{
			}
			return false;
		}

		public bool isWindowsFileReference(UserContext userContext, RepositoryReference repoRef)
		{
			try
			{
				IRepository repository = getRepository(userContext, repoRef.RepositoryIdentifier);
				return repository is IFileSystemRepository && !(repository is IFileVaultRepository) && !(repository is com.renvonix.pdm.IPdmRepository);
			}
			catch (System.Exception)
			{
			}
			return false;
		}

		public bool isPDMReference(UserContext userContext, RepositoryReference repoRef)
		{
			try
			{
				IRepository repository = getRepository(userContext, repoRef.RepositoryIdentifier);
				return repository is com.renvonix.pdm.IPdmRepository;
			}
			catch (System.Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// The lock taken on this instance is held while the broker's execute call runs.
		/// </summary>
		public void lockStorageForFileItem(System.String filePath)
		{
			lock (this)
			{
				if (threadBroker == null)
				{
					lockFileStorage(filePath);
				}
				else
				{
					threadBroker.execute(null, new LockBinaryFunction(this), filePath, null);
				}
			}
		}

		/// <summary> Registers the file-based repositories (e.g. a single directory) into the RepositoryManger.</summary>
		public void registerFileRepositories(UserContext userContext)
		{
			// Only repositories already resolved and cached by getFileSystemRepository are
			// registered; this loop does not lock the instance.
			System.Collections.IEnumerator iter = fileSystemRepositories.elements();
			while (iter.MoveNext())
			{
				IFileSystemRepository repo = (IFileSystemRepository)iter.Current;
				repo.registerWithAdmin(userContext);
			}
		}

		public void registerFileRepositoryProvider(IRepositoryProvider provider)
		{
			lock (this)
			{
				// Only one file provider is kept; a later call replaces the earlier one.
				this.fileRepositoryProvider = provider;
			}
		}

		public void registerProvider(IRepositoryProvider provider, bool priority)
		{
			lock (this)
			{
				// Registering a provider already in the list changes nothing, including its
				// position.
				if (!providers.contains(provider))
				{
					if (priority)
						providers.pushFront(provider);
					else
						providers.pushBack(provider);
				}
			}
		}

		public void unlockStorageForFileItem(System.String filePath)
		{
			lock (this)
			{
				// Unlocking a path that was never locked, or was already unlocked, returns without
				// error.
				if (openFileItemStorageMap.get(filePath) == null)
				{
					return;
				}

				try
				{
					if (threadBroker == null)
					{
						unlockStorage(filePath);
					}
					else
					{
						threadBroker.execute(null, new UnlockBinaryFunction(this), filePath, null);
					}

					return;
				}
				catch (System.Exception ex)
				{
					// Failures are logged and not rethrown; the map entry stays if the failure
					// happened before unlockStorage removed it.
					ApplicationContext.log("Exception : " + ex.Message);
				}
			}
		}

		private void unlockStorage(System.String filePath)
		{
			IStorage lock_;
			lock_ = (IStorage)openFileItemStorageMap.get(filePath);
			openFileItemStorageMap.remove(filePath);
			// The entry is removed before the COM object is released, so the path no longer
			// reports a storage even if release fails.
			Ole32API.ReleaseComObject(lock_);
		}

		private IRepository getFileSystemRepository(UserContext userContext, RepositoryIdentifier identifier)
		{
			// Cache hit returns at once; otherwise the file provider is asked and a non-null
			// answer is cached for later calls.
			IRepository provider = (IRepository)fileSystemRepositories.get(identifier);
			if (provider != null)
				return provider;

			try
			{
				provider = fileRepositoryProvider.getRepository(userContext, identifier);
				if (provider != null)
					fileSystemRepositories.add(identifier, provider);
			}
			catch (System.Exception ex)
			{
				// Any exception, including one raised when no file provider has been registered,
				// is logged and null is returned, letting getRepository fall back to the provider
				// list.
				ApplicationContext.logException(ex);
			}
			return provider;
		}

		private void lockFileStorage(System.String fileToLock)
		{
			IStorage lock_;
			lock_ = null;
			// Opens read-only in direct mode with write sharing denied, so other processes can
			// read the file but not write it while the storage is held.
			Ole32API.StgOpenStorage(fileToLock, null, STGM.STGM_SHARE_DENY_WRITE | STGM.STGM_READ | STGM.STGM_DIRECT, System.IntPtr.Zero, 0, ref lock_);
			openFileItemStorageMap.add(fileToLock, lock_);
		}

		/// <summary> Utility method to convert forward slashes in windows files and directories to back slashes.</summary>
		public static System.String makeWin98Compliant(System.String inputString)
		{
			// For example "a/b/c" becomes "a\b\c"; a null input throws.
			return inputString.Replace('/', '\\');
		}

		/// <summary>
		/// Adapts lockFileStorage to the broker's BinaryFunction call; the first argument is the
		/// path and the second is ignored.
		/// </summary>
		private class LockBinaryFunction : BinaryFunction
		{
			public object execute(object first, object dummy)
			{
				Enclosing_Instance.lockFileStorage((System.String)first);
				return null;
			}

			public RepositoryProviderManager Enclosing_Instance
			{
				get { return enclosingInstance; }
			}

			private RepositoryProviderManager enclosingInstance;

			public LockBinaryFunction(RepositoryProviderManager enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
		}


		/// <summary>
		/// Same adapter as LockBinaryFunction, routing the path to unlockStorage.
		/// </summary>
		private class UnlockBinaryFunction : BinaryFunction
		{
			public RepositoryProviderManager Enclosing_Instance
			{
				get { return enclosingInstance; }
			}

			private RepositoryProviderManager enclosingInstance;

			public UnlockBinaryFunction(RepositoryProviderManager enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			public object execute(object first, object dummy)
			{
				Enclosing_Instance.unlockStorage((System.String)first);
				return null;
			}
		}
	} // RepositoryProviderManager
} // com.renvonix.repository
