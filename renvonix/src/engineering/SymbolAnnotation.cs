/*
 * An Annotation whose shape comes from a stored figure and whose text comes from a stored
 * sequence; the base class gets them through AnnotationFigure and createTextObjects. Setting Text
 * calls resetCachedData so data derived from the old text is rebuilt.
 */
using System;
using com.objectspace.jgl; 
using com.renvonix.geometry; 
using com.renvonix.repository;
using com.renvonix.drawing;
using com.renvonix.utils;  

namespace com.renvonix.engineering
{
	public class SymbolAnnotation:Annotation
	{
		virtual public ItemThumbnail ItemThumbnail
		{
			get
			{
				return this.itemThumbnail;
			}
			
			set
			{
				this.itemThumbnail = value;
			}
		}
		virtual public Sequence Text
		{
			set
			{
				this.text = value;
				resetCachedData();
			}
		}
		private FigureUV figure;
		private Sequence text;
		private ItemThumbnail itemThumbnail;
		
		public SymbolAnnotation(AnnotationOptions options, EntityHeaderProperties headerProperties, IPointProducerXYZ anchorPoint, Sequence leaders):base(options, anchorPoint, leaders, headerProperties)
		{
		}
		
		public SymbolAnnotation(AnnotationOptions options, EntityHeaderProperties headerProperties):base(options, headerProperties)
		{
		}
		
		/// <summary>
		/// Builds a copy anchored at shoulder, with a copied header and transformed leaders, lets
		/// superCopy fill in base-class state, then gives the copy its own copy of the figure, or
		/// null when none is set.
		/// </summary>
		public override Annotation copyTransform(Sequence roots, PointXYZ shoulder)
		{
			SymbolAnnotation copy = new SymbolAnnotation(getAnnotationOptions(), (EntityHeaderProperties) this.HeaderProperties.copy(), new PointHolderXYZ(shoulder), leadersCopyTransform(roots, shoulder, false));
			superCopy(copy);
			copy.figure = figure != null?figure.copy():null;
			return copy;
		}
		
		public virtual void  setFigure(FigureUV figure)
		{
			this.figure = figure;
		}

		public override System.Object Clone()
		{
			return new SymbolAnnotation(AnnotationOptionsInternal, HeaderProperties, getAnchorPoint(), Leaders);
		}
		
		protected internal override Sequence createTextObjects()
		{
			return text;
		}
		protected internal override FigureUV AnnotationFigure 
		{ 
			get
			{ 
				return figure; 
			} 
		}
	}
}
