using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ITHit.WebDAV.Server;

namespace ZensaNor.Data
{
    /// <summary>
    /// Represents a Part Constituent (Defining Reference)
    /// </summary>
    public class Constituent : IHierarchyItemAsync
    {
        /// <summary>
        /// item is the referencing part and constituent is the file it refers to. guid identifies
        /// the defining reference between them. path sets both Path and the initial RelativePath.
        /// </summary>
        public Constituent(PDMContext context, PDMFile item, PDMFile constituent, string guid, string path, string itemName)
        {
            Context = context;
            Item = item;
            ConstituentItem = constituent;
            Guid = guid;
            Path = path;
            Name = itemName;
            RelativePath = path;
        }

        protected PDMContext Context { get; set; }

        /// <summary>
        /// Fetches the source file in the Vault for this constituent
        /// </summary>
        public PDMFile Item { get; private set; }

        /// <summary>
        /// Fetches the constituent file in the Vault for this constituent
        /// </summary>
        public PDMFile ConstituentItem { get; private set; }

        /// <summary>
        /// Globally Unique Identifier
        /// </summary>
        public String Guid { get; private set; }

        /// <summary>
        /// Path of the media resource on disk.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Reported to clients as the ConstituentName property.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Starts equal to Path. It is settable on its own, so the reported RelativePath can differ
        /// from the resource path.
        /// </summary>
        public string RelativePath { get; set; }

        /// <summary>
        /// Always returns the same Metadata properties, whatever names or allprop request. The two
        /// version-based properties are added only when the files report a version.
        /// </summary>
        public virtual async Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> names, bool allprop)
        {
            var itemId = Item.ItemId;

            IList<PropertyValue> requestedPropVals = new List<PropertyValue>();
            requestedPropVals.Add(new PropertyValue(new PropertyName("ItemId", "Metadata"), EncodeUtil.EncodeUrlPart(itemId.ToString())));
            requestedPropVals.Add(new PropertyValue(new PropertyName("ConstituentId", "Metadata"), EncodeUtil.EncodeUrlPart(ConstituentItem.ItemId.ToString())));
            requestedPropVals.Add(new PropertyValue(new PropertyName("ConstituentReference", "Metadata"), Guid.ToString()));
            requestedPropVals.Add(new PropertyValue(new PropertyName("ConstituentName", "Metadata"), Name.ToString()));
            requestedPropVals.Add(new PropertyValue(new PropertyName("RelativePath", "Metadata"), RelativePath));

            // get constituent item version and add a property value for original reference
            IList<PropertyName> props = new List<PropertyName>();
            // Only the Version property in the PartProperties namespace is asked for. The same
            // list is reused for both files below.
            props.Add(new PropertyName("Version", "PartProperties"));
            // OriginalReference comes from the constituent file's own version.
            IEnumerable<PropertyValue> cProps = await ConstituentItem.GetPropertiesAsync(props, false);
            // If no version comes back, OriginalReference is left out rather than sent empty. If
            // several values return, only the first is used.
            if (cProps != null && cProps.Count() > 0)
            {
                var propStr = cProps.First().Value;
                requestedPropVals.Add(new PropertyValue(new PropertyName("OriginalReference", "Metadata"), propStr));
            }

            // get current item version and add a property value for the current item reference
            IEnumerable<PropertyValue> iProps = await Item.GetPropertiesAsync(props, false);
            // ItemReference is the referencing file's current version. It follows the same rule:
            // omitted when absent, first value only.
            if (iProps != null && iProps.Count() > 0)
            {
                var propStr = iProps.First().Value;
                requestedPropVals.Add(new PropertyValue(new PropertyName("ItemReference", "Metadata"), propStr));
            }

            return requestedPropVals;
        }

        /// <summary>
        /// Item last modification date and time.
        /// </summary>
        public DateTime Modified {get; private set;}

        /// <summary>
        /// Item creation date and time.
        /// </summary>
        public DateTime Created { get; private set; }

