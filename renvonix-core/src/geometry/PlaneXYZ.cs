/*
 * Models an infinite plane as an origin point, a unit normal and a unit in-plane u direction, with
 * v derived as normal × u to form a (u, v, normal) frame. Each constructor ends in the
 * three-argument one, which normalizes the normal and either normalizes a given u, asserting it is
 * perpendicular, or derives one in calculateUVector. Coordinate mapping between UV and XYZ
 * underlies the projection and intersection queries. asTransform and mirrorAbout compute their
 * results once and cache them outside serialization. The stream format stores only origin and
 * normal, with six zeros standing for null.
 */
using System;

using com.renvonix.utils;
using com.objectspace.jgl;

namespace com.renvonix.geometry {
	[System.Serializable]
	public sealed class PlaneXYZ : IGeometryXYZ {
		public static readonly VectorXYZ UNIT_NORMAL_X = VectorXYZ.UNIT_NORMAL_X;
		public static readonly VectorXYZ UNIT_NORMAL_Y = VectorXYZ.UNIT_NORMAL_Y;
		public static readonly VectorXYZ UNIT_NORMAL_Z = VectorXYZ.UNIT_NORMAL_Z;
		/// <summary>
		/// These go through calculateUVector, so PLANE_XY (normal +Z) gets u = X, PLANE_ZX (normal
		/// +Y) gets u = Z, and PLANE_YZ (normal +X) gets u = Y.
		/// </summary>
		public static readonly PlaneXYZ PLANE_XY = new PlaneXYZ(PointXYZ.ORIGIN_XYZ, VectorXYZ.UNIT_NORMAL_Z);
		public static readonly PlaneXYZ PLANE_ZX = new PlaneXYZ(PointXYZ.ORIGIN_XYZ, VectorXYZ.UNIT_NORMAL_Y);
		public static readonly PlaneXYZ PLANE_YZ = new PlaneXYZ(PointXYZ.ORIGIN_XYZ, VectorXYZ.UNIT_NORMAL_X);

		public PointXYZ origin;
		/// <summary>
		/// Public and writable; the constructors normalize the normal, but assigning this field
		/// directly skips that step.
		/// </summary>
		public VectorXYZ normal;
		/// <summary>
		/// Unit in-plane direction. With normal it fixes v = normal × u, and every UV mapping
		/// depends on it.
		/// </summary>
		private VectorXYZ uVector;
		/// <summary>
		/// Holds the asTransform result and mirrorTransform holds the mirrorAbout result; both
		/// start null after deserialization and are rebuilt on first use.
		/// </summary>
		[NonSerialized]
		private TransformXYZ transform;
		[NonSerialized]
		private TransformXYZ mirrorTransform;

		public PlaneXYZ(PointXYZ origin, VectorXYZ normal, VectorXYZ uVector) {
			this.origin = origin;
			this.normal = normal.normalize();
			// A zero-length uVector means "derive one"; the two-argument constructor passes
			// (0,0,0) for exactly this reason.
			if (uVector.Length > 0) {
				this.uVector = uVector.normalize();
				// The check runs after both vectors are normalized, so the 1e-06 tolerance applies
				// to the cosine of the angle between them.
				ErrorHandling.assert(Math.Abs(this.normal.dotProduct(this.uVector)) < 1e-06);
			} else
				calculateUVector();
		}

		public PlaneXYZ(PointXYZ origin, VectorXYZ normal)
			: this(origin, normal, new VectorXYZ(0, 0, 0)) {
		}

		public PlaneXYZ(double originX, double originY, double originZ,
					double normalX, double normalY, double normalZ)
			: this(new PointXYZ(originX, originY, originZ),
				new VectorXYZ(normalX, normalY, normalZ)) {
		}

		/// <summary>
		/// Passes the copy's uVector, so the new plane keeps the same in-plane frame rather than
		/// deriving a fresh one.
		/// </summary>
		public PlaneXYZ(PlaneXYZ copy)
			: this(copy.origin, copy.normal, copy.uVector) {
		}

		public VectorXYZ Uvector {
			get {
				return uVector;
			}
		}

		public VectorXYZ Vvector {
			get {
				// Recomputed on each call; for a unit u perpendicular to the unit normal this is a
				// unit vector, and (u, v, normal) is right-handed, e.g. normal Z with u X gives v
				// Y.
				return normal.crossProduct(uVector);
			}
		}

