using System;
using System.Text;
using com.renvonix.utils;
using com.renvonix.repository;
using com.renvonix.executive.locale;

namespace com.renvonix.admin
{
	/// <summary>
	/// Builds v3 repository names and converts v2 names to them.
	/// </summary>
	public sealed class ComponentNames
	{
		/// <summary>A repository_type string for local repositories, also known
		/// as virtual repositories. </summary>
		public const string REPOSITORY_TYPE_LOCAL = "Local";
		/// <summary>A repository_type string for remote or server repositories.
		/// Also known as a "real" repository. </summary>
		public const string REPOSITORY_TYPE_SERVER = "Server";
		
		// repository name formats in v3
		//<owner> ['<repository_name>;'] '['<repository_type> ['='<host_name>]']'
		
				
	    //Team name formats
		// <beneficiary address> ':' <owner reference>
		private const char TEAM_NAME_SEPARATOR_CHAR = ':';
		private const char REPOSITORY_NAME_START_CHAR = ';';
		
		private const char REPOSITORY_TYPE_SEPARATOR_CHAR = '=';
		private const char REPOSITORY_LEFT_SEPARATOR_CHAR = '[';
		private const char REPOSITORY_RIGHT_SEPARATOR_CHAR = ']';
		private const string CURRENT_LOCAL_REPOSITORY_SUBSTRING = "[Local";
		private const string CURRENT_SERVER_REPOSITORY_SUBSTRING = "[Server";
		
		//old V2 names:
		private const char V2_REPOSITORY_SEPERATOR_CHAR = '@';

		
		//V2 to V3: 
		// Changed "Local" repository names to: <owner> "<" <repository_name> ">" "[Local" ("=" host_name) "]"
		// No change for "Server" repositories: <owner> "@" <repository_type> 
		
		public static System.String buildRepositoryName(BoundUser owner, System.String repositoryType, System.String hostName)
		{
			return buildRepositoryName(owner, repositoryType, hostName, null);
		}
		
		/// <summary>
		/// Local: "Bob; Main [Local=pc1]", using the name alone, without the alias. Server:
		/// "Bob@srv1 [Server=srv1]". The type is matched ignoring case but written with the
		/// constant's spelling. A null repositoryType throws.
		/// </summary>
		public static System.String buildRepositoryName(BoundUser owner, System.String repositoryType, System.String hostName, System.String repositoryName)
		{

			StringBuilder result = new StringBuilder();
			
			if (repositoryType.ToUpper().Equals(REPOSITORY_TYPE_LOCAL.ToUpper()))
			{
				result.Append(owner.UserName);
				//User name is used for 'owner'
                if ((repositoryName != null) && (repositoryName.Length > 0))
                {
                    result.Append(REPOSITORY_NAME_START_CHAR);
                    result.Append(' ');	// add a space after the ';'.
                    result.Append(repositoryName);
                }
				
				result.Append(' ');
				result.Append(REPOSITORY_LEFT_SEPARATOR_CHAR);
				result.Append(REPOSITORY_TYPE_LOCAL);
				if (hostName != null && hostName.Length > 0)
				{
					result.Append(REPOSITORY_TYPE_SEPARATOR_CHAR);
					result.Append(hostName.ToLower());
				}

				result.Append(REPOSITORY_RIGHT_SEPARATOR_CHAR);
			}
			else if (repositoryType.ToUpper().Equals(REPOSITORY_TYPE_SERVER.ToUpper()))
			{
				result.Append(owner.ToString());
				result.Append(' ');
				result.Append(REPOSITORY_LEFT_SEPARATOR_CHAR);

				result.Append(REPOSITORY_TYPE_SERVER);

                // Server names ignore hostName and always append the owner's alias, so an empty
                // alias gives "[Server=]".
                result.Append(REPOSITORY_TYPE_SEPARATOR_CHAR); 
				result.Append(owner.serverAlias);
				result.Append(REPOSITORY_RIGHT_SEPARATOR_CHAR);
			}
			else //something's wrong!
			{
				result.Append(owner.ToString());
				result.Append(' ');
				result.Append(REPOSITORY_LEFT_SEPARATOR_CHAR);
				result.Append(repositoryType);
				// Here an empty hostName still adds '=', while the Local branch skips it.
				if (hostName != null)
				{
					result.Append(REPOSITORY_TYPE_SEPARATOR_CHAR);
					result.Append(hostName.ToLower());
				}
				result.Append(REPOSITORY_RIGHT_SEPARATOR_CHAR);
			}
			
			return result.ToString();

		}
		
