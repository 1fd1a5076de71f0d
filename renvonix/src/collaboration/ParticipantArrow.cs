/*
 * Describes a participant's arrow in a shared scene: an owner peer, an interest point, an
 * orientation, a mesh, a color and a scene frame transform. The constructor, every property
 * accessor, Equals and GetHashCode all throw ObsoleteException. The type can still be named and
 * carries the Serializable attribute, but building or reading an instance fails at run time.
 */
using com.renvonix.collaboration;
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.utils;
using System;

namespace com.renvonix.collaboration
{
	
	[Serializable]
	public class ParticipantArrow
	{
		
		private PeerEndPoint owner;
		
		private PointXYZ interestPoint;
		
		private TransformXYZ orientation;
		
		private IDataMeshProducer mesh;
		
		private int color;
		
		private TransformXYZ sceneFrameTransform;
		
		public virtual VectorXYZ ArrowDirection {
			get {
				throw new ObsoleteException();
				
			}
			set {
				throw new ObsoleteException();
				
			}
		}
		
		public virtual int ColorIndex {
			get {
				throw new ObsoleteException();
				
			}
		}
		
		public virtual PointXYZ InterestPoint {
			get {
				throw new ObsoleteException();
				
			}
			set {
				throw new ObsoleteException();
				
			}
		}
		
		public virtual IDataMeshProducer Mesh {
			get {
				throw new ObsoleteException();
				
			}
			set {
				throw new ObsoleteException();
				
			}
		}
		
		public virtual TransformXYZ Orientation {
			get {
				throw new ObsoleteException();
				
			}
			set {
				throw new ObsoleteException();
				
			}
		}
		
		public virtual PeerEndPoint Owner {
			get {
				throw new ObsoleteException();
				
			}
		}
		
		public virtual TransformXYZ SceneFrameTransform {
			get {
				throw new ObsoleteException();
				
			}
		}
		
		public  ParticipantArrow(PeerEndPoint owner, PointXYZ interestPoint, TransformXYZ orientation, IDataMeshProducer mesh, int color, TransformXYZ sceneFrameTransform) 
		{
			throw new ObsoleteException();
			
		}
		
		/// <summary>
		/// Equals and GetHashCode both throw. Any equality check or hash-based collection lookup on
		/// this type therefore fails instead of falling back to reference equality.
		/// </summary>
		public override bool Equals(System.Object that) 
		{
			throw new ObsoleteException();
			
		}
		
		public override int GetHashCode() 
		{
			throw new ObsoleteException();
			
		}
	}
}