		public bool Valid {
			get {
				// Checks only origin and normal for null; uVector is not examined.
				return (origin == null || normal == null) ? false : true;
			}
		}

		/// <summary>
		/// Degenerate input falls back to axes rather than failing. For example, (0,0,0), (1,0,0),
		/// (0,1,0) give X × Y = Z as the normal; a second or third point that coincides with the
		/// first is replaced by X or Y, and collinear points give a near-zero cross product and the
		/// Z normal.
		/// </summary>
		public static PlaneXYZ fromThreePoints(PointXYZ origin,
						PointXYZ secondPoint,
						PointXYZ thirdPoint) {
			VectorXYZ xvector = new VectorXYZ(origin, secondPoint);

			if (xvector.Length <= 1e-06)
				xvector = VectorXYZ.UNIT_NORMAL_X;

			VectorXYZ temp = new VectorXYZ(origin, thirdPoint);

			if (temp.Length <= 1e-06)
				temp = VectorXYZ.UNIT_NORMAL_Y;

			VectorXYZ z_vector = xvector.crossProduct(temp);

			return new PlaneXYZ(origin,
				z_vector.Length <= 1e-06 ? VectorXYZ.UNIT_NORMAL_Z : z_vector.normalize());
		}

		/// <summary>
		/// Rotates the origin and the tips of the normal and u (origin plus each vector), then
		/// takes the rotated tips relative to the rotated origin as the new directions.
		/// </summary>
		public PlaneXYZ aboutAxis(VectorXYZ vector, PointXYZ point,
								AngleUV angle) {
			AxisXYZ axis = new AxisXYZ(point, vector);
			TransformXYZ trans = TransformXYZ.newRotationAboutAxis(angle, axis);
			PointXYZ origin = trans.transform(this.origin);
			VectorXYZ normal = new VectorXYZ(origin,
					trans.transform(
						this.origin.add(this.normal.asPoint())));
			VectorXYZ u_vector = new VectorXYZ(origin,
					trans.transform(
						this.origin.add(uVector.asPoint())));

			return new PlaneXYZ(origin, normal, u_vector);
		}

		/// <summary>
		/// Keeps the origin and normal but picks u as Y × normal. That product vanishes when the
		/// normal lies along Y, so then the part of X perpendicular to the normal is used, flipped
		/// toward +X. Example: normal (0,1,0) gives (0,0,-1) × (0,1,0) = (1,0,0).
		/// </summary>
		public PlaneXYZ alignToAxes() {
			VectorXYZ newU = null;

			if (normal.isParallel(UNIT_NORMAL_Y)) {
				newU = normal.crossProduct(
						UNIT_NORMAL_X).crossProduct(normal);

				if (newU.dotProduct(UNIT_NORMAL_X) < 0)
					newU = newU.negate();
			} else
				newU = UNIT_NORMAL_Y.crossProduct(normal);

			return new PlaneXYZ(origin, normal, newU);
		}

		/// <summary>
		/// Combines a rotation built from u, v and normal with a translation to origin; the result
		/// is cached and mirrorAbout reuses it.
		/// </summary>
		public TransformXYZ asTransform() {
			if (transform == null) {
				VectorXYZ vvector = normal.crossProduct(uVector);
				TransformXYZ rotation = new TransformXYZ(
						uVector, vvector, normal);
				TransformXYZ translation = TransformXYZ.newTranslation(
						origin.x, origin.y, origin.z);

				transform = rotation.multiply(translation);
			}

			return transform;
		}

		/// <summary>
		/// The rotation axis runs through this plane's origin; the rotated normal and u are then
		/// attached to the given point as the new origin.
		/// </summary>
		public PlaneXYZ atAngle(VectorXYZ vector, PointXYZ point, AngleUV angle) {
			AxisXYZ axis = new AxisXYZ(origin, vector);
			TransformXYZ trans = TransformXYZ.newRotationAboutAxis(angle, axis);
			VectorXYZ normal = new VectorXYZ(origin, trans.transform(
							origin.add(this.normal.asPoint())));
			VectorXYZ u_vector = new VectorXYZ(origin, trans.transform(
							origin.add(uVector.asPoint())));

			return new PlaneXYZ(point, normal, u_vector);
		}