		/// <summary> The V2.32 repository names.
		/// 
		/// Unique names for v2 are constructed using a format where the last component is a repository type and where that
        /// type might have extra configuration information added to it.<br><br>
        /// 
        /// <b> Format</b>:<br>
        /// &nbsp&nbsp<repository name>@<repository type>[=<host name>]<br>
        /// </summary>
        /// <param name="owner">User name
        /// </param>
        /// <param name="repositoryType">Either REPOSITORY_TYPE_LOCAL or REPOSITORY_TYPE_SERVER or the V3.0 Server Alias
        /// </param>
        /// <param name="hostName">If the repositoryType is REPOSITORY_TYPE_LOCAL then this is the hostname where the repository is. 
        /// Otherwise, this argument is ignored.
        /// </param>
        /// <returns> A properly formatted repository name
        /// 
        /// </returns>
        /// <exception cref="com.renvonix.utils.ObsoleteException">Do not use this method</exception>
		[Obsolete]
		public static System.String buildRepositoryNameV2(BoundUser owner, System.String repositoryType, System.String hostName)
		{
			throw new ObsoleteException();
		}
		

		/// <summary>
		/// Always throws ObsoleteException.
		/// </summary>
		[Obsolete]
		public static System.String buildTeamName(BoundUser owner, System.String teamName)
		{
			throw new ObsoleteException();
		}
		

		/// <summary>
		/// Converts only the part before the first ':' and keeps the rest, ':' included, so
		/// "Bob@Local:t" becomes "Bob [Local]:t". Any exception returns the input unchanged.
		/// </summary>
		public static System.String checkForV2RepositoryReferenceConvention(System.String repositoryReference)
		{
			if (repositoryReference == null)
				return null;


			try
			{
				int i = 0;
                  
				if ((i = repositoryReference.IndexOf(":")) != -1)
				{
					//we need to convert this v2 team repository reference to v3 format
					repositoryReference = checkForV2RepositoryNameConvention(repositoryReference.Substring(0, (i) - (0))) + repositoryReference.Substring(i);
				}

			}
			catch (System.Exception exception)
			{}

			return repositoryReference;
		}
		

		public static System.String checkForV2RepositoryNameConvention(System.String repositoryName)
		{
			
			// A name containing '<' or '[' is taken to be v3 already and returned unchanged. So is
			// a name without '@'.
			if ((repositoryName != null) && (repositoryName.IndexOf('<') == - 1) && (repositoryName.IndexOf('[') == - 1) ){
				int i = repositoryName.IndexOf(V2_REPOSITORY_SEPERATOR_CHAR);
				if (i != - 1)
				{
				    string l1 = repositoryName.Substring(0, (i) - (0));
				    String serverAlias = (String) ApplicationContext.Singleton.getInstanceProperty("ServerAlias");
				    // A null ServerAlias property makes this constructor throw.
				    BoundUser owner = new BoundUser(l1, serverAlias);
				    String v2Ending = repositoryName.Substring(i + 1);
				    String repositoryType = null;
					// Taking a local alias of "srv1": "Bob@SRV1" becomes "Bob@srv1 [Server=srv1]",
					// and "Bob@other" becomes "Bob@srv1 [other]".
					if (v2Ending.ToUpper().Equals(REPOSITORY_TYPE_LOCAL.ToUpper()))
					{
						repositoryType = REPOSITORY_TYPE_LOCAL;
					}
					else if (v2Ending.ToUpper().Equals(serverAlias.ToUpper()))
					{
						//if our alias matches, its because we are in server mode, note: repositoryType never gets __set__to "Server" in v2
						repositoryType = REPOSITORY_TYPE_SERVER;
					}
					else
					{
						repositoryType = v2Ending;
					}
					repositoryName = buildRepositoryName(owner, repositoryType, null);
				}
			}
			return repositoryName;
		}

		/// <summary>
		/// Always throws ObsoleteException.
		/// </summary>
		public static void  getLocalRepositoryInfo(string repositoriesDirPath, BoundUser owner, string[] repositoryNameOut, string[] locationOut)
		{
			throw new ObsoleteException();
        }
        
        /// <summary>
        /// Always throws ObsoleteException.
        /// </summary>
        public static bool isV2LocalRepositoryName(string name)
        {
			{
				throw new ObsoleteException();
			}
		}

		/// <summary>
		/// Always throws ObsoleteException.
		/// </summary>
		public static bool isV2ServerRepositoryName(string name)
		{
			{
				throw new ObsoleteException();
			}
		}
	}
}
