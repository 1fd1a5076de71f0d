/*
 * Carries the data for one annotation move as a serializable record of public fields: the point
 * displacement and a separate leader displacement, the leader index and move type, the leader
 * angle and length, the start and end text offsets, the owning replicatable object and a point
 * holder.
 */
using System;
using PointXYZ = com.renvonix.geometry.PointXYZ;
using AngleUV = com.renvonix.geometry.AngleUV;
using VectorUV = com.renvonix.geometry.VectorUV;
using ReplicatableObject = com.renvonix.net.collaboration.ReplicatableObject;
using IPointHolderXYZ = com.renvonix.geometry.IPointHolderXYZ;
namespace com.renvonix.engineering
{
	
	[Serializable]
	public class AnnotationMoveInfoHolder
	{
		public PointXYZ displacement;
		public PointXYZ leaderDisplacement;
		public int leaderIndex;
		public int moveType;
		public AngleUV leaderAngle;
		public double leaderLength;
		public VectorUV startTextOffset;
		public VectorUV endTextOffset;
		public ReplicatableObject annotationOwner;
		public IPointHolderXYZ pointHolderXYZ;
		
		/// <summary>
		/// Copies each argument into the field of the same role without any checks, so null
		/// references and any index or move type value are stored exactly as given.
		/// </summary>
		public AnnotationMoveInfoHolder(PointXYZ targetDisplacement, PointXYZ targetLeaderDisplacement, int targetLeaderIndex, int targetMoveType, AngleUV targetLeaderAngle, double targetLeaderLength, VectorUV targetStartTextOffset, VectorUV targetEndTextOffset, ReplicatableObject tempAnnotationOwner, IPointHolderXYZ tempPointHolderXYZ)
		{
			displacement = targetDisplacement;
			leaderDisplacement = targetLeaderDisplacement;
			leaderIndex = targetLeaderIndex;
			moveType = targetMoveType;
			leaderAngle = targetLeaderAngle;
			leaderLength = targetLeaderLength;
			startTextOffset = targetStartTextOffset;
			endTextOffset = targetEndTextOffset;
			annotationOwner = tempAnnotationOwner;
			pointHolderXYZ = tempPointHolderXYZ;
		}
	}
}
