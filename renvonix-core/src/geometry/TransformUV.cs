using System;
using com.renvonix.utils;

namespace com.renvonix.geometry 
{
	/// <summary>
	/// An affine transformation in the UV coordinate system.
	/// </summary>
	[Serializable]
	public sealed class TransformUV 
	{
		public static readonly TransformUV IDENTITY_TRANSFORM = new TransformUV(1, 0, 0, 1, 0, 0);
		
		public const double EPSILON = 1.0e-6;

		public readonly double m00, m01;
		public readonly double m10, m11;
		public double m20;
		public readonly double m21;


		[NonSerialized]
		private float[] floats;

		public double UScale 
		{
			get { return m00; }
		}

		public double VScale 
		{
			get { return m11; }
		}

		public TransformUV(double m00, double m01, double m10, double m11, double m20, double m21) 
		{
			this.m00 = m00;
			this.m01 = m01;
			this.m10 = m10;
			this.m11 = m11;
			this.m20 = m20;
			this.m21 = m21;
		}

		public TransformUV() 
		{
			// All zeros is not the identity. This transform collapses every point to the origin
			// and cannot be inverted.
			m00 = m01 = m10 = m11 = m20 = m21 = 0;
		}

		public void debugDump(string prefix) {
			if(prefix==null)
				prefix="";

			Console.WriteLine(prefix + "[" + ApplicationContext.formatNumber(m00, 4, 10) + "] [" + ApplicationContext.formatNumber(m01, 4, 10) + "]");
			Console.WriteLine(prefix + "[" + ApplicationContext.formatNumber(m10, 4, 10) + "] [" + ApplicationContext.formatNumber(m11, 4, 10) + "]");
			Console.WriteLine(prefix + "[" + ApplicationContext.formatNumber(m20, 4, 10) + "] [" + ApplicationContext.formatNumber(m21, 4, 10) + "]");
		}

		/// <summary>
		/// Diagnostic string useful with message.
		/// </summary>
		public override string ToString() {
			string title=base.ToString();

			title += "\n [ " + m00.ToString() + ", " + m01.ToString() + ", , 0 ]";
			title += "\n [ " + m10.ToString() + ", " + m11.ToString() + ", , 0 ]";
			title += "\n [ " + m20.ToString() + ", " + m21.ToString() + ", , 1 ]";

			return title;
		}



        public static bool isIdentityTransform(TransformUV transform) {
			return transform.Equals(IDENTITY_TRANSFORM);
		}
		
		public static TransformUV newConcatenation(TransformUV[] array) {

			// Start with the identity transform.
			double m00=IDENTITY_TRANSFORM.m00, m01=IDENTITY_TRANSFORM.m01;
			double m10=IDENTITY_TRANSFORM.m10, m11=IDENTITY_TRANSFORM.m11;
			// Rows 0 and 1 hold the linear part and row 2 the translation; a point is the row
			// vector (u, v, 1) times this matrix.
			double m20=IDENTITY_TRANSFORM.m20, m21=IDENTITY_TRANSFORM.m21;
			
			// Elements are applied in array order, so the first element acts on the point first.
			// An empty array yields the identity.
			for(int i=0; i<array.Length; i++) {
				// If transform2 is applied after transform1, then the resulting matrix
				// is matrix1 x matrix2.
				TransformUV current = array[i];

				double newM00 = m00 * current.m00 + m01 * current.m10;
				double newM01 = m00 * current.m01 + m01 * current.m11;

				double newM10 = m10 * current.m00 + m11 * current.m10;
				double newM11 = m10 * current.m01 + m11 * current.m11;

				// Only the translation row picks up the current translation, because the implied
				// third column is (0, 0, 1).
				double newM20 = m20 * current.m00 + m21 * current.m10 + current.m20;
				double newM21 = m20 * current.m01 + m21 * current.m11 + current.m21;
								
				m00=newM00; m01=newM01;
				m10=newM10; m11=newM11;
				m20=newM20; m21=newM21;
			}
			
			return new TransformUV(m00, m01, m10, m11, m20, m21);
		}
		