		/// <summary>
		/// This is exact component equality of origin, normal and u, so two descriptions of the
		/// same surface can differ here; isCoincident compares the geometry instead.
		/// </summary>
		public override bool Equals(object obj) {
			if (!(obj is PlaneXYZ))
				return false;

			PlaneXYZ plane = (PlaneXYZ)obj;
			return (origin.Equals(plane.origin))
					&& (normal.Equals(plane.normal))
					&& (uVector.Equals(plane.uVector));
		}

		// Returns a new Axis perpendicular to this Plane through
		// the specified point
		public AxisXYZ getAxisPerpendicular(PointXYZ point) {
			return new AxisXYZ(point, normal);
		}

		public AxisXYZ getAxisWithOffset(AxisXYZ axis, double offset) {
			// The cross product is perpendicular to both the axis direction and the normal, so it
			// lies in this plane; the result is the input axis shifted sideways by offset along
			// it.
			VectorXYZ newVector = axis.direction.crossProduct(normal);
			AxisXYZ newAxis = new AxisXYZ(axis.origin, newVector);

			return new AxisXYZ(newAxis.getPointAtOffset(offset),
						axis.direction);
		}

		// Returns a new Axis along the specified axis
		// but projected onto this Plane. The projected axis retains
		// the same angle as the original axis.
		public AxisXYZ getProjectedAxis(AxisXYZ axis) {
			// Both the origin and the tip of the direction are projected by dropping a
			// perpendicular onto the plane; the difference of the two feet gives the projected
			// direction.
			PointXYZ newOrigin = intersect(
				getAxisPerpendicular(axis.origin));
			VectorXYZ newDirection
				= intersect(getAxisPerpendicular(axis.direction.add(
								newOrigin.asVector()).asPoint())).subtract(newOrigin).asVector();

			return new AxisXYZ(newOrigin, newDirection);
		}

		public PointXYZ getRayIntersectXYZ(RayXYZ ray) {
			VectorXYZ originVector = ray.start.subtract(origin).asVector();
			VectorXYZ rayVector = ray.end.subtract(ray.start).asVector();
			// d is the parameter along start→end, 0 at start and 1 at end, and it is not clamped.
			// Example: XY plane, ray (0,0,2)→(0,0,1) gives d = -2 / -1 = 2 and the point (0,0,0).
			double d = -normal.dotProduct(originVector)
						/ normal.dotProduct(rayVector);
			PointXYZ intersect;

			// A ray parallel to the plane divides by zero (±Infinity, or NaN when the ray also
			// lies on the plane); the start point is returned in that case.
			if (double.IsNaN(d) || double.IsInfinity(d)) {
				intersect = new PointXYZ(ray.start.x,
							ray.start.y, ray.start.z);
			} else {
				intersect = new PointXYZ(ray.start.x
						+ (ray.end.x - ray.start.x) * d,
					ray.start.y
						+ (ray.end.y - ray.start.y) * d,
					ray.start.z
						+ (ray.end.z - ray.start.z) * d);
			}

			return intersect;
		}

		public PointXYZ getInteresectWithDirection(PointXYZ start,
						VectorXYZ direction, bool[] isNegative) {
			double deno = direction.dotProduct(normal);

			// Cleared first so the flag reads false on the null return; the caller must pass an
			// array of at least one element.
			isNegative[0] = false;

			if (Math.Abs(deno) < 1e-06)
				return null;

			double distance = -normal.dotProduct(
						start.subtract(origin).asVector()) / deno;

			// distance counts multiples of direction from start, so a negative value means the
			// plane lies behind the start point.
			isNegative[0] = distance < 0;

			return start.add(direction.asPoint().scale(distance));
		}

		public PointUV getRayIntersectUV(RayXYZ ray) {
			return mapXYZtoUV(getRayIntersectXYZ(ray));
		}

		public override int GetHashCode() {
			// Sums the same three parts that Equals compares, so equal planes hash alike.
			return origin.GetHashCode() + normal.GetHashCode()
						+ uVector.GetHashCode();
		}

		public PointXYZ intersect(AxisXYZ axis) {
			return intersect(
				new LineXYZ(axis.origin, axis.direction));
		}

