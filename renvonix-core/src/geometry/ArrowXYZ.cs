using System;

namespace com.renvonix.geometry
{
	/// <summary>
	/// A display arrow in 3-space: a shaft from the held tail point along the direction, then a
	/// head ending in the tip. It is drawn as two crossing outlines, one shaftWidth/headWidth wide
	/// and one of the same widths times depth, so it reads from any side.
	/// </summary>
	[Serializable]
	public class ArrowXYZ : FigureXYZ
	{
		private const int OUTLINE_POINTS = 7;

		private OwnedPointHolderXYZ tail;

		// Both outlines, OUTLINE_POINTS each; index 3 of each outline is the tip.
		private PointXYZ[] points;

		public ArrowXYZ(OwnedPointHolderXYZ tail, VectorXYZ direction, double shaftLength, double shaftWidth, double headLength, double headWidth, double depth)
		{
			this.tail = tail;
			tail.Owner = this;
			PointXYZ start = tail.getPoint();
			VectorXYZ d = direction.normalize();
			VectorXYZ side = d.perpendicular().normalize();
			VectorXYZ across = d.crossProduct(side);

			points = new PointXYZ[2 * OUTLINE_POINTS];
			buildOutline(0, start, d, side, shaftLength, shaftWidth, headLength, headWidth);
			buildOutline(OUTLINE_POINTS, start, d, across, shaftLength, shaftWidth * depth, headLength, headWidth * depth);
		}

		private ArrowXYZ(OwnedPointHolderXYZ tail, PointXYZ[] points)
		{
			this.tail = tail;
			tail.Owner = this;
			this.points = points;
		}

		private void buildOutline(int offset, PointXYZ start, VectorXYZ d, VectorXYZ side, double shaftLength, double shaftWidth, double headLength, double headWidth)
		{
			PointXYZ neck = start.add(d.scale(shaftLength).asPoint());
			VectorXYZ shaftHalf = side.scale(shaftWidth / 2.0);
			VectorXYZ headHalf = side.scale(headWidth / 2.0);

			points[offset] = start.add(shaftHalf.negate().asPoint());
			points[offset + 1] = neck.add(shaftHalf.negate().asPoint());
			points[offset + 2] = neck.add(headHalf.negate().asPoint());
			points[offset + 3] = neck.add(d.scale(headLength).asPoint());
			points[offset + 4] = neck.add(headHalf.asPoint());
			points[offset + 5] = neck.add(shaftHalf.asPoint());
			points[offset + 6] = start.add(shaftHalf.asPoint());
		}

		public override PointXYZ Centroid
		{
			get
			{
				PointXYZ start = getStart();
				PointXYZ end = getEnd();
				return new PointXYZ((start.x + end.x) / 2.0, (start.y + end.y) / 2.0, (start.z + end.z) / 2.0);
			}
		}

		public override PointXYZ getStart()
		{
			return tail.getPoint();
		}

		public override PointXYZ getEnd()
		{
			return points[3];
		}

		public override void applyTransform(TransformXYZ transform)
		{
			tail.applyTransformToHolder(transform);
			points = transform.transform(points);
			resetCachedData();
		}

		public override object Clone()
		{
			return new ArrowXYZ(new OwnedPointHolderXYZ(), (PointXYZ[])points.Clone()).withTail(getStart());
		}

		private ArrowXYZ withTail(PointXYZ start)
		{
			tail.setPoint(start);
			return this;
		}

		/// <summary>
		/// Two closed outlines, each face listing its points and closing on its first one.
		/// </summary>
		public override void generateMeshData()
		{
			float[] vertexData = new float[points.Length * FLOATS_PER_VERTEX];
			for (int i = 0; i < points.Length; i++)
			{
				vertexData[i * 3] = (float)points[i].x;
				vertexData[i * 3 + 1] = (float)points[i].y;
				vertexData[i * 3 + 2] = (float)points[i].z;
			}

			int[] faceData = new int[2 * (OUTLINE_POINTS + 2) + 1];
			int write = 0;
			for (int face = 0; face < 2; face++)
			{
				faceData[write++] = OUTLINE_POINTS + 1;
				for (int i = 0; i < OUTLINE_POINTS; i++)
					faceData[write++] = face * OUTLINE_POINTS + i;
				faceData[write++] = face * OUTLINE_POINTS;
			}
			faceData[write] = 0;
			setMeshData(vertexData, faceData);
		}
	}
}
