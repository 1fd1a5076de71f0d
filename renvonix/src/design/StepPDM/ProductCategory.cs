/*
 * A named category node with an optional parent and a lazily created list of links to
 * subcategories. addLinkToSubcategory also sets the child's parent, keeping both directions in
 * step, and replaceChild swaps the child inside an existing link. Clone copies the node and
 * rebuilds its ancestor chain.
 */
using System;
using Sequence = com.objectspace.jgl.Sequence;
using Array = com.objectspace.jgl.Array;
using ForwardIterator = com.objectspace.jgl.ForwardIterator;
using Enumeration = com.objectspace.jgl.Enumeration;
using Container = com.objectspace.jgl.Container;
using InputIterator = com.objectspace.jgl.InputIterator;

namespace com.renvonix.design.StepPDM
{
	
	[Serializable]
	public class ProductCategory : System.ICloneable
	{
	    
		private System.String name;
		private System.String description;
		//many to one
		private ProductCategory parent;
    	
		// collections
		private Sequence linksToSubcategory;

		public ProductCategory(System.String name, System.String description)
		{
			this.name = name;
			this.description = description;
		}

		/// <summary>
		/// The link's subcategory must not be null, since its Parent is set before the link is
		/// stored.
		/// </summary>
		public virtual void  addLinkToSubcategory(ProductCategoryRelationship linkToSubcategory)
		{
			if(this.linksToSubcategory == null)
			{
				this.linksToSubcategory = new Array();
			}
			
			linkToSubcategory.Subcategory.Parent = this; 
			
			this.linksToSubcategory.add(linkToSubcategory);
		}

		/// <summary> Makes a deep clone of category.
		/// </summary>
		/// <returns> clone the clone
		/// </returns>
		public virtual System.Object Clone()
		{
			try
			{
				// MemberwiseClone leaves linksToSubcategory pointing at the original's list, so
				// the clone and the original share their subcategory links.
				ProductCategory clone = (ProductCategory) this.MemberwiseClone();
				clone.name = this.name;
				clone.description = this.description;
				
				if(parent != null)
				{
					// Cloning the parent recurses up the whole ancestor chain. The cloned parent's
					// links are then reset and rebuilt with a single link to this clone, so
					// siblings are dropped. For example, cloning B under A, where A has children B
					// and C, gives A' whose only link leads to B'.
					clone.parent = (ProductCategory) parent.Clone(); 
					clone.parent.linksToSubcategory = null; // need to construct manually
					ProductCategoryRelationship rel = new ProductCategoryRelationship("", "", clone);
					clone.parent.addLinkToSubcategory(rel);
				}
				
				return clone;
			}
			catch(System.Exception ex)
			{
				throw new System.ApplicationException(ex.ToString());
			}
		}

		public virtual System.String Description
		{
			get
			{
				return description;
			}
			set
			{
				this.description = value;
			}
		}
		public virtual System.String Name
		{
			get
			{
				return name;
			}
			set
			{
				this.name = value;
			}
		}
		public virtual ProductCategory Parent
		{
			get
			{
				return parent;
			}
			set
			{
				this.parent = value;
			}
		}

		public virtual Sequence SubcategoryLinks
		{
			get
			{
				return linksToSubcategory;
			}
		}
        
		/// <summary>
		/// Compares subcategories by reference and changes only the first matching link; if none
		/// matches, or there are no links, nothing happens. The replaced category's Parent is left
		/// as it was.
		/// </summary>
		public virtual void  replaceChild(ProductCategory replaced, ProductCategory replacing)
		{
			if(this.linksToSubcategory == null)
				return ; // nothing to do.
			
			ProductCategoryRelationship rel = null;
			ForwardIterator iterator = linksToSubcategory.start();
			while(!iterator.atEnd())
			{
				rel = (ProductCategoryRelationship) iterator.nextElement();
				if(rel.Subcategory == replaced)
				{
					rel.Subcategory = replacing;
					replacing.Parent = this;
					return ;
				}
			}
		}
        
	}
}