		public PointXYZ intersect(LineXYZ line) {
			PointXYZ point = null;
			VectorXYZ originVector
				= origin.subtract(line.getStart()).asVector();
			VectorXYZ lineVector
				= new VectorXYZ(line.getStart(), line.getEnd());
			// Line parameter d = n·(origin − start) / n·(end − start). Because the normal is a
			// unit vector, numerator is the signed distance from start to the plane.
			double denominator = lineVector.dotProduct(normal);
			double numerator = originVector.dotProduct(normal);

			// Parallel case: the start point is returned when the line lies in the plane, and null
			// when it does not.
			if (denominator < 1e-10
							&& denominator > -1e-10) {
				if (numerator < 1e-06
								&& numerator > -1e-06) {
					point = line.getStart();
				} else {
					point = null;
				}
			} else {
				double d = numerator / denominator;
				point = line.getStart().add(lineVector.asPoint().scale(d));
			}

			return point;
		}

		public AxisXYZ intersect(PlaneXYZ that) {
			if (!isParallel(that)) {
				// Direction of the intersection line. A point on both planes is found by
				// intersecting the other plane with a line through this origin along u.
				VectorXYZ returnVector
					= normal.crossProduct(that.normal).normalize();
				PointXYZ point = null;

				double dif = returnVector.dotProduct(uVector);

				// If u is within 0.001 of the intersection direction, that line would run parallel
				// to the other plane; u × normal (−v) also lies in this plane and is used as the
				// fallback.
				if (1 - Math.Abs(dif) > .001)
					point = that.intersect(new LineXYZ(origin, uVector));

				if (point == null)
					point = that.intersect(new LineXYZ(origin,
							uVector.crossProduct(normal)));

				return new AxisXYZ(point, returnVector);
			}

			// Parallel planes, coincident ones included, yield null.
			return null;
		}

		public bool isPerpendicular(PlaneXYZ that) {
			// True when this normal is perpendicular to that plane's normal, via
			// isParallel(VectorXYZ).
			return that.isParallel(normal);
		}

		public bool isParallel(AxisXYZ axis) {
			return this.isParallel(axis.direction);
		}

		public bool isParallel(PlaneXYZ that) {
			return normal.isParallel(that.normal);
		}

		public bool isParallel(VectorXYZ vector) {
			// True when the vector runs along the plane (perpendicular to the normal); the 1e-06
			// test is on the raw dot product, so it scales with the vector's length.
			return Math.Abs(vector.dotProduct(normal)) <= 1e-06;
		}

		public TransformXYZ makeCoincident(PlaneXYZ that) {
			// Angles come from the normal's XY projection; a normal along Z makes that length zero,
			// so phi is then taken as zero.
			double aLen = Math.Sqrt(normal.x * normal.x + normal.y * normal.y);
			double aCosphi = aLen == 0 ? 1 : normal.y / aLen;
			double aSinphi = aLen == 0 ? 0 : normal.x / aLen;
			double aCostheta = normal.z;
			double aSintheta = Math.Sqrt(normal.x * normal.x
						+ normal.y * normal.y);
			// Only the normals of the two planes are read; origins and uVectors play no part. For
			// a normal along +Z, phi and theta give the arguments 1,0,0, 0,1,0, 0,0,1, 0,0,0.
			TransformXYZ trans1 = new TransformXYZ(aCosphi, aSinphi * aCostheta,
						-aCosphi * aSintheta + aSinphi * aCostheta,
						aSinphi, aCosphi * aCostheta,
						-aCosphi * aSintheta,
						0, aSintheta, aCostheta,
						0, 0, 0);
			double bLen = Math.Sqrt(that.normal.x * that.normal.x
						+ that.normal.y * that.normal.y);
			double bCosphi = bLen == 0 ? 1 : that.normal.y / bLen;
			double bSinphi = bLen == 0 ? 0 : that.normal.x / bLen;
			double bCostheta = that.normal.z;
			double bSintheta = Math.Sqrt(that.normal.x * that.normal.x
						+ that.normal.y * that.normal.y);
			TransformXYZ trans2 = new TransformXYZ(
						bCosphi, bSinphi * bCostheta,
						-bCosphi * bSintheta + bSinphi * bCostheta,
						bSinphi, bCosphi * bCostheta,
						-bCosphi * bSintheta,
						0, bSintheta, bCostheta,
						0, 0, 0);

			// The result undoes this plane's normal rotation and then applies that plane's.
			return trans2.multiply(trans1.invert());
		}

