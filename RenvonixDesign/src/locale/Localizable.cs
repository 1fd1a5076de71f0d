/*
 * Base for values identified by a resource ID: equality needs the same runtime type and equal IDs,
 * hashing uses the ID alone, and LocalizedObject passes the instance to Localizer.
 */
using System;

namespace com.renvonix.executive.locale
{
	
	[Serializable]
	public abstract class Localizable
	{
        public readonly String resourceID;

        protected internal Localizable(String resourceID)
		{
			this.resourceID = resourceID;
		}

		public override bool Equals(System.Object that)
		{
			if (!(that is Localizable))
				return false;
			Localizable msg = (Localizable) that;
            // A null resourceID throws here and in GetHashCode.
            return GetType().Equals(that.GetType()) && msg.resourceID.Equals(resourceID);
		}

		public override int GetHashCode()
		{
			return resourceID.GetHashCode();
		}

		public override String ToString()
		{
			return GetType().FullName.Substring(GetType().FullName.LastIndexOf(".") + 1) + "(" + resourceID + ")";
		}

        protected internal virtual System.Object LocalizedObject
		{
			get
			{
				return Localizer.getLocalizedObject(this);
			}	
			
		}
	}
}
