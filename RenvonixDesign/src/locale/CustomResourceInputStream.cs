/*
 * Reads values back from a binary stream in the order CustomResourceOutputStream wrote them. The
 * tag names are ignored, so each read must match the write order and type exactly.
 */
namespace com.renvonix.executive.locale {
	
	using Point = System.Drawing.Point;
	
	/// Utility class for reading from a custom resource stream.
	public sealed class CustomResourceInputStream : ICustomResourceInputStream {
		
		/// Not meant to be changed.
		public readonly int version;
		
		/// Not meant to be changed.
		private readonly System.IO.BinaryReader stream;
		
		public CustomResourceInputStream(System.IO.Stream stream, int length)
			: base() {
			this.stream = new System.IO.BinaryReader(stream, System.Text.Encoding.UTF8);
			// The constructor consumes the leading version number, so reads start at the first
			// value.
			version = this.stream.ReadInt32();
		}
		
		public int readInt(string tagName) {
			return stream.ReadInt32();
		}
		
		public LCustom[] readLCustoms(string collectionTagName, string customTagName, System.Type customClass) {
			int size = stream.ReadInt32();
			// The array is created with customClass as its element type, so the cast to LCustom[]
			// holds for subclasses.
			LCustom[] result = (LCustom[]) System.Array.CreateInstance(customClass, size);

			for (int i = 0; i < size; i++) {
				result[i] = readLCustom(customClass);
			}

			return result;
		}

		public LString readLString(string tagName) {
			return LString.getLString(stream.ReadString());
		}

		public Point readPoint(string tagName) {
			return new Point(stream.ReadInt32(), stream.ReadInt32());
		}

		public string readString(string tagName) {
			return stream.ReadString();
		}
		
		public LCustom readLCustom(System.Type customClass) {
			try {
				// Each element is built by the type's constructor that takes an
				// ICustomResourceInputStream, and that constructor reads its own fields from this
				// stream.
				return (LCustom) customClass.GetConstructor(new System.Type[]{typeof(ICustomResourceInputStream)}).Invoke(new object[]{this});
			} catch (System.Exception exception) {
				if (exception is System.Reflection.TargetInvocationException) {
					exception = ((System.Reflection.TargetInvocationException) exception).GetBaseException();
				}
				throw new System.SystemException(exception.Message);
			}
		}
	}
}
