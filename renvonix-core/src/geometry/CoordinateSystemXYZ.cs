/*
 * Reads a coordinate frame out of a transform. The origin comes from row 3 of the matrix and the
 * X, Y and Z axes from rows 0, 1 and 2. Every property builds new objects from the current
 * transform, so replacing Transform changes all of them.
 */
namespace com.renvonix.geometry
{

	public class CoordinateSystemXYZ
	{

		private TransformXYZ transform;

		public virtual PointXYZ Origin
		{
			get
			{
				return new PointXYZ(transform.m30, transform.m31, transform.m32);
			}
		}

		public virtual AxisXYZ XAxis
		{
			get
			{
				return new AxisXYZ(Origin, new VectorXYZ(transform.m00, transform.m01, transform.m02));
			}
		}

		public virtual AxisXYZ YAxis
		{
			get
			{
				return new AxisXYZ(Origin, new VectorXYZ(transform.m10, transform.m11, transform.m12));
			}
		}

		public virtual AxisXYZ ZAxis
		{
			get
			{
				return new AxisXYZ(Origin, new VectorXYZ(transform.m20, transform.m21, transform.m22));
			}
		}

		public virtual PlaneXYZ XYPlane
		{
			get
			{
				// The plane has the Z axis as its normal and takes the X axis direction as its
				// second argument.
				return new PlaneXYZ(Origin, ZAxis.direction, XAxis.direction);
			}
		}

		public virtual TransformXYZ Transform
		{
			get
			{
				return transform;
			}
			set
			{
				transform = value;
			}
		}


		public CoordinateSystemXYZ(TransformXYZ transform)
		{
			this.transform = transform;
		}


		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append(base.ToString() + "\n");
			sb.Append("Origin = " + Origin + "\n");
			sb.Append("X-axis = " + XAxis + "\n");
			sb.Append("Y-axis = " + YAxis + "\n");
			sb.Append("Z-axis = " + ZAxis + "\n");
			return sb.ToString();
		}
	}
} // com.renvonix.geometry