		/// <summary>
		/// Creates a reflection about the given axis.
		/// </summary>
		public static TransformUV newReflection(AxisUV axis) 
		{
			LineUV line = axis.asLine();
			PointUV start=line.Start, end=line.End;

			// The formula m=(y2-y1)/(x2-x1) yields an infinity or NaN in the vertical case,
			// so we have to test for this.
			double slope = (end.v-start.v) / (end.u-start.u);
			double m00, m01, m10, m11, m20, m21;
			if(Double.IsNaN(slope) || Double.IsInfinity(slope)) {
				// Vertical case.  Reflect across the vertical line through the start point.
				double deltaX = start.u;

				m00 = -1;
				m01 = 0;

				m10 = 0;
				m11 = 1;
				
				// Mirrors u about u = start.u: u' = 2*start.u - u, so with start.u = 3 a point at
				// u = 1 maps to u = 5.
				m20 = deltaX*2;
				m21 = 0;
			} else {
				// b is the v-intercept, found where the axis crosses the line through the origin
				// along the V direction.
				PointUV intercept = line.findIntersection(new LineUV(PointUV.ORIGIN_UV, VectorUV.UNIT_NORMAL_V));

				if(intercept != null) {
					double b = intercept.v;

					// Reflection about v = slope*u + b. With slope 0 and b = 2, m00 = 1, m11 = -1
					// and m21 = 4, so v = 1 maps to v = 3.
					m00 = (1 - slope*slope) / (1 + slope*slope);
					m01 = (2 * slope) / (slope*slope + 1);

					m10 = (2 * slope) / (slope*slope + 1);
					m11 = (slope*slope - 1) / (slope*slope + 1);

					m20 = -(2 * b * slope) / (slope*slope + 1);
					m21 = (2 * b) / (slope*slope + 1);
				} else
					return null;
			}

			return new TransformUV(m00, m01, m10, m11, m20, m21);
		}

		public static TransformUV newRotation(AngleUV angle) 
		{
			double cosine = angle.Cosine, sine = angle.Sine;
			// In row-vector form, (1, 0) maps to (cos, sin), so positive angles turn u toward v.
			return new TransformUV(cosine, sine, -sine, cosine, 0, 0);
		}

		public static TransformUV newRotationAboutPoint(AngleUV angle, PointUV point) {
			// Moves the pivot to the origin, rotates, then moves it back; the order matters
			// because the steps do not commute.
			return newConcatenation(new TransformUV[] {
				TransformUV.newTranslation(-point.u, -point.v),
				TransformUV.newRotation(angle),
				TransformUV.newTranslation(point.u, point.v)
			});
		}
		
		public static TransformUV newScale(double scale) 
		{
			return new TransformUV(scale, 0, 0, scale, 0, 0);
		}

		public static TransformUV newScale(double scaleX, double scaleY) 
		{
			return new TransformUV(scaleX, 0, 0, scaleY, 0, 0);
		}

		public static TransformUV newScaleAboutPoint(double scale, PointUV point) {
			return TransformUV.newConcatenation(new TransformUV[] {
				TransformUV.newTranslation(-point.u, -point.v),
				TransformUV.newScale(scale),
				TransformUV.newTranslation(point.u, point.v)});
		}

		public static TransformUV newScaleAboutPoint(double scaleX, double scaleY, PointUV point) {
			return TransformUV.newConcatenation(new TransformUV[] {
				TransformUV.newTranslation(-point.u, -point.v),
				TransformUV.newScale(scaleX, scaleY),
				TransformUV.newTranslation(point.u, point.v)});
		}

		public static TransformUV newTranslation(double moveX, double moveY) 
		{
			return new TransformUV(1, 0, 0, 1, moveX, moveY);
		}

		public static TransformUV newTranslation(PointUV point) 
		{
			return newTranslation(point.u, point.v);
		}

		public float[] asFloats() 
		{
			// Built on the first call, and the same array is returned after that. The 4x4 layout
			// puts the translation in elements 12 and 13.
			if(floats == null) {
				floats = new float[] { (float)m00, (float)m01, 0, 0,
					(float)m10, (float)m11, 0, 0,
					0, 0, 1, 0,
					(float)m20, (float)m21, 0, 1};
			}
			return floats;
		}

		public TransformXYZ asXYZ()
		{
			return asXYZ(false);
		}

		public TransformXYZ asXYZ(bool applyScaleZ)
		{
			//NOTE: if the applyScaleZ parameter is true, the z-axis scale is calculated
			//      from the two planar axis scales

			double scaleZ = 1.0;
			
			if (applyScaleZ)
				scaleZ = Math.Pow(Math.Abs(m00 * m11 - m01 * m10), 0.5);

			return new TransformXYZ
			(   
				m00, m01, 0,
				m10, m11, 0,
				0,  0, scaleZ,
				m20, m21, 0
			);
		}


