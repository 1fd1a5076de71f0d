/*
 * A ProductCategory subtype with no added state; its Clone relies on MemberwiseClone keeping the
 * runtime type, so the cast succeeds.
 */
using System;

namespace com.renvonix.design.StepPDM
{
	
	[Serializable]
	public class ProductRelatedCategory:ProductCategory, System.ICloneable
	{
		public ProductRelatedCategory(System.String name, System.String description):base(name, description)
		{
		}

		public override System.Object Clone()
		{
			return ((ProductRelatedCategory) base.Clone());
		}
	}
}
