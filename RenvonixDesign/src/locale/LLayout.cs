namespace com.renvonix.executive.locale {
	
	using Point = System.Drawing.Point;
	
	/// <summary>Localized version of a layout. There is no way to create a LLayout
	/// outside the confines of Localizer.</summary>
	/// <seealso cref="LContainer"/>
	/// <seealso cref="Localizer"/>
	[System.Serializable]
	public sealed class LLayout:LCustom, System.ICloneable {
		
		public const string TAG_LAYOUT_ID = "ID";
		public const string TAG_LOCATION = "Location";
		public const string TAG_SIZE = "Size";
		
		/// <summary> Not to be changed. </summary>
		public readonly int layoutID;
		private Point location;
		private Point size;
		
		internal LLayout(int layoutID, Point location, Point size):base() {
			this.layoutID = layoutID;
			// Copies are stored, so the caller's Points and the layout never share values.
			this.location = new Point(location.X, location.Y);
			this.size = new Point(size.X, size.Y);
		}
		public LLayout(ICustomResourceInputStream stream):base(stream) {
			// The ID, location and size are read in the same order that onSave writes them.
			layoutID = stream.readInt(TAG_LAYOUT_ID);
			location = stream.readPoint(TAG_LOCATION);
			size = stream.readPoint(TAG_SIZE);
		}
		
		/// <returns> A copy of the localized Point that represents the Location of the localized layout.</returns>
		/// <param name="value">The new value should not be null and it must represent a valid location for
		/// the localized layout. Otherwise problems might occur in using this wrong value.</param>
		public Point Location {
			set {
				lock (this) {
					location = new Point(value.X, value.Y);
				}
			}
			get {
				lock (this) {
					return new Point(location.X, location.Y);
				}
			}
		}
		
		/// <returns> A copy of the localized Point that represents the Size of the localized layout.</returns>
		/// <param name="value">The new value should not be null and it must represent a valid size for
		/// the localized layout. Otherwise problems might occur in using this wrong value.</param>
		public Point Size {
			set {
				lock (this) {
					size = new Point(value.X, value.Y);
				}
			}
			get {
				lock (this) {
					return new Point(size.X, size.Y);
				}
			}
		}
		
		/// <summary> Returns a copy of this instance.</summary>
		public object Clone() {
			// The fields are read without taking the lock. The constructor copies the values it is
			// given.
			return new LLayout(layoutID, location, size);
		}
		
		protected internal override void  onSave(ICustomResourceOutputStream stream) {
			lock (this) {
				base.onSave(stream);
				// Location is written before size, and each Point is written as X then Y, to match
				// readPoint.
				stream.writeInt(TAG_LAYOUT_ID, layoutID);
				stream.writePoint(TAG_LOCATION, location);
				stream.writePoint(TAG_SIZE, size);
			}
		}
	}
}
