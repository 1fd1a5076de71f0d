using System;
using com.renvonix.constraint;
using com.renvonix.geometry;
using com.renvonix.design;

namespace com.renvonix.design
{
	
	/// <summary> A sketch axis holder subclass that specializes in dealing with
	/// defining an axis in the sketch plane by connecting two points.
	/// 
	/// </summary>
	public class TwoPointSketchAxisInfoHolder:SketchAxisInfoHolder
	{
		private IReferencePointUV point1;
		private IReferencePointUV point2;
		
		public TwoPointSketchAxisInfoHolder(IDesignSketch sketch, PlaneXYZ sketchPlane, IReferencePointUV point1, IReferencePointUV point2):base(sketch, sketchPlane)
		{
			this.point1 = point1;
			this.point2 = point2;
		}
		
		public override bool canCommit()
		{
			// Equal UV positions cannot define an axis direction; the casts make Object.Equals run
			// through the virtual override.
			return !point1.Point.Equals(point2.Point);
		}
		
		/// <summary> A hook for the refernce point of the 1st point involved in
		/// the 2 points axis definition.
		/// 
		/// </summary>
		/// <returns> The refenence point of the 1st point involved in
		/// the definition of the axis.
		/// </returns>
		public virtual IReferencePointUV ReferencePoint1
		{
			get
			{
				return point1;
			}

		}
		/// <summary> A hook for the refernce point of the 2nd point involved in
		/// the 2 points axis definition.
		/// 
		/// </summary>
		/// <returns> The refenence point of the 2nd point involved in
		/// the definition of the axis.
		/// </returns>
		public virtual IReferencePointUV ReferencePoint2
		{
			get
			{
				return point2;
			}

		}
	}
}
