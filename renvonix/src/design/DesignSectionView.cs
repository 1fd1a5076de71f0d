using System;
using com.renvonix.geometry;
using com.renvonix.parametrics;
using com.renvonix.utils;
using com.objectspace.jgl;
namespace com.renvonix.design
{
	/// <summary>
	/// Very lightweight UI class, and this class currently doesn't support localization.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ComVisible(true)]
	public class DesignSectionView : INameHolder
	{
		private Sequence memberList = null;
		private Sequence hiddenMembers = null;
		private IOffsetPlaneProducer plane = null;
		private PlaneXYZ lastPlane = null;
		private bool isReversed = false;
		private string name = null;
		private bool active = false;
		private IParameterOwner owner = null;

		public DesignSectionView(IOffsetPlaneProducer plane, bool isReversed, string name)
			: this(null, plane, isReversed, name)
		{
		}

		public DesignSectionView(Sequence memberList, IOffsetPlaneProducer plane, bool isReversed, string name)
		{
			this.memberList = memberList;
			this.plane = plane;
			this.isReversed = isReversed;
			this.name = name;
		}

		public string getName()
		{
			return name;
		}

		public void setName(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Equal only with the same name and the same plane, and member lists that are equal or
		/// both empty or null.
		/// </summary>
		public override bool Equals(object that)
		{
			if (!(that is DesignSectionView))
			{
				return false;
			}
			if (name != ((DesignSectionView)that).getName())
			{
				return false;
			}
			bool samePlane = false;
			Sequence thatMemberList = ((DesignSectionView)that).MemberList;
			if (this.plane != null)
			{
				// The live producer and its reversal are compared; lastPlane is used only when
				// there is no producer.
				samePlane = this.plane.Equals(((DesignSectionView)that).plane) && this.isReversed == ((DesignSectionView)that).isReversed;
			}
			else if (this.lastPlane != null)
			{
				samePlane = this.lastPlane.Equals(((DesignSectionView)that).lastPlane);
			}
			//if we are referencing the same offset plane then we are the same so far...
			if (samePlane)
			{
				//if both member lists are null then we are the same
				if (memberList == null && thatMemberList == null)
				{
					return true;
				}
				//if one if empty (includes null) and the other is also empty (including null) return true in that case...
				if ((memberList == null || memberList.size() == 0) && (thatMemberList == null || thatMemberList.size() == 0))
				{
					return true;
				}
				//else compare the member lists and if equal return true;
				else if (this.memberList != null && this.memberList.Equals(thatMemberList))
				{
					return true;
				}
			}
			return false;
		}


		public virtual Sequence MemberList
		{
			get
			{
				if (memberList != null)
				{
					return (Sequence)memberList.Clone();
				}
				return null;
			}
			set
			{
				this.memberList = value;
			}
		}

		/// <summary>
		/// Reading this property recomputes the plane and caches it in lastPlane.
		/// </summary>
		public virtual PlaneXYZ Plane
		{
			get
			{
				PlaneXYZ p = null;
				if (plane != null)
				{
					p = (PlaneXYZ)plane.calculateValidGeometry();
				}

				if (p != null)
				{
					if (isReversed)
					{
						// The normal is flipped so the section is seen from the other side; the
						// origin is kept.
						p = new PlaneXYZ(p.origin, p.normal.negate());
					}
					lastPlane = p;
				}

				// If the producer gives no valid geometry, the last good plane is returned, which
				// may be null.
				return lastPlane;
			}
		}

		public virtual IOffsetPlaneProducer PlaneProducer
		{
			get
			{
				return this.plane;
			}
			set
			{
				this.plane = value;
			}
		}

		public virtual PlaneXYZ LastPlane
		{
			get
			{
				return this.lastPlane;
			}
			set
			{
				this.lastPlane = value;
			}
		}

		public virtual bool Reversed
		{
			get
			{
				return isReversed;
			}
			set
			{
				isReversed = value;
			}
		}

		public virtual Sequence HiddenMembers
		{
			get
			{
				return this.hiddenMembers;
			}
			set
			{
				this.hiddenMembers = value;
			}
		}

		public virtual IParameterOwner ParameterOwner
		{
			get
			{
				return this.owner;
			}
			set
			{
				this.owner = value;
			}
		}

		public bool isActive()
		{
			return active;
		}

		public void setActive(bool active)
		{
			this.active = active;
		}

		/// <summary>
		/// Overide for object.GetHashCode specified by .NET
		/// </summary>
		public override int GetHashCode()
		{
			if (plane != null)
			{
				return plane.GetHashCode();
			}
			else if (lastPlane != null)
			{
				return lastPlane.GetHashCode();
			}
			return 0;
		}
	}
}
