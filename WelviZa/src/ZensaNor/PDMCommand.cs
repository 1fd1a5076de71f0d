/*
 * Wraps a delegate as a hierarchy item so that a command can be addressed by path. The constructor
 * fixes its name, path, return type and timestamps, and ExecuteAsync invokes the stored delegate
 * on each call. The item reports no properties, and copy, move, delete and property updates all
 * throw a DavException with a not-allowed status, so running the delegate is the only thing it
 * does.
 */
using ITHit.WebDAV.Server;
using WelviZa.Exception;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZensaNor
{
    /// <summary>
    /// One command under .system/.commands: POST (or PUT) on its path runs it, and the reply is its
    /// result in the form ReturnType names.
    /// </summary>
    public class PDMCommand : IHierarchyItemAsync
    {
        /// <summary>
        /// Tells the caller how to read the object that ExecuteAsync returns; this class never
        /// checks the result against it.
        /// </summary>
        public enum PDMCommandReturnType
        {
            None,
            String,
            Json,
            File,
            ByteArray
        }

        private readonly PDMContext context;
        private readonly Func<Task<object>> command;

        public PDMCommand(PDMContext context, string parentPath, string name, PDMCommandReturnType returnType, Func<Task<object>> command)
        {
            this.context = context;
            this.command = command;
            Name = name;
            ReturnType = returnType;
            // Trailing slashes on the parent are trimmed first, so "/cmds/" and "/cmds" both give
            // "/cmds/run" for the name "run"; the name is appended without encoding.
            Path = parentPath.TrimEnd('/') + "/" + name;
            // Both timestamps are the construction time in UTC and are never changed afterwards.
            Created = DateTime.UtcNow;
            Modified = Created;
        }

        public string Name { get; private set; }
        public string Path { get; set; }
        public DateTime Created { get; private set; }
        public DateTime Modified { get; private set; }
        public PDMCommandReturnType ReturnType { get; private set; }

        /// <summary>
        /// Runs the command and gives its result (a JSON or plain string, a file path, bytes or nothing).
        /// </summary>
        public Task<object> ExecuteAsync()
        {
            // The delegate runs again on each call and nothing is cached, so two calls run the
            // command twice.
            return command();
        }

        public async Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> names, bool allprop)
        {
            // An empty list whatever names or allprop ask for, so the command shows no properties.
            return new List<PropertyValue>();
        }

        public async Task<IEnumerable<PropertyName>> GetPropertyNamesAsync()
        {
            return new List<PropertyName>();
        }

        public Task CopyToAsync(IItemCollectionAsync destFolder, string destName, bool deep, MultistatusException multistatus)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_ALLOWED);
        }

        public Task MoveToAsync(IItemCollectionAsync destFolder, string destName, MultistatusException multistatus)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_ALLOWED);
        }

        public Task DeleteAsync(MultistatusException multistatus)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_ALLOWED);
        }

        public Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_ALLOWED);
        }
    }
}
