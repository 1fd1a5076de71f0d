/*
 * Builds a display grid of vertex points centred on an origin and sized by width and height, and
 * snaps picked points to the nearest grid line crossing. The geometry setters, modifyGrid and
 * setScaleFactor all go through resetCachedData, which drops the mesh and recomputes the adjusted
 * spacings as the raw spacings times the design scale. Mesh getters call checkMeshData first,
 * which generates vertex data when faceData is null. ActivePlane picks which of the three spacings
 * act as the displayed U, V and W directions.
 */
namespace com.renvonix.geometry
{
	using System;
	using com.renvonix.utils;
    using com.objectspace.jgl.adapters;
    using FloatArray = com.objectspace.jgl.adapters.FloatArray;
	using IntArray = com.objectspace.jgl.adapters.IntArray;
	using Math = System.Math;

	[Serializable]
	public class GridUV : IDataMeshProducer, IMeshProducer // The Mesh for UVGrid stores vertices grid....
	{
		/// <summary>
		/// Makes sure the mesh is generated, then returns the face array wrapped in a new IntArray.
		/// </summary>
		virtual public IntArray FaceData
		{
			get
			{
				checkMeshData();
				return new IntArray(faceData);
			}
		}

		virtual public int FaceDataSize
		{
			get
			{
				checkMeshData();
				return faceDataSize;
			}
		}

		/// <summary>
		/// Always zero; the grid carries no normals.
		/// </summary>
		virtual public int NormalCount
		{
			get
			{
				checkMeshData();
				return 0;
			}
		}

		virtual public FloatArray NormalData
		{
			get
			{
				checkMeshData();
				return new FloatArray(normalData);
			}
		}
		virtual public int VertexCount
		{
			get
			{
				checkMeshData();
				return vertexCount;
			}
		}

		virtual public FloatArray VertexData
		{
			get
			{
				checkMeshData();
				return new FloatArray(vertexData);
			}
		}

		/// <summary>
		/// The grid has no native mesh handle, and hasMeshHandle reports false to match.
		/// </summary>
		virtual public int MeshHandle
		{
			get
			{
				return 0;
			}
		}

		virtual public double Height
		{
			get
			{
				return height;
			}
			set
			{
				height = value;
				resetCachedData();
			}
		}

		/// <summary>
		/// Computed on first use as origin plus or minus half the width and height: origin (0,0),
		/// width 10 and height 4 give (-5,-2) to (5,2). resetCachedData does not clear it, so it
		/// keeps that value until this setter replaces it.
		/// </summary>
		virtual public ExtentUV MeshExtents
		{
			get
			{
				if (meshExtents == null)
				{
					meshExtents = new ExtentUV(origin.subtract(new PointUV(width / 2, height / 2)), origin.add(new PointUV(width / 2, height / 2)));
				}
				return meshExtents;
			}
			set
			{
				meshExtents = value;
				resetCachedData();
			}
		}

		virtual public PointUV Origin
		{
			get
			{
				return origin;
			}
			set
			{
				origin = value;
				resetCachedData();
			}
		}

		virtual public double USpacing
		{
			get
			{
				return uSpacing;
			}
			set
			{
				uSpacing = value;
				resetCachedData();
			}
		}

		virtual public double VSpacing
		{
			get
			{
				return vSpacing;
			}
			set
			{
				vSpacing = value;
				resetCachedData();
			}
		}

		virtual public double WSpacing
		{
			get
			{
				return wSpacing;
			}
			set
			{
				wSpacing = value;
				resetCachedData();
			}
		}

		virtual public double Width
		{
			get
			{
				return width;
			}
			set
			{
				width = value;
				resetCachedData();
			}
		}

		/// <summary>
		/// Write-only. Unlike the other setters it does not call resetCachedData.
		/// </summary>
		virtual public int ActivePlane
		{
			set
			{
				this.activePlane = value;
			}
		}

		/// <summary>
		/// Maps the raw spacings onto the display axes. On the YZ plane the displayed U is the V
		/// spacing; an unknown plane value falls back to the adjusted U spacing.
		/// </summary>
		virtual public double DisplayedUSpacing
		{
			get
			{
				switch (activePlane)
				{
					case XY_PLANE:
						return uSpacing;
					case YZ_PLANE:
						return vSpacing;
					case ZX_PLANE:
						return wSpacing;
					default:
						return adjustedUSpacing;
				}
			}
		}

		virtual public double DisplayedVSpacing
		{
			get
			{
				switch (activePlane)
				{
					case XY_PLANE:
						return vSpacing;
					case YZ_PLANE:
						return wSpacing;
					case ZX_PLANE:
						return uSpacing;
					default:
						return adjustedVSpacing;
				}
			}
		}

		/// <summary>
		/// Same cyclic axis mapping as the displayed spacings, but using the design-scaled values.
		/// These drive snapping and mesh generation.
		/// </summary>
		private double AdjustedDisplayedUSpacing
		{
			get
			{
				switch (activePlane)
				{
					case XY_PLANE:
						return adjustedUSpacing;
					case YZ_PLANE:
						return adjustedVSpacing;
					case ZX_PLANE:
						return adjustedWSpacing;
					default:
						return adjustedUSpacing;
				}
			}
		}

