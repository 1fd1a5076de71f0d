/*
 * Describes one column of a bill-of-materials table: the property it shows, its heading, whether
 * it is hidden and whether its values are quantitized. The two shorter constructors funnel into
 * the seven-argument one, which copies each argument into a field. No setter exists, so the data
 * is fixed once built. The engineering property itself is not kept, only its type, data type, ID
 * and display name, and it is rebuilt on demand.
 */
using System;
using com.renvonix.engineering;

namespace com.renvonix.BOM
{

    [Serializable]
	public class BOMColumnData
	{
        private int propertyType;
        private int dataType;
        private string propertyID;
        private string displayName;
        private bool isHiddenInternal;
        private bool bValuesQuantitized;

        // Custom property display name.
        private string propertyDisplayName;

        /// <summary>
        /// Same as the next constructor with the column shown, since hidden is passed as false.
        /// </summary>
        public BOMColumnData(EngineeringProperty property, string colDisplayName, bool bValuesQuantitized)
            : this(property, colDisplayName, false, bValuesQuantitized)
        {
        }

        public BOMColumnData(EngineeringProperty property, string colDisplayName, bool isHidden, bool bValuesQualitized)
			: this(property.PropertyType, property.DataType, property.ID, colDisplayName, isHidden, bValuesQualitized, property.DisplayName)
		{
		}

		public BOMColumnData(int propertyType, int dataType, string propertyID, string colDisplayName, bool isHidden, bool bValuesQuantitized, string customPropDisplayName)
		{
			this.propertyType = propertyType;
			this.dataType = dataType;
			this.propertyID = propertyID;
			this.displayName = colDisplayName;
			this.isHiddenInternal = isHidden;
			this.bValuesQuantitized = bValuesQuantitized;
			this.propertyDisplayName = customPropDisplayName;
		}

		virtual public int DataType
		{
			get
			{
				return dataType;
			}
			
		}
		virtual public string DisplayName
		{
			get
			{
				return displayName;
			}
			
		}
		/// <summary>
		/// Builds a new EngineeringProperty on each read from the stored ID, data type and property
		/// type, labelled with the property's own display name rather than the column heading.
		/// </summary>
		virtual public EngineeringProperty Property
		{
            get
            {
                EngineeringProperty ep = new EngineeringProperty(propertyID, dataType, propertyType);
                ep.DisplayName = this.propertyDisplayName;
                return ep;
            }
			
		}
		virtual public string PropertyID
		{
			get
			{
				return propertyID;
			}
			
		}
		virtual public int PropertyType
		{
			get
			{
				return propertyType;
			}
			
		}
		virtual public bool Hidden
		{
			get
			{
				return isHiddenInternal;
			}
			
		}
        public bool ValuesQuantitized
        {
            get
            {
                return bValuesQuantitized;
            }
        }
    }
}