		public override bool Equals(object obj) {
			if(!(obj is TransformUV))
				return false;
			TransformUV that = (TransformUV)obj;
			// Each of the six elements must match within EPSILON for two transforms to count as
			// equal.
			return Math.Abs(m00-that.m00) < EPSILON && Math.Abs(m01-that.m01) < EPSILON &&
				Math.Abs(m10-that.m10) < EPSILON && Math.Abs(m11-that.m11) < EPSILON &&
				Math.Abs(m20-that.m20) < EPSILON && Math.Abs(m21-that.m21) < EPSILON;
		}

		public override int GetHashCode() {
			return (int)((m00+m01+m10+m11+m20+m21)*1000);
		}


		/// Return a new transformation that is the reverse of this one.
		public TransformUV invert() {
			double determinant = m00*m11 - m10*m01; 	// Determinant of matrix.

			// A near-zero determinant means the matrix is singular; this asserts and returns null
			// rather than dividing.
			if(Math.Abs(determinant) < EPSILON) {
				ErrorHandling.assert(false);
				return null;
			}
			
			double newM00 = m11 / determinant;
			double newM01 = -m01 / determinant;
			double newM10 = -m10 / determinant;
		    double newM11 = m00 / determinant;
			// For a translation by (3, 4), this gives m20 = -3 and m21 = -4.
			double newM20 = (m10*m21 - m20*m11) / determinant;
			double newM21 = (m01*m20 - m00*m21) / determinant;

			return new TransformUV(newM00, newM01, newM10, newM11, newM20, newM21);

		}

		/// Return a new transformation by concatenating this transformation
		/// with the specified transformation.  Equivalent to concat(this, that).
		public TransformUV multiply(TransformUV that) 
		{
			// This transform is applied first, then that one.
			return new TransformUV(
				m00*that.m00 + m01*that.m10, 
				m00*that.m01 + m01*that.m11, 
			
				m10*that.m00 + m11*that.m10,
				m10*that.m01 + m11*that.m11, 
			
				m20*that.m00 + m21*that.m10 + that.m20,
				m20*that.m01 + m21*that.m11 + that.m21
			);
		}

		public AxisUV transform(AxisUV axis) {
			return new AxisUV(this.transform(axis.origin), this.transform(axis.direction));
		}

		public PointUV transform(PointUV point) {
			return new PointUV(point.u*m00 + point.v*m10 + m20, 
				point.u*m01 + point.v*m11 + m21);
		}
		
		/// <summary>
		/// Since extents are defined by a Point and a dimension, transforming them directly
		/// does not give the right result.  We return the extent formed by the transforms
		/// of the corners.
		/// </summary>
		public ExtentUV transform(ExtentUV extents) {
			// A rotated box's corners give bounds that are larger than the original box.
			return new ExtentUV(this.transform(extents.Corners));
		}

		public FigureUV transform(FigureUV figure) {
			if(figure is LineUV) {
				LineUV line = (LineUV)figure;
				return new LineUV(this.transform(line.Start), this.transform(line.End));
			}
			else if(figure is CircularArcUV) {
				CircularArcUV arc = (CircularArcUV)figure;
				// The arc keeps its original winding flag, even though a reflection would reverse
				// the point order.
				return new CircularArcUV(this.transform(arc.Center), this.transform(arc.Start), this.transform(arc.End), arc.isRightHandRule());
			}
			else if(figure is RectangleUV) {
				// The rectangle is rebuilt from its transformed extents, so the result stays
				// axis-aligned.
				return new RectangleUV(this.transform(figure.Extents));
			}
			// Figure types other than line, arc and rectangle give null.
			return null;
		}

		public PointUV[] transform(PointUV[] points) {
			PointUV[] result = new PointUV[points.Length];
			for(int i=0; i<result.Length; i++) {
				result[i] = this.transform(points[i]);
			}
			return result;
		}

		/// <summary>
		/// Vectors only transform for  linear transformations (rotations, reflections, scales).
		/// </summary>
		public VectorUV transform(VectorUV vector) {
			// The translation row is ignored, so only the direction and length of the vector
			// change.
			return new VectorUV(vector.u*m00 + vector.v*m10, vector.u*m01 + vector.v*m11);
		}

		/// <summary>
		/// Accessor to retrieve the translation component suitable for XYZ constructors.
		/// </summary>
		public VectorUV translationComponent() {
			return new VectorUV(m20, m21);
		}

	}

}
