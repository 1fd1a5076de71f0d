using System;
using com.renvonix.utils;

namespace com.renvonix.repository
{

	/// <summary>ItemReferenceManipulator provides static utility methods for the purpose
	/// of manipulating an item reference, ie truncating an item's extention, 
	/// and receiving the difference between an item reference and an extended
	/// version of it.
	/// 
	/// </summary>
	public sealed class ItemReferenceManipulator
	{
		private static System.String SEPERATOR = ".";
		private static System.String SYMBOL_EXTENSION = SEPERATOR + "sym";
		private static System.String ASSM_EXTENSION = SEPERATOR + "asm";
		private static System.String PART_EXTENSION = SEPERATOR + "prt";
		private static System.String DRAWING_EXTENSION = SEPERATOR + "drw";
		private static System.String UNKNOWN_EXTENSION = SEPERATOR + "unk";
		/// <summary>
		/// Appended after an extension to mark a reference as extended; isMangled checks for it at
		/// the end.
		/// </summary>
		private static System.String MANGLE = "~~##";
		
		public ItemReferenceManipulator()
		{
		}
		
		/// <summary> Returns the part of an extended item reference that follows
		/// the given item reference.
		/// </summary>
		public static System.String getDifference(System.String extendedItemReference, System.String itemReference)
		{
			int itemReferenceLength = itemReference.Length;
			int extendedItemReferenceLength = extendedItemReference.Length;
			// Takes the extended reference to start with itemReference and only checks lengths; a
			// longer itemReference throws.
			return extendedItemReference.Substring(itemReferenceLength, extendedItemReferenceLength - itemReferenceLength);
		}
		
		/// <summary> Returns the extension that should be added to a part/
		/// assembly/drawing/symbol/etc item reference based on the
		/// properties of the item.
		/// </summary>
		public static System.String getExtension(Profile properties)
		{
			// The cast fails if the value is not an int. Types 0x04, 0x08, 0x20 and 0x02 get
			// extensions, and anything else gets an empty string.
			System.Int32? secureObjectType = (System.Int32?) properties.getValue(IRepository_Fields.PROPERTY_SECURE_OBJECT_TYPE);
			if (secureObjectType != null)
			{
				switch ((int) secureObjectType)
				{
					case 0x04: 
						return DRAWING_EXTENSION + MANGLE;
					
					case 0x08: 
						return SYMBOL_EXTENSION + MANGLE;
					
					case 0x20: 
						return UNKNOWN_EXTENSION + MANGLE;
					
					case 0x02: 
						
						System.Int32? subType = (System.Int32?) properties.getValue("subType");
						{
							System.Int32? temp_int;
							temp_int = subType;
							int? tempAux_int = 0x02;
							// Only subType 2 makes an assembly; a missing or other subType gives a
							// part.
							if ((temp_int.GetValueOrDefault() == tempAux_int) && temp_int.HasValue)
							{
								return ASSM_EXTENSION + MANGLE;
							}
						}
						
						return PART_EXTENSION + MANGLE;
					
				}
			}
			
			return "";
		}
		
		public static System.String getItemType(Profile properties)
		{
			return getExtension(properties);
		}
		
		/// <summary> Returns the proper item reference based on an extended item reference that 
		/// contains a mangle.
		/// 
		/// EG:
		/// abc~~##/altroot/fdef.prt~~## becomes abc~~##/altroot/fdef
		/// </summary>
		public static System.String getItemReference(System.String extendedItemReference)
		{
			if (!isMangled(extendedItemReference))
				return extendedItemReference;
			// Cuts at the last "." so the extension and the mangle are removed together. The
			// mangle has no dot, so the dot found is the extension's.
			int seperatorIndex = extendedItemReference.LastIndexOf(SEPERATOR);
			return extendedItemReference.Substring(0, (seperatorIndex) - (0));
		}
		
		/// <summary> Returns true if the extendedItemReference contains a mangle.</summary>
		private static bool isMangled(System.String extendedItemReference)
		{
			int extendedItemReferenceLength = extendedItemReference.Length;
			// A string no longer than the mangle cannot hold a reference in front of it, so it is
			// never counted as mangled.
			if (extendedItemReferenceLength <= MANGLE.Length)
				return false;
			if (extendedItemReference.Substring(extendedItemReferenceLength - MANGLE.Length, (extendedItemReferenceLength) - (extendedItemReferenceLength - MANGLE.Length)).Equals(MANGLE))
				return true;
			return false;
		}
	}
}
