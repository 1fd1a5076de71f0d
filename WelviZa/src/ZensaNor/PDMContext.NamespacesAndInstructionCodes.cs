using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.DeltaV;
using ITHit.WebDAV.Server.Paging;
using System;
using System.Security;
using System.Net.Http;
using Microsoft.Data.Sqlite;
using Microsoft.AspNetCore.Http;
using ITHit.Server;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;

namespace ZensaNor
{
    public partial class PDMContext : ContextCoreAsync<IHierarchyItemAsync>
    {
        /// <summary>
        /// A list of reserved property namespace values.
        /// </summary>
        internal static class PdmNamespaces
        {
            #region Renvonix Reserved
            /// <summary>
            /// Standard PDM vault Namespace for PDM file type properies
            /// </summary>
            internal const string PDM_NAMESPACE_PDM_PROPERTIES = "PDMProp";
            /// <summary>
            /// Standard PDM vault Namespace for  properties stored on a datacard
            /// </summary>
            internal const string PDM_NAMESPACE_PART_PROPERTIES = "PartProperties";
            /// <summary>
            /// Standard PDM vault Namespace
            /// </summary>
            internal const string PDM_NAMESPACE_METADATA = "Metadata";
            /// <summary>
            /// Standard PDM vault Namespace
            /// </summary>
            internal const string PDM_NAMESPACE_CUSTOM_PROPERTIES = "customItemProperties";
            /// <summary>
            /// Standard PDM vault Namespace
            /// </summary>
            internal const string PDM_NAMESPACE_STANDARD_PROPERTIES = "standardDesignProperties";
            /// <summary>
            /// Standard PDM vault Namespace
            /// </summary>
            internal const string PDM_NAMESPACE_PDM_SYSTEM_PROPERTIES = "PDMSystemProp";
            #endregion
        }

        /// <summary>
        /// PDMServer Instruction Code. Used to deserialize version information from JSON managed in a Version Property
        /// </summary>
        public enum PdmServerInstructionCode
        {
            /// <summary>
            /// Delete the file or folder with the given path not indicated by a WebDAV DELETE request.
            /// </summary>
            Delete,
            /// <summary>
            /// Copy the file or folder with the given path not indicated by a WebDAV COPY request.
            /// </summary>
            CopyTo,
            /// <summary>
            /// Move the file or folder with the given path not indicated by a WebDAV MOVE request.
            /// </summary>
            MoveTo,
            /// <summary>
            /// Purge the version at path indicated not by a WebDAV DELETE request.
            /// </summary>
            ValidatePurge
        }
    }
}
