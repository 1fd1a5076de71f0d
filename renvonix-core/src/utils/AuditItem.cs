/*
 * Holds one immutable, serializable audit entry: name, optional time, instance, user, amount,
 * outcome and message. Equality, hashing and ToString use only the name, so two entries with the
 * same name but different times or users count as equal. Valid tells whether the name, time, user
 * and message are all present.
 */
using System;

namespace com.renvonix.utils
{
	/// <summary>
	/// Item within auditable sequence
	/// </summary>
	[Serializable]
	public sealed class AuditItem
	{
        private const long serialVersionUID = 4;

		public readonly string name;
		public readonly DateTime? dateTime;
		public readonly Guid instanceID;
		public readonly User user;
		public readonly long amount;
		public readonly bool success;
		public readonly string message;

		public AuditItem(string name, DateTime? dateTime, Guid instanceID, User user, long amount, bool success, string message)
		{
			this.name = name;
			this.dateTime = dateTime;
			this.instanceID = instanceID;
			this.user = user;
			this.amount = amount;
			this.success = success;
			this.message = message;
		}

		public override bool Equals(object that)
		{
			if (!(that is AuditItem))
				return false;

			return ((AuditItem)that).name.Equals(name);
		}

		public override int GetHashCode()
		{
			return name.GetHashCode();
		}

		public override string ToString()
		{
			return name;
		}

		internal bool Valid
		{
			get { return name != null && dateTime.HasValue && instanceID != null && user != null && message != null; }
		}
	}
}