		public PointXYZ mapUVtoXYZ(PointUV point) {
			VectorXYZ vVector = normal.crossProduct(uVector);
			VectorXYZ vectorU = uVector.scale(point.u);
			VectorXYZ vectorV = vVector.scale(point.v);

			// origin + U·u + V·v. Example: XY plane at the world origin (u X, v Y) maps (2,3) to
			// (2,3,0).
			return new PointXYZ(origin.x + vectorU.x + vectorV.x,
					origin.y + vectorU.y + vectorV.y,
					origin.z + vectorU.z + vectorV.z);
		}

		public PointXYZ[] mapUVtoXYZ(PointUV[] points) {
			PointXYZ[] xyzPoints = new PointXYZ[points.Length];

			for (int i = 0; i < points.Length; i++)
				xyzPoints[i] = mapUVtoXYZ(points[i]);

			return xyzPoints;
		}

		public VectorXYZ mapUVtoXYZ(VectorUV vector) {
			// Subtracting the origin again drops the translation, so only the direction is mapped.
			return mapUVtoXYZ(vector.asPoint()).subtract(origin).asVector();
		}

		public PointUV mapXYZtoUV(PointXYZ point3d) {
			VectorXYZ vVector = normal.crossProduct(uVector);

			double m0 = uVector.x;
			double m1 = uVector.y;
			double m2 = uVector.z;
			double m3 = vVector.x;
			double m4 = vVector.y;
			double m5 = vVector.z;
			double m6 = normal.x;
			double m7 = normal.y;
			double m8 = normal.z;
			double m9 = point3d.x - origin.x;
			double m10 = point3d.y - origin.y;
			double m11 = point3d.z - origin.z;

			// Cramer's rule solves offset = U·u + V·v + W·normal, with det the negated determinant
			// of the rows u, v, normal (−1 for a right-handed unit frame). W is discarded, so the
			// point (2,3,5) on the XY plane maps to (2,3).
			double det = m4 * m6 * m2 - m3 * m7 * m2
						+ m8 * m3 * m1 + m5 * m7 * m0
						- m6 * m5 * m1 - m4 * m8 * m0;

			double U = -(m4 * m8 * m9 - m4 * m6 * m11 + m6 * m5 * m10
						+ m3 * m7 * m11 - m8 * m3 * m10
						- m5 * m7 * m9) / det;

			double V = (m1 * m8 * m9 - m1 * m6 * m11 - m7 * m9 * m2
						+ m7 * m0 * m11 + m10 * m6 * m2
						- m10 * m8 * m0) / det;

			return new PointUV(U, V);
		}

		public VectorUV mapXYZtoUV(VectorXYZ vector) {
			// The origin is added first so that it cancels inside the point mapping.
			return mapXYZtoUV(vector.asPoint().add(origin)).asVector();
		}

		public AxisUV mapXYZtoUV(AxisXYZ axis) {
			return new AxisUV(mapXYZtoUV(axis.origin),
					mapXYZtoUV(axis.direction));
		}

		public ExtentUV mapXYZtoUV(ExtentXYZ extent) {
			if (extent == null)
				return null;

			PointXYZ[] corners = extent.Corners;
			Sequence points = new com.objectspace.jgl.Array();

			// The loop reads eight corners of the 3D extent, and the UV extent is built from their
			// images.
			for (int i = 0; i < 8; i++)
				points.add(mapXYZtoUV(corners[i]));

			return ExtentUV.fromPoints(points);
		}

		public ExtentXYZ mapUVtoXYZ(ExtentUV extent) {
			if (extent == null)
				return null;

			PointUV[] corners = extent.Corners;
			PointXYZ[] xyzCorners = new PointXYZ[4];

			// A UV extent supplies four corners, which become a planar ExtentXYZ.
			for (int i = 0; i < 4; i++)
				xyzCorners[i] = mapUVtoXYZ(corners[i]);

			return new ExtentXYZ(xyzCorners);
		}

		public AxisXYZ mapUVtoXYZ(AxisUV axis) {
			return new AxisXYZ(mapUVtoXYZ(axis.origin),
					mapUVtoXYZ(axis.direction));
		}