		private double AdjustedDisplayedVSpacing
		{
			get
			{
				switch (activePlane)
				{
					case XY_PLANE:
						return adjustedVSpacing;
					case YZ_PLANE:
						return adjustedWSpacing;
					case ZX_PLANE:
						return adjustedUSpacing;
					default:
						return adjustedVSpacing;
				}
			}
		}

		/// <summary>
		/// Completes the mapping for the third axis; on the ZX plane, for example, W maps to the
		/// adjusted V spacing.
		/// </summary>
		private double AdjustedDisplayedWSpacing
		{
			get
			{
				switch (activePlane)
				{
					case XY_PLANE:
						return adjustedWSpacing;
					case YZ_PLANE:
						return adjustedUSpacing;
					case ZX_PLANE:
						return adjustedVSpacing;
					default:
						return adjustedWSpacing;
				}
			}
		}

		public const int XY_PLANE = 1;
		public const int YZ_PLANE = 2;
		public const int ZX_PLANE = 3;

		/// <summary>
		/// Each vertex takes three floats: x, y and z.
		/// </summary>
		private const int FLOATS_PER_VERTEX = 3;
		/// <summary>
		/// Upper bound on vertices per direction; generateMeshData coarsens the step until the
		/// count fits.
		/// </summary>
		private const int MAX_GRID_DIMENSION = 40;

		private PointUV origin;
		private double uSpacing;
		private double vSpacing;
		private double wSpacing;
		private double width;
		private double height;

		/// <summary>
		/// Raw spacings times adjustedScaleForDesign, refreshed by resetCachedData.
		/// </summary>
		private double adjustedUSpacing;
		private double adjustedVSpacing;
		private double adjustedWSpacing;
		private int activePlane = XY_PLANE;
		private double adjustedScaleForDesign = 1.0;
		private double scaleFactor = 1.0;

		/// <summary>
		/// Mesh caches are non-serialized and rebuilt on demand; a null faceData is what triggers
		/// generation.
		/// </summary>
		[NonSerialized]
		private int vertexCount;
		[NonSerialized]
		private int faceDataSize;
		[NonSerialized]
		private float[]vertexData;
		[NonSerialized]
		private int[]faceData;
		[NonSerialized]
		private float[]normalData;
		[NonSerialized]
		private ExtentUV meshExtents;

		/// <summary>
		/// Two-dimensional form; the W spacing is set to 0.
		/// </summary>
		public GridUV(PointUV origin, double uSpacing, double vSpacing, double width, double height)
		{
			modifyGrid(origin, uSpacing, vSpacing, 0, width, height);
		}

		public GridUV(PointUV origin, double uSpacing, double vSpacing, double wSpacing, double width, double height) // For creating 3-dimensional Grid....
		{
			modifyGrid(origin, uSpacing, vSpacing, wSpacing, width, height);
		}

		public virtual bool hasMeshHandle()
		{
			return false;
		}

		public virtual PointUV findClosestGridPoint(PointUV pickPoint)
		{
			// Adds half a spacing before truncating, which rounds to the nearest line. With origin
			// 0 and spacing 1, pick 2.6 gives 3.1, so 3; pick -2.4 gives 2.9, so 2, later negated
			// to -2.
			int uCount = (int) ((Math.Abs(pickPoint.u - origin.u) + adjustedUSpacing / 2) / adjustedUSpacing);
			int vCount = (int) ((Math.Abs(pickPoint.v - origin.v) + adjustedVSpacing / 2) / adjustedVSpacing);
			// The sign is taken from the pick point's offset to the origin, and the counted
			// spacings are stepped off from the origin.
			if (pickPoint.u < origin.u)
			{
				uCount = - uCount;
			}
			if (pickPoint.v < origin.v)
			{
				vCount = - vCount;
			}
			return new PointUV(origin.u + uCount * adjustedUSpacing, origin.v + vCount * adjustedVSpacing);
		}

		public virtual PointXYZ findClosestGridPoint(PointXYZ pickPoint)
		{
			// Uses the same rounding with the plane-mapped adjusted spacings. x and y are measured
			// from the UV origin, but z is measured from zero.
			int xCount = (int) ((Math.Abs(pickPoint.x - origin.u) + AdjustedDisplayedUSpacing / 2) / AdjustedDisplayedUSpacing);
			int yCount = (int) ((Math.Abs(pickPoint.y - origin.v) + AdjustedDisplayedVSpacing / 2) / AdjustedDisplayedVSpacing);
			int zCount = (int) ((Math.Abs(pickPoint.z) + AdjustedDisplayedWSpacing / 2) / AdjustedDisplayedWSpacing);
			if (pickPoint.x < origin.u)
			{
				xCount = - xCount;
			}
			if (pickPoint.y < origin.v)
			{
				yCount = - yCount;
			}
			if (pickPoint.z < 0)
			{
				zCount = - zCount;
			}
			return new PointXYZ(origin.u + xCount * AdjustedDisplayedUSpacing, origin.v + yCount * AdjustedDisplayedVSpacing, zCount * AdjustedDisplayedWSpacing);
		}

