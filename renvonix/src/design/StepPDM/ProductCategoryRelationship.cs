/*
 * A named link from a parent category to one subcategory. Name and description are fixed at
 * construction; only the subcategory can be swapped, as ProductCategory.replaceChild does.
 */
using System;

namespace com.renvonix.design.StepPDM
{
	
	[Serializable]
	public class ProductCategoryRelationship : System.ICloneable
	{
		private System.String name;
		private System.String description;
		//many to one
		private ProductCategory subcategory;

		public ProductCategoryRelationship(System.String name, System.String description, ProductCategory subcategory)
		{
			this.name = name;
			this.description = description;
			this.subcategory = subcategory;
		}
    	
		/// <summary>
		/// Shallow copy: the cloned link points at the same subcategory object.
		/// </summary>
		public virtual System.Object Clone()
		{
			return this.MemberwiseClone();
		}
    	
		public virtual System.String Description
		{
			get
			{
				return description;
			}
		}
		public virtual System.String Name
		{
			get
			{
				return name;
			}
		}
		public virtual ProductCategory Subcategory
		{
			get
			{
				return subcategory;
			}
			set
			{
				this.subcategory = value;
			}
		}
	}
}
