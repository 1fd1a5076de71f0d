/*
 * Synchronous metadata API over PDM objects. It reads templates, item definitions, property
 * definitions, value types, categories and item instances for a user context, and edits templates,
 * levels, properties and items. It also gets, sets and removes icon images. Several getters take
 * an optional nullable DateTime that defaults to null.
 */
using com.renvonix.admin;
using com.objectspace.jgl;
using System;
using System.IO;
using System.Runtime.Remoting;

namespace com.renvonix.pdm
{
	/// <summary>
	/// API for property metadata, including some system property metadata.
	/// 
	/// This is the collection of adjusted or new API that hangs off the top level metadata PDM object.</summary>
	public interface IPdmMetadata
	{
		TemplatesThumbnail getTemplates(UserContext userContext);
		/// <summary>
		/// Returns nothing and works on the passed template thumbnail.
		/// </summary>
		void getTemplateLevels(TemplateThumbnail templateThumbnail);
		ItemDefinitionsThumbnail getItemDefinitions(UserContext userContext, DateTime? sinceTime = null);
		void getMetadataProperties(MetadataThumbnail metadataThumbnail, String name = null, String namespaceName = null);
		void addNewTemplate(String newTemplateName);
		void addNewLevel(String templateName, String levelName, String itemDefinitionName);
		void deleteMetadataItems(String[] itemPaths);
		void deleteMetadata(MetadataThumbnail metadataThumbnail);
		void deleteTemplateLevel(String templateName, String levelName);
		PropertyValueTypesThumbnail getPropertyValueTypes(UserContext userContext);
		void addMetadataProperty(String propertyName);
		/// <summary>
		/// Takes separate arrays of properties to add and to delete in one call.
		/// </summary>
		void updateMetadataProperties(MetadataProperty[] addMetadataProperty, MetadataProperty[] deleteMetadataProperty,
				String property, MetadataThumbnail metadataThumbnail);
		PropertiesDefinitionThumbnail getPropertyDefinitions(UserContext userContext, DateTime? timeSince = null);
		ItemCategoriesThumbnail getItemCategories(UserContext userContext);
		/// <summary>
		/// Returns a jgl HashMap whose keys and values are not typed here.
		/// </summary>
		HashMap addNewItemInstances(ItemInstancesThumbnail itemInstancesThumbnail);
		ItemInstancesThumbnail getAllItemInstances(UserContext userContext, DateTime? timeSince = null);
		void renameItem(MetadataThumbnail metadataThumbnail, String newItemName);
		ItemDefinitionsThumbnail getItemDefinitionsByProperty(UserContext userContext, String propertyId);
		/// <summary>
		/// propertyDefs and itemDefs are optional and default to null.
		/// </summary>
		ItemInstancesThumbnail getItemInstancesByMetadata(UserContext userContext, MetadataThumbnail metadataThumbnail,
				PropertiesDefinitionThumbnail propertyDefs = null, ItemDefinitionsThumbnail itemDefs = null);
		/// <summary>
		/// Returns a Stream, which the caller should dispose when it is done.
		/// </summary>
		Stream getMetadataIconImage(UserContext userContext, MetadataThumbnail metadataThumbnail);
		/// <summary>
		/// Takes a file name string, not a stream, for the new image.
		/// </summary>
		void setMetadataIconImage(UserContext userContext, MetadataThumbnail metadataThumbnail, String filename);
		void removeMetadataIconImage(UserContext userContext, MetadataThumbnail metadataThumbnail);
		PropertiesDefinitionThumbnail getPropertyByItemDefinition(UserContext userContext, String classDefinitionId);
		PropertiesDefinitionThumbnail getPropertyForItemDefinition(UserContext userContext, String classDefinitionId);
		PropertiesDefinitionThumbnail getPropertyByInstance(UserContext userContext, String instanceName);
		/// <summary>
		/// Batch update that takes an array of instructions.
		/// </summary>
		void updateItemsProperties(ItemUpdatePropertiesInstruction[] instructions);
	} // IPdmMetadata
} // com.renvonix.pdm
