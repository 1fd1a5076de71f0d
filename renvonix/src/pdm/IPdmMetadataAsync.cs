/*
 * Task-based counterpart of most of the synchronous metadata calls: each method returns a Task, or
 * a Task of the same result type. It has no icon removal and no batch item-property update.
 */
using com.renvonix.admin;
using com.objectspace.jgl;
using System;
using System.IO;
using System.Threading.Tasks;

namespace com.renvonix.pdm
{
	public interface IPdmMetadataAsync
	{
		Task<TemplatesThumbnail> getTemplatesAsync(UserContext userContext);
		Task getTemplateLevelsAsync(TemplateThumbnail templateThumbnail);
		Task<ItemDefinitionsThumbnail> getItemDefinitionsAsync(UserContext userContext, DateTime? sinceTime = null);
		Task getMetadataPropertiesAsync(MetadataThumbnail metadataThumbnail, String name = null, String namespaceName = null);
		Task addNewTemplateAsync(String newTemplateName);
		Task addNewLevelAsync(String templateName, String levelName, String itemDefinitionId);
		Task deleteMetadataItemsAsync(String[] itemPaths);
		Task deleteMetadataAsync(MetadataThumbnail metadataThumbnail);
		Task deleteTemplateLevelAsync(String templateName, String levelName);
		Task<PropertyValueTypesThumbnail> getPropertyValueTypesAsync(UserContext userContext);
		Task addMetadataPropertyAsync(String propertyName);
		Task updateMetadataPropertiesAsync(MetadataProperty[] addMetadataProperty, MetadataProperty[] deleteMetadataProperty,
				String property, MetadataThumbnail metadataThumbnail);
		Task<PropertiesDefinitionThumbnail> getPropertyDefinitionsAsync(UserContext userContext, DateTime? timeSince = null);
		Task<ItemCategoriesThumbnail> getItemCategoriesAsync(UserContext userContext);
		/// <summary>
		/// Takes a MetadataThumbnailCollection where the synchronous call takes an
		/// ItemInstancesThumbnail.
		/// </summary>
		Task<HashMap> addNewItemInstancesAsync(MetadataThumbnailCollection itemInstancesThumbnail);
		Task<ItemInstancesThumbnail> getAllItemInstancesAsync(UserContext userContext, DateTime? timeSince = null);
		Task renameItemAsync(MetadataThumbnail metadataThumbnail, String newItemName);
		Task<ItemDefinitionsThumbnail> getItemDefinitionsByPropertyAsync(UserContext userContext, String propertyId);
		Task<ItemInstancesThumbnail> getItemInstancesByMetadataAsync(UserContext userContext, MetadataThumbnail metadataThumbnail,
				PropertiesDefinitionThumbnail propertyDefs = null, ItemDefinitionsThumbnail itemDefs = null);
		/// <summary>
		/// Awaiting gives a Stream, which the caller should dispose when it is done.
		/// </summary>
		Task<Stream> getMetadataIconImageAsync(UserContext userContext, MetadataThumbnail metadataThumbnail);
		Task setMetadataIconImageAsync(UserContext userContext, MetadataThumbnail metadataThumbnail, String filename);
		Task<PropertiesDefinitionThumbnail> getPropertyByItemDefinitionAsync(UserContext userContext, String classDefinitionId);
		Task<PropertiesDefinitionThumbnail> getPropertyForItemDefinitionAsync(UserContext userContext, String classDefinitionId);
		Task<PropertiesDefinitionThumbnail> getPropertyByInstanceAsync(UserContext userContext, String instanceName);
	} // IPdmMetadataAsync
} // com.renvonix.pdm
