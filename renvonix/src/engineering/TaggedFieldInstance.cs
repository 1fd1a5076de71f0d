/*
 * Holds a tag and a value string for a field of a block instance, and finds the matching field
 * definition lazily through the block's definition. The definition is cached but not serialized,
 * so after deserialization it is looked up again on first use. When no definition is found,
 * PositionPoint falls back to the origin and TextBundle to a bundle in the annotationFont of fresh
 * AnnotationOptions.
 */
using System;
using com.renvonix.drawing;
using com.renvonix.geometry;
using com.renvonix.utils;

namespace com.renvonix.engineering
{
	/// <summary>
	///Holds field values based on a definition location and a tag. *
	/// </summary>
	[Serializable]
	public class TaggedFieldInstance {
        private IBlockInstance blockInstance;
        [NonSerialized]
        private ITaggedFieldDefinition taggedFieldDefinition;
        private string valueString = "";
        private string tag = "";

		public virtual IBlockInstance BlockInstance 
		{ 
			get
			{ 
				return blockInstance; 
			} 
			set
			{ 
				blockInstance = value; 
			} 
		}

		public virtual string Tag 
		{ 
			get
			{ 
				return tag; 
			} 
			set
			{ 
				tag = value; 
			} 
		}

		public virtual PointUV PositionPoint 
		{ 
			get
			{ 
                ITaggedFieldDefinition taggedFieldDefinition = TaggedFieldDefinition;
                if (taggedFieldDefinition == null) return PointUV.ORIGIN_UV;
                return taggedFieldDefinition.PositionPoint;
            } 
		} 

		public virtual TextBundle TextBundle 
		{ 
			get
			{ 
                {
                    ITaggedFieldDefinition taggedFieldDefinition = TaggedFieldDefinition;
                    AnnotationOptions options = new AnnotationOptions();
                    if (taggedFieldDefinition == null) return new TextBundle(options.annotationFont);
                    return taggedFieldDefinition.TextBundle;

                }
			} 
		} 

		public virtual string Value 
		{ 
			get
			{ 
				return valueString; 
			} 
			set
			{ 
				valueString = value; 
			} 
		} 

		public virtual ITaggedFieldDefinition TaggedFieldDefinition 
		{ 
			get
			{
				// Looks up only while nothing is cached, so a null result is retried on the next
				// access and a found definition is reused.
				if (blockInstance != null && taggedFieldDefinition == null)
				{
					taggedFieldDefinition = blockInstance.Definition.getTaggedFieldDefinition(tag); 
				}
				return taggedFieldDefinition; 
			} 
		} 
	}
}
