/*
 * Builds the geometric transform for a surface free drag from a drag type plus either an X/Y/Z
 * offset or an axis and angle. Callers construct it with a type, set or read the offset and
 * rotation through the properties, then call getTransform. getTransform picks translation or
 * rotation by the type fixed at construction.
 */
using AngleUV = com.renvonix.geometry.AngleUV;
using AxisXYZ = com.renvonix.geometry.AxisXYZ;
using TransformXYZ = com.renvonix.geometry.TransformXYZ;
namespace com.renvonix.design
{
	
	// Holds transformation parameters for one or more free drags (e.g. translation or rotation) that
	// are to be applied to a surface.
	
	public class FreeDragSurfaceTransform
	{
		
		public static int FREE_DRAG_MOVE = 0;
		
		public static int FREE_DRAG_ROTATE = 1;
		
		private double freeDragX, freeDragY, freeDragZ;
		private com.renvonix.geometry.AxisXYZ rotationAxis;
		private com.renvonix.geometry.AngleUV rotationAngle;
		/// <summary>
		/// The type can't change after construction, since FreeDragType has no setter; any value
		/// other than the two constants makes getTransform return the identity transform.
		/// </summary>
		private int freeDragType = FREE_DRAG_MOVE;
		
		/// <summary>
		/// Leaves the offsets at zero and the axis and angle null until the properties set them.
		/// </summary>
		public FreeDragSurfaceTransform(int freeDragType)
		{
			this.freeDragType = freeDragType;
		}
		
		public FreeDragSurfaceTransform(int freeDragType, double freeDragX, double freeDragY, double freeDragZ, AxisXYZ rotationAxis, AngleUV rotationAngle)
		{
			this.freeDragType = freeDragType;
			this.freeDragX = freeDragX;
			this.freeDragY = freeDragY;
			this.freeDragZ = freeDragZ;
			this.rotationAxis = rotationAxis;
			this.rotationAngle = rotationAngle;
		}
		
		public virtual int FreeDragType
		{
			get
			{
				return freeDragType;
			}
		}
		
		public virtual double FreeDragX
		{
			get
			{
				return freeDragX;
			}
			set
			{
				freeDragX = value;
			}
		}
		
		public virtual double FreeDragY
		{
			get
			{
				return freeDragY;
			}
			set
			{
				freeDragY = value;
			}
		}
		
		public virtual double FreeDragZ
		{
			get
			{
				return freeDragZ;
			}
			set
			{
				freeDragZ = value;
			}			
		}
		
		/// <summary>
		/// For example, type FREE_DRAG_MOVE with offsets 1, 0, 2 yields a translation by (1, 0, 2)
		/// and ignores axis and angle; FREE_DRAG_ROTATE ignores the offsets.
		/// </summary>
		public TransformXYZ getTransform()
		{
			TransformXYZ theTransform = TransformXYZ.IDENTITY_TRANSFORM;
			if (freeDragType == FREE_DRAG_MOVE)
			{
				theTransform = TransformXYZ.newTranslation(freeDragX, freeDragY, freeDragZ);
			}
			else if (freeDragType == FREE_DRAG_ROTATE)
			{
				theTransform = TransformXYZ.newRotationAboutAxis(rotationAngle, rotationAxis);
			}
			return theTransform;
		}
		
		public virtual AngleUV RotationAngle
		{
			get
			{
				return rotationAngle;
			}
			set
			{
				rotationAngle = value;
			}
		}
		
		public virtual AxisXYZ RotationAxis
		{
			get
			{
				return rotationAxis;
			}
			set
			{
				rotationAxis = value;
			}
		}
	}
}