        /// <summary>
        /// A single property is never resolved by name for a constituent; callers always get null.
        /// </summary>
        public virtual async Task<PDMProperty?> GetPropertyWithNameAsync(string propertyName)
        {
            return null;
        }

        /// <summary>
        /// Property names are not provided for this item.
        /// </summary>
        /// <returns>Always null.</returns>
        public async Task<IEnumerable<PropertyName>> GetPropertyNamesAsync()
        {
            return null;
        }

        /// <summary>
        /// Copying is not supported for this item; the request is ignored.
        /// </summary>
        /// <param name="destFolder">Folder to copy item to.</param>
        /// <param name="destName">New item name.</param>
        /// <param name="deep">True - copy folder with its' content recursively, False - copy folder only.</param>
        /// <param name="multistatus">Exception to optionally throw and return detailed information to the client.
        /// This exception is thrown at the end of Server.Execute(ITHit.WebDAV.Server.IHttpContext context) method.</param>
        public async Task CopyToAsync(IItemCollectionAsync destFolder, string destName, Boolean deep, MultistatusException multistatus)
        {
        }

        /// <summary>
        /// Moving is not supported for this item; the request is ignored.
        /// </summary>
        /// <param name="destFolder">Destination folder.</param>
        /// <param name="destName">New item name.</param>
        /// <param name="multistatus">Exception to optionally throw and return detailed information to the client.
        /// This exception is thrown at the end of Server.Execute(ITHit.WebDAV.Server.IHttpContext context) method.</param>
        public async Task MoveToAsync(IItemCollectionAsync destFolder, string destName, MultistatusException multistatus)
        {
        }

