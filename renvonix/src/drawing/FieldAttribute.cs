namespace com.renvonix.drawing {
	
	/// <summary> Marker Attribute for methods that contain fields being returned by the method </summary>
	public class FieldAttribute : System.Attribute {
	}
}
