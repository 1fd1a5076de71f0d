namespace com.renvonix.executive.locale {
	
	/// <summary>Localized version of an integer. This class cannot be
	/// instantiated out of the scope of Localizer.</summary>
	/// <seealso cref="Localizer"/>
	public class LInteger:Localizable {
		
		internal LInteger(string resourceID):base(resourceID) {
		}
		
		public static int getLocalizedInteger(string resourceID) {
			return getLInteger(resourceID).toLocalizedInteger();
		}
		
		/// <remarks> Not recommended for external use, because there are few circumstances that would
		/// warrant downsizing an integer depending on the display's DPI resolution.</remarks>
		public static int getLocalizedInteger(string resourceID, LImageSize size) {
			return getLInteger(resourceID, size).toLocalizedInteger();
		}
		
		/// <remarks> Should be used with care. </remarks>
		public static LInteger getLInteger(string resourceID) {
			return Localizer.getLInteger(resourceID);
		}
		
		/// <summary>
		/// The size suffix comes from Localizer, so this ID differs from the one that
		/// getLInteger(resourceID) looks up.
		/// </summary>
		public static LInteger getLInteger(string resourceID, LImageSize size) {
			resourceID = resourceID + Localizer.getImageSizeSuffix(size);
			
			return Localizer.getLInteger(resourceID);
		}
		
		public virtual int toLocalizedInteger() {
			int returnValue = 0;
			System.Object localizedInteger = Localizer.getLocalizedObject(this);
			if (localizedInteger != null) {
				// A missing object gives 0. An object that is not a boxed int throws
				// InvalidCastException.
				returnValue = (int) localizedInteger;
			}
			
			return returnValue;
		}
	}
}
