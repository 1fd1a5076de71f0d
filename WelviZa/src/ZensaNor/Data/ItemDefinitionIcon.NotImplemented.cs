using ITHit.WebDAV.Server;
using WelviZa.Exception;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZensaNor.Data
{
    /// <summary>
    /// The other part of ItemDefinitionIcon: an icon is read and written in place, never copied,
    /// moved or given properties (as PropertyIcon).
    /// </summary>
    public partial class ItemDefinitionIcon
    {
        public async Task CopyToAsync(IItemCollectionAsync destFolder, string destName, bool deep, MultistatusException multistatus)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }

        public async Task MoveToAsync(IItemCollectionAsync destFolder, string destName, MultistatusException multistatus)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }

        public async Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
            throw new DavException(PDMErrors.ZENSANOR_E_NOT_IMPLEMENTED.ToString(), DavStatus.NOT_IMPLEMENTED);
        }
    }
}
