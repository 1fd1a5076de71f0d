/*
 * Collects the points of measurements for preview and turns them into drawable figures. Linear
 * measurements are stored as start and end, angular ones as start, end and center, each kind in
 * its own flat list for 3D points and for UV points, so item n fills slots 2n and 2n+1, or 3n to
 * 3n+2, and the counts are the list sizes divided by 2 or 3. The get methods rebuild a line, or an
 * arc with two radial lines, from those slots and return null for a position at or past the count;
 * removeAll empties all four lists.
 */
using System;
using Array = com.objectspace.jgl.Array;
using PointXYZ = com.renvonix.geometry.PointXYZ;
using PointUV = com.renvonix.geometry.PointUV;
using LineUV = com.renvonix.geometry.LineUV;
using CompositeFigureUV = com.renvonix.geometry.CompositeFigureUV;
using CircularArcUV = com.renvonix.geometry.CircularArcUV;
using LineXYZ = com.renvonix.geometry.LineXYZ;
using IMeshProducer = com.renvonix.utils.IMeshProducer;
using PlaneXYZ = com.renvonix.geometry.PlaneXYZ;
using VectorXYZ = com.renvonix.geometry.VectorXYZ;

namespace com.renvonix.engineering
{
	/// <summary>
	/// Summary description for MeasurementPreviewData.
	/// </summary>
	public class MeasurementPreviewData
	{
		private Array linears = new Array();
		private Array angulars = new Array();
		private Array linearsUV = new Array();
		private Array angularsUV = new Array();
		
		public MeasurementPreviewData()
		{
		}
		
		public virtual void  addLinear(PointXYZ start, PointXYZ end)
		{
			linears.add(start);
			linears.add(end);
		}
		
		public virtual void  addAngular(PointXYZ start, PointXYZ end, PointXYZ center)
		{
			angulars.add(start);
			angulars.add(end);
			angulars.add(center);
		}
		
		public virtual void  addLinearUV(PointUV start, PointUV end)
		{
			linearsUV.add(start);
			linearsUV.add(end);
		}
		
		public virtual void  addAngularUV(PointUV start, PointUV end, PointUV center)
		{
			angularsUV.add(start);
			angularsUV.add(end);
			angularsUV.add(center);
		}
		
		public virtual LineUV getLinearUV(int position)
		{
			if (position >= NumLinearsUV)
				return null;
			return new LineUV((PointUV) linearsUV.at(position * 2), (PointUV) linearsUV.at((position * 2) + 1));
		}
		
		/// <summary>
		/// Draws an arc from start to end around center plus two radial lines reaching 1.1 times
		/// the radius. Example: with start 2 and end 1 from the center, start is scaled by 0.5 so
		/// both lie at radius 1. A point within 0.000001 of the center returns null.
		/// </summary>
		public virtual CompositeFigureUV getAngularUV(int position)
		{
			if (position >= NumAngularsUV)
				return null;
			CompositeFigureUV compositeFigure = new CompositeFigureUV();
			PointUV start = (PointUV) angularsUV.at(position * 3);
			PointUV end = (PointUV) angularsUV.at((position * 3) + 1);
			PointUV center = (PointUV) angularsUV.at((position * 3) + 2);
			
			// Both ends are brought to the same radius, so the arc is drawn without a jagged line.
			// Normalize distances
			double startDist = start.distance(center);
			double endDist = end.distance(center);
			
			if (startDist < 0.000001 || endDist < 0.000001)
				// ignore
				return null;
			
			if (startDist > endDist)
				start = center.add(start.subtract(center).scale(endDist / startDist));
			else
				end = center.add(end.subtract(center).scale(startDist / endDist));
			
			compositeFigure.addFigure(new CircularArcUV(center, start, end));
			compositeFigure.addFigure(new LineUV(center, center.add(start.subtract(center).scale(1.1))));
			compositeFigure.addFigure(new LineUV(center, center.add(end.subtract(center).scale(1.1))));
			
			return compositeFigure;
		}
		
		public virtual int NumLinears
		{
			get
			{
				return linears.size() / 2;
			}
			
		}
		public virtual int NumAngulars
		{
			get
			{
				return angulars.size() / 3;
			}
			
		}
		public virtual int NumLinearsUV
		{
			get
			{
				return linearsUV.size() / 2;
			}
			
		}
		public virtual int NumAngularsUV
		{
			get
			{
				return angularsUV.size() / 3;
			}
			
		}
		
		public virtual void  removeAll()
		{
			linears.clear();
			angulars.clear();
			
			linearsUV.clear();
			angularsUV.clear();
		}
		
		public virtual LineXYZ getLinear(int position)
		{
			if (position >= NumLinears)
				return null;
			return new LineXYZ((PointXYZ) linears.at(position * 2), (PointXYZ) linears.at((position * 2) + 1));
		}
		
		/// <summary>
		/// Works in a plane through center whose normal is the cross product of the two radius
		/// vectors and whose in-plane direction is the start radius; that plane is handed back
		/// through plane[0]. The points are mapped to UV and their radii equalized as in
		/// getAngularUV, but the arc is built with the extra true flag and the radial lines run
		/// from 1.1 times the radius in to the center.
		/// </summary>
		public virtual IMeshProducer getAngular(int position, PlaneXYZ[] plane)
		{
			if (position >= NumAngulars)
				return null;

            PointXYZ start = (PointXYZ)angulars.at(position * 3);
            PointXYZ end = (PointXYZ)angulars.at((position * 3) + 1);
            PointXYZ center = (PointXYZ)angulars.at((position * 3) + 2);

            VectorXYZ startVector = start.asVector().subtract(center.asVector());
            VectorXYZ normal = startVector.crossProduct(end.asVector().subtract(center.asVector()));
            plane[0] = new PlaneXYZ(center, normal, startVector);

            PointUV startUV = plane[0].mapXYZtoUV(start);
            PointUV endUV = plane[0].mapXYZtoUV(end);
            PointUV centerUV = plane[0].mapXYZtoUV(center);

            // Normalize distances
            double startDist = startUV.distance(centerUV);
            double endDist = endUV.distance(centerUV);

            if (startDist < 0.000001 || endDist < 0.000001)
                // ignore
                return null;

            if (startDist > endDist)
                startUV = centerUV.add(startUV.subtract(centerUV).scale(endDist / startDist));
            else
                endUV = centerUV.add(endUV.subtract(centerUV).scale(startDist / endDist));

            CompositeFigureUV compositeFigure = new CompositeFigureUV();
            CircularArcUV arc = new CircularArcUV(centerUV, startUV, endUV, true);
            compositeFigure.addFigure(arc);

            startUV = centerUV.add(startUV.subtract(centerUV).scale(1.1));
            endUV = centerUV.add(endUV.subtract(centerUV).scale(1.1));

            compositeFigure.addFigure(new LineUV(startUV, centerUV));
            compositeFigure.addFigure(new LineUV(endUV, centerUV));

            return compositeFigure;
		}
	}
}
