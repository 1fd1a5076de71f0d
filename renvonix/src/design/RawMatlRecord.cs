/*
 * Plain record of one raw-material line, holding quantity, part number, description, stock size,
 * material, specification and item reference. Values are stored exactly as given with no checks,
 * so nulls, empty strings and negative or zero quantities pass through. Each field except one can
 * be changed later through its setter.
 */
namespace com.renvonix.design
{
	public class RawMatlRecord 
	{
		private int quantity;
		private string partNumber;
		private string description;
		private string stockSize;	
		private string material;
		private string specification;
		private string itemReference;
		
		public RawMatlRecord (int quantity,
				string partNumber,
				string description,
				string stockSize,
				string material,
				string specification,
				string itemReference)
		{
			
			this.quantity = quantity;
			this.partNumber = partNumber;
			this.description = description;
			this.stockSize = stockSize;
			this.material = material;
			this.specification = specification;
			this.itemReference = itemReference;
			
		}
		
		public virtual string Description {
			get {
				return description;
			}
			set {
				this.description = value;
			}
		}
		public virtual string Material {
			get {
				return material;
			}
			set {
				this.material = value;
			}
		}
		public virtual string PartNumber {
			get {
				return partNumber;
			}
			set {
				this.partNumber = value;
			}
		}
		public virtual int Quantity {
			get {
				return quantity;
			}
			set {
				this.quantity = value;
			}
		}
		public virtual string Specification {
			get {
				return specification;
			}
			set {
				this.specification = value;
			}
		}
		public virtual string StockSize {
			get {
				return stockSize;
			}
			set {
				this.stockSize = value;
			}
		}

		/// <summary>
		/// Only a getter is given, so the item reference stays as passed to the constructor for the
		/// whole life of the record.
		/// </summary>
		public virtual string ItemReference {
			get {
				return itemReference;
			}
		}
		
	}
}
