/*
 * Writes values as plain binary, prefixed by a version number, in the layout
 * CustomResourceInputStream reads; tag names are not written.
 */
namespace com.renvonix.executive.locale {
	
	using Point = System.Drawing.Point;
	
	/// Utility class for writing to a custom resource stream.
	public sealed class CustomResourceOutputStream : ICustomResourceOutputStream {
		
		/// Version of the stream.
		public const int VERSION = 1;
		/// Not meant to be changed.
		private readonly System.IO.BinaryWriter stream;
		
		public CustomResourceOutputStream(System.IO.Stream stream) : base() {
			this.stream = new System.IO.BinaryWriter(stream, System.Text.Encoding.UTF8);
			this.stream.Write(VERSION);
		}
		public void writeInt(string tagName, int value) {
			stream.Write(value);
		}

		public void writeLCustoms(string collectionTagName, string customTagName, LCustom[] customs) {
			// The count comes first so the reader knows how many elements to build.
			stream.Write(customs.Length);
			for (int i = 0; i < customs.Length; i++) {
				customs[i].save(this);
			}
		}

		public void writeLString(string tagName, LString value) {
			// Only the resource ID is written; the reader looks the LString up again from it.
			stream.Write(value.resourceID);
		}

		public void writePoint(string tagName, Point value) {
			stream.Write(value.X);
			stream.Write(value.Y);
		}

		public void writeString(string tagName, string value) {
			stream.Write(value);
		}
	}
}
