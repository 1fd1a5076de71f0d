/*
 * Identifies a silhouette edge by an integer key together with a mesh factory handle, and exposes
 * both through IHandleMeshProducer. Two instances are equal only when both the key and the factory
 * match.
 */
using System;
namespace com.renvonix.topology
{
	using com.renvonix.utils;
	using PointXYZ = com.renvonix.geometry.PointXYZ;
	using VectorXYZ = com.renvonix.geometry.VectorXYZ;

	public class SilhouetteEdge : IHandleMeshProducer
	{

		private int key;
		private IntPtr factory;

		public SilhouetteEdge(int key, IntPtr factory)
		{
			this.key = key;
			this.factory = factory;
		}

		public virtual IntPtr Handle
		{
			get
			{
				// The key is widened to long before wrapping, so a negative key stays negative in
				// the handle.
				return new IntPtr((long)key);
			}
		}

		public virtual IntPtr MeshFactoryHandle
		{
			get
			{
				return factory;
			}
		}

		public override bool Equals(object that)
		{
			return (that is SilhouetteEdge && this.key == ((SilhouetteEdge) that).key && this.factory == ((SilhouetteEdge) that).factory);
		}

		public override int GetHashCode()
		{
			System.Console.WriteLine("!!!!!!!!!! ---> Calling Overloaed SilhouetteEdge.GetHashCode() <--- !!!!!!!!!");
			// The hash combines the key and the factory, matching Equals.
			// Every call also writes to the console.
			return key ^ factory.GetHashCode();
		}
	}

}