        /// <summary>
        /// Property updates are not supported for this item; the request is ignored.
        /// </summary>
        /// <param name="setProps">Array of properties to be set.</param>
        /// <param name="delProps">Array of properties to be deleted.</param>
        /// <param name="multistatus">Exception to optionally throw and return detailed information to the client.
        /// This exception is thrown at the end of Server.Execute(ITHit.WebDAV.Server.IHttpContext context) method.</param>
        public async Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
        }

        internal async Task DeleteThisItemAsync()
        {
        }

        /// <summary>
        /// Deleting is not supported for this item; the request is ignored.
        /// </summary>
        public async Task DeleteAsync(MultistatusException multistatus)
        {
        }
    }

    /// <summary>
    /// Represents a Where Used Owner folder
    /// </summary>
    public class ConstituentOwner : IHierarchyItemAsync
    {
        /// <summary>
        /// itemId is reported as ItemId. ownerItem supplies OwnerId and OwnerReference. path sets
        /// both Path and the initial RelativePath.
        /// </summary>
        public ConstituentOwner(PDMContext context, long itemId, PDMFile ownerItem, string path, string itemName)
        {
            Context = context;
            ItemId = itemId;
            OwnerItem = ownerItem;
            Path = path;
            Name = itemName;
            RelativePath = path;
        }

        protected PDMContext Context { get; set; }

        /// <summary>
        /// Gets the Vault Identifier for the where used item.
        /// </summary>
        public long ItemId {get; private set; }

        /// <summary>
        /// Fetches the item for this owner.
        /// </summary>
        public PDMFile OwnerItem { get; private set; }

        /// <summary>
        /// Path of the folder on disk.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets the base file name of the current owner object.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Starts equal to Path and is reported as the RelativePath property.
        /// </summary>
        public string RelativePath { get; set; }

        /// <summary>
        /// Always returns a fixed set, whatever names or allprop request: ItemId, OwnerId,
        /// OwnerName and RelativePath. OwnerReference is added only when the owner reports a
        /// version.
        /// </summary>
        public virtual async Task<IEnumerable<PropertyValue>> GetPropertiesAsync(IList<PropertyName> names, bool allprop)
        {
            IList<PropertyValue> requestedPropVals = new List<PropertyValue>();
            requestedPropVals.Add(new PropertyValue(new PropertyName("ItemId", "Metadata"), EncodeUtil.EncodeUrlPart(ItemId.ToString())));
            requestedPropVals.Add(new PropertyValue(new PropertyName("OwnerId", "Metadata"), EncodeUtil.EncodeUrlPart(OwnerItem.ItemId.ToString())));
            requestedPropVals.Add(new PropertyValue(new PropertyName("OwnerName", "Metadata"), Name.ToString()));
            requestedPropVals.Add(new PropertyValue(new PropertyName("RelativePath", "Metadata"), RelativePath));

            // get owner item version and add a property value for original reference
            IList<PropertyName> props = new List<PropertyName>();
            // Only the owner's Version from the PartProperties namespace is fetched.
            props.Add(new PropertyName("Version", "PartProperties"));
            IEnumerable<PropertyValue> iProps = await OwnerItem.GetPropertiesAsync(props, false);
            // With no version the OwnerReference property is omitted entirely. If several values
            // return, only the first is used.
            if (iProps != null && iProps.Count() > 0)
            {
                var propStr = iProps.First().Value;
                requestedPropVals.Add(new PropertyValue(new PropertyName("OwnerReference", "Metadata"), propStr));
            }

            return requestedPropVals;
        }      

        /// <summary>
        /// Item last modification date and time.
        /// </summary>
        public DateTime Modified { get; private set; }

        /// <summary>
        /// Item creation date and time.
        /// </summary>
        public DateTime Created { get; private set; }

        /// <summary>
        /// A single property is never resolved by name for an owner; the result is always null.
        /// </summary>
        public virtual async Task<PDMProperty?> GetPropertyWithNameAsync(string propertyName)
        {
            return null;
        }

        /// <summary>
        /// Property names are not provided for this item.
        /// </summary>
        /// <returns>Always null.</returns>
        public async Task<IEnumerable<PropertyName>> GetPropertyNamesAsync()
        {
            return null;
        }

        /// <summary>
        /// Copying is not supported for this item; the request is ignored.
        /// </summary>
        /// <param name="destFolder">Folder to copy item to.</param>
        /// <param name="destName">New item name.</param>
        /// <param name="deep">True - copy folder with its' content recursively, False - copy folder only.</param>
        /// <param name="multistatus">Exception to optionally throw and return detailed information to the client.
        /// This exception is thrown at the end of Server.Execute(ITHit.WebDAV.Server.IHttpContext context) method.</param>
        public async Task CopyToAsync(IItemCollectionAsync destFolder, string destName, Boolean deep, MultistatusException multistatus)
        {
        }

        /// <summary>
        /// Moving is not supported for this item; the request is ignored.
        /// </summary>
        /// <param name="destFolder">Destination folder.</param>
        /// <param name="destName">New item name.</param>
        /// <param name="multistatus">Exception to optionally throw and return detailed information to the client.
        /// This exception is thrown at the end of Server.Execute(ITHit.WebDAV.Server.IHttpContext context) method.</param>
        public async Task MoveToAsync(IItemCollectionAsync destFolder, string destName, MultistatusException multistatus)
        {
        }

        /// <summary>
        /// Property updates are not supported for this item; the request is ignored.
        /// </summary>
        /// <param name="setProps">Array of properties to be set.</param>
        /// <param name="delProps">Array of properties to be deleted.</param>
        /// <param name="multistatus">Exception to optionally throw and return detailed information to the client.
        /// This exception is thrown at the end of Server.Execute(ITHit.WebDAV.Server.IHttpContext context) method.</param>
        public async Task UpdatePropertiesAsync(IList<PropertyValue> setProps, IList<PropertyName> delProps, MultistatusException multistatus)
        {
        }

        internal async Task DeleteThisItemAsync()
        {
        }

        /// <summary>
        /// Deleting is not supported for this item; the request is ignored.
        /// </summary>
        public async Task DeleteAsync(MultistatusException multistatus)
        {
        }
    }
}