		public PointXYZ project(PointXYZ point) {
			// Going to UV and back drops the normal component, giving the foot of the
			// perpendicular from the point onto the plane.
			return mapUVtoXYZ(mapXYZtoUV(point));
		}

		public TransformXYZ mirrorAbout() {

			if (mirrorTransform == null) {
				// Places a scale that negates z between asTransform and its inverse, so the flip
				// acts along the plane's normal axis; the result is cached after the first call.
				mirrorTransform = TransformXYZ.newConcatenation(
					new TransformXYZ[] {
						asTransform().invert(),
						TransformXYZ.newScale(1, 1, -1),
						asTransform()
					});
			}

			return mirrorTransform;
		}

		public PlaneXYZ mirror(PlaneXYZ plane) {
			TransformXYZ transform = plane.mirrorAbout();
			PointXYZ temp = origin.add(normal.asPoint());
			PointXYZ temp2 = origin.add(uVector.asPoint());
			PointXYZ newOrigin = transform.transform(origin);
			// The normal is taken reversed (new origin minus the image of its tip) while u is
			// taken forward. A reflection turns a right-handed frame into a left-handed one, and
			// reversing the normal restores right-handedness.
			VectorXYZ newNormal = newOrigin.subtract(
						transform.transform(temp)).asVector();
			VectorXYZ newUVector = transform.transform(temp2).subtract(
						newOrigin).asVector();

			return new PlaneXYZ(newOrigin, newNormal, newUVector);
		}

		public PlaneXYZ offset(double offset) {
			// Moves the origin along the unit normal by a signed distance, e.g. 2 on the XY plane
			// gives origin (0,0,2); the normal and u are kept.
			return new PlaneXYZ(new PointXYZ(origin.x + offset * normal.x,
					origin.y + offset * normal.y,
					origin.z + offset * normal.z), normal, uVector);
		}

		public int side(PointXYZ vector) {
			// Signed distance n·p − n·origin; anything within 1e-06 counts as on the plane and
			// returns 0.
			double dist = normal.dotProduct(vector.asVector())
						- origin.asVector().dotProduct(normal);

			if (Math.Abs(dist) < 1e-06)
				return 0;
			else {
				if (dist > 0)
					return 1;
				else
					return -1;
			}
		}

		public double distance(PointXYZ vector) {
			// Absolute value of the same signed distance that side uses.
			return Math.Abs(normal.dotProduct(vector.asVector())
							- origin.asVector().dotProduct(normal));
		}

		public PlaneXYZ standardize() {
			// The new origin is the foot of the perpendicular from the world origin. Example: the
			// plane z = 3 with normal Z gives o1 (0,0,3) and z = (0,0,-1), pointing back toward
			// the world origin.
			RayXYZ xRay = new RayXYZ(PointXYZ.ORIGIN_XYZ,
						new PointXYZ(-normal.x, -normal.y, -normal.z));
			PointXYZ o1 = getRayIntersectXYZ(xRay);
			VectorXYZ z = new VectorXYZ(o1, PointXYZ.ORIGIN_XYZ);

			// A plane through the world origin makes z zero-length, so the existing normal is
			// kept.
			if (z.Length == 0) {
				z = normal;
			}

			RayXYZ uRay = new RayXYZ(new PointXYZ(1, 0, 0),
						new PointXYZ(1 - normal.x, -normal.y, -normal.z));
			PointXYZ o2 = getRayIntersectXYZ(uRay);
			VectorXYZ v;
			PointUV uv3d = mapXYZtoUV(o2);

			// u comes from projecting (1,0,0) onto the plane; if its image is within 0.5 in UV of
			// o1 (X nearly along the normal), (0,1,0) is projected instead. For z = 3 the image is
			// (1,0,3), so u = X.
			if (mapXYZtoUV(o1).distance(uv3d) > 0.5)
				v = new VectorXYZ(o1, o2);
			else {
				RayXYZ vRay = new RayXYZ(new PointXYZ(0, 1, 0),
						new PointXYZ(-normal.x, 1 - normal.y,
									-normal.z));
				PointXYZ o3 = getRayIntersectXYZ(vRay);

				v = new VectorXYZ(o1, o3);
			}

			return new PlaneXYZ(o1, z, v);
		}

