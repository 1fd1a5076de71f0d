namespace com.renvonix.executive.locale {
	
	using ISerialization = SupportClass.ISerialization;
	
	/// Locale objects can be stored in custom resource streams (.lrc) using
	/// code that extends this class. Doing so requires that the code using the
	/// custom resource stream follows certain conventions:
	/// 
	/// LCustom's must be retrieved from a CustomResourceInputStream in the order that
	/// they were put into a CustomResourceOutputStream.
	[System.Serializable]
	public abstract class LCustom : ISerialization {
		
		/// <summary>
		/// Parameterless constructor for objects built in memory, as opposed to read from a stream.
		/// </summary>
		protected internal LCustom() : base() {
		}

		/// <summary>
		/// Reads nothing. Subclasses then read their own fields in the same order their onSave
		/// wrote them.
		/// </summary>
		protected internal LCustom(ICustomResourceInputStream stream) : base() {
		}
		
		/// Returns the file suffix of this resource. This method
		/// implements the ISerialization method and returns an empty string.
		/// This method is meant to be overriden by the inherited classes.
		public virtual string GetExtension() {
			return "";
		}
		
		///  This method implements the method Save() declared
		/// in the ISerialization interface. It consists of writing a
		/// resource in the given stream. The internal implementation writes the
		/// resource using the implementation provided by the inherited classes.
		/// Note that the parameter given to the onSave method is a
		/// CustomResourceOutputStream, thus bridging the gap between the
		/// two implementations.
		public virtual void Save(System.IO.Stream dataStream) {
			// The constructor writes the version header, so every Save call produces a complete
			// stream with the version at the front.
			CustomResourceOutputStream dataStreamBridge = new CustomResourceOutputStream(dataStream);
			save(dataStreamBridge);
		}
		
		/// Not to be used by client code. Use only in Localization Framework.
		public virtual void  save(ICustomResourceOutputStream stream) {
			// Nested objects are saved through this method rather than Save, so they share one
			// stream and the version is written only once.
			onSave(stream);
		}

		/// Methods that extend LCustom should override this method to save their
		/// representation to the provided stream. Methods that extend LCustom should
		/// not calll this method directly. Use save(CustomResourceOutputStream) instead.
		protected internal virtual void  onSave(ICustomResourceOutputStream stream){}
	}
}
