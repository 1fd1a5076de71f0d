/*
 * Identifies one bill-of-materials row by an item reference string, an optional configuration
 * number and an item type. Records built from a repository reference take its item reference and
 * type, while streamed records get all three values directly. Equality and hashing let these IDs
 * serve as keys.
 */
using System;
using com.renvonix.repository;
using com.renvonix.utils;

namespace com.renvonix.BOM
{

	[Serializable]
	public class BOMRecordID
	{
		virtual public System.Nullable<int> ConfigID
		{
			get
			{
				return configID;
			}
			
		}
        private string id;
        private System.Nullable<int> configID;

        //id type.  Determines which HTML icon image to use
        private int itemType;  //Corresponds to RepositoryReference class (Part=0, Subassembly & Presentation=1)
		
		public BOMRecordID(string id)
		{
			this.id = id;
		}
		
		public BOMRecordID(RepositoryReference partRef)
		{
			// A null reference yields a fresh GUID string as the ID and item type 0.
			id = (partRef != null)?partRef.ItemReference:com.renvonix.utils.Guid.NewGuid().ToString();
			itemType = (partRef != null)?partRef.ItemType:0;
		}
		
		public BOMRecordID(RepositoryReference partRef, System.Nullable<int> configID)
		{
			id = (partRef != null)?partRef.ItemReference:com.renvonix.utils.Guid.NewGuid().ToString();
			this.configID = configID;
            itemType = (partRef != null) ? partRef.ItemType : 0;
		}
		
		//user for XML streaming
		public BOMRecordID(string id, System.Nullable<int> configID, int itemType)
		{
			this.id = id;
			this.configID = configID;
            this.itemType = itemType;
		}
		
		public virtual void  debugDump(string prefix)
		{
			if (prefix == null)
				prefix = "";
			Console.WriteLine(prefix + ApplicationContext.getShortClassNameAndHash(this));
			prefix += "   ";
			
			Console.WriteLine(prefix + "      id = " + id);
			
			Console.WriteLine(prefix + "configID = " + configID.ToString());

			Console.WriteLine(prefix + "itemType = " + itemType.ToString());
		}
		
		/// <summary>
		/// The other record's ID must be non-null and match, and the item types must match. The
		/// configuration number is compared only when the other record has one, so a record with
		/// config 2 equals one with no config, but not the reverse.
		/// </summary>
		public override bool Equals(System.Object that)
		{
			if (!(that is BOMRecordID))
				return false;      // handles null
			BOMRecordID thatId = (BOMRecordID) that;
			bool configIDsEqual = true;
			bool normalIDsEqual = false;
			bool typesMatch = false;
			if (thatId.id != null)
				normalIDsEqual = thatId.id.Equals(id);
			if ((System.Object)(thatId.configID) != null)
				configIDsEqual = thatId.configID.Equals(configID);

			typesMatch = (thatId.itemType == itemType);
			return normalIDsEqual && configIDsEqual && typesMatch;
		}
		
		/// <summary>
		/// Uses the ID alone, which equal records always share.
		/// </summary>
		public override int GetHashCode()
		{
			return id.GetHashCode();
		}
		virtual public string ID
		{
			get
			{
				return id;
			}
			
		}
		virtual public int ItemType
		{
			get
			{
				return itemType;
			}
			
		}
    }
}