		public virtual double getScaleFactor()
		{
			return scaleFactor;
		}

		/// <summary>
		/// This overload leaves the W spacing as it was.
		/// </summary>
		public virtual void modifyGrid(PointUV origin, double uSpacing, double vSpacing, double width, double height)
		{
			this.origin = origin;
			this.uSpacing = uSpacing;
			this.vSpacing = vSpacing;
			this.width = width;
			this.height = height;
			resetCachedData();
		}

		public virtual void modifyGrid(PointUV origin, double uSpacing, double vSpacing, double wSpacing, double width, double height)
		{
			this.origin = origin;
			this.uSpacing = uSpacing;
			this.vSpacing = vSpacing;
			this.wSpacing = wSpacing;
			this.width = width;
			this.height = height;
			resetCachedData();
		}

		/// <summary>
		/// Both factors are stored, but only adjustedScaleForDesign feeds the adjusted spacings;
		/// scaleFactor is only read back by getScaleFactor.
		/// </summary>
		public virtual void setScaleFactor(double scaleFactor, double adjustedScaleForDesign)
		{
			this.scaleFactor = scaleFactor;
			this.adjustedScaleForDesign = adjustedScaleForDesign;
			resetCachedData();
		}

		private void checkMeshData()
		{
			if (faceData == null)
			{
				generateMeshData();
			}
		}

		private void generateMeshData()
		{
			// for now - grid covers the shaded display extents only.
			double extentWidth = MeshExtents.Width;
			double extentHeight = MeshExtents.Height;
			int widthMul = 1;
			int heightMul = 1;
			double tempUSpacing = AdjustedDisplayedUSpacing;
			double tempVSpacing = AdjustedDisplayedVSpacing;
			// Counts come from the extent divided by the scaled displayed spacing. The loops
			// double the multiplier until the count is at most 40: extent 100 and spacing 1 give
			// 100, then 50, then 25, so widthMul ends at 4.
			int uCnt = (int) (extentWidth / tempUSpacing);
			int vCnt = (int) (extentHeight / tempVSpacing);
			while (uCnt > MAX_GRID_DIMENSION)
			{
				uCnt = (int) (extentWidth / tempUSpacing) / (widthMul = widthMul * 2);
			}
			while (vCnt > MAX_GRID_DIMENSION)
			{
				vCnt = (int) (extentHeight / tempVSpacing) / (heightMul = heightMul * 2);
			}
			int subLineWidth = 1;
			int subLineHeight = 1;
			int numUIncrements = (int) (extentWidth / tempUSpacing);
			int numVIncrements = (int) (extentHeight / tempVSpacing);
			if (numUIncrements > MAX_GRID_DIMENSION)
			{
				subLineWidth = numUIncrements / MAX_GRID_DIMENSION;
				numUIncrements = (int) (extentWidth / tempUSpacing) / subLineWidth;
			}
			if (numVIncrements > MAX_GRID_DIMENSION)
			{
				subLineHeight = numVIncrements / MAX_GRID_DIMENSION;
				numVIncrements = (int) (extentHeight / tempVSpacing) / subLineHeight;
			}
			// Points are spaced by the multiplied step, so in the example 25 points at step 4
			// still span the 100-unit extent.
			double uIncrement = tempUSpacing * widthMul;
			double vIncrement = tempVSpacing * heightMul;
			vertexCount = (uCnt * vCnt);
			vertexData = new float[vertexCount * FLOATS_PER_VERTEX];
			// Pulls the start back by half the point count in steps to centre the grid on the
			// origin. Math.Round rounds halves to even, so 25 points at step 4 give Round(12.5) =
			// 12 and uOrigin = origin - 48.
			double uOrigin = origin.u - (System.Int64) System.Math.Round(uCnt / 2.0) * uIncrement;
			double vOrigin = origin.v - (System.Int64) System.Math.Round(vCnt / 2.0) * vIncrement;
			// Vertices are stored v-major: vertex (uIndex, vIndex) starts at float (uIndex +
			// vIndex * uCnt) * 3. Only x and y are written, so z keeps the array's default of
			// zero.
			for (int vIndex = 0; vIndex < vCnt; vIndex++)
			{
				for (int uIndex = 0; uIndex < uCnt; uIndex++)
				{
					int index = (uIndex + vIndex * uCnt) * FLOATS_PER_VERTEX;
					vertexData[index] = (float)(uOrigin + uIndex * uIncrement);
					vertexData[index + 1] = (float)(vOrigin + vIndex * vIncrement);
				}
			}
		}

		private void resetCachedData()
		{
			// Recomputing the adjusted spacings here keeps them in step with every spacing or
			// scale change that comes through this method.
			faceData = null;
			adjustedUSpacing = uSpacing * adjustedScaleForDesign;
			adjustedVSpacing = vSpacing * adjustedScaleForDesign;
			adjustedWSpacing = wSpacing * adjustedScaleForDesign;
		}
	}
}
