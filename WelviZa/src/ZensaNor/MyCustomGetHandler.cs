using ITHit.Server;
using ITHit.WebDAV.Server;
using System;
using System.Threading.Tasks;

namespace ZensaNor
{
    /// <summary>
    /// GET and HEAD handler: a file asked for with a "download" parameter is sent as an attachment;
    /// the content itself is served by the engine's own handler.
    /// </summary>
    public class MyCustomGetHandler : IMethodHandlerAsync<IHierarchyItemAsync>
    {
        public MyCustomGetHandler(string contentRootPath)
        {
        }

        public IMethodHandlerAsync<IHierarchyItemAsync> OriginalHandler { get; set; }

        public async Task ProcessRequestAsync(ContextAsync<IHierarchyItemAsync> context, IHierarchyItemAsync item)
        {
            if (item != null && !(item is ITHit.WebDAV.Server.IItemCollectionAsync) && PDMFolderStorage.ContainsDownloadParam(context.Request.RawUrl))
            {
                context.Response.AddHeader("Content-Disposition", "attachment; filename*=UTF-8''" + Uri.EscapeDataString(item.Name ?? "download"));
            }
            await OriginalHandler.ProcessRequestAsync(context, item);
        }
    }
}
