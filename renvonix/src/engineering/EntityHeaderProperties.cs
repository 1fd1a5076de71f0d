/*
 * Ties an entity to a layer by ID, with an optional parent header and an optional override object.
 * The display queries take an EntityLayerManager, look up the layer by ID and, attribute by
 * attribute, return the overridden value or the layer's own. The setters write through
 * OverrideLocal, which creates an override object with every attribute unset on first use, so
 * setting one attribute overrides only that one. The Override setter replaces or discards the
 * whole override object.
 */
using System;

using com.renvonix.geometry;
using com.renvonix.engineering;
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
	
	[Serializable]
	public class EntityHeaderProperties
	{
		virtual public EntityHeaderOverridable HeaderOverridable
		{
			get
			{
				return overrideInternal;
			}
		}
		virtual public int Color
		{
 			set
			{
				// The first assignment to any of these setters creates the override object, so a
				// header without one keeps taking every attribute from its layer.
				OverrideLocal.Color = value;
			}			
		}
		virtual public int LayerID
		{
			get
			{
				return layerID;
			}
			
			set
			{
				layerID = value;
			}
			
		}
		virtual public LinePattern LinePattern
		{
			set
			{
				OverrideLocal.LinePattern = value;
			}
			
		}
		virtual public bool Visible
		{
			set
			{
				OverrideLocal.Visibile = value;
			}
			
		}
		virtual public int OriginalColor
		{
			set
			{
				OverrideLocal.OriginalColor = value;
			}
			
		}
		
		virtual public EntityHeaderOverridable Override
		{
			set
			{
				this.overrideInternal = value;
			}
			
		}
		virtual public double LinePatternWeight
		{
			set
			{
				OverrideLocal.LinePatternWeight = value;
			}
			
		}
		virtual public double LinePatternScale
		{
			set
			{
				OverrideLocal.setlinePatternScale(value);
			}
			
		}
		
		private EntityHeaderOverridable OverrideLocal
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
		virtual public EntityHeaderProperties ParentHeader
		{
			get
			{
				return this.parentHeader;
			}
			
			set
			{
				this.parentHeader = value;
			}
			
		}
		
		private const int BY_LAYER = 1;
		
		private EntityHeaderProperties parentHeader;
		private int byWhom;
		private int layerID = - 1;
		
		public EntityHeaderProperties(int layerID, EntityHeaderProperties parentHeader)
		{
			this.layerID = layerID;
			this.parentHeader = parentHeader;
			// byWhom is set only here and copied in copy, so in this code it is always BY_LAYER.
			this.byWhom = BY_LAYER;
		}
		
		public virtual EntityHeaderProperties copy()
		{
			// The override object is copied in turn, so changes to the copy do not reach the
			// original. The parent header is shared, not copied.
			return new EntityHeaderProperties(layerID, parentHeader){ byWhom = this.byWhom, overrideInternal = this.overrideInternal == null?null:this.overrideInternal.copy() };
		}
		
		public virtual bool isVisible(EntityLayerManager layerManager)
		{
			EntityLayer layer = layerManager.getEntityLayerById(this.layerID, true);
			if (overrideInternal != null && overrideInternal.VisibleOverriden)
			{
				// An explicit visibility override wins over the layer, even when the layer is
				// hidden.
				return overrideInternal.Visibile;
			}
			else
			{
				return layer.IsVisible;
			}
		}
		
		public virtual bool isLocked(EntityLayerManager layerManager)
		{
			// Locking comes only from the layer and has no per-entity override.
			return layerManager.getEntityLayerById(layerID, true).IsLocked;
		}
		
		public virtual double getLinePatternScale(EntityLayerManager layerManager)
		{
			EntityLayer layer = layerManager.getEntityLayerById(layerID, true);
			if (overrideInternal == null || !overrideInternal.LinePatternScaleOverriden)
			{
				return layer.LineScale;
			}
			else
			{
				return overrideInternal.getlinePatternScale();
			}
		}
		
		public virtual LineStyle getLineStyle(EntityLayerManager layerManager)
		{
			return getLineStyle(layerManager, false);
		}
		
		public virtual LineStyle getLineStyle(EntityLayerManager layerManager, bool checkVisibleOverride)
		{
			EntityLayer layer = layerManager.getEntityLayerById(layerID, true);
			if (overrideInternal == null)
			{
				return new LineStyle(layer.LineStyle);
			}
			else
			{
				// Because && binds tighter than ?:, the override is used only when
				// checkVisibleOverride is true and visibility was set. The one-argument overload
				// passes false, so its style always takes visibility from the layer.
				bool isVisible = checkVisibleOverride && overrideInternal.VisibleOverriden?overrideInternal.Visibile:layer.IsVisible;
				// Each attribute falls back on its own. For example, an override holding only
				// color 5 yields color 5 together with the layer's scale, weight, pattern and
				// visibility.
				int color = overrideInternal.ColorOverriden?overrideInternal.Color:layer.Color;
				double lineScale = overrideInternal.LinePatternScaleOverriden?overrideInternal.getlinePatternScale():layer.LineScale;
				double weight = overrideInternal.LinePatternWeightOverriden?overrideInternal.LinePatternWeight:layer.Weight;
				LinePattern linePattern = overrideInternal.LinePatternOverriden?overrideInternal.LinePattern:layer.LinePattern;
				return new LineStyle(color, lineScale, isVisible, weight, linePattern);
			}
		}
	}
}
