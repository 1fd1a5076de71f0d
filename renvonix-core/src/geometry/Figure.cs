/*
 * Keeps a figure's mesh in three flat arrays: vertex coordinates (three floats each), normals, and
 * face index data. A null faceData marks the mesh as not yet built. Every public mesh accessor
 * calls checkMeshData, which then runs generateMeshData, and the protected setters fill the arrays
 * and make faceData non-null. resetCachedData and a changed segment count clear faceData, so the
 * next access rebuilds. The arrays are not serialized, so a deserialized figure regenerates its
 * mesh on first use.
 */
using System;
using System.Runtime.Serialization;
using com.renvonix.utils;
using com.objectspace.jgl.adapters;

namespace com.renvonix.geometry
{
	[Serializable]
	public abstract class Figure : ICachedData, IDataMeshProducer, IMeshProducer, IFigure, ICloneable
	{
		public const int STANDARD_SEGMENT_COUNT = 36;
		public const int FLOATS_PER_VERTEX = 3;

		[NonSerialized]
		private float[] normalData = new float[0];
		[NonSerialized]
		private float[] vertexData = null;
		[NonSerialized]
		private int[] faceData = null;
		[NonSerialized]
		private int segmentCount = STANDARD_SEGMENT_COUNT;

		public abstract void generateMeshData();

		public abstract object Clone();

		protected Figure()
		{
		}

		/// <summary>
		/// Formatter deserialization skips field initializers, so without this the segment count
		/// would be 0.
		/// </summary>
		[OnDeserializing]
		private void onDeserializing(StreamingContext context)
		{
			segmentCount = STANDARD_SEGMENT_COUNT;
		}

		/// <summary>
		/// Clearing faceData is enough because MeshReady and CachedDataReset test only that field.
		/// The old vertex and normal arrays stay in place.
		/// </summary>
		public virtual void resetCachedData()
		{
			faceData = null;
		}

		public virtual bool FigureEmpty
		{
			get
			{
				return VertexCount < 1;
			}
		}

		public virtual IntArray FaceData
		{
			get
			{
				checkMeshData();
				return new IntArray(faceData);
			}
		}

		public virtual int FaceDataSize
		{
			get
			{
				checkMeshData();
				return faceData.Length;
			}
		}

		public virtual int NormalCount
		{
			get
			{
				checkMeshData();
				return normalData.Length / FLOATS_PER_VERTEX;
			}
		}

		public virtual FloatArray NormalData
		{
			get
			{
				checkMeshData();
				return new FloatArray(normalData);
			}
		}

		public virtual int VertexCount
		{
			get
			{
				checkMeshData();
				return vertexData.Length / FLOATS_PER_VERTEX;
			}
		}

		public virtual FloatArray VertexData
		{
			get
			{
				checkMeshData();
				return new FloatArray(vertexData);
			}
		}

		/// <summary>
		/// Skips checkMeshData, so this is null until a mesh has been built or set, and it still
		/// returns the old data after a reset.
		/// </summary>
		public float[] VertexDataInternal
		{
			get
			{
				return vertexData;
			}
		}

		/// <summary>
		/// Measures each segment between consecutive vertices and stores it at the segment's first
		/// vertex, so the last entry stays 0. Vertices (0,0,0), (3,4,0), (3,4,2) give lengths
		/// [5,2,0] and a total of 7.
		/// </summary>
		protected void getLengthData(out double totalMeshLength, out float[] meshSegmentLengths)
		{
			checkMeshData();

			meshSegmentLengths = new float[vertexData.Length / 3];

			totalMeshLength = 0;
			for (int i = 0; i < vertexData.Length - FLOATS_PER_VERTEX; i += FLOATS_PER_VERTEX)
			{
				int y1Index = i + 1;
				int z1Index = i + 2;
				int x2Index = i + 3;
				int y2Index = x2Index + 1;
				int z2Index = y2Index + 1;
				meshSegmentLengths[i / FLOATS_PER_VERTEX] = (float)Math.Sqrt(Math.Pow(vertexData[i] - vertexData[x2Index], 2.0) + Math.Pow(vertexData[y1Index] - vertexData[y2Index], 2.0) + Math.Pow(vertexData[z1Index] - vertexData[z2Index], 2.0));

				totalMeshLength += meshSegmentLengths[i / FLOATS_PER_VERTEX];
			}
		}

		public virtual int getSegmentCount()
		{
			return segmentCount;
		}

		public virtual bool CachedDataReset
		{
			get
			{
				return faceData == null;
			}
		}

		public virtual void normalize()
		{
		}

		public virtual void reverse()
		{
		}

		/// <summary>
		/// Only a real change clears faceData, so setting the same count keeps the cached mesh.
		/// </summary>
		public virtual void setSegmentCount(int segmentCount)
		{
			if (segmentCount != this.segmentCount)
			{
				this.segmentCount = segmentCount;
				faceData = null;
			}
		}

		public static double max(double first, double second)
		{
			return !(first > second) ? second : first;
		}

		public static double min(double first, double second)
		{
			return !(first < second) ? second : first;
		}

		/// <summary>
		/// A single 0 marks "no faces" while making MeshReady true, so checkMeshData does not keep
		/// regenerating.
		/// </summary>
		protected internal virtual void buildEmptyMesh()
		{
			vertexData = new float[0];
			faceData = new int[1];
			faceData[0] = 0;
		}

		/// <summary>
		/// Writes face data as a count followed by the indices and a closing 0, so 4 vertices give
		/// [4,0,1,2,3,0]. The given vertex array is stored, not copied.
		/// </summary>
		protected internal virtual void buildSingleFaceMesh(float[] vertexData)
		{
			this.vertexData = vertexData;
			int size = vertexData.Length / 3;
			faceData = new int[size + 2];
			faceData[0] = size;
			for (int i = 0; i < size; i++)
			{
				faceData[i + 1] = i;
			}
			faceData[size + 1] = 0;
		}

		protected internal virtual void checkMeshData()
		{
			if (!MeshReady)
			{
				generateMeshData();
			}
		}

		/// <summary>
		/// The clone shares the same array references rather than copies.
		/// </summary>
		protected internal void cloneMeshData(Figure clone)
		{
			clone.vertexData = vertexData;
			clone.faceData = faceData;
			clone.normalData = normalData;
			clone.segmentCount = segmentCount;
		}

		protected internal virtual bool MeshReady
		{
			get
			{
				return faceData != null;
			}
		}

		/// <summary>
		/// Leaves normalData as it was.
		/// </summary>
		protected internal virtual void setMeshData(float[] vertexData, int[] faceData)
		{
			this.vertexData = vertexData;
			this.faceData = faceData;
		}

		protected internal virtual void setMeshData(float[] vertexData, float[] normalData, int[] faceData)
		{
			this.vertexData = vertexData;
			this.faceData = faceData;
			this.normalData = normalData;
		}
	}
}
