/*
 * Holds a plane, a point and coordinate parameters for a point projected onto a plane, and builds
 * preview helper lines. getPreviewHelperFigures finds where a perpendicular from the point meets
 * the plane. It then draws two short lines through that spot along the plane's U and V directions,
 * stores them in uLine and vLine, and adds them to a new composite figure. Commit needs each side
 * present through its remote or its member, plus a coordinate array.
 */
using com.renvonix.net;
using com.renvonix.geometry;
using com.renvonix.parametrics;
using com.renvonix.executive.locale;

namespace com.renvonix.design
{
	public class PlaneProjectedPointInfoHolder : PointInfoHolder
	{
        public PlaneProjectedPointInfoHolder(IMember planeMember, IRemote plane, IMember pointMember, IRemote point, IDoubleParameter[] coordinates)
		{
			this.planeMember = planeMember;
			this.pointMember = pointMember;
			planeRemote = (IRemotePlaneProducerXYZ) plane;
			pointRemote = (IRemotePointProducerXYZ) point;
            this.coordinates = coordinates;
		}

        /// <summary>
        /// Scales the preview extent into each line's half-length; the field is static and not
        /// readonly, so a change affects every instance.
        /// </summary>
        static double EXTENT_RATIO = 0.25; // ratio of Extent

		public override bool canCommit()
		{
			// A side counts as present when either its remote or its member is set.
			if ((planeRemote==null && planeMember==null) || (pointRemote==null && pointMember==null)) 
			{
				return false;
			}
            return (Coordinates != null);
		}

		public override CompositeFigureXYZ getPreviewHelperFigures(double extent) {
            CompositeFigureXYZ helperFigures = new CompositeFigureXYZ();
			// Request a preview only when both remotes are set, because
			// calculateUVCoordinateSystem dereferences them directly and throws
			// NullReferenceException otherwise.
			calculateUVCoordinateSystem(extent);
			helperFigures.addFigure(uLine);
			helperFigures.addFigure(vLine);
			return helperFigures;
		}

		private void calculateUVCoordinateSystem(double extent) {
            PlaneXYZ planeXYZ = planeRemote.getPlane();
			
			VectorXYZ u = planeXYZ.Uvector;
			VectorXYZ v = planeXYZ.Vvector;
			// getAxisPerpendicular is given the point, and its origin and direction form the line
			// intersected with the plane; that intersection becomes the centre of both helper
			// lines.
			AxisXYZ normal = planeXYZ.getAxisPerpendicular(pointRemote.getPoint());

			PointXYZ planeOrigin = planeXYZ.intersect(new LineXYZ(normal.origin, normal.direction));
			AxisXYZ uAxis = new AxisXYZ(planeOrigin, u);
			AxisXYZ vAxis = new AxisXYZ(planeOrigin, v);

			// Example: with extent 100, each direction is normalised and scaled to 25, so each
			// line runs from 25 on one side of the centre to 25 on the other, 50 in total.
			PointXYZ uPermutation = u.normalize().scale(extent * EXTENT_RATIO).asPoint();
			PointXYZ vPermutation = v.normalize().scale(extent * EXTENT_RATIO).asPoint();
			
			// Each call overwrites uLine and vLine, so the returned figures reflect only the
			// latest extent.
			uLine = new LineXYZ(uAxis.origin.add(uPermutation), uAxis.origin.subtract(uPermutation));
			vLine = new LineXYZ(vAxis.origin.add(vPermutation), vAxis.origin.subtract(vPermutation));

        }

        public virtual IDoubleParameter[] Coordinates
        {
            get
            {
                return coordinates;
            }
        }
        public virtual IRemotePlaneProducerXYZ Plane 
		{
			get
			{
				return planeRemote;
			}
		}

		public virtual IRemotePointProducerXYZ Point 
		{
			get
			{
				return pointRemote;
			}
		}

        public virtual IMember PlaneMember
        {
            get
            {
                return planeMember;
            }
        }

        public virtual IMember PointMember
        {
            get
            {
                return pointMember;
            }
        }

        public override bool ProjectionOptionVisible
        {
            get
            {
                return true;
            }
        }

        public override bool CanSelectPlane
        {
            get
            {
                // Plane and point are each selectable only until one is held.
                return Plane == null;
            }
        }
        public override bool CanSelectCurvedSurface
        {
            get
            {
                return false;
            }
        }
        public override bool CanSelectPoint
        {
            get
            {
                return Point == null;
            }
        }
        public override bool CanSelectEdge
        {
            get
            {
                return false;
            }
        }
        public override bool CanSelectAxis
        {
            get
            {
                return false;
            }
        }

        public override string StatusMessage
        {
            get
            {
                if (Point == null && Plane == null)
                    return LString.getLocalizedString("MSG_SELECT_PLANE_PROJECTED_POINT_1");
                else if (Point != null && Plane == null)
                    return LString.getLocalizedString("MSG_SELECT_PLANE_PROJECTED_POINT_2");
                else if (Plane != null && Point == null)
                    return LString.getLocalizedString("MSG_SELECT_PLANE_PROJECTED_POINT_3");
                else
                    return base.StatusMessage;
            }
        }
        IMember planeMember;
        IMember pointMember;
		IRemotePlaneProducerXYZ planeRemote;
		IRemotePointProducerXYZ pointRemote;
		IDoubleParameter[] coordinates;
        LineXYZ uLine;
        LineXYZ vLine;
    }
}
