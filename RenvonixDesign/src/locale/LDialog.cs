namespace com.renvonix.executive.locale {
	
	/// This represents the localized version of a dialog. Basically a localized
	/// dialog is just a collection of attached localized controls.
	[System.Serializable]
	public sealed class LDialog : LContainer, System.ICloneable {
		
		public const string TAG_DIALOG_ID = "ID";
		
		/// Not meant to be changed.
		public readonly string dialogID;
		
		internal LDialog(string dialogID) : base() {
			this.dialogID = dialogID;
		}

		/// <summary>
		/// The dialog ID is read after the container's layouts and controls, to match onSave.
		/// </summary>
		public LDialog(ICustomResourceInputStream stream) : base(stream) {
			dialogID = stream.readString(TAG_DIALOG_ID);
		}
		
		/// Returns a copy of the localized dialog.
		/// The new copy.
		public object Clone() {
			// Makes a deep copy of the container contents through cloneContainer.
			LDialog returnValue = new LDialog(dialogID);
			returnValue.cloneContainer(this);
			return returnValue;
		}

		/// Returns the localized version of the dialog with the specified dialogID,
		/// and creates a dummy LDialog version if there is not such a dialog.
		/// 
		/// The localized version of the dialog with the specified dialogID,
		/// and creates a dummy LDialog version if there is not such a dialog.
		public static LDialog getLocalizedDialog(string dialogID) {
			// A new empty dialog is returned whenever no localized dialog exists. That dialog is
			// not stored, so changes made to it are not kept.
			LDialog returnValue = Localizer.getLocalizedDialog(dialogID);
			if (returnValue == null) {
				returnValue = new LDialog(dialogID);
			}
			return returnValue;
		}
		
		protected internal override void  onSave(ICustomResourceOutputStream stream) {
			lock (this) {
				// Container data is written before the dialog ID, mirroring the stream
				// constructor.
				base.onSave(stream);
				stream.writeString(TAG_DIALOG_ID, dialogID);
			}
		}
	}
}