		public override string ToString() {
			// Named only for an exact world origin and an exact unit-axis normal; uVector is
			// ignored here.
			if (origin.Equals(PointXYZ.ORIGIN_XYZ)) {
				if (normal.Equals(UNIT_NORMAL_X))
					return "YZ Plane";
				else if (normal.Equals(UNIT_NORMAL_Y))
					return "ZX Plane";
				else if (normal.Equals(UNIT_NORMAL_Z))
					return "XY Plane";
			}

			string s = base.ToString();
			string className = s.Substring(s.LastIndexOf(".") + 1);
			string suffix = "\n      origin = " + origin
				+ "\n      normal = " + normal;

			return className + suffix;
		}

		public void debugDump(string prefix) {
			debugDump(prefix, 14, 8);
		}

		public void debugDump(string prefix, int valueWidth, int behindDecimal) {
			if (prefix == null) prefix = "";

			Console.WriteLine(prefix + ApplicationContext.getShortClassNameAndHash(this));
			prefix += "   ";
			Console.WriteLine(prefix + "origin  = " + origin.toString(valueWidth, behindDecimal));
			Console.WriteLine(prefix + "normal  = " + normal.toString(valueWidth, behindDecimal));
			Console.WriteLine(prefix + "uVector = " + uVector.toString(valueWidth, behindDecimal));

			double dotProd = Math.Abs(normal.dotProduct(uVector));
			// Uses 1e-10, tighter than the constructor's 1e-06 assertion, so a plane the
			// constructor accepted can still be flagged here.
			if (dotProd > 0.0000000001)
				Console.WriteLine("  BAD PlaneXYZ !!!  ... normal dot uvector = " + ApplicationContext.formatNumber(dotProd, 10, 16));
		}

		private void calculateUVector() {
			// The six axis-aligned normals get fixed u choices by exact comparison, e.g. (0,0,1)
			// gives X. Nearly-axial normals fall to the general branch.
			if ((normal.x == 1 && normal.y == 0 && normal.z == 0)
						|| (normal.x == 0 && normal.y == 0 && normal.z == -1))
				uVector = UNIT_NORMAL_Y;
			else if ((normal.x == -1 && normal.y == 0 && normal.z == 0)
						|| (normal.x == 0 && normal.y == 1 && normal.z == 0))
				uVector = UNIT_NORMAL_Z;
			else if ((normal.x == 0 && normal.y == -1 && normal.z == 0)
						|| (normal.x == 0 && normal.y == 0 && normal.z == 1))
				uVector = UNIT_NORMAL_X;
			else {
				uVector = normal.crossProduct(UNIT_NORMAL_Y);

				// n × Y has length sin(angle to Y), so below 0.5 the normal lies within 30° of ±Y
				// and X is used instead.
				if (uVector.Length < .5)
					uVector = normal.crossProduct(UNIT_NORMAL_X);

				uVector = uVector.normalize();
			}
		}

		public bool isCoincident(PlaneXYZ that) {
			if (Equals(that))
				return true;

			// Checks that the other origin lies on this plane and the normals are parallel.
			if (isParallel(that) && this.distance(that.origin) < 1e-06)
				return true;

			return false;
		}

		public void writeToStream(RenvonixMemoryStream dataStream) {
			// Only origin and normal are written; on reading, calculateUVector derives u again, so
			// a custom u is not kept.
			origin.writeToStream(dataStream);
			normal.writeToStream(dataStream);
		}

		public static void WriteNullPlaceHolderToStream(RenvonixMemoryStream dataStream) {
			// Six zeros take the slots of origin and normal; ReadFromStream turns an all-zero pair
			// back into null.
			dataStream.WriteDouble(0);
			dataStream.WriteDouble(0);
			dataStream.WriteDouble(0);
			dataStream.WriteDouble(0);
			dataStream.WriteDouble(0);
			dataStream.WriteDouble(0);
		}

		public static PlaneXYZ ReadFromStream(RenvonixMemoryStream dataStream) {
			PointXYZ originPoint = PointXYZ.ReadFromStream(dataStream);
			VectorXYZ normal = VectorXYZ.ReadFromStream(dataStream);

			// Any stored plane with both origin and normal all zero reads as null.
			if (originPoint.x == 0 && originPoint.y == 0 && originPoint.z == 0
						&& normal.x == 0 && normal.y == 0 && normal.z == 0)
				return null;

			return new PlaneXYZ(originPoint, normal);
		}
	}
}
