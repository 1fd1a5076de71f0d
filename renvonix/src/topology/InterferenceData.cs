/*
 * Carries an interference result: a volume plus face, normal and vertex arrays, which are served
 * to mesh consumers through IDataMeshProducer. The two design members are not taken by the
 * constructor and stay null until their setters are called. The size properties call size() on the
 * stored arrays, so they throw if an array was passed as null.
 */
using System;

using Array = System.Array;
using StringBuilder = System.Text.StringBuilder;

namespace com.renvonix.topology
{
	using com.renvonix.design;
	using com.renvonix.utils;
	using com.objectspace.jgl.predicates;
	using com.objectspace.jgl.adapters;
	using floatArray = com.objectspace.jgl.adapters.FloatArray;
	using intArray = com.objectspace.jgl.adapters.IntArray;
 
	public class InterferenceData : IDataMeshProducer
	{

		[NonSerialized]
		private double volume;
		[NonSerialized]
		private intArray faceData;
		[NonSerialized]
		private floatArray normalData;
		[NonSerialized]
		private floatArray vertexData;
	   [NonSerialized]
		private IDesignMember member1;
	   [NonSerialized]
		private IDesignMember member2;

		/// <summary>
		/// The arrays are stored as given, without copying. Later changes made by the caller
		/// through the same references are visible here.
		/// </summary>
		public InterferenceData(double volume, intArray faceData, floatArray normalData, floatArray vertexData)
		{
			this.volume = volume;
			this.faceData = faceData;
			this.normalData = normalData;
			this.vertexData = vertexData;
		}

		public virtual intArray FaceData
		{
			get
			{
				return faceData;
			}
		}

		public virtual int FaceDataSize
		{
			get
			{
				return faceData.size();
			}
		}

		public virtual floatArray NormalData
		{
			get
			{
				return normalData;
			}
		}

		public virtual int NormalCount
		{
			get
			{
				return normalData.size();
			}
		}




		public virtual floatArray VertexData
		{
			get
			{
				return vertexData;
			}
		}

		/// <summary>
		/// Returns the element count of the float array, not a count divided by the number of
		/// components per vertex. NormalCount behaves the same way.
		/// </summary>
		public virtual int VertexCount
		{
			get
			{
				return vertexData.size();
			}
		}

		public virtual IDesignMember DesignMember1
		{
			get
			{
				return member1;
			}
			set
			{
				member1 = value;
			}
		}

		public virtual IDesignMember DesignMember2
		{
			get
			{
				return member2;
			}
			set
			{
				this.member2 = value;
			}
		}


		public virtual double Volume
		{
			get
			{
				return volume;
			}
		}


	}

}
