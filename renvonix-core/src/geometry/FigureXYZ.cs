/*
 * Base for three-dimensional figures whose geometry is the inherited mesh vertex data, packed as
 * x, y, z floats. Extents builds an ExtentXYZ from those floats on first use and caches it until
 * resetCachedData clears it, and copy hands the cached extent to the clone. The transform helpers
 * chain: mirror asks the plane for a mirror transform, and copyTransform copies the figure and
 * then applies the transform to the copy rather than to the receiver. Closure is decided by
 * comparing the first and last stored vertex, and Open is its negation.
 */
namespace com.renvonix.geometry
{
	using System;
	using IDataMeshProducer = com.renvonix.utils.IDataMeshProducer;
	using LRuntimeException = com.renvonix.executive.locale.LRuntimeException;
	using Array = com.objectspace.jgl.Array;
	using RandomAccess = com.objectspace.jgl.RandomAccess;
	using Sequence = com.objectspace.jgl.Sequence;
	using FloatArray = com.objectspace.jgl.adapters.FloatArray;
	using IntArray = com.objectspace.jgl.adapters.IntArray;
	using Math = System.Math;

	public abstract class FigureXYZ : Figure, IGeometryXYZ
	{
		/// <summary>
		/// Holds an application-chosen string; clearFigureSignitures sets it back to null.
		/// </summary>
		virtual public string Signature
		{ // in order to avoid the use of Java hash codes, applications may set a signiture of their own choice.
			get
			{
				return signature;
			}
			set
			{
				this.signature = value;
			}
		}

		/// <summary>
		/// Cache for Extents. Null means not yet computed, and it is non-serialized, so a
		/// deserialized figure recomputes it on first use.
		/// </summary>
		[NonSerialized]
		private ExtentXYZ meshExtents;
		private string signature;

		public abstract PointXYZ Centroid { get; }

		public virtual AxisXYZ EndTangent
		{
			get
			{
				return null;
			}
		}

		public virtual AxisXYZ StartTangent
		{
			get
			{
				return null;
			}
		}

		public abstract void applyTransform(TransformXYZ transform);

		public virtual void clearFigureSignitures()
		{
			Signature = null;
		}

		public virtual bool Open
		{
			get
			{
				return !isClosed();
			}
		}

		public virtual Sequence ClosedFigures
		{
			get
			{
				return new Array();
			}
		}

		public virtual Sequence OpenFigures
		{
			get
			{
				return new Array();
			}
		}

		public virtual ExtentXYZ Extents
		{
			get
			{
				// Built once per reset, reading three floats per vertex: for VertexCount 2 and
				// data {0,0,0, 1,2,3} the points are (0,0,0) and (1,2,3).
				if (meshExtents == null)
				{
					int numVertices = VertexCount;
                    float[]ptData = VertexData.@get();
					// Fewer than two floats returns the shared empty extent without caching it, so
					// the next call checks the data again.
					if (ptData.Length < 2)
					{
						return ExtentXYZ.EMPTY_XYZ;
					}
					PointXYZ[] points = new PointXYZ[numVertices];
					for (int index = 0; index < numVertices; index++)
					{
						points[index] = new PointXYZ(ptData[index * 3], ptData[index * 3 + 1], ptData[index * 3 + 2]);
					}
					meshExtents = new ExtentXYZ(points);
				}
				return meshExtents;
			}
		}

		public override void resetCachedData()
		{
			base.resetCachedData();
			// Clearing the cache after the base reset makes Extents recompute from the current
			// vertex data.
			meshExtents = null;
		}

		/*
		 * Return the coordinates for the given parameter where 0 is the start 
		 * and 1 is the end of the curve
		 * @param double param
		 * @return PointXYZ
		 */
		public virtual PointXYZ getParametricPoint(double param)
		{
			// Steps from the start point along the start-to-end vector scaled by param: start
			// (0,0,0), end (2,4,0) and param 0.5 give (1,2,0). Values outside 0..1 extrapolate
			// along the same line.
			VectorXYZ tangentVector = new VectorXYZ(getStart(), getEnd());
			return getStart().asVector().add(tangentVector.scale(param)).asPoint();
		}

        public abstract PointXYZ getEnd();

        public abstract PointXYZ getStart();

        public virtual FigureXYZ copy()
		{
			try
			{
				// Any failure in cloning or in copying mesh data is rewrapped as
				// LRuntimeException, so callers see one exception type.
				FigureXYZ result = (FigureXYZ) Clone();
				cloneMeshData(result);
				result.meshExtents = meshExtents;
				return result;
			}
			catch (Exception e)
			{
				throw new LRuntimeException(e);
			}
		}

		public virtual FigureXYZ copyTransform(TransformXYZ transform)
		{
			// The transform goes to the copy, not to this figure.
			FigureXYZ copyXYZ = copy();
			copyXYZ.applyTransform(transform);
			return copyXYZ;
		}

		public virtual FigureXYZ mirror(PlaneXYZ plane)
		{
			TransformXYZ transform = plane.mirrorAbout();
			return copyTransform(transform);
		}

		public virtual bool isClosed()
		{
			float[]ptData = VertexData.@get();
			// The first vertex is compared with the last three floats, each coordinate within
			// 1e-6; empty vertex data counts as not closed.
			if ((ptData.Length != 0) && (Math.Abs(ptData[0] - ptData[ptData.Length - 3]) <= 0.000001) && (Math.Abs(ptData[1] - ptData[ptData.Length - 3 + 1]) <= 0.000001) && (Math.Abs(ptData[2] - ptData[ptData.Length - 3 + 2]) <= 0.000001))
			{
				return true;
			}
			return false;
		}

		public virtual void processPrimitives(IFigureFunctionXYZ function)
		{
			function.execute(this);
		}

		public virtual IPointHolderXYZ getStartHolder()
		{
			return null;
		}

		public virtual IPointHolderXYZ getEndHolder()
		{
			return null;
		}

		public virtual PointXYZ MajorRadiusPoint
		{
			get
			{
				return null;
			}
		}

		public virtual PointXYZ MinorRadiusPoint
		{
			get
			{
				return null;
			}
		}

		public virtual IPointHolderXYZ getNearestEndHolder(PointXYZ testPoint)
		{
			// Both holders must exist, or the result is null. A tie in distance goes to the end
			// holder because the comparison is strict.
			IPointHolderXYZ start = getStartHolder();
			IPointHolderXYZ end = getEndHolder();
			if (start == null)
			{
				return null;
			}
			if (end == null)
			{
				return null;
			}
			if (testPoint.distance(start.getPoint()) < testPoint.distance(end.getPoint()))
			{
				return start;
			}
			else
			{
				return end;
			}
		}
	}
}
