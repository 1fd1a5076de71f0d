using System;

namespace com.renvonix.utils
{
	/// <summary> Used by ObservationContext objects, these objects are added
	/// to the notes to embue them with further meaning. Two
	/// ObservationAdjective objects are equal when they share the same ID.
	/// </summary>
    [Serializable()]
	public class ObservationAdjective
	{
		private static int nextID = 0;

		private string debugName;
		/// <summary>
		/// Each instance takes the next ID from a static counter that is not locked. Equality and
		/// hash code use only this ID, so two adjectives with the same name are still different.
		/// </summary>
		private int ID = nextID++;

		public ObservationAdjective()
		{
			debugName = "";
		}

		public ObservationAdjective(System.String name)
		{
			debugName = name;
		}

		public override bool Equals(object that)
		{
			return that is ObservationAdjective && ((ObservationAdjective) that).ID == ID;
		}

		public override int GetHashCode()
		{
			return ID;
		}

		public string DebugName
		{
			get
			{
				return debugName;
			}
		}
	}

}
