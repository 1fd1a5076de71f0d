/*
 * Holds the placement data for one constraint symbol: the primitive it marks, a node index, the
 * constraint and its key constraint, a placement parameter and zone, a normal-flip flag and a type
 * code. The values are fixed at construction and are only read afterwards.
 */
using System;
using com.renvonix.geometry;
using com.renvonix.constraint;
namespace com.renvonix.engineering
{
	[Serializable]
	public class ConstraintSymbol : System.ICloneable
		{
		private object primitive;

		private int nodeIndex;

		private IConstraint constraint;

		private IConstraint keyConstraint;

		private double placementParameter;

		private int placementZone;

		private bool flipNormal;

		private int constraintType;

        public virtual IConstraint Constraint
        {
            get
            {
                return this.constraint;
            }
        }

		public virtual int ConstraintType
		{
			get
			{
				return constraintType;
			}
		}

		public virtual bool IsNormalFlipped
		{
			get
			{
				return flipNormal;
			}
		}

		public virtual IConstraint KeyConstraint
		{
			get
			{
				return keyConstraint;
			}
		}

		public virtual int NodeIndex
		{
			get
			{
				return nodeIndex;
			}
		}

		public virtual double PlacementParameter
		{
			get
			{
				return placementParameter;
			}
		}

		public virtual int PlacementZone
		{
			get
			{
				return placementZone;
			}
		}

		public virtual object Primitive
		{
			get
			{
				return primitive;
			}
		}

		/// <summary>
		/// No argument is checked, so null primitives or constraints are stored as given.
		/// </summary>
		public ConstraintSymbol(object primitive, int nodeIndex, IConstraint keyConstraint, IConstraint constraint, double placementParameter, bool flipNormal, int placementZone, int constraintType)
		{
			this.primitive = primitive;
			this.nodeIndex = nodeIndex;
			this.constraint = constraint;
			this.keyConstraint = keyConstraint;
			this.placementParameter = placementParameter;
			this.placementZone = placementZone;
			this.flipNormal = flipNormal;
			this.constraintType = constraintType;
		}

		/// <summary>
		/// This is a shallow copy: the primitive and both constraints are shared references, so the
		/// copy and the original point at the same objects.
		/// </summary>
		public virtual object Clone()
		{
			// The key constraint is passed before the constraint, matching the constructor's
			// parameter order, so the copy keeps both in place.
			return new ConstraintSymbol(primitive, nodeIndex, keyConstraint, this.constraint, placementParameter, flipNormal, placementZone, constraintType);
		}
	}
}
