using System;

namespace com.renvonix.design.StepPDM
{
	
	/// <summary> Roles can be associated with many objects</summary>
	[Serializable]
	public abstract class Role:System.ICloneable
	{
		/// <summary> Gets or sets the role name.
		/// </summary>
		public virtual System.String RoleName
		{
			get
			{
				return roleName;
			}
			set
			{
				this.roleName = value;
			}
		}

		private System.String roleName;

		public Role(System.String roleName)
		{
			this.roleName = roleName;
		}

		public virtual System.Object Clone()
		{
			try
			{
				// MemberwiseClone keeps the subclass type. Strings are immutable, so copying
				// roleName by reference is enough for a full copy.
				Role clone = (Role) this.MemberwiseClone();
				clone.roleName = this.roleName;
				return clone;
			}
			catch(System.Exception ex)
			{
				throw new System.ApplicationException(ex.ToString());
			}
		}
	}
}
