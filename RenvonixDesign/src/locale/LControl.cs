using System;

namespace com.renvonix.executive.locale {
	
	using Point = System.Drawing.Point;
	
	/// Localized version of a control. Basically a localized control is
	/// just a collection of attached localized controls. There is no way to
	/// create a LControl outside the scope of Localizer.
	[System.Serializable]
	public sealed class LControl : LContainer, System.ICloneable {
		
		public const string TAG_CONTROL_ID = "ID";
		public const string TAG_TYPE = "Type";
		
		/// Contains the name used to identify the control whose localized version
		/// this LControl represents. Not modifiable, ie this value is read-only.
		public readonly string controlID;
		
		/// Contains the .NET type information about the control whose localized
		/// version this LControl represents. Not modifiable, ie this value is
		/// read-only.
		public readonly string type;
		
		internal LControl(string controlID, string type) : base() {
			this.controlID = controlID;
			this.type = type;
		}

		/// <summary>
		/// The base constructor has already read the layouts and controls, so the ID and type come
		/// after them in the stream.
		/// </summary>
		public LControl(ICustomResourceInputStream stream) : base(stream) {
			controlID = stream.readString(TAG_CONTROL_ID);
			type = stream.readString(TAG_TYPE);
		}
		
		/// Returns a copy of this instance.
		public object Clone() {
			LControl returnValue = new LControl(controlID, type);
			// New copies of the layouts and controls are made, so changing the copy leaves the
			// original untouched.
			returnValue.cloneContainer(this);
			return returnValue;
		}

		protected internal override void  onSave(ICustomResourceOutputStream stream) {
			lock (this) {
				// The write order here must match the read order in the stream constructor above:
				// container data first, then ID, then type.
				base.onSave(stream);
				stream.writeString(TAG_CONTROL_ID, controlID);
				stream.writeString(TAG_TYPE, type);
			}
		}
	}
}
