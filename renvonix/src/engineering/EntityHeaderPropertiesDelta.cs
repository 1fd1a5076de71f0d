/*
 * Records a set of header changes together with a flag per attribute. applyTo then applies only
 * the flagged ones to a copy of existing EntityHeaderProperties. The changed values are kept in an
 * EntityHeaderOverridable that is created on the first setter call. The color, pattern, weight and
 * scale getters read that object directly, so one of the setters must run before any of them is
 * read.
 */
using System;
using com.renvonix.geometry;

namespace com.renvonix.engineering
{
	
	[Serializable]
	
	public class EntityHeaderPropertiesDelta
	{
		virtual public int LayerId
		{
			get
			{
				return layerID;
			}
			
			set
			{
				// Each setter raises its own flag, so assigning the current value still counts as
				// a change.
				this.isLayerModified = true;
				this.layerID = value;
			}
			
		}
		virtual public bool IsLayerIdModified
		{
			get
			{
				return isLayerModified;
			}
			
		}
		virtual public int Color
		{
			get
			{
				// This throws NullReferenceException while no setter has created the override
				// object.
				return overrideInternal.Color;
			}
			
			set
			{
				this.isColorModified = true;
				this.Override.Color = value;
			}
			
		}
		virtual public bool IsColorModified
		{
			get
			{
				return isColorModified;
			}
			
		}
		virtual public LinePattern LinePattern
		{
			get
			{
				return this.overrideInternal.LinePattern;
			}
			
			set
			{
				this.isLinePatternModified = true;
				this.Override.LinePattern = value;
			}
			
		}
		virtual public bool IsLinePatternModified
		{
			get
			{
				return isLinePatternModified;
			}
			
		}
		virtual public double LinePatternWeight
		{
			get
			{
				return this.overrideInternal.LinePatternWeight;
			}
			
			set
			{
				this.isLinePatternWeightModified = true;
				this.Override.LinePatternWeight = value;
			}
			
		}
		virtual public bool IsLinePatternWeigthModified
		{
			get
			{
				return this.isLinePatternWeightModified;
			}
			
		}
		virtual public double LinePatternScale
		{
			get
			{
				return this.overrideInternal.getlinePatternScale();
			}
			
			set
			{
				this.isLinePatternScaleModified = true;
				this.Override.setlinePatternScale(value);
			}
			
		}
		virtual public bool IsLinePatternScaleModified
		{
			get
			{
				return isLinePatternScaleModified;
			}
			
		}
		public EntityHeaderOverridable OverrideInternal
		{
			get
			{
				return overrideInternal;
			}
			
		}
		private EntityHeaderOverridable Override
		{
			get
			{
				if (overrideInternal == null)
				{
					overrideInternal = new EntityHeaderOverridable();
				}
				return overrideInternal;
			}
			
		}
		private EntityHeaderOverridable overrideInternal;
		private bool isLayerModified;
		private bool isColorModified;
		private bool isLinePatternModified;
		private bool isLinePatternScaleModified;
		private bool isLinePatternWeightModified;
		
		/// <summary>
		/// Non static value which defines the layerId which the entity
		/// with this header will be associated with.
		/// 
		/// Defaults to -1.
		/// </summary>
		private int layerID = - 1;
		
		public EntityHeaderPropertiesDelta()
		{
		}



		public virtual EntityHeaderProperties applyTo(EntityHeaderProperties old)
		{
			// The old properties are copied, so the caller's instance is left unchanged.
			EntityHeaderProperties newProperties = old.copy();
			if (isLayerModified)
			{
				newProperties.LayerID = this.LayerId;
				// A layer change discards every existing override before the other flagged
				// attributes are applied. A delta that changes both layer and color therefore
				// leaves only the new color overridden.
				newProperties.Override = null;
			}
			if (isColorModified)
			{
				newProperties.Color = this.Color;
				// The new color also becomes the original color, which marks the original color as
				// overridden.
				newProperties.OriginalColor = this.Color;
			}
			if (isLinePatternModified)
			{
				newProperties.LinePattern = this.LinePattern;
			}
			if (isLinePatternWeightModified)
			{
				newProperties.LinePatternWeight = this.LinePatternWeight;
			}
			if (isLinePatternScaleModified)
			{
				newProperties.LinePatternScale = this.LinePatternScale;
			}
			return newProperties;
		}
	}
}
