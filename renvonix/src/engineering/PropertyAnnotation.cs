/*
 * Abstract annotation holding an integer property type given at construction, readable but not
 * settable afterwards; the options and header go to Annotation.
 */
namespace com.renvonix.engineering
{
	public abstract class PropertyAnnotation : Annotation
	{
		private int propertyType = -1;

		public PropertyAnnotation(int propertyType, AnnotationOptions annotationOptions, EntityHeaderProperties headerProperties) : base(annotationOptions, headerProperties)
		{
			this.propertyType = propertyType;
		}

		public virtual int PropertyType
		{
			get
			{
				return propertyType;
			}
		}

	} // end of com.renvonix.engineering.PropertyAnnotation
}
